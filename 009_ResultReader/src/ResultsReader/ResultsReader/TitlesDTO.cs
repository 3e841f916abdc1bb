/*
 * One plottable series under a region of interest: its title, X and Y axis definitions, the XY
 * points, and two horizontal threshold lines (high and low), each held as a two-point collection.
 * The lines span mMinX to mMaxX, which InitialiseHighLowData takes from the X axis and
 * fixHighLowForZoom takes from a zoomed range; setting HighValue or LowValue rebuilds that line at
 * once. Display state such as IsDrawn, Colour, ShowHigh and ShowLow drives the view, and switching
 * IsDrawn off resets the others. NotifyChanged can switch off every change event.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Media;

namespace ResultReader.DTO
{
    /// <summary>
    /// Titles DTO which stores information about a title and data e.g Max. thickness wall.
    /// </summary>
    public class TitlesDTO : INotifyPropertyChanged
    {
        private String mTitle;
        private int mPK;
        private int mRoisKey;
        private AxisDTO mXData;
        private AxisDTO mYData;
        private bool mIsDrawn;

        private ObservableCollection<XYDto> mXYData;
        /// <summary>
        /// The high and low collections are created once and refilled in place by CreateHighData
        /// and CreateLowData, so a view bound to them keeps the same instance.
        /// </summary>
        private ObservableCollection<XYDto> mXYHighData = new ObservableCollection<XYDto>();
        private ObservableCollection<XYDto> mXYLowData = new ObservableCollection<XYDto>();
        private string filePath = string.Empty;
        private RoisDTO mRoisDTO;

        private ICommand showGraph = null;

        private SolidColorBrush mColour;

        private bool mShowHigh = false;
        private bool mShowLow = false;
        private double mHighValue;
        private double mLowValue;

        /// <summary>
        /// X span for the threshold lines; 0 to 0 until InitialiseHighLowData or fixHighLowForZoom
        /// runs, so a HighValue set earlier gives a line of zero width at x = 0.
        /// </summary>
        private double mMinX = 0;
        private double mMaxX = 0;

        /// <summary>
        /// Starts undrawn, not a movie series, with events on and a black brush.
        /// </summary>
        public TitlesDTO()
        {
            isHighLowNotSet = false;
            NotifyChanged = true;
            IsMovie = false;
            Colour = Brushes.Black;
        }

        

        public bool IsMovie { get; set; }

        public string XUnitStr { get; set; }

        public string YUnitStr { get; set; }

        /// <summary>
        /// When false, OnPropertyChanged drops every event, for example while a loader fills many
        /// fields; turning it back on sends no catch-up event.
        /// </summary>
        public bool NotifyChanged { get; set; }

        public bool isHighLowNotSet { get; set; }

        public String Guid { get; set; }

        /// <summary>
        /// Uses the path of the parent ROI's results, and the locally set filePath only when
        /// RoisDTO or its Results is null; while a parent with results is attached, the setter has
        /// no visible effect.
        /// </summary>
        public String FilePath 
        {
            get
            {
                if (this.RoisDTO != null && this.RoisDTO.Results != null)
                {
                    return RoisDTO.Results.FilePath;
                }

                return filePath;
            }
            set
            {
                filePath = value;
            }
        }

        private string displayLabelledTitle = "";

        public RoisDTO RoisDTO
        {
            get { return mRoisDTO; }
            set { mRoisDTO = value; }
        }

        /// <summary>
        /// Builds one command on first read that sets IsDrawn to true and is always executable; the
        /// setter lets a caller swap in another command.
        /// </summary>
        public ICommand ShowGraph
        {

            get
            {
                if (showGraph == null)
                {
                    showGraph = new SimpleCommand("Show Graph",
                        (o) =>
                        {
                           this.IsDrawn = true;
                        },
                        (p) =>
                        {
                            return true;
                        }
                     );
                }

                return showGraph;
            }
            set
            {
                showGraph = value;
            }
        }

        public SolidColorBrush Colour 
        {
            get
            {
                return mColour;
            }
            set
            {
                mColour = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Colour"));
            }
        
        }

        public string DisplayTitle { get; set; }

        

        /// <summary>
        /// Only DisplayLabelledTitle raises an event; DisplayTitle is a plain property whose
        /// changes bindings do not see.
        /// </summary>
        public string DisplayLabelledTitle
        {
            get
            {
                return displayLabelledTitle;
            }
            set
            {
                displayLabelledTitle = value;

                OnPropertyChanged(new PropertyChangedEventArgs("DisplayLabelledTitle"));
            }
        }



        /// <summary>
        /// The title of the title, this defined in the Rois heading which will be attached to the Rois object.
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
        /// A hash key which is used to tie the title to the roi
        /// </summary>
        public int RoisKey
        {
            get { return mRoisKey; }
            set
            {
                mRoisKey = value;
                OnPropertyChanged(new PropertyChangedEventArgs("RoisKey"));
            }
        }

        /// <summary>
        /// Y axis definition
        /// </summary>
        public AxisDTO YData 
        {
            get { return mYData; }
            set 
            {
                mYData = value;
                OnPropertyChanged(new PropertyChangedEventArgs("YData"));
            }
        }

        /// <summary>
        /// X axis definition
        /// </summary>
        public AxisDTO XData 
        {
            get { return mXData; }
            set 
            {
                mXData = value;
                OnPropertyChanged(new PropertyChangedEventArgs("XData"));
            }
        }

        /// <summary>
        /// XY Data which can be plotted.
        /// </summary>
        public ObservableCollection<XYDto> XYData
        {
            // Starts null; unlike the high and low collections, it is not created here.
            get
            {
                return mXYData;
            }
            set
            {
                mXYData = value;
                OnPropertyChanged(new PropertyChangedEventArgs("XYData"));
            }
        }

        public ObservableCollection<XYDto> XYHighData
        {
            get
            {
                return mXYHighData;
            }
            set
            {
                mXYHighData = value;
                OnPropertyChanged(new PropertyChangedEventArgs("XYHighData"));
            }
        }

        public ObservableCollection<XYDto> XYLowData
        {
            get
            {
                return mXYLowData;
            }
            set
            {
                mXYLowData = value;
                OnPropertyChanged(new PropertyChangedEventArgs("XYLowData"));
            }
        }

        /// <summary>
        /// Unique primary key used to tie it back to Rois.
        /// </summary>
        public int PK 
        { 
            get { return mPK; }
            set
            {
                mPK = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PK"));
            }
        }

        public bool IsDrawn 
        { 
            // Turning drawing off resets ShowHigh, ShowLow and Colour to black before IsDrawn
            // itself is announced, so listeners see those three events first; turning it on
            // changes nothing else.
            get { return mIsDrawn; }
            set 
            {
                mIsDrawn = value;
                if (!mIsDrawn)
                {
                    ShowHigh = false;
                    ShowLow = false;
                    Colour = Brushes.Black;
                }
                OnPropertyChanged(new PropertyChangedEventArgs("IsDrawn"));
            }
        }

        public bool ShowHigh 
        { 
            get { return mShowHigh; }
            set 
            {
                mShowHigh = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ShowHigh"));
            }
        }
        public bool ShowLow 
        { 
            get { return mShowLow; }
            set 
            {
                mShowLow = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ShowLow"));
            }
        }
        public double HighValue 
        {
            // The line is rebuilt before HighValue is announced, so a listener already finds the
            // new points. Example: with mMinX 0, mMaxX 100 and HighValue 5, XYHighData becomes
            // (0,5) and (100,5).
            get { return mHighValue; }
            set
            {
                mHighValue = value;
                CreateHighData();
                OnPropertyChanged(new PropertyChangedEventArgs("HighValue"));
            }
        }
        public double LowValue 
        {
            // Same as HighValue, but for the low line through CreateLowData.
            get { return mLowValue; }
            set
            {
                mLowValue = value;
                CreateLowData();
                OnPropertyChanged(new PropertyChangedEventArgs("LowValue"));
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Two gates: a subscriber must exist and NotifyChanged must be true.
            if (PropertyChanged != null && NotifyChanged)
            {
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Builds the high and low lines across the X axis range from its start to its end.
        /// </summary>
        public void InitialiseHighLowData()
        {

            // XData must be set, since a null XData throws NullReferenceException here; its Start
            // and End become the span of both lines.
            mMinX = XData.Start;
            mMaxX = XData.End;
            CreateHighData();
            CreateLowData();
        }

        /// <summary>
        /// Clear followed by two Adds: an observer sees a reset and two additions, with the
        /// collection empty in between.
        /// </summary>
        internal void CreateHighData()
        {
            XYDto start = new XYDto();
            XYDto end = new XYDto();
            start.X = mMinX;
            end.X = mMaxX;
            start.Y = HighValue;
            end.Y = HighValue;
            mXYHighData.Clear();
            mXYHighData.Add(start);
            mXYHighData.Add(end);
        }

        internal void CreateLowData()
        {
            XYDto start = new XYDto();
            XYDto end = new XYDto();
            start.X = mMinX;
            end.X = mMaxX;
            start.Y = LowValue;
            end.Y = LowValue;
            mXYLowData.Clear();
            mXYLowData.Add(start);
            mXYLowData.Add(end);
        }

        /**
         * Reset the high and low plots if the zoom affects the range of 
         * the plot X values.
         * */
        public void fixHighLowForZoom(double minX, double maxX)
        {
            // Replaces the span with the zoomed range; the values are taken as given and are not
            // limited to the X axis range.
            mMinX = minX;
            mMaxX = maxX;
            CreateHighData();
            CreateLowData();
        }

        /// <summary>
        /// A plain reference, separate from the limits on RoisDTO; it stays null until a caller
        /// sets it.
        /// </summary>
        public IGraphLimits XGraphLimits { get; set; }

        public String ParentName { get; set; }
        public String ParentLabel { get; set; }
    }
}
