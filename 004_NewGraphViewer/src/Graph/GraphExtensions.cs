using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace NewGraphViewer.Graph
{
    public static class GraphExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items.ToList())
            {
                action(item);
            }
        }

        public static bool IsEmpty<T>(this IEnumerable<T> items)
        {
            return items == null || !items.Any();
        }

        public static void Add<T>(this List<T> list, params T[] items)
        {
            list.AddRange(items);
        }

        /// <summary>
        /// The values taken two at a time: (first, second), (third, fourth), ...
        /// </summary>
        public static IEnumerable<Tuple<int, int>> PairOff(this int[] values)
        {
            for (int i = 0; i + 1 < values.Length; i += 2)
            {
                yield return Tuple.Create(values[i], values[i + 1]);
            }
        }

        public static Point SetX(this Point point, double x)
        {
            return new Point(x, point.Y);
        }

        public static Point SetY(this Point point, double y)
        {
            return new Point(point.X, y);
        }

        /// <summary>
        /// Places the element on its canvas with its top-left corner at the position.
        /// </summary>
        public static void MoveTo(this FrameworkElement element, Point position)
        {
            Canvas.SetLeft(element, position.X);
            Canvas.SetTop(element, position.Y);
        }

        /// <summary>
        /// Places the element on its canvas with its centre at the position.
        /// </summary>
        public static void CenterAt(this FrameworkElement element, Point position)
        {
            double width = double.IsNaN(element.Width) ? element.ActualWidth : element.Width;
            double height = double.IsNaN(element.Height) ? element.ActualHeight : element.Height;
            element.MoveTo(new Point(position.X - width / 2, position.Y - height / 2));
        }
    }
}
