using System;

namespace DipolCalculator
{
    /// <summary>
    /// The two-port that CKLM.Start returns, with the source conductance gs of RG and the load
    /// conductance gl of ZA (the load's susceptance is already in y22). Admittances are in mS, so
    /// an impedance in ohms is 1000/Y.
    /// </summary>
    public static class CBP
    {
        private static double[] y11, y12, y21, y22;
        private static double gs, gl;

        public static void setYParameter(double g11, double b11, double g12, double b12,
            double g21, double b21, double g22, double b22, double _gs, double _gl)
        {
            y11 = new double[] { g11, b11 };
            y12 = new double[] { g12, b12 };
            y21 = new double[] { g21, b21 };
            y22 = new double[] { g22, b22 };
            gs = _gs;
            gl = _gl;
        } // setYParameter

        private static double[] getYin() // y11 - y12*y21/(y22 + gl)
        {
            return CK.subN(y11, CK.divN(CK.multN(y12, y21), CK.addN(y22, new double[] { gl, 0 })));
        } // getYin

        /// <summary>
        /// Input impedance {R, X}.
        /// </summary>
        public static double[] getZE()
        {
            return CK.divN(new double[] { 1000, 0 }, getYin());
        } // getZE

        /// <summary>
        /// SWR at the input against the source resistance 1000/gs.
        /// </summary>
        public static double getSWR()
        {
            double[] rg = { 1000 / gs, 0 };
            double[] ze = getZE();
            double[] r = CK.divN(CK.subN(ze, rg), CK.addN(ze, rg));
            double m = Math.Sqrt(r[0] * r[0] + r[1] * r[1]);
            return (1 + m) / (1 - m);
        } // getSWR

        /// <summary>
        /// Loss in % of the power going in: 100*(1 - P_load/P_in), with V2/V1 = -y21/(y22 + gl).
        /// </summary>
        public static double getVpp()
        {
            double[] v = CK.negN(CK.divN(y21, CK.addN(y22, new double[] { gl, 0 })));
            double pl = (v[0] * v[0] + v[1] * v[1]) * gl;
            return 100 * (1 - pl / getYin()[0]);
        } // getVpp

        /// <summary>
        /// {R, X} looking back from the load into the network fed by the source.
        /// </summary>
        public static double[] getZA()
        {
            double[] y = CK.subN(y22, CK.divN(CK.multN(y12, y21), CK.addN(y11, new double[] { gs, 0 })));
            return CK.divN(new double[] { 1000, 0 }, y);
        } // getZA

        /// <summary>
        /// {R, X} of the load that would give the input impedance re + j*xe.
        /// </summary>
        public static double[] getZL(double re, double xe)
        {
            double[] ye = CK.divN(new double[] { 1000, 0 }, new double[] { re, xe });
            double[] y = CK.subN(CK.divN(CK.multN(y12, y21), CK.subN(y11, ye)), y22);
            return CK.divN(new double[] { 1000, 0 }, y);
        } // getZL
    } // CBP
}
