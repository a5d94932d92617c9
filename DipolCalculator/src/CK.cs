using System;

namespace DipolCalculator
{
	/// <summary>
	/// CK
	/// 
	/// Complex Calculation class
	/// </summary>
	public static class CK
	{
		#region basic functions
        public static double[] addN(double[] Z1, double[] Z2) // Addition
		{
			double[] Z3 = new double[2]; // R and X
			Z3[0] = Z1[0]+Z2[0];
			Z3[1] = Z1[1]+Z2[1];
			return Z3;
		} // end addN

		public static double[] subN(double[] Z1, double[] Z2) // Subtraction
		{
			double[] Z3 = new double[2]; // R and X
			Z3[0] = Z1[0]-Z2[0];
			Z3[1] = Z1[1]-Z2[1];
			return Z3;
		} // end subN

		public static double[] multN(double[] Z1, double[] Z2) // Multiplication
		{
			double[] tmp = new double[2];
			tmp[0] = (Z1[0]*Z2[0])-(Z1[1]*Z2[1]);
			tmp[1] = (Z1[0]*Z2[1])+(Z1[1]*Z2[0]);
			return tmp;
		} // end multN
		
		/// <summary>
		/// Z2 = 0 makes div zero and both parts infinite or NaN.
		/// </summary>
		public static double[] divN(double[] Z1, double[] Z2) // Division Z1/Z2
		{
			double[] tmp = new double[2];
			double div = (Z2[0]*Z2[0])+(Z2[1]*Z2[1]);
			tmp[0] = (((Z1[0]*Z2[0])+(Z1[1]*Z2[1]))/div);
			tmp[1] = (((Z1[1]*Z2[0])-(Z1[0]*Z2[1]))/div);
			return tmp;
		} // end divN


		/// <summary>
		/// Returns 1/Z; Z = 0 gives infinity or NaN.
		/// </summary>
		public static double[] invN(double[] Z)  // Inversion 
		{
			double[] i = new double[2];
			double div = (Z[0]*Z[0])+(Z[1]*Z[1]);
			i[0] = Z[0]/div;
			i[1] = -Z[1]/div;
			return i;
		} // end invN

		public static double[] negN(double[] Z) // Negation
		{
			return new double[2] {-Z[0],-Z[1]};
		} // end negN

		/// <summary>
		/// Product over sum of two impedances; Z1 = -Z2 divides by zero.
		/// </summary>
		public static double[] parN(double[] Z1, double[] Z2) // Parallelschaltung
		{
			double[] a = multN(Z1,Z2);
			double[] b = addN(Z1,Z2);
			double[] c = divN(a,b);
			return c;
		} // end parN

		public static double[] pol_kart(double[] P) // Umrechnung Polar - Kartesisch
		{
			double[] ret = new double[2];
			// Angle is in degrees, e.g. P = {2, 90} gives {0, 2} up to rounding.
			double alf = P[1]*2*Math.PI/360; // phi -> alf
			ret[0] = (P[0]*Math.Cos(alf));
			ret[1] = (P[0]*Math.Sin(alf));
			return ret;
		} // end pol_kart
		#endregion

	}
}
