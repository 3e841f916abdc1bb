/*
 * Computes per-segment coefficients of a·x³+b·x²+c·x+d through paired x and f arrays. The
 * constructor stores the arrays, sizes vCoef with one row per gap between points (one row for a
 * single point), and dispatches on the curve type right away. Linear, Quadratic and Cubic are
 * least-squares fits whose single coefficient set is copied into every row, while Polygonal and
 * CubicSpline give each segment its own row. A singular fit sets ErrorCode and returns before
 * writing, so vCoef stays all zero.
 */
using NormeMex.WarningsAndErrors;
using System;

namespace NormeMex.Utility.InfraMath
{
    internal class Coefficient1D
    {
        /// <summary>
        /// データの点数
        /// </summary>
        private int nData;
        /// <summary>
        /// 補完曲線の種類
        /// </summary>
        private Interpolation1DType tCurv;
        /// <summary>
        /// データ配列のアドレス、独立変数の値のアドレス、目的変数の値のアドレス
        /// </summary>
        private double[] x, f;
        /// <summary>
        /// 推定関数の係数
        /// </summary>
        internal double[,] vCoef;
        /// <summary>
        /// エラーコードを返す
        /// </summary>
        internal string ErrorCode;


        /// <summary>
        /// コンストラクタ 補完曲線tCurniのCoefを計算します。
        /// </summary>
        /// <param name="tCurv"> s_tCurniの種類(tCurni_Ln)</param>
        /// <param name="x">vDataの独立変数(P)</param>
        /// <param name="f">vDataの目的変数(A)</param>
        internal Coefficient1D(Interpolation1DType s_tCurv, double[] s_x, double[] s_f)//
        {
            //配列のアドレス、曲線の種類をセット 
            tCurv = s_tCurv;
            // The arrays are kept by reference rather than copied; Interpolation1D evaluates
            // against the same x and f.
            x = s_x; f = s_f;

            //データの組数、独立変数、目的変数のgetset
            nData = x.Length;
            // A single point has no gaps but still needs one row, so the evaluator has a constant
            // function to read.
            if (nData == 1)
                vCoef = new double[1, 4];
            else
                vCoef = new double[nData - 1, 4];

            //Coefの計算
            GetCoefficient();
        }

        //補完曲線の係数を定義
        private void GetCoefficient()
        {
            // Each fit needs at least as many points as unknowns, so short inputs fall back.
            // Quadratic below 3 points uses Linear, and Cubic uses Linear below 3 and Quadratic at
            // 3. CubicSpline below 4 points uses Polygonal, because the spline solver indexes m[1]
            // and needs N ≥ 4.
            switch (tCurv)
            {
                case Interpolation1DType.Linear:
                    GetCoefficientLinear();
                    break;
                case Interpolation1DType.Quadratic:
                    if (nData < 3)
                        GetCoefficientLinear();
                    else
                        GetCoefficientQuadratic();
                    break;
                case Interpolation1DType.Cubic:
                    if (nData < 3)
                        GetCoefficientLinear();
                    else if (nData < 4)
                        GetCoefficientQuadratic();
                    else
                        GetCoefficientCubic();
                    break;
                case Interpolation1DType.Polygonal:
                    GetCoefficientPolygonal();
                    break;
                case Interpolation1DType.CubicSpline:
                    if (nData < 4)
                        GetCoefficientPolygonal();
                    else
                        GetCoefficientSpline();
                    break;
            }
        }
        /// <summary>
        /// 直線近似法による補完曲線の係数の算定
        /// </summary>
        private void GetCoefficientLinear()
        {

            if (nData == 1)    //データが一組しかない場合は，常に同じ値を返す関数に置き換える．
            {
                vCoef[0, 0] = 0;
                vCoef[0, 1] = 0;
                vCoef[0, 2] = 0;
                vCoef[0, 3] = f[0];
            }
            else
            {
                // wa..wd are the means of x, x², f and x·f; these are the sums of the
                // least-squares normal equations divided by nData.
                double wa = 0;
                double wb = 0;
                double wc = 0;
                double wd = 0;

                for (int i = 0; i < nData; i++)
                {
                    wa += x[i] / nData;
                    wb += Math.Pow(x[i], 2) / nData;
                    wc += f[i] / nData;
                    wd += x[i] * f[i] / nData;
                }
                double[,] WA = { { wa, 1 }, { wb, wa } };
                double[,] WB = { { wc, 1 }, { wd, wa } };
                double[,] WC = { { wa, wc }, { wb, wd } };
                // Cramer's rule gives slope = det(WB)/det(WA) and intercept = det(WC)/det(WA).
                // det(WA) = mean(x)² − mean(x²), the negative variance of x, so it is zero when
                // every x is equal. For example, x={0,1,2} and f={1,3,5} give det WA = −2/3, det
                // WB = −4/3 and det WC = −2/3, so f = 2x + 1.
                double dWA = Formula.Determinant(WA);
                if (dWA == 0)
                {
                    ErrorCode = WarnErrsFixed.ERR0101;
                    return;
                }
                // Only the x and constant terms are filled, so the line sits in columns 2 and 3
                // and the x³ and x² terms stay zero.
                double ca1 = 0;
                double cb = 0;
                double ca2 = Formula.Determinant(WB) / dWA;
                double cc = Formula.Determinant(WC) / dWA;

                // The same line is written into every segment row, so the evaluator returns it
                // whichever segment X falls in.
                for (int i = 0; i < nData - 1; i++)
                {
                    vCoef[i, 0] = ca1;
                    vCoef[i, 1] = cb;
                    vCoef[i, 2] = ca2;
                    vCoef[i, 3] = cc;
                }
            }
        }
        /// <summary>
        /// 2次曲線近似法による補完曲線の係数の算定
        /// </summary>
        private void GetCoefficientQuadratic()
        {

            //WA→Aに対する各行列，DWは行列式

            double wa = 0;
            double wb = 0;
            double wc = 0;
            double wd = 0;
            double we = 0;
            double wf = 0;
            double wg = 0;

            // These are the means of x through x⁴ and of f, x·f and x²·f, which make up the 3×3
            // normal equations for b·x²+c·x+d.
            for (int i = 0; i < nData; i++)
            {
                wa += x[i] / nData;
                wb += Math.Pow(x[i], 2) / nData;
                wc += Math.Pow(x[i], 3) / nData;
                wd += Math.Pow(x[i], 4) / nData;
                we += f[i] / nData;
                wf += x[i] * f[i] / nData;
                wg += Math.Pow(x[i], 2) * f[i] / nData;
            }

            double[,] WA = { { wb, wa, 1 }, { wc, wb, wa }, { wd, wc, wb } };
            double[,] WB = { { we, wa, 1 }, { wf, wb, wa }, { wg, wc, wb } };
            double[,] WC = { { wb, we, 1 }, { wc, wf, wa }, { wd, wg, wb } };
            double[,] WD = { { wb, wa, we }, { wc, wb, wf }, { wd, wc, wg } };
            // Cramer's rule again: WB, WC and WD each replace one column of WA with the right-hand
            // side, giving the x², x and constant coefficients. With exactly 3 distinct x the fit
            // passes through all three points.
            double dWA = Formula.Determinant(WA);
            if (dWA == 0)
            {
                ErrorCode = WarnErrsFixed.ERR0102;
                return;
            }
            double ca1 = 0;
            double cb = Formula.Determinant(WB) / dWA;
            double ca2 = Formula.Determinant(WC) / dWA;
            double cc = Formula.Determinant(WD) / dWA;

            for (int i = 0; i < nData - 1; i++)
            {
                vCoef[i, 0] = ca1;
                vCoef[i, 1] = cb;
                vCoef[i, 2] = ca2;
                vCoef[i, 3] = cc;
            }
        }
        /// <summary>
        /// 3次曲線近似法による補完曲線の係数の算定
        /// </summary>
        private void GetCoefficientCubic()
        {

            //WA→Aに対する各行列，DWは行列式

            double wa = 0;
            double wb = 0;
            double wc = 0;
            double wd = 0;
            double we = 0;
            double wf = 0;
            double wg = 0;
            double wh = 0;
            double wi = 0;
            double wj = 0;

            // The sums of x up to x⁶ and of f·x up to f·x³ build the 4×4 normal equations. WB..WE
            // then give the x³, x², x and constant coefficients in turn.
            for (int i = 0; i < nData; i++)
            {
                wa += x[i] / nData;
                wb += Math.Pow(x[i], 2) / nData;
                wc += Math.Pow(x[i], 3) / nData;
                wd += Math.Pow(x[i], 4) / nData;
                we += Math.Pow(x[i], 5) / nData;
                wf += Math.Pow(x[i], 6) / nData;
                wg += f[i] / nData;
                wh += x[i] * f[i] / nData;
                wi += Math.Pow(x[i], 2) * f[i] / nData;
                wj += Math.Pow(x[i], 3) * f[i] / nData;
            }

            double[,] WA = { { wc, wb, wa, 1 }, { wd, wc, wb, wa }, { we, wd, wc, wb }, { wf, we, wd, wc } };
            double[,] WB = { { wg, wb, wa, 1 }, { wh, wc, wb, wa }, { wi, wd, wc, wb }, { wj, we, wd, wc } };
            double[,] WC = { { wc, wg, wa, 1 }, { wd, wh, wb, wa }, { we, wi, wc, wb }, { wf, wj, wd, wc } };
            double[,] WD = { { wc, wb, wg, 1 }, { wd, wc, wh, wa }, { we, wd, wi, wb }, { wf, we, wj, wc } };
            double[,] WE = { { wc, wb, wa, wg }, { wd, wc, wb, wh }, { we, wd, wc, wi }, { wf, we, wd, wj } };
            // A determinant of exactly zero stops the fit with ERR0103 and leaves vCoef all zero.
            double dWA = Formula.Determinant(WA);
            if (dWA == 0)
            {
                ErrorCode = WarnErrsFixed.ERR0103;
                return;
            }
            double ca1 = Formula.Determinant(WB) / dWA;
            double cb = Formula.Determinant(WC) / dWA;
            double ca2 = Formula.Determinant(WD) / dWA;
            double cc = Formula.Determinant(WE) / dWA;

            for (int i = 0; i < nData - 1; i++)
            {
                vCoef[i, 0] = ca1;
                vCoef[i, 1] = cb;
                vCoef[i, 2] = ca2;
                vCoef[i, 3] = cc;
            }

        }
        /// <summary>
        /// 折れ線近似法による補完曲線の係数の算定
        /// </summary>
        private void GetCoefficientPolygonal()
        {
            if (nData == 1)    //データが一組しかない場合は，常に同じ値を返す関数に置き換える．
            {
                vCoef[0, 0] = 0;
                vCoef[0, 1] = 0;
                vCoef[0, 2] = 0;
                vCoef[0, 3] = f[0];
            }
            else
            {
                // Each segment is the chord between neighbouring points: its slope is
                // (f[i+1]−f[i])/(x[i+1]−x[i]), and its intercept makes the line pass through
                // (x[i], f[i]). For example, points (0,0), (1,2), (2,3) give rows 2x+0 and 1x+1.
                // Consecutive x values must differ, because their difference is the divisor.
                for (int i = 0; i < nData - 1; i++)
                {
                    vCoef[i, 0] = 0;
                    vCoef[i, 1] = 0;
                    vCoef[i, 2] = (f[i + 1] - f[i]) / (x[i + 1] - x[i]);
                    vCoef[i, 3] = f[i] - x[i] * vCoef[i, 2];
                }
            }
        }
        /// <summary>
        /// 3次スプライン関数近似法による補完曲線の係数の算定
        /// </summary>
        private void GetCoefficientSpline()
        {
            // Builds a natural cubic spline. C holds the second derivative at each point and is
            // fixed at zero at both ends, h holds the gap widths and r the chord slopes. The
            // interior C values solve a tridiagonal system by a forward sweep (m and d) followed
            // by back substitution from C[N−2] down to C[1].
            int N;
            double[] h = new double[nData - 1];
            double[] r = new double[nData - 1];
            double[] B = new double[nData - 1];
            double[] C = new double[nData];


            N = nData;
            //hの導出
            for (int i = 0; i < N - 1; i++)
                h[i] = x[i + 1] - x[i];
            //rの導出
            for (int i = 0; i < N - 1; i++)
                r[i] = (f[i + 1] - f[i]) / h[i];

            //Cの一次近似tridiagonal nrutine 
            //変数m，dは補正用配列 tridiagonal nrutineをあてはめて導出
            double[] m = new double[nData - 2];
            double[] d = new double[nData - 1];

            // Because m has nData−2 entries and is indexed from 1, this method needs at least 4
            // points, which GetCoefficient guarantees.
            m[1] = h[1] / (2 * (h[0] + h[1]));
            for (int i = 1; i < N - 3; i++)
                m[i + 1] = h[i + 1] / (2 * (h[i] + h[i + 1]) - h[i] * m[i]);
            d[1] = 3 * (r[1] - r[0]) / (h[0] + h[1]);
            for (int i = 1; i < N - 3; i++)
                d[i + 1] = (6 * (r[i + 1] - r[i]) - h[i] * d[i]) / (2 * (h[i] + h[i + 1]) - h[i] * m[i]);
            d[N - 2] = 3 * (r[N - 2] - r[N - 3]) / (h[N - 3] + h[N - 2]);

            //ここまで一次近似tridiagonal nrutine

            //Cの導出
            C[N - 1] = 0;
            C[N - 2] = (6 * (r[N - 2] - r[N - 3]) - h[N - 3] * d[N - 3]) / (2 * (h[N - 3] + h[N - 2]) - h[N - 3] * m[N - 3]);
            for (int i = N - 2; i > 1; i--)
                C[i - 1] = d[i - 1] - m[i - 1] * C[i];
            C[0] = 0;

            //Bの導出
            for (int i = 0; i < N - 1; i++)
                B[i] = (C[i + 1] - C[i]) / h[i];

            //補完曲線関数を生成するための係数を導出
            for (int i = 0; i < N - 1; i++)
            {
                // These lines expand each segment's cubic into plain powers of x, so the evaluator
                // can use one formula, a·X³+b·X²+c·X+d, for every curve type.
                vCoef[i, 0] = B[i] / 6;
                vCoef[i, 1] = (2 * C[i] + C[i + 1] - 2 * B[i] * x[i] - B[i] * x[i + 1]) / 6;
                vCoef[i, 2] = r[i] + (B[i] * x[i] * x[i + 1] - (x[i] + x[i + 1]) * (2 * C[i] + C[i + 1] - B[i] * x[i])) / 6;
                vCoef[i, 3] = f[i] - r[i] * x[i] + x[i] * x[i + 1] * (2 * C[i] + C[i + 1] - B[i] * x[i]) / 6;
            }
        }
    }
}
