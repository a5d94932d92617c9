/*
 * Builds a complex nodal admittance matrix (real parts in G, imaginary parts in B) and reduces it
 * to the two-port between a source and a load. Start must run redimKLM, fillKLM and gauss in that
 * order. fillKLM stamps each cable or reactance and records the port nodes from the RG and RA
 * devices. gauss reads those nodes, orders the pivots and eliminates every other node. All state
 * lives in static fields, so two calculations must not overlap.
 */
using System;

namespace MultResFinder
{
    public static class CKLM
    {
        private static int A = 0;
        /// <summary>
        /// Angular frequency divided by 1000; calcKabel multiplies by 1000 again, so f = 7 gives F
        /// ≈ 0.04398 and 1000·F = 2π·7 ≈ 43.98.
        /// </summary>
        private static double F = 0;

        private static double[,] G;
        private static double[,] B;

        private static CCircuit circ;

        /// <summary>
        /// Two-port entries of the current device, set by calcKabel or the X case and read by the
        /// next add* calls, so each stamp must directly follow its own calculation.
        /// </summary>
        private static double g11, g12, g21, g22; // Real part admittance
        private static double b11, b12, b21, b22; // Imag. part admittance
        private static int[] P;

        private static int in1, in2, out1, out2, inp, inM, outp, outM;

        /// <summary>
        /// Reused by every Start call: the same array comes back each time and the next call
        /// overwrites its contents.
        /// </summary>
        private static double[,] yp = new double[2, 4];
        private static double p1 = 1E-12;

        /// <summary>
        /// Row 0 is read from the inp row and row 1 from the outp row, each holding G and B of the
        /// self and transfer entries side by side.
        /// </summary>
        public static double[,] Start(double f, CCircuit c, int a)
        {
            circ = c;
            A = a;
            F = f * 2 * Math.PI / 1000;

            redimKLM();
            fillKLM();
            gauss();

            yp[0, 0] = G[inp, inp];
            yp[0, 1] = B[inp, inp];
            yp[0, 2] = G[inp, outp];
            yp[0, 3] = B[inp, outp];

            yp[1, 0] = G[outp, inp];
            yp[1, 1] = B[outp, inp];
            yp[1, 2] = G[outp, outp];
            yp[1, 3] = B[outp, outp];

            return yp;
        }

        private static void redimKLM()
        {
            G = new double[A + 1, A + 1];
            B = new double[A + 1, A + 1];
        }

        private static void clearKLM()
        {
            for (int i = 0; i <= A; i++)
            {
                for (int k = 0; k <= A; k++)
                {
                    G[i, k] = 0.0;
                    B[i, k] = 0.0;
                }
            }
        }

        private static void addG2(int j, int k) // Node-Num. 1 to 1
        {
            G[j, j] += g11;
            G[j, k] -= g11;
            G[k, j] -= g11;
            G[k, k] += g11;
        }

        private static void addB2(int j, int k) // Node-Num. 1 to 1
        {
            B[j, j] += b11;
            B[j, k] -= b11;
            B[k, j] -= b11;
            B[k, k] += b11;
        }

        /// <summary>
        /// Stamps a two-port whose ports share node l: k takes the port-1 terms, j the port-2
        /// terms, and l's row and column the negated sums, so every row and column sums to zero.
        /// </summary>
        private static void addG3(int j, int k, int l) // Node-Num. 2 to 1, for example coax
        {
            G[j, j] += g22;
            G[j, k] += g21;
            G[j, l] -= g21 + g22;

            G[k, j] += g12;
            G[k, k] += g11;
            G[k, l] -= g11 + g12;

            G[l, j] -= g12 + g22;
            G[l, k] -= g11 + g21;
            G[l, l] += g11 + g12 + g21 + g22;
        }

        private static void addB3(int j, int k, int l) // Node-Num. 2 to 1, for example coax
        {
            B[j, j] += b22;
            B[j, k] += b21;
            B[j, l] -= b21 + b22;

            B[k, j] += b12;
            B[k, k] += b11;
            B[k, l] -= b11 + b12;

            B[l, j] -= b12 + b22;
            B[l, k] -= b11 + b21;
            B[l, l] += b11 + b12 + b21 + b22;
        }

        /// <summary>
        /// Stamps a two-port with floating ports, port 1 between j and l and port 2 between k and
        /// m; for the feeder in CSchema these are nodes 3–7 and 4–6.
        /// </summary>
        private static void addG4(int j, int k, int l, int m) // Node-Num. 2 to 2, for example a line of length l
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
        }

        private static void addB4(int j, int k, int l, int m) // wie AddG4, but complex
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

        /// <summary>
        /// a2+j·b2 equals 2·sinh(a1+j·b1) and a3+j·b3 equals 2·cosh(a1+j·b1), where b1 =
        /// 2π·f·l/(300·k). So g11+j·b11 is 1000·coth(a1+j·b1)/z and g12+j·b12 is
        /// −1000/(z·sinh(a1+j·b1)), and the result is symmetric in its ports.
        /// </summary>
        private static void calcKabel(double z, double l, double k, double a) // calc G and B for "Kabel"
        {
            // Zero length becomes a conductance of 1E7 joining port 1 to port 2 directly, instead
            // of dividing by sinh(0) = 0.
            if (l == 0.0)
            {
                g11 = 1E7;
                g12 = -g11;
                g21 = -g11;
                g22 = g11;
                b11 = 0.0;
                b12 = 0.0;
                b21 = 0.0;
                b22 = 0.0;
            }
            else
            {
                double y;
                double a1 = l * a * 0.115;
                double b1 = 1000 * F * l / 300 / k;
                double w1 = Math.Exp(a1);
                double c1 = Math.Cos(b1);
                double f1 = Math.Sin(b1);

                double a2 = w1 * c1 - c1 / w1;
                double b2 = w1 * f1 + f1 / w1;
                double a3 = w1 * c1 + c1 / w1;
                double b3 = w1 * f1 - f1 / w1;

                y = (1000.0 / (a2 * a2 + b2 * b2)) / z;

                g11 = y * (a2 * a3 + b2 * b3);
                b11 = y * (a2 * b3 - a3 * b2);
                g12 = -2 * y * a2;
                b12 = 2 * y * b2;
                g21 = g12;
                b21 = b12;
                g22 = g11;
                b22 = b11;
            }
        }

        /// <summary>
        /// Rebuilds G and B from zero. RG and RA only record their nodes, and their values are not
        /// stamped. Cable parameters are read by position in the order CSchema adds them: Zw, lf,
        /// VF, dbm.
        /// </summary>
        public static void fillKLM()
        {
            clearKLM();
            double z, l, a, k;

            foreach (CDevice dev in circ.Devices)
            {
                switch (dev.Typ)
                {
                    case "KK":
                        z = dev.Parameters[0].PValue;
                        l = dev.Parameters[1].PValue;
                        k = dev.Parameters[2].PValue;
                        a = dev.Parameters[3].PValue;
                        calcKabel(z, l, k, a);
                        addG3(dev.J, dev.K, dev.L);
                        addB3(dev.J, dev.K, dev.L);
                        break;

                    case "BK":
                        z = dev.Parameters[0].PValue;
                        l = dev.Parameters[1].PValue;
                        k = dev.Parameters[2].PValue;
                        a = dev.Parameters[3].PValue;
                        calcKabel(z, l, k, a);
                        addG4(dev.J, dev.K, dev.L, dev.M);
                        addB4(dev.J, dev.K, dev.L, dev.M);
                        break;

                    case "X":
                        double x = dev.Parameters[0].PValue;
                        // A zero reactance would divide by zero, so it becomes 1E-8, giving b11 =
                        // −1E11, a near short; x = 50 gives b11 = −20.
                        if (x == 0.0) x = 1E-8;
                        b11 = -1.0 / x * 1000;
                        addB2(dev.J, dev.K);
                        break;

                    case "RG":
                        in1 = dev.J;
                        in2 = dev.K;
                        break;

                    case "RA":
                        out1 = dev.J;
                        out2 = dev.K;
                        break;
                }
            }
        }

        /// <summary>
        /// Adds row outp into row outM, then column outp into column outM; the second loop sees the
        /// already updated rows.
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
        /// With RG on 1–7 and RA on 5–6 (A = 7, inp = 1, outp = 5, inM = 7), P becomes
        /// 1,5,2,3,4,6,7 from index 1. Slots 3..A−1 take the remaining nodes in ascending order.
        /// </summary>
        private static void setPivot()
        {
            try
            {
                P = new int[A + 1];
                int j = 0;
                P[1] = inp;
                P[2] = outp;
                P[A] = inM;

                for (int i = 3; i < A; i++)
                {
                    do
                    {
                        j++;
                    } while (j == inp | j == outp | j == inM);
                    P[i] = j;
                }
            }
            catch { }
        }

        /// <summary>
        /// By default inM and outM are the second nodes of RG and RA. If an input node equals an
        /// output node, that shared node becomes inM, and a later matching test overrides an
        /// earlier one.
        /// </summary>
        public static void gauss() // calc G and B
        {
            inp = in1;
            inM = in2;
            outp = out1;
            outM = out2;

            if (in1 == out1)
            {
                inM = in1;
                inp = in2;
                outp = out2;
                outM = out1;
            }
            if (in1 == out2)
            {
                inM = in1;
                inp = in2;
                outp = out1;
                outM = out2;
            }
            if (in2 == out1)
            {
                inM = in2;
                inp = in1;
                outp = out2;
                outM = out1;
            }
            if (in2 == out2)
            {
                inM = in2;
                inp = in1;
                outp = out1;
                outM = out2;
            }
            setPivot();
            if (inM != outM) transKLM();

            int jmax, j, k, fk;
            double n;
            double p;

            // Each pass moves the remaining node with the largest |Y_jj|² into position i, then
            // applies Y[k,fk] −= Y[k,j]·Y[j,fk]/Y[j,j] over positions 1..i−1. P[A] (inM) is never
            // read or updated, so it acts as the reference, and positions 1 and 2 end as the
            // two-port.
            for (int i = A - 1; i >= 3; i--)
            {
                jmax = 0;
                j = 0;
                k = 3;
                for (int j1 = 4; j1 <= i; j1++)
                {
                    jmax = P[k];
                    j = P[j1];
                    if ((G[jmax, jmax] * G[jmax, jmax] + B[jmax, jmax] * B[jmax, jmax]) <
                        (G[j, j] * G[j, j] + B[j, j] * B[j, j]))
                        k = j1;
                }
                j = P[k];
                P[k] = P[i];
                P[i] = j;

                p = G[j, j] * G[j, j] + B[j, j] * B[j, j];
                // A pivot whose squared magnitude is below p1 ends the reduction, skipping all
                // remaining passes.
                if (p < p1) return; // yp is zero for this f

                p = 1.0 / p;

                for (int i1 = 1; i1 <= i - 1; i1++)
                {
                    k = P[i1];
                    for (int k1 = 1; k1 <= i - 1; k1++)
                    {
                        fk = P[k1];
                        // n + j·m1 is Y[k,j]·Y[j,fk]; multiplying by conj(Y[j,j]) and by p =
                        // 1/|Y[j,j]|² divides by Y[j,j].
                        n = G[k, j] * G[j, fk] - B[k, j] * B[j, fk];
                        double m1 = G[k, j] * B[j, fk] + B[k, j] * G[j, fk];
                        G[k, fk] = G[k, fk] - (n * G[j, j] + m1 * B[j, j]) * p;
                        B[k, fk] = B[k, fk] - (m1 * G[j, j] - n * B[j, j]) * p;
                    }
                }
            }
        }
    }
}
