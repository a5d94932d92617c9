/*
 * Builds a table of Windows Forms controls on the given form, anchored at (x0, y0): one row of
 * column headings, then 11 data rows spaced 30 pixels apart. Each row holds one editable text box,
 * several bordered labels, four read-only text boxes, a lime label and a frame label. The controls
 * are named "row.column", so each cell can be found by name. Two key-press handlers limit what can
 * be typed into the text boxes. Calling createMatrix again adds a second set of controls with the
 * same names.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace DipolCalculator
{
    public static class CMatrix
    {
        /// <summary>
        /// Bold font shared by the F(MHz), Ra and Xa headings; the other headings keep the form's
        /// default font.
        /// </summary>
        private static Font ft = new Font("Arial", 9, FontStyle.Bold);
        /// <summary>
        /// Reused for every heading label; after createMatrix it refers to the last heading
        /// created, "dB".
        /// </summary>
        private static Label lb = null;

        /// <summary>
        /// Lets through only digits, 'e', the comma and backspace (char 8); setting Handled
        /// swallows any other key, so no minus sign or period can be typed.
        /// </summary>
        private static void keypressed(object sender, KeyPressEventArgs e)
        {
            if (!((("1234567890e,").Contains(e.KeyChar)) | e.KeyChar == 8))
                e.Handled = true;
        }
        /// <summary>
        /// Same filter as keypressed but also lets '-' through; it is attached to the boxes under
        /// the Xe and Xa headings.
        /// </summary>
        private static void keypressed1(object sender, KeyPressEventArgs e)
        {
            if (!((("1234567890e,-").Contains(e.KeyChar)) | e.KeyChar == 8))
                e.Handled = true;
        }

        public static void createMatrix(int x0, int y0, Form1 frm)
        {
            // yv is the height of every control, mb a small left margin, and mm an extra shift for
            // the columns from C1 to Xa; for example, the C1 heading sits at x0 + 80 + 5 + 50 = x0
            // + 135.
            int yv = 20;
            int mb = 5;
            int mm = 50;

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 10 + mb, y0 + 8, 55, yv);
            lb.Text = "  F(MHz)";
            lb.Font = ft;
            
            lb.Name = "lbMHz";
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 70+mb, y0 + 8, 50, yv);
            lb.Text = "SWR";
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 80 + mb + mm, y0 + 8, 50, yv);
            lb.Text = "C1(pF)";
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 135+mb+mm, y0 + 8, 50, yv);
            lb.Text = "L(µH)";
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 190+mb+mm, y0 + 8, 50, yv);
            lb.Text = "C2(pF)";
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 265 + mb + mm, y0 + 8, 50, yv);
            lb.Text = "Re(Ω)";
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 325 + mb + mm, y0 + 8, 50, yv);
            lb.Text = "Xe(Ω)";
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 400 + mb + mm, y0 + 8, 50, yv);
            lb.Text = "Ra(Ω)";
            lb.Font = ft;
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 465 + mb + mm, y0 + 8, 50, yv);
            lb.Text = "Χa(Ω)";
            lb.Font = ft;
            frm.Controls.Add(lb);

            // From here on the headings use fixed offsets without mb or mm.
            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 590, y0 + 8, 80, yv);
            lb.Text = "Wirkungsgrad";
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 680, y0 + 8, 40, yv);
            lb.Text = "%";
            frm.Controls.Add(lb);

            lb = new Label();
            lb.Bounds = new Rectangle(x0 + 725, y0 + 8, 50, yv);
            lb.Text = "dB";
            frm.Controls.Add(lb);


            TextBox tb1 = null;
            TextBox tb2 = null;
            TextBox tb3 = null;
            TextBox tb4 = null;
            TextBox tb5 = null;
            Label lb1 = null;
            Label lb2 = null;
            Label lb3 = null;
            Label lb4 = null;
            Label lb5 = null;
            Label lb6 = null;
            Label lb7 = null;
            Label lb8 = null;
            // Row pitch: row i is placed at y0 + 30*i, so rows 1 to 11 run from y0+30 to y0+330,
            // below the headings at y0+8.
            int ys = 30;

            for (int i = 1; i <= 11;i++)
            {
                tb1 = new TextBox();
                tb1.Bounds = new Rectangle(x0+15+mb, y0 + i * ys, 45, yv);
                // Names follow "row.column", here column 1; the labels and boxes further on take
                // columns 2 to 12, so row 3's Xe box is "3.7".
                tb1.Name = i.ToString()+".1";
                frm.Controls.Add(tb1);
                tb1.KeyPress += new KeyPressEventHandler(keypressed);


                lb1 = new Label();
                lb1.Bounds = new Rectangle(x0 + 70+mb, y0 + i * ys, 50, yv);
                lb1.BorderStyle = BorderStyle.Fixed3D;
                lb1.Name = i.ToString() + ".2";
                lb1.Text = "";
                frm.Controls.Add(lb1);

                lb2 = new Label();
                lb2.Bounds = new Rectangle(x0 + 80 + mb + mm, y0 + i * ys, 50, yv);
                lb2.BorderStyle = BorderStyle.Fixed3D;
                lb2.Name = i.ToString()+".3";
                frm.Controls.Add(lb2);

                lb3 = new Label();
                lb3.Bounds = new Rectangle(x0 + 135+mb+mm, y0 + i * ys, 50, yv);
                lb3.BorderStyle = BorderStyle.Fixed3D;
                lb3.Name = i.ToString()+".4";
                frm.Controls.Add(lb3);

                lb4 = new Label();
                lb4.Bounds = new Rectangle(x0 + 190 + mb + mm, y0 + i * ys, 50, yv);
                lb4.BorderStyle = BorderStyle.Fixed3D;
                lb4.Name = i.ToString()+".5";
                frm.Controls.Add(lb4);

                tb2 = new TextBox();
                tb2.Bounds = new Rectangle(x0 + 250 + mb + mm, y0 + i * ys, 60, yv);
                tb2.Name = i.ToString() + ".6";
                tb2.Text = "";
                frm.Controls.Add(tb2);
                tb2.BorderStyle = BorderStyle.Fixed3D;
                tb2.ReadOnly = true;
                tb2.KeyPress += new KeyPressEventHandler(keypressed);

                tb3 = new TextBox();
                tb3.Bounds = new Rectangle(x0 + 315 + mb + mm, y0 + i * ys, 60, yv);
                tb3.Name = i.ToString() + ".7";
                tb3.Text = "";
                frm.Controls.Add(tb3);
                tb3.BorderStyle = BorderStyle.Fixed3D;
                tb3.ReadOnly = true;
                tb3.KeyPress += new KeyPressEventHandler(keypressed1);

                tb4 = new TextBox();
                tb4.Bounds = new Rectangle(x0 + 385 + mb + mm, y0 + i * ys, 60, yv);
                tb4.Name = i.ToString() + ".8";
                frm.Controls.Add(tb4);
                tb4.BorderStyle = BorderStyle.Fixed3D;
                tb4.ReadOnly = true;
                tb4.KeyPress += new KeyPressEventHandler(keypressed);

                tb5 = new TextBox();
                tb5.Bounds = new Rectangle(x0 + 450 + mb + mm, y0 + i * ys, 60, yv);
                tb5.Name = i.ToString() + ".9";
                frm.Controls.Add(tb5);
                tb5.BorderStyle = BorderStyle.Fixed3D;
                tb5.ReadOnly = true;
                tb5.KeyPress += new KeyPressEventHandler(keypressed1);

               
                // Lime label 40 wide placed inside lb6's frame, one pixel lower and two pixels
                // shorter. It is added before lb6, and WinForms draws earlier-added controls in
                // front, so the lime area shows over the frame.
                lb5 = new Label();
                lb5.Bounds = new Rectangle(x0 + 521 + mb + mm, y0 + i * ys+1, 40, yv-2);
                lb5.BackColor = Color.Lime;
                lb5.Name = i.ToString()+".10";
                frm.Controls.Add(lb5);

                // It has no Name, so the row.column scheme cannot find it.
                lb6 = new Label();
                lb6.Bounds = new Rectangle(x0 + 520 + mb + mm, y0 + i * ys, 80, yv);
                lb6.BackColor = Color.Transparent;
                lb6.BorderStyle = BorderStyle.Fixed3D;
                frm.Controls.Add(lb6);
                


                // The last two columns use fixed x offsets and sit roughly under the % and dB
                // headings.
                lb7 = new Label();
                lb7.Bounds = new Rectangle(x0 + 660, y0 + i * ys, 50, yv);
                lb7.BorderStyle = BorderStyle.Fixed3D;
                lb7.Name = i.ToString() + ".11";
                frm.Controls.Add(lb7);

                

                lb8 = new Label();
                lb8.Bounds = new Rectangle(x0 + 710+mb, y0 + i * ys, 50, yv);
                lb8.BorderStyle = BorderStyle.Fixed3D;
                lb8.Name = i.ToString() + ".12";
                frm.Controls.Add(lb8);
            }
            
        }
    }
}
