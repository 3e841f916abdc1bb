/*
 * Data objects for movie results, bound to a WPF view through INotifyPropertyChanged. MovieRoisDTO
 * groups one pipe's movie data: its time range (MovieTimeDTO), per-set distance details
 * (MovieXDataDTO) and titles (MovieTitlesDTO), plus graph limits kept in a private GraphLimitsImpl
 * that can be set only once. MovieTitlesDTO points back to its MovieRoisDTO and owns a collection
 * of TitlesDTO graphs. Each class raises PropertyChanged by hand from its setters, so a setter
 * without an OnPropertyChanged call changes its value without bindings seeing it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace ResultReader.DTO
{
    public class MovieRoisDTO : IGraphLimits , INotifyPropertyChanged
    {
        /// <summary>
        /// Back reference to the loaded file's results; callers set it and no event is raised when
        /// it changes.
        /// </summary>
        private ResultsDTO mResults = null;
        private MovieTimeDTO mTime = null;
        private ObservableCollection<MovieXDataDTO> mXData = null;
        private ObservableCollection<MovieTitlesDTO> mTitles = null;
        /// <summary>
        /// Prefix only: the Title getter returns this text with mPipeNumber appended.
        /// </summary>
        private string mTitle = "Pipe ";
        private int mPK;
        private string mPipeNumber;
        /// <summary>
        /// Delegation target for IGraphLimits; the public limit members read through it and
        /// setGraphLimits writes through it, so the write-once rule lives there.
        /// </summary>
        private GraphLimitsImpl GraphLimitsImpl = new GraphLimitsImpl();

        public String Title 
        { 
            get { return mTitle+mPipeNumber; }
            set 
            {
                mTitle = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Title"));
            }
        }

        /// <summary>
        /// Results, Time and XData setters raise no PropertyChanged, so a view bound to them does
        /// not see a replaced object.
        /// </summary>
        public ResultsDTO Results
        {
            get { return mResults; }
            set { mResults = value; }
            
        }

        public MovieTimeDTO Time
        {
            get { return mTime; }
            set { mTime = value; }
        }

        public ObservableCollection<MovieXDataDTO> XData
        {
            get { return mXData; }
            set { mXData = value; }
        }

        public ObservableCollection<MovieTitlesDTO> Titles 
        { 
            get { return mTitles; }
            set 
            { 
                mTitles = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Titles")); 
            } 
        }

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
        /// PipeNumber feeds the Title getter; while it is null, Title is just the prefix, since
        /// string concatenation treats null as empty.
        /// </summary>
        public string PipeNumber
        {
            get
            {
                return mPipeNumber;
            }
            set
            {
                mPipeNumber = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PipeNumber"));
            } 
        }

        /// <summary>
        /// Read-only views of the limits; they stay 0 and AreLimitsInitialised stays false until
        /// setGraphLimits is first called.
        /// </summary>
        public double Start { get { return GraphLimitsImpl.Start; } }
        public double End { get { return GraphLimitsImpl.End; } }
        public double Interval { get { return GraphLimitsImpl.Interval; } }
        public bool AreLimitsInitialised { get { return GraphLimitsImpl.AreLimitsInitialised; } }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; with no subscriber the change is
        /// not recorded anywhere.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }



        /// <summary>
        /// Forwards to GraphLimitsImpl, so only the first call on this object takes effect.
        /// </summary>
        public void setGraphLimits(double s, double e, double i)
        {
            this.GraphLimitsImpl.setGraphLimits(s, e, i);
        }
    }

    /// <summary>
    /// Time axis of a movie: start, end and step plus a unit label that starts as "seconds". Every
    /// setter raises its own change event.
    /// </summary>
    public class MovieTimeDTO : INotifyPropertyChanged
    {
        private string mTitle = "";
        private double mStart;
        private double mEnd;
        private double mInterval;

        private string movieTimeUnit = "seconds";

        public String Title 
        {
            get { return mTitle; }
            set
            {
                mTitle = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Title"));
            }
        }

        public double Start
        {
            get { return mStart; }
            set
            {
                mStart = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Start"));
            }
        }

        public double End
        {
            get { return mEnd; }
            set
            {
                mEnd = value;
                OnPropertyChanged(new PropertyChangedEventArgs("End"));
            }
        }

        public double Interval
        {
            get { return mInterval; }
            set
            {
                mInterval = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Interval"));
            }
        }

        public String MovieTimeUnit
        {
            get { return movieTimeUnit; }
            set
            {
                movieTimeUnit = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MovieTimeUnit"));
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        
    }

    /// <summary>
    /// One title in a movie ROI. DistanceGraphDTOs holds the TitlesDTO graphs under it; the
    /// collection is created with the object and has no setter, so it is never null and callers
    /// fill it in place.
    /// </summary>
    public class MovieTitlesDTO : INotifyPropertyChanged
    {
        private ObservableCollection<TitlesDTO> mDistanceGraphDTO = new ObservableCollection<TitlesDTO>();
        private MovieRoisDTO mMovieRois;

        /// <summary>
        /// Both keys start at -1 until a caller assigns them.
        /// </summary>
        private int mPk = -1;
        private int mMovieRoisPk = -1;
        private String mTitle = "";
        private double progress;
        private bool mIsDrawn = false;

        public ObservableCollection<TitlesDTO> DistanceGraphDTOs
        {
            get { return mDistanceGraphDTO; }
        }

        public int Pk
        {
            get { return mPk; }
            set
            {
                mPk = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Pk"));
            }
        }

        /// <summary>
        /// Back reference to the owning MovieRoisDTO; changing it raises no event.
        /// </summary>
        public MovieRoisDTO MovieRois
        {
            get { return mMovieRois; }
            set { mMovieRois = value; }
        }

        public int MovieRoisPk
        {
            get { return mMovieRoisPk; }
            set
            {
                mMovieRoisPk = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MovieRoisPk"));
            }
        }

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
        /// Progress is stored as given, with no range check, and announced on each set.
        /// </summary>
        public Double Progress
        {
            get
            {
                return progress;
            }
            set
            {
                progress = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Progress"));
            }

        }

        public bool IsDrawn
        {
            get { return mIsDrawn; }
            set
            {
                mIsDrawn = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsDrawn"));
            }
        }

        /// <summary>
        /// Guid is a plain auto-property whose changes are not announced.
        /// </summary>
        public string Guid { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
    }

    /// <summary>
    /// Size details for one data set in a movie ROI. The numeric fields start at -1, so a caller
    /// can tell whether a value was ever set.
    /// </summary>
    public class MovieXDataDTO : INotifyPropertyChanged
    {
        private int mMovieRoisPk = -1;
        private String mTitle = "";
        private int mNumberOfDataItemsInSet = -1;
        private double mPipeLength = -1;
        private double mInterDataDistance = -1;

        public int MovieRoisPk
        {
            get { return mMovieRoisPk; }
            set
            {
                mMovieRoisPk = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MovieRoisPk"));
            }
        }

        public String Title
        {
            get { return mTitle; }
            set
            {
                mTitle = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Title"));
            }
        }

        public int NumberOfDataItemsInSet
        {
            get { return mNumberOfDataItemsInSet; }
            set
            {
                mNumberOfDataItemsInSet = value;
                OnPropertyChanged(new PropertyChangedEventArgs("NumberOfDataItemsInSet"));
            }
        }

        public double PipeLength
        {
            get { return mPipeLength; }
            set
            {
                mPipeLength = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PipeLength"));
            }
        }

        public double InterDataDistance
        {
            get { return mInterDataDistance; }
            set
            {
                mInterDataDistance = value;
                OnPropertyChanged(new PropertyChangedEventArgs("InterDataDistance"));
            }
        }

        


        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
    }
}
