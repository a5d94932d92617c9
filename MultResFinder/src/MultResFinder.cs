/*
 * Declares three data holders and two static calculators that share no state. CConfig and CFeeder
 * are bags of strings, flags and doubles with public get/set properties and no validation. CDevice
 * bundles a type string, four integers and a list of CParameter objects. CK does complex
 * arithmetic on two-element double arrays laid out as [real, imaginary]. CKark numerically
 * integrates sine and cosine integrals and combines them into a resistance and a reactance for a
 * given wavelength, height and diameter; each public call depends only on its arguments.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.Common;
using System.Xml.Serialization;

namespace MultResFinder
{
    /// <summary>
    /// Every property wraps a private field with no checks, so any text or flag is accepted as is.
    /// Unset strings stay null and unset flags stay false.
    /// </summary>
    [Serializable]
    public class CConfig
    {
        /// <summary>
        /// Numeric-looking settings are kept as strings, not parsed, so whatever text was entered
        /// round-trips unchanged, including empty or malformed values; any conversion to numbers
        /// has to happen where they are read.
        /// </summary>
        private string _ldmin;
        private string _ldmax;
        private string _dld;
        private string _dd;
        private string _lfmin;
        private string _lfmax;
        private string _dlf;
        private string _zw_f;
        private string _vf_f;
        private string _db_f;
        private string _fdb_f;
        private string _vpmax;
        private string _vpbis;
        private string _swrmax;
        private string _nmin;
        private string _ocf;

        /// <summary>
        /// F1 to F11 are independent string slots; nothing in this class links them to the cb1 to
        /// cb11 flags below.
        /// </summary>
        private string _F1;
        private string _F2;
        private string _F3;
        private string _F4;
        private string _F5;
        private string _F6;
        private string _F7;
        private string _F8;
        private string _F9;
        private string _F10;
        private string _F11;

        /// <summary>
        /// Plain booleans that default to false.
        /// </summary>
        private bool _cb1;
        private bool _cb2;
        private bool _cb3;
        private bool _cb4;
        private bool _cb5;
        private bool _cb6;
        private bool _cb7;
        private bool _cb8;
        private bool _cb9;
        private bool _cb10;
        private bool _cb11;

        /// <summary>
        /// The _b and _c groups mirror the _f names (zw, vf, db, fdb), with l in place of the _f
        /// group's length range; this class stores them side by side and ties none of them
        /// together.
        /// </summary>
        private string _l_b;
        private string _zw_b;
        private string _vf_b;
        private string _db_b;
        private string _fdb_b;

        private string _l_c;
        private string _zw_c;
        private string _vf_c;
        private string _db_c;
        private string _fdb_c;

        /// <summary>
        /// Two standalone flags whose setters do nothing but store the value.
        /// </summary>
        private bool _ontop;
        private bool _hints;

        public string ldmin
        {
            get { return _ldmin; }
            set { _ldmin = value; }
        }

        public string ldmax
        {
            get { return _ldmax; }
            set { _ldmax = value; }
        }

        public string dld
        {
            get { return _dld; }
            set { _dld = value; }
        }

        public string dd
        {
            get { return _dd; }
            set { _dd = value; }
        }

        public string lfmin
        {
            get { return _lfmin; }
            set { _lfmin = value; }
        }

        public string lfmax
        {
            get { return _lfmax; }
            set { _lfmax = value; }
        }

        public string dlf
        {
            get { return _dlf; }
            set { _dlf = value; }
        }

        public string zw_f
        {
            get { return _zw_f; }
            set { _zw_f = value; }
        }

        public string vf_f
        {
            get { return _vf_f; }
            set { _vf_f = value; }
        }

        public string db_f
        {
            get { return _db_f; }
            set { _db_f = value; }
        }

        public string fdb_f
        {
            get { return _fdb_f; }
            set { _fdb_f = value; }
        }

        public string vpmax
        {
            get { return _vpmax; }
            set { _vpmax = value; }
        }

        public string vpbis
        {
            get { return _vpbis; }
            set { _vpbis = value; }
        }

        public string swrmax
        {
            get { return _swrmax; }
            set { _swrmax = value; }
        }

        public string nmin
        {
            get { return _nmin; }
            set { _nmin = value; }
        }

        public string ocf
        {
            get { return _ocf; }
            set { _ocf = value; }
        }

        public string F1
        {
            get { return _F1; }
            set { _F1 = value; }
        }

        public string F2
        {
            get { return _F2; }
            set { _F2 = value; }
        }

        public string F3
        {
            get { return _F3; }
            set { _F3 = value; }
        }

        public string F4
        {
            get { return _F4; }
            set { _F4 = value; }
        }

        public string F5
        {
            get { return _F5; }
            set { _F5 = value; }
        }

        public string F6
        {
            get { return _F6; }
            set { _F6 = value; }
        }

        public string F7
        {
            get { return _F7; }
            set { _F7 = value; }
        }

        public string F8
        {
            get { return _F8; }
            set { _F8 = value; }
        }

        public string F9
        {
            get { return _F9; }
            set { _F9 = value; }
        }

        public string F10
        {
            get { return _F10; }
            set { _F10 = value; }
        }

        public string F11
        {
            get { return _F11; }
            set { _F11 = value; }
        }

        public bool cb1
        {
            get { return _cb1; }
            set { _cb1 = value; }
        } 

        public bool cb2
        {
            get { return _cb2; }
            set { _cb2 = value; }
        }

        public bool cb3
        {
            get { return _cb3; }
            set { _cb3 = value; }
        }

        public bool cb4
        {
            get { return _cb4; }
            set { _cb4 = value; }
        }

        public bool cb5
        {
            get { return _cb5; }
            set { _cb5 = value; }
        }

        public bool cb6
        {
            get { return _cb6; }
            set { _cb6 = value; }
        }

        public bool cb7
        {
            get { return _cb7; }
            set { _cb7 = value; }
        }

        public bool cb8
        {
            get { return _cb8; }
            set { _cb8 = value; }
        }

        public bool cb9
        {
            get { return _cb9; }
            set { _cb9 = value; }
        }

        public bool cb10
        {
            get { return _cb10; }
            set { _cb10 = value; }
        }

        public bool cb11
        {
            get { return _cb11; }
            set { _cb11 = value; }
        }


        public string l_b
        {
            get { return _l_b; }
            set { _l_b = value; }
        }

        public string zw_b
        {
            get { return _zw_b; }
            set { _zw_b = value; }
        }

        public string vf_b
        {
            get { return _vf_b; }
            set { _vf_b = value; }
        }

        public string db_b
        {
            get { return _db_b; }
            set { _db_b = value; }
        }

        public string fdb_b
        {
            get { return _fdb_b; }
            set { _fdb_b = value; }
        }

        public string l_c
        {
            get { return _l_c; }
            set { _l_c = value; }
        }
        public string zw_c
        {
            get { return _zw_c; }
            set { _zw_c = value; }
        }

        public string vf_c
        {
            get { return _vf_c; }
            set { _vf_c = value; }
        }

        public string db_c
        {
            get { return _db_c; }
            set { _db_c = value; }
        }

        public string fdb_c
        {
            get { return _fdb_c; }
            set { _fdb_c = value; }
        }

        public bool ontop
        {
            get { return _ontop; }
            set
            {
                _ontop = value;
            }
           }
        public bool hints
        {
            get { return _hints; }
            set
            {
                _hints = value;
            }
        }
    }

    /// <summary>
    /// Unlike CConfig and CFeeder, this class has no [Serializable] attribute and no parameterless
    /// constructor, so it can only be built through the five-argument constructor.
    /// </summary>
    public class CDevice
    {
        private IList<CParameter> _parameters;
        private string _Typ;
        private int _J;
        private int _K;
        private int _L;
        private int _M;

        /// <summary>
        /// The values go through the property setters, which only store them. The parameter list
        /// always starts empty, so Parameters is non-null right after construction.
        /// </summary>
        public CDevice(string tp, int j, int k, int l, int m)
        {
            Typ = tp;
            J = j;
            K = k;
            L = l;
            M = m;
            _parameters = new List<CParameter>();
        }

        public string Typ
        {
            get { return _Typ; }
            set
            {
                _Typ = value;
            }
        }

        public int J
        {
            get { return _J; }
            set
            {
                _J = value;
            }
        }

        public int K
        {
            get { return _K; }
            set
            {
                _K = value;
            }
        }

        public int L
        {
            get { return _L; }
            set
            {
                _L = value;
            }
        }

        public int M
        {
            get { return _M; }
            set
            {
                _M = value;
            }
        }


        /// <summary>
        /// The setter replaces the whole list, including with null, and the getter hands back the
        /// stored list itself, so callers that add to it change this device's contents.
        /// </summary>
        public IList<CParameter> Parameters
        {
            get
            {
                return _parameters;
            }
            set
            {
                _parameters = value;
            }
        }
        
    }

    /// <summary>
    /// Every number defaults to 0.0 and Name and Comment to null until set. F1 to F10 and dB1 to
    /// dB10 are separate properties; nothing here pairs or orders them.
    /// </summary>
    [Serializable]
    public class CFeeder
    {
        private string _Name;
        private double _Zw;
        private double _VF;
        private double _F1;
        private double _dB1;
        private double _F2;
        private double _dB2;
        private double _F3;
        private double _dB3;
        private double _F4;
        private double _dB4;
        private double _F5;
        private double _dB5;
        private double _F6;
        private double _dB6;
        private double _F7;
        private double _dB7;
        private double _F8;
        private double _dB8;
        private double _F9;
        private double _dB9;
        private double _F10;
        private double _dB10;
        private string _Comment;


        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
            }
        }

        public double Zw
        {
            get { return _Zw; }
            set
            {
                _Zw = value;
            }
        }



        public double VF
        {
            get { return _VF; }
            set
            {
                _VF = value;
            }
        }



        public double F1
        {
            get { return _F1; }
            set
            {
                _F1 = value;
            }
        }



        public double dB1
        {
            get { return _dB1; }
            set
            {
                _dB1 = value;
            }
        }



        public double F2
        {
            get { return _F2; }
            set
            {
                _F2 = value;
            }
        }
        public double dB2
        {
            get { return _dB2; }
            set
            {
                _dB2 = value;
            }
        }



        public double F3
        {
            get { return _F3; }
            set
            {
                _F3 = value;
            }
        }



        public double dB3
        {
            get { return _dB3; }
            set
            {
                _dB3 = value;
            }
        }



        public double F4
        {
            get { return _F4; }
            set
            {
                _F4 = value;
            }
        }



        public double dB4
        {
            get { return _dB4; }
            set
            {
                _dB4 = value;
            }
        }



        public double F5
        {
            get { return _F5; }
            set
            {
                _F5 = value;
            }
        }



        public double dB5
        {
            get { return _dB5; }
            set
            {
                _dB5 = value;
            }
        }



        public double F6
        {
            get { return _F6; }
            set
            {
                _F6 = value;
            }
        }



        public double dB6
        {
            get { return _dB6; }
            set
            {
                _dB6 = value;
            }
        }



        public double F7
        {
            get { return _F7; }
            set
            {
                _F7 = value;
            }
        }



        public double dB7
        {
            get { return _dB7; }
            set
            {
                _dB7 = value;
            }
        }



        public double F8
        {
            get { return _F8; }
            set
            {
                _F8 = value;
            }
        }



        public double dB8
        {
            get { return _dB8; }
            set
            {
                _dB8 = value;
            }
        }



        public double F9
        {
            get { return _F9; }
            set
            {
                _F9 = value;
            }
        }



        public double dB9
        {
            get { return _dB9; }
            set
            {
                _dB9 = value;
            }
        }



        public double F10
        {
            get { return _F10; }
            set
            {
                _F10 = value;
            }
        }



        public double dB10
        {
            get { return _dB10; }
            set
            {
                _dB10 = value;
            }
        }



        public string Comment
        {
            get { return _Comment; }
            set
            {
                _Comment = value;
            }
        }
    }

    /// <summary>
    /// Each complex number is a double array whose index 0 is the real part and index 1 the
    /// imaginary part. Every method reads only those two entries, throws if an input is shorter
    /// than two, leaves its inputs untouched and returns a new array.
    /// </summary>
    public static class CK
    {
        public static double[] addN(double[] Z1, double[] Z2)
        {
            double[] res = new double[2];
            res[0] = Z1[0] + Z2[0];
            res[1] = Z1[1] + Z2[1];
            return res;
        }

        public static double[] subN(double[] Z1, double[] Z2)
        {
            double[] res = new double[2];
            res[0] = Z1[0] - Z2[0];
            res[1] = Z1[1] - Z2[1];
            return res;
        }

        /// <summary>
        /// Uses (a+bi)(c+di) = (ac−bd) + (ad+bc)i; for example [1,2]·[3,4] gives [3−8, 4+6] = [−5,
        /// 10].
        /// </summary>
        public static double[] multN(double[] Z1, double[] Z2)
        {
            double[] res = new double[2];
            res[0] = Z1[0] * Z2[0] - Z1[1] * Z2[1];
            res[1] = Z1[0] * Z2[1] + Z1[1] * Z2[0];
            return res;
        }

        /// <summary>
        /// Multiplies Z1 by the conjugate of Z2 and divides by |Z2|². Example: [1,0]/[0,1] gives z
        /// = 1, real 0, imaginary −1, that is 1/i = −i. When Z2 is [0,0], z is 0 and the double
        /// division yields NaN or infinities instead of throwing.
        /// </summary>
        public static double[] divN(double[] Z1, double[] Z2)
        {
            double[] res = new double[2];
            double z = Z2[0] * Z2[0] + Z2[1] * Z2[1];
            res[0] = (Z1[0] * Z2[0] + Z1[1] * Z2[1]) / z;
            res[1] = (Z1[1] * Z2[0] - Z1[0] * Z2[1]) / z;
            return res;
        }

        /// <summary>
        /// Same conjugate-over-squared-magnitude rule as divN with a numerator of 1, so [0,2]
        /// becomes [0, −0.5]; a zero input gives NaN parts.
        /// </summary>
        public static double[] invN(double[] Z)
        {
            double[] res = new double[2];
            double z = Z[0] * Z[0] + Z[1] * Z[1];
            res[0] = Z[0] / z;
            res[1] = -Z[1] / z;
            return res;
        }

        public static double[] negN(double[] Z)
        {
            double[] res = new double[2];
            res[0] = -Z[0];
            res[1] = -Z[1];
            return res;
        }

        /// <summary>
        /// Parallel combination Z1·Z2/(Z1+Z2). Example: [2,0] with [2,0] gives 4/4 = [1,0]. If Z1
        /// and Z2 cancel to zero, divN produces NaN or infinite parts.
        /// </summary>
        public static double[] parN(double[] Z1, double[] Z2)
        {
            double[] mul = multN(Z1, Z2);
            double[] add = addN(Z1, Z2);
            double[] res = divN(mul, add);
            return res;
        }

        /// <summary>
        /// Takes P as [magnitude, angle in degrees] and returns Cartesian [real, imaginary].
        /// </summary>
        public static double[] pol_kart(double[] P)
        {
            double[] p = new double[2];
            // Degrees to radians, so [2, 90] gives an angle of π/2 and a result of about [0, 2];
            // the real part is a tiny rounding value, not exactly zero.
            double angle = P[1] * 2 * Math.PI / 360;
            p[0] = P[0] * Math.Cos(angle);
            p[1] = P[0] * Math.Sin(angle);
            return (p);
        }
    }

    public static class CKark
    {
        /// <summary>
        /// C is the Euler–Mascheroni constant, needed by the identity Ci(x) = C + ln x − ∫₀ˣ (1−cos
        /// t)/t dt used in Ci, and also added directly in getRs and getXs.
        /// </summary>
        private const double C = 0.577215664901;
        /// <summary>
        /// Z0 scales each bracketed sum by Z0/(4π) in getRs and getXs.
        /// </summary>
        private const double Z0 = 376.73;
        private const double VF = 1.0;

        /// <summary>
        /// Left-endpoint rectangle sum of sin(t)/t with step 0.01, starting at t = 0.
        /// </summary>
        private static double Si(double x)
        {
            double pol = 0;
            double punkt = 0;
            // The fixed step sets both accuracy and cost: the loop runs about x/0.01 times, so x =
            // 50 takes roughly 5000 iterations, and getRs and getXs each do five such integrals.
            double dx = 0.01;
            double wys = 0;
            do
            {

                // At t = 0 the integrand's limit of 1 is used, avoiding the 0/0 of sin(0)/0.
                if (punkt > 0) wys = Math.Sin(punkt) / punkt * dx;
                else wys = dx;
                pol = pol + wys;
                punkt = punkt + dx;
            } while (punkt <= x);

            return pol;
           
        }

        /// <summary>
        /// Builds Ci from the integral of (1 − cos t)/t, which is finite from 0, and then applies
        /// the identity with C and ln x.
        /// </summary>
        private static double Ci(double x)
        {
            double pol = 0;
            double punkt = 0;
            double dx = 0.01;
            double wys = 0;
            do
            {

                // The integrand tends to 0 as t goes to 0, so that first sample adds nothing.
                if (punkt > 0) wys = (1 - Math.Cos(punkt)) / punkt * dx;
                else wys = 0;
                pol = pol + wys;
                punkt = punkt + dx;
            } while (punkt <= x);

            // Math.Log returns −Infinity for x = 0 and NaN for negative x, so a non-positive
            // argument makes the result non-finite.
            return C + Math.Log(x) - pol ;

        }

        public static double getRs(double lbd, double h) // rezystancja promieniowania
        {
            // bet is 2π divided by the wavelength, so lbd = 2 gives bet = π, and bet·h is the
            // height in radians of that wavelength.
            double bet = 2.0 * Math.PI / lbd;
            // a is the bracketed sum of Ci, Si, log, sine and cosine terms at 2·bet·h and 4·bet·h.
            // It reads Ci(2·bet·h) twice, and its log of bet·h needs h > 0.
            double a = 2 * (C + Math.Log(2 * bet * h) - Ci(2 * bet * h)) + Math.Sin(2 * bet * h) * (Si(4 * bet * h) - 2 * Si(2 * bet * h)) + Math.Cos(2 * bet * h) * (C + Math.Log(bet * h) + Ci(4 * bet * h) - 2 * Ci(2 * bet * h));
            double nom = a * Z0 / 4 / Math.PI;
            // The result is divided by sin²(bet·h). With lbd = 2 and h = 0.5, bet·h = π/2 and den
            // = 1. When h is a whole multiple of half the wavelength (h = 1 here), den becomes 0
            // or nearly so, and the result is infinite or very large.
            double den = Math.Sin(bet * h) * Math.Sin(bet * h);
            return nom / den;
        }
        /// <summary>
        /// Shares bet, the Z0/(4π) scale and the sin²(bet·h) denominator with getRs, so the same
        /// heights give infinite or very large values; d adds a diameter-dependent log term.
        /// </summary>
        public static double getXs(double lbd, double h, double d) //Reaktancja
        {
            // d arrives in thousandths of the unit used for lbd and h, so d = 2 becomes 0.002
            // before entering the log term.
            d = d / 1000;
            double bet = 2.0 * Math.PI / lbd;
            // The log argument bet²d²/(4·bet·h) equals bet·d²/(4h). With bet = π, d = 0.002 and h
            // = 0.5 that is π·4e−6/2 ≈ 6.3e−6, giving a large negative log. A d or h of zero
            // drives the log to −Infinity or the term to NaN.
            double a = 2 * Si(2 * bet * h) + Math.Cos(2 * bet * h) * (2 * Si(2 * bet * h) - Si(4 * bet * h)) + Math.Sin(2 * bet * h) * ( C + Math.Log(bet * bet * d * d / 4 / bet / h) + Ci(4 * bet * h) - 2 * Ci(2 * bet * h));
            double nom = a * Z0 / 4 / Math.PI;
            double den = Math.Sin(bet * h) * Math.Sin(bet * h);
            return nom / den;
        }
    }
}
