namespace NormeMex.Utility.InfraMath
{
    /// <summary>
    /// アプリで使用する上限値や初期値等の定数クラスを扱う.
    /// </summary>
    public struct Constant
    {
        /// <summary>
        /// コンポーネントの数
        /// </summary>
        public const int NS = 1;
        /// <summary>
        /// 重力⇒m/s/s
        /// </summary>
        public const double g = 9.80665;
        /// <summary>
        /// 純水の密度⇒kg/m3
        /// </summary>
        public const double Rho = 999.016;
        /// <summary>
        /// ステファン・ボルツマン定数
        /// </summary>
        public const double Csb = 5.67E-08;
        /// <summary>
        /// 非常に大きな値
        /// </summary>
        public const double Huge = 1e+80;
        /// <summary>
        /// 非常に小さな値
        /// </summary>
        public const double Small = 1e-10;
        /// <summary>
        /// 圧力の差の最小値
        /// </summary>
        public const double dPmin = 100;
        /// <summary>
        /// 温度の差の最小値
        /// </summary>
        public const double dTmin = 0.1;
        /// <summary>
        /// 流体の分率
        /// </summary>
        public const double Mzero = 0.0001;
        /// <summary>
        /// 大気圧をPaで表記
        /// </summary>
        public const double Patm = 101325;
        /// <summary>
        /// ジョイントの初期流量(kg/s)
        /// </summary>
        public const double Qig = 0.01;
        /// <summary>
        /// 構造体の初期質量をキロで表記
        /// </summary>
        public const double Mig = 10;
        /// <summary>
        /// バッファの初期体積をm3で表記
        /// </summary>
        public const double Vig = 0;
        /// <summary>
        /// 系のエントロピーをJ/kg.Kで表記
        /// </summary>
        public const double Sig = 0.5;
        /// <summary>
        /// 系の比内部エネルギーをJ/kgで表記
        /// </summary>
        public const double Uig = 1;
        /// <summary>
        /// 未設定値(doubleの最小値)
        /// </summary>
        public const double Unset = double.MinValue;
    }
}
