/*
 * Wraps a three-column table of (x, y, value) rows as a surface. The constructor records the x and
 * y ranges, and CheckCurveFunction then classifies the table as a single value, a curve in x only,
 * a curve in y only, or a true two-variable grid. Only the one-variable cases build an
 * Interpolation1D up front and copy its error code. The constant case reads the first row
 * directly, and the grid case rebuilds its curves inside every GetValue call using the tCurv
 * chosen here.
 */
using System;
using System.Linq;

namespace NormeMex.Utility.InfraMath
{
    /// <summary>
    /// 2次元テーブルデータを扱うクラス
    /// </summary>
    public class TabularData2D : TabularData
    {
        /// <summary>
        /// データの点数
        /// </summary>
        private int nData;
        /// <summary>
        /// テーブルが持つ内部曲線タイプ
        /// </summary>
        private Interpolation1DType tCurv;

        internal double Xmin;
        internal double Xmax;
        internal double Ymin;
        internal double Ymax;
        private double[,] vData;
        private FunctionType2D tFunc;

        /// <summary>
        /// 補間を行うクラス
        /// </summary>
        private Interpolation1D Interpolation;

        public TabularData2D(Interpolation1DType c_tCurv, double[,] c_vData)
        {
            if (c_tCurv == Interpolation1DType.Auto)
            {
                tCurv = GetTCurv(c_vData);
            }
            else
            {
                tCurv = c_tCurv;
            }
            vData = c_vData;
            // An [n,3] array has 3·n cells, so dividing by 3 gives the row count.
            nData = vData.Length / 3;

            //X,Yの上下限値の初期値
            Xmin = Ymin = Constant.Huge;
            Xmax = Ymax = -Constant.Huge;

            //線形纏め
            for (int i = 0; i < nData; i++)
            {
                Xmin = Math.Min(Xmin, vData[i, 0]);
                Xmax = Math.Max(Xmax, vData[i, 0]);
                Ymin = Math.Min(Ymin, vData[i, 1]);
                Ymax = Math.Max(Ymax, vData[i, 1]);
            }
            //曲線の性質を調査
            CheckCurveFunction();

            // Constant and DoubleXy tables build no shared interpolator, so Interpolation stays
            // null for them and GetValue reaches it only in the SingleX and SingleY cases.
            if (tFunc == FunctionType2D.SingleX || tFunc == FunctionType2D.SingleY)
            {
                Interpolation = new Interpolation1D(tCurv, vData, tFunc);
                ErrorCode = Interpolation.Coef?.ErrorCode;
            }
        }

        /// <summary>
        /// Applies the same row-count rule as the 1D table, counted over three-column rows: up to 2
        /// rows gives Linear, 3 gives Quadratic, and 4 or more gives CubicSpline.
        /// </summary>
        internal Interpolation1DType GetTCurv(double[,] c_vData)
        {
            var nData = c_vData.Length / 3;
            Interpolation1DType tCurv;
            if (nData <= 2)
            {
                tCurv = Interpolation1DType.Linear;
            }
            else if (nData == 3)
            {
                tCurv = Interpolation1DType.Quadratic;
            }
            else
            {
                tCurv = Interpolation1DType.CubicSpline;
            }
            return tCurv;
        }

        /// <summary>
        /// 曲線の性質（定数、1次元曲線、2次元曲線）をチェックする
        /// </summary>
        private void CheckCurveFunction()
        {
            // Each flag starts true and is cleared when any later row differs from row 0 in that
            // column. With 0 or 1 rows no flag is cleared, so the table counts as Constant.
            var isConstant = true;
            var isSingleY = true;
            var isSingleX = true;
            for (int i = 1; i < nData; i++)
            {
                if (vData[0, 0] != vData[i, 0])
                {
                    isSingleY = false;
                }
                if (vData[0, 1] != vData[i, 1])
                {
                    isSingleX = false;
                }
                if (vData[0, 2] != vData[i, 2])
                {
                    isConstant = false;
                }
            }
            // Order matters here. An all-equal value column wins even when x and y vary, and when
            // every x is equal the table becomes SingleY before the SingleX test is considered.
            if (isConstant)
            {
                tFunc = FunctionType2D.Constant;
            }
            else if (isSingleY)
            {
                tFunc = FunctionType2D.SingleY;
            }
            else if (isSingleX)
            {
                tFunc = FunctionType2D.SingleX;
            }
            else
            {
                tFunc = FunctionType2D.DoubleXy;
            }
        }

        /// <summary>
        /// 指定したX値から曲線上の値を推定する。
        /// </summary>
        /// <param name="x">独立変数1</param>
        /// <returns>異常プロファイルの値</returns>
        public double GetValue(double x, double y)
        {
            double l_val = 0;

            //各プロファイルタイプの作成
            switch (tFunc)
            {
                case FunctionType2D.Constant:
                    l_val = vData[0, 2];
                    break;
                case FunctionType2D.SingleX:
                    l_val = Interpolation.GetValue(x);
                    break;
                case FunctionType2D.SingleY:
                    l_val = Interpolation.GetValue(y);
                    break;
                case FunctionType2D.DoubleXy:
                    //X毎にY方向の曲線でyの値を求め、その値をX方向の曲線で補間する
                    var vX = Enumerable.Range(0, nData).Select(i => vData[i, 0]).Distinct().ToArray();
                    var vXf = new double[vX.Length, 2];
                    for (int j = 0; j < vX.Length; j++)
                    {
                        // Rows are matched by exact equality of x, so all rows sharing one x form
                        // a single y→value curve.
                        var rows = Enumerable.Range(0, nData).Where(i => vData[i, 0] == vX[j]).ToArray();
                        var vYf = new double[rows.Length, 2];
                        for (int k = 0; k < rows.Length; k++)
                        {
                            vYf[k, 0] = vData[rows[k], 1];
                            vYf[k, 1] = vData[rows[k], 2];
                        }
                        vXf[j, 0] = vX[j];
                        // Each per-x curve uses the tCurv chosen for the whole table, and
                        // Coefficient1D falls back to a simpler fit for short groups. For example,
                        // rows (0,0,0), (0,1,1), (1,0,1), (1,1,2) give Auto → CubicSpline, but
                        // each 2-point group becomes polygonal. GetValue(0.5, 0.5) therefore finds
                        // 0.5 at x=0 and 1.5 at x=1.
                        vXf[j, 1] = new Interpolation1D(tCurv, vYf).GetValue(y);
                    }
                    // Continuing the example, the points (0, 0.5) and (1, 1.5) form another
                    // polygonal curve, giving 1.0 at x=0.5. Fitting errors from these temporary
                    // curves are not recorded in ErrorCode.
                    l_val = new Interpolation1D(tCurv, vXf).GetValue(x);
                    break;
            }

            return l_val;
        }
    }
}
