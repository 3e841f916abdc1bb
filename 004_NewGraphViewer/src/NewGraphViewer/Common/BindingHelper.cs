/*
 * Extension methods that bind a dependency property of a WPF element two-way to a path on the
 * element's DataContext, optionally passing the value through a converter.
 */
using System.Windows;
using System.Windows.Data;

namespace GraphViewer.Graph
{
    public static class BindingHelper
    {
        /// <summary>
        /// Each call builds a new Binding and SetBinding replaces any binding already on that
        /// property.
        /// </summary>
        public static void CreateBinding(this FrameworkElement element, DependencyProperty propertyToBind, string propertyPath)
        {
            Binding binding = new Binding();
            binding.Path = new PropertyPath(propertyPath);
            binding.Mode = BindingMode.TwoWay;
            element.SetBinding(propertyToBind, binding);
        }

        public static void CreateBinding(this FrameworkElement element, DependencyProperty propertyToBind, string propertyPath, IValueConverter converter)
        {
            Binding binding = new Binding();
            binding.Path = new PropertyPath(propertyPath);
            binding.Mode = BindingMode.TwoWay;
            binding.Converter = converter;
            element.SetBinding(propertyToBind, binding);
        }
    }
}
