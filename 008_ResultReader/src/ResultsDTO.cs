using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
#pragma warning disable CS1591
namespace ResultReader.DTO
{
    /// <summary>
    /// DTO Object class for Results data
    /// </summary>
    public class ResultsDTO : INotifyPropertyChanged
    {
        #region fields
        private ObservableCollection<RoisDTO> mRoisCollection; //ROis collection for time component graphs
        private ObservableCollection<MovieRoisDTO> mMovieRoisCollection; //ROis collection for movie variables
        private string mFilePath; //filepath of the Results File
        /// <summary>
        /// The time tree (RoisDTO) and the distance tree (MovieRoisDTO) keep separate state. The
        /// M-prefixed fields belong to the distance side.
        /// </summary>
        private Boolean? previous = true; //to determine if all are selected for time based Rois components
        private Boolean? mPrevious = true; //to determine if all are selected for distance based Rois components
        private Boolean? allSelected = true; //to determine if all time pipe ROIs are selected
        private Boolean? allMSelected = true; //to determine if all distance pipe ROIs are selected
        private int numberSelected; //keeps track of the number of time based time ROIs selected
        private int numberMSelected; //keeps track of the number of distance based ROIs selected 
        private int totalSelected; //Total number of Time Pipe ROIs titles selected 
        private int totalMSelected; //Total number of Movie/Distance  Pipe ROIs titles selected 
        #endregion

        #region properties
        /// <summary>
        /// gets of sets the Pipe observable collection of time ROI objects within the Results file 
        /// </summary>
        public ObservableCollection<RoisDTO> RoisCollection
        {
            get { return mRoisCollection; }
            set
            {
                mRoisCollection = value;
                // A null collection throws at Count. The count assumes every ROI is selected,
                // regardless of the ROIs' actual state.
                numberSelected = mRoisCollection.Count; //default to all are ROIS are selected.
                totalSelected = 0;
                foreach (RoisDTO roi in mRoisCollection) //aggregated selection of ROIs to determine how things should be displayed on the tree.
                {
                    // The handler is attached on every set, so reassigning items that are already
                    // attached makes each of their events run twice.
                    roi.PropertyChanged += rois_PropertyChanged; //detects if any property has been changed, then they will be decided upon in the Title_PropertyChanged function
                    // This first total counts every title, drawn or not, while later updates sum
                    // each ROI's NumberSelected. Two ROIs with 4 and 3 titles start as "Time
                    // Results (7)".
                    totalSelected += roi.Titles.Count; //adds the number of titles within the ROI title
                }
                // TimeTitle is an auto-property, so this assignment raises no change event; only
                // the later update raises "TimeTitle".
                TimeTitle = "Time Results (" + totalSelected.ToString() + ")";  //updates the tree view if time ROIs are selected or not.
            }
        }

        /// <summary>
        /// gets or sets the time results ROI titles
        /// </summary>
        public string TimeTitle { get; set; }

        /// <summary>
        /// gets or sets the distance results ROI titles
        /// </summary>
        public string DistTitle { get; set; }

        /// <summary>
        /// Keeps the time-tree counters in step with the RoisDTO children. "AllSelected" changes
        /// the ROI count and the aggregate state; "NumberSelected" changes the title total.
        /// </summary>
        private void rois_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AllSelected") //if property changed was "AllSelected"
            {
                RoisDTO pipeRois = sender as RoisDTO; //converts the sender to type RoisDTO
                // A partly selected ROI moves the count toward the middle. From 0 it becomes 1.
                // From a full count it drops by one, except with a single ROI, where 1 is kept.
                if (pipeRois.AllSelected == null) //if the ROI is partly selected
                {
                    if (numberSelected == 0)
                    {
                        numberSelected++;
                    } 
                    else if (numberSelected == mRoisCollection.Count && mRoisCollection.Count>1) //if every ROI was counted as selected and there is more than one ROI in the collection, then minus 1
                    {
                        numberSelected--;
                    }
                } //end if the ROI is partly selected
                else if (pipeRois.AllSelected == true && numberSelected != (mRoisCollection.Count)) //if the ROI is selected and number selected does not equal the number of ROIs in the collection
                {
                    numberSelected++;
                } //end if the ROI is selected and number selected does not equal the number of ROIs in the collection
                else if (pipeRois.AllSelected == false && numberSelected != 0) //if the ROI is NOT selected and number selected is not empty
                {
                    numberSelected--;
                } //end if the ROI is NOT selected and number selected is not empty
                // Saved before the rescore so "AllSelected" is raised only on a real change of the
                // aggregate state.
                previous = allSelected; //update the previous value from the allSelected
                #region recheck AllSelected property
                // Each fully selected ROI scores 2 and each partial one scores 1. Two full and one
                // partial out of three give 5, not 6, so the result is partial. Only 0 means none.
                int isSelected = 0; //informs if all are selected or not
                foreach (RoisDTO roi in mRoisCollection) //for each piperoi in the list of piperois
                {
                    if (roi.AllSelected == true) //if the piperoi is selected
                    {
                        isSelected += 2;
                    } //end if piperoi is selected
                    else if (roi.AllSelected == null) //if the piperoi is partly selected
                    {
                        isSelected++;
                    } //end if piperoi is partly selected
                } //end for each piperoi in the list of piperois
                // An empty collection scores 0 against 2 × 0 and therefore counts as all selected.
                if (isSelected == (2 * mRoisCollection.Count)) //if everything is selected. There needs to be n2 because 2 increments go toward determining if a roi is selected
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
                if (allSelected != previous) //if allSelected is not equal to previous
                {
                    this.OnPropertyChanged(new PropertyChangedEventArgs("AllSelected")); //trigger "AllSelected" to update elsewhere
                } //end if allSelected is not equal to previous
            } //end if property changed was "AllSelected"

            //RESULTS CALLING FOR TREE if main ROI NumberSelected has changed
            else if (e.PropertyName == "NumberSelected") //if the inner ROI Number Selected has changed, update the time results title.
            {
                // Rebuilt from every ROI instead of adjusted, so the title always matches the sum
                // of the ROIs' NumberSelected.
                totalSelected = 0; //clear the total titled
                foreach(RoisDTO roi in mRoisCollection)
                {
                    totalSelected += roi.NumberSelected;
                }
                TimeTitle = "Time Results (" + totalSelected.ToString() + ")";  //sets the title for Rois
                // TimeTitle is an auto-property, so the event has to be raised by hand.
                this.OnPropertyChanged(new PropertyChangedEventArgs("TimeTitle")); //trigger "TimeTitle" to update elsewhere and the total selected helps with the Tree view title update
            } //end if the inner ROI Number Selected has changed
        }
        
        /// <summary>
        /// gets the previous selected state of the MainROIs. Needed as the framework does not keep embedded properties as two way updates
        /// </summary>
        public Boolean? Previous
        {
            get { return previous; }
        }
        /// <summary>
        /// gets the Previous selected state of the MainROIs. Needed as the framework does not keep embedded properties as two way updates
        /// </summary>
        public Boolean? MPrevious
        {
            get { return mPrevious; }
        }
        /// <summary>
        /// gets of sets the Pipe observable collection of distance ROI objects within the Results file 
        /// </summary>
        public ObservableCollection<MovieRoisDTO> MovieRoisCollection
        { 
            get { return mMovieRoisCollection; }
            set
            {
                mMovieRoisCollection = value;
                // As on the time side, a null collection throws and the count assumes every ROI is
                // selected.
                numberMSelected = mMovieRoisCollection.Count; //all are selected
                totalMSelected = 0;
                foreach (MovieRoisDTO roi in mMovieRoisCollection) //aggregate of ROIs to determine what state things should be displayed on the tree
                {
                    roi.PropertyChanged += mRois_PropertyChanged; //detects any property changes
                    // Unlike the time side, the start value already uses each MovieRoisDTO's
                    // TotalSelected. ROIs with 2 and 5 selected entries give "Distance Results
                    // (7)".
                    totalMSelected += roi.TotalSelected; //adds the ROis to the total titles selected
                }
                DistTitle = "Distance Results (" + totalMSelected.ToString() + ")"; //Returns the tree title
            }
        }

        /// <summary>
        /// Same logic as rois_PropertyChanged, applied to the M-prefixed counters. The total reacts
        /// to "TotalSelected", which MovieRoisDTO raises after any entry change.
        /// </summary>
        private void mRois_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AllSelected") //if property changed was "AllSelected"
            {
                MovieRoisDTO pipeRois = sender as MovieRoisDTO; //converts the sender to type MovieRoisDTO
                if (pipeRois.AllSelected == null) //if the ROI is partly selected
                {
                    if (numberMSelected == 0)
                    {
                        numberMSelected++;
                    }
                    else if (numberMSelected == mMovieRoisCollection.Count && mMovieRoisCollection.Count > 1) //if every ROI was counted as selected and there is more than one ROI in the collection, then minus 1
                    {
                        numberMSelected--;
                    }
                } //end if the ROI is partly selected
                else if (pipeRois.AllSelected == true && numberMSelected != (mMovieRoisCollection.Count)) //if the ROI is selected and number selected does not equal the number of ROIs in the collection
                {
                    numberMSelected++;
                } //end if the ROI is selected and number selected does not equal the number of ROIs in the collection
                else if (pipeRois.AllSelected == false && numberMSelected != 0) //if the ROI is NOT selected and number selected is not empty
                {
                    numberMSelected--;
                } //end if the ROI is NOT selected and number selected is not empty
                mPrevious = allMSelected; //update the previous value from the allSelected
                #region recheck AllSelected property
                int isSelected = 0; //informs if all are selected or not
                foreach (MovieRoisDTO mroi in mMovieRoisCollection) //for each piperoi in the list of piperois
                {
                    if (mroi.AllSelected == true) //if the piperoi is selected
                    {
                        isSelected += 2;
                    } //end if piperoi is selected
                    else if (mroi.AllSelected == null) //if the piperoi is partly selected
                    {
                        isSelected++;
                    } //end if piperoi is partly selected
                } //end for each piperoi in the list of piperois
                // An empty collection scores 0 against 2 × 0 and counts as all selected.
                if (isSelected == (2 * mMovieRoisCollection.Count)) //if everything is selected. There needs to be n2 because 2 increments go toward determining if a roi is selected
                {
                    allMSelected = true;
                } //end if everything is selected
                else if (isSelected == 0) //if nothing is selected
                {
                    allMSelected = false;
                } //end if nothing is selected
                else //must be partly selected
                {
                    allMSelected = null;
                } //end if partly selected
                #endregion recheck AllSelected bool
                if (allMSelected != mPrevious) //if allSelected is not equal to previous
                {
                    // The name raised is that of the distance-side property, "AllMSelected", not
                    // "AllSelected".
                    this.OnPropertyChanged(new PropertyChangedEventArgs("AllMSelected")); //trigger "AllMSelected" to update elsewhere
                } //end if allSelected is not equal to previous
            } //end if property changed was "AllSelected"

            //RESULTS CALLING FOR TREE if main ROI TotalSelected has changed
            else if (e.PropertyName == "TotalSelected") //if the inner ROI TotalSelected has changed, update the distance results title.
            {
                totalMSelected = 0; //clear the total titled selected to 0 for distance
                foreach (MovieRoisDTO roi in mMovieRoisCollection)
                {
                    totalMSelected += roi.TotalSelected;
                }
                DistTitle = "Distance Results (" + totalMSelected.ToString() + ")"; //adds the distance results
                // DistTitle is an auto-property, so the event has to be raised by hand.
                this.OnPropertyChanged(new PropertyChangedEventArgs("DistTitle")); //trigger "DistTitle" to update elsewhere and the total selected helps with the Tree view title update
            }
        }
        /// <summary>
        /// gets or sets the file path of the Results database
        /// </summary>
        public string FilePath
        {
            get { return mFilePath; }
            set { mFilePath = value; }
        }
        /// <summary>
        /// gets the numberSelected
        /// </summary>
        public int NumberSelected
        {
            get { return numberSelected; }
        }
        /// <summary>
        /// gets the number of distance selected
        /// </summary>
        public int NumberMSelected
        {
            get { return numberMSelected; }
        }
        /// <summary>
        /// gets the total selected for Time results roi. this is the titles within the roi, not the number of Pipe ROIs selected
        /// </summary>
        public int TotalSelected
        {
            get { return totalSelected; }
        }
        /// <summary>
        /// gets the total seleced for distance results roi. this is the titles within the roi, not the number of Pipe ROIs selected
        /// </summary>
        public int TotalMSelected
        {
            get { return totalMSelected; }
        }
        /// <summary>
        /// gets or sets the seleected state of all ROIs Time selected
        /// </summary>
        public Boolean? AllSelected
        {
            get { return allSelected; }
            set
            {
                // Null, the third state, is ignored. allSelected is not stored here; it changes
                // only as children report back through rois_PropertyChanged.
                if (value.HasValue)
                {
                    select(value.Value);
                }
            }
        }
        /// <summary>
        /// gets or sets the seleected state of all ROIs Movie selected
        /// </summary>
        public Boolean? AllMSelected
        {
            get { return allMSelected; }
            set
            {
                // Null is ignored here too. allMSelected follows mRois_PropertyChanged, not this
                // setter.
                if (value.HasValue)
                {
                    mSelect(value.Value);
                }
            }
        }
        /// <summary>
        /// Determines the selected state of time-based RoisDTO
        /// </summary>
        private void select(Boolean value)
        {
            if (value) //if select all titles, select all chart checkmarks
            {
                // The count is set before the children change, so their reported events hit the
                // guards and leave it as set.
                numberSelected = mRoisCollection.Count;
            } //end if select all titles, select all chart checkmarks
            else //otherwise select none of the chart checkmarks
            {
                numberSelected = 0;
            } //end otherwise select none of the chart checkmarks
            foreach (RoisDTO ROI in RoisCollection)
            {
                // ROIs already in the target state are skipped and raise nothing. RoisDTO's own
                // setter also drops a value equal to its current state.
                if (ROI.AllSelected != value || ROI.AllSelected == null)
                {
                    ROI.AllSelected = value;
                }
            }
        }

        /// <summary>
        /// Determines the selected state of distance-based RoisDTO
        /// </summary>
        /// <param name="value"></param>
        private void mSelect(Boolean value)
        {
            if (value) //if select all titles, select all chart checkmarks
            {
                numberMSelected = mMovieRoisCollection.Count;
            } //end if select all titles, select all chart checkmarks
            else //otherwise select none of the chart checkmarks
            {
                numberMSelected = 0;
            } //end otherwise select none of the chart checkmarks
            foreach (MovieRoisDTO mROI in MovieRoisCollection)
            {
                // Skipped children raise nothing; if none change, allMSelected keeps its old
                // value.
                if (mROI.AllSelected != value || mROI.AllSelected == null)
                {
                    mROI.AllSelected = value;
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
        /// <param name="e"></param>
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
}
