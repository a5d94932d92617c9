using System;

namespace DipolCalculator
{
    public static class CKark
    {
        private const double C = 0.577215664901; // eulersche Konstante
        private const double Z0 = 376.73; // Wellenwiderstand des freien Raums
		#region Integrale
		/// <summary>
		/// Rectangle sum with step 0.01 from 0 up to x; at y = 0 the limit sin(y)/y = 1 is used.
		/// For x below 0.01 one step is still taken, so Si(0) returns 0.01.
		/// </summary>
		static public double Si(double x)
		{
			double i = 0;
			double y = 0;
			double dx = 0.01;
			double f = 0;
			do
			{
				// bestimme Integral mittels Trapezoidal-Rule
				if(y>0)
					f = ((Math.Sin(y)/y)*dx);
				else
					f = dx;
				i+=f;
				y+=dx;
			}while(y<=x);
			return i;
		} // end Si

		/// <summary>
		/// Ci(x) = C + ln x - integral of (1-cos y)/y; x must be positive or Math.Log returns NaN
		/// or -infinity.
		/// </summary>
		static public double Ci(double x)
		{
			double i = 0;
			double y = 0;
			double dx = 0.01;
			double f = 0;
			do
			{
				// bestimme Integral mittels Trapezoidal-Rule
				if(y>0)
					f = ((1-Math.Cos(y))/y)*dx;
				else
					f = 0;
				i+=f;
				y+=dx;
			}while(y<=x);
			return C+Math.Log(x)-i;
		} // end Ci
		#endregion 

		#region die Radiation Resistance and Reactance

        /// <summary>
        /// Radiation resistance referred to the current maximum, divided by sin²(kh) to refer it to
        /// the feed; kh a multiple of pi divides by zero.
        /// </summary>
        public static double getRs(double lbd, double h) // R bei Stromimax im Abstand h
        {
            double k = 2 * Math.PI / lbd;
            double v1 = 2 * (C + Math.Log(2 * k * h) - Ci(2 * k * h));
            double v2 = (Math.Cos(2 * k * h) * (C + Math.Log(k * h) + Ci(4 * k * h) - 2 * Ci(2 * k * h)))
                + Math.Sin(2 * k * h) * (Si(4 * k * h) - 2 * Si(2 * k * h));
            double vz = v1 + v2;
            double zahler = vz * Z0 / (4 * Math.PI);
            return zahler / Math.Sin(k*h) / Math.Sin(k*h);
        }
 
         public static double getXs(double lbd, double h, double d) // X bei Stromimax im Abstand h und Durchmesser d
        {
            // Diameter is given in millimetres and converted to metres here.
            d /= 1000;
            double k = 2 * Math.PI / lbd;
            double v1 =2*Si(2*k*h);
            double v2 = (Math.Cos(2 * k * h) * (2 * Si(2 * k * h) - Si(4 * k * h)))
                + Math.Sin(2 * k * h) * (C + Math.Log(k * k*d*d/ (4*k*h)) + Ci(4 * k * h) - 2 * Ci(2 * k * h));
            double vz = v1 + v2;
            double zahler = vz * Z0 / (4 * Math.PI);
            return zahler / Math.Sin(k*h) / Math.Sin(k*h);
        } // end getXs

        /// <summary>
        /// Only n from 1 to 10 is handled; any other n leaves erg at 0 and returns 0. Odd and even
        /// n use different closed forms.
        /// </summary>
        public static double getRsn(int n) // R bei Stromimax in der Mitte 
        {
            double erg = 0;
            // erst mal die nichtgeraden n
            if (n == 1 || n == 3 || n == 5 || n == 7 || n == 9)
                erg = C + Math.Log(2 * n * Math.PI) - Ci(2 * n * Math.PI);
            else if (n == 2 || n == 4 || n == 6 || n == 8 || n == 10)
                erg = 3 * C - Math.Log(2) + 3 * Math.Log(n * Math.PI) + Ci(2 * n * Math.PI) - 4 * Ci(n * Math.PI);
            erg *= Z0;
            erg /= 4 * Math.PI;
            // bz = n·pi/2, so sin² is 1 for odd n and 0 for even n, where the result becomes
            // infinite or NaN.
            double bz = 2 * Math.PI * n / 4;
            double nenner = Math.Sin(bz)*Math.Sin(bz);
            return erg/nenner;
        } // end getRsn

		public static double getXsn(int n) // X bei Stromimax in der Mitte 
		{
			double erg = 0;
			// erst mal die nichtgeraden n
			if (n == 1 || n == 3 || n == 5 || n == 7 || n == 9)
				erg = Si(2 * n * Math.PI) ;
			else if (n == 2 || n == 4 || n == 6 || n == 8 || n == 10)
				erg = 4*Si(n * Math.PI) - Si(2 * n * Math.PI);
			erg *= Z0;
			erg /= 4 * Math.PI;
			double bz = 2 * Math.PI * n / 4;
			double nenner =Math.Sin(bz)*Math.Sin(bz);
			return erg/nenner;
		} // end getXsn
#endregion
    } // end CKark
}
