namespace NormeMex.Utility.InfraMath
{
    /// <summary>
    /// 1次元補間曲線の種類を定義します.
    /// </summary>
    public enum Interpolation1DType
    {
        /// <summary>
        /// Linear, Quadratic and Cubic are single least-squares fits over all points. Polygonal and
        /// CubicSpline are piecewise through each point.
        /// </summary>
        Linear,
        Quadratic,
        Cubic,
        Polygonal,
        CubicSpline,
        /// <summary>
        /// データの個数によって自動決定
        /// </summary>
        Auto
    }

    /// <summary>
    /// 2次元関数の種類を定義します.
    /// </summary>
    public enum FunctionType2D
    {
        /// <summary>
        /// 定関数
        /// </summary>
        Constant,
        /// <summary>
        /// 1変数関数(X縦方向)
        /// </summary>
        SingleX,
        /// <summary>
        /// 1変数関数(Y横方向)
        /// </summary>
        SingleY,
        /// <summary>
        /// 2変数関数(X毎のY方向の曲線をX方向に補間)
        /// </summary>
        DoubleXy
    }
}
