/*
 * Window base giving dialogs typed access to the running App.
 */
using System.Windows;
using System.Windows.Controls;

namespace ResearchMaster.Controls
{
    public class CustomWindow: Window
    {
        public App ResearchMasterApplication
        {
            get => Application.Current as App;
        }
    }
}
