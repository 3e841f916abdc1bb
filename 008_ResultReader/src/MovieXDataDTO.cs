using System;
using System.ComponentModel;

namespace ResultReader.DTO
{
    /// <summary>
    /// DTO Class for MovieXData (MovieROIs assoicated with the Experiment and Pipe 
    /// </summary>
    public class MovieXDataDTO : INotifyPropertyChanged
    {
        #region fields
        /// <summary>
        /// Private property for primary key of the MovieROIs
        /// </summary>
        private int mMovieRoisPk = -1;

        /// <summary>
        /// private variable for the title of the x-data
        /// </summary>
        private string mTitle = "";

        /// <summary>
        /// private variable for the number of data items in the set.
        /// </summary>
        private int mNumberOfDataItemsInSet = -1;
        /// <summary>
        /// private variable for the length of the pipe
        /// </summary>
        private double mPipeLength = -1;

        #endregion

        #region "Pipe ROIs properties"

        /// <summary>
        /// Gets or sets the primary key property of the movieROIs
        /// </summary>
        public int MovieRoisPk
        {
            // Starts at -1 until a key is assigned.
            get { return mMovieRoisPk; }
            set
            {
                mMovieRoisPk = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("MovieRoisPk"));
            }
        }
        /// <summary>
        /// Gets or sets the title assoicated with the ROIs object. This is the title the will be displayed within the ROI selection TreeView
        /// </summary>
        public String Title
        {
            get { return mTitle; }
            set
            {
                mTitle = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Title"));
            }
        }
        /// <summary>
        /// Gets or sets the number of data items in the set of x-data values
        /// </summary>
        public int NumberOfDataItemsInSet
        {
            get { return mNumberOfDataItemsInSet; }
            set
            {
                // Any int is stored, negatives included; -1 is the initial value.
                mNumberOfDataItemsInSet = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("NumberOfDataItemsInSet"));
            }
        }
        /// <summary>
        /// Gets or sets the original pipe length of X-Data values
        /// </summary>
        public double PipeLength
        {
            get { return mPipeLength; }
            set
            {
                // Stored as given without a range check; -1 is the initial value.
                mPipeLength = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("PipeLength"));
            }
        }
        /// <summary>
        /// event for PropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// subscribes and triggers the event PropertyChanged
        /// </summary>
        /// <param name="e"></param> event property passed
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
