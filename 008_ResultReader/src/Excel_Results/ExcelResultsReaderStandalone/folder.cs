/*
 * Holds a folder path for data binding and derives a shortened display form that keeps the root
 * and the last part of the path. Setting Path also sets ShortPath, whose setter builds the short
 * form and raises PropertyChanged for ShortPath only.
 */
using System;
using System.IO;
using System.ComponentModel;

namespace ExcelResultsReaderStandalone
{
    // The class implements the INotifyPropertyChanged interface 
    // in the System.ComponentModel namespace and provides the 
    // path of a folder and a shortened form of it for display. 
    public class folder : INotifyPropertyChanged
    {
        private string path;
        private string shortPath;

        public folder()
        {
            path = "";
        }

        public string Path
        {
            get { return path; }
            set
            {
                path = value;
                ShortPath = value;
            }
        }

        public string ShortPath
        {
            get
            {
                return shortPath;
            }
            set
            {
                // Example: "C:\a\b\out.csv" has root "C:\" and directory "C:\a\b", so the short
                // form is "C:\...\out.csv". A file directly under the root keeps the full path,
                // and so does a bare root, whose directory is null. An empty value gives null. The
                // replacement is made inside the stored path field, which equals value when set
                // through Path.
                if (value != "")
                {
                    string valRoot = System.IO.Path.GetPathRoot(value);
                    string valDir = System.IO.Path.GetDirectoryName(value);
                    if (valDir != null)
                    {
                        if (!valRoot.Equals(valDir))
                        {
                            shortPath = path.Replace(valDir, valRoot + "...");
                        }
                        else
                        {
                            shortPath = path;
                        }
                    }
                    else
                    {
                        shortPath = path;
                    }
                }
                else { shortPath = null; }
                this.OnPropertyChanged(new PropertyChangedEventArgs("ShortPath")); 
            }
        }

        // Create the OnPropertyChanged method to raise the event 
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this,e);
            }
        }
    }
}
