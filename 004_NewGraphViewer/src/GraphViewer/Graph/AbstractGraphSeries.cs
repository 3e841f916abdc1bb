using System;
using GraphViewer.Graph.Results;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Media;

namespace GraphViewer.Graph
{
    /// <summary>
    /// Abstract class for a Graph/Line serie
    /// </summary>
    public abstract class AbstractGraphSeries : IGraphSeries
    {
        /// <summary>
        /// Read/Write: Gets or sets the line graph.
        /// </summary>
        /// <value>
        /// The line graph.
        /// </value>
        public GraphControl GraphControl
        {
            get
            {
                return mGraphControl;
            }

            set
            {
                this.mGraphControl = value;
            }
        }

        /// <summary>
        /// Read-only: Returns the Brush/ Colour of the line.
        /// </summary>
        /// <value>
        /// The series colour.
        /// </value>
        public SolidColorBrush SeriesColour
        {
            get
            {
                return this.seriesColour;
            }
        }

        /// <summary>
        /// Read/Write: Returns the series
        /// </summary>
        /// <value>
        /// The series.
        /// </value>
        /// <exception cref="System.NotSupportedException"></exception>
        public virtual ISeries Series
        {
            // Both accessors throw NotSupportedException, so any subclass whose Series is read or
            // assigned must override this property.
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Same rule as Series: the base accessors always throw, so a subclass that keeps its data
        /// in mGraphData must override this to expose it.
        /// </summary>
        public virtual IGraphData GraphData
        {
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        private GraphControl mGraphControl;

        /// <summary>
        /// SeriesColour has no setter, so subclasses set the colour through this field.
        /// </summary>
        protected SolidColorBrush seriesColour;

        protected IGraphData mGraphData;

        /// <summary>
        /// Empty hook; subclasses override it for their own setup.
        /// </summary>
        public virtual void Initialise()
        {
            return;
        }
    }
}
