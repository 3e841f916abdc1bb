using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
#pragma warning disable CS1591
namespace ResultReader.DTO
{
    /// <summary>
    /// DTO (Data Transfer) class associated with component Regions of Intereset. RoisDTO hold the object data for Components (parse the flame, tubewall) 
    /// </summary>
    public class RoisDTO : INotifyPropertyChanged
    {
        #region fields
        /// <summary>
        /// Collection of time based TitlesDTO objects associated with the RoisDTO object. 
        /// </summary>
        private ObservableCollection<TitlesDTO> mTitles;
        /// <summary>
        /// Title of the ROI
        /// </summary>
        private string mTitle;
        /// <summary>
        /// Results object template to hold time based data
        /// </summary>
        private ResultsDTO mResults;
        /// <summary>
        /// primary key of the roi
        /// </summary>
        private int mPK;
        /// <summary>
        /// boolean to inform the tool if the ROI exists on the chart 
        /// </summary>
        public bool userChecked;
        /// <summary>
        /// NULLABLE boolean property that represents all selected ROIs check box
        /// </summary>
        private Boolean? allSelected = true;

        /// <summary>
        /// holds the number of total ROIs selected
        /// </summary>
        private int numberSelected;

        /// <summary>
        /// previous property to indicate all-selected state of ROIs
        /// </summary>
        private Boolean? previous = true;
        /// <summary>
        /// private comp name
        /// </summary>
        private string _CompName = "";
        /// <summary>
        /// private comp label
        /// </summary>
        private string _CompLabel = "";
        #endregion
        #region constructors
        /// <summary>
        /// Constructor for RoisDTO object
        /// </summary>
        /// <param name="name">The name of the ROIs</param>
        /// <param name="label">The component label the ROIs encapsulate</param>
        public RoisDTO(string name, string label)
        {
            _CompName = name; //set compName
            _CompLabel = label; //set compLabel
            // Name "A" and label "B" give "All variables of A B". The parameterless constructor
            // leaves mTitle null and both comp strings empty.
            mTitle = "All variables of " + _CompName + " " + _CompLabel;
        }
        /// <summary>
        /// Secondary default RoisDTO constructor
        /// </summary>
        public RoisDTO()
        {

        }
        #endregion
        #region properties
        /// <summary>
        /// Gets or sets the Results Object assoicated with the ROIs.
        /// </summary>
        public ResultsDTO Results
        {
            get { return mResults; }
            set { mResults = value; }
        }
        /// <summary>
        /// Gets or sets the primary key of the RoisDTO object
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
        /// <summary>
        /// gets or sets the titles DTO (Data Transfer Object) of the ROI
        /// </summary>
        public ObservableCollection<TitlesDTO> Titles
        {
            get { return mTitles; }
            set
            {
                mTitles = value;
                // A null collection throws at Count. The count assumes all titles are drawn,
                // whatever their IsDrawn values. No "NumberSelected" is raised here, so ResultsDTO
                // keeps the total it computed from Titles.Count.
                numberSelected = mTitles.Count; //default to all are ROIS are selected.
                foreach (TitlesDTO title in mTitles) //aggregated selection of ROIs to determine how things should be displayed on the tree.
                {
                    // The handler is attached on every set, so assigning items that are already
                    // attached makes each of their events run twice.
                    title.PropertyChanged += title_PropertyChanged; //detects if any property has been changed, then they will be decided upon in the Title_PropertyChanged function
                }                
                this.OnPropertyChanged(new PropertyChangedEventArgs("Titles"));
            }
        }
        private void title_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsDrawn") //if the drawn state of a title has changed, update the number selected.
            {
                TitlesDTO title = sender as TitlesDTO;
                // These guards keep numberSelected between 0 and mTitles.Count. select() sets the
                // final count first, so the events it triggers leave it unchanged.
                if (title.IsDrawn == true && numberSelected != mTitles.Count)
                {
                    numberSelected++;
                }
                else if (title.IsDrawn == false && numberSelected != 0)
                {
                    numberSelected--;
                }
                // Saved before recomputing so "AllSelected" is raised only on a real change.
                // ResultsDTO reacts to that name.
                previous = allSelected; //update the previous value from the allSelected
                // A count equal to the size means all, 0 means none, anything between means
                // partial; 2 of 5 drawn gives null. With no titles the first test wins, so empty
                // counts as all.
                if (numberSelected == mTitles.Count)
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
                // Raised on every IsDrawn event, even when the count did not move. ResultsDTO
                // rebuilds TimeTitle from it.
                this.OnPropertyChanged(new PropertyChangedEventArgs("NumberSelected"));
            }
        }
        /// <summary>
        /// gets the numberSelected
        /// </summary>
        public int NumberSelected
        {
            get { return numberSelected; }
        }

        /// <summary>
        /// gets or sets the seleected state of all ROIs
        /// </summary>
        public Boolean? AllSelected
        {
            get { return allSelected; }
            set
            {
                if (value.HasValue)
                {
                    // Unlike the other DTOs, a value equal to the current state is dropped, so
                    // select() runs only on a change. From the partial state, either true or false
                    // runs it.
                    if (value != allSelected)
                    {
                        select(value.Value);
                    }
                }
            }
        }
        /// <summary>
        /// gets the previous selected state of the MainROIs. Needed as the framework does not keep embedded properties as two way updates
        /// </summary>
        public Boolean? Previous
        {
            get { return previous; }
        }

        /// <summary>
        /// select function used to refresh the select state of ROIs upon selecting of the mainROI
        /// </summary>
        /// <param name="value"></param> 
        private void select(Boolean value)
        {
            if (value) //if select all titles, select all chart checkmarks
            {
                numberSelected = mTitles.Count;
            } //end if select all titles, select all chart checkmarks
            else //otherwise select none of the chart checkmarks
            {
                numberSelected = 0;
            } //end otherwise select none of the chart checkmarks
            // Each flipped title raises IsDrawn back into title_PropertyChanged, which recomputes
            // allSelected. Titles already in the target state raise nothing.
            foreach (TitlesDTO title in Titles)
            {
                if (title.IsDrawn != value)
                {
                    title.IsDrawn = value;
                }
            }
        }
        /// <summary>
        /// gets the type of Component the ROIs represent
        /// </summary>
        public string CompName
        {
            get { return _CompName; }
        }
        /// <summary>
        /// gets the type OF Component Label of the ROIs represent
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
}
#pragma warning restore CS1591
