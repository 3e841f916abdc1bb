/*
 * Base class through which table classes report a fitting error code, which is null when none was
 * set.
 */
namespace NormeMex.Utility.InfraMath
{
    /// <summary>
    /// テーブルデータを扱う機能の基底クラス
    /// </summary>
    public class TabularData
    {
        public string ErrorCode;
        public TabularData()
        {
        }
    }
}
