/*
 * Wraps a two-column table of (x, value) rows as a 1D curve. The constructor picks the curve type,
 * choosing it from the row count when Auto is passed, and records the x range. It then hands the
 * table to Interpolation1D, whose Coefficient1D computes the fit once, and copies any fitting
 * error into the inherited ErrorCode. GetValue and Coefficient only evaluate that stored fit, and
 * later edits to vData do not change it because Interpolation1D copies the columns.
 */
using System;
using System.Linq;

namespace NormeMex.Utility.InfraMath
{
    /// <summary>
    /// 1次元テーブルデータを扱うクラス
    /// </summary>
    public class TabularData1D : TabularData
    {
        /// <summary>
        /// テーブルが持つ内部曲線タイプ
        /// </summary>
        private Interpolation1DType tCurv;
        /// <summary>
        /// Smallest x in column 0. It stays at Constant.Huge, and Xmax stays at -Constant.Huge,
        /// when the table has no rows.
        /// </summary>
        public double Xmin;
        public double Xmax;
        public double[,] vData;
        /// <summary>
        /// 補間を行うクラス
        /// </summary>
        private Interpolation1D Interpolation;

        public TabularData1D(Interpolation1DType c_tCurv,double[,] c_vData)
        {
            if(c_tCurv == Interpolation1DType.Auto)
            {
                tCurv = GetTCurv(c_vData);
            }
            else
            {
                tCurv = c_tCurv;
            }
            vData = c_vData;

            //データの組数
            var nData = vData.Length / 2;

            //Xの上下限値の初期値
            Xmin = Constant.Huge;
            Xmax = -Constant.Huge;

            //線形纏め
            for (int i = 0; i < nData; i++)
            {
                Xmin = Math.Min(Xmin, vData[i, 0]);
                Xmax = Math.Max(Xmax, vData[i, 0]);
            }

            //補間クラスの呼び出し
            Interpolation = new Interpolation1D(tCurv, vData);
            //エラーのあればハンドルする
            ErrorCode = Interpolation.Coef.ErrorCode;
        }

        /// <summary>
        /// Chooses by row count: up to 2 rows gives Linear, exactly 3 gives Quadratic (a
        /// least-squares quadratic through 3 distinct points passes through all of them), and 4 or
        /// more gives CubicSpline.
        /// </summary>
        internal Interpolation1DType GetTCurv(double[,] c_vData)
        {
            var nData = c_vData.Length / 2;
            Interpolation1DType tCurv;
            if (nData <= 2)
            {
                tCurv = Interpolation1DType.Linear;
            }
            else if(nData == 3)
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
        /// 指定したX値から曲線上の値を推定する。
        /// </summary>
        /// <param name="x">独立変数1</param>
        /// <returns>異常プロファイルの値</returns>
        public double GetValue(double x)
        {
            return Interpolation.GetValue(x);
        }
        /// <summary>
        /// 指定したX値から曲線上の値を推定する。
        /// <paramref name="x"/>がデータ点の上にあるときに、曲線をデータ点で滑らかに連結することができます。
        /// </summary>
        /// <param name="x">独立変数1</param>
        /// <param name="slop">その点での曲線の傾き</param>
        /// <returns>異常プロファイルの値</returns>
        public double GetValue(double x, out double slop)
        {
            // slop is the derivative 3a·x²+2b·x+c of the segment used; beyond either end of the
            // data the value continues along that tangent line.
            return Interpolation.GetValue(x, out slop);
        }
        /// <summary>
        /// 指定されたX値から曲線を推定する係数を求める
        /// </summary>
        /// <param name="x">独立変数</param>
        /// <param name="a">係数a</param>
        /// <param name="b">係数b</param>
        /// <param name="c">係数c</param>
        /// <param name="d">係数d</param>
        public void Coefficient(double x, out double a,out double b,out double c,out double d)
        {
            double slop;
            // Returns a..d of a·x³+b·x²+c·x+d for the segment that holds x, and discards the
            // slope. Outside the data range the first or last segment's coefficients are returned.
            Interpolation.GetValue(x, out slop,out a, out b, out c, out d);
        }
    }
}
