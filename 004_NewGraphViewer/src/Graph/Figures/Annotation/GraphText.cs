/*
 * Shows a graph annotation as an editable, wrapping, multi-line text box whose font comes from
 * application settings and whose text is bound to the Text property. The box is placed at the
 * coordinates of the figure's first dependency each time UpdateVisual runs after a drawing is
 * assigned. Focus on the box is forwarded as the figure's own focus event. The border is red while
 * the text is null or empty, and HitTest never returns this figure.
 */
using NewGraphViewer.Graph;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace GraphViewer.Graph.Annotation
{
    public class GraphText : AbstractGraphFigure<FrameworkElement>
    {
        private string text = null;

        protected override FrameworkElement CreateShape()
        {
            var settings = NewGraphViewer.Properties.Settings.Default;
            var tb = new TextBox
            {
                FontFamily = new FontFamily(settings.AnnotationFontFamily),
                MinWidth = 100,
                FontSize = settings.AnnotationFontSize,
                BorderBrush = Brushes.Red,
                TextWrapping = TextWrapping.Wrap,
                AcceptsReturn = true,
                Background = Brushes.Transparent,
            };
            // Case is ignored in the comparison, and any weight setting other than "Bold" falls
            // back to Medium.
            if (settings.AnnotationFontWeight.Equals("Bold", StringComparison.CurrentCultureIgnoreCase))
            {
                tb.FontWeight = FontWeights.Bold;
            }
            else
            {
                tb.FontWeight = FontWeights.Medium;
            }

            // Any style setting other than "Italic", compared without regard to case, gives a
            // normal style.
            if (settings.AnnotationFontStyle.Equals("Italic", StringComparison.CurrentCultureIgnoreCase))
            {
                tb.FontStyle = FontStyles.Italic;
            }
            else
            {
                tb.FontStyle = FontStyles.Normal;
            }

            // The binding has no explicit source, so it uses this DataContext, and the path "Text"
            // resolves to this figure's Text property. The PropertyChanged trigger writes each
            // keystroke into Text straight away, instead of waiting for the box to lose focus.
            tb.DataContext = this;
            var binding = new Binding();
            binding.Path = new PropertyPath("Text");
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            tb.SetBinding(TextBox.TextProperty, binding);
            tb.GotFocus += tb_GotFocus;
            return tb;
        }

        private void tb_GotFocus(object sender, RoutedEventArgs e)
        {
            RaiseGotFocus();
        }

        public String Text
        {
            get => text;
            set
            {
                text = value;
                // The border update runs only when Shape is a TextBox, but the property change
                // below is raised either way.
                if (Shape is TextBox)
                {
                    var tb = Shape as TextBox;
                    if (String.IsNullOrEmpty(Text))
                    {
                        tb.BorderBrush = Brushes.Red;
                    }
                    else
                    {
                        tb.BorderBrush = Brushes.Transparent;
                    }
                }
                RaisePropertyChanged("Text");
            }
        }
        /// <summary>
        /// Requires at least one dependency, and the first one must be a GraphPoint, because its
        /// Coordinates give the annotation's position.
        /// </summary>
        public Point P1 { get => (Dependencies.ElementAt(0) as GraphPoint).Coordinates; private set { } }

        public override IGraphFigure HitTest(Point point)
        {
            return null;
        }

        public override void UpdateVisual()
        {
            // Positioning is skipped until the figure belongs to a drawing.
            if (Drawing == null) return;
            Shape.MoveTo(P1);
        }
    }
}
