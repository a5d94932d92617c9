/*
 * Builds the MultResFinder window from CConfig by reflection and searches dipole and feeder
 * lengths. Each CConfig property gets a control of the same name, so the settings move between the
 * XML file and the fields by name alone. suchen parses every field first. Then, for each dipole
 * length, it computes the off-centre feed impedance of each checked band with CKark. For each
 * feeder length it asks CSchema.getVpZe for loss and SWR, counts resonances and keeps rows
 * reaching nmin. The rows, the three lines and the comment live in mrf, which CPersistenz saves
 * and loads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace MultResFinder
{
    /// <summary>
    /// Main window: one input per CConfig property, named after it, the result rows of the search
    /// and their comment. The settings are read from MultResFinder.xml beside the exe at the start
    /// and written back there when the window closes.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// Replaced by every search and every load. The grid is bound to its Results list.
        /// </summary>
        public CMultResFinder mrf = new CMultResFinder();
        /// <summary>
        /// Starts inactive; the hints checkbox switches all tooltips on and off.
        /// </summary>
        private ToolTip tt = new ToolTip();
        private DataGridView dgv = new DataGridView();
        private TextBox tbComment = new TextBox();
        /// <summary>
        /// Read in the constructor. If the file is missing, the FileStream throws and the window is
        /// never built.
        /// </summary>
        private string cfgPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MultResFinder.xml");

        // band i writes its loss in dB into the column dBs[i - 1]
        private static string[] dBs = { "dB_160", "dB_80", "dB_60", "dB_40", "dB_30", "dB_20", "dB_17", "dB_15", "dB_12", "dB_10", "dB_6" };

        /// <summary>
        /// Tooltips keyed by property name, for every field that neither starts with "cb" nor with
        /// capital "F". A CConfig property outside those groups with no entry here throws a
        /// KeyNotFoundException while the window is built.
        /// </summary>
        private static Dictionary<string, string> hints = new Dictionary<string, string>
        {
            { "ldmin", "kleinste Dipollänge (m)" }, { "ldmax", "größte Dipollänge (m)" },
            { "dld", "Schrittweite der Dipollänge (m)" }, { "dd", "Drahtdurchmesser (mm)" },
            { "lfmin", "kleinste Feederlänge (m)" }, { "lfmax", "größte Feederlänge (m)" },
            { "dlf", "Schrittweite der Feederlänge (m)" }, { "zw_f", "Wellenwiderstand des Feeders (Ω)" },
            { "vf_f", "Verkürzungsfaktor des Feeders" }, { "db_f", "Dämpfung des Feeders (dB/100m)" },
            { "fdb_f", "Frequenz zur Dämpfung des Feeders (MHz)" }, { "vpmax", "größter Verlust einer Resonanz (%)" },
            { "vpbis", "Dämpfung in dB zeigen bis zu diesem Verlust (%)" }, { "swrmax", "größtes SWR einer Resonanz" },
            { "nmin", "kleinste Zahl der Resonanzen einer Zeile" }, { "ocf", "Speisepunkt als Anteil der Dipollänge (0,5 = Mitte)" },
            { "l_b", "Länge des Baluns (m)" }, { "zw_b", "Wellenwiderstand des Baluns (Ω)" },
            { "vf_b", "Verkürzungsfaktor des Baluns" }, { "db_b", "Dämpfung des Baluns (dB/100m)" },
            { "fdb_b", "Frequenz zur Dämpfung des Baluns (MHz)" }, { "l_c", "Länge des Kabels (m)" },
            { "zw_c", "Wellenwiderstand des Kabels (Ω)" }, { "vf_c", "Verkürzungsfaktor des Kabels" },
            { "db_c", "Dämpfung des Kabels (dB/100m)" }, { "fdb_c", "Frequenz zur Dämpfung des Kabels (MHz)" },
            { "ontop", "Fenster immer im Vordergrund" }, { "hints", "Hinweise zeigen" }
        };

        public Form1()
        {
            Text = "MultResFinder";
            ClientSize = new Size(1000, 720);
            tt.Active = false;

            // Counts only the fields placed in the grid; the cb checkboxes do not take a grid
            // slot.
            int n = 0;
            foreach (PropertyInfo pi in typeof(CConfig).GetProperties())
            {
                Control c;
                // cb<n> is placed to the right of F<n>. Controls["F" + n] is null, and the next
                // line throws, unless F<n> comes earlier in the order GetProperties returns.
                if (pi.Name.StartsWith("cb")) // neben F1..F11
                {
                    Control f = Controls["F" + pi.Name.Substring(2)];
                    c = new CheckBox();
                    c.Bounds = new Rectangle(f.Right + 5, f.Top, 20, 20);
                    tt.SetToolTip(c, "Band suchen");
                }
                else
                {
                    // Grid of 16 rows of 24 px per column, with columns 160 px apart. n = 0 lands
                    // at (10, 10), n = 15 at (10, 370) and n = 16 at (170, 10), so a column ends
                    // above the grid at y 400.
                    int x = 10 + n / 16 * 160;
                    int y = 10 + n % 16 * 24;
                    n++;
                    Label lb = new Label();
                    lb.Text = pi.Name;
                    lb.Bounds = new Rectangle(x, y + 3, 45, 20);
                    Controls.Add(lb);
                    // bool properties get a checkbox and every other property a text box, which
                    // showConfig and readConfig rely on.
                    if (pi.PropertyType == typeof(bool)) c = new CheckBox();
                    else c = new TextBox();
                    c.Bounds = new Rectangle(x + 50, y, 70, 20);
                    // The test is case-sensitive, so fdb_f and similar fields take their text from
                    // hints.
                    tt.SetToolTip(c, pi.Name.StartsWith("F") ? "Frequenz des Bandes (MHz)" : hints[pi.Name]);
                }
                c.Name = pi.Name;
                Controls.Add(c);
            }
            // The handlers are attached before showConfig, so loading a saved true value fires
            // them and applies TopMost and the tooltips at start.
            CheckBox cbOntop = (CheckBox)Controls["ontop"];
            cbOntop.CheckedChanged += delegate { TopMost = cbOntop.Checked; };
            CheckBox cbHints = (CheckBox)Controls["hints"];
            cbHints.CheckedChanged += delegate { tt.Active = cbHints.Checked; };

            Label lbComment = new Label();
            lbComment.Text = "Kommentar";
            lbComment.Bounds = new Rectangle(490, 13, 70, 20);
            Controls.Add(lbComment);
            tbComment.Name = "Comment";
            tbComment.Multiline = true;
            tbComment.Bounds = new Rectangle(565, 10, 425, 80);
            Controls.Add(tbComment);
            addButton("Suchen", 565, 100, delegate { suchen(); });
            addButton("Laden", 710, 100, new EventHandler(laden_Click));
            addButton("Speichern", 855, 100, new EventHandler(speichern_Click));
            // Read-only grid below the 16-row field block.
            dgv.Bounds = new Rectangle(10, 400, 980, 310);
            dgv.ReadOnly = true;
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Controls.Add(dgv);

            // Saving on close writes the raw field texts, so a value that suchen would reject is
            // still kept.
            showConfig(loadConfig());
            FormClosing += delegate { saveConfig(readConfig()); };
        }

        private void addButton(string txt, int x, int y, EventHandler h)
        {
            Button bt = new Button();
            // The caption doubles as the control name.
            bt.Name = txt;
            bt.Text = txt;
            bt.Bounds = new Rectangle(x, y, 135, 25);
            bt.Click += h;
            Controls.Add(bt);
        }

        private CConfig loadConfig()
        {
            // Throws if the file is missing or is not a serialized CConfig.
            using (FileStream fs = new FileStream(cfgPath, FileMode.Open, FileAccess.Read))
                return (CConfig)new XmlSerializer(typeof(CConfig)).Deserialize(fs);
        }

        private void saveConfig(CConfig cfg)
        {
            // FileMode.Create overwrites the previous settings file.
            using (FileStream fs = new FileStream(cfgPath, FileMode.Create, FileAccess.Write))
                new XmlSerializer(typeof(CConfig)).Serialize(fs, cfg);
        }

        private void showConfig(CConfig cfg)
        {
            foreach (PropertyInfo pi in typeof(CConfig).GetProperties())
            {
                Control c = Controls[pi.Name];
                // Every non-bool CConfig property is cast to string; a null string leaves an empty
                // box.
                if (c is CheckBox) ((CheckBox)c).Checked = (bool)pi.GetValue(cfg, null);
                else c.Text = (string)pi.GetValue(cfg, null);
            }
        }

        private CConfig readConfig()
        {
            // Texts are copied unparsed; they are only checked as numbers in suchen.
            CConfig cfg = new CConfig();
            foreach (PropertyInfo pi in typeof(CConfig).GetProperties())
            {
                Control c = Controls[pi.Name];
                if (c is CheckBox) pi.SetValue(cfg, ((CheckBox)c).Checked, null);
                else pi.SetValue(cfg, c.Text, null);
            }
            return cfg;
        }

        /// <summary>
        /// The number in the field of that name, in the current culture. A text that does not parse
        /// throws an ArgumentException that names the field.
        /// </summary>
        private double num(string name)
        {
            double v;
            // TryParse uses the current culture. The field name travels as ParamName so suchen's
            // catch can name and focus the field.
            if (!double.TryParse(Controls[name].Text, out v)) throw new ArgumentException("", name);
            return v;
        }

        /// <summary>
        /// A line from the fields with the suffix s (_f Feeder, _b Balun, _c Kabel), which give the
        /// loss in dB per 100 m.
        /// </summary>
        private CCableDat getCable(string name, string s)
        {
            CCableDat cd = new CCableDat();
            cd.Name = name;
            // The feeder's length is not read here, because suchen sets it on each step of the
            // search. The loss is converted from per 100 m to per metre, so 2.5 dB/100 m is stored
            // as 0.025.
            if (s != "_f") cd.Length = num("l" + s);
            cd.Zw = num("zw" + s);
            cd.VF = num("vf" + s);
            cd.dB1 = num("db" + s) / 100;
            cd.F1 = num("fdb" + s);
            return cd;
        }

        /// <summary>
        /// Searches dipole and feeder lengths and keeps the rows that resonate on at least nmin of
        /// the checked bands.
        /// </summary>
        public void suchen()
        {
            // Declared outside the try so they are definitely assigned once the catch has
            // returned.
            CCableDat feeder, balun, kabel;
            double ldmin, ldmax, dld, lfmin, lfmax, dlf, dd, ocf, vpmax, vpbis, swrmax;
            int nmin;
            List<int> bands = new List<int>();
            // Indexed by band number 1..11; index 0 is not used.
            double[] f = new double[12];
            // Every field is read before anything changes; the first bad one is named and focused.
            try
            {
                ldmin = num("ldmin");
                ldmax = num("ldmax");
                dld = num("dld");
                // The negated test also rejects NaN. A step of 0 or less would keep the length
                // loop from ever ending.
                if (!(dld > 0)) throw new ArgumentException("", "dld");
                dd = num("dd");
                lfmin = num("lfmin");
                lfmax = num("lfmax");
                dlf = num("dlf");
                if (!(dlf > 0)) throw new ArgumentException("", "dlf");
                vpmax = num("vpmax");
                vpbis = num("vpbis");
                swrmax = num("swrmax");
                ocf = num("ocf");
                if (!int.TryParse(Controls["nmin"].Text, out nmin)) throw new ArgumentException("", "nmin");
                feeder = getCable("Feeder", "_f");
                balun = getCable("Balun", "_b");
                kabel = getCable("Kabel", "_c");
                // Only checked bands are parsed, so an unchecked band's frequency field may hold
                // anything.
                for (int i = 1; i <= 11; i++)
                    if (((CheckBox)Controls["cb" + i]).Checked)
                    {
                        bands.Add(i);
                        f[i] = num("F" + i);
                    }
            }
            catch (ArgumentException ex)
            {
                MessageBox.Show("Ungültiger Wert im Feld " + ex.ParamName + "!");
                Controls[ex.ParamName].Focus();
                return;
            }
            // Each search starts a new result set. The lines are added as feeder, balun, kabel,
            // the order loadMrf maps back to the suffixes f, b and c.
            mrf = new CMultResFinder();
            mrf.Feeders.Add(feeder);
            mrf.Feeders.Add(balun);
            mrf.Feeders.Add(kabel);
            double[] ra = new double[12];
            double[] xa = new double[12];

            // Outer loop over dipole length. The band impedances depend only on ld, so they are
            // computed once per length, outside the feeder loop.
            for (double ld = ldmin; ld <= ldmax; ld += dld)
            {
                foreach (int i in bands)
                {
                    double lbd = 300 / f[i];
                    double k = 2 * Math.PI / lbd;
                    double h = ld / 2;
                    // Here ocf is a fraction of the length, so 0.5 puts the feed at the centre and
                    // gives s = 1. Example: ld 41 m, ocf 0.33 at 3.65 MHz gives s ≈ 1.35. A feed
                    // point where sin(k·ocf·ld) is 0 divides by zero.
                    double s = Math.Pow(Math.Sin(k * h), 2) / Math.Pow(Math.Sin(k * ocf * ld), 2);
                    ra[i] = CKark.getRs(lbd, h) * s;
                    xa[i] = CKark.getXs(lbd, h, dd) * s;
                }
                // feeder.Length is changed in place. That object is also in mrf.Feeders, so after
                // the search it holds the last feeder length tried.
                for (double lf = lfmin; lf <= lfmax; lf += dlf)
                {
                    feeder.Length = lf;
                    CResRow row = new CResRow();
                    foreach (int i in bands)
                    {
                        // Reactance is passed before resistance in this call. e[2] is the loss in
                        // % and e[3] the SWR, as the checks below use them.
                        double[] e = CSchema.getVpZe(f[i], 50, kabel, balun, feeder, xa[i], ra[i]);
                        // A band counts as a resonance only when both the loss and the SWR limits
                        // hold.
                        if (e[2] <= vpmax && e[3] <= swrmax) row.N_Res++;
                        // The dB column is filled whenever the loss is at most vpbis, whether or
                        // not the band counted. The loss is given as −10·log10(1 − vp/100); 20 %
                        // gives "1.0". Band i writes to dBs[i − 1].
                        if (e[2] <= vpbis)
                            typeof(CResRow).GetProperty(dBs[i - 1]).SetValue(row, (-10 * Math.Log10(1 - e[2] / 100)).ToString("0.0"), null);
                    }
                    // Rows with too few resonances are dropped before their lengths are filled in.
                    if (row.N_Res < nmin) continue;
                    row.l_Dipol = ld;
                    row.OCF = ocf;
                    row.l_Feeder = lf;
                    mrf.Results.Add(row);
                }
            }
            mrf.Comment = tbComment.Text;
            showResults();
        }

        private void showResults()
        {
            // Clearing the source first drops the old binding before the new list is bound.
            dgv.DataSource = null;
            dgv.DataSource = mrf.Results;
            tbComment.Text = mrf.Comment;
        }

        public void saveMrf(string pfad)
        {
            // The comment box is copied into mrf before saving, so edits made after the search are
            // kept.
            mrf.Comment = tbComment.Text;
            CPersistenz.saveObject(mrf, pfad);
        }

        /// <summary>
        /// Shows the loaded rows and comment and puts the lines back into their fields.
        /// </summary>
        public void loadMrf(string pfad)
        {
            // The cast throws an InvalidCastException for a file holding another type.
            mrf = (CMultResFinder)CPersistenz.loadObject(pfad);
            showResults();
            // Restores the lines by position: index 0 is _f, 1 is _b and 2 is _c. The feeder
            // length is skipped, as the search sets it. dB1 is multiplied back to dB per 100 m,
            // and numbers are written in the current culture so num parses them again.
            for (int i = 0; i < mrf.Feeders.Count; i++)
            {
                CCableDat cd = (CCableDat)mrf.Feeders[i];
                string s = "_" + "fbc"[i];
                if (i > 0) Controls["l" + s].Text = cd.Length.ToString();
                Controls["zw" + s].Text = cd.Zw.ToString();
                Controls["vf" + s].Text = cd.VF.ToString();
                Controls["db" + s].Text = (cd.dB1 * 100).ToString();
                Controls["fdb" + s].Text = cd.F1.ToString();
            }
        }

        private void laden_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // Both dialogs show only .mrf files.
            ofd.Filter = "MultResFinder (*.mrf)|*.mrf";
            if (ofd.ShowDialog() == DialogResult.OK) loadMrf(ofd.FileName);
        }

        private void speichern_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "MultResFinder (*.mrf)|*.mrf";
            if (sfd.ShowDialog() == DialogResult.OK) saveMrf(sfd.FileName);
        }
    }
}
