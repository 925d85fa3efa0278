/*
 * Fits a least-squares polynomial to sample points and rates the fit. PolyFit builds a matrix of
 * powers of x, square turns it into normal equations, and GaussJordan solves them through
 * EliminatePivots, which does full-pivot elimination in place. An SvdMatrixData value carries the
 * right-hand side, solution column and pivot table between these steps.
 */
using System;
using Elrevia.Delphi;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
namespace CurveFit
{
    public class Unit
    {
        /// <summary>
        /// Builds a = tran(x)x and g = tran(x)y, summing only the lower triangle and mirroring each
        /// value upward. With x rows [1,0],[1,1],[1,2] and y 1,3,5 this gives a = [[3,3],[3,5]] and
        /// g = [9,13].
        /// </summary>
        internal static void square(double[][] x, double[] y, ref double[][] a, ref double[] g, int nrow, int ncol)
        {
            // Form CCtL=Cd2, where CC is tran(X)X and d2=tran(X)Y
            int k1, k2, i, j;
            for (k1 = 0; k1 <= ncol - 1; k1++)
            {
                for (k2 = 0; k2 <= k1; k2++)
                {
                    a[k1][k2] = 0f;
                    for (i = 0; i <= nrow - 1; i++)
                    {
                        a[k1][k2] = a[k1][k2] + x[i][k2] * x[i][k1];
                        if (k1 != k2)
                            a[k2][k1] = a[k1][k2];
                    }
                }
                g[k1] = 0f;
                for (j = 0; j <= nrow - 1; j++)
                    g[k1] = g[k1] + y[j] * x[j][k1];
            }
        }

        internal static void swap(ref double a, ref double b)
        {
            double c = a;
            a = b;
            b = c;
        }

        /// <summary>
        /// Moves the pivot onto the diagonal by swapping rows irow and icol of b and of the nv
        /// columns of w; each real swap flips the determinant's sign, and equal positions do
        /// nothing.
        /// </summary>
        internal static void InterchangeRows(ref double[][] b, ref SvdMatrixData a, ref PivotPosition d)
        {
            if (d.irow != d.icol)
            {
                d.determ = -d.determ;
                for (int i = 0; i <= a.ncol - 1; i++)
                    swap(ref b[d.irow][i], ref b[d.icol][i]);
                if (a.nv > 0)
                {
                    for (int j = 0; j <= a.nv - 1; j++)
                        swap(ref a.w[d.irow][j], ref a.w[d.icol][j]);
                }
            }
        }

        /// <summary>
        /// Gauss-Jordan elimination with full pivoting, carrying the right-hand side in w column 0.
        /// Afterwards w column 0 is the solution, b is the inverse with permuted columns, and index
        /// records each step's pivot row and column.
        /// </summary>
        internal static void EliminatePivots(ref bool error, ref double[][] b, ref SvdMatrixData a)
        {
            error = false;
            a.nv = 1;
            int j, k, l, i;
            double d, r, s;
            PivotPosition pivot = new PivotPosition();
            for (l = 0; l <= a.ncol - 1; l++)
            {
                a.w[l][0] = a.y[l];
                // Column 2 of index counts pivot use, starting at -1; a column reaches 0 once
                // pivoted and is then skipped.
                a.index[l][2] = -1;
            }
            pivot.determ = 1f;
            for (j = 0; j <= a.ncol - 1; j++)
            {
                d = 0f;
                for (l = 0; l <= a.ncol - 1; l++)
                {
                    // Searches only unpivoted rows and columns for the largest absolute value. A
                    // count above 0 means a column was chosen twice, which happens when every
                    // candidate is zero, because the strict comparison with d leaves pivot
                    // unchanged.
                    if (a.index[l][2] != 0)
                        for (k = 0; k <= a.ncol - 1; k++)
                        {
                            if (a.index[k][2] > 0)
                            {
                                error = true;
                                throw new ArithmeticException("Error in GaussJordan2: matrix is singular");
                            }
                            else if (a.index[k][2] < 0 && Math.Abs(b[l][k]) > d)
                            {
                                pivot.irow = l;
                                pivot.icol = k;
                                d = Math.Abs(b[l][k]);
                            }

                        }

                }

                a.index[pivot.icol][2]++;
                a.index[j][0] = pivot.irow;
                a.index[j][1] = pivot.icol;
                InterchangeRows(ref b, ref a, ref pivot);
                s = b[pivot.icol][pivot.icol];
                pivot.determ = pivot.determ * s;
                // Setting the pivot to 1 before dividing leaves 1/s there, building the inverse in
                // place.
                b[pivot.icol][pivot.icol] = 1f;
                for (i = 0; i <= a.ncol - 1; i++)
                    b[pivot.icol][i] = b[pivot.icol][i] / s;
                if (a.nv > 0)
                {
                    for (i = 0; i <= a.nv - 1; i++)
                        a.w[pivot.icol][i] = a.w[pivot.icol][i] / s;
                }
                for (k = 0; k <= a.ncol - 1; k++)
                {
                    if (k != pivot.icol)
                    {
                        r = b[k][pivot.icol];
                        // Zeroing first leaves -r/s here after the update, the matching inverse
                        // entry.
                        b[k][pivot.icol] = 0f;
                        for (i = 0; i <= a.ncol - 1; i++)
                            b[k][i] = b[k][i] - b[pivot.icol][i] * r;
                        if (a.nv > 0)
                        {
                            for (i = 0; i <= a.nv - 1; i++)
                                a.w[k][i] = a.w[k][i] - a.w[pivot.icol][i] * r;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Solves b·coef = y for ncol unknowns and turns b into its inverse; coef must hold ncol
        /// entries. Sets up a, runs EliminatePivots, then unscrambles the inverse.
        /// </summary>
        internal static void GaussJordan(ref double[][] b, double[] y, ref double[] coef, int ncol, ref bool error)
        {
            SvdMatrixData a = new SvdMatrixData();
            a.ncol = ncol;
            a.y = y;
            // Any w already in a is copied into the new ncol-by-ncol array, clipped to fit; other
            // entries start at zero.
            double[][] aw = a.w;
            a.w = new double[a.ncol][];
            for (int aw0 = 0; aw0 < a.ncol; ++aw0) a.w[aw0] = new double[a.ncol];
            if (aw != null)
            {
                int tlen = aw.Length;
                if (tlen > a.ncol)
                    tlen = a.ncol;
                for (int aw0 = 0; aw0 < tlen; ++aw0)
                {
                    double[] aw1 = aw[aw0];
                    if (aw1 != null)
                    {
                        int tlen1 = aw1.Length;
                        if (tlen1 > a.ncol)
                            tlen1 = a.ncol;
                        Array.Copy(aw1, a.w[aw0], tlen1);
                    }
                }
            }
            int[][] av = a.index;
            a.index = new int[a.ncol][];
            for (int aw0 = 0; aw0 < a.ncol; ++aw0) a.index[aw0] = new int[3];
            if (av != null)
            {
                int tlen = av.Length;
                if (tlen > a.ncol)
                    tlen = a.ncol;
                for (int aw0 = 0; aw0 < tlen; ++aw0)
                {
                    int[] aw1 = av[aw0];
                    if (aw1 != null)
                    {
                        int tlen1 = aw1.Length;
                        if (tlen1 > 3)
                            tlen1 = 3;
                        for (int aw2 = 0; aw2 < tlen1; ++aw2)
                            a.index[aw0][aw2] = aw1[aw2];
                    }
                }
            }
            try
            {
                int j, k, l, i;
                EliminatePivots(ref error, ref b, ref a);
                // Row swaps permuted the inverse's columns; undoing them as column swaps in
                // reverse step order restores it.
                for (j = 0; j <= a.ncol - 1; j++)
                {
                    k = (a.ncol - 1) - j;
                    if (a.index[k][0] != a.index[k][1])
                    {
                        l = a.index[k][0];
                        i = a.index[k][1];
                        for (int aw0 = 0; aw0 <= a.ncol - 1; aw0++)
                            swap(ref b[aw0][l], ref b[aw0][i]);
                    }

                }
                // Each column must have been pivoted exactly once, leaving its count at 0.
                for (j = 0; j <= a.ncol - 1; j++)
                    if (a.index[j][2] != 0)
                    {
                        error = true;
                        throw new ArithmeticException("Error in GaussJordan: matrix is singular");
                    }
                for (int aw0 = 0; aw0 <= a.ncol - 1; aw0++)
                    coef[aw0] = a.w[aw0][0];
            }
            finally
            {
                a.w = null;
                a.index = null;
            }
        }

        /// <summary>
        /// Fits nterms coefficients, lowest power first, into coefs, which must already hold nterms
        /// entries, and writes a fit measure to correl_coef.
        /// </summary>
        public static void PolyFit(double[] x, double[] y, ref double[] coefs, ref double correl_coef, int npoints, int nterms)
        {
            if (nterms < 1)
            {
                throw new ArithmeticException("PolyFit called with less than one term");
            }

            if (npoints < 2)
            {
                throw new ArithmeticException("PolyFit called with less than two points");
            }

            int i, j;
            double x2, r;
            double sumy, yt, yt2;
            double[][] t, s;
            double[] d;
            double fy, fx;
            bool error = false;
            d = new double[nterms];
            t = new double[nterms][];
            for (int ti = 0; ti < t.Length; ++ti)
                t[ti] = new double[nterms];
            s = new double[npoints][];
            for (int ti = 0; ti < s.Length; ++ti)
                s[ti] = new double[nterms];
            // Row j of s is 1, x, x², … up to x to the power nterms - 1.
            for (j = 0; j <= npoints - 1; j++)
            {
                x2 = x[j];
                s[j][0] = 1f;
                for (i = 1; i <= nterms - 1; i++)
                    s[j][i] = s[j][i - 1] * x2;
            }
            square(s, y, ref t,
                ref d, npoints, nterms);
            GaussJordan(ref t, d, ref coefs,
                nterms, ref error);
            fy = 0f;
            sumy = 0f;
            r = 0f;
            for (j = 0; j <= npoints - 1; j++)
            {
                fx = y[j];
                yt = 0f;
                for (i = 0; i <= nterms - 1; i++)
                    yt = yt + coefs[i] * s[j][i];
                yt2 = yt - fx;
                fy = fy + yt2 * yt2;
                sumy = sumy + fx;
                r = r + fx * fx;
            }
            // Total sum of squares about the mean; if it is 0, as when all y are equal, the ratio
            // step is skipped and the result is 1.
            correl_coef = r - sumy * sumy / npoints;
            if (correl_coef != 0f)
                correl_coef = fy / correl_coef;
            
            // Gives the square root of 1 - residual/total, i.e. of R², or 0 when residual is not
            // smaller than total. For (0,1),(1,3),(2,5) with nterms 2: coefs 1 and 2, residual 0,
            // sumy 9, r 35, total 8, result 1.
            if (correl_coef >= 1f)
                correl_coef = 0f;
            else
                correl_coef = (double)Math.Sqrt(1.0-correl_coef);
        }

        public static void CurveFit() { }
    }
}
