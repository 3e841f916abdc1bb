using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ColourPickerLibrary
{
    /// <summary>
    /// Interaction logic for ColourUserControl.xaml
    /// </summary>
    public partial class ColourUserControl : UserControl, INotifyPropertyChanged
    {
        private const int NUM_ROWS = 4;
        private const int NUM_COLS = 6;
        private const int RECT_DIM = 40;

        private Brush previewBrush = new SolidColorBrush(Colors.Blue);
        public Brush PreviewBrush
        {
            get { return previewBrush; }
            set {
                // Brush has no value equality, so this compares instances. A new brush of the same
                // colour still raises PropertyChanged, while further moves within one rectangle do
                // not.
                if (value != previewBrush)
                {
                    previewBrush = value;
                    OnPropertyChanged("PreviewBrush");
                }
                    
            }
        }

        private Brush selectedBrush = new SolidColorBrush(Colors.Blue);
        public Brush SelectedBrush
        {
            get { return selectedBrush; }
            set {
                // Unlike PreviewBrush, this raises PropertyChanged on every set, even when given
                // the same brush.
                selectedBrush = value;
                OnPropertyChanged("SelectedBrush");
            }
        }

        public ColourUserControl()
        {
            InitializeComponent();
            // Needs Canvas1, which exists only after InitializeComponent.
            generateRectangles();
            // Bindings in the XAML resolve against this control's own properties.
            this.DataContext = this;
        }

        private void Canvas1_MouseMove(object sender, MouseEventArgs e)
        {
                // The preview shares the rectangle's own Fill instance rather than a copy.
                Rectangle rec = (Rectangle) e.OriginalSource;
                PreviewBrush = rec.Fill;

        }


        private void Canvas1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Commits whichever brush was last previewed, so the chosen colour comes from the
            // latest MouseMove, not from the click position.
            SelectedBrush = PreviewBrush;
            ColourPopupTogglebutton.IsChecked = false;
            // Marking the event handled stops it bubbling to parent elements.
            e.Handled = true;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Must match the text for the unchecked default, because ICCallback only runs when
        /// TBIsChecked changes.
        /// </summary>
        private string _ColTogButContent = "q";
        
        /// <summary>
        /// Content to use in the colour picker toggle button. Will swap between checked or not.
        /// </summary>
        public string ColTogButContent
        {
            get
            {
                return _ColTogButContent;
            }
            set
            {
                if (value != _ColTogButContent)
                {
                    _ColTogButContent = value;
                    OnPropertyChanged("ColTogButContent");
                }
            }
        }
   
       /// <summary>
       /// Whether the colour picker toggle button is checked.
       /// </summary>
        public bool TBIsChecked
        {
            get { return (bool)GetValue(TBIsCheckedProperty); }
            set { SetValue(TBIsCheckedProperty, value); }
        }
        /// <summary>
        /// Defaults to false. The callback keeps ColTogButContent in step: "p" while checked, "q"
        /// otherwise.
        /// </summary>
        public static readonly DependencyProperty TBIsCheckedProperty = DependencyProperty.Register("TBIsChecked", typeof(bool), typeof(ColourUserControl), new PropertyMetadata(false, new PropertyChangedCallback(ICCallback)));
 
        /// <summary>
        /// A callback to swap the colour picker toggle button content when IsChecked changes.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void ICCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            
            ((ColourUserControl)d).ColTogButContent = ((bool)e.NewValue) ? "p" : "q";
        }

       
        /// <summary>
        /// Colour array which holds our 24 main colours.
        /// </summary>
        private static Color[] RectColors = new Color[24] {
            Colors.Black, Colors.DarkSlateGray, Colors.DimGray, Colors.DarkGray,
            Colors.DarkBlue, Colors.Blue, Colors.RoyalBlue, Colors.DodgerBlue,
            Colors.Red, Colors.Crimson, Colors.DarkOrange, Colors.Gold,
            Colors.DarkGreen, Colors.Green, Colors.LimeGreen, Colors.Lime,
            Colors.Indigo, Colors.DarkViolet, Colors.DeepPink, Colors.Fuchsia,
            Colors.Maroon, Colors.Brown, Colors.SaddleBrown, Colors.Chocolate
        };

        /// <summary>
        /// Earlier colour set.
        /// </summary>
        private static Color[] RectColorsOrig = new Color[15] {
            Colors.Black, Colors.DarkSlateGray, Colors.BlueViolet, Colors.Purple,
            Color.FromArgb(255, 255, 0, 0), Colors.DarkTurquoise, Colors.Green, Colors.LimeGreen,
            Colors.Red, Colors.DarkRed, Colors.MediumVioletRed, Colors.Fuchsia,
            Colors.Orange, Colors.Gold, Colors.SaddleBrown
        };



        /// <summary>
        /// Hides the Colour Popup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hidePopup(object sender, RoutedEventArgs e)
        {
             TBIsChecked = false;
        }


        /// <summary>
        /// Here is where we build (essentially draw) all the Rectangles and fill them in with the colours chosen in our lookup table.
        /// </summary>
        private void generateRectangles()
        {
            // One white brush is shared by every outline.
            Brush outlineBrush = new SolidColorBrush(Colors.White);
            for(int r = 0; r < NUM_ROWS; r++)
            {
                for(int c = 0; c < NUM_COLS; c++)
                {
                    Rectangle rec = new Rectangle();
                    //Set properties in this next section
                    rec.Stroke = outlineBrush;
                    rec.StrokeThickness = 1.0;
                    rec.Fill = getRectColor(r, c);
                    rec.Width = RECT_DIM;
                    rec.Height = RECT_DIM;
                    //End of set properties section
                    Canvas.SetLeft(rec, c * RECT_DIM);
                    Canvas.SetTop(rec, r * RECT_DIM);
                    Canvas1.Children.Add(rec);
                }
            }


                // Before the first layout pass, ActualWidth and ActualHeight are 0. When called
                // from the constructor, both branches therefore apply and the canvas fits the
                // grid: 0 + 240 = 6 × 40 wide and 0 + 160 = 4 × 40 high.
                if (Canvas1.ActualHeight < 280)
            {
                Canvas1.Width = Canvas1.ActualWidth + 240;
            }

            if (Canvas1.ActualHeight < 200)
            {
                Canvas1.Height = Canvas1.ActualHeight + 160;
            }



        }


        /// <summary>
        /// Another simple routine to draw out a Brush with a given color from our rectColors.
        /// </summary>
        /// <param name="r">the row</param>
        /// <param name="c">the column</param>
        /// <returns>a new brush to paint a Rectangle.</returns>
        private Brush getRectColor(int r, int c)
        {
            // Column-major lookup: each column takes four consecutive entries, so column 0 runs
            // Black to DarkGray from top to bottom. For r = 1, c = 2 the index is 2 × 4 + 1 = 9,
            // which is Crimson. The largest index is 5 × 4 + 3 = 23, so RectColors must hold
            // NUM_ROWS × NUM_COLS entries.
            return new SolidColorBrush(RectColors[c*NUM_ROWS + r]);
        }

        /// <summary>
        /// Note that this was a method on obtaining values from a rainbow chart. 
        /// This is not currently used as it actually gave a bit of a more mish mash of 
        /// colours than I planned for.
        /// </summary>
        /// <param name="row">obtained from iterating through columns</param>
        /// <param name="col">obtained from iterating the rows</param>
        /// <returns></returns>
        private Brush getRectColor2(int row, int col)
        {
            //Obtain 6 columns and 4 rows.
            byte inc = 37;
            byte a, b, c;
            c = (byte)(255 & (inc * col));
            a = (byte)(255 & (inc * (row + col) / 2));
            b = (byte)(255 & (inc * (row)));
            return new SolidColorBrush(Color.FromArgb(255, c, a, b));
        }

        /// <summary>
        /// Simple Color lookup - old method compared with the RectColor method currently in place that 
        /// uses a single look up table.
        /// </summary>
        /// <param name="r">the row</param>
        /// <param name="c">the column</param>
        /// <returns></returns>
        private Brush getRectColorOrig(int r, int c)
        {
            return new SolidColorBrush(RectColors[r * NUM_COLS + c]);
        }

    }
}
