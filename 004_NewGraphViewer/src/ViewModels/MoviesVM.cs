/*
 * Property-change plumbing only: PropertyChanged is raised through a private helper that does
 * nothing when no handler is attached.
 */
using System.ComponentModel;

namespace NewGraphViewer.ViewModels
{
    public class MoviesVM : INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }
    }
}
