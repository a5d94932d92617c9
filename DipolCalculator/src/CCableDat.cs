/*
 * Holds one cable's data: a name, an impedance value, a velocity factor, a free-text comment and
 * ten pairs of loss and frequency values. The properties only store and return their fields, with
 * no checks. getDBm reads those pairs to give a loss for any frequency. It picks the pair whose
 * frequency is nearest the one asked for and scales that pair's loss by the square root of the
 * frequency ratio.
 */
using System;

namespace DipolCalculator
{
    /// <summary>
    /// Runtime serialization works on the private fields, so renaming or removing a field changes
    /// what is written and read back.
    /// </summary>
    [Serializable()]
    public class CCableDat
    {
        /// <summary>имя</summary>
        private string name;
        /// <summary>
        /// Any string, null included, is accepted and returned unchanged.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>волновое сопротивление</summary>
        private double zw = 0.0;
        /// <summary>
        /// Stored as given; no code here reads it, and neither sign nor range is checked.
        /// </summary>
        public double Zw
        {
            get { return zw; }
            set { zw = value; }
        }
        /// <summary>скорость распространения относительно скорости света в свободном пространстве</summary>
        private double vf = 0.0;
        /// <summary>
        /// Accepts any value, so a factor above 1 or below 0 is kept as set.
        /// </summary>
        public double VF
        {
            get { return vf; }
            set { vf = value; }
        }

        /// <summary>именно это может быть использовано для расчета потерь напряжения</summary>
        private double loss1 = 0.0;
        /// <summary>
        /// The loss paired with F1; getDBm uses it only when F1 is positive and nearest to the
        /// requested frequency, and divides it by 100 after scaling.
        /// </summary>
        public double dB1
        {
            get { return loss1; }
            set { loss1 = value; }
        }
        private double freq1 = 0.0;
        /// <summary>
        /// A value of zero or below marks the pair as unused, because getDBm skips it. The unit
        /// must match the frequency passed to getDBm, since the two are subtracted and divided
        /// directly.
        /// </summary>
        public double F1
        {
            get { return freq1; }
            set { freq1 = value; }
        }

        /// <summary>именно это может быть использовано для расчета потерь напряжения</summary>
        private double loss2 = 0.0;
        /// <summary>
        /// Pairs 2 to 10 follow the same rules as pair 1: the loss counts only when its own F is
        /// positive and is the nearest point.
        /// </summary>
        public double dB2
        {
            get { return loss2; }
            set { loss2 = value; }
        }
        private double freq2 = 0.0;
        public double F2
        {
            get { return freq2; }
            set { freq2 = value; }
        }

        /// <summary>именно это может быть использовано для расчета потерь напряжения</summary>
        private double loss3 = 0.0;
        public double dB3
        {
            get { return loss3; }
            set { loss3 = value; }
        }
        private double freq3 = 0.0;
        public double F3
        {
            get { return freq3; }
            set { freq3 = value; }
        }

        /// <summary>именно это может быть использовано для расчета потерь напряжения</summary>
        private double loss4 = 0.0;
        public double dB4
        {
            get { return loss4; }
            set { loss4 = value; }
        }
        private double freq4 = 0.0;
        public double F4
        {
            get { return freq4; }
            set { freq4 = value; }
        }

        /// <summary>именно это может быть использовано для расчета потерь напряжения</summary>
        private double loss5 = 0.0;
        public double dB5
        {
            get { return loss5; }
            set { loss5 = value; }
        }
        private double freq5 = 0.0;
        public double F5
        {
            get { return freq5; }
            set { freq5 = value; }
        }

        /// <summary>именно это может быть использовано для расчета потерь напряжения</summary>
        private double loss6 = 0.0;
        public double dB6
        {
            get { return loss6; }
            set { loss6 = value; }
        }
        private double freq6 = 0.0;
        public double F6
        {
            get { return freq6; }
            set { freq6 = value; }
        }

        /// <summary>именно это может быть использовано для расчета потерь напряжения</summary>
        private double loss7 = 0.0;
        public double dB7
        {
            get { return loss7; }
            set { loss7 = value; }
        }
        private double freq7 = 0.0;
        public double F7
        {
            get { return freq7; }
            set { freq7 = value; }
        }

        /// <summary>именно это может быть использовано для расчета потерь напряжения</summary>
        private double loss8 = 0.0;
        public double dB8
        {
            get { return loss8; }
            set { loss8 = value; }
        }
        private double freq8 = 0.0;
        public double F8
        {
            get { return freq8; }
            set { freq8 = value; }
        }

        /// <summary>именно это может быть использовано для расчета потерь напряжения</summary>
        private double loss9 = 0.0;
        public double dB9
        {
            get { return loss9; }
            set { loss9 = value; }
        }
        private double freq9 = 0.0;
        public double F9
        {
            get { return freq9; }
            set { freq9 = value; }
        }

        /// <summary>именно это может быть использовано для расчета потерь напряжения</summary>
        private double loss10 = 0.0;
        public double dB10
        {
            get { return loss10; }
            set { loss10 = value; }
        }
        private double freq10 = 0.0;
        /// <summary>
        /// Last of the ten pairs; getDBm names each pair explicitly, so an eleventh pair would also
        /// need its own block there.
        /// </summary>
        public double F10
        {
            get { return freq10; }
            set { freq10 = value; }
        }

        /// <summary>
        /// Scans the ten pairs in order, keeps the loss of the positive frequency closest to f,
        /// then scales it by sqrt(f / that frequency) and divides by 100. Nothing is interpolated
        /// between pairs; only one point is ever used.
        /// </summary>
        public double getDBm(double f)
        {
            double df;
            // Starting the search at 1000 also makes it a distance limit: a point 1000 or more
            // away from f is never chosen. For example, with only F1 = 500 set and f = 2000, the
            // distance is 1500, nothing qualifies and the result is NaN.
            double dfmin = 1000.0;
            double fNearest = 0.0;
            double fPoint = 0.0;
            double dBNearest = 0.0;

            fPoint = F1;
            // Unused pairs are skipped here, so a pair left at 0 never wins even when f is near 0.
            if (fPoint > 0.0)
            {
                df = Math.Abs(f - fPoint);
                // The strict comparison keeps the earlier pair on a tie: with F2 = 90, F3 = 110
                // and f = 100, both are 10 away and dB2 is used.
                if (df < dfmin)
                {
                    dfmin = df;
                    fNearest = fPoint;
                    dBNearest = dB1;
                }
            }
            fPoint = F2;
            if (fPoint > 0.0)
            {
                df = Math.Abs(f - fPoint);
                if (df < dfmin)
                {
                    dfmin = df;
                    fNearest = fPoint;
                    dBNearest = dB2;
                }
            }
            fPoint = F3;
            if (fPoint > 0.0)
            {
                df = Math.Abs(f - fPoint);
                if (df < dfmin)
                {
                    dfmin = df;
                    fNearest = fPoint;
                    dBNearest = dB3;
                }
            }
            fPoint = F4;
            if (fPoint > 0.0)
            {
                df = Math.Abs(f - fPoint);
                if (df < dfmin)
                {
                    dfmin = df;
                    fNearest = fPoint;
                    dBNearest = dB4;
                }
            }
            fPoint = F5;
            if (fPoint > 0.0)
            {
                df = Math.Abs(f - fPoint);
                if (df < dfmin)
                {
                    dfmin = df;
                    fNearest = fPoint;
                    dBNearest = dB5;
                }
            }
            fPoint = F6;
            if (fPoint > 0.0)
            {
                df = Math.Abs(f - fPoint);
                if (df < dfmin)
                {
                    dfmin = df;
                    fNearest = fPoint;
                    dBNearest = dB6;
                }
            }
            fPoint = F7;
            if (fPoint > 0.0)
            {
                df = Math.Abs(f - fPoint);
                if (df < dfmin)
                {
                    dfmin = df;
                    fNearest = fPoint;
                    dBNearest = dB7;
                }
            }
            fPoint = F8;
            if (fPoint > 0.0)
            {
                df = Math.Abs(f - fPoint);
                if (df < dfmin)
                {
                    dfmin = df;
                    fNearest = fPoint;
                    dBNearest = dB8;
                }
            }
            fPoint = F9;
            if (fPoint > 0.0)
            {
                df = Math.Abs(f - fPoint);
                if (df < dfmin)
                {
                    dfmin = df;
                    fNearest = fPoint;
                    dBNearest = dB9;
                }
            }
            fPoint = F10;
            if (fPoint > 0.0)
            {
                df = Math.Abs(f - fPoint);
                if (df < dfmin)
                {
                    dfmin = df;
                    fNearest = fPoint;
                    dBNearest = dB10;
                }
            }
            // Example: dB3 = 6 at F3 = 100 and f = 400 give 6 * sqrt(4) / 100 = 0.12. If no point
            // qualified, fNearest stays 0 and the result is 0 * infinity, which is NaN.
            return dBNearest * Math.Sqrt(f / fNearest) / 100.0;
        }
           
        /// <summary>
        /// Free text; getDBm and the other members never read it.
        /// </summary>
        private string comment;
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }
    }
}
