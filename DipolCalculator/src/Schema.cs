using System;
using System.Linq;

namespace DipolCalculator
{
    /// <summary>
    /// Class Schema with static method getVpZe in order
    /// to calculate the parameter of a wide range dipol
    /// </summary>
    public static class CSchema
    {
        /// <summary>
        /// Adds a source with impedance rg
        /// generator at node j and node k
        /// </summary>
        /// <param name="ct">circuit where the source is to be added</param>
        /// <param name="rg">impedance of source</param>
        /// <param name="j">Node j</param>
        /// <param name="k">Node k</param>
        private static void addRG(CCircuit ct, double rg, int j, int k)
        {
            CDevice d = new CDevice("RG", j, k, 0, 0);
            CParameter p = new CParameter("RG", rg);
            d.Parameters.Add(p);
            ct.Devices.Add(d);
        }
        /// <summary>
        /// Adds an imagenary reactance x at node j and node k
        /// for matching purposes 
        /// </summary>
        /// <param name="ct">circuit where the reactance is to be added</param>
        /// <param name="x">reactance</param>
        /// <param name="j">Node j</param>
        /// <param name="k">Node k</param>
        private static void addX(CCircuit ct, double x, int j, int k)
        {
            CDevice d = new CDevice("X",j, k, 0, 0);
            CParameter p = new CParameter("X", x);
            d.Parameters.Add(p);
            ct.Devices.Add(d);
        }

        /// <summary>
        /// Adds a load at node j and node k
        /// </summary>
        /// <param name="ct">circuit where load is added</param>
        /// <param name="ra">impedance of load</param>
        /// <param name="j">Node j</param>
        /// <param name="k">Node k</param>
        private static void addRA(CCircuit ct, double ra, int j, int k)
        {
            CDevice d = new CDevice("RA",j, k, 0, 0);
            CParameter p = new CParameter("RA", ra);
            d.Parameters.Add(p);
            ct.Devices.Add(d); 
        }
        /// <summary>
        /// Calculation of standing wave rate, swr, at input
        /// </summary>
        /// <param name="Rg">Generator Impedance</param>
        /// <param name="Re">Re of input impedance</param>
        /// <param name="Xe">Xe of input impedance</param>
        /// <returns>SWR</returns>
        private static double getSWR(double Rg,double Re,double Xe)
        {
            double a = Rg - Re;
            double b = Rg + Re;
            double d = b*b + Xe*Xe;
            double gr = (a*b - Xe*Xe) / d;
            double bi = -(Xe*(a + b)) / d;
            double c = Math.Sqrt(gr * gr + bi * bi);
            double swr = (1 + c) / (1 - c);

            return swr;
        }

        

        /// <summary>
        /// Adds a coaxial cable to circuit ct between node j and k
        /// </summary>
        /// <param name="f">Frequency</param>
        /// <param name="ct">Circuit</param>
        /// <param name="j">Node j</param>
        /// <param name="k">Node k</param>
        private static void addKK(double f,CCircuit ct, CCableDat cab, double len, int j, int k, int l)
        {
            CDevice d = new CDevice("KK", j, k, l, 0);
            CParameter p1 = new CParameter("Zw", cab.Zw);
            d.Parameters.Add(p1);
            CParameter p2 = new CParameter("lf", len);
            d.Parameters.Add(p2);
            CParameter p3 = new CParameter("VF", cab.VF);
            d.Parameters.Add(p3);
            double dbm = cab.getDBm(f);
            CParameter p4 = new CParameter("dbm", dbm);
            d.Parameters.Add(p4);
            ct.Devices.Add(d);
        }

        /// <summary>
        /// Adds symmetric coaxial feeder to the circuit ct.
        /// The cable datas are valid
        /// for freqency f
        /// </summary>
        /// <param name="f">Frequency</param>
        /// <param name="ct">Circuit where device is added</param>
        /// <param name="cab">Parameter definiton from cable</param>
        /// <param name="len">Length of cable</param>
        /// <param name="j">node j</param>
        /// <param name="k">node k</param>
        /// <param name="l">node l</param>
        /// <param name="m">node m</param>
        private static void addBK(double f, CCircuit ct, CCableDat cab, double len, int j, int k, int l, int m)
        {
            CDevice d = new CDevice("BK", j, k, l, m);
            CParameter p1 = new CParameter("Zw", cab.Zw);
            d.Parameters.Add(p1);
            CParameter p2 = new CParameter("lf", len);
            d.Parameters.Add(p2);
            CParameter p3 = new CParameter("VF", cab.VF);
            d.Parameters.Add(p3);
            double dbm = cab.getDBm(f);
            CParameter p4 = new CParameter("dbm", dbm);
            d.Parameters.Add(p4);
            ct.Devices.Add(d);
        }//addCable
        
        /// <summary>
        /// Static method that arranges a circuit
        /// with source, coaxial cables, reactance
        /// and load. The input impedance is calculated.
        /// For bringing the result back to borth ends 
        /// of the coaxial cable, the losses of the coaxial
        /// is taken into account
        /// </summary>
        /// <param name="f">Frequency</param>
        /// <param name="rg">Source Impedance</param>
        /// <param name="cable">Cable datas</param>
        /// <param name="lk">Length of cable</param>
        /// <param name="balun">Balun datas</param>
        /// <param name="lb">Length of balun</param>
        /// <param name="feeder">Feeder datas</param>
        /// <param name="lf">Length of feeder</param>
        /// <param name="xa">Load reactance</param>
        /// <param name="ra">Load Impedance</param>
        /// <returns>Ze.Re, Ze.Im, V_Peak and swr</returns>
        public static double[] getVpZe(double f, double rg, CCableDat cable, double lk, CCableDat balun, double lb, CCableDat feeder, double lf, double xa, double ra)
        {
            //0:Ze.Re  1:Ze.Im  2:V_Peak 3:swr
            double[] result = new double[4];
            CCircuit ct = new CCircuit();
            int nk = 7;
            addRG(ct, rg,1,7);
            addKK(f, ct, cable, lk, 1, 2, 7);
            addKK(f, ct, balun, lb, 2, 3, 7);
            addBK(f, ct, feeder, lf, 3, 4, 7, 6);
            addX(ct, xa,4,5);
            addRA(ct, ra,5,6);
            double[,] ypara = CKLM1.Start(f, ct, nk);
            CBP1.setYParameter(ypara);
            double[] zE = CBP1.getZE(ra);//zE[2] nicht brauchen
            //bringing back to port 1
            double re = zE[0];
            double xe = zE[1];
            CCircuit c1 = new CCircuit();
            nk = 8;
            addRG(c1, zE[0],1,7);
            addX(c1, -zE[1],1,8);
            addKK(f, c1, cable, lk, 8, 2, 7);
            addKK(f, c1, balun, lb, 2, 3, 7);
            addBK(f, c1, feeder, lf, 3, 4, 7, 6);
            addX(c1, xa,4,5);
            addRA(c1, ra,5,6);
            ypara = CKLM1.Start(f, c1, nk);
            CBP1.setYParameter(ypara);

            result[0] = zE[0];
            result[1] = zE[1];
            result[2] = CBP1.getVp(zE[0], ra);
            result[3] = getSWR(rg, re, xe);

            return result;
        }
    }
}
