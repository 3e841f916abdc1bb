/*
 * A single chart point whose X and Y setters each raise PropertyChanged, even when the new value
 * equals the old one, so bound views update per coordinate.
 */
using System.ComponentModel;

namespace ResultReader.DTO
{
    public class XYDto : INotifyPropertyChanged
    {
        private double mX;
        private double mY;

        public double X
        {
            get { return mX; }
            set
            {
                mX = value;
                OnPropertyChanged(new PropertyChangedEventArgs("X"));
            }
        }

        public double Y
        {
            get { return mY; }
            set
            {
                mY = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Y"));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises nothing when no handler is attached.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
    }
}
