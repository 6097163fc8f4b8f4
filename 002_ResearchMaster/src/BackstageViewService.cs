/*
 * Closes the ribbon's application menu for the view model; does nothing unless attached to a
 * RibbonControl.
 */
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Ribbon;

namespace ResearchMaster
{
    public class BackstageViewService : ServiceBase, IBackstageViewService
    {
        RibbonControl Ribbon { get { return AssociatedObject as RibbonControl; } }
        public void Close()
        {
            Ribbon?.CloseApplicationMenu();
        }
    }
}
