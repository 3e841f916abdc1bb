/*
 * A TextBlock that renders SupSubText with ^{...} and _{...} groups as raised and lowered runs.
 * Each SupSubText change reparses and rebuilds the inlines, falling back to raw Text when parsing
 * fails. FontSizeWrapper is bound two-way to the control's own FontSize, so a font size change
 * triggers a re-render of the cached tokens at the new size.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Linq;

namespace NewGraphViewer.UI
{
    public class SupSubTextBlock : TextBlock
    {
        public static readonly DependencyProperty SupSubTextProperty = DependencyProperty.Register(
            "SupSubText",
            typeof(string),
            typeof(SupSubTextBlock),
            new FrameworkPropertyMetadata(string.Empty, SupSubTextChanged));

        /// <summary>
        /// Starts at TextBlock's default font size, the same default FontSize has.
        /// </summary>
        public static readonly DependencyProperty FontSizeWrapperProperty = DependencyProperty.Register(
            "FontSizeWrapper",
            typeof(double),
            typeof(SupSubTextBlock),
            new UIPropertyMetadata(TextBlock.FontSizeProperty.DefaultMetadata.DefaultValue,
            new PropertyChangedCallback(fontSizeWrapperChanged)));

        private Parser parser;
        private IEnumerable<Token> tokens;

        public SupSubTextBlock()
        {
            parser = new Parser();

            // The class registers no handler on FontSize itself; this self-binding routes FontSize
            // changes into the wrapper's callback.
            this.SetBinding(FontSizeWrapperProperty, new Binding
            {
                Mode = BindingMode.TwoWay,
                Source = this,
                Path = new PropertyPath(nameof(this.FontSize))
            });
        }

        public string SupSubText
        {
            get => (string)GetValue(SupSubTextProperty);
            set => SetValue(SupSubTextProperty, value);
        }

        private static void SupSubTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var supSubTextBlock = (SupSubTextBlock)sender;
            if (e.NewValue != e.OldValue)
            {
                supSubTextBlock.UpdateText(e.NewValue as string ?? string.Empty);
            }
        }

        private void UpdateText(string input)
        {
            // Cleared first so a rejected input leaves no runs from the previous text.
            this.Inlines.Clear();

            // The tokens field is kept so font size changes can re-render without parsing again.
            if (parser.TryParse(input, out this.tokens))
            {
                RenderTokens();
            }
            else
            {
                tokens = null;
                Text = input;
            }
        }

        public double FontSizeWrapper
        {
            get => (double)GetValue(FontSizeWrapperProperty);
            set => SetValue(FontSizeWrapperProperty, value);
        }

        private static void fontSizeWrapperChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != e.OldValue)
            {
                SupSubTextBlock supSubTextBlock = (SupSubTextBlock)sender;
                supSubTextBlock.RenderTokens();
            }
        }

        private void RenderTokens()
        {
            // Null after a rejected input, so a font change leaves the raw Text untouched.
            if (tokens != null)
            {
                Inlines.Clear();
                Inlines.AddRange(tokens.Select(p => p.ConvertToRun(this.FontSize)));
            }
        }
    }
}
