/*
 * Builds the circuits that CKLM evaluates and derives an input impedance, a getVp value and an SWR
 * from them. getVpZe first solves source, cable, balun, feeder, reactance and load to get the
 * input impedance. It then solves a second circuit whose source uses that impedance.
 */
using System;

namespace MultResFinder
{
    public static class CSchema
    {
        /// <summary>
        /// RG, X and RA each become a two-node device with one parameter; CKLM uses only RG's and
        /// RA's nodes and X's value.
        /// </summary>
        private static void addRG(CCircuit ct, double rg, int j, int k) // Voltage source
        {
            CDevice dev = new CDevice("RG", j, k, 0, 0);
            CParameter p1 = new CParameter("RG", rg);
            dev.Parameters.Add(p1);
            ct.Devices.Add(dev);
        }

        private static void addX(CCircuit ct, double x, int j, int k) // Reactance
        {
            CDevice dev = new CDevice("X", j, k, 0, 0);
            CParameter p1 = new CParameter("X", x);
            dev.Parameters.Add(p1);
            ct.Devices.Add(dev);
        }

        private static void addRA(CCircuit ct, double ra, int j, int k) // resistance
        {
            CDevice dev = new CDevice("RA", j, k, 0, 0);
            CParameter p1 = new CParameter("RA", ra);
            dev.Parameters.Add(p1);
            ct.Devices.Add(dev);
        }

        /// <summary>
        /// The reflection coefficient is (Rg - Z)/(Rg + Z) with Z = Re + jXe. c is its magnitude,
        /// and SWR is (1+|r|)/(1-|r|). For example, Rg 50 and Z 100 give |r| = 1/3 and SWR 2. A
        /// full reflection divides by zero.
        /// </summary>
        private static double getSWR(double Rg, double Re, double Xe)
        {
            double a = Rg - Re;
            double b = Rg + Re;
            double d = b * b + Xe * Xe;
            double gr = (a * b - Xe * Xe) / d;
            double bi =  -(Xe * (a + b)) / d;
            double c = Math.Sqrt(gr * gr + bi * bi);
            double swr = (1 + c) / (1 - c);
            return swr;
        }

        /// <summary>
        /// Parameters go in the order CKLM reads them. Attenuation scales with the square root of
        /// frequency: dB1 = 2 at F1 = 10 and f = 40 give 4.
        /// </summary>
        private static void addKK(double f, CCircuit ct, CCableDat cab, int j, int k, int l) // Cable m node
        {
            CDevice dev = new CDevice("KK", j, k, l, 0);
            CParameter p1 = new CParameter("Zw", cab.Zw);
            dev.Parameters.Add(p1);
            CParameter p2 = new CParameter("lf", cab.Length);
            dev.Parameters.Add(p2);
            CParameter p3 = new CParameter("VF", cab.VF);
            dev.Parameters.Add(p3);
            double dB = cab.dB1 * Math.Sqrt(f / cab.F1);
            CParameter p4 = new CParameter("dbm", dB);
            dev.Parameters.Add(p4);
            ct.Devices.Add(dev);
        }

        /// <summary>
        /// Same parameters as addKK, but a four-node device with port 1 between j and l and port 2
        /// between k and m.
        /// </summary>
        private static void addBK(double f, CCircuit ct, CCableDat cab, int j, int k, int l, int m) // 2fach Kreuz
        {
            CDevice dev = new CDevice("BK", j, k, l, m);
            CParameter p1 = new CParameter("Zw", cab.Zw);
            dev.Parameters.Add(p1);
            CParameter p2 = new CParameter("lf", cab.Length);
            dev.Parameters.Add(p2);
            CParameter p3 = new CParameter("VF", cab.VF);
            dev.Parameters.Add(p3);
            double dB = cab.dB1 * Math.Sqrt(f / cab.F1);
            CParameter p4 = new CParameter("dbm", dB);
            dev.Parameters.Add(p4);
            ct.Devices.Add(dev);
        }

        public static double[] getVpZe(double f, double rg, CCableDat cable, CCableDat balun, 
                                    CCableDat feeder, double xa, double ra) // Return: Vp in %; Ze
        {
            double[] erg = new double [4];

            CCircuit ckt1 = new CCircuit();
            // Node 7 is the common return: source 1–7, cable 1–2, balun 2–3, feeder 3–7 to 4–6,
            // reactance 4–5, load 5–6.
            int num = 7;

            addRG(ckt1, rg, 1, 7);
            addKK(f, ckt1, cable, 1, 2, 7);
            addKK(f, ckt1, balun, 2, 3, 7);
            addBK(f, ckt1, feeder, 3, 4, 7, 6);
            addX(ckt1, xa, 4, 5);
            addRA(ckt1, ra, 5, 6);
            double [,] yp = CKLM.Start(f, ckt1, num);
            CBP.setYParameter(yp);
            double[] zE = CBP.getZE(ra);
            double re = zE[0];
            double xe = zE[1];

            CCircuit ckt2 = new CCircuit();
            num = 8;
            addRG(ckt2, zE[0], 1, 7);
            // New node 8 puts −zE[1] in series with the source of resistance zE[0], so the source
            // impedance is the conjugate of zE.
            addX(ckt2, -zE[1], 1, 8);
            addKK(f, ckt2, cable, 8, 2, 7);
            addKK(f, ckt2, balun, 2, 3, 7);
            addBK(f, ckt2, feeder, 3, 4, 7, 6);
            addX(ckt2, xa, 4, 5);
            addRA(ckt2, ra, 5, 6);
            yp = CKLM.Start(f, ckt2, num);
            CBP.setYParameter(yp);

            erg[0] = zE[0];
            erg[1] = zE[1];
            erg[2] = CBP.getVp(zE[0], ra);
            // SWR compares the first circuit's impedance with the original rg, not with the second
            // circuit.
            erg[3] = getSWR(rg, re, xe);

            return erg;
        }
    }
}
