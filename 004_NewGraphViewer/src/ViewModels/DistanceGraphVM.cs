/*
 * Drives a show/cancel toggle for animating a movie graph. SelectionChanged enables showing only
 * for a MovieTitlesDTO picked while nothing is playing; ShowGraph clears that flag, sets
 * ShowingMovie and marks the selection drawn, and CancelGraph undoes all three. Every setter
 * raises PropertyChanged, and that raise path also shows a one-time load warning while a movie is
 * playing.
 */
using ResultReader.DTO;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NewGraphViewer.ViewModels
{
    public class DistanceGraphVM : INotifyPropertyChanged
    {
        private bool canShowGraph;
        private bool warningGiven;
        private bool showingMovie;
        /// <summary>
        /// Assigned in SelectionChanged alongside CanShowGraph = true; both commands write IsDrawn
        /// on it.
        /// </summary>
        private MovieTitlesDTO selectedGraph;
        private ICommand showGraph;
        private ICommand cancelGraph;

        public DistanceGraphVM()
        {
        }

        public bool CanShowGraph
        {
            get
            {
                return canShowGraph;
            }
            set
            {
                canShowGraph = value;
                RaisePropertyChanged("CanShowGraph");
            }
        }

        public bool ShowingMovie
        {
            get
            {
                return showingMovie;
            }
            set
            {
                showingMovie = value;
                RaisePropertyChanged("ShowingMovie");
            }
        }

        public MovieTitlesDTO SelectedGraph
        {
            get
            {
                return selectedGraph;
            }
            set
            {
                selectedGraph = value;
                RaisePropertyChanged("SelectedGraph");
            }
        }

        public ICommand ShowGraph
        {
            get
            {
                if (showGraph == null)
                {
                    showGraph = new SimpleCommand("Show Graph", o =>
                     {
                         // CanShowGraph = false raises while ShowingMovie is still false, clearing
                         // warningGiven; the ShowingMovie = true raise then shows the warning
                         // once.
                         CanShowGraph = false;
                         ShowingMovie = true;

                         SelectedGraph.IsDrawn = true;
                     }
                         , p => CanShowGraph);
                }
                return showGraph;
            }
            set
            {
                showGraph = value;
            }
        }

        public ICommand CancelGraph
        {
            get
            {
                if (cancelGraph == null)
                {
                    cancelGraph = new SimpleCommand("Cancel Graph", o =>
                    {
                        // ShowingMovie goes false before CanShowGraph raises, so warningGiven is
                        // reset for the next show.
                        SelectedGraph.IsDrawn = false;
                        ShowingMovie = false;
                        CanShowGraph = true;
                    }
                         , p => ShowingMovie);
                }
                return cancelGraph;
            }
            set
            {
                cancelGraph = value;
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string property)
        {
            // With no subscribers the warning logic is skipped entirely.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));

                // Checked after every raise, not just ShowingMovie's: the first raise while a
                // movie is playing shows the message, and later ones are suppressed until
                // ShowingMovie turns false.
                if (ShowingMovie)
                {
                    if (!warningGiven)
                    {
                        MessageBox.Show("Due to the amount of data required to animate the graph this may take some time to load");
                        warningGiven = true;
                    }
                }
                else
                {
                    warningGiven = false;
                }
            }
        }

        internal void SelectionChanged(object p)
        {
            // Any other selection, or any pick during playback, disables ShowGraph but keeps the
            // previous SelectedGraph.
            if (p is MovieTitlesDTO && !ShowingMovie)
            {
                this.CanShowGraph = true;
                this.SelectedGraph = p as MovieTitlesDTO;
            }
            else
            {
                this.CanShowGraph = false;
            }
        }
    }
}
