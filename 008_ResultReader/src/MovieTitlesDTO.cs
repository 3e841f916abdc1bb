using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace ResultReader.DTO
{
    /// <summary>
    /// DTO object class for data associated with movie titles which horde the dimension data. 
    /// </summary>
    public class MovieTitlesDTO : INotifyPropertyChanged
    {
        #region fields
        /// <summary>
        /// Private Primary Key property 
        /// </summary>
        private int mPk = -1;
        /// <summary>
        /// MovieRoisDTO object
        /// </summary>
        private MovieRoisDTO mMovieRois;
        /// <summary>
        /// ObservableCollection of TitlesDTO objects that are the component titles associated with the ROIs for X data. Unpreferable to distance graph
        /// </summary>
        private ObservableCollection<TitlesDTO> mDistanceGraphDTO = new ObservableCollection<TitlesDTO>();
        /// <summary>
        /// Private int property to hold the primary key of the movieROIs
        /// </summary>
        private int mMovieRoisPk = -1;
        #endregion
        #region properties
        /// <summary>
        /// Gets the Observable Collection of TitlesDTO objects
        /// </summary>
        public ObservableCollection<TitlesDTO> DistanceGraphDTOs
        {
            // The property is read-only but the collection is mutable. Entries added to it
            // directly, not through Add, get no handler and are not counted.
            get { return mDistanceGraphDTO; }
        }
        /// <summary>
        /// adds a TitlesDTO to the list of titles and attaches change detection to them
        /// </summary>
        /// <param name="title"></param>
        public void Add(TitlesDTO title)
        {
            mDistanceGraphDTO.Add(title);
            title.PropertyChanged += title_PropertyChanged; //detects if its properties change
            // Only drawn entries are counted, so a title built from undrawn entries starts at 0
            // and reads as not selected.
            if (title.IsDrawn)
            {
                numberSelected++;
            }
            previous = allSelected;
            // A count equal to the size means all, 0 means none, anything between means partial; 2
            // drawn of 5 gives null. The first test wins, so one drawn entry of one gives true.
            allSelected = numberSelected == DistanceGraphDTOs.Count ? true : numberSelected == 0 ? false : (Boolean?)null;
            if (allSelected != previous)
            {
                this.OnPropertyChanged(new PropertyChangedEventArgs("AllSelected"));
            }
            // Raised on every Add so MovieRoisDTO can rebuild its TotalSelected.
            this.OnPropertyChanged(new PropertyChangedEventArgs("NumberSelected"));
        }
        /// <summary>
        /// changed detections
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void title_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsDrawn")
            {
                TitlesDTO title = sender as TitlesDTO;
                // These guards keep numberSelected between 0 and the entry count. select() sets
                // the final count first, so the events it causes change nothing here.
                if (title.IsDrawn == true && numberSelected != DistanceGraphDTOs.Count)
                {
                    numberSelected++;
                }
                else if (title.IsDrawn == false && numberSelected != 0)
                {
                    numberSelected--;
                }
                // Saved before recomputing so "AllSelected" fires only when the aggregate state
                // actually changes. MovieRoisDTO reacts to that name.
                previous = allSelected;
                if (numberSelected == DistanceGraphDTOs.Count)
                {
                    allSelected = true;
                }
                else if (numberSelected == 0)
                {
                    allSelected = false;
                }
                else
                {
                    allSelected = null;
                }
                if (allSelected != previous)
                {
                    this.OnPropertyChanged(new PropertyChangedEventArgs("AllSelected"));
                }
                // Raised even when the count stayed the same.
                this.OnPropertyChanged(new PropertyChangedEventArgs("NumberSelected"));
            }            
        }                

        /// <summary>
        /// Gets and sets the primary key of the MovieRoisTitlesDTO model
        /// </summary>
        public int Pk
        {
            get { return mPk; }
            set
            {
                mPk = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Pk"));
            }
        }

        /// <summary>
        /// Gets or sets the movierois object the title belongs to.
        /// </summary>
        public MovieRoisDTO MovieRois
        {
            get { return mMovieRois; }
            set { mMovieRois = value; }
        }

        /// <summary>
        /// Gets and sets the primary key of the MovieRoisDTO model
        /// </summary>
        public int MovieRoisPk
        {
            get { return mMovieRoisPk; }
            set
            {
                mMovieRoisPk = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("MovieRoisPk"));
            }
        }
        #region PropertyChanged functions
        /// <summary>
        /// Gets or sets the title assoicated with the ROIs object. This is the title the will be displayed within the ROI selection TreeView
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
        #endregion


        #region AllSelected Bool

        private string mTitle = "";

        /// <summary>
        /// NULLABLE boolean property that represents all selected ROIs check box
        /// </summary>
        private Boolean? allSelected = true;
        /// <summary>
        /// Gets or sets the all-selected state of the chart entries of a MovieTitlesDTO object
        /// </summary>
        public Boolean? AllSelected
        {
            get { return allSelected; }
            set
            {
                // A null write is ignored. allSelected is never assigned here; it follows from the
                // entries' IsDrawn events.
                if (value.HasValue)
                {
                    select(value.Value);
                }
            }
        }

        #endregion

        #region Number of main selections

        /// <summary>
        /// holds the number of total main ROIs selected
        /// </summary>
        private int numberSelected;

        /// <summary>
        /// gets the numberSelected
        /// </summary>
        public int NumberSelected
        {
            get { return numberSelected; }
        }

        #endregion

        #region Previous

        /// <summary>
        /// previous property to indicate all-selected state of ROIs
        /// </summary>
        private Boolean? previous = true;

        /// <summary>
        /// gets the previous selected state of the MainROIs. Needed as the framework does not keep embedded properties as two way updates
        /// </summary>
        public Boolean? Previous
        {
            get { return previous; }
        }

        #endregion
        #endregion
        #region select
        /// <summary>
        /// select function used to refresh the select state of ROIs upon selecting of the mainROI
        /// </summary>
        /// <param name="value"></param>
        private void select(Boolean value)
        {
            if (value) //if select all titles, select all chart checkmarks
            {
                // The count is set first. Every entry that flips raises IsDrawn back into
                // title_PropertyChanged, which recomputes allSelected.
                numberSelected = DistanceGraphDTOs.Count;
            } //end if select all titles, select all chart checkmarks
            else //otherwise select none of the chart checkmarks
            {
                numberSelected = 0;
            } //end otherwise select none of the chart checkmarks
            foreach (TitlesDTO title in DistanceGraphDTOs)
            {
                // Entries already in the target state raise nothing. If none flip, allSelected is
                // not recomputed.
                if (title.IsDrawn != value)
                {
                    title.IsDrawn = value;
                }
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
        /// <param name="e"></param> event property passed
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The event is null when nothing has subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
        #endregion
    }
#pragma warning restore CS1591
}
