using System;



namespace DipolCalculator
{
    /// <summary>
    /// Static class that implements the 
    /// KLM calculation method
    /// </summary>
   public static class CKLM1
   {
       /// <summary>
       /// All state is static, so each call of Start overwrites the matrices, the port nodes and
       /// the coefficients of the previous call. Calls must not overlap.
       /// </summary>
       private static int A = 0; //Index of last knot of Circuit
       private static double F = 0;//Frequency
       private static double[,] G;//G-Matrix
       private static double[,] B;//B-Matrix
       private static CCircuit circ;
       /// <summary>
       /// Start returns this same array every time. A caller that keeps a result must copy it
       /// before the next call.
       /// </summary>
       private static double[,] yp = new double[2, 4];

       /// <summary>
       /// Coefficients of the element being stamped. calcKabel or the X case sets them just before
       /// the matching add call reads them.
       /// </summary>
       private static double g11;
       private static double g12;
       private static double g21;
       private static double g22;

       private static double b11;
       private static double b12;
       private static double b21;
       private static double b22;

       private static int[] P;
       private static int in1;
       private static int in2;
       private static int out1;
       private static int out2;
       private static int inp;
       private static int inM;
       private static int outp;
       private static int outM;

       /// <summary>
       /// This is compared with the squared magnitude G²+B² of the pivot in gauss, not with the
       /// magnitude itself.
       /// </summary>
       private static double p1 = 1e-12; //limit for considering determinant is zero

        /// <summary>
        /// Calculation of Y-Matrix
        /// </summary>
        /// <param name="f">Frequency</param>
        /// <param name="c">Circuit</param>
        /// <param name="a">Index of last node</param>
        /// <returns>Y-parameters of the two port</returns>
        public static double[,] Start(double f,CCircuit c, int a)
        {
          circ = c;
          A=a;
          // Example: f = 1 gives F = 2π/1000 ≈ 0.006283. calcKabel multiplies by 1000 again.
          F = f * 2*Math.PI/1000;
          // The order matters: the matrices are sized from A, then filled, then reduced in place,
          // and yp is read from the reduced matrices.
          redimKLM();
          fillKLM();
          gauss();

          // Row 0 holds G and B of Y11 and Y12. Row 1 holds those of Y21 and Y22. All are relative
          // to the common node inM.
          yp[0, 0] = G[inp, inp];
          yp[0, 1] = B[inp, inp];
          yp[0, 2] = G[inp, outp];
          yp[0, 3] = B[inp, outp];
          
          yp[1,0]=G[outp,inp];
          yp[1,1]=B[outp,inp];
          yp[1,2]=G[outp,outp];
          yp[1,3]=B[outp,outp];
          return yp;
        }//start
        /// <summary>
        /// Dimensioniert G- und B-Matrix nach Schaltung
        /// </summary>
        private static void redimKLM()
        {
           // Size A+1 lets node numbers 1..A index directly. setPivot and gauss never use index 0.
           G=new double[A+1, A+1];
           B=new double[A+1, A+1];
        }
        /// <summary>
        /// Clear G und B
        /// </summary>
        private static void clearKLM()
        {
            for (int i = 0; i <= A; i++)
            {
                for (int j = 0; j <= A; j++)
                {
                    G[i, j] = 0;
                    B[i, j] = 0;
                }
            }
        }//Clear


        /// <summary>
        /// Adds a two ports at node j and k to
        /// G-Matrix
        /// </summary>
        /// <param name="j">Node 1</param>
        /// <param name="k">Node 2</param>
        private static void addG2(int j, int k)
        {
            // Stamps the admittance g11 between j and k, so every row and column sums to zero. If
            // j equals k, the four terms cancel.
            G[j, j] += g11;
            G[j, k] -= g11;
            G[k, j] -= g11;
            G[k, k] += g11;
        }
        /// <summary>
        /// Adds a two ports at node j und k to B-matrix
        /// </summary>
        /// <param name="j">Node 1</param>
        /// <param name="k">Node 2</param>
        private static void addB2(int j, int k)
        {
            B[j, j] += b11;
            B[j, k] -= b11;
            B[k, j] -= b11;
            B[k, k] += b11;
        }

        /// <summary>
        /// Fügt 3-Pol bei Knoten j und k und l zur G-Matrix hinzu
        /// </summary>
        /// <param name="j">Knoten 1</param>
        /// <param name="k">Knoten 2</param>
        /// <param name="l">Knoten 3</param>
        private static void addG3(int j, int k, int l)
        {
            // Three-terminal stamp with l as the shared node. j gets the 22 terms and k the 11
            // terms. The row and column of l balance them, so each row and column sums to zero.
            G[j, j] += g22;
            G[j, k] += g21;
            G[j, l] -= (g21 + g22);

            G[k, j] += g12;
            G[k, k] += g11;
            G[k, l] -= (g11 + g12);


            G[l, j] -= (g12 + g22);
            G[l, k] -= (g11 + g21);
            G[l, l] += (g11 + g12+g21+g22);
        }
        /// <summary>
        /// Fügt 3-Pol bei Knoten j und k und l zur B-matrix hinzu
        /// </summary>
        /// <param name="j">Knoten 1</param>
        /// <param name="k">Knoten 2</param>
        /// <param name="l">Knoten 3</param>
        private static void addB3(int j, int k, int l)
        {
            B[j, j] += b22;
            B[j, k] += b21;
            B[j, l] -= (b21 + b22);

            B[k, j] += b12;
            B[k, k] += b11;
            B[k, l] -= (b11 + b12);


            B[l, j] -= (b12 + b22);
            B[l, k] -= (b11 + b21);
            B[l, l] += (b11 + b12 + b21 + b22);
        }

        /// <summary>
        /// Adds 4-port at nodes j and k and l and m to G-Matrix
        /// </summary>
        /// <param name="j">Knoten 1</param>
        /// <param name="k">Knoten 2</param>
        /// <param name="l">Knoten 3</param>
        /// <param name="m">Knoten 4</param>
        private static void addG4(int j, int k, int l, int m)
        {
            // Two-port stamp: j and k are the two ports, and l and m are their return nodes, each
            // entered with the opposite sign.
            G[j, j] += g11;
            G[j, k] += g12;
            G[j, l] -= g11;
            G[j, m] -= g12;

            G[k, j] += g21;
            G[k, k] += g22;
            G[k, l] -= g21;
            G[k, m] -= g22;



            G[l, j] -= g11;
            G[l, k] -= g12;
            G[l, l] += g11;
            G[l, m] += g12;

            G[m, j] -= g21;
            G[m, k] -= g22;
            G[m, l] += g21;
            G[m, m] += g22;
        }
        /// <summary>
        /// Adds 4-port at nodes j and k and l and m to B-Matrix
        /// </summary>
        /// <param name="j">Node 1</param>
        /// <param name="k">Node 2</param>
        /// <param name="l">Node 3</param>
        /// <param name="m">Node 4</param>
        private static void addB4(int j, int k, int l, int m)
        {
            B[j, j] += b11;
            B[j, k] += b12;
            B[j, l] -= b11;
            B[j, m] -= b12;

            B[k, j] += b21;
            B[k, k] += b22;
            B[k, l] -= b21;
            B[k, m] -= b22;



            B[l, j] -= b11;
            B[l, k] -= b12;
            B[l, l] += b11;
            B[l, m] += b12;

            B[m, j] -= b21;
            B[m, k] -= b22;
            B[m, l] += b21;
            B[m, m] += b22;
        }


        private static void calcKabel(double z, double l, double k, double a)
        {
            // A zero length is stamped as a near short: a conductance of 1e7 between the ports and
            // no susceptance.
            if (l == 0)
            {
                g11 = 1e7;
                g12 = -g11;
                g21 = -g11;
                g22 = g11;
                b11 = 0;
                b12 = 0;
                b21 = 0;
                b22 = 0;
            }
            else
            {
                double am = l * a * 0.115; //a,l must be converted in m
                // Example: with F = 2π/1000 (f = 1), l = 75 and k = 1, bm = 6.283·75/300 ≈ 1.571.
                double bm = 1000*F * l / 300 / k;//F,l and k must be converted in MHz, m, unitless

                double e1 = Math.Exp(am);
                double c1 = Math.Cos(bm);
                double s1 = Math.Sin(bm);

                // c + js equals 2·sinh(am + j·bm), and h + jm equals 2·cosh(am + j·bm). The
                // factors of 2 cancel in Y11 and remain as the 2 in Y12.
                double c = e1 * c1 - c1/e1;
                double s = e1 * s1 + s1/e1;

                double h = e1 * c1 + c1/e1;
                double m = e1 * s1 - s1/e1;


                // Y11 = coth/Z and Y12 = −1/(Z·sinh), formed by multiplying with the conjugate of
                // c + js. With no loss and bm a multiple of π, c and s are both zero and this
                // division gives infinity.
                double nenner = 1000/(c*c + s*s)/z;
                g11 = nenner*(c * h + s * m);
                b11 = nenner * (c * m - h * s);

                g12 = -(2 * nenner * c);
                g21 = g12;

                b12 = (2*nenner * s);
                b21 = b12;
                

                // A uniform line is symmetric, so Y22 equals Y11.
                g22 = g11;

                b22 = b11;
            }


            
        }

       /// <summary>
       /// Fills matrices
       /// </summary>
        public static void fillKLM()
        {
          // The matrices are cleared here as well because fillKLM is public and may run on
          // matrices that already hold values.
          clearKLM();
          double zo, l, k, alpha;
          foreach(CDevice d in circ.Devices)
          {
              string typ = d.Typ;
              // Types not listed are ignored. KK and BK read Parameters 0 to 3, so those devices
              // need at least four parameters.
              switch (typ)
              {
                  case "KK":
                      
                      zo = d.Parameters[0].PValue;
                      l = d.Parameters[1].PValue;
                      k = d.Parameters[2].PValue;
                      alpha = d.Parameters[3].PValue;
                      calcKabel(zo, l, k, alpha);
                      addG3(d.J, d.K,d.L);
                      addB3(d.J, d.K, d.L);
                      break;
                  case "BK":
                      zo = d.Parameters[0].PValue;
                      l = d.Parameters[1].PValue;
                      k = d.Parameters[2].PValue;
                      alpha = d.Parameters[3].PValue;
                      calcKabel(zo, l, k, alpha);
                      addG4(d.J, d.K, d.L,d.M);
                      addB4(d.J, d.K, d.L,d.M);
                      break;
                  case "X":
                      double x = d.Parameters[0].PValue;
                      // Zero reactance would divide by zero, so it is replaced by 1e-8, which
                      // turns the element into a very large susceptance.
                      if (x == 0) x = 0.00000001;
                      // Only b11 is set, because addB2 reads nothing else. G is left untouched.
                      b11 = (-1 / (x) * 1000);
                      addB2(d.J, d.K);
                      break;
                  // RG and RA only record the port nodes and add nothing to the matrices.
                  case "RG":
                      in1 = d.J;
                      in2 = d.K;
                      break;
                  case "RA":
                      out1 = d.J;
                      out2 = d.K;
                      break;
              }//switch
          }//foreach
        }//Fill
        /// <summary>
        /// Transformation of G and B
        /// </summary>
        private static void transKLM()
        {
            // This runs only when the ports share no node. The row of outp and then its column are
            // added into those of outM.
            for (int i = 1; i <= A; i++)
            {
                G[outM, i] = G[outM, i] + G[outp, i];
                B[outM, i] = B[outM, i] + B[outp, i];
            }
            // transformation of columns
            for (int i = 1; i <= A; i++)
            {
                G[i, outM] = G[i, outM] + G[i, outp];
                B[i, outM] = B[i, outM] + B[i, outp];
            }
        }
        /// <summary>
        /// P lists node numbers in elimination order. Positions 1 and 2 hold the port nodes,
        /// position A holds the common node inM, and 3..A-1 hold the remaining nodes in ascending
        /// order, skipping inp, outp and inM. Example: A = 5, inp = 1, outp = 3, inM = 5 gives
        /// P[1..5] = 1,3,2,4,5.
        /// </summary>
        private static void setPivot()
        {
            try
            {
                P = new int[A + 1];
                int k = 0;
                P[1] = inp;
                P[2] = outp;
                P[A] = inM;

                for (int i = 3; i < A; i++)
                {
                    do { k++; }
                    while (k == inp | k == outp | k == inM);
                    P[i] = k;
                }
            }
            catch 
            {
                
            }

        }
        /// <summary>
        /// Reduces the matrices to the port nodes by Gaussian elimination
        /// </summary>
        public static void gauss()
        {
            // The default mapping treats in2 and out2 as separate nodes. When an input node equals
            // an output node, that node becomes inM and the other two become inp and outp. A later
            // matching test overrides an earlier one.
            inp = in1;
            inM = in2;
            outp = out1;
            outM = out2;
            if (in1 == out1) { inM = in1; inp = in2; outp = out2; outM = out1; }
            if (in1 == out2) { inM = in1; inp = in2; outp = out1; outM = out2; }
            if (in2 == out1) { inM = in2; inp = in1; outp = out2; outM = out1; }
            if (in2 == out2) { inM = in2; inp = in1; outp = out1; outM = out2; }
            setPivot();
            // setPivot does not skip outM, so when it differs from inM it is eliminated with the
            // inner nodes.
            if (inM != outM) transKLM();

            // The loop eliminates P[A-1] down to P[3]. Positions 1, 2 and A are never removed.
            // P[A] also lies outside every inner loop, so row and column inM stay unchanged.
            for (int g = A - 1; g >= 3; g--)
            {
                int i=0;
                int hh=0;
                int l = 3;
                // Picks the node with the largest G² + B² on the diagonal among P[3..g] and swaps
                // it to position g.
                for (int k = 4; k <= g; k++)
                {
                    i = P[l];
                    hh = P[k];
                    if (G[i, i] * G[i, i] + B[i, i] * B[i, i] < G[hh, hh] * G[hh, hh] + B[hh, hh] * B[hh, hh])
                        l = k;
                }//for k
                
                hh = P[l];
                P[l]=P[g];
                P[g] = hh;

                double gnn = G[hh, hh] * G[hh, hh] + B[hh, hh] * B[hh, hh];
                // A pivot this close to zero stops the reduction early. Start then reads the
                // partly reduced matrices.
                if (gnn < p1) return;

                gnn = 1 / gnn;

                for (int j = 1; j <= g - 1; j++)
                {
                    l = P[j];
                    for (int k = 1; k <= g - 1; k++)
                    {
                        i = P[k];
                        // Complex update Y[l,i] −= Y[l,h]·Y[h,i]/Y[h,h]. Here gg + j·bb is the
                        // product, and the division multiplies by the conjugate of Y[h,h] and by
                        // gnn = 1/|Y[h,h]|².
                        double gg = G[l, hh] * G[hh, i] - B[l, hh] * B[hh, i];
                        double bb = G[l, hh] * B[hh, i] + B[l, hh] * G[hh, i];

                        G[l, i] = G[l, i] - (gg * G[hh, hh] + bb * B[hh, hh]) * gnn;
                        B[l, i] = B[l, i] - (bb * G[hh, hh] - gg * B[hh, hh]) * gnn;
                    }//k
                }//j
            }//g
        }//gauss
    }
}
