/*
 * Event data carrying a string guid and a line series title, both set by the constructor and
 * settable afterwards.
 */
using System;

namespace NewGraphViewer
{
    public class ChangeGraphUIAdapterEventArgs : EventArgs
    {
        public ChangeGraphUIAdapterEventArgs(string guid, string lineSeriesTitle)
        {
            LineSeriesTitle = lineSeriesTitle;
            Guid = guid;
        }

        public string LineSeriesTitle { get; set; }
        public string Guid { get; set; }
    }
}
