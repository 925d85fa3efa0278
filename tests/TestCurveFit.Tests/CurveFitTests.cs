/*
 * Runs CurveFit.Unit.PolyFit and CurveFitGARREDEX.Unit.PolynomialCurveFit on the shared X and Y
 * arrays. The tests check the coefficients and fit statistics each method returns, and the
 * ArithmeticException each raises for bad term or point counts. The last argument is the number of
 * terms: 3 asks for a[0] + a[1]x + a[2]x^2.
 */
using System;
using Xunit;

namespace TestCurveFit.Tests
{
	// The two fit methods the form offers (udTestNo 1 and 2), on the "2nd-order Test" data set of
	// TFormMain.calculate_fit: y = pi * (x^2 - 2x + 4) at x = 0..8, rounded to three decimals.
	public class CurveFitTests
	{
		static readonly double[] X = { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
		/// <summary>
		/// The Y values are rounded to three decimals, so the coefficients are compared to only two
		/// or three places: 4π ≈ 12.566 and -2π ≈ -6.283.
		/// </summary>
		static readonly double[] Y = { 12.566, 9.425, 12.566, 21.991, 37.699, 59.69, 87.964, 122.521, 163.362 };

		[Fact]
		public void PolyFitFindsTheQuadratic()
		{
			// The array is larger than any term count used; only a[0] up to a[terms - 1] are
			// checked.
			double[] a = new double[16];
			double corr = 0;
			CurveFit.Unit.PolyFit(X, Y, ref a, ref corr, X.Length, 3);
			Assert.Equal(4 * Math.PI, a[0], 2);
			Assert.Equal(-2 * Math.PI, a[1], 2);
			Assert.Equal(Math.PI, a[2], 3);
			Assert.Equal(1.0, corr, 5);
		}

		[Fact]
		public void PolyFitCorrelationOfAStraightLineThroughTheQuadratic()
		{
			double[] a = new double[16];
			double corr = 0, sse = 0, sst = 0, mean = 0;
			// With two terms the fit is a straight line. The test recomputes r = √(1 − SSE/SST)
			// from the fitted a[0] and a[1], which is the value corr must hold.
			CurveFit.Unit.PolyFit(X, Y, ref a, ref corr, X.Length, 2);
			foreach (double y in Y)
				mean += y / Y.Length;
			for (int i = 0; i < X.Length; i++)
			{
				sse += Math.Pow(Y[i] - a[0] - a[1] * X[i], 2);
				sst += Math.Pow(Y[i] - mean, 2);
			}
			Assert.Equal(Math.Sqrt(1 - sse / sst), corr, 9);
		}

		[Fact]
		public void PolynomialCurveFitFindsTheQuadratic()
		{
			double[] a = new double[16];
			double det = 0, corr = 0;
			CurveFitGARREDEX.Unit.PolynomialCurveFit(X, Y, ref a, ref det, ref corr, X.Length, 3);
			Assert.Equal(4 * Math.PI, a[0], 2);
			Assert.Equal(-2 * Math.PI, a[1], 2);
			Assert.Equal(Math.PI, a[2], 3);
			// For this nearly exact quadratic, det and corr both come out as 1 to six places.
			Assert.Equal(1.0, det, 6);
			Assert.Equal(1.0, corr, 6);
		}

		[Fact]
		public void PolyFitRefusesNoTermsAndTooFewPoints()
		{
			double[] a = new double[16];
			double corr = 0;
			// PolyFit refuses zero terms, and it refuses a single point even when one term is
			// asked for.
			Assert.Throws<ArithmeticException>(() => CurveFit.Unit.PolyFit(X, Y, ref a, ref corr, X.Length, 0));
			Assert.Throws<ArithmeticException>(() => CurveFit.Unit.PolyFit(X, Y, ref a, ref corr, 1, 1));
		}

		[Fact]
		public void PolynomialCurveFitRefusesTooFewTermsOrPoints()
		{
			double[] a = new double[16];
			double det = 0, corr = 0;
			// PolynomialCurveFit needs at least two terms, more than one point, and no more terms
			// than points (4 points with 5 terms fails).
			Assert.Throws<ArithmeticException>(() => CurveFitGARREDEX.Unit.PolynomialCurveFit(X, Y, ref a, ref det, ref corr, X.Length, 1));
			Assert.Throws<ArithmeticException>(() => CurveFitGARREDEX.Unit.PolynomialCurveFit(X, Y, ref a, ref det, ref corr, 1, 2));
			Assert.Throws<ArithmeticException>(() => CurveFitGARREDEX.Unit.PolynomialCurveFit(X, Y, ref a, ref det, ref corr, 4, 5));
		}
	}
}
