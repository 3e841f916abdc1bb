using System;
using System.ComponentModel;

namespace ResultReader.DTO
{
    /// <summary>
    /// MovieTimeDTO class. Holds the object data for the Time Node of the Movie
    /// </summary>
    public class MovieTimeDTO : INotifyPropertyChanged
    {
        #region fields
        /// <summary>
        /// Holds the time value for the START position
        /// </summary>
        private double mStart;

        /// <summary>
        /// Holds the time value for the END position
        /// </summary>
        private double mEnd;
        /// <summary>
        /// Holds the time value for the INTERVAL position
        /// </summary>
        private double mInterval;
        #endregion
        #region PropertyChanged functions
        /// <summary>
        /// Gets or sets the title assoicated with the MovieTime 
        /// </summary>
        public string Title
        {
            get { return mTitle; }
            set
            {
                mTitle = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Title"));
            }
        }
        

        /// <summary>
        /// Gets or sets the Start time
        /// </summary>
        public double Start
        {
            // Start, End and Interval are stored as given; nothing here relates Start to End or
            // checks the sign of Interval.
            get { return mStart; }
            set
            {
                mStart = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Start"));
            }
        }

        /// <summary>
        /// Gets or sets the End time
        /// </summary>
        public double End
        {
            get { return mEnd; }
            set
            {
                mEnd = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("End"));
            }
        }

        /// <summary>
        /// Gets or sets the Interval
        /// </summary>
        public double Interval
        {
            get { return mInterval; }
            set
            {
                mInterval = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Interval"));
            }
        }
        #endregion
        #region fields

        /// <summary>
        /// Title starts as an empty string rather than null.
        /// </summary>
        private string mTitle = "";

        /// <summary>
        /// NULLABLE boolean property that represents all selected titles check box
        /// </summary>
        private Boolean? allSelected = true;

        #endregion
        #region properties

        /// <summary>
        /// gets the all-selected state of a MovieTimeDTO object; setting it has no effect
        /// </summary>
        public Boolean? AllSelected
        {
            // Always returns true: nothing else writes the field, and the setter discards any
            // value written to it. The time node therefore always reads as fully selected.
            get { return allSelected; }
            set
            {
            }
        }
        
        #endregion
        #region events
        /// <summary>
        /// event for PropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// subscribes and triggers the event PropertyChanged
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The event is null when nothing has subscribed, hence the check.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
        #endregion
    }
#pragma warning restore CS1591
}
