using GraphViewer.Graph.Annotation;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace NewGraphViewer.Graph
{
    /// <summary>
    /// Implemented by CollectionWithEvents so callers can subscribe to per-item add and remove
    /// notifications without depending on the concrete collection.
    /// </summary>
    public interface ICollectionModified<T>
    {
        event CollectionModifiedEventHandler<T> ItemAdded;

        event CollectionModifiedEventHandler<T> ItemRemoved;
    }

    /// <summary>
    /// Add two events ItemAdded and ItemRemoved 
    /// </summary>
    public class CollectionWithEvents<T> : ObservableCollection<T>, ICollectionModified<T>
    {
        private bool deferNotification;

        /// <summary>
        /// The event to attach to
        /// </summary>
        public event CollectionModifiedEventHandler<T> ItemAdded;

        /// <summary>
        /// The event to attach to
        /// </summary>
        public event CollectionModifiedEventHandler<T> ItemRemoved;

        /// <summary>
        /// Gets fired when an item is added
        /// </summary>
        /// <param name="item">The item that was added</param>
        protected virtual void OnItemAdded(T item)
        {
            if (ItemAdded != null)
            {
                ItemAdded(item);
            }
        }

        /// <summary>
        /// Gets fired when an item is removed
        /// </summary>
        /// <param name="item">The item that was removed</param>
        protected virtual void OnItemRemoved(T item)
        {
            if (ItemRemoved != null)
            {
                ItemRemoved(item);
            }
        }

        /// <summary>
        /// Insert new item
        /// </summary>
        /// <param name="index">index to insert item at</param>
        /// <param name="item">new item to be inserted</param>
        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            OnItemAdded(item);
        }

        /// <summary>
        /// Remove item at specified index
        /// </summary>
        /// <param name="index">index of item to remove</param>
        protected override void RemoveItem(int index)
        {
            // Validating first means an out-of-range index throws before any ItemRemoved handler
            // runs.
            CheckIndex(index);
            // ItemRemoved is raised before the removal, so handlers still find the item in the
            // collection.
            OnItemRemoved(this[index]);
            base.RemoveItem(index);
        }

        /// <summary>
        /// Remove all items
        /// </summary>
        protected override void ClearItems()
        {
            // Every item gets its own ItemRemoved before the base Reset notification. Handlers
            // must not change the collection here, or the foreach throws
            // InvalidOperationException.
            foreach (T item in this)
            {
                OnItemRemoved(item);
            }
            base.ClearItems();
        }

        /// <summary>
        /// Make sure index is valid
        /// </summary>
        /// <param name="index">index to check</param>
        private void CheckIndex(int index)
        {
            if (index < 0 || index >= Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
        }

        /// <summary>
        /// Set item at specified index
        /// </summary>
        /// <param name="index">index in list to replace item at</param>
        /// <param name="item">item to set in list</param>
        protected override void SetItem(int index, T item)
        {
            CheckIndex(index);
            // A replacement is reported as a removal of the old item followed by an addition of
            // the new one.
            OnItemRemoved(this[index]);
            base.SetItem(index, item);
            OnItemAdded(item);
        }

        /// <summary>
        /// While deferNotification is true, CollectionChanged is suppressed; ItemAdded and
        /// ItemRemoved still fire.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (deferNotification)
            {
                return;
            }

            base.OnCollectionChanged(e);
        }
    }
}
