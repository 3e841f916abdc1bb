using System.ComponentModel;

namespace ResultReader.DTO
{
    /// <summary>
    /// Internal class with no data members; it carries only the change-notification pattern used by
    /// the other DTOs.
    /// </summary>
    class MovieYDataDTO: INotifyPropertyChanged
    {
#region events
        /// <summary>
        /// event for PropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// subscribes and triggers the event PropertyChanged
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
        #endregion
    }
}
