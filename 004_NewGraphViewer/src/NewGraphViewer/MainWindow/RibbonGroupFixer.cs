using System.Windows;
using System.Windows.Controls.Ribbon;

namespace NewGraphViewer
{
    /// <summary>
    /// Enables groups to be re-opened after being collapsed
    /// </summary>
    class FixRibbonGroup : RibbonGroup
    {
        public FixRibbonGroup()
            : base()
        {

        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // This runs on every change of IsCollapsed, both collapsing and expanding.
            if (e.Property == IsCollapsedProperty)
            {
                // This property is collapsing and thus children may be unbound, rebind.
                var dc = this.DataContext;
                // Setting the same object again raises no change, so it is cleared first to make
                // the bindings re-evaluate.
                this.DataContext = null;
                this.DataContext = dc;
            }
        }
    }
}
