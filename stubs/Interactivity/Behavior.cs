// Stand-in for the Blend SDK's System.Windows.Interactivity: Behavior<T>, and the
// Interaction.Behaviors attached collection that a view uses to attach one.
using System.Collections.Specialized;
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    public abstract class Behavior : Animatable
    {
        private DependencyObject associatedObject;

        protected DependencyObject AssociatedDependencyObject => associatedObject;

        /// <summary>
        /// In this stub, attaching to a second object simply replaces the first, without
        /// OnDetaching and without a type check. The Blend SDK's Behavior throws
        /// InvalidOperationException in both cases.
        /// </summary>
        internal void Attach(DependencyObject obj)
        {
            if (ReferenceEquals(obj, associatedObject))
                return;
            associatedObject = obj;
            OnAttached();
        }

        internal void Detach()
        {
            if (associatedObject == null)
                return;
            OnDetaching();
            associatedObject = null;
        }

        protected virtual void OnAttached() { }
        protected virtual void OnDetaching() { }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected T AssociatedObject => (T)AssociatedDependencyObject;
    }

    public sealed class BehaviorCollection : FreezableCollection<Behavior>
    {
        private DependencyObject owner;

        public BehaviorCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += onCollectionChanged;
        }

        internal void Attach(DependencyObject obj)
        {
            owner = obj;
            foreach (var b in this)
                b.Attach(obj);
        }

        private void onCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (owner == null)
                return;
            if (e.OldItems != null)
                foreach (Behavior b in e.OldItems)
                    b.Detach();
            if (e.NewItems != null)
                foreach (Behavior b in e.NewItems)
                    b.Attach(owner);
        }

        protected override Freezable CreateInstanceCore() => new BehaviorCollection();
    }

    public static class Interaction
    {
        // Registered under another name so that XAML always goes through GetBehaviors, which creates the collection.
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("AttachedBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection();
                obj.SetValue(BehaviorsProperty, behaviors);
                behaviors.Attach(obj);
            }
            return behaviors;
        }
    }
}
