/*
 * Forwards an element's Loaded and LayoutUpdated events to an IScnMgrCtrlStateEventProxy held on
 * the behaviour. Each event's raw arguments are wrapped in ScnMgrCtrlStateArgs, and the element
 * itself is passed as sender. Handlers are hooked in OnAttached and removed in OnDetaching, and
 * events are dropped while no proxy is set.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;

namespace ScenarioManager.Infrastructure.Behaviours
{
    public class ScnMgrCtrlStateArgs
    {
        public EventArgs OrgArgs;
    }

    public class ScnMgrCtrlStateEventBehaviour : Behavior<FrameworkElement>
    {
        /// <summary>
        /// The proxy is looked up on the behaviour object through GetProxy(this), not on the
        /// associated element, so it has to be assigned on the behaviour.
        /// </summary>
        public static readonly DependencyProperty ProxyProperty =
            DependencyProperty.RegisterAttached("Proxy", typeof(IScnMgrCtrlStateEventProxy), 
                typeof(ScnMgrCtrlStateEventBehaviour), new PropertyMetadata(null));

        public static void SetProxy(DependencyObject source, IScnMgrCtrlStateEventProxy value)
        {
            source.SetValue(ProxyProperty, value);
        }

        public static IScnMgrCtrlStateEventProxy GetProxy(DependencyObject source)
        {
            return (IScnMgrCtrlStateEventProxy)source.GetValue(ProxyProperty);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += onLoaded;
            AssociatedObject.LayoutUpdated += onLayout;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.Loaded -= onLoaded;
            AssociatedObject.LayoutUpdated -= onLayout;
        }

        void onLoaded(object sender, RoutedEventArgs e)
        {
            var proxy = GetProxy(this);

            if (proxy != null)
            {
                var args = new ScnMgrCtrlStateArgs
                {
                    OrgArgs = e,
                };

                proxy.OnLoaded(AssociatedObject, args);
            }
        }

        /// <summary>
        /// WPF raises LayoutUpdated after any layout pass, not only ones that touch this element,
        /// so OnLayout may be called often.
        /// </summary>
        void onLayout(object sender, EventArgs e)
        {
            var proxy = GetProxy(this);

            if (proxy != null)
            {
                var args = new ScnMgrCtrlStateArgs
                {
                    OrgArgs = e,
                };

                proxy.OnLayout(AssociatedObject, args);
            }
        }
    }
}
