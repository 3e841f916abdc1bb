using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace ResultReader.DTO
{
    public class MovieRoisDTO : IGraphLimits , INotifyPropertyChanged
    {
        private ResultsDTO mResults = null;
        private MovieTimeDTO mTime = null;
        private ObservableCollection<MovieXDataDTO> mXData = null;
        private ObservableCollection<MovieTitlesDTO> mTitles = null;
        private string mTitle = "Pipe ";
        private int mPK;
        private string mPipeNumber;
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



        public void setGraphLimits(double s, double e, double i)
        {
            this.GraphLimitsImpl.setGraphLimits(s, e, i);
        }
    }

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
                OnPropertyChanged(new PropertyChangedEventArgs("Title"));
                mTitle = value;
            }
        }

        public double Start
        {
            get { return mStart; }
            set
            {
                OnPropertyChanged(new PropertyChangedEventArgs("Start"));
                mStart = value;
            }
        }

        public double End
        {
            get { return mEnd; }
            set
            {
                OnPropertyChanged(new PropertyChangedEventArgs("End"));
                mEnd = value;
            }
        }

        public double Interval
        {
            get { return mInterval; }
            set
            {
                OnPropertyChanged(new PropertyChangedEventArgs("Interval"));
                mInterval = value;
            }
        }

        public String MovieTimeUnit
        {
            get { return movieTimeUnit; }
            set
            {
                OnPropertyChanged(new PropertyChangedEventArgs("movieTimeUnit"));
                movieTimeUnit = value;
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

    public class MovieTitlesDTO : INotifyPropertyChanged
    {
        private ObservableCollection<TitlesDTO> mDistanceGraphDTO = new ObservableCollection<TitlesDTO>();
        private MovieRoisDTO mMovieRois;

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
                OnPropertyChanged(new PropertyChangedEventArgs("Pk"));
                mPk = value;
            }
        }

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
                OnPropertyChanged(new PropertyChangedEventArgs("MovieRoisPk"));
                mMovieRoisPk = value;
            }
        }

        public String Title
        {
            get { return mTitle; }
            set
            {
                OnPropertyChanged(new PropertyChangedEventArgs("Title"));
                mTitle = value;
            }
        }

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
                OnPropertyChanged(new PropertyChangedEventArgs("MovieRoisPk"));
                mMovieRoisPk = value;
            }
        }

        public String Title
        {
            get { return mTitle; }
            set
            {
                OnPropertyChanged(new PropertyChangedEventArgs("Title"));
                mTitle = value;
            }
        }

        public int NumberOfDataItemsInSet
        {
            get { return mNumberOfDataItemsInSet; }
            set
            {
                OnPropertyChanged(new PropertyChangedEventArgs("NumberOfDataItemsInSet"));
                mNumberOfDataItemsInSet = value;
            }
        }

        public double PipeLength
        {
            get { return mPipeLength; }
            set
            {
                OnPropertyChanged(new PropertyChangedEventArgs("PipeLength"));
                mPipeLength = value;
            }
        }

        public double InterDataDistance
        {
            get { return mInterDataDistance; }
            set
            {
                OnPropertyChanged(new PropertyChangedEventArgs("Interval"));
                mInterDataDistance = value;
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
