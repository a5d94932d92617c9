/*
 * Builds a circuit model of a signal path and evaluates it at one frequency, and separately
 * computes two-port admittances of a lossy cable section. getBPs places a generator resistance and
 * a load impedance, joins them through an optional C-L-C network, optional three-terminal cable
 * pieces and a four-terminal feeder cable, and passes the circuit to CKLM.Start. The returned
 * matrix goes to CBP, whose outputs are packed into an eight-value array. CSpecial keeps its
 * admittances in static fields, so setCable must run before getZA. CTunerDat is a serializable
 * record of component ranges, step sizes and Q factors.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace DipolCalculator
{
    [Serializable()]
    public class CTunerDat
    {
        private String name; public String Name { set { name = value; } get { return name; } }
        private bool Symm; public bool symm { set { Symm = value; } get { return Symm; } }
        private double c1min; public double C1min { set { c1min = value; } get { return c1min; } }
        private double c1max; public double C1max { set { c1max = value; } get { return c1max; } }
        private double dc1; public double dC1 { set { dc1 = value; } get { return dc1; } }
        private double lmin; public double Lmin { set { lmin = value; } get { return lmin; } }
        private double lmax; public double Lmax { set { lmax = value; } get { return lmax; } }
        private double dl; public double dL { set { dl = value; } get { return dl; } }
        private double c2min; public double C2min { set { c2min = value; } get { return c2min; } }
        private double c2max; public double C2max { set { c2max = value; } get { return c2max; } }
        private double dc2; public double dC2 { set { dc2 = value; } get { return dc2; } }
        private double ql; public double QL { set { ql = value; } get { return ql; } }
        private double qc; public double QC { set { qc = value; } get { return qc; } }
        private String comment; public String Comment { set { comment = value; } get { return comment; } }

        /// <summary>
        /// Only the two Q factors get defaults (QL 250, QC 1000); the ranges and steps start at
        /// zero and the strings at null.
        /// </summary>
        public CTunerDat()
        {
            QL = 250;
            QC = 1000;
        }
    } // CTunerDat

    public static class CVP
    {
        /// <summary>
        /// Each add helper builds one CDevice from a type code, up to four node numbers (0 where
        /// unused) and named parameters, then appends it to ct.Devices.
        /// </summary>
        private static void addRG(CCircuit ct, double rg, int j, int k)
        {
            CDevice d = new CDevice("RG", j, k, 0, 0);
            CParameter P = new CParameter("RG", rg);
            d.Parameters.Add(P);
            ct.Devices.Add(d);
        } // addRG
        private static void addZA(CCircuit ct, double ra, double xa, int j, int k)
        {
            CDevice d = new CDevice("ZA", j, k, 0, 0);
            CParameter P = new CParameter("RA", ra);
            d.Parameters.Add(P);
            P = new CParameter("XA", xa);
            d.Parameters.Add(P);
            ct.Devices.Add(d);
        } // addZA
        /// <summary>
        /// The attenuation comes from ccd.getDBm(f) at build time, so the device only holds values
        /// for that one frequency.
        /// </summary>
        private static void addBK(double f, CCircuit ct, CCableDat ccd, double len, int j, int k, int l, int m)
        {
            CDevice d = new CDevice("BK", j, k, l, m);
            CParameter P = new CParameter("Zw", ccd.Zw);
            d.Parameters.Add(P);
            P = new CParameter("len", len);
            d.Parameters.Add(P);
            P = new CParameter("VF", ccd.VF);
            d.Parameters.Add(P);
            double dB = ccd.getDBm(f);
            P = new CParameter("dbm", dB);
            d.Parameters.Add(P);
            ct.Devices.Add(d);
        } // addBK
        /// <summary>
        /// Same parameter set as addBK, but with three nodes: l is the shared return node.
        /// </summary>
        private static void addKK(double f, CCircuit ct, CCableDat ccd, double len, int j, int k, int l)
        {
            CDevice d = new CDevice("KK", j, k, l, 0);
            CParameter P = new CParameter("Zw", ccd.Zw);
            d.Parameters.Add(P);
            P = new CParameter("len", len);
            d.Parameters.Add(P);
            P = new CParameter("VF", ccd.VF);
            d.Parameters.Add(P);
            double dB = ccd.getDBm(f);
            P = new CParameter("dbm", dB);
            d.Parameters.Add(P);
            ct.Devices.Add(d);
        } // addKK
        /// <summary>
        /// The capacitors run from j to l and from k to l, the inductor from j to k, and both
        /// capacitors share the same QC.
        /// </summary>
        private static void addCollins(CCircuit ct, double C1, double L1, double C2, double QL, double QC, int j, int k, int l)
        {
            CDevice d = new CDevice("C", j, l, 0, 0);
            CParameter P = new CParameter("C1", C1);
            d.Parameters.Add(P);
            P = new CParameter("QC", QC);
            d.Parameters.Add(P);
            ct.Devices.Add(d);
            d = new CDevice("L", j, k, 0, 0);
            P = new CParameter("L1", L1);
            d.Parameters.Add(P);
            P = new CParameter("QL", QL);
            d.Parameters.Add(P);
            ct.Devices.Add(d);
            d = new CDevice("C", k, l, 0, 0);
            P = new CParameter("C2", C2);
            d.Parameters.Add(P);
            P = new CParameter("QC", QC);
            d.Parameters.Add(P);
            ct.Devices.Add(d);
        } // addCollins
        private static void addZ(CCircuit ct, double R, double X, int j, int k)
        {
            CDevice d = new CDevice("Z", j, k, 0, 0);
            CParameter P = new CParameter("R", R);
            d.Parameters.Add(P);
            P = new CParameter("X", X);
            d.Parameters.Add(P);
            ct.Devices.Add(d);
        } // addZ
        private static void addR(CCircuit ct, double R, int j, int k)
        {
            CDevice d = new CDevice("R", j, k, 0, 0);
            CParameter P = new CParameter("R", R);
            d.Parameters.Add(P);
            ct.Devices.Add(d);
        } // addR
        private static void addX(CCircuit ct, double X, int j, int k)
        {
            CDevice d = new CDevice("X", j, k, 0, 0);
            CParameter P = new CParameter("X", X);
            d.Parameters.Add(P);
            ct.Devices.Add(d);
        } // addX

        /// <summary>
        /// Returns {vpp, SWR, ZE re, ZE im, ZA re, ZA im, ZL re, ZL im}. re and xe are used only
        /// for the last pair, and xg is not read.
        /// </summary>
        public static double[] getBPs(double f, bool tun,
            double c1, double l1, double c2, double ql, double qc,
            bool spk, double lspk, CCableDat cspkd,
            bool bal, double lbal, CCableDat cbd,
            double lf, CCableDat cfd, 
            double rg, double xg, double rl, double xl, double re, double xe, double ra, double xa)
        {
            CCircuit ct = new CCircuit();
            int nodes = 0;

            // Every branch below starts at node 1, uses node 2 as the common return and ends with
            // the feeder BK into the load nodes 3 and 4.
            addRG(ct, rg, 1, 2);
            addZA(ct, rl, xl, 3, 4);
            // Intermediate nodes are numbered downward from the highest, so the stage before the
            // feeder always ends on node 5, and nodes is the largest node number used.
            if (!tun && !spk && !bal)
            {
                nodes = 4;
                addBK(f, ct, cfd, lf, 1, 3, 2, 4);
            }
            else if (!tun && !spk && bal)
            {
                nodes = 5;
                addKK(f, ct, cbd, lbal, 1, 5, 2);
                addBK(f, ct, cfd, lf, 5, 3, 2, 4);
            }
            else if (!tun && spk && !bal)
            {
                nodes = 5;
                addKK(f, ct, cspkd, lspk, 1, 5, 2);
                addBK(f, ct, cfd, lf, 5, 3, 2, 4);
            }
            else if (!tun && spk && bal)
            {
                nodes = 6;
                addKK(f, ct, cspkd, lspk, 1, 6, 2);
                addKK(f, ct, cbd, lbal, 6, 5, 2);
                addBK(f, ct, cfd, lf, 5, 3, 2, 4);
            }
            else if (tun && !spk && !bal)
            {
                nodes = 5;
                addCollins(ct, c1, l1, c2, ql, qc, 1, 5, 2);
                addBK(f, ct, cfd, lf, 5, 3, 2, 4);
            }
            else if (tun && !spk && bal)
            {
                nodes = 6;
                addCollins(ct, c1, l1, c2, ql, qc, 1, 6, 2);
                addKK(f, ct, cbd, lbal, 6, 5, 2);
                addBK(f, ct, cfd, lf, 5, 3, 2, 4);
            }
            else if (tun && spk && !bal)
            {
                nodes = 6;
                addCollins(ct, c1, l1, c2, ql, qc, 1, 6, 2);
                addKK(f, ct, cspkd, lspk, 6, 5, 2);
                addBK(f, ct, cfd, lf, 5, 3, 2, 4);
            }
            else if (tun && spk && bal)
            {
                // Example with all three options: tuner 1→7, first KK 7→6, second KK 6→5, feeder
                // 5→3/4, giving nodes = 7.
                nodes = 7;
                addCollins(ct, c1, l1, c2, ql, qc, 1, 7, 2);
                addKK(f, ct, cspkd, lspk, 7, 6, 2);
                addKK(f, ct, cbd, lbal, 6, 5, 2);
                addBK(f, ct, cfd, lf, 5, 3, 2, 4);
            }
            else MessageBox.Show("unzulässige Schaltung!");

            // Only the first two rows of the result are used: columns 0–3 as the four Y entries
            // and column 4 of each row as the last two arguments.
            double[,] YY = CKLM.Start(f, ct, nodes);
            CBP.setYParameter(YY[0, 0], YY[0, 1], YY[0, 2], YY[0, 3],
                              YY[1, 0], YY[1, 1], YY[1, 2], YY[1, 3],
                              YY[0, 4], YY[1, 4]);

            double[] RV = new double[8];
            double vpp = CBP.getVpp();
            RV[0] = vpp;
            double swr = CBP.getSWR();
            RV[1] = swr; // SWR
            double[] ZEfs = CBP.getZE();
            RV[2] = ZEfs[0];
            RV[3] = ZEfs[1];
            ZEfs = CBP.getZA();
            RV[4] = ZEfs[0];
            RV[5] = ZEfs[1];
            ZEfs = CBP.getZL(re, xe);
            RV[6] = ZEfs[0];
            RV[7] = ZEfs[1];

            return RV;
        } // getBPs
    } // CVP

    public static class CSpecial
    {
        private static double g11, b11, g12, b12, g21, b21, g22, b22;
        /// <summary>
        /// Fills the static Y11, Y12, Y21 and Y22 of a cable section of length l, with each value
        /// scaled by 1000 (for example 1000/z).
        /// </summary>
        public static void setCable(double f, double z, double l, double k, double a)
        {
            // For zero length the section becomes a near-ideal through connection: a large
            // conductance between the ports and no susceptance.
            if (l == 0)
            {
                g11 = 10000000;
                g12 = -g11;
                g21 = -g11;
                g22 = g11;
                b11 = 0;
                b12 = 0;
                b21 = 0;
                b22 = 0;
            }
            else
            {
                // d is the loss term and b the phase term of γ = d + jb. The loss grows with l·a,
                // and the phase grows with frequency and length and shrinks as k grows.
                double w = f * 2 * Math.PI / 1000;
                double d = l * a * 0.115;
                double b = 1000 * w * l / 300 / k;
                double ed = Math.Exp(d);
                double cb = Math.Cos(b);
                double sb = Math.Sin(b);
                // d1 + j·d2 = e^γ − e^−γ and n1 + j·n2 = e^γ + e^−γ, both built from ed = e^d and
                // the cosine and sine of b.
                double d1 = ed * cb - cb / ed;
                double d2 = ed * sb + sb / ed;
                double n1 = ed * cb + cb / ed;
                double n2 = ed * sb - sb / ed;
                // n folds in 1000/z and the squared magnitude of d1 + j·d2. This gives Y11 =
                // 1000·cosh γ /(z·sinh γ) and Y12 = −1000/(z·sinh γ) after dividing by the complex
                // d1 + j·d2.
                double n = 1000 / (d1 * d1 + d2 * d2 ) / z;
                g11 = n * (d1 * n1 + d2 * n2);
                b11 = n * (d1 * n2 - n1*d2);
                g12 = -2 * n * d1;
                b12 = 2 * n * d2;
                // The section is symmetric and reciprocal, so Y21 copies Y12 and Y22 copies Y11.
                g21 = g12;
                b21 = b12; 
                g22 = g11;
                b22 = b11;
            }
        } // setCable

        /// <summary>
        /// Reads the fields left by the last setCable call. An RG of zero makes 1000/RG infinite.
        /// </summary>
        public static double[] getZA(double RG)
        {
            // dv1 + j·dv2 is the complex product Y12·Y21.
            double dv1 = g12*g21 - b12*b21;
            double dv2 = g12*b21+g21*b12;
            double x1 = g11 - 1000 / RG;
            double x2 = b11;
            {
                double dv = x1*x1+x2*x2;
                // y1 + j·y2 = Y22 − Y12·Y21/(x1 + j·x2), where x1 + j·x2 is Y11 with 1000/RG
                // subtracted from its real part.
                double y1 = g22-(dv1*x1+dv2*x2)/dv;
                double y2 = b22-(dv2*x1-dv1*x2)/dv;
                double nn = y1*y1+y2*y2;
                // Inverts the admittance back to an impedance with the same factor of 1000, then
                // returns both parts negated.
                double RA = 1000*y1/nn;
                double XA = -1000*y2/nn;
                double[] erg = { -RA,  -XA};
                return erg;
            }
        } // getZA
    } // CSpecial
} // DipolCalculator
