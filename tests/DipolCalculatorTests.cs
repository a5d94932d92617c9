/*
 * xUnit tests that drive the DipolCalculator window and its calculation classes. The form tests
 * set inputs through the named controls, call berechnen and read the row.column cells back as
 * numbers. Their text comparisons such as "1,00" expect a culture with a decimal comma. Parallel
 * runs are switched off for the assembly because the calculation classes keep static state. The
 * remaining tests call CVP.getBPs, CSchema.getVpZe, CDipol and CCableDat.getDBm directly and
 * compare them with fixed values or with each other.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DipolCalculator;
using Xunit;

// The calculation classes keep their state in static fields.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DipolCalculatorTests
{
    private static double num(Form1 f, string name)
    {
        // Parses in the current culture, the same culture the form used to format the cell.
        return Convert.ToDouble(f.Controls[name].Text);
    }

    private static Form1 dipole() // 41 m dipole on 10 m CQ553
    {
        // Every other input keeps the defaults of a new CAntenne.
        Form1 f = new Form1();
        f.Controls["Length"].Text = "41";
        f.Controls["lF"].Text = "10";
        return f;
    }

    [Fact]
    public void CalculatesEveryCheckedRowOfADipole()
    {
        Form1 f = dipole();
        f.berechnen();
        // Row 2 is checked. Columns 8 and 9 hold the antenna's Ra and Xa, 6 and 7 the impedance at
        // the tuner, 2 the SWR, 11 the efficiency and 12 its dB value. The bar width is the
        // truncated 0.8 × efficiency.
        Assert.Equal(73, num(f, "2.8"), 0);
        Assert.Equal(38, num(f, "2.9"), 0);
        Assert.Equal(212, num(f, "2.6"), 0);
        Assert.Equal(500, num(f, "2.7"), 0);
        Assert.Equal(28, num(f, "2.2"), 0);
        Assert.Equal(96, num(f, "2.11"), 0);
        Assert.Equal(10 * Math.Log10(num(f, "2.11") / 100), num(f, "2.12"), 1);
        Assert.Equal((int)(0.8 * num(f, "2.11")), f.Controls["2.10"].Width);
        // A non-zero Length makes Ra read-only, because it is computed.
        Assert.True(((TextBox)f.Controls["2.8"]).ReadOnly);
        Assert.Equal("", f.Controls["3.2"].Text); // FCB3 is clear
        Assert.Equal(0, f.Controls["3.10"].Width);
    }

    [Fact]
    public void AnOffCentreFeedRaisesTheImpedance()
    {
        Form1 f = dipole();
        f.berechnen();
        double centre = num(f, "2.8");
        f.Controls["ocf"].Text = "33";
        f.berechnen();
        // sin²(kh)/sin²(kx) with x = 0.33 * 41 m at 3.65 MHz
        double k = 2 * Math.PI * 3.65 / 300;
        double s = Math.Pow(Math.Sin(k * 20.5) / Math.Sin(k * 41 * 0.33), 2);
        Assert.Equal(CKark.getRs(300 / 3.65, 20.5) * s, num(f, "2.8"), 1);
        Assert.True(num(f, "2.8") > centre);
    }

    [Fact]
    public void ADummyLoadWithoutLinesIsMatched()
    {
        // With Length 0 each row is a dummy load with editable Ra/Xa. Row 4 is set to 100 Ω, and
        // 100 Ω on a 50 Ω source gives SWR 100/50 = 2.
        Form1 f = new Form1(); // Length 0 and all lines 0 m
        f.Controls["4.8"].Text = "100";
        f.berechnen();
        Assert.False(((TextBox)f.Controls["1.8"]).ReadOnly);
        Assert.Equal("1,00", f.Controls["1.2"].Text);
        Assert.Equal("100", f.Controls["1.11"].Text);
        Assert.Equal("2,00", f.Controls["4.2"].Text); // 100 Ohm on 50 Ohm
    }

    [Fact]
    public void ATunerBringsTheSwrNearOne()
    {
        Form1 f = dipole();
        ((CheckBox)f.Controls["TunEin"]).Checked = true;
        // Each index chooses a different entry of the antenna's tuner table before recomputing.
        ComboBox tuner = (ComboBox)f.Controls["posTun"];
        tuner.SelectedIndex = 1; // SG230, T network
        f.berechnen();
        Assert.InRange(num(f, "2.2"), 1, 1.05);
        Assert.NotEqual("", f.Controls["2.4"].Text);
        Assert.Equal(212, num(f, "2.6"), 0); // Re stays what the tuner sees
        Assert.True(num(f, "2.11") < 96); // the tuner has losses

        tuner.SelectedIndex = 2; // LDG11MP, L network
        f.berechnen();
        Assert.InRange(num(f, "2.2"), 1, 1.05);

        tuner.SelectedIndex = 0; // ideal tuner
        f.berechnen();
        // The ideal tuner gives exactly 1.00, leaves the tuner columns empty and keeps the untuned
        // efficiency of 96 %.
        Assert.Equal("1,00", f.Controls["2.2"].Text);
        Assert.Equal("", f.Controls["2.3"].Text);
        Assert.Equal(96, num(f, "2.11"), 0);
    }

    [Fact]
    public void DrawsTheCircuitOfTheAntenna()
    {
        Form1 f = dipole();
        f.Show();
        // The drawing panel was the first control added to the form, so it sits at index 0.
        Control schema = f.Controls[0];
        Bitmap without = new Bitmap(600, 150);
        schema.DrawToBitmap(without, new Rectangle(0, 0, 600, 150));
        ((CheckBox)f.Controls["TunEin"]).Checked = true;
        f.berechnen();
        Bitmap with = new Bitmap(600, 150);
        schema.DrawToBitmap(with, new Rectangle(0, 0, 600, 150));
        f.Close();
        // Compares pixels before and after switching the tuner on. One point stays background,
        // while the other is background without the tuner and drawn on with it.
        Assert.Equal(Color.LightYellow.ToArgb(), with.GetPixel(300, 140).ToArgb());
        Assert.NotEqual(Color.LightYellow.ToArgb(), with.GetPixel(60, 50).ToArgb()); // wire to C1
        Assert.Equal(Color.LightYellow.ToArgb(), without.GetPixel(60, 50).ToArgb());
    }

    [Fact]
    public void ASavedAntennaLoadsTheSameAndNeuReplacesIt()
    {
        Form1 f = dipole();
        f.Controls["Name"].Text = "Garten";
        f.Controls["ocf"].Text = "33";
        ((CheckBox)f.Controls["FCB3"]).Checked = true;
        ((ComboBox)f.Controls["posFed"]).SelectedIndex = 7;
        // The frequency is typed with a decimal comma for the current culture.
        f.Controls["4.1"].Text = "7,05";
        string path = Path.GetTempFileName();
        try
        {
            f.saveAnt(path);
            Form1 g = new Form1();
            g.loadAnt(path);
            Assert.Equal("Garten", g.Controls["Name"].Text);
            // Every checkbox, text box and combo must come back with the same state under the same
            // name.
            foreach (Control c in f.Controls)
            {
                if (c is CheckBox) Assert.Equal(((CheckBox)c).Checked, ((CheckBox)g.Controls[c.Name]).Checked);
                else if (c is TextBox || c is ComboBox) Assert.Equal(c.Text, g.Controls[c.Name].Text);
            }

            // Showing the form is needed because PerformClick does nothing on a button that cannot
            // be selected.
            g.Show();
            ((Button)g.Controls["Neu"]).PerformClick();
            Assert.Equal("Neue Antenne", g.ant.Name);
            Assert.Equal("0", g.Controls["Length"].Text);
            g.Close();
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void TheStartEndsOnAWrongKey()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        // Writes a key file named Form1.jwd into the parent of the test's base directory.
        string key = Path.Combine(Directory.GetParent(dir.TrimEnd('/', '\\')).FullName, "Form1.jwd");
        File.WriteAllText(key, "6"); // decodes to "X", which no serial number holds
        try
        {
            // Runs the executable under mono. It has to exit by itself within 60 s with exit code
            // 0, meaning Main returned without running the window.
            Process p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "DipolCalculator.exe") + "\"") { UseShellExecute = false });
            Assert.True(p.WaitForExit(60000), "the window opened");
            Assert.Equal(0, p.ExitCode); // the stand-in for kernel32 was found
        }
        finally
        {
            File.Delete(key);
        }
    }

    [Fact]
    public void CBPGivesInputImpedanceSwrAndLossOfTheLines()
    {
        CAntenne a = new CAntenne();
        // Uses two entries of the default cable table: index 1 for the matched line and index 8
        // for the mismatched one.
        CCableDat rg213 = a.CableDats[1], cq553 = a.CableDats[8];
        // A 50 Ω load through 12 m of matched line. The input stays 50 + j0 with SWR 1 and 3.42 %
        // loss, and looking back from the load gives 50 Ω in rv[4], rv[5].
        double[] rv = CVP.getBPs(3.65, false, 0, 0, 0, 250, 1000, false, 0, rg213, false, 0, rg213, 12, rg213,
                                 50, 0, 50, 0, 50, 0, 50, 0);
        Assert.Equal(50, rv[2], 1);
        Assert.Equal(0, rv[3], 1);
        Assert.Equal(1, rv[1], 2);
        Assert.Equal(3.42, rv[0], 2);
        Assert.Equal(50, rv[4], 1); // back from the load: the source through a matched line
        Assert.Equal(0, rv[5], 1);

        // 20 m of the other line instead gives a high input impedance of about 1351 − j1350 Ω and
        // SWR 54.
        rv = CVP.getBPs(3.65, false, 0, 0, 0, 250, 1000, false, 0, rg213, false, 0, rg213, 20, cq553,
                        50, 0, 50, 0, 50, 0, 50, 0);
        Assert.Equal(1351, rv[2], 0);
        Assert.Equal(-1350, rv[3], 0);
        Assert.Equal(54, rv[1], 0);
        Assert.Equal(10.6, rv[0], 1);
        // the load that gives this input impedance is the 50 Ohm load
        rv = CVP.getBPs(3.65, false, 0, 0, 0, 250, 1000, false, 0, rg213, false, 0, rg213, 20, cq553,
                        50, 0, 50, 0, rv[2], rv[3], 50, 0);
        Assert.Equal(50, rv[6], 1);
        Assert.Equal(0, rv[7], 1);
    }

    [Fact]
    public void GetVpZeAgreesWithCVP()
    {
        CCableDat rg213 = new CAntenne().CableDats[1];
        // The matched case must equal the CVP values above: 50 + j0, 3.42 % loss and SWR 1.
        double[] e = CSchema.getVpZe(3.65, 50, rg213, 10, rg213, 2, rg213, 0, 0, 50);
        Assert.Equal(50, e[0], 1);
        Assert.Equal(0, e[1], 1);
        Assert.Equal(3.42, e[2], 2);
        Assert.Equal(1, e[3], 2);

        // a mismatched load: the same input impedance and loss as through CVP
        e = CSchema.getVpZe(7.1, 50, rg213, 10, rg213, 2, rg213, 0, 100, 200);
        // The balun and cable lengths 10 m and 2 m are passed to CVP with both switched on, and
        // its results must agree with getVpZe.
        double[] rv = CVP.getBPs(7.1, false, 0, 0, 0, 250, 1000, true, 10, rg213, true, 2, rg213, 0, rg213,
                                 50, 0, 200, 100, 200, 100, 200, 100);
        Assert.Equal(rv[2], e[0], 1);
        Assert.Equal(rv[3], e[1], 1);
        Assert.Equal(rv[0], e[2], 2);
        Assert.Equal(rv[1], e[3], 2);
    }

    [Fact]
    public void CDipolComputesUpTo038WavelengthsAndInterpolatesAbove()
    {
        // The half length is λ/4, so the whole dipole is half a wavelength long.
        CDipol.setZant(3.65, 20, 300 / 3.65 / 4, 1.5); // half-wave dipole
        Assert.InRange(CDipol.getRs(), 70, 76);
        Assert.Equal(42.5, CDipol.getXs(), 1);

        // At 300 MHz λ is 1 m, so the half length is 0.625 λ. The expected values interpolate
        // linearly between the table rows 0.615 and 0.65 with the fraction 0.01/0.035 ≈ 0.286.
        // Changing the second argument from 10 to 20 must double Rs.
        CDipol.setZant(300, 10, 0.625, 1.5); // between the table rows 0.615 and 0.65
        Assert.Equal(112.4 + (66.76 - 112.4) * 0.01 / 0.035, CDipol.getRs(), 6);
        Assert.Equal(-489.6 + (-317.0 + 489.6) * 0.01 / 0.035, CDipol.getXs(), 6);
        CDipol.setZant(300, 20, 0.625, 1.5);
        Assert.Equal(2 * (112.4 + (66.76 - 112.4) * 0.01 / 0.035), CDipol.getRs(), 6);
        Assert.False(CDipol.setZant(300, 10, 4.2, 1.5)); // past the table's folds up to 4.05
    }

    [Fact]
    public void GetDBmScalesTheNearestPoint()
    {
        CCableDat c = new CCableDat();
        // With no loss points set, the result is NaN.
        Assert.True(double.IsNaN(c.getDBm(10)));
        c.F1 = 1;
        c.dB1 = 0.66;
        c.F2 = 10;
        c.dB2 = 1.97;
        // At 10 MHz the point itself applies, 1.97 dB/100 m = 0.0197 dB/m. At 3.65 MHz the nearer
        // point F1 is scaled by √(f/F1), about 0.0126. At 40 MHz it is 0.0197·√4 = 0.0394.
        Assert.Equal(0.0197, c.getDBm(10), 6);
        Assert.Equal(0.0066 * Math.Sqrt(3.65), c.getDBm(3.65), 6);
        Assert.Equal(0.0197 * Math.Sqrt(4), c.getDBm(40), 6);
    }
}
