/*
 * Backs a dialog for editing a list of time/value points. SetPoints loads copies of the caller's
 * points, the point commands add, insert and delete rows using SelectedPointIndex, and GetPoints
 * hands the edited list back. The selected index is set by ColMouseDownCmd, which maps the clicked
 * element to its ListView row; Insert and Delete are enabled only while a row is selected. OK and
 * Cancel record the outcome in DialogResult and also set it on the window, and the column headings
 * come from the unit names for time and for SpecQty.
 */
using Prism.Commands;
using Prism.Mvvm;
using ScenarioManager.Infrastructure.DialogService;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Utils;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ScenarioManager.ViewModels
{

    public class ProfilePointEditViewModel : BindableBase, IDialogViewModel
    {
        public string WindowTitle { get; } = "Edit the set of points.";

        #region FIELDS
        private bool _Repeat = false;
        private ObservableCollection<BindablePoint> _Points;
        /// <summary>
        /// -1 means no row is selected, which disables Insert and Delete.
        /// </summary>
        private int _SelectedPointIndex = -1;
        private bool? _DialogResult = false;
        #endregion FIELDS
        
        #region CONSTRUCTORS
        public ProfilePointEditViewModel()
        {
            DialogResult = null;
            setupPointManagementCommands();
            setupWindowCommands();
        }
        #endregion CONSTRUCTORS

        #region MANAGE POINT COMMANDS
        //Commands to manage points
        public DelegateCommand<ListView> AddPointCmd { get; private set; }
        public DelegateCommand<ListView> InsertPointCmd { get; private set; }
        public DelegateCommand<ListView> DeletePointCmd { get; private set; }
        public DelegateCommand<MouseButtonEventArgs> ColMouseDownCmd { get; private set; }

        private void setupPointManagementCommands()
        {
            AddPointCmd = new DelegateCommand<ListView>(dg =>
            {
                // The cast converts a WPF Point into a BindablePoint; new points start at (0, 0)
                // at the end of the list.
                Points.Add((BindablePoint)new System.Windows.Point(0.0d, 0.0d));
            },
            dg => { return true; });

            // Inserts before the selected row. Past the first row the new point is the midpoint of
            // its neighbours: with (0,1) and (10,3) and row 1 selected, (5,2) is inserted at index
            // 1. With row 0 selected it goes in front at time 0 with the first point's value.
            InsertPointCmd = new DelegateCommand<ListView>(dg =>
            {
                double abs = 0.0d;
                double ord = Points[0].Y;
                if (SelectedPointIndex > 0)
                {
                    abs = (Points[SelectedPointIndex - 1].X + Points[SelectedPointIndex].X) / 2.0d;
                    ord = (Points[SelectedPointIndex - 1].Y + Points[SelectedPointIndex].Y) / 2.0d;
                }
                Points.Insert(SelectedPointIndex, (BindablePoint)new System.Windows.Point(abs, ord));
            },
            dg => { return SelectedPointIndex != -1; })
            .ObservesProperty(() => SelectedPointIndex);

            DeletePointCmd = new DelegateCommand<ListView>(dg =>
            {
                // Index 0 is excluded, so the first point is never removed; an index at or past
                // Count is ignored too.
                if ((SelectedPointIndex > 0) && (SelectedPointIndex < Points.Count))
                {
                    Points.RemoveAt(SelectedPointIndex);
                }
            },
                dg => { return SelectedPointIndex != -1; })
                .ObservesProperty(() => SelectedPointIndex);

            ColMouseDownCmd = new DelegateCommand<MouseButtonEventArgs>(e =>
            {
                // Leaving Handled false lets the ListView continue its own handling of the click
                // after the row index is recorded.
                SelectedPointIndex = findGridRowIndexOfCell(e.OriginalSource as DependencyObject);
                e.Handled = false;
            }, 
                e => { return true; });
        }

        /// <summary>
        /// Walks up the visual tree from the clicked element to its ListViewItem and returns that
        /// item's index in its ListView, or -1 when the click was not inside a row.
        /// </summary>
        private int findGridRowIndexOfCell(DependencyObject fEle)
        {
            while (null != fEle)
            {
                if (fEle is ListViewItem)
                    break;
                fEle = VisualTreeHelper.GetParent(fEle);
            }

            if (null == fEle)
                return -1;

            ListViewItem item = fEle as ListViewItem;
            ListView listView = (ListView)ItemsControl.ItemsControlFromItemContainer(item);
            return listView.ItemContainerGenerator.IndexFromContainer(item);
        }
        #endregion MANAGE POINT COMMANDS

        #region POPULATE POINTS
        public void SetPoints(IEnumerable<BindablePoint> pts)
        {
            // Builds new BindablePoint objects from the coordinates, so edits in the dialog act on
            // this collection's objects and not on the ones passed in.
            Points = new ObservableCollection<BindablePoint>(pts.Select(p => new BindablePoint(p.X, p.Y)));
        }

        public List<BindablePoint> GetPoints()
        {
            // Returns a new list holding the same point objects that Points holds.
            return Points.Select(p => p).ToList();
        }
        #endregion POPULATE POINTS

        #region WINDOW COMMANDS
        public DelegateCommand<Window> OkCmd { get; private set; }
        public DelegateCommand<Window> CancelCmd { get; private set; }
        public DelegateCommand<Window> WindowClosingCmd { get; private set; }

        private void setupWindowCommands()
        {
            OkCmd = new DelegateCommand<Window>(w =>
            {
                DialogResult = true;
                // Setting the window's DialogResult closes a window shown with ShowDialog and
                // returns this value from that call.
                w.DialogResult = true;
            },
            w => { return true; });

            CancelCmd = new DelegateCommand<Window>(w =>
            {
                DialogResult = false;
                w.DialogResult = false;
            },
            w => { return true; });

            WindowClosingCmd = new DelegateCommand<Window>(w =>
            {
                // Turns a null result, left when the window is closed without OK or Cancel, into
                // false.
                DialogResult = DialogResult ?? false;
            },
            w => { return true; });

        }
        #endregion WINDOW COMMANDS
        #region PROPERTIES
        public bool Repeat
        {
            get { return _Repeat; }
            set 
            { 
                // Repeat and Points raise change notification on every assignment, even when the
                // value is unchanged.
                _Repeat = value;
                RaisePropertyChanged("Repeat");
            }
        }

        public ObservableCollection<BindablePoint> Points
        {
            get { return _Points; }
            set
            {
                _Points = value;
                RaisePropertyChanged("Points");
            }
        }

        public int SelectedPointIndex
        {
            get { return _SelectedPointIndex; }
            set
            {
                if (_SelectedPointIndex != value)
                {
                    SetProperty(ref _SelectedPointIndex, value);
                }
            }
        }

        public string Abscissa
        {
            get
            {
                return $"Time ({UnitConversionFactory.GetSpcQtyUnitShortName(SpecificationQuantity.Time)})";
            }
        }

        public string Ordinate
        {
            get
            {
                // SpecQty raises no change notification, so it must be set before the view reads
                // this heading.
                return $"{SpecQty} ({UnitConversionFactory.GetSpcQtyUnitShortName(SpecQty)})";
            }
        }

        public SpecificationQuantity SpecQty { get; set; }

        #endregion PROPERTIES

        #region Implementation of IDialogResult
        public bool? DialogResult
        {
            get { return _DialogResult; }
            set { SetProperty(ref _DialogResult, value); }
        }

        #endregion Implementation of IDialogResult
    }
}
