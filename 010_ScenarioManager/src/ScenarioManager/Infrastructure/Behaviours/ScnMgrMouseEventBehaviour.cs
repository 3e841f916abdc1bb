/*
 * Turns a FrameworkElement's preview mouse events into ScnMgrMouseEventArgs and forwards them to
 * an IScnMgrMouseEventProxy stored on the behaviour. The arguments carry the position relative to
 * the element, the button states and the wheel delta. The proxy can drive the element's mouse
 * capture back through its Capture and Release events, which the behaviour subscribes to whenever
 * the proxy property changes. While no proxy is set, mouse events are ignored.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace ScenarioManager.Infrastructure.Behaviours
{
    /// <summary>
    /// Button flags are the pressed state sampled when the event fires. Delta is filled only for
    /// wheel events and stays 0 otherwise.
    /// </summary>
    public class ScnMgrMouseEventArgs
    {
        public double X { get; set; }
        public double Y { get; set; }
        public int Delta { get; set; }

        public bool LeftButton { get; set; }
        public bool RightButton { get; set; }
    }

    public class ScnMgrMouseEventBehaviour : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Registered as attached, yet read with GetProxy(this), so the proxy has to be set on the
        /// behaviour instance itself for the handlers to find it.
        /// </summary>
        public static readonly DependencyProperty ProxyProperty =
            DependencyProperty.RegisterAttached("Proxy", typeof(IScnMgrMouseEventProxy),
                typeof(ScnMgrMouseEventBehaviour), new PropertyMetadata(null, onProxyChanged));

        public static void SetProxy(DependencyObject source, IScnMgrMouseEventProxy value)
        {
            source.SetValue(ProxyProperty, value);
        }

        public static IScnMgrMouseEventProxy GetProxy(DependencyObject source)
        {
            return (IScnMgrMouseEventProxy) source.GetValue(ProxyProperty);
        }

        

        /// <summary>
        /// Moves the static onCapture and onRelease handlers from the old proxy to the new one, so
        /// a replaced proxy no longer drives capture. Because the handlers are static, the element
        /// they act on comes entirely from the sender the proxy raises the event with.
        /// </summary>
        static void onProxyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is IScnMgrMouseEventProxy oldProxy)
            {
                oldProxy.Capture -= onCapture;
                oldProxy.Release -= onRelease;
            }

            if (e.NewValue is IScnMgrMouseEventProxy newProxy)
            {
                newProxy.Capture += onCapture;
                newProxy.Release += onRelease;
            }
        }

        /// <summary>
        /// Acts only when the proxy raises Capture with a ScnMgrMouseEventBehaviour as sender; any
        /// other sender makes the cast null, and nothing happens.
        /// </summary>
        static void onCapture(object sender, EventArgs e)
        {
            (sender as ScnMgrMouseEventBehaviour)?.AssociatedObject.CaptureMouse();
        }

        static void onRelease(object sender, EventArgs e)
        {
            (sender as ScnMgrMouseEventBehaviour)?.AssociatedObject.ReleaseMouseCapture();
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // Preview events tunnel from the root down, so the proxy sees presses even when a
            // child element handles and stops the bubbling event.
            AssociatedObject.PreviewMouseDown += onMouseDown;
            AssociatedObject.PreviewMouseMove += onMouseMove;
            AssociatedObject.PreviewMouseUp += onMouseUp;
            AssociatedObject.PreviewMouseWheel += onMouseWheel;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.PreviewMouseDown -= onMouseDown;
            AssociatedObject.PreviewMouseMove -= onMouseMove;
            AssociatedObject.PreviewMouseUp -= onMouseUp;
            AssociatedObject.PreviewMouseWheel -= onMouseWheel;
        }

        void onMouseDown(object sender, MouseButtonEventArgs e)
        {
            var proxy = GetProxy(this);

            if (proxy != null)
            {
                // The position is taken relative to the associated element, so clicks on its
                // children are reported in the same coordinate space.
                var pt = e.GetPosition(AssociatedObject);

                var args = new ScnMgrMouseEventArgs
                {
                    X = pt.X,
                    Y = pt.Y,
                    LeftButton = e.LeftButton == MouseButtonState.Pressed,
                    RightButton = e.RightButton == MouseButtonState.Pressed
                };

                proxy.OnMouseDown(this, args);
            }
        }

        void onMouseMove(object sender, MouseEventArgs e)
        {
            var proxy = GetProxy(this);

            if (proxy != null)
            {
                var pt = e.GetPosition(AssociatedObject);

                var args = new ScnMgrMouseEventArgs
                {
                    X = pt.X,
                    Y = pt.Y,
                    LeftButton = e.LeftButton == MouseButtonState.Pressed,
                    RightButton = e.RightButton == MouseButtonState.Pressed
                };

                proxy.OnMouseMove(this, args);
            }
        }

        void onMouseUp(object sender, MouseButtonEventArgs e)
        {
            var proxy = GetProxy(this);

            if (proxy != null)
            {
                // By the time PreviewMouseUp runs, the released button already reads as not
                // pressed in these flags.
                var pt = e.GetPosition(AssociatedObject);

                var args = new ScnMgrMouseEventArgs
                {
                    X = pt.X,
                    Y = pt.Y,
                    LeftButton = e.LeftButton == MouseButtonState.Pressed,
                    RightButton = e.RightButton == MouseButtonState.Pressed
                };

                proxy.OnMouseUp(this, args);
            }
        }

        void onMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var proxy = GetProxy(this);

            if (proxy != null)
            {
                var pt = e.GetPosition(AssociatedObject);

                var args = new ScnMgrMouseEventArgs
                {
                    X = pt.X,
                    Y = pt.Y,
                    LeftButton = e.LeftButton == MouseButtonState.Pressed,
                    RightButton = e.RightButton == MouseButtonState.Pressed,
                    Delta = e.Delta
                };

                proxy.OnMouseWheel(sender, args);
            }
        }
    }
}
