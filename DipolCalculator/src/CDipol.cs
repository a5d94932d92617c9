using System;

namespace DipolCalculator
{
    /// <summary>
    /// Static holder of the last dipole result: setZant writes tp, lba, ld, rs and xs, and the
    /// getters read them, so every call overwrites the previous result for all callers.
    /// </summary>
    public static class CDipol
    {
        /// <summary>возвращает активное сопротивление Rs для используемого типа диполя
        /// может применяться только для расчета методом set point, что потребуется при отладке и верификации,
        /// но от Zлок потребуется отказаться если выполняется условия 10 или 20 и длина обратного провода РЧ тока больше 0,38 длин волн это следует из pdf !!!
        /// для выполнения этого, как видим, требуется новый метод определения X и R у диполей
        /// </summary>
        public static double getRs()
        {
            // Types 10..19 report the computed resistance as is, types 20..29 report it doubled,
            // and any other type reports 0.
            if (tp > 9 & tp < 20)
                return rs;
            else if (tp > 19 & tp < 30)
                return 2*rs;
            else
                return 0.0;
        }

        /// <summary>возвращает реактивное сопротивление Xs для используемого типа диполя
        /// может применяться только для расчета методом set point, что потребуется при отладке и верификации,
        /// но от Zлок потребуется отказаться если выполняется условия 10 или 20 и длина обратного провода РЧ тока больше 0,38 длин волн это следует из pdf !!!
        /// для выполнения этого, как видим, требуется новый метод определения X и R у диполей
        /// </summary>
        public static double getXs()
        {
            // Same type ranges as getRs: 10..19 as is, 20..29 doubled, otherwise 0.
            if (tp > 9 & tp < 20)
                return xs;
            else if (tp > 19 & tp < 30)
                return 2*xs;
            else
                return 0.0;
        }


        /// <summary>для заданной длины и типа диполей и заданной частоты найти комплексное сопротивление излучения нужно осуществить вызов этой подпрограммы</summary>
        /// <param name="_f">частота вещания в МГц</param>
        /// <param name="_tp">тип диполя</param>
        /// <param name="_ls">длина диполя в метрах</param>
        /// <param name="_qs">внутренний диаметр диполя</param>
        /// <returns>вызывающую сторону интересует только при значениях типа диполя 20 и 21, то есть больших двух метров</returns>
        public static bool setZant(double _f, double _tp, double _ls, double _qs)
        {      
            bool v = true;

            // Convert.ToInt32 rounds to nearest, so a type of 19.6 becomes 20 and takes the
            // doubled branch.
            tp = Convert.ToInt32(_tp);
            // Length in wavelengths, with 300 / f(MHz) as the wavelength in metres: 2 m at 100 MHz
            // gives 2 * 100 / 300 = 0.667.
            lba = _ls*_f/300.0;
            ld = 0.0;
            // Up to 0.38 wavelengths the table is not used; types 10 and 20 are remapped to the
            // analytic types 11 and 21.
            if (lba <= 0.38)
            {
                // ld feeds the logarithm in calcXsJanz and is only set here; _qs of zero gives an
                // infinite ld.
                ld = 500.0 * _ls *Math.Sqrt(Math.PI/_qs);
                if (tp == 20) tp = 21;
                if (tp == 10) tp = 11;
            }

            // Table branch, reached only when lba is above 0.38, because otherwise the type was
            // remapped.
            if (tp == 10 | tp == 20)
            {
                int nd = dip.GetLength(0);
                if (lba > 0.38)
                {
                    // Longer elements are folded back by whole multiples of half a wavelength into
                    // the 0.55..1.05 stretch of the table, e.g. 1.30 becomes 0.80.
                    if (lba > 1.05 & lba <=1.55) lba -= 0.5;
                    else if (lba >1.55 & lba <=2.05) lba--;
                    else if (lba >2.05 & lba <=2.55) lba -=1.5;
                    else if (lba >2.55 & lba <=3.05) lba -=2;
                    else if (lba >3.05 & lba <=3.55) lba -=2.5;
                    else if (lba >3.55 & lba <=4.05) lba -=3;
                    // Above 4.05 nothing is folded, so the lookup below runs out of the table
                    // range and the result is flagged false.
                    if (lba>4.05) v = false;

                    // If no interval contains lba (e.g. 0.38..0.40 or 1.05..1.05+), i stays 0 and
                    // the first segment is extrapolated.
                    int i = 0;
                    for (int j = 0; j < nd - 1; j++)
                        if (lba >= dip[j, 0] & lba <= dip[j + 1, 0])
                        {
                            i = j;
                            break;
                        }
                    // Linear interpolation between table rows i and i+1 for both resistance and
                    // reactance: lba 0.625 gives rs = 112.4 + (66.76 - 112.4) * 0.025 / 0.035 ≈
                    // 79.8.
                    double x = lba - dip[i, 0]; // интерполяция
                    double y = dip[i + 1, 0] - dip[i, 0];
                    double z1 = dip[i, 1];
                    double z2 = dip[i + 1, 1];
                    double a2 = (z2 - z1) / y;
                    rs = a2 * x + z1;
                    z1 = dip[i, 2];
                    z2 = dip[i + 1, 2];
                    a2 = (z2 - z1) / y;
                    xs = a2 * x + z1;
                }
                else
                {
                    v = false;
                }
            }

            // The analytic method runs for types 11 and 21, whether given or remapped from 10 and
            // 20 above.
            if (tp == 11 | tp == 21)
            {
                if (lba>0.38) v=false;
                calcRsJanz();
                calcXsJanz();
            }
            return v;
        }

        /// <summary>метод Янца для расчета активного сопротивления узкого (по моему это относится к любому диполю) вибратора</summary>
        private static void calcRsJanz()
        {
            // sin(2*pi*lba) is zero at exact half-wavelength multiples, which makes the scale
            // factor infinite.
            double sinkl = Math.Sin(2.0*Math.PI* lba);
            double a100 = 120.0/(sinkl * sinkl) / 2.0;
            double ans = 0.0;
            double z = 0.0;
            double delz = 0.01;
            // Rectangle-rule integration from 0 to pi/2 in steps of 0.01 rad; cos(z) near pi/2 is
            // small, so the last term is the largest.
            do
            {
                double up = Math.Cos(2.0*Math.PI *lba * Math.Sin(z)) -  Math.Cos(2.0*Math.PI*lba);
                double flw = up*up/Math.Cos(z)*delz;
                ans += flw;
                z += delz;
            } while (z <= Math.PI/2.0);
            rs = a100 * ans;
        }

        /// <summary>метод Янца для расчета реактивного сопротивления узкого (по моему это относится к любому диполю) вибратора</summary>
        private static void calcXsJanz()
        {
            // Average characteristic impedance, 60 * ln(1.472 * ld); it depends on ld being set in
            // the same setZant call.
            double now = 60.0*  Math.Log(1.472 *ld);
            double ns = 0.0;
            // Empirical correction term with two power laws that meet near lba = 0.14; above 0.25
            // the correction is 0.
            if (lba>=0.14 & lba<=0.25) ns = 276.0 * Math.Pow(lba, 1.85);
            else if (lba <0.14) ns = 78.0 * Math.Pow(lba, 1.22);
            // Reactance crosses zero where tan changes sign at lba = 0.25.
            xs = -now/Math.Tan(2.0*Math.PI*lba) +ns;
        }

        // вот в это значении три столбца записи: первый - относительная длина диполя в длинах волн, 2й и 3й активное и реактивное сопротивление
        private static double[,] dip = new double[,] {
                    {0.40,	328.3,	660.7},
                    {0.45,	1052.0,	1055.0},
                    {0.488, 2380.0, 7.468},
                    {0.50,	2176.0,	-770.4},
                    {0.55,	501.3,	-1029.0},
                    {0.554,	447.3,	-984.8},
                    {0.60, 149.3, -582.3},
                    {0.615, 112.4, -489.6},
                    {0.65, 66.76, -317.0},
                    {0.70, 48.8, -130.3},
                    {0.74, 53.14, -3.301},
                    {0.75, 56.56, 27.32},
                    {0.80, 88.12, 182.8},
                    {0.85, 156.7, 360.0},
                    {0.90, 316.2, 590.2},
                    {0.95, 787.1, 869.3},
                    {1.0, 1951.0, 198.4},
                    {1.005,1987.0,	-22.98},
                    {1.05,	501.3,	-1029.0}
                                };

        private static double rs = 50.0;
        private static double xs = 0.0;
        private static int tp = 0;
        private static double lba = 0.0;
        private static double ld = 0.0;
    }
}
