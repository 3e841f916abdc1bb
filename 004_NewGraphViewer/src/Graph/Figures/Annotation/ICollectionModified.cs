/*
 * Declares events that carry the affected item when it is added to or removed from a collection.
 */
namespace GraphViewer.Graph.Annotation
{
    public delegate void CollectionModifiedEventHandler<T>(T item);
 
    public interface ICollectionModified<T>
    {
        event CollectionModifiedEventHandler<T> ItemAdded;

        event CollectionModifiedEventHandler<T> ItemRemoved;
    }
}
