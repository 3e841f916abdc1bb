using ResultReader.DTO;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace ResultReader.DTO
{
    /// <summary>
    /// DTO object class for data associated with movie regions of interest
    /// Movie ROIs are by pipe (pipe ROIs will be flame, externalFlammableGas, tubeTemp, tubeWall) and experiment (flashfire)                                                       
    /// </summary>
    public class MovieRoisDTO : INotifyPropertyChanged
    {
        #region fields
        private ResultsDTO mResults; //Results object for the experiment
        private MovieTimeDTO mTime; //MovieTime object to house the time that the movie ROI will with correspond to.
        private ObservableCollection<MovieXDataDTO> mXData; //ObservableCollection of MovieXDataDTO objects that store the X data.
        private ObservableCollection<MovieTitlesDTO> mTitles; //ObservableCollection of MovieTitlesDTO that store the titles associated with the X data. Titles represent the DimensionData
        /// <summary>
        /// private Primary Key of the MovieRois model
        /// </summary>
        private int mPK;
        /// <summary>
        /// private property of the Title of the movie roi.  
        /// </summary>
        private string mTitle = "Pipe ";
        /// <summary>
        /// private property containing the numerical piece of the title of the movie roi.
        /// </summary>
        private string mPipeNumber;
        /// <summary>
        /// total number of chart entries selected within the titles of the movie roi
        /// </summary>
        private int totalSelected;
        /// <summary>
        /// Counts titles treated as selected, kept between 0 and mTitles.Count. A partly selected
        /// title may or may not be counted; see title_PropertyChanged.
        /// </summary>
        private int numberSelected;
        /// <summary>
        /// previous property to indicate all-selected state of ROIs title
        /// </summary>
        private Boolean? previous = true;
        /// <summary>
        /// determinant property to indicate all-selected state of ROIs title
        /// </summary>
        private Boolean? allSelected = true;
        /// <summary>
        /// string compare of type string to capture the type of pipeROIs
        /// </summary>
        private string _CompLabel = "";
        #endregion
        #region constructors
        /// <summary>
        /// Constructor for movieRoisDTO
        /// </summary>
        public MovieRoisDTO()
        {

        }
        /// <summary>
        /// Constructor for movieRoisDTO to create title
        /// </summary>
        /// <param name="label"></param> label
        public MovieRoisDTO(string label)
        {
            // mTitle already starts as "Pipe ", so the label is appended to it. Title later adds
            // PipeNumber: label "flame" with pipe number "3" reads back as "Pipe flame3".
            _CompLabel = label;
            mTitle += _CompLabel;
        }
        #endregion
        #region properties
        /// <summary>
        /// Gets or sets the title assoicated with the ROIs object. This is the title the will be displayed within the ROI selection TreeView
        /// </summary>
        public string Title
        {
            // The getter always appends mPipeNumber, so a value set through Title comes back with
            // the pipe number on the end. A change to PipeNumber raises only "PipeNumber", not
            // "Title".
            get { return mTitle + mPipeNumber; }
            set
            {
                mTitle = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Title"));
            }
        }
        /// <summary>
        /// Gets or sets the results object.
        /// </summary>
        public ResultsDTO Results
        {
            get { return mResults; }
            set { mResults = value; }
        }
        /// <summary>
        /// Gets or sets the movieTimeDTO object.
        /// </summary>
        public MovieTimeDTO Time
        {
            get { return mTime; }
            set { mTime = value; }
        }
        /// <summary>
        /// Gets or sets the ObservableCollection of MovieXDataDTO objects.
        /// </summary>
        public ObservableCollection<MovieXDataDTO> XData
        {
            get { return mXData; }
            set { mXData = value; }
        }
        /// <summary>
        /// Gets or sets the ObservableCollection of MovieTitlesDTO objects.
        /// </summary>
        public ObservableCollection<MovieTitlesDTO> Titles
        {
            get { return mTitles; }
            set {
                // A null collection throws at Count. The count starts as if every title were
                // selected, whatever the titles' own states are.
                mTitles = value;
                numberSelected = mTitles.Count; //default to all are ROIS are selected.
                totalSelected = 0;
                foreach (MovieTitlesDTO roi in mTitles) //aggregated selection of ROIs to determine how things should be displayed on the tree.
                {
                    // The handler is attached on every set, so assigning items that are already
                    // attached makes each of their events run twice.
                    roi.PropertyChanged += title_PropertyChanged; //detects if any property has been changed, then they will be decided upon in the Title_PropertyChanged function
                    // Unlike the count above, this total is the real sum of the chart entries
                    // drawn in each title.
                    totalSelected += roi.NumberSelected; //add up the number of total selected titles within object
                }
                this.OnPropertyChanged(new PropertyChangedEventArgs("Titles"));
            }
        }
        /// <summary>
        /// Function to handle when a property value has been changed
        /// </summary>
        /// <param name="sender"></param> title data
        /// <param name="e"></param> property detection event args
        private void title_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AllSelected") //if property changed was "AllSelected"
            {
                MovieTitlesDTO movieTitle = sender as MovieTitlesDTO; //converts the sender to type MovieTitlesDTO
                // A partly selected title moves the count toward the middle. From 0 it becomes 1.
                // From a full count it drops by one, except with a single title, where 1 is kept.
                if (movieTitle.AllSelected == null) //if the title is partly selected
                {
                    if (numberSelected == 0)
                    {
                        numberSelected++;
                    }
                    else if (numberSelected == mTitles.Count && mTitles.Count > 1) //if every title was counted as selected and there is more than one title, then minus 1
                    {
                        numberSelected--;
                    }
                } //end if the title is partly selected
                else if (movieTitle.AllSelected == true && numberSelected != (mTitles.Count)) //if the title is selected and number selected does not equal the number of titles in the collection
                {
                    numberSelected++;
                } //end if the title is selected and number selected does not equal the number of titles in the collection
                else if (movieTitle.AllSelected == false && numberSelected != 0) //if the title is NOT selected and number selected is not empty
                {
                    numberSelected--;
                } //end if the title is NOT selected and number selected is not empty
                // Saved before the rescore so that only a real change of the aggregate state
                // raises "AllSelected".
                previous = allSelected; //update the previous value from the allSelected
                #region recheck AllSelected property
                // Each fully selected title scores 2 and each partly selected one scores 1. Three
                // titles with two full and one partial give 5, not 6, so the state is partial.
                // Only a score of 0 means none.
                int isSelected = 0; //informs if all titles are selected or not
                foreach (MovieTitlesDTO title in mTitles) //for each title in the list of titles for the pipe roi
                {
                    if (title.AllSelected == true) //if the title is selected
                    {
                        isSelected += 2;
                    } //end if title is selected
                    else if (title.AllSelected == null) //if the title is partly selected
                    {
                        isSelected++;
                    } //end if title is partly selected
                } //end for each title in the list of titles
                // With no titles both sides are 0, so an empty collection counts as all selected.
                if (isSelected == (2 * mTitles.Count)) //if everything is selected. There needs to be n2 because 2 increments go toward determining if a title is selected
                {
                    allSelected = true;
                } //end if everything is selected
                else if (isSelected == 0) //if nothing is selected
                {
                    allSelected = false;
                } //end if nothing is selected
                else //must be partly selected
                {
                    allSelected = null;
                } //end if partly selected
                #endregion recheck AllSelected bool
                // ResultsDTO listens for this name and adjusts its own count, so the event is
                // raised only on a transition, not on every child change.
                if (allSelected != previous) //if allSelected is not equal to previous
                {
                    this.OnPropertyChanged(new PropertyChangedEventArgs("AllSelected")); //trigger "AllSelected" to update elsewhere
                } //end if allSelected is not equal to previous
            } //end if property changed was "AllSelected"

            //RESULTS CALLING FOR TREE if title NumberSelected has changed
            else if (e.PropertyName == "NumberSelected") //if the inner title Number Selected has changed, the ResultsDTO updates its titles when the total selected changes.
            {
                // Rebuilt from every title rather than adjusted by a difference, so the total
                // always equals the sum of the titles' NumberSelected.
                totalSelected = 0;
                foreach (MovieTitlesDTO title in Titles)
                {
                    totalSelected += title.NumberSelected;
                }
                // ResultsDTO rebuilds its distance title when it sees "TotalSelected".
                this.OnPropertyChanged(new PropertyChangedEventArgs("TotalSelected")); //trigger "TotalSelected" to update elsewhere and the total selected helps with the Tree view title update
            } //end if the inner title Number Selected has changed
        }

        /// <summary>
        /// Gets or sets the Primary Key field of the MovieRoisDTO object
        /// </summary>
        public int PK
        {
            get { return mPK; }
            set
            {
                mPK = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("PK"));
            }
        }
        /// <summary>
        /// Gets or sets the pipe number the movie roi is associated with.
        /// </summary>
        public string PipeNumber
        {
            get { return mPipeNumber; }
            set
            {
                mPipeNumber = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("PipeNumber"));
            }

        }
        /// <summary>
        /// gets the total number of ROIs selected
        /// </summary>
        public int TotalSelected
        {
            get { return totalSelected; }
        }
        /// <summary>
        /// gets the total number of main ROIs selected
        /// </summary>
        public int NumberSelected
        {
            get { return numberSelected; }
        }
        /// <summary>
        /// gets the previous selected state of the MainROIs. Needed as the framework does not keep embedded properties as two way updates
        /// </summary>
        public Boolean? Previous
        {
            get { return previous; }
        }
        /// <summary>
        /// gets or sets the all-selected state of the titles of a MovieRoisDTO object
        /// </summary>
        public Boolean? AllSelected
        {
            get { return allSelected; }
            set
            {
                // Null, the checkbox's third state, is ignored. The setter does not store the
                // value; allSelected changes only through the child events in
                // title_PropertyChanged.
                if (value.HasValue)
                {
                    select(value.Value);
                }
            }
        }
        /// <summary>
        /// select function used to refresh the select state of titles upon selecting of the MainROI
        /// </summary>
        /// <param name="value"></param> trigger to know if the title selected state should be flipped
        private void select(Boolean value)
        {
            if (value)
            {
                // The count is set before the children change. Their AllSelected events then hit
                // the guards in title_PropertyChanged and leave it as set, while the rescore there
                // updates allSelected.
                numberSelected = mTitles.Count;
            }
            else
            {
                numberSelected = 0;
            }
            foreach (MovieTitlesDTO title in mTitles)
            {
                // Titles already in the target state are skipped and raise nothing. If none
                // change, allSelected keeps its old value.
                if (title.AllSelected != value || title.AllSelected == null)
                {
                    title.AllSelected = value;
                }
            }
        }
        /// <summary>
        /// Gets the type of Component the ROIs title represents
        /// </summary>
        public string CompLabel
        {
            get { return _CompLabel; }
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
