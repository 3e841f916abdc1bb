using ResultReader.DTO;
using System.Collections.ObjectModel;

namespace ResultReader.DAO
{
    public static class DAOExtensions
    {
        /// <summary>
        /// Ensures that there are no X intervals with the same value. If such exists
        /// then slightly increments it so that it becomes unique, avoiding malposition
        /// in the graphs.
        /// </summary>
        /// <param name="lList"></param>
        public static void makeXIncrement(this ObservableCollection<XYDto> lList)
        {
            // Only adjacent equal X values are separated, and each duplicate after the first is
            // bumped again on later passes. Example: 5, 5, 5 becomes 5, 5.0000001, 5.0000002.
            for (int i = 0; i < lList.Count - 1; i++)
            {
                double x = lList[i].X;
                for (int j = i + 1; j < lList.Count; j++)
                {
                    if (lList[j].X != x)
                        break;

                    lList[j].X = lList[j].X + 0.0000001;
                }
            }
        }
    }
}
