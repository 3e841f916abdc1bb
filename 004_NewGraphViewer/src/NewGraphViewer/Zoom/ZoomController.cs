using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ResultReader.DTO;

namespace GraphViewer.Zoom
{
    /// <summary>
    /// Stack of zoom levels. The bottom entry is the full data set, pushed by the caller through
    /// Push, and each Zoom pushes a subset on top of it.
    /// </summary>
    internal class ZoomController
    {
        private TitlesDTO mTitlesItem; // To keep track of the x axis High and Low. to make sure the high and lows still show after zooms.
        public double InitialStart { get; set; }  // The initial start of the data and sets it back. Assumed sorted data!
        public double InitialEnd { get; set; }    // The initial End of the data and sets it back. Assumed sorted data!
        private Stack<ObservableCollection<XYDto>> mZoomStack = new Stack<ObservableCollection<XYDto>>();

        /// <summary>
        /// Initialise the zoom constructor with the inital start and end values.
        /// </summary>
        /// <param name="lTilesItem"></param>
        public ZoomController(TitlesDTO lTilesItem)
        {
            this.mTitlesItem = lTilesItem;
            InitialEnd = lTilesItem.XData.End;
            InitialStart = lTilesItem.XData.Start;
        }

        /// <summary>
        /// Check if the zoom controller stack holds more than the initial entry and thus is zoomed.
        /// Returns a boolean.
        /// </summary>
        /// <returns></returns>
        internal bool IsZoomed()
        {
            bool value = false;
            // More than one entry means the stack is zoomed, because the bottom entry is the
            // unzoomed data.
            if (mZoomStack.Count > 1)
            {
                value = true;
            }
            return value;
        }

        /// <summary>
        /// Returns the list taken from the top of the stack.
        /// Check for the size of the stack after this call. if [size == 1] then unzoomed and remove the low and high line, if [size > 1] then fix the low and high line to the new stack entry.
        ///                                                 if [size == 0] then there is a problem with the logic.
        /// </summary>
        /// <returns></returns>
        internal ObservableCollection<XYDto> Pop()
        {
            ObservableCollection<XYDto> list = null;
            // Needs at least two entries; otherwise Peek throws InvalidOperationException on the
            // emptied stack.
            mZoomStack.Pop();
            list = mZoomStack.Peek();
            // Back at the full data: the X limits are restored from the constructor values instead
            // of being recomputed.
            if (mZoomStack.Count == 1)
            {
                mTitlesItem.XData.End = InitialEnd;
                mTitlesItem.XData.Start = InitialStart;
            }
            else
            {
                setXMaxMin(list);
            }
            fixHighLowLines(list);

            return list;
        }

        internal void Push(ObservableCollection<XYDto> collection)
        {
            mZoomStack.Push(collection);
        }

        /// <summary>
        /// Zooms into the data and returns the range that will be shown. Also calls the fix low and high lines method.
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        internal System.Collections.IEnumerable Zoom(int startIndex, int endIndex)
        {
            // The indices refer to the current top list and throw if out of range. Selection is by
            // X value, so points with equal X just outside the indices are included. If start X is
            // greater than end X, the result is empty.
            ObservableCollection<XYDto> peekList = mZoomStack.Peek();
            XYDto startPoint = peekList[startIndex];
            XYDto endPoint = peekList[endIndex];

            ObservableCollection<XYDto> collection = new ObservableCollection<XYDto>(from xy in peekList.Where(xy => xy.X >= startPoint.X && xy.X <= endPoint.X)
                              select xy);
            // Does not update XData; callers use SetXMaxMin for that.
            mZoomStack.Push(collection);
            fixHighLowLines(collection);
            return collection;
        }

        public void SetXMaxMin()
        {
            ObservableCollection<XYDto> peekList = mZoomStack.Peek();
            this.setXMaxMin(peekList);
        }

        /// <summary>
        /// Check if the data list is empty, if not fix the high and low lines to reflect the changes.
        /// </summary>
        /// <param name="list"></param>
        private void fixHighLowLines(ObservableCollection<XYDto> list)
        {
            // Check if the list is not empty.
            if (list.Count > 0)
            {
                // Takes the first and last points as the range, which assumes the list is sorted
                // by X. setXMaxMin uses Min and Max instead.
                double newStart = list.First().X;
                double newEnd = list.Last().X;
                mTitlesItem.fixHighLowForZoom(newStart, newEnd);
            }
        }

        /// <summary>
        /// Check if the size of the list is more than 0. if so then set the X axis to the max and min of the zoomed data.
        /// </summary>
        /// <param name="list"></param>
        private void setXMaxMin(ObservableCollection<XYDto> list)
        {
            // An empty list leaves the X limits unchanged.
            if (list.Count > 0)
            {
                IEnumerable<double> timeValuesList = list.Select(p => p.X);
                double newXEnd = timeValuesList.Max();
                double newXStart = timeValuesList.Min();

                mTitlesItem.XData.End = newXEnd;
                mTitlesItem.XData.Start = newXStart;
            }
        }
    }
}
