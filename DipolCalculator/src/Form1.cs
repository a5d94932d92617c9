/*
 * Builds the DipolCalculator window and drives its calculation. Each input shares its name with a
 * CAntenne property, and each table cell is named row.column, so the map list lets showAnt and
 * readAnt copy values by reflection in either direction. berechnen reads the inputs into ant and
 * then handles each checked row. It takes the antenna impedance from CDipol for a centre feed,
 * from CKark scaled for an off-centre feed, or from the typed Ra/Xa for a dummy load. It runs the
 * lines through CVP.getBPs, optionally sets a tuner and runs them again, and writes the cells. A
 * final showAnt call displays the computed Ra/Xa.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DipolCalculator
{
    /// <summary>
    /// Main window: the circuit drawing on top, the frequency rows of CMatrix below and the
    /// antenna's inputs on the right. Each input is named after the CAntenne property it shows.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// The antenna being edited. Neu and loadAnt replace the whole object, and the paint
        /// handler reads this field each time, so the drawing follows the replacement.
        /// </summary>
        public CAntenne ant = new CAntenne();
        private Panel pnSchema;
        // Control name and CAntenne property, for showing and reading the antenna
        private IList<string[]> map = new List<string[]>();

        public Form1()
        {
            Text = "DipolCalculator";
            ClientSize = new Size(1100, 510);

            // The drawing panel spans y 0 to 150; the table and the row checkboxes start below it.
            pnSchema = new Panel();
            pnSchema.Bounds = new Rectangle(0, 0, 600, 150);
            pnSchema.BackColor = Color.LightYellow;
            pnSchema.Paint += new PaintEventHandler(pnSchema_Paint);
            Controls.Add(pnSchema);

            // Creates the row cells below the drawing. The loop puts a checkbox 30 px apart in
            // front of each of the 11 rows, with row 1 at y 180 and row 11 at y 480, inside the
            // 510 px client area. It maps columns 1, 8 and 9 of row i to the properties F<i>,
            // Ra<i> and Xa<i>.
            CMatrix.createMatrix(0, 150, this);
            for (int i = 1; i <= 11; i++)
            {
                addControl(new CheckBox(), "FCB" + i, 2, 150 + i * 30, 16);
                map.Add(new string[] { i + ".1", "F" + i });
                map.Add(new string[] { "FCB" + i, "FCB" + i });
                map.Add(new string[] { i + ".8", "Ra" + i });
                map.Add(new string[] { i + ".9", "Xa" + i });
            }

            // Right-hand column: labels at x, text inputs at x + 110 and combo boxes at x + 175,
            // in 28 px steps.
            int x = 790;
            addLabel("Name", x, 10);
            addControl(new TextBox(), "Name", x + 110, 10, 190);
            addLabel("Länge (m)", x, 38);
            addControl(new TextBox(), "Length", x + 110, 38, 60);
            addLabel("d (mm)", x, 66);
            addControl(new TextBox(), "d", x + 110, 66, 60);
            addLabel("ocf (%)", x, 94);
            addControl(new TextBox(), "ocf", x + 110, 94, 60);
            // addControl returns the control with its own type, so the caption can be set in the
            // same statement.
            addControl(new CheckBox(), "TunEin", x, 122, 105).Text = "Tuner";
            addControl(new ComboBox(), "posTun", x + 175, 122, 125);
            addControl(new CheckBox(), "AKja", x, 150, 105).Text = "Anschlusskabel";
            addControl(new TextBox(), "lAK", x + 110, 150, 60);
            addControl(new ComboBox(), "posAK", x + 175, 150, 125);
            addControl(new CheckBox(), "Bja", x, 178, 105).Text = "Balun";
            addControl(new TextBox(), "lB", x + 110, 178, 60);
            addControl(new ComboBox(), "posBal", x + 175, 178, 125);
            addLabel("Feeder (m)", x, 206);
            addControl(new TextBox(), "lF", x + 110, 206, 60);
            addControl(new ComboBox(), "posFed", x + 175, 206, 125);
            // These inputs carry exactly the property names, so each maps to itself.
            foreach (string p in new string[] { "Name", "Length", "d", "ocf", "TunEin", "posTun", "AKja", "lAK", "posAK", "Bja", "lB", "posBal", "lF", "posFed" })
                map.Add(new string[] { p, p });

            addButton("Berechnen", x, 250, delegate { berechnen(); });
            // Neu shows a fresh CAntenne without reading the inputs first, so unsaved edits are
            // dropped.
            addButton("Neu", x + 155, 250, delegate { ant = new CAntenne(); showAnt(); });
            addButton("Laden", x, 285, new EventHandler(laden_Click));
            addButton("Speichern", x + 155, 285, new EventHandler(speichern_Click));
            // Must come last: showAnt looks up every mapped control by name and needs the combo
            // boxes already created.
            showAnt();
        }

        /// <summary>
        /// The Name is the key for every later Controls[name] lookup. The list style limits a combo
        /// to its own entries, so SelectedIndex is always the value readAnt stores.
        /// </summary>
        private T addControl<T>(T c, string name, int x, int y, int w) where T : Control
        {
            c.Name = name;
            c.Bounds = new Rectangle(x, y, w, 20);
            Controls.Add(c);
            if (c is ComboBox) (c as ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
            return c;
        }

        /// <summary>
        /// The button's Name is its caption, which lets the tests find a button such as "Neu"
        /// through Controls.
        /// </summary>
        private void addButton(string txt, int x, int y, EventHandler h)
        {
            Button bt = addControl(new Button(), txt, x, y, 145);
            bt.Text = txt;
            bt.Height = 25;
            bt.Click += h;
        }

        private void addLabel(string txt, int x, int y)
        {
            Label lb = new Label();
            lb.Text = txt;
            // Moved down 3 px so the text lines up with the 20 px high input beside it.
            lb.Bounds = new Rectangle(x, y + 3, 105, 20);
            Controls.Add(lb);
        }

        /// <summary>
        /// Looks up the property by name on each call. A name that CAntenne lacks gives null from
        /// GetProperty, and the call then throws a NullReferenceException.
        /// </summary>
        private object getValue(string p)
        {
            return typeof(CAntenne).GetProperty(p).GetValue(ant, null);
        }

        private void setValue(string p, object v)
        {
            typeof(CAntenne).GetProperty(p).SetValue(ant, v, null);
        }

        /// <summary>
        /// Clearing first keeps repeated showAnt calls from stacking duplicate entries.
        /// </summary>
        private static void fillCombo(ComboBox cb, IEnumerable<string> names)
        {
            cb.Items.Clear();
            foreach (string n in names) cb.Items.Add(n);
        }

        /// <summary>
        /// Fills the inputs and the rows from ant and redraws the circuit.
        /// </summary>
        private void showAnt()
        {
            // The lists are rebuilt from ant each time, because a loaded or new antenna may carry
            // different tuner and cable tables. All three cable combos share one list. They are
            // filled before the map loop, because setting SelectedIndex beyond the items throws.
            List<string> tuners = new List<string>();
            foreach (CTunerDat ctd in ant.TunerDats) tuners.Add(ctd.Name);
            List<string> cables = new List<string>();
            foreach (CCableDat ccd in ant.CableDats) cables.Add(ccd.Name);
            fillCombo((ComboBox)Controls["posTun"], tuners);
            fillCombo((ComboBox)Controls["posAK"], cables);
            fillCombo((ComboBox)Controls["posBal"], cables);
            fillCombo((ComboBox)Controls["posFed"], cables);
            foreach (string[] m in map)
            {
                Control c = Controls[m[0]];
                object v = getValue(m[1]);
                // The value type follows the control: bool for a checkbox, int index for a combo,
                // and otherwise text through Convert.ToString. That text uses the current culture,
                // so a comma culture shows 7,05.
                if (c is CheckBox) ((CheckBox)c).Checked = (bool)v;
                else if (c is ComboBox) ((ComboBox)c).SelectedIndex = (int)v;
                else c.Text = Convert.ToString(v);
            }
            // Ra and Xa are inputs only for a dummy load
            for (int i = 1; i <= 11; i++)
            {
                ((TextBox)Controls[i + ".8"]).ReadOnly = ant.Length != 0;
                ((TextBox)Controls[i + ".9"]).ReadOnly = ant.Length != 0;
            }
            // Invalidating makes the panel repaint from the current ant.
            pnSchema.Invalidate();
        }

        /// <summary>
        /// Takes the inputs and the rows back into ant.
        /// </summary>
        private void readAnt()
        {
            // Mirrors showAnt. Text is converted with Convert.ChangeType to the property's type in
            // the current culture. A text that does not parse throws a FormatException, and
            // properties mapped before it have already been written to ant.
            foreach (string[] m in map)
            {
                Control c = Controls[m[0]];
                if (c is CheckBox) setValue(m[1], ((CheckBox)c).Checked);
                else if (c is ComboBox) setValue(m[1], ((ComboBox)c).SelectedIndex);
                else setValue(m[1], Convert.ChangeType(c.Text, typeof(CAntenne).GetProperty(m[1]).PropertyType));
            }
        }

        /// <summary>
        /// Calls CVP.getBPs with the antenna's balun, connection-cable and feeder settings, a 50 +
        /// j0 source and ra + j·xa passed in both load positions. berechnen reads rv[0] as loss in
        /// %, rv[1] as SWR, and rv[2], rv[3] as the impedance where the tuner sits.
        /// </summary>
        private double[] getBPs(double f, bool tun, double c1, double l1, double c2, CTunerDat ctd, double ra, double xa)
        {
            return CVP.getBPs(f, tun, c1, l1, c2, ctd.QL, ctd.QC,
                ant.AKja, ant.lAK, ant.CableDats[ant.posAK],
                ant.Bja, ant.lB, ant.CableDats[ant.posBal],
                ant.lF, ant.CableDats[ant.posFed],
                50, 0, ra, xa, 0, 0, ra, xa);
        }

        /// <summary>
        /// Computes every checked row: the antenna's impedance, the lines up to the tuner, the
        /// tuner's setting, SWR and efficiency.
        /// </summary>
        public void berechnen()
        {
            // Reading the inputs first means the calculation uses what is on screen, including row
            // frequencies just typed.
            readAnt();
            CTunerDat ctd = ant.TunerDats[ant.posTun];
            for (int i = 1; i <= 11; i++)
            {
                // The cells are indexed by column number 2..12. An unchecked row keeps them null,
                // and assigning null to Text empties the cell, so the row is cleared and its bar
                // gets width 0.
                string[] cells = new string[13];
                int bar = 0;
                if ((bool)getValue("FCB" + i))
                {
                    double f = (double)getValue("F" + i);
                    double ra = (double)getValue("Ra" + i);
                    double xa = (double)getValue("Xa" + i);
                    // Length 0 means a dummy load, and the typed Ra/Xa are used as they stand. ocf
                    // 50 is a centre feed, taken from CDipol with half the length.
                    if (ant.Length != 0 && ant.ocf == 50)
                    {
                        CDipol.setZant(f, 20, ant.Length / 2, ant.d);
                        ra = CDipol.getRs();
                        xa = CDipol.getXs();
                    }
                    else if (ant.Length != 0) // aus der Mitte versetzt gespeist
                    {
                        // Wavelength is 300/f in m with f in MHz. The feed point x =
                        // Length·ocf/100 is measured from one end, and s = sin²(kh)/sin²(kx)
                        // scales both Rs and Xs. Example: 41 m, ocf 33 at 3.65 MHz gives λ ≈ 82.19
                        // m, h = 20.5, x ≈ 13.53, sin(kh) ≈ 1.00, sin(kx) ≈ 0.860, so s ≈ 1.35.
                        double lbd = 300 / f;
                        double k = 2 * Math.PI / lbd;
                        double h = ant.Length / 2;
                        double x = ant.Length * ant.ocf / 100;
                        double s = Math.Pow(Math.Sin(k * h), 2) / Math.Pow(Math.Sin(k * x), 2);
                        ra = CKark.getRs(lbd, h) * s;
                        xa = CKark.getXs(lbd, h, ant.d) * s;
                    }
                    // Storing the values in ant lets the final showAnt call put them into columns
                    // 8 and 9.
                    setValue("Ra" + i, ra);
                    setValue("Xa" + i, xa);

                    // First pass without tuner (C1, L1 and C2 all 0). Its Re and Xe go into
                    // columns 6 and 7 and stay there even when a tuner pass follows.
                    double[] rv = getBPs(f, false, 0, 0, 0, ctd, ra, xa);
                    // Re + jXe is what the tuner sees
                    cells[6] = rv[2].ToString("0.##");
                    cells[7] = rv[3].ToString("0.##");
                    // A tuner with dL == 0 is treated as ideal. The SWR is set to 1, the loss
                    // stays that of the untuned pass, and the tuner columns 3 to 5 stay empty.
                    if (ant.TunEin && ctd.dL == 0)
                    {
                        rv[1] = 1; // der ideale Tuner passt immer an
                    }
                    else if (ant.TunEin)
                    {
                        double[] t;
                        // dC2 > 0 chooses setCollins, otherwise setLGlied. The three returned
                        // values are fed back as C1, L1 and C2, and the second pass replaces rv,
                        // so SWR and loss include the tuner.
                        if (ctd.dC2 > 0) t = CCollins.setCollins(f, 50, 0, rv[2], rv[3], ctd);
                        else t = CCollins.setLGlied(f, 50, 0, rv[2], rv[3], ctd);
                        rv = getBPs(f, true, t[0], t[1], t[2], ctd, ra, xa);
                        cells[3] = t[0].ToString("0.#");
                        cells[4] = t[1].ToString("0.##");
                        cells[5] = t[2].ToString("0.#");
                    }
                    // Efficiency is 100 − loss. Column 12 shows it in dB and the bar gets 80 px at
                    // 100 %. Example: eta 96 gives −0.18 dB and a bar of (int)76.8 = 76 px.
                    double eta = 100 - rv[0];
                    cells[2] = rv[1].ToString("0.00");
                    cells[11] = eta.ToString("0.#");
                    cells[12] = (10 * Math.Log10(eta / 100)).ToString("0.00");
                    bar = (int)(80 * eta / 100);
                }
                // Columns 8 and 9 are skipped because showAnt fills them from ant, and column 10
                // is the bar, which shows through its width rather than text.
                for (int j = 2; j <= 12; j++)
                    if (j < 8 || j > 10) Controls[i + "." + j].Text = cells[j];
                Controls[i + ".10"].Width = bar;
            }
            // Refreshes every input, Ra/Xa and their ReadOnly state, and the drawing.
            showAnt();
        }

        public void loadAnt(string pfad)
        {
            // The cast throws an InvalidCastException if the file holds another type. ant is
            // replaced only after a successful load.
            ant = (CAntenne)CPersistenz.loadObject(pfad);
            showAnt();
        }

        public void saveAnt(string pfad)
        {
            // Reading first makes the file hold what is on screen, not the state of the last
            // calculation.
            readAnt();
            CPersistenz.saveObject(ant, pfad);
        }

        private void laden_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // A cancelled dialog leaves the antenna unchanged.
            if (ofd.ShowDialog() == DialogResult.OK) loadAnt(ofd.FileName);
        }

        private void speichern_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            if (sfd.ShowDialog() == DialogResult.OK) saveAnt(sfd.FileName);
        }

        private void pnSchema_Paint(object sender, PaintEventArgs e)
        {
            // The drawing is regenerated from ant on every paint.
            CDrawSchema.drawCircuit(e.Graphics, ant);
        }
    }
}
