/*
 * Tests the Gaussian peak fit in NumericalAnalysis. Each test builds x and y samples and passes
 * them through Fit, which copies them into an unmanaged matrix, runs Gauss_NL_Regression and frees
 * the matrix. One test recovers a known peak and the other expects a non-zero return code.
 */
using System;
using u_ApsSpecEvaluation;
using Xunit;

namespace Spectrometer.Tests
{
    public unsafe class NumericalAnalysisTests
    {
        // Runs the fit as ChildForm.DrawGaussGraph does: a 2 x n dmatrix, a 40-element parameter buffer.
        private static int Fit(double[] x, double[] y, out double fwhm, out double peak, out double centre)
        {
            // Row 0 holds the x samples and row 1 the y samples, one column per point.
            double** data = NumericalAnalysis.dmatrix(2, x.Length);
            // These are plain stack locals, so their addresses can go to the fit without pinning;
            // the results are copied into the out parameters afterwards.
            double f = 0, p = 0, c = 0;
            for (int i = 0; i < x.Length; i++) { data[0][i] = x[i]; data[1][i] = y[i]; }
            fixed (double* aParam = new double[40])
            {
                int ret = NumericalAnalysis.Gauss_NL_Regression(data, x.Length, aParam, &f, &p, &c);
                // The matrix is freed before returning, but only once the fit has returned.
                NumericalAnalysis.free_dmatrix(data, 2, x.Length);
                fwhm = f; peak = p; centre = c;
                return ret;
            }
        }

        [Fact]
        public void RecoversCentreFwhmAndPeakOfGaussianOnSlopedBaseline()
        {
            double[] x = new double[201], y = new double[201];
            for (int i = 0; i < x.Length; i++)
            {
                x[i] = 400 + i;
                y[i] = 100 + 0.5 * x[i] + 3000 * Math.Exp(-Math.Pow(x[i] - 512.3, 2) / (12.0 * 12.0));
            }

            Assert.Equal(0, Fit(x, y, out double fwhm, out double peak, out double centre));
            Assert.Equal(512.3, centre, 3);
            // Half height is reached where (x - c)^2 = 144 ln 2, so the full width is 2 * 12 *
            // sqrt(ln 2), about 19.98.
            Assert.Equal(2 * 12 * Math.Sqrt(Math.Log(2)), fwhm, 3);
            // The peak includes the baseline under the centre: 100 + 256.15 + 3000 = 3356.15.
            Assert.Equal(100 + 0.5 * 512.3 + 3000, peak, 2);
        }

        [Fact]
        public void ReportsFailureOnDataItCannotFit()
        {
            double[] x = { 1, 2, 3, 4, 5, 6, 7, 8 };
            // too few points for five parameters; no peak at all; a straight line (its fit puts the centre outside)
            Assert.NotEqual(0, Fit(new double[] { 1, 2, 3, 4 }, new double[] { 5, 9, 5, 1 }, out _, out _, out _));
            Assert.NotEqual(0, Fit(x, Array.ConvertAll(x, v => 10.0), out _, out _, out _));
            Assert.NotEqual(0, Fit(x, Array.ConvertAll(x, v => 10 + 2 * v), out _, out _, out _));
        }
    }
}
