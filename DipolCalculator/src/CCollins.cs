using System;

namespace DipolCalculator
{
    //static class
    public static class CCollins
    {
        /// <summary>
        /// Returns the magnitude of the reflection factor at the generator for a T network (C1,
        /// then series L, then C2 toward the load), in the range 0 to 1. All resistances and
        /// reactances are divided by 1000 so the complex steps run on small numbers; the ratio at
        /// the end is unchanged by this scaling.
        /// </summary>
        private static double getRFE(double f, double l, double c1, double c2, double ql, double _rg, double _xg, double _re, double _xe)
        {   /// <summary>
            /// berechnet den Betrag des Reflexionsfaktors der T-Schaltung
            /// </summary>
            /// <param name="f">Frequenz Hz</param>
            /// <param name="l">Induktivität H</param>
            /// <param name="c1">Kapazität F</param>
            /// <param name="c2">Kapazität F</param>
            /// <param name="ql">Güte der Spule</param>
            /// <param name="_rg">Generator z.B. 50Ohm</param>
            /// <param name="_xg">Generator z.B. 50Ohm</param>
            /// <param name="_re">Eingangswiderstand des Last-Dipoles</param>
            /// <param name="_xe">Eingangswiderstand des Last-Dipoles</param>
            /// <returns>
            /// Betrag des Reflexionsfaktors
            /// </returns>
            double ow = 2 * Math.PI * f / 1000;
            // Capacitive reactances are negative: X = -1/(omega*C). With omega already divided by
            // 1000, these come out in the same 1/1000 scale as the impedances below.
            double qc = -1 / c1 / ow; double qcs = -1 / c2 / ow;
            double qx = ow * l;
            // The load's reactance and resistance, scaled to match the reactances above.
            double qxs = _xe / 1000; double qws = _re / 1000;
            // This and the next lines put the load in parallel with C2 by dividing (jXc2 * Z) by
            // (Z + jXc2) in real arithmetic: qz/qn form the numerator, qm/qo the denominator.
            double qz = -qcs * qxs;
            double qn = qcs * qws;
            double qm = qws;
            double qo = qxs + qcs;
            double qp = qm * qm + qo * qo;
            double qrl = (qz * qm + qn * qo) / qp;
            double qi = (qn * qm - qz * qo) / qp;
            // The coil's loss resistance X/Q is added in series with its reactance. A coil Q of 0
            // makes this step divide by zero.
            qrl += qx / ql;
            qi += qx;
            // Same parallel formula as above, now combining C1 with the partial network.
            qz = -qi * qc;
            qn = qrl * qc;
            qm = qrl;
            qo = qi + qc;
            qrl = (qz * qm + qn * qo) / (qm * qm + qo * qo);
            qi = (qn * qm - qz * qo) / (qm * qm + qo * qo);
            double qwg = _rg / 1000; double qxg = _xg / 1000;
            // Reflection factor (Zg - Z)/(Zg + Z), where Zg comes from the generator's rg and xg,
            // both scaled by 1000.
            qz = qwg - qrl; qn = -(qxg + qi); qm = qwg + qrl;
            qo = qxg + qi; qp = qm * qm + qo * qo;
            qrl = (qz * qm + qn * qo) / qp;
            qi = (qn * qm - qz * qo) / qp;
            double qs = Math.Sqrt(qrl * qrl + qi * qi);
            return qs;
        }

        /// <summary>
        /// Brute-force search over every L, C1 and C2 step of the tuner for the lowest reflection
        /// factor. The work is the product of the three step counts. Returns {C1, L, C2, SWR}. Each
        /// step size must be positive, or its loop never advances.
        /// </summary>
        public static double[] setCollins(double f, double rg, double xg, double re, double xe, CTunerDat ctd)
        {   /// <summary>
            /// Einstellung des Collins-Filters
            /// </summary>
            /// <param name="f">Frequenz Hz</param>
            /// <param name="rg">Generator z.B. 50Ohm</param>
            /// <param name="xg">Generator z.B. 50Ohm</param>
            /// <param name="re">Eingangswiderstand des Last-Dipoles</param>
            /// <param name="xe">Eingangswiderstand des Last-Dipoles</param>
            /// <param name="ctd">Eigenschaften des Tuners</param>
            /// <Receive>
            /// [0] ergebnis[0]: Kapazität C1 in pF
            /// [1] ergebnis[1]: Induktivität L in uH
            /// [2] ergebnis[2]: Kapazität C2 in pF
            /// [3] ergebnis[3]: SWV
            double c1Min = ctd.C1min;
            double c1Step = ctd.dC1;
            double c1Max = ctd.C1max;
            double lMin = ctd.Lmin;
            double lStep = ctd.dL;
            double lMax = ctd.Lmax;
            double c2Min = ctd.C2min;
            double c2Step = ctd.dC2;
            double c2Max = ctd.C2max;
            double coilQ = ctd.QL;

            // qmin holds the best reflection factor found, not an SWR yet. It starts at 1, so only
            // a setting that reflects less than everything is kept. rfe only holds the current
            // value.
            double rfe = 1; double qmin = 1; double qc1 = 0; double ql = 0; double qc2 = 0;

            for (double tl = lMin; tl <= lMax; tl += lStep)
            {
                for (double tc1 = c1Min; tc1 <= c1Max; tc1 += c1Step)
                {
                    for (double tc2 = c2Min; tc2 <= c2Max; tc2 += c2Step)
                    {
                        rfe = getRFE(f, tl, tc1, tc2, coilQ, rg, xg, re, xe);
                        // The comparison is strict, so on a tie the first setting found in L, C1,
                        // C2 order is kept.
                        if (rfe < qmin)
                        {
                            qmin = rfe; qc1 = tc1; ql = tl; qc2 = tc2;
                        }
                    }
                }
            }
            //kein ideales Collins-Filter gefunden, Induktivität ql = 0
            if (ql == 0) ql = 0.00001;
            // SWR = (1 + |r|)/(1 - |r|). For example, 0.2 gives 1.5. If nothing beat 1, this is
            // 2/0, which in double arithmetic is positive infinity.
            return new double[4] { qc1, ql, qc2, ((1 + qmin) / (1 - qmin)) };
        }

        /// <summary>
        /// L network search done as two passes of the T-network model. One side capacitor is held
        /// at C2min, and the other capacitor and the coil are swept. Returns {C1, L, C2, SWR} like
        /// setCollins. C2max and dC2 are not used here.
        /// </summary>
        public static double[] setLGlied(double f, double rg, double xg, double re, double xe, CTunerDat ctd)
        {   /// <summary>
            /// Einstellung des L-Gliedes
            /// </summary>
            /// <param name="f">Frequenz Hz</param>
            /// <param name="rg">Generator z.B. 50Ohm</param>
            /// <param name="xg">Generator z.B. 50Ohm</param>
            /// <param name="re">Eingangswiderstand des Last-Dipoles</param>
            /// <param name="xe">Eingangswiderstand des Last-Dipoles</param>
            /// <param name="ctd">Eigenschaften des Tuners</param>
            /// <Receive>
            /// [0] ergebnis[0]: Kapazität C1 in pF
            /// [1] ergebnis[1]: Induktivität L in uH
            /// [2] ergebnis[2]: Kapazität C2 in pF
            /// [3] ergebnis[3]: SWV
            double c1Min, c1Step, c1Max, lMin, lStep, lMax;
            c1Min = ctd.C1min;
            c1Step = ctd.dC1;
            c1Max = ctd.C1max;
            lMin = ctd.Lmin;
            lStep = ctd.dL;
            lMax = ctd.Lmax;

            double c2Min = ctd.C2min; double coilQ = ctd.QL;
            // qmin holds the best reflection factor across both passes. It starts at 1, so only a
            // setting that reflects less than everything is kept.
            double rfe = 1; double qmin = 1; double qc1 = 0; double ql = 0; double qc2 = 0;
            double tl; double tc;

            // First pass: C1 is swept and the load-side capacitor is fixed at C2min.
            for (tl = lMin; tl <= lMax; tl += lStep)
            {
                for (tc = c1Min; tc <= c1Max; tc += c1Step)
                {
                    rfe = getRFE(f, tl, tc, c2Min, coilQ, rg, xg, re, xe);
                    if (rfe < qmin)
                    {
                        qmin = rfe; qc1 = tc; ql = tl; qc2 = c2Min;
                    }
                }
            }
            // Second pass: the swept capacitor is moved to the load side and C1 is fixed at C2min.
            // This pass only replaces the first pass's result if it is strictly better.
            for (tl = lMin; tl <= lMax; tl += lStep)
            {
                for (tc = c1Min; tc <= c1Max; tc += c1Step)
                {
                    rfe = getRFE(f, tl, c2Min, tc, coilQ, rg, xg, re, xe);
                    if (rfe < qmin)
                    {
                        qmin = rfe; qc1 = c2Min; ql = tl; qc2 = tc;
                    }
                }
            }
            if (ql == 0) ql = 0.0001;
            // Gives positive infinity if no setting reflected less than everything. See
            // setCollins.
            return new double[4] { qc1, ql, qc2, ((1 + qmin) / (1 - qmin)) };
        }
    }
}
