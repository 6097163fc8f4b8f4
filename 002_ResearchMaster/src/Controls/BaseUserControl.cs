/*
 * Gives derived user controls shortcuts to the running App and, through its main window, to the
 * diagram designer control.
 */
using System.Windows.Controls;

namespace ResearchMaster.Controls
{
    public class BaseUserControl: UserControl
    {
        public ResearchDiagramDesignerControl DiagramControl
        {
            get => ResearchMasterApplication.MainWindow.diagramControl;
        }

        public App ResearchMasterApplication
        {
            get => System.Windows.Application.Current as App;
        }

    }

}
