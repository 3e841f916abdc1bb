/*
 * Evaluates a piecewise cubic built from a table. A constructor splits the table into separate x
 * and f arrays, either from two columns or from the x or y column plus the value column of a
 * three-column table, and asks Coefficient1D for vCoef. GetValue finds the segment holding X and
 * evaluates a·X³+b·X²+c·X+d there; outside the data range it extends the curve along the tangent
 * at the nearest end point. The two shorter GetValue overloads discard outputs of the full one.
 */
using System;

namespace NormeMex.Utility.InfraMath
{
    public class Interpolation1D
    {
        /// <summary>
        /// データの点数
        /// </summary>
        private int nData;
        /// <summary>
        /// 補完曲線の係数
        /// </summary>
        private double[,] vCoef;
        /// <summary>
        /// データ配列のアドレス、独立変数の値のアドレス、目的変数の値のアドレス
        /// </summary>
        private double[] x, f;
        internal Coefficient1D Coef;

        /// <summary>
        /// コンストラクタ 補完曲線tCurniのCoefを計算します。
        /// </summary>
        /// <param name="tCurv"> s_tCurniの種類(tCurni_Ln)</param>
        /// <param name="x">vDataの独立変数(P)</param>
        /// <param name="f">vDataの目的変数(A)</param>
        internal Interpolation1D(Interpolation1DType tCurv, double[,] vData)
        {
            // Each row contributes two cells, so Length/2 is the row count. The columns are copied
            // into new arrays, so later edits to vData do not change the curve.
            nData = vData.Length / 2;
            x = new double[nData];
            f = new double[nData];

            for (int i = 0; i < nData; i++)
            {
                x[i] = vData[i, 0];
                f[i] = vData[i, 1];
            }

            Coef = new Coefficient1D(tCurv, x, f);
            vCoef = Coef.vCoef;
        }
        //コンストラクタ(3列の補完)
        internal Interpolation1D(Interpolation1DType tCurv, double[,] vData, FunctionType2D tFunc)
        {
            //配列のアドレス、曲線の種類をセットd

            nData = vData.Length / 3;
            x = new double[nData];
            f = new double[nData];

            //データの組数、引数、目的変数のgetset
            for (int i = 0; i < nData; i++)
            {
                // SingleX takes x from column 0 and SingleY takes it from column 1, with the value
                // always from column 2. Other types are filled with zeros, and below they get no
                // coefficients, leaving vCoef null.
                switch (tFunc)
                {
                    case FunctionType2D.SingleX:
                        x[i] = vData[i, 0];
                        f[i] = vData[i, 2];
                        break;
                case FunctionType2D.SingleY:
                        x[i] = vData[i, 1];
                        f[i] = vData[i, 2];
                        break;
                default:
                         x[i] = 0;
                         f[i] = 0;
                        break;
                }
            }
            if (tFunc == FunctionType2D.SingleX || tFunc == FunctionType2D.SingleY)
            {
                Coef = new Coefficient1D(tCurv, x, f);
                vCoef = Coef.vCoef;
            }
            else
            {
                vCoef = null;
            }
        }
        internal double GetValue(double X)
        {
            double slop;
            return GetValue(X, out slop);
        }
        internal double GetValue(double X, out double slop)
        {
            double a, b, c, d;
            return GetValue(X, out slop, out a, out b, out c, out d);
        }
        internal double GetValue(double X, out double slop, out double a,out double b,out double c,out double d)
        {
            double value = 0;
            a = b = c = d = 0;
            slop = 0;
            // x is taken as ascending, so x[0] is the lower end. Below it the value follows the
            // tangent at x[0] from segment 0; for example, chords 2x and x+1 over x={0,1,2} give
            // slope 2 and a value of −2 at X=−1.
            if (X <= x[0])
            {
                a = vCoef[0, 0];
                b = vCoef[0, 1];
                c = vCoef[0, 2];
                d = vCoef[0, 3];

                // With one point, vCoef holds the constant row for f[0], so that value is returned
                // directly with zero slope.
                if (x.Length <= 1)//データが1件しかない場合
                {
                    slop = 0;
                    value = f[0];
                }
                else
                {
                    slop = 3 * vCoef[0, 0] * Math.Pow(x[0], 2) + 2 * vCoef[0, 1] * x[0] + vCoef[0, 2];
                    var refValue = vCoef[0, 0] * Math.Pow(x[0], 3) + vCoef[0, 1] * Math.Pow(x[0], 2) + vCoef[0, 2] * x[0] + vCoef[0, 3];
                    value = slop * (X - x[0]) + refValue; //データ配列に与えられたXが表す1番目の物理値以下の値に対して関数値を返す．
                }
            }
            else if (X >= x[nData - 1])
            {
                if (x.Length <= 1)//データが1件しかない場合
                {
                    a = vCoef[0, 0];
                    b = vCoef[0, 1];
                    c = vCoef[0, 2];
                    d = vCoef[0, 3];
                    slop = 0;
                    value = f[0];
                }
                else
                {
                    // Above the last point, the last segment (row nData−2) supplies the tangent;
                    // in the same example, X=3 gives slope 1, end value 3 and a result of 4.
                    a = vCoef[nData - 2, 0];
                    b = vCoef[nData - 2, 1];
                    c = vCoef[nData - 2, 2];
                    d = vCoef[nData - 2, 3];
                    slop = 3 * vCoef[nData - 2, 0] * Math.Pow(x[nData - 1], 2) + 2 * vCoef[nData - 2, 1] * x[nData - 1] + vCoef[nData - 2, 2];
                    var refValue = vCoef[nData - 2, 0] * Math.Pow(x[nData - 1], 3) + vCoef[nData - 2, 1] * Math.Pow(x[nData - 1], 2) + vCoef[nData - 2, 2] * x[nData - 1] + vCoef[nData - 2, 3];
                    value = slop * (X - x[nData - 1]) + refValue; //データ配列に与えられたXが表す最後の物理値以上の値に対して関数値を返す．
                }
            }
            else
            {
                // Segments are half-open intervals (x[i], x[i+1]], so X exactly on an interior
                // point uses the segment ending there. The loop does not stop at a match, but with
                // ascending x only one segment can match. If none matches, as for NaN, the value
                // stays 0.
                for (int i = 0; i < nData - 1; i++)
                {
                    if (X > x[i] && X <= x[i + 1])
                    {
                        a = vCoef[i, 0];
                        b = vCoef[i, 1];
                        c = vCoef[i, 2];
                        d = vCoef[i, 3];
                        // For example, X=1.5 falls in (1, 2], whose row is x+1, giving slope 1 and
                        // value 2.5.
                        slop = 3 * vCoef[i, 0] * Math.Pow(X, 2) + 2 * vCoef[i, 1] * X + vCoef[i, 2];
                        value = vCoef[i, 0] * Math.Pow(X, 3) + vCoef[i, 1] * Math.Pow(X, 2) + vCoef[i, 2] * X + vCoef[i, 3];
                    }
                }
            }
            return value;
        }
    }
}
