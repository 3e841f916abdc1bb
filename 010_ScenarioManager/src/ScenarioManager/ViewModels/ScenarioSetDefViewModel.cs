/*
 * Drives the grid that edits a scenario set: one row per scenario and one column per spec
 * definition, with add and delete actions and a points editor. The active set arrives through the
 * ActiveScenarioSetChanged event. Changing it rebuilds the grid columns and moves property-change
 * handlers from the old scenarios to the new ones. Any edit to a scenario or its spec profiles
 * publishes ScenarioChanged, and adding or removing a scenario publishes ScenarioSetChanged. The
 * DataGrid itself is only known after the view reports it has loaded, so column setup runs from
 * both the setter and OnLoaded.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using ScenarioManager.Infrastructure.Behaviours;
using ScenarioManager.Infrastructure.DialogService;
using ScenarioManager.Infrastructure.Events;
using ScenarioManager.Infrastructure.Interfaces;
using ScenarioManager.Infrastructure.Models;
using ScenarioManager.Infrastructure.Utils;
using ScenarioManager.Models;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Unity;

namespace ScenarioManager.ViewModels
{
    internal class ScenarioSetDefViewModel : BindableBase, IScnMgrMouseEventProxy, IScnMgrCtrlStateEventProxy, IViewChangeRecorder
    {
        #region Fields

        private readonly IEventAggregator eventAggregator;
        private readonly IUnityContainer container;
        /// <summary>
        /// Chosen per scenario set, by resolving a named registration that matches the set's model
        /// type, so it is null until a set is first assigned.
        /// </summary>
        private IDataManager dataMgr;

        private IScenarioSet _ScenarioSet;
        private EngineState _EngineState;
        /// <summary>
        /// The view's grid, captured in OnLoaded. It stays null before that, and column building is
        /// skipped until then.
        /// </summary>
        private DataGrid theDataGrid;

        #endregion Fields

        #region Constructors

        public ScenarioSetDefViewModel(IUnityContainer c, IEventAggregator ea)
        {
            container = c;
            eventAggregator = ea;
            setupScenarioCmds();
            // Every newly activated set goes through the ScenarioSet setter, so all of its rebuild
            // and handler logic runs on each activation.
            eventAggregator.GetEvent<ActiveScenarioSetChanged>().Subscribe(ss => ScenarioSet = ss);

            eventAggregator.GetEvent<EngineStateChange>().Subscribe(engineStateChange);
        }

        #endregion Constructors

        public ViewChangeRecorder Recorder { get; private set; } = new ViewChangeRecorder();

        public IScenarioSet ScenarioSet
        {
            get { return _ScenarioSet; }
            // Order matters here. Old columns and handlers are removed first. Next the data
            // manager is resolved, because setupDataGrid reads its template selector. Only then is
            // the new set stored and announced. Setting null just clears the grid and detaches
            // handlers.
            set
            {
                if (value == _ScenarioSet)
                    return;

                clearDataGrid();

                //Remove any property change handlers
                if (_ScenarioSet != null)
                {
                    foreach (var s in _ScenarioSet.Scenarios)
                    {
                        manageScenarioPropChange(s, false);
                    }
                }
                if (value != null)
                {
                    dataMgr = container.Resolve<IDataManager>(value.ModelType.ToString());

                    //Insert property change handlers
                    foreach (var s in value.Scenarios)
                    {
                        manageScenarioPropChange(s);
                    }
                    setupDataGrid(value);
                }
                SetProperty(ref _ScenarioSet, value);
            }
        }

        public EngineState EngineState
        {
            get { return _EngineState; }
            set
            {
                if (_EngineState != value)
                    SetProperty(ref _EngineState, value);
            }
        }

        public Brush NormalBackgroundBrush
        {
            get { return Brushes.AntiqueWhite; }
        }

        public Brush ChangedBackgroundBrush
        {
            get { return Brushes.Aqua; }
        }

        private void engineStateChange(EngineStateChangeArgs e)
        {
            EngineState = e.NewState;
        }

        #region Handling property input events

        private void validateDoubleInput(object sender, TextCompositionEventArgs e)
        {
            // Marks the text input event handled according to the result of the double-string
            // check on the typed text.
            e.Handled = Utils.IsValidDoubleString(e.Text);
        }

        #endregion Handling property input events

        #region Specifications button onwards

        public DelegateCommand<ISpecProfile> EditPointsCmd { get; private set; }

        public DelegateCommand<ScrollViewer> AddScenarioCmd { get; private set; }

        public DelegateCommand<IScenario> DeleteScenarioCmd { get; private set; }

        private void setupScenarioCmds()
        {
            // The ScrollViewer is passed in as the command parameter, so the view can scroll to
            // the new row after it is inserted.
            AddScenarioCmd = new DelegateCommand<ScrollViewer>((s) => { addScenario(s); },
                (s) => { return true; });
            DeleteScenarioCmd = new DelegateCommand<IScenario>((o) => { deleteScenario(o); },
                (o) => { return true; });

            EditPointsCmd = new DelegateCommand<ISpecProfile>((o) => { editPoints(o); }, (o) => { return true; });
        }

        /// <summary>
        /// Edits a copy of the profile's points in a modal dialog. Repeat and Points are written
        /// back only when the dialog returns true; a null or false result leaves the profile
        /// untouched.
        /// </summary>
        private void editPoints(ISpecProfile spcProf)
        {
            IDialogService dlgSvc = container.Resolve<IDialogService>();
            ProfilePointEditViewModel vm = new ProfilePointEditViewModel();
            vm.SetPoints(spcProf.Points);
            vm.Repeat = spcProf.Repeat;
            vm.SpecQty = spcProf.ProfileQuantity;
            bool? dlgRc = dlgSvc.Raise(vm);
            if (dlgRc == null || (bool)dlgRc == false)
                return;

            spcProf.Repeat = vm.Repeat;
            spcProf.Points = vm.GetPoints();
        }

        private void deleteScenario(IScenario s)
        {
            // Nothing changes unless the user answers Yes.
            if (MessageBox.Show(string.Format("Are you sure you want to delete scenario \"{0}\"?", s.Name), "Delete Confirmation", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                return;
            ScenarioSet.RemoveScenario(s);
            // Handlers are detached after removal so the deleted scenario no longer raises
            // ScenarioChanged.
            manageScenarioPropChange(s, false);
            raiseScenarioSetChanged();
        }

        private void addScenario(ScrollViewer sv)
        {
            // The new scenario is cloned from the second-to-last entry and inserted right after
            // it, so it always lands just before the last entry. For example, with 4 entries,
            // index is 2, Scenarios[2] is copied and inserted at 3, and the old last entry moves
            // to 4. This needs at least two entries.
            int index = ScenarioSet.Scenarios.Count - 2;
            var addScenario = new Scenario(ScenarioSet.Scenarios[index]) { IsReadOnly = false, Name = ScenarioSet.GenerateNewScenarioName() };
            ScenarioSet.InsertScenario(index + 1, addScenario);
            raiseScenarioSetChanged();
            manageScenarioPropChange(addScenario, true);
            sv.ScrollToBottom();
        }

        /// <summary>
        /// One subscription per spec profile plus one on the scenario itself. Any change to a
        /// profile or to a scenario-wide setting then raises the same ScenarioChanged event.
        /// </summary>
        private void manageScenarioPropChange(IScenario s, bool add = true)
        {
            //Add property change handlers to the Profiles, one for each spec. This means that if any profile or its generated spec, or a setting for the whole scenario changes, we'll generate an event
            foreach (var item in s.SpecProfiles)
            {
                managePropChgdHandler(item, raiseScenarioChanged, add);
            }
            managePropChgdHandler(s, raiseScenarioChanged, add);
        }

        private void managePropChgdHandler(ICheckedNotifyPropertyChanged obj, PropertyChangedEventHandler handler, bool add = true)
        {
            // The existence check keeps a handler from being added twice, which would publish
            // ScenarioChanged twice per edit. It also skips removal when no handler is attached.
            var hasHandler = obj.HasPropChgdHandler(raiseScenarioChanged);
            if (add && !hasHandler)
                obj.PropertyChanged += raiseScenarioChanged;
            else if (!add && hasHandler)
                obj.PropertyChanged -= raiseScenarioChanged;
        }

        private void raiseScenarioChanged(object sender, PropertyChangedEventArgs e)
        {
            // Publishes no payload, so subscribers learn only that some scenario changed, not
            // which one.
            eventAggregator.GetEvent<ScenarioChanged>().Publish(null);
        }

        private void raiseScenarioSetChanged()
        {
            eventAggregator.GetEvent<ScenarioSetChanged>().Publish(ScenarioSet);
        }

        private void setupDataGrid(IScenarioSet scenSet)
        {
            if (theDataGrid == null)
                return;
            // The fixed columns come first: the per-row action button, then the scenario name,
            // taken from a template in the grid's resources. After these comes one column per spec
            // definition, in SpecDefs order.
            var actionCol = new DataGridTemplateColumn { Header = "Action", CellTemplateSelector = new ActionTemplateSelector(), Width = DataGridLength.SizeToHeader };
            theDataGrid.Columns.Add(actionCol);
            var snameCol = new DataGridTemplateColumn { Header = "Scenario name", CellTemplate = theDataGrid?.FindResource("ScenarioNameDtRsc") as DataTemplate };
            theDataGrid.Columns.Add(snameCol);

            ISpcPrfTemplateSelector templateSelector = dataMgr.DataTemplateSelector;
            for (int j = 0; j < scenSet.SpecDefs.Count; j++)
            {
                var item = scenSet.SpecDefs[j];
                // The template is chosen by the data manager's selector from the spec definition
                // and its column index. If there is no selector, the column gets a null cell
                // template.
                DataTemplate cellTemplate = templateSelector?.SelectTemplate(item, j);

                var colTemplate = new DataGridTemplateColumn
                {
                    Header = item.NodeName,
                    Width = DataGridLength.SizeToCells,
                    CellTemplate = cellTemplate
                };
                theDataGrid.Columns.Add(colTemplate);
            }
        }
        private void clearDataGrid()
        {
            theDataGrid?.Columns.Clear();
        }

        #endregion Specifications button onwards

        #region Mouse events

        public void OnMouseDown(object sender, ScnMgrMouseEventArgs e)
        {
        }

        public void OnMouseMove(object sender, ScnMgrMouseEventArgs e)
        {
        }

        public void OnMouseUp(object sender, ScnMgrMouseEventArgs e)
        {
        }

        public void OnMouseWheel(object sender, ScnMgrMouseEventArgs e)
        {
            // Wheel events from anything other than a ScrollViewer are ignored.
            var sv = sender as ScrollViewer;
            if (sv == null)
                return;
            // Holding Shift or Ctrl turns the wheel into horizontal scrolling. Delta is
            // subtracted, so a positive delta (wheel rolled away from the user) moves the offset
            // back toward the start.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) ||
                Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                sv.ScrollToHorizontalOffset(sv.HorizontalOffset - e.Delta);
            else
                sv.ScrollToVerticalOffset(sv.VerticalOffset - e.Delta);
        }

        #endregion Mouse events

        #region Control state events (layout, load, etc)

        public void OnLoaded(object sender, ScnMgrCtrlStateArgs e)
        {
            // This is the first point at which the grid is known. Columns are rebuilt here in case
            // a scenario set was assigned before the view loaded, when setupDataGrid had nothing
            // to build on.
            theDataGrid = sender as DataGrid;
            clearDataGrid();
            if (_ScenarioSet != null)
                setupDataGrid(_ScenarioSet);
        }

        public void OnLayout(object sender, ScnMgrCtrlStateArgs e)
        {
        }

        #endregion Control state events (layout, load, etc)

        #region IProxies interface implementation

        public class SpecProfileTemplateSelector : DataTemplateSelector
        {
            private int spcIndex;

            public SpecProfileTemplateSelector(int index)
            {
                spcIndex = index;
            }

            public override DataTemplate SelectTemplate(object item, DependencyObject container)
            {
                FrameworkElement element = container as FrameworkElement;
                // Looks up a resource whose key carries the spec index; for index 2 the key is
                // "ScenarioTemplate2". It returns null when the container is not a
                // FrameworkElement.
                return element?.FindResource(String.Format("ScenarioTemplate{0}", spcIndex)) as DataTemplate;
            }
        }

        public event EventHandler Capture;

        public event EventHandler Release;

        protected virtual void OnCapture()
        {
            Capture?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnRelease()
        {
            Release?.Invoke(this, EventArgs.Empty);
        }

        public class ActionTemplateSelector : DataTemplateSelector
        {
            public override DataTemplate SelectTemplate(object item, DependencyObject container)
            {
                FrameworkElement element = container as FrameworkElement;
                // Read-only scenarios get no button, dummy scenarios get the add button, and all
                // others get the delete button. Items that are not scenarios also get no button.
                if (element != null && item is IScenario)
                {
                    IScenario s = item as IScenario;
                    if (s.IsReadOnly)
                        return element.FindResource("NoImgDtRsc") as DataTemplate;
                    if (s.IsADummy)
                        return element.FindResource("AddImgDtRsc") as DataTemplate;
                    return element.FindResource("DelImgDtRsc") as DataTemplate;
                }
                return element?.FindResource("NoImgDtRsc") as DataTemplate;
            }
        }

        #endregion IProxies interface implementation
    }
}
