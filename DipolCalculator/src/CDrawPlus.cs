/*
 * Draws schematic symbols of circuit parts and wires onto a GDI+ Graphics surface. drawDevice
 * stores the symbol's center, compass direction, mirror factor and drawing mode in static fields,
 * then dispatches on a type code to one private drawer. Each drawer gives its strokes as offsets
 * in a local frame where the leads run along x, and transLine or transPoint rotate and mirror
 * those offsets into screen coordinates left in the shared x1, y1, x2, y2. Label text comes from
 * getBs, which formats a name or a value from the static label fields, and drawLabel paints it.
 * drawWire and fillSegment work directly in screen coordinates. Because every call writes the same
 * static fields, one drawing call must finish before the next begins.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DipolCalculator
{
    public static class CDrawPlus
    {
        /// <summary>
        /// Set by drawDevice; every local offset passed to transLine and transPoint is measured
        /// from this point.
        /// </summary>
        private static int   x0, y0;  //Center cordinates of symbol
        /// <summary>
        /// Output of transLine and transPoint; each call overwrites them, so a drawer uses them
        /// right after the transform and before the next one.
        /// </summary>
        private static int   x1, y1;  //Temp start cordinates
        /// <summary>
        /// Written only by transLine; after it, x2 &gt;= x1 and y2 &gt;= y1.
        /// </summary>
        private static int   x2, y2;  //Temp end cordinates
        /// <summary>
        /// Unit rotation chosen by drawDevice: N gives (1,0), E (0,1), S (-1,0), W (0,-1); an
        /// unmatched direction keeps the previous pair.
        /// </summary>
        private static int   si, co;  //Sin and cos values for symbol direction (si <> 0 -> North or South)
        /// <summary>
        /// Also read by drawHKo and drawHKu to place their arc squares, so it must agree with si
        /// and co.
        /// </summary>
        private static string dir;     // direction of symbol
        /// <summary>
        /// Pen color for most symbols; drawDevice and drawWire overwrite it, and a mode they do not
        /// map leaves the last color in place.
        /// </summary>
        private static Color clr = Color.Black; //color
        /// <summary>
        /// Read by drawLabel for every label, so a change applies to the next label drawn.
        /// </summary>
        public static float   fs  = 10;   //font size for description   
        /// <summary>
        /// Multiplies every local y offset: 1 draws the symbol as defined, -1 mirrors it across its
        /// lead axis. drawHKo, drawHKu and drawU2 test for exactly -1 or 1.
        /// </summary>
        private static int   sf;       //inverse drawing of some symbols
        /// <summary>
        /// 0 selects LightYellow, 1 to 4 black, 6 red; any other value keeps clr unchanged.
        /// </summary>
        private static int   mode;     //mode of drawing
        /// <summary>
        /// Appended to the short name when bm is 1, so "R" with ixs "3" gives "R3".
        /// </summary>
        private static string ixs;
        
        /// <summary>
        /// val1 to val3 are formatted by getBs, while several drawers use val4 directly as label
        /// text or as a style switch.
        /// </summary>
        private static double val1;
        private static double val2;
        private static double val3;
        private static string val4;
        /// <summary>
        /// Label mode for getBs: 1 gives the name, 2 the formatted value; any other value gives
        /// empty text apart from the VM phase line.
        /// </summary>
        private static int    bm;
        /// <summary>
        /// When true, getBs adds a phase line to VM labels whatever bm is.
        /// </summary>
        public  static bool   ph   = false;
  
        // Symbol description
        public static Color clrClick;
        /// <summary>
        /// Builds the label text for a type code from bm and the val fields; a code without a case
        /// returns an empty string. Example: bm 2, type ZA, val1 50, val2 -25 gives "50Ω" and
        /// "-j25Ω" on two lines.
        /// </summary>
        private static string getBs(string tp)
        {
            string bs = "";
            switch (tp)
            {
                case "R":
                    if (bm == 1){ bs = "R" + ixs; }
                    // Custom numeric format with the unit as literal text: val1 4.7 gives
                    // "4.7Ohm", 100 gives "100Ohm".
                    if (bm == 2){ bs = val1.ToString("0.##Ohm"); }
                    break;
                case "C":
                    if (bm == 1) { bs = "C" + ixs; }
                    if (bm == 2){ bs = val1.ToString("0.##pF");}
                    break;
                case "L":
                    if (bm == 1) { bs = tp + ixs; }
                    // Inductances keep up to three decimals, so 0.1234 becomes "0.123µH".
                    if (bm == 2){ bs = val1.ToString("0.###µH"); }
                    break;
                case "U":
                    if (bm == 1) { bs = tp + ixs; }
                    // The U type is labeled with the same µH format as L.
                    if (bm == 2){ bs = val1.ToString("0.###µH"); }
                    break;
                case "K":
                    if (bm == 1){ bs = "K" + ixs; }
                    if (bm == 2){ bs = val1.ToString("0.##m"); }
                    break;
                case "RG":
                    if (bm == 1) { bs = "RG"; }
                    if (bm == 2) 
                    {
                        bs = val1.ToString("0.##Ω");
                        // The power line is added only for a positive val2.
                        if (val2 > 0) { bs = bs + "\n" + val2.ToString("0.##W"); }
                    }
                    break;
                case "ZA":
                    if (bm == 1)
                    {
                        bs = tp;
                        { if (val2 != 0) bs = tp; }
                    }
                    else
                    {
                        if (bm == 2)
                        {
                            bs = val1.ToString("0.##Ω");
                            // The reactive part appears only when non-zero; its sign goes into the
                            // +j or -j prefix and Math.Abs prints the magnitude so the sign is not
                            // shown twice.
                            if (val2 != 0)
                            {
                                String sig = "+j";
                                if (val2 < 0) sig = "-j";
                                bs = bs + "\n" + sig + Math.Abs(val2).ToString("0.##Ω");
                            }
                        }
                    }
                    break;
                case "ANT":
                    if (bm == 1) { bs = tp; }
                    if (bm == 2)
                    {
                        // A val3 of 20 or more adds the "2x" prefix, so val1 10 gives "2x10m".
                        if (val3 >= 20)
                        { bs = "2x" + val1.ToString("0.##m"); }
                        else
                        { bs = val1.ToString("0.##m"); }
                    }
                    break;
                case "VM":
                    if (bm == 1) { bs = tp + ixs; }
                    if (bm == 2) { bs = val2.ToString("0.##V"); }
                    // Checked outside the bm tests, so with ph set the phase line is added even
                    // when the name or value part is empty.
                    if (ph == true)
                    {
                        bs = bs + "\n" + val3.ToString("0.##°");
                    }
                    break;
            }
            return bs;
        }

        //Support function for drawing
        private static void transLine(int dx1,int dy1,int dx2,int dy2)
        {
            // Local y is subtracted on screen because screen y grows downward, so positive dy
            // points up when the direction is E.
            x1 = x0 + (dx1 * co - (sf * dy1) * si);
            y1 = y0 - (sf * dy1 * co + dx1 * si);

            x2 = x0 + (dx2 * co - (sf * dy2) * si);
            y2 = y0 - (sf * dy2 * co + dx2 * si);

            // The swap gives rectangles a non-negative width and height for DrawRectangle and
            // FillRectangle; all segments drawn here are axis-parallel, so swapping one axis still
            // yields the same line.
            if(x1>x2) { swapX(); }
            if (y1 > y2) { swapY(); }
        }

        /// <summary>
        /// Same mapping as transLine for a single point; only x1 and y1 change.
        /// </summary>
        private static void transPoint(int dx1, int dy1)
        {
            x1 = x0 + (dx1 * co - (sf * dy1) * si);
            y1 = y0 - (sf * dy1 * co + dx1 * si);
        }

        private static void swapX()
        {
            int t = 0;
            t  = x1;
            x1 = x2;
            x2 = t;
        }

        private static void swapY()
        {
            int t = 0;
            t = y1;
            y1 = y2;
            y2 = t;
        }

        /// <summary>
        /// Draws a label in Arial of size fs, then releases its font and brush.
        /// </summary>
        private static void drawLabel(Graphics g, string s, Color c, int x, int y)
        {
            Font fn = new Font("Arial", fs);
            SolidBrush br = new SolidBrush(c);
            g.DrawString(s, fn, br, x, y);
            br.Dispose();
            fn.Dispose();
        }

        // Symbols for drawing
        private static void drawHKo(Graphics g,Pen p,int x,int y,int d)
        {
            
            int a = 0;
            int c = 0;
            transPoint(x, y);
            Rectangle cir;
            switch (dir)
            {              
                case "E": a = 180;  c = 180; break;
                case "S": a = -90;  c = 180; x1=x1-d; break;
                case "W": a = 000;  c = 180; x1=x1-d; y1=y1-d;break;
                case "N": a = 90;   c = 180; y1=y1-d;break;
            }
            // With sf -1 the mapped corner falls on the other side of the square, so it is moved
            // back by d; the arc then stays on the same screen side as with sf 1, which drawU2
            // relies on when it swaps drawHKo and drawHKu.
            if (sf == -1)
            {
                switch (dir)
                {                   
                    case "E": y1 = y1 - d; break;
                    case "S": x1 = x1 + d; break;
                    case "W": y1 = y1 + d; break;
                    case "N": x1 = x1 - d; break;
                }
            }            
            cir = new Rectangle(x1, y1, d, d);
            g.DrawArc(p, cir, a, c);      
        }

        /// <summary>
        /// Same placement as drawHKo, but each start angle differs by 180 degrees, so for E the
        /// lower half is drawn.
        /// </summary>
        private static void drawHKu(Graphics g, Pen p, int x, int y, int d)
        {
           
            int a = 0;
            int c = 0;
            transPoint(x, y);
            switch (dir)
            {
                case "E": a = 000; c = 180; break;
                case "S": a = 90; c = 180; x1 = x1 - d; break;
                case "W": a = 180; c = 180; x1 = x1 - d; y1 = y1 - d; break;
                case "N": a = -90; c = 180; y1 = y1 - d; break;
            }
            if (sf == -1)
            {
                switch (dir)
                {
                    case "E": y1 = y1 - d; break;
                    case "S": x1 = x1 + d; break;
                    case "W": y1 = y1 + d; break;
                    case "N": x1 = x1 - d; break;
                }
            }
            g.DrawArc(p, x1, y1, d, d, a, c);
        }

        /// <summary>
        /// Resistor: leads from local x -40 to -23 and 23 to 40 with black end dots, a 46x16 body
        /// between them, then the center marker and the label 20 units above the center.
        /// </summary>
        private static void drawR(Graphics g)
        {
            Pen p = new Pen(clr, 1);
            SolidBrush sb = new SolidBrush(Color.Black);
            transLine(-40, 0, -23, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-40, 0);
            // Each terminal dot is a 3x3 square centered on the mapped point, hence the -1
            // offsets.
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transLine(-23, 8, 23, -8);
            g.DrawRectangle(p, x1, y1, x2-x1,y2-y1);

            transLine(23, 0, 40, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(40, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            sb.Dispose();
            // The brush is replaced so the center marker uses clrClick while the end dots stay
            // black.
            sb = new SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);
            transPoint(0, 20);
            drawLabel(g, getBs("R"), Color.Black, x1-10, y1-7);
            sb.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Capacitor: two filled 4x32 plates around local x 0, shifted along the leads by dx, which
        /// drawDevice passes as 0. The label sits near the right lead end rather than over the
        /// center.
        /// </summary>
        private static void drawC(Graphics g,int dx)
        {
            Pen p = new Pen(clr, 1);
            SolidBrush sb = new SolidBrush(Color.Gray);
            transLine(-20+dx, 0, -8+dx, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-20+dx, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transLine(-7+dx, 16, -3+dx, -16);
            // Filled before outlined so the border stays visible over the gray fill.
            g.FillRectangle(sb, x1, y1, x2 - x1, y2 - y1);
            g.DrawRectangle(p, x1, y1, x2 - x1, y2 - y1);

            transLine(3+dx, 16, 7+dx, -16);
            g.FillRectangle(sb, x1, y1, x2 - x1, y2 - y1);
            g.DrawRectangle(p, x1, y1, x2 - x1, y2 - y1);

            transLine(8+dx,0 , 20+dx, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(20+dx, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);
         
            sb.Dispose();
            sb = new SolidBrush(clrClick);
            transPoint(0, 0);           
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);
            transPoint(20+dx,20);
            // A val4 of "red" switches only the label color; the strokes keep clr.
            if (val4 == "red")
                drawLabel(g, getBs("C"), Color.Red, x1 - 10, y1 - 7);
            else
                drawLabel(g, getBs("C"), Color.Black, x1 - 10, y1 - 7);  
            sb.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Inductor: three drawHKo turns of diameter 20 at local x -30, -10 and 10 fill the gap
        /// between the leads ending at -30 and 30; dy shifts the whole symbol across the leads, and
        /// drawDevice passes 0.
        /// </summary>
        private static void drawL(Graphics g,int dy)
        {
            Pen p = new Pen(clr, 1);
            SolidBrush sb = new SolidBrush(clr);
           
            transLine(-40, dy, -30, dy);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-40, dy);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            int d = 20;
            // The y argument is 10+dy because, for direction E, the square's top-left corner must
            // sit 10 above the lead line for each turn to be centered on it.
            drawHKo(g, p, -30, 10+dy, d);
            drawHKo(g, p, -10, 10+dy, d);
            drawHKo(g, p, 10, 10+dy, d);

            transLine(30, dy, 40, dy);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(40, dy);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            sb.Dispose();
            sb = new SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);
           
            transPoint(0, 20+dy);
            drawLabel(g, getBs("L"), Color.Black, x1 - 10, y1 - 7);
            // val4 is printed 30 units left of the name label as a second label.
            drawLabel(g, val4, Color.Black, x1 - 40, y1 - 7);
            sb.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Inductor with four turns between leads at local x ±60, plus a tap line from the center
        /// to local (0,-20) on the side opposite the turns.
        /// </summary>
        private static void drawLa(Graphics g)
        {
            Pen p = new Pen(clr, 1);
            SolidBrush sb = new SolidBrush(Color.Black);
            transLine(-60, 0, -40, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-60, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            int d = 20;
            drawHKo(g, p, -40, 10, d);
            drawHKo(g, p, -20, 10, d);
            drawHKo(g, p, 0, 10, d);
            drawHKo(g, p, 20, 10, d);

            transLine(40, 0, 60, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(60, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transLine(0, 0, 0, -20);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(0, -20);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(-50, -12);
            // A lone dot beside the left lead, not joined to any drawn line.
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            sb.Dispose();
            sb = new SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(0, 20);
            drawLabel(g, getBs("L"), Color.Black, x1 - 7, y1 - 7);

            sb.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Same four-turn coil as drawLa, but with two taps at local x -20 and 20 instead of one at
        /// the center.
        /// </summary>
        private static void drawLaa(Graphics g)
        {
            Pen p = new Pen(clr, 1);
            SolidBrush sb = new SolidBrush(Color.Black);
            transLine(-60, 0, -40, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-60, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            int d = 20;
            drawHKo(g, p, -40, 10, d);
            drawHKo(g, p, -20, 10, d);
            drawHKo(g, p, 0, 10, d);
            drawHKo(g, p, 20, 10, d);

            transLine(40, 0, 60, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(60, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transLine(-20, 0, -20, -20);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-20, -20);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transLine(20, 0, 20, -20);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(20, -20);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(-50, -12);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            sb.Dispose();
            sb = new SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(0, 20);
            drawLabel(g, getBs("L"), Color.Black, x1 - 7, y1 - 7);
            sb.Dispose();
            p.Dispose();
        }


        /// <summary>
        /// Two-winding transformer: terminals at local (±40, ±20), two three-turn windings facing
        /// each other across a dashed core line at y 0, a lone dot at (-30,-30) and the label near
        /// (-15,-40).
        /// </summary>
        private static void drawU2(Graphics g)
        {
            Pen p = new Pen(clr, 1);
            SolidBrush sb = new SolidBrush(clr);

            transLine(-40, 20, -30, 20);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-40, 20);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);
            
            transLine(-40, -20, -30, -20);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-40, -20);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);
            
            transLine(30, 20, 40, 20);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(40, 20);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transLine(30, -20, 40, -20);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(40, -20);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            int d = 20;
            // Both branches give the same picture: the sf correction in drawHKo and drawHKu keeps
            // each arc on a fixed screen side, so the helpers swap roles to keep both windings
            // bulging toward the core line when the symbol is mirrored.
            if (sf == 1)
            {
                drawHKu(g, p, -30, 30, d);
                drawHKu(g, p, -10, 30, d);
                drawHKu(g, p, 10, 30, d);
                drawHKo(g, p, -30, -10, d);
                drawHKo(g, p, -10, -10, d);
                drawHKo(g, p, 10, -10, d);
            }
            else
            {
                drawHKo(g, p, -30, 30, d);
                drawHKo(g, p, -10, 30, d);
                drawHKo(g, p, 10, 30, d);
                drawHKu(g, p, -30, -10, d);
                drawHKu(g, p, -10, -10, d);
                drawHKu(g, p, 10, -10, d);
            }

            transPoint(-30, -30);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);
            transPoint(-15, -40);
            drawLabel(g, getBs("U"), Color.Black, x1 - 7, y1 - 7);

            transLine(-30, 0, 30, 0);
            // The dash style is set after all solid strokes because it stays on the pen for every
            // later line.
            p.DashStyle = DashStyle.Dash;
            g.DrawLine(p, x1, y1, x2, y2);

            sb.Dispose();
            sb = new SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);
            sb.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Three-winding transformer: terminal pairs at local y -40, 0 and 40, each joined by three
        /// turns whose squares start 10 above that level, with dashed separators at y -15 and 25
        /// between the windings.
        /// </summary>
        private static void drawU3(Graphics g)
        {
            Pen p = new Pen(clr, 1);
            SolidBrush sb = new SolidBrush(clr);

            transLine(-40, -40, -30, -40);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-40, -40);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);
            

            transLine(30, -40, 40, -40);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(40, -40);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);
           

            transLine(-40, 0, -30, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-40, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);
            

            transLine(30, 0, 40, 0);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(40, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);
          
            transLine(-40, 40, -30, 40);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(-40, 40);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transLine(30, 40, 40, 40);
            g.DrawLine(p, x1, y1, x2, y2);
            transPoint(40, 40);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            
            int d = 20;
            drawHKo(g, p, -30, -30, d);
            drawHKo(g, p, -10, -30, d);
            drawHKo(g, p, 10, -30, d);
            drawHKo(g, p, -30, 10, d);
            drawHKo(g, p, -10, 10, d);
            drawHKo(g, p, 10, 10, d);
            drawHKo(g, p, -30, 50, d);
            drawHKo(g, p, -10, 50, d);
            drawHKo(g, p, 10, 50, d);
            

            transPoint(-30, -50);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);
            transPoint(-15, -60);
            // A non-empty val4 replaces the getBs text.
            if (val4=="")
                drawLabel(g, getBs("U"), Color.Black, x1 - 7, y1 - 7);
            else
                drawLabel(g, val4, Color.Black, x1 - 7, y1 - 7);

            p.DashStyle = DashStyle.Dash;

            transLine(-30, -15, 30, -15);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(-30, 25, 30, 25);
            g.DrawLine(p, x1, y1, x2, y2);

            sb.Dispose();
            sb = new SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);
            sb.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Draws a 110x10 outline along the leads with end dots at ±60, a stub to local (0,-20)
        /// with a dot, and a dashed line along the axis through the outline.
        /// </summary>
        private static void drawKK(Graphics g)
        {
            Pen p = new Pen(clr, 1);
            SolidBrush sb = new SolidBrush(Color.Black);

            transLine(-55, 5, 55, -5);
            g.DrawRectangle(p, x1, y1, x2 - x1, y2 - y1);

            transPoint(-60, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(60, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transLine(0, -5, 0, -20);
            g.DrawLine(p, x1, y1, x2, y2);

            transPoint(0, -20);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transLine(-60, 0, 60, 0);
            // The dashed center line is drawn last so the dash style does not reach the solid
            // outline and stub.
            p.DashStyle = DashStyle.Dash;
            g.DrawLine(p, x1, y1, x2, y2);

            sb.Dispose();
            sb = new SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(0, 20);
            drawLabel(g, getBs("K"), Color.Black, x1 - 7, y1 - 7);
            sb.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Two dashed parallels at local y ±5 from x -60 to 60, each end closed by short solid
        /// stubs out to y ±20 with dots at the four stub ends.
        /// </summary>
        private static void drawBK(Graphics g)
        {
            Pen p = new Pen(clr, 1);
            SolidBrush sb = new SolidBrush(Color.Black);

            transLine(-60, 5, -60, 20);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(-60, -5, -60, -20);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(60, 5, 60, 20);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(60, -5, 60, -20);
            g.DrawLine(p, x1, y1, x2, y2);           
            
            // Dash style is set only after the four solid stubs, so just the parallels are dashed.
            p.DashStyle = DashStyle.Dash;
            transLine(-60, 5, 60, 5);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(-60, -5, 60, -5);
            g.DrawLine(p, x1, y1, x2, y2);

            transPoint(-60, 20);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(-60, -20);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(60, 20);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(60, -20);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);
           
            sb.Dispose();
            sb = new SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(0, 20);
            if (val4 == "")
                drawLabel(g, getBs("K"), Color.Black, x1 - 7, y1 - 7);
            else
                drawLabel(g, val4, Color.Black, x1 - 7, y1 - 7);
            sb.Dispose();
            p.Dispose();          
        }

        /// <summary>
        /// Draws vertical lines at local x ±40 from y ±5 out to ±40, short stubs from them toward x
        /// ±30 at y ±5, and a dashed 60x40 rectangle between the stubs; only the center marker is
        /// painted as a dot.
        /// </summary>
        private static void drawBalun(Graphics g)
        {

            // A 1.5 pixel pen makes these strokes heavier than those of the other symbols.
            Pen p = new Pen(clr, 1.5F);
            SolidBrush sb = new SolidBrush(Color.Black);

            transLine(-40, 5, -40, 40);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(-40, -5, -40, -40);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(40, 5, 40, 40);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(40, -5, 40, -40);
            g.DrawLine(p, x1, y1, x2, y2);



            transLine(40, -5, 30, -5);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(40, 5, 30, 5);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(-40, -5, -30, -5);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(-40, 5, -30, 5);
            g.DrawLine(p, x1, y1, x2, y2);

            p.DashStyle = DashStyle.Dash;
            transLine(-30, 20, 30, 20);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(-30, -20, 30, -20);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(-30, -20, -30, 20);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(30, -20, 30, 20);
            g.DrawLine(p, x1, y1, x2, y2);


            sb.Dispose();
            sb = new SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(0, 20);
            // Uses the same getBs case as the couplers unless val4 gives text.
            if (val4 == "")
                drawLabel(g, getBs("K"), Color.Black, x1 - 7, y1 - 7);
            else
                drawLabel(g, val4, Color.Black, x1 - 7, y1 - 7);
            sb.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Draws in fixed red and blue, ignoring clr and mode: a 16x30 body from local y 0 to 30, a
        /// line to y -40, a 24x24 circle between y -6 and -30 drawn over that line, and dots at
        /// both ends.
        /// </summary>
        private static void drawRG(Graphics g)
        {
            Pen p = new Pen(Color.Red, 1);
            SolidBrush sb = new SolidBrush(Color.Blue);
           
            transLine(0, 40, 0, 30);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(-8, 30, 8, 0);
            g.DrawRectangle(p, x1, y1, x2 - x1, y2 - y1);

            transLine(0, 0, 0, -40);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(-12,-6 , 12, -30);
            g.DrawEllipse(p, x1, y1, x2 - x1, y2 - y1);
            
            transPoint(0,-40);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(0, 40);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            sb.Dispose();
            sb = new SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(17, 12);
            // The label anchor rotates with the symbol at local (17,12), but the text itself is
            // always drawn horizontally.
            drawLabel(g, getBs("RG"), Color.Black, x1 - 5, y1 - 5);

            sb.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Impedance box in fixed red: a 16x40 body centered on the origin with leads out to y ±40;
        /// val4 "A" doubles the pen width.
        /// </summary>
        private static void drawZA(Graphics g)
        {
            Pen p;
            if (val4=="A")
                p = new Pen(Color.Red, 2);
            else
                p = new Pen(Color.Red, 1);
            SolidBrush sb = new SolidBrush(Color.Blue);

            transLine(0, 40, 0, 20);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(-8, 20, 8, -20);
            g.DrawRectangle(p, x1, y1, x2 - x1, y2 - y1);

            transLine(0, -20, 0, -40);
            g.DrawLine(p, x1, y1, x2, y2);

           
            transPoint(0, 40);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(0, -40);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            sb.Dispose();
            sb = new SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(17, 12);
            drawLabel(g, getBs("ZA"), Color.Black, x1 - 5, y1 - 5);

            sb.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Draws thin feed lines from the ends at y ±40 to y ±5, steps across to x 20, then thick
        /// 2-pixel lines from there out to y ±60.
        /// </summary>
        private static void drawDip(Graphics g)
        {
            Pen pg = new Pen(Color.Red, 1);
            Pen pr = new Pen(Color.Red, 2);
            SolidBrush sb = new SolidBrush(Color.Blue);

            transLine(0, 40, 0, 5);
            g.DrawLine(pg, x1, y1, x2, y2);

            transLine(0, 5, 20, 5);
            g.DrawLine(pg, x1, y1, x2, y2);
            transLine(20, 5, 20, 60);
            g.DrawLine(pr, x1, y1, x2, y2);

            transLine(0, -5, 0, -40);
            g.DrawLine(pg, x1, y1, x2, y2);
            transLine(0, -5, 20,-5);
            g.DrawLine(pg, x1, y1, x2, y2);
            transLine(20, -5, 20, -60);
            g.DrawLine(pr, x1, y1, x2, y2);

            transPoint(0, 40);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(0, -40);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            sb.Dispose();
            sb = new SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(17, 12);
            drawLabel(g, getBs("DIP"), Color.Black, x1+10,y1-10);

            sb.Dispose();
            pg.Dispose();
            pr.Dispose();
        }

        /// <summary>
        /// Blue 20x20 box between leads at ±40; its label can carry the value and, with ph set, the
        /// phase.
        /// </summary>
        private static void drawVM(Graphics g)
        {
            Pen p = new Pen(Color.Blue, 1);
            SolidBrush sb = new SolidBrush(Color.Blue);

            transLine(-40, 0, -10, 0);
            g.DrawLine(p, x1, y1, x2, y2);

            transLine(-10, 10, 10, -10);
            g.DrawRectangle(p, x1, y1, x2 - x1, y2 - y1);

            transLine(10, 0, 40, 0);
            g.DrawLine(p, x1, y1, x2, y2);


            transPoint(-40, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(40, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            sb.Dispose();
            sb = new SolidBrush(clrClick);
            transPoint(0, 0);
            g.FillRectangle(sb, x1 - 1, y1 - 1, 3, 3);

            transPoint(17, 12);
            drawLabel(g, getBs("VM"), Color.Black, x1 - 5, y1 - 5);

            sb.Dispose();
            p.Dispose();
        }


        //drawing procedures
        public static void drawDevice(string _tp,int _x0,int _y0,string _dir,int _sf,int _mod,Graphics g)
        {
            dir = _dir;
            switch (dir)
            {
                // Only N, E, S and W are mapped; any other string keeps si and co from the
                // previous call.
                case "N":       si =  1;  co = 0; break;
                case "E":       si =  0;  co = 1; break;
                case "S":       si = -1;  co = 0; break;
                case "W":       si =  0;  co = -1; break;
            }

            mode = _mod;
            x0 = _x0;
            y0 = _y0;
            sf = _sf;
            // Mode 0 uses LightYellow, the color fillSegment fills with; mode 5 and values above 6
            // keep clr from the previous call.
            if (mode == 0) { clr = Color.LightYellow; }
            if (mode > 0 & mode < 5) { clr = Color.Black; }
            if (mode == 6) { clr = Color.Red;}

            switch (_tp)
            {               
                case "R":   drawR(g); break;
                case "C":   drawC(g,0); break;
                case "L":   drawL(g,0); break;
                case "La":  drawLa(g); break;
                case "Laa": drawLaa(g); break;
                case "U2":  drawU2(g); break;
                case "U3":  drawU3(g); break;                
                case "KK":  drawKK(g); break;
                case "BK":  drawBK(g); break;
                case "RG":  drawRG(g); break;
                case "ZA":  drawZA(g); break;
                case "VM":  drawVM(g); break;
                case "B":   drawBalun(g); break;
                case "DIP": drawDip(g); break;
            }
        }

        /// <summary>
        /// Draws a straight connection in screen coordinates with pen width _d and black 3x3 dots
        /// at both ends; it bypasses the transform but overwrites clr, which a later drawDevice
        /// with an unmapped mode will reuse.
        /// </summary>
        public static void drawWire(int _x1,int _y1,int _x2,int _y2,int _d, int _mod,Graphics g)
        {
            // Mode 0 uses LightYellow as in drawDevice; negative values leave clr unchanged.
            if (_mod==0) { clr = Color.LightYellow; }
            if (_mod > 0) { clr = Color.Black; }
            Pen p = new Pen(clr, _d);
            g.DrawLine(p, _x1, _y1, _x2, _y2);

            SolidBrush sb = new SolidBrush(Color.Black);
            g.FillRectangle(sb, _x1 - 1, _y1 - 1, 3, 3);
            g.FillRectangle(sb, _x2 - 1, _y2 - 1, 3, 3);

            sb.Dispose();
            p.Dispose();
        }

        //Gfx
        public static int xx1 = 200;

        /// <summary>
        /// Fills band nr (1 to 4) in LightYellow as a 200x220 rectangle starting at x nr*200 and y
        /// 20, then redraws the guide lines at xx1, xx1+200, xx1+400 and xx1+600 from y 20 to 240.
        /// Example: nr 2 fills x 400 to 600; any other nr only redraws the lines.
        /// </summary>
        public static void fillSegment(Graphics g,int nr)
        {
            Brush sb = new SolidBrush(Color.LightYellow);
            if (nr > 0 & nr <= 4)
            {              
                sb.Dispose();
                sb = new SolidBrush(Color.LightYellow);
                g.FillRectangle(sb, nr * 200, 20, 200, 220);
                
            }

            sb.Dispose();
            sb = new SolidBrush(Color.LightBlue);
            // The pen takes its light blue color from the brush, with width 1.
            Pen p = new Pen(sb);
            g.DrawLine(p, xx1, 20, xx1, 240);
            g.DrawLine(p, xx1 + 200, 20, xx1 + 200, 240);
            g.DrawLine(p, xx1 + 400, 20, xx1 + 400, 240);
            g.DrawLine(p, xx1 + 600, 20, xx1 + 600, 240);
            p.Dispose();
            sb.Dispose();

        }

    }
}
