/*
 * xUnit tests that drive Form1 through its named controls, calling suchen, saveMrf and loadMrf,
 * and then check mrf.Results, the single DataGridView and the settings file read at start-up. Two
 * further tests call CPersistenz and CSchema.getVpZe directly. Each test builds its own forms and
 * restores or deletes the files it writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using MultResFinder;
using Xunit;

public class MultResFinderTests
{
    /// <summary>
    /// Reduces each row to its l_Dipol, l_Feeder and N_Res, so two result lists can be compared in
    /// order on those fields alone.
    /// </summary>
    private static IEnumerable<string> keys(IEnumerable<CResRow> rows)
    {
        return rows.Select(r => r.l_Dipol + "/" + r.l_Feeder + "/" + r.N_Res);
    }

    /// <summary>
    /// Sets the five CCableDat fields in parameter order.
    /// </summary>
    private static CCableDat line(double length, double zw, double vf, double dB1, double f1)
    {
        CCableDat c = new CCableDat();
        c.Length = length;
        c.Zw = zw;
        c.VF = vf;
        c.dB1 = dB1;
        c.F1 = f1;
        return c;
    }

    [Fact]
    public void TheSearchKeepsExactlyTheRowsWithEnoughResonances()
    {
        Form1 f = new Form1(); // the shipped settings
        // With nmin at "0" nothing is filtered out, so the shipped settings give 51 * 41 = 2091
        // rows.
        f.Controls["nmin"].Text = "0";
        f.suchen();
        IList<CResRow> all = f.mrf.Results;
        Assert.Equal(51 * 41, all.Count);
        Assert.All(all, r => Assert.Null(r.dB_60)); // band 3 is not searched

        f.Controls["nmin"].Text = "5";
        f.suchen();
        Assert.NotEmpty(f.mrf.Results);
        // The filtered run must equal the unfiltered rows with N_Res >= 5, in the same order, so
        // the threshold is inclusive.
        Assert.Equal(keys(all.Where(r => r.N_Res >= 5)), keys(f.mrf.Results));
        Assert.Equal(f.mrf.Results.Count, f.Controls.OfType<DataGridView>().Single().Rows.Count);
        Assert.Equal(0.33, f.mrf.Results[0].OCF);
    }

    [Fact]
    public void SavedResultsLoadWithRowsCommentAndLines()
    {
        Form1 f = new Form1();
        f.suchen();
        f.Controls["Comment"].Text = "Garten";
        string path = Path.GetTempFileName();
        try
        {
            f.saveMrf(path);
            Form1 g = new Form1();
            // These values differ from the saved ones, so the assertions show that loadMrf
            // overwrites them with "50", "0,5" and "1".
            g.Controls["zw_b"].Text = "75";
            g.Controls["db_f"].Text = "9";
            g.Controls["l_c"].Text = "3";
            g.loadMrf(path);
            Assert.Equal(keys(f.mrf.Results), keys(g.mrf.Results));
            Assert.Equal(f.mrf.Results.Count, g.Controls.OfType<DataGridView>().Single().Rows.Count);
            Assert.Equal("Garten", g.Controls["Comment"].Text);
            Assert.Equal("50", g.Controls["zw_b"].Text);
            Assert.Equal("0,5", g.Controls["db_f"].Text);
            Assert.Equal("1", g.Controls["l_c"].Text);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void SettingsWrittenOnCloseAreReadAtTheNextStart()
    {
        // The test overwrites the settings file next to the binary, so the finally block restores
        // its text for later tests.
        string xml = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MultResFinder.xml");
        string shipped = File.ReadAllText(xml);
        try
        {
            Form1 f = new Form1();
            // Shown so that Close raises the closing events.
            f.Show();
            f.Controls["ldmin"].Text = "22,5";
            ((CheckBox)f.Controls["cb3"]).Checked = true;
            ((CheckBox)f.Controls["ontop"]).Checked = true;
            Assert.True(f.TopMost);
            f.Close();
            Form1 g = new Form1();
            Assert.Equal("22,5", g.Controls["ldmin"].Text);
            Assert.True(((CheckBox)g.Controls["cb3"]).Checked);
            Assert.True(g.TopMost);
        }
        finally
        {
            File.WriteAllText(xml, shipped);
        }
    }

    [Fact]
    public void CPersistenzRefusesTypesOutsideItsSet()
    {
        string path = Path.GetTempFileName();
        try
        {
            // Writing a List<Version> succeeds, but reading it back must throw.
            CPersistenz.saveObject(new List<Version> { new Version(1, 0) }, path);
            Assert.Throws<SerializationException>(() => CPersistenz.loadObject(path));
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void CBPGivesTheLossOfAMatchedLine()
    {
        CCableDat cable = line(10, 50, 0.66, 0.0066, 1);
        CCableDat balun = line(2, 50, 0.66, 0.0066, 1);
        double[] e = CSchema.getVpZe(3.65, 50, cable, balun, line(0, 450, 0.9, 0.005, 10), 0, 50);
        Assert.Equal(50, e[0], 1);
        Assert.Equal(0, e[1], 1);
        Assert.Equal(3.42, e[2], 2);
        // A 50 + j0 load on 50 Ohm lines stays 50 + j0 with an SWR of 1.
        Assert.Equal(1, e[3], 2);
    }

    [Fact]
    public void CSchemaGivesTheSwrOfAMismatchedLoad()
    {
        CCableDat none = line(0, 50, 0.66, 0.0066, 1);
        double[] e = CSchema.getVpZe(7.1, 50, none, none, none, 50, 50); // 50 + j50 on 50 Ohm
        Assert.Equal(50, e[0], 1);
        Assert.Equal(50, e[1], 1);
        // With zero-length lines, |Γ| = |j50 / (100 + j50)| ≈ 0.447, so SWR = 1.447 / 0.553 ≈
        // 2.62.
        Assert.Equal(2.62, e[3], 2);
    }
}
