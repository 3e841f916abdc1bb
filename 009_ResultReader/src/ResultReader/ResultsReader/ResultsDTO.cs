using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ResultReader.DTO
{
    /// <summary>
    /// Results DTO contains all loaded information about.plt(or.xml) file. This is data which is read from the file.
    /// </summary>
    public class ResultsDTO : INotifyPropertyChanged
    {
        /// <summary>
        /// The collections start null and are assigned whole. Their setters raise no
        /// PropertyChanged.
        /// </summary>
        private ObservableCollection<RoisDTO> mRoisCollection = null;
        private ObservableCollection<MovieRoisDTO> mMovieRoisCollection = null;
        private ObservableCollection<RoisDTO> mEnvelopeCollection = null;
        private String mFilePath;
        private String mDisplayFilePath;
        
        

        private bool isExpanded = false;

        private ICommand closeResults = null;

        private Dictionary<string, string> unitDic = null;
        
        /// <summary>
        /// The licence and project strings start as empty strings rather than null.
        /// </summary>
        public ResultsDTO()
        {
            LicenseOwner = string.Empty;
            LicenseType = string.Empty;
            KeyNumber = string.Empty;
            MusValidity = string.Empty;
            Version = string.Empty;
            ProjectTitle = string.Empty;
        }

        /// <summary>
        /// Get the Regions of interest (Rois) which are defined in the file. E.G  Z00,Z01, Z02
        /// </summary>
        public ObservableCollection<RoisDTO> RoisCollection
        {
            get
            {
                return mRoisCollection;
            }
            set
            {
                mRoisCollection = value;
            }

        }

        /// <summary>
        /// Get the movie Regions of interest (Rois) which are defined in the file. E.G  Z00,Z01, Z02
        /// </summary>
        public ObservableCollection<MovieRoisDTO> MovieRoisCollection
        {
            get
            {
                return mMovieRoisCollection;
            }
            set
            {
                mMovieRoisCollection = value;
            }

        }

        /// <summary>
        /// Get the envelope Regions of interest (Rois) which are defined in the file. E.G  Envelope
        /// </summary>
        public ObservableCollection<RoisDTO> EnvelopeCollection
        {
            get
            {
                return mEnvelopeCollection;
            }
            set
            {
                mEnvelopeCollection = value;
            }

        }

        /// <summary>
        /// Gets the file path used to load the file.
        /// </summary>
        public String FilePath 
        {
            get
            {
                return mFilePath;
            }
            // FilePath does not notify, unlike DisplayFilePath below. TitlesDTO.FilePath reads
            // this value through its RoisDTO.
            set
            {
                mFilePath = value;
            }

        }

        /// <summary>
        /// Gets the path used to display the file on screen
        /// </summary>
        public String DisplayFilePath 
        {
            get
            {
                return mDisplayFilePath;
            }
            set
            {
                mDisplayFilePath = value;
                OnPropertyChanged(new PropertyChangedEventArgs("DisplayFilePath"));
            }

        }

        
        /// <summary>
        /// The owner details of the license.
        /// </summary>
        public String LicenseOwner { get; set; }

        /// <summary>
        /// The type of the license
        /// </summary>
        public String LicenseType { get; set; }

        /// <summary>
        /// key serial number
        /// </summary>
        public String KeyNumber { get; set; }

        /// <summary>
        /// license validity
        /// </summary>
        public String MusValidity { get; set; }

        /// <summary>
        /// version number
        /// </summary>
        public String Version { get; set; }

        /// <summary>
        /// title of inspection
        /// </summary>
        public String ProjectTitle { get; set; }




        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                isExpanded = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsExpanded"));
            }
        }

        public bool IsXml { get; set; }



        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        public bool Close { get; set; }

        /// <summary>
        /// Created lazily on first read and then reused. It always reports that it can execute.
        /// </summary>
        public ICommand CloseR
        {

            get
            {
                if (closeResults == null)
                {
                    closeResults = new SimpleCommand("Close File",
                        (o) =>
                        {
                            // CloseFile is read when the command runs, not when it is built, so
                            // assigning it later still takes effect. It must be set by then, or
                            // invoking the null delegate throws NullReferenceException.
                            this.CloseFile(this);
                        },
                        (p) =>
                        {
                            return true;
                        }
                     );
                }

                return closeResults;
            }
            // Assigning null makes the next read build a fresh default command.
            set
            {
                closeResults = value;
            }
        }


        public Action<ResultsDTO> CloseFile { get; set; }

        /// <summary>
        /// Starts null. Nothing in this class creates it.
        /// </summary>
        public Dictionary<string, string> UnitDic { 
            get {
                return unitDic;
            }
            set {
                unitDic = value;
            }
        }
    }
}
