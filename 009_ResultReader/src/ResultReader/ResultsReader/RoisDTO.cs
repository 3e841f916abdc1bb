/*
 * One region of interest read from a results file: its title, the TitlesDTO graphs under it, a
 * link back to the ResultsDTO it came from, and view state for a tree (selection, expansion).
 * Graph limits are delegated to a private GraphLimitsImpl, so they can be set once through
 * setGraphLimits and are read-only after that. Setters raise PropertyChanged when a handler is
 * attached, except Results, which changes silently.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
namespace ResultReader.DTO
{
    /// <summary>
    /// Roi DTO which contains information about Region of Interest e.g Z00, Z01.
    /// </summary>
    public class RoisDTO : IGraphLimits, INotifyPropertyChanged
    {
        private ObservableCollection<TitlesDTO> mTitles;
        private String mTitle;
        /// <summary>
        /// Parent results; TitlesDTO.FilePath reads the path through this link, and while it is
        /// null titles fall back to their own stored path.
        /// </summary>
        private ResultsDTO mResults = null;
        private bool isSelected = false;
        private bool isExpanded = false;
        private int mPK;
        /// <summary>
        /// Holds Start, End and Interval, written once by the first setGraphLimits call.
        /// </summary>
        private GraphLimitsImpl GraphLimitsImpl = new GraphLimitsImpl();

        /// <summary>
        /// Gets or sets the results object
        /// </summary>
        public ResultsDTO Results
        {
            get { return mResults; }
            set { mResults = value; }
            
        }

        /// <summary>
        /// IsSelected and IsExpanded are view state only and raise an event on every set, even when
        /// the value is unchanged.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected;}
            set { isSelected = value;
            OnPropertyChanged(new PropertyChangedEventArgs("IsSelected"));
            }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                isExpanded = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsExpanded"));
            }
        }

        /// <summary>
        /// Primary key
        /// </summary>
        public int PK 
        {
            get { return mPK; }
            set 
            {
                mPK = value;
                OnPropertyChanged(new PropertyChangedEventArgs("mPK"));
            } 
        }

        /// <summary>
        /// The title of the Roi which is defined in the heading of a .plt for graph data.
        /// </summary>
        public String Title 
        {
            get { return mTitle; }
            set 
            {
                mTitle = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Title"));
            } 
        }

        /// <summary>
        /// A collection of graph titles and data
        /// </summary>
        public ObservableCollection<TitlesDTO> Titles
        {

            // Starts null; it can be replaced as a whole, which is announced, or edited in place
            // through the collection's own events.
            get { return mTitles; }
            set 
            {
                mTitles = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Titles"));
            }

        }

        /// <summary>
        /// These read 0, 0, 0 and false until setGraphLimits runs.
        /// </summary>
        public double Start { get { return GraphLimitsImpl.Start; } }
        public double End { get { return GraphLimitsImpl.End; } }
        public double Interval { get { return GraphLimitsImpl.Interval; } }
        public bool AreLimitsInitialised { get { return GraphLimitsImpl.AreLimitsInitialised; } }


        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }



        /// <summary>
        /// Only the first call stores limits; later calls on this ROI are ignored, so different
        /// limits need a new RoisDTO.
        /// </summary>
        public void setGraphLimits(double s, double e, double i)
        {
            this.GraphLimitsImpl.setGraphLimits(s, e, i);
        }

    }
}
