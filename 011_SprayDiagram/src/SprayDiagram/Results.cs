/*
 * Holds only a PropertyChanged event and a method that raises it with the given arguments when
 * anything is subscribed.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace SprayDiagram
{
    class Results : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }

        }
    }
}
