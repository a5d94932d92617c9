using System;

namespace DipolCalculator
{
    /// <summary>
    /// The two-port that CKLM1.Start returns, without source or load. Admittances are in mS, so
    /// an impedance in ohms is 1000/Y.
    /// </summary>
    public static class CBP1
    {
        private static double[] y11, y12, y21, y22;

        public static void setYParameter(double[,] yp)
        {
            y11 = new double[] { yp[0, 0], yp[0, 1] };
            y12 = new double[] { yp[0, 2], yp[0, 3] };
            y21 = new double[] { yp[1, 0], yp[1, 1] };
            y22 = new double[] { yp[1, 2], yp[1, 3] };
        } // setYParameter

        /// <summary>
        /// Input impedance {R, X, |Z|} with the load ra at the output.
        /// </summary>
        public static double[] getZE(double ra)
        {
            double[] y = CK.subN(y11, CK.divN(CK.multN(y12, y21), CK.addN(y22, new double[] { 1000 / ra, 0 })));
            double[] z = CK.divN(new double[] { 1000, 0 }, y);
            return new double[] { z[0], z[1], Math.Sqrt(z[0] * z[0] + z[1] * z[1]) };
        } // getZE

        /// <summary>
        /// Loss in % between a source of resistance re and the load ra:
        /// 100*(1 - 4*gs*gl*|y21|²/|(y11 + gs)(y22 + gl) - y12*y21|²).
        /// </summary>
        public static double getVp(double re, double ra)
        {
            double gs = 1000 / re;
            double gl = 1000 / ra;
            double[] d = CK.subN(CK.multN(CK.addN(y11, new double[] { gs, 0 }), CK.addN(y22, new double[] { gl, 0 })),
                                 CK.multN(y12, y21));
            double y = y21[0] * y21[0] + y21[1] * y21[1];
            return 100 * (1 - 4 * gs * gl * y / (d[0] * d[0] + d[1] * d[1]));
        } // getVp
    } // CBP1
}
