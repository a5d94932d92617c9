/*
 * Computes a circuit's two-port admittance by nodal analysis. Start stores the circuit, the node
 * count A and a frequency term. fillKLM then stamps each device's conductance into G and its
 * susceptance into B; these are the real and imaginary parts of one node-admittance matrix. gauss
 * eliminates every node except the input and output port, and Start copies the reduced 2×2 result
 * into yp. All state lives in static fields, so the calls must run in this order and two
 * calculations cannot run at once.
 */
using System;
using System.Windows.Forms;

namespace DipolCalculator
{
	/// <summary>
	/// Calculator via K-, L-, M-Matrix
	/// </summary>
	/// 
	public static class CKLM
	{
		// Startet die Rechnung
		public static double[,] Start(double f, CCircuit c, int a)
        {
            circ = c;
            A = a;
            // F is 2π·f divided by 1000; calcKabel multiplies it back by 1000, while the C and L
            // cases use it directly.
            F = f * 2 * Math.PI / 1000; // um langwierige Multiplikationen zu verkürzen
            // The arrays are A+1 square, so device node numbers 1..A index them directly.
            redimKLM(); // bestimmt die Dimension der KLM
            fillKLM(); // erstellt die KLM
            gauss(); // löst den Vierpol
            // Row 0 gets Y11 then Y12 and row 1 gets Y21 then Y22, each as conductance followed by
            // susceptance. Column 4 keeps the source and load conductances set in fillKLM. yp is
            // one shared array, so each call overwrites what the previous caller received.
            yp[0, 0] = G[inp, inp];
            yp[0, 1] = B[inp, inp];
            yp[0, 2] = G[inp, outp];
            yp[0, 3] = B[inp, outp];
            yp[1, 0] = G[outp, inp];
            yp[1, 1] = B[outp, inp];
            yp[1, 2] = G[outp, outp];
            yp[1, 3] = B[outp, outp];
            return yp;
        } // end Start

		#region KLM-Routinen
		private static void redimKLM() // Klarmachen für neue Rechnung
        {
            G = new double[A + 1, A + 1];
            B = new double[A + 1, A + 1];
        } // end redimKLM

        /// <summary>
        /// fillKLM calls this, so running fillKLM again on the same arrays starts from zero.
        /// </summary>
        private static void clearKLM() // Nullen
        {
			for(int j=0; j<=A; j++)
				for(int k=0; k<=A; k++)
				{
					G[j,k] = 0;
					B[j,k] = 0;
				}
        } // end clear

        /// <summary>
        /// Stamps one admittance g11 between j and k: plus on both diagonals, minus on both
        /// off-diagonals; if j equals k the four updates cancel.
        /// </summary>
        private static void addG2(int j, int k) // fügt G2 in die KLM ein, 4 Parameter
        {
            G[j, j] += g11;
            G[j, k] -= g11;
            G[k, j] -= g11;
            G[k, k] += g11;
        } // end addG2

        private static void addB2(int j, int k)
        {
            B[j, j] += b11;
            B[j, k] -= b11;
            B[k, j] -= b11;
            B[k, k] += b11;
        } // end addB2

        /// <summary>
        /// Stamps a two-port with ports j–l and k–l sharing node l: the current into j is
        /// g22·(Vj−Vl)+g21·(Vk−Vl), and row l gets the negated sums so every column adds to zero.
        /// </summary>
        private static void addG3(int j, int k, int l) // Kabel, 6 Parameter
        {
            G[j, j] += g22;
            G[j, k] += g21;
            G[j, l] -= (g21 + g22);
            G[k, j] += g12;
            G[k, k] += g11;
            G[k, l] -= (g11 + g12);
            G[l, j] -= (g12 + g22);
            G[l, k] -= (g11 + g21);
            G[l, l] += (g11 + g12 + g21 + g22);
        } // end addG3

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
        } // end addB3

        /// <summary>
        /// Stamps a floating two-port with port 1 between j and l and port 2 between k and m; the
        /// current into j is g11·(Vj−Vl)+g12·(Vk−Vm), and l and m take the opposite currents of j
        /// and k.
        /// </summary>
        private static void addG4(int j, int k, int l, int m) // Balun, 8 Parameter
        {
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
        } // end addG4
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
        } // end addB4
        /// <summary>
        /// Sets g11..b22 to the Y parameters of a line with impedance z, length l, velocity factor
        /// k and loss a, for addG3 or addG4 to stamp.
        /// </summary>
        private static void calcKabel(double z, double l, double k, double a) 
        {
            // A zero length would make sinh zero and divide by zero below, so it is replaced by a
            // stiff 1e7 conductance coupling both ports, with no susceptance.
            if (l == 0) // Kurzschluss
            {
                g11 = 10000000;
                g12 = -g11;
                g21 = -g11;
                g22 = g11;
                b11 = 0;
                b12 = 0;
                b21 = 0;
                b22 = 0;
            }
            else // vorhandene Kabel
            {
                // v1 is the attenuation exponent and v2 the phase angle, which grows with
                // frequency and length and falls as the velocity factor k rises.
                double v1 = l * a * 0.115;
                double v2 = 1000 * F * l / 300 / k; // k = VF
                double v3 = Math.Exp(v1);
                double v4 = Math.Cos(v2);
                double v5 = Math.Sin(v2);
                // With v3 = e^v1 and γ = v1 + j·v2, v6 + j·v7 equals 2·sinh γ and v8 + j·v9 equals
                // 2·cosh γ.
                double v6 = v3 * v4 - v4 / v3;
                double v7 = v3 * v5 + v5 / v3;
                double v8 = v3 * v4 + v4 / v3;
                double v9 = v3 * v5 - v5 / v3;
                // Y11 = Y22 = coth γ / z and Y12 = Y21 = −1/(z·sinh γ); the complex division
                // multiplies by the conjugate of 2·sinh γ, v10 holds 1000/(|2·sinh γ|²·z), and the
                // factor 2 in g12 and b12 makes up for the 2 in 2·sinh γ.
                double v10 = 1000 / (v6 * v6 + v7 * v7) / z;
                g11 = v10 * (v6 * v8 + v7 * v9);
                b11 = v10 * (v6 * v9 - v8 * v7);
                g12 = -2 * v10 * v6;
                b12 = 2 * v10 * v7;
                g21 = g12;
                b21 = b12;
                g22 = g11;
                b22 = b11;
            }
        } // end calcKabel
		#endregion
		#region expliziter Aufruf der Routinen
        public static void fillKLM() // Hauptroutine in KLM
        {
            clearKLM();
            double r,q;
            double c, xl, g, li, vf, z, len, va, rr2, xa;
            // Each device adds its admittance between its nodes J and K (plus L and M for cables);
            // types not handled in the switch add nothing.
            foreach (CDevice cd in circ.Devices)
            {
                switch (cd.Typ)
                {
                    case "R":
                        r = cd.Parameters[0].PValue;
                        // A zero resistance becomes 0.001, so r = 0 gives g11 = 1e6, while r = 50
                        // gives 20.
                        if (r == 0) r = 0.001f;
                        g11 = 1 / r*1000;
                        addG2(cd.J, cd.K);
                        break;
                    case "X":
                        xl = cd.Parameters[0].PValue;
                        if (xl == 0) xl = 0.001f;
                        // A reactance xl gives the susceptance −1000/xl; a zero value is replaced
                        // by 0.001, as for R.
                        b11 = -1 / xl*1000; // Kapazität hinzufügen
                        addB2(cd.J, cd.K);
                        break;
                    case "Z":
                        r = cd.Parameters[0].PValue;
                        if (r == 0) r = 0.001f;
                        xl = cd.Parameters[1].PValue;
                        // The admittance of r + j·xl is (r − j·xl)/(r² + xl²); with r = 50 and xl
                        // = 50, g = 5000, g11 = 10 and b11 = −10.
                        g = r * r + xl * xl;
                        g11 = r / g*1000;
                        addG2(cd.J, cd.K);
                        b11 = -xl / g*1000;
                        addB2(cd.J, cd.K);
                        break;
                    case "C":
                        c = cd.Parameters[0].PValue;
                        b11 = F * c; //Blindleitwert aus KvF
                        addB2(cd.J, cd.K); // vergrößern
                        // The quality factor sets the loss conductance to b11/q; with q zero a
                        // message box appears and only the susceptance stays stamped.
                        q = cd.Parameters[1].PValue; //Güte
                        if (q == 0)
                        {
                            MessageBox.Show("Eine Kapazität darf nicht die Güte Null haben!");
                        }
                        else //Wirkleitwert aus Güte berechnen
                        {
                            g11=b11/q;
                            addG2(cd.J,cd.K); //Leitwert vergrößern
                        }
                        break;
                    case "L":
                        li = cd.Parameters[0].PValue;
                        xl = li * F;
                        q = cd.Parameters[1].PValue; // Güte
                        if (q == 0)
                        {
                            MessageBox.Show("Eine Induktivität darf nicht die Güte Null haben!");
                        }
                        else //Wirkwiderstand aus Güte berechnen
                        {
                            // c is reused as the series loss resistance xl/q, and the coil's
                            // admittance 1/(c + j·xl) is split into b11 and g11; with q zero the
                            // coil adds nothing.
                            c = xl / q;
                            g = c * c + xl * xl;
                            b11 = -xl / g;
                            addB2(cd.J, cd.K);
                            g11 = c / g;
                            addG2(cd.J, cd.K);
                        }
                        break;
                    // A KK cable is stamped as a two-port sharing node L; a BK cable is stamped as
                    // a floating two-port over four nodes.
                    case "KK": // Kabel bzw. Balun werden hier behandelt
                        z = cd.Parameters[0].PValue;
                        len = cd.Parameters[1].PValue;
                        vf = cd.Parameters[2].PValue;
                        va = cd.Parameters[3].PValue;
                        calcKabel(z, len, vf, va);
                        addG3(cd.J, cd.K, cd.L);
                        addB3(cd.J, cd.K, cd.L);
                        break;
                    case "BK":
                        z = cd.Parameters[0].PValue;
                        len = cd.Parameters[1].PValue;
                        vf = cd.Parameters[2].PValue;
                        va = cd.Parameters[3].PValue;
                        calcKabel(z, len, vf, va);
                        addG4(cd.J, cd.K, cd.L, cd.M);
                        addB4(cd.J, cd.K, cd.L, cd.M);
                        break;
                    // RG only marks the input port J–K and stores the source conductance in
                    // yp[0,4]; it adds nothing to the matrix.
                    case "RG": // Die Sonderfälle RG, ZA, VRG, VZA, ANT
                        in1 = cd.J;
                        in2 = cd.K;
                        rr2 = cd.Parameters[0].PValue;
                        // yp[0,4] and yp[1,4] are written only when such a device exists;
                        // otherwise they keep the values from an earlier call.
                        yp[0, 4] = (1 / rr2)*1000;
                        break;
                    case "ZA":
                        out1 = cd.J;
                        out2 = cd.K;
                        rr2 = cd.Parameters[0].PValue;
                        xa = cd.Parameters[1].PValue;
                        z = rr2 * rr2 + xa * xa;
                        yp[1, 4] = (rr2 / z)*1000;
                        // The load conductance goes to yp[1,4] outside the matrix, but its
                        // susceptance is stamped across the output nodes, so it ends up in the
                        // reduced Y22.
                        b11 = (-xa / z)*1000;
                        addB2(cd.J, cd.K);
                        break;
                    // ANT and VRG only set the port nodes.
                    case "ANT":
                        out1 = cd.J;
                        out2 = cd.K;
                        break;
                    case "VRG":
                        in1 = cd.J;
                        in2 = cd.K;
                        break;
                    case "VZA":
                        out1 = cd.J;
                        out2 = cd.K;
                        rr2 = cd.Parameters[0].PValue;
                        xa = cd.Parameters[1].PValue;
                        z = rr2 * rr2 + xa * xa;
                        yp[1, 4] = (rr2 / z)*1000;
                        b11 = (-xa / z)*1000;
                        addB2(cd.J, cd.K);
                        break;
                }
                } // end foreach 
        } // end fillKLM
        /// <summary>
        /// Adds row outp onto row outM, then column outp onto column outM, over nodes 1..A; gauss
        /// runs it only when the two ports share no node.
        /// </summary>
        private static void transKLM()
        {
            for (int i = 1; i <= A; i++)
            {
                G[outM, i] += G[outp, i];
                B[outM, i] += B[outp, i];
            }
            for (int i = 1; i <= A; i++)
            {
                G[i, outM] += G[i, outp];
                B[i, outM] += B[i, outp];
            }
        }
        /// <summary>
        /// Orders nodes for elimination: inp and outp are kept at positions 1 and 2, and inM at
        /// position A acts as the reference. Positions 3..A−1 take the other node numbers in rising
        /// order; outM is not skipped, so it is eliminated like an inner node. Example: A = 5, inp
        /// = 2, outp = 4, inM = 1 gives P = {_, 2, 4, 3, 5, 1}. An index error, as with A = 1, is
        /// caught and leaves P partly filled.
        /// </summary>
        private static void setPivot()
        {
            try
            {
                P = new int[A + 1];
                int zz = 0;
                P[1] = inp;
                P[2] = outp;
                P[A] = inM;
                for (int j = 3; j < A; j++)
                {
                    do
                    {
                        zz++;
                    } while (zz == inp || zz == outp || zz == inM);
                    P[j] = zz;
                }
            }
            catch { }
        }
        public static void gauss()
        {
            inp = in1;
            inM = in2;
            outp = out1;
            outM = out2;
            // When input and output share a node, that node becomes both inM and outM, and the
            // other two nodes become inp and outp.
            if (in1 == out1) { inM = in1; inp = in2; outp = out2; outM = out1; }
            if (in1 == out2) { inM = in1; inp = in2; outp = out1; outM = out2; }
            if (in2 == out1) { inM = in2; inp = in1; outp = out2; outM = out1; }
            if (in2 == out2) { inM = in2; inp = in1; outp = out1; outM = out2; }
            setPivot();
            if (inM != outM) transKLM();
            // Each pass eliminates one node: it picks from P[3..i] the node with the largest
            // squared diagonal magnitude, swaps it to position i, and folds it into P[1..i−1]; the
            // reference at P[A] is never touched.
            for (int i = A - 1; i >= 3; i--)
            {
                int k = 0;
                int h = 0;
                int g = 3;
                for (int l = 4; l <= i; l++)
                {
                    k = P[g];
                    h = P[l];
                    if (G[k, k] * G[k, k] + B[k, k] * B[k, k] <
                        G[h, h] * G[h, h] + B[h, h] * B[h, h])
                        g = l;
                }
                h = P[g];
                double hpt = G[h, h] * G[h, h] + B[h, h] * B[h, h];
                // If even the best pivot lies below p1, reduction stops early and Start reads
                // partly reduced values.
                if (hpt < p1) { return; }
                hpt = 1 / hpt;
                P[g] = P[i];
                P[i] = h;
                for (int j = 1; j <= i - 1; j++)
                {
                    g = P[j];
                    for (int l = 1; l <= i - 1; l++)
                    {
                        k = P[l];
                        double zg = G[g, h] * G[h, k] - B[g, h] * B[h, k];
                        double zb = G[g, h] * B[h, k] + B[g, h] * G[h, k];
                        // This is Y[g,k] −= Y[g,h]·Y[h,k]/Y[h,h] in complex form: zg + j·zb is the
                        // product, and multiplying by the conjugate of Y[h,h] and by hpt =
                        // 1/|Y[h,h]|² carries out the division.
                        G[g, k] -= (zg * G[h, h] + zb * B[h, h]) * hpt;
                        B[g, k] -= (zb * G[h, h] - zg * B[h, h]) * hpt;
                    }
                }
            } // end for
        } //end gauss
		#endregion

		#region Variablen der KLM-Methode
        private static int A = 0;
        private static double[,] G;
        private static double[,] B;
        private static double F = 0;
        private static CCircuit circ;
        /// <summary>
        /// These hold the current element's Y parameters, written just before each stamp;
        /// two-terminal devices set only g11 or b11, so each value is read right after it is set.
        /// </summary>
        private static double g11, g12, g21, g22, b11, b12, b21, b22;
        private static int[] P;
        private static double[,] yp = new double[2, 5];
        private static double p1 = 0.000000000001;
        /// <summary>
        /// in1, in2, out1 and out2 are the port nodes found by fillKLM; inp, inM, outp and outM are
        /// the same nodes rearranged by gauss.
        /// </summary>
        private static int in1, in2, out1, out2, inp, inM, outp, outM;
		#endregion

	} // end CKLM
}
