/*
 * An ObservableCollection that can be marked serializable: both change events use handler fields
 * that are excluded from serialization, so subscribers are not written out with the items. The
 * overridden On methods raise these fields instead of the base events, and skip raising when no
 * handler is attached, as happens after deserialization.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace ReportGeneratorTemplate.Lists
{
    [Serializable]
    public class SObservableCollection<T> : ObservableCollection<T>, INotifyPropertyChanged
    {
        [field: NonSerialized]
        public override event NotifyCollectionChangedEventHandler CollectionChanged;

        [NonSerialized]
        private PropertyChangedEventHandler _propertyChangedEventHandler;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, e);
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                // Delegate.Combine with a null current value returns the new handler, and Remove
                // gives null once the last handler is gone, which the null check in
                // OnPropertyChanged relies on.
                _propertyChangedEventHandler = Delegate.Combine(_propertyChangedEventHandler, value) as PropertyChangedEventHandler;
            }
            remove
            {
                _propertyChangedEventHandler = Delegate.Remove(_propertyChangedEventHandler, value) as PropertyChangedEventHandler;
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (_propertyChangedEventHandler != null)
            {
                _propertyChangedEventHandler(this, e);
            }
        }
    }
}
