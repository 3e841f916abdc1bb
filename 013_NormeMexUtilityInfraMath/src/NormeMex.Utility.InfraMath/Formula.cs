/*
 * Small numeric helpers for thermal and curve-fitting code. LogarithmTemperatureDifference blends
 * a log-mean and an arithmetic mean of two temperature differences. Determinant reduces a square
 * matrix to triangular form and multiplies its diagonal; the curve-fitting classes use it for
 * Cramer's rule.
 */
using System;

namespace NormeMex.Utility.InfraMath
{
    /// <summary>
    /// 熱流体計算用の算数関数
    /// </summary>
    public static class Formula
    {
        /// <summary>
        /// 温度差の変化率が1.05以内であれば算術平均にし、
        /// そうでなければLMTD（対数平均温度差）を計算する。
        /// </summary>
        /// <param name="InletFluidTemperature">流体入口温度</param>
        /// <param name="OutletFluidTemperature">流体出口温度</param>
        /// <param name="InletAmbientTemperature">雰囲気温度</param>
        /// <param name="OutletAmbientTemperature">雰囲気温度</param>
        /// <returns></returns>
        public static double LogarithmTemperatureDifference(double InletFluidTemperature, double OutletFluidTemperature, double InletAmbientTemperature, double OutletAmbientTemperature)
        {
            double fluidInlet = InletFluidTemperature - InletAmbientTemperature;
            double fluidOutlet = OutletFluidTemperature - OutletAmbientTemperature;

            double lmtd;

            // 0以下だったら
            if (fluidInlet * fluidOutlet <= 0)
            {
                lmtd = 0.0;
            }
            // 温度差の変化率が1.05以内であれば算術平均にする。
            else if (fluidInlet / fluidOutlet <= 1.05 && fluidInlet / fluidOutlet >= 0.95)
            {
                lmtd = (fluidInlet + fluidOutlet) / 2.0;
            }
            else
            {
                lmtd = (fluidInlet - fluidOutlet) / Math.Log(fluidInlet / fluidOutlet);
            }

            return lmtd;
        }

        /// <summary>
        /// Works in place, leaving the caller's array in triangular form; the fitting code builds a
        /// fresh array for each call. n is the side length, found from the cell count of the square
        /// array.
        /// </summary>
        internal static double Determinant(double[,] a)
        {

            int n = int.Parse(Math.Sqrt(a.Length).ToString());
            double w;
            for (int k = 0; k < n - 1; k++)
            {
                for (int i = k + 1; i < n; i++)
                {
                    if (a[k, k] == 0)
                    {
                        // On a zero pivot, C stops at the first nonzero entry below it in column
                        // k. If there is none, the column is zero below the diagonal and so is the
                        // determinant.
                        double C = 0;
                        int j = k + 1;
                        while (j < n)
                        {
                            C += a[j, k];
                            if (a[j, k] != 0) break;
                            j++;
                        }
                        if (C == 0) return 0;
                        // Swapping rows k and j flips the determinant's sign, so one row is
                        // negated during the swap to keep the value unchanged.
                        int l = k;
                        while (l < n)
                        {
                            double temp = a[j, l];
                            a[j, l] = a[k, l];
                            a[k, l] = -temp;
                            l++;
                        }
                    }
                    w = a[i, k] / a[k, k];
                    for (int j = k; j < n; j++)
                    {
                        a[i, j] = a[i, j] - w * a[k, j];
                    }
                }
            }
            w = 1;
            for (int k = 0; k < n; k++)
            {
                w = w * a[k, k];
            }

            return w;
        }

        internal static double Mollifier(double t, double t0, double t1)
        {
            return t;
        }
    }
}
