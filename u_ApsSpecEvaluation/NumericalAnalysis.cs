using System;
using System.Runtime.InteropServices;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.Optimization;

namespace u_ApsSpecEvaluation
{
    /// <summary>
    /// 数値解析クラス: the Gauss fit of the graph window, on matrices in unmanaged memory.
    /// </summary>
    public static unsafe class NumericalAnalysis
    {
        /// <summary>
        /// nRow x nCol の行列を確保する (released with free_dmatrix)
        /// </summary>
        public static double** dmatrix(int nRow, int nCol)
        {
            double** ppMatrix = (double**)Marshal.AllocHGlobal(nRow * sizeof(double*));
            for (int i = 0; i < nRow; i++)
            {
                ppMatrix[i] = (double*)Marshal.AllocHGlobal(nCol * sizeof(double));
            }
            return ppMatrix;
        }

        /// <summary>
        /// dmatrix で確保した行列を解放する
        /// </summary>
        public static void free_dmatrix(double** ppMatrix, int nRow, int nCol)
        {
            for (int i = 0; i < nRow; i++)
            {
                Marshal.FreeHGlobal((IntPtr)ppMatrix[i]);
            }
            Marshal.FreeHGlobal((IntPtr)ppMatrix);
        }

        /// <summary>
        /// ガウス非線形回帰: fits y = a0 + a1 x + a2 exp(-(x-a3)^2/a4^2) to the n points
        /// (data[0][i], data[1][i]) by Levenberg-Marquardt and writes a0..a4 into aParam.
        /// </summary>
        /// <param name="pFWHM">半値全幅 2|a4|sqrt(ln 2)</param>
        /// <param name="pPeak">ピーク値: the fitted curve at the centre, a0 + a1 a3 + a2</param>
        /// <param name="pCenter">ピーク中心 a3</param>
        /// <returns>0: success; -1: fewer than 5 points, all values equal, no convergence, or the
        /// fitted centre outside the data</returns>
        public static int Gauss_NL_Regression(double** data, int n, double* aParam, double* pFWHM, double* pPeak, double* pCenter)
        {
            if (n < 5) { return -1; }
            double[] x = new double[n];
            double[] y = new double[n];
            for (int i = 0; i < n; i++)
            {
                x[i] = data[0][i];
                y[i] = data[1][i];
            }

            // start: a flat baseline at the lowest point, the Gaussian at the highest point, its
            // width from the count of points above half its height
            int nLow = 0, nTop = 0, nHalf = 0;
            for (int i = 1; i < n; i++)
            {
                if (y[i] < y[nLow]) { nLow = i; }
                if (y[i] > y[nTop]) { nTop = i; }
            }
            double a0 = y[nLow], a2 = y[nTop] - y[nLow];
            if (!(a2 > 0)) { return -1; }
            for (int i = 0; i < n; i++)
            {
                if (y[i] - a0 > a2 / 2) { nHalf++; }
            }
            double a4 = (x[n - 1] - x[0]) / (n - 1) * nHalf / (2 * Math.Sqrt(Math.Log(2)));

            IObjectiveModel objModel = ObjectiveFunction.NonlinearModel(
                (Vector<double> p, double t) => p[0] + p[1] * t + p[2] * Math.Exp(-(t - p[3]) * (t - p[3]) / (p[4] * p[4])),
                Vector<double>.Build.DenseOfArray(x), Vector<double>.Build.DenseOfArray(y));
            NonlinearMinimizationResult objResult = new LevenbergMarquardtMinimizer(maximumIterations: 200)
                .FindMinimum(objModel, new double[] { a0, 0, a2, x[nTop], a4 });
            Vector<double> vecParam = objResult.MinimizingPoint;
            if (objResult.ReasonForExit == ExitCondition.ExceedIterations || objResult.ReasonForExit == ExitCondition.InvalidValues
                || !vecParam.ForAll(v => !double.IsNaN(v) && !double.IsInfinity(v)) || vecParam[4] == 0
                || (vecParam[3] - x[0]) * (vecParam[3] - x[n - 1]) > 0)
            {
                return -1;
            }

            for (int i = 0; i < 5; i++) { aParam[i] = vecParam[i]; }
            *pFWHM = 2 * Math.Abs(vecParam[4]) * Math.Sqrt(Math.Log(2));
            *pPeak = vecParam[0] + vecParam[1] * vecParam[3] + vecParam[2];
            *pCenter = vecParam[3];
            return 0;
        }
    }
}
