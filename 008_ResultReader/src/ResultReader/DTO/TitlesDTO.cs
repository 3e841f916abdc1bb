/*
 * Holds bindable state for one plotted title: its keys and ROI link, x and y axis data, data
 * points, display options, and two flat reference lines at HighValue and LowValue. Most setters
 * raise PropertyChanged, but only while NotifyChanged is true; RoisDTO, NotifyChanged and
 * isHighLowNotSet raise nothing. The reference lines are two-point collections spanning mMinX to
 * mMaxX. Those bounds start at 0 and are set by InitialiseHighLowData from XData or by
 * fixHighLowForZoom. Changing HighValue or LowValue rebuilds the matching line at once.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;

namespace ResultReader.DTO
{
    public class TitlesDTO : INotifyPropertyChanged
    {
        private string mTitle;
        private int mPK;
        private int mRoisKey;
        private AxisDTO mXData;
        private AxisDTO mYData;
        private ObservableCollection<XYDto> mXYData;
        private RoisDTO mRoisDTO;
        private SolidColorBrush mColour;
        /// <summary>
        /// New titles start drawn; the other booleans default to false.
        /// </summary>
        private bool mIsDrawn = true;
        private bool mShowHigh;
        private bool mShowLow;
        /// <summary>
        /// Created once and rebuilt in place by CreateHighData and CreateLowData, so a view bound
        /// to these instances sees the Clear and Add changes without a property notification.
        /// </summary>
        private ObservableCollection<XYDto> mXYHighData = new ObservableCollection<XYDto>();
        private ObservableCollection<XYDto> mXYLowData = new ObservableCollection<XYDto>();
        private double contolPointOpacity;
        private double mHighValue;
        private double mLowValue;
        private string mLineStyle = "";
        private int mLineThickness = 1;
        private string mHighLowStyle = "";
        private int mHighLowThickness = 1;
        /// <summary>
        /// Horizontal span of the reference lines. Both stay 0 until InitialiseHighLowData or
        /// fixHighLowForZoom runs, so any line built earlier is zero-length at x = 0.
        /// </summary>
        private double mMinX;
        private double mMaxX;

        public TitlesDTO()
        {
            isHighLowNotSet = false;
            NotifyChanged = true;
        }

        /// <summary>
        /// When false, OnPropertyChanged raises nothing, so many properties can be set without a
        /// notification each; the reference-line points still change.
        /// </summary>
        public bool NotifyChanged { set; get; }

        public bool isHighLowNotSet { get; set; }

        /// <summary>
        /// Unlike most properties here, setting this raises no PropertyChanged.
        /// </summary>
        public RoisDTO RoisDTO
        {
            get { return mRoisDTO; }
            set { mRoisDTO = value; }
        }

        public SolidColorBrush Colour
        {
            get { return mColour; }
            set
            {
                mColour = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Colour"));
            }
        }

        public string Title
        {
            get { return mTitle; }
            set
            {
                mTitle = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Title"));
            }
        }

        public int RoisKey
        {
            get { return mRoisKey; }
            set
            {
                mRoisKey = value;
                OnPropertyChanged(new PropertyChangedEventArgs("RoisKey"));
            }
        }

        public AxisDTO YData
        {
            get { return mYData; }
            set
            {
                mYData = value;
                OnPropertyChanged(new PropertyChangedEventArgs("YData"));
            }
        }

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
        /// Starts null; YDataDAO.GetYForTitle replaces it with the parsed points.
        /// </summary>
        public ObservableCollection<XYDto> XYData
        {
            get { return mXYData; }
            set
            {
                mXYData = value;
                OnPropertyChanged(new PropertyChangedEventArgs("XYData"));
            }
        }

        /// <summary>
        /// The builders fill whatever instance the field holds, so an assigned collection is
        /// cleared and refilled on the next rebuild.
        /// </summary>
        public ObservableCollection<XYDto> XYHighData
        {
            get { return mXYHighData; }
            set
            {
                mXYHighData = value;
                OnPropertyChanged(new PropertyChangedEventArgs("XYHighData"));
            }
        }

        public ObservableCollection<XYDto> XYLowData
        {
            get { return mXYLowData; }
            set
            {
                mXYLowData = value;
                OnPropertyChanged(new PropertyChangedEventArgs("XYLowData"));
            }
        }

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
            get { return mIsDrawn; }
            set
            {
                mIsDrawn = value;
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

        public string LineStyle
        {
            get { return mLineStyle; }
            set
            {
                mLineStyle = value;
                OnPropertyChanged(new PropertyChangedEventArgs("LineStyle"));
            }
        }

        public int LineThickness
        {
            get { return mLineThickness; }
            set
            {
                mLineThickness = value;
                OnPropertyChanged(new PropertyChangedEventArgs("LineThickness"));
            }
        }

        public double ContolPointOpacity
        {
            get { return contolPointOpacity; }
            set
            {
                contolPointOpacity = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ContolPointOpacity"));
            }
        }

        /// <summary>
        /// The field is set before CreateHighData because the builder reads HighValue. With a span
        /// of 0 to 10 and a value of 5, the line becomes (0,5), (10,5).
        /// </summary>
        public double HighValue
        {
            get { return mHighValue; }
            set
            {
                mHighValue = value;
                CreateHighData();
                OnPropertyChanged(new PropertyChangedEventArgs("HighValue"));
            }
        }

        /// <summary>
        /// Mirrors HighValue for the low line.
        /// </summary>
        public double LowValue
        {
            get { return mLowValue; }
            set
            {
                mLowValue = value;
                CreateLowData();
                OnPropertyChanged(new PropertyChangedEventArgs("LowValue"));
            }
        }

        public string HighLowStyle
        {
            get { return mHighLowStyle; }
            set
            {
                mHighLowStyle = value;
                OnPropertyChanged(new PropertyChangedEventArgs("HighLowStyle"));
            }
        }

        public int HighLowThickness
        {
            get { return mHighLowThickness; }
            set
            {
                mHighLowThickness = value;
                OnPropertyChanged(new PropertyChangedEventArgs("HighLowThickness"));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so callers can raise a notification for any name. Nothing is raised when no
        /// handler is attached or NotifyChanged is false.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null && NotifyChanged)
            {
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Needs XData set, or it throws a NullReferenceException. It takes the span from the axis
        /// range, then rebuilds both lines at the current HighValue and LowValue.
        /// </summary>
        public void InitialiseHighLowData()
        {
            mMinX = XData.Start;
            mMaxX = XData.End;
            CreateHighData();
            CreateLowData();
        }


        /// <summary>
        /// Two new points replace the old ones, so after this runs the collection holds exactly the
        /// start and end of the line.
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

        /// <summary>
        /// Sets the span to the given range and rebuilds both lines; for example, 2 and 4 make both
        /// run from x 2 to x 4 at their current values.
        /// </summary>
        public void fixHighLowForZoom(double minX, double maxX)
        {
            mMinX = minX;
            mMaxX = maxX;
            CreateHighData();
            CreateLowData();
        }
    }

    /// <summary>
    /// The base constructor runs first, so NotifyChanged is already true when Title is set. No
    /// handler can be attached yet, so nothing is raised.
    /// </summary>
    internal class XmlTitlesDTO : TitlesDTO
    {
        public XmlTitlesDTO(string title)
        {
            Title = title;
        }
    }
}
