/*
 * Exposes a CornerRadius dependency property through static getter and setter methods that take
 * any DependencyObject, so the value can be stored on objects of other types. A target that was
 * never set reads back CornerRadius(0), a zero radius on every corner.
 */
using System.Windows;

namespace ScenarioManager.Infrastructure.Utils
{
    public class AttachableProperties : DependencyObject
    {
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register(@"CornerRadius", typeof(CornerRadius), typeof(AttachableProperties),
                new PropertyMetadata(new CornerRadius(0)));

        public static void SetCornerRadius(DependencyObject target, CornerRadius value)
        {
            target.SetValue(CornerRadiusProperty, value);
        }

        public static CornerRadius GetCornerRadius(DependencyObject target)
        {
            return (CornerRadius) target.GetValue(CornerRadiusProperty);
        }
    }
}
