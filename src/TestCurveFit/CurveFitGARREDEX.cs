/*
 * Fits a least-squares polynomial in one routine: it accumulates power sums of x and x-weighted
 * sums of y, solves the normal equations by hand, and derives R² and a correlation coefficient
 * from the same sums.
 */
using System;

using Elrevia.Delphi;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Math;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.ComCtrls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Messages;

namespace CurveFitGARREDEX
{
    public class Unit
    {
        /// <summary>
        /// Needs 2 ≤ Terms ≤ DataPoints, and Coefficients must hold Terms entries; if x has zero
        /// variance nothing is written.
        /// </summary>
        public static void PolynomialCurveFit(double[] X, double[] Y, ref double[] Coefficients,
            ref double CoefOfDet, ref double CorrCoef, int DataPoints, int Terms)
        {
            if (Terms < 2)
            {
                throw new ArithmeticException("PolynomialCurveFit called with fewer than two terms.");
            }
            if (DataPoints < 2)
            {
                throw new ArithmeticException("PolynomialCurveFit called with fewer than two data points.");
            }
            if (Terms > DataPoints)
            {
                throw new ArithmeticException("PolynomialCurveFit called with terms greater than data points.");
            }
            int i, j, ct, k, m;
            double sumx2, sumy2, sumX, tempr, tempsqr, pivot, devy2;
            double[][] A = new double[Terms][];
            for (var A0 = 0; A0 < Terms; ++A0) A[A0] = new double[Terms + 1];
            // Sums[k] becomes the sum of x^k for k from 0 to 2·Terms - 2, and avgs[j] the sum of
            // x^j·y; the loop fills the low and high halves of Sums together.
            double[] Sums = new double[Terms * 2], avgs = new double[Terms];
            sumy2 = 0.0;
            Sums[0] = DataPoints;//'N' is sums[0]
            avgs[0] = 0.0;
            for (i = 1; i <= DataPoints; i++)
            {
                sumy2 = sumy2 + (Y[i - 1] * Y[i - 1]);
                avgs[0] = avgs[0] + Y[i - 1];
                for (j = 1; j <= Terms - 1; j++)
                {
                    sumx2 = Elrevia.Vcl.Math.Unit.IntPower(X[i - 1], j);
                    sumX = Elrevia.Vcl.Math.Unit.IntPower(X[i - 1], j + Terms - 1);
                    Sums[j] = Sums[j] + sumx2;
                    Sums[j + Terms - 1] = Sums[j + Terms - 1] + sumX;
                    avgs[j] = avgs[j] + (sumx2 * Y[i - 1]);
                }
            }
            tempr = avgs[0];
            sumx2 = DataPoints*(DataPoints-1);
            // Sample variance of x; for x 0,1,2 it is (3·5 - 3·3)/6 = 1.
            tempsqr = (DataPoints * Sums[2] - Sums[1] * Sums[1]) / sumx2;
            if (tempsqr != 0.0)
            {
                for (j = 0; j <= Terms - 1; j++)
                {
                    for (k = 0; k <= Terms - 1; k++)
                        A[j][k] = Sums[j + k];
                    A[j][Terms] = avgs[j];
                }
                // Works upward from the last row, scaling each row so its pivot is 1 and clearing
                // that column from the rows above, which leaves a lower-triangular system.
                for (j = Terms - 1; j >= 1; j--)
                {
                    pivot = A[j][j];
                    for (k = 0; k <= Terms; k++)
                        A[j][k] = A[j][k] / pivot;
                    for (k = j - 1; k >= 0; k--)
                    {
                        sumX = A[k][j] / A[j][j];
                        for (m = 0; m <= Terms; m++)
                            A[k][m] = A[k][m] - A[j][m] * sumX;
                    }
                }
                // Forward substitution; for (0,1),(1,3),(2,5) with Terms 2 the rows become [1.2, 0
                // | 1.2] and [0.6, 1 | 2.6], giving coefficients 1 and 2.
                Coefficients[0] = A[0][Terms] / A[0][0];
                for (ct = 1; ct <= Terms - 1; ct++)
                {
                    Coefficients[ct] = A[ct][Terms];
                    for (j = 0; j <= ct - 1; j++)
                        Coefficients[ct] = Coefficients[ct] - (A[ct][j] * Coefficients[j]); 
                }
                sumx2 = (DataPoints);
                CoefOfDet = 0.0;
                for (j = 0; j <= Terms - 1; j++)
                    CoefOfDet = CoefOfDet + (Coefficients[j] * avgs[j]);
                // Regression sum of squares over total sum of squares; the example gives (35 - 27)
                // / 8, so R² = 1. With a zero total it becomes 1 and CorrCoef is left alone.
                CoefOfDet = CoefOfDet - tempr * tempr/sumx2;
                devy2 = sumy2 - tempr * tempr/sumx2;
                if (devy2 == 0)
                    CoefOfDet = 1f;
                else
                {
                    CoefOfDet = CoefOfDet/devy2;
                    if (Terms > 2)
                        CorrCoef = (double)Math.Sqrt(CoefOfDet);
                    else
                    {
                        // For a straight line the signed Pearson r comes from the sums, so a
                        // falling line gives a negative value; above two terms only the
                        // non-negative root of R² is used.
                        CorrCoef = sumx2 * avgs[1] - Sums[1] * tempr;
                        devy2 = sumx2 * sumy2 - tempr * tempr;
                        CorrCoef = CorrCoef / ((double)Math.Sqrt(sumx2 * Sums[2] - Sums[1] * Sums[1]) * (double)Math.Sqrt(devy2));
                    }
                }
            }
        }

        public static void CurveFitGARREDEX() { }
    }
}
