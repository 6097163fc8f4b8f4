/*
 * Window extensions reaching the running App for its main window, diagram and settings, plus a
 * factory sizing new windows relative to the main window.
 */
using System.Windows;
using ResearchMaster.Controls;
using ResearchMaster.Utilities;

namespace ResearchMaster.Extensions
{
    public static class WindowExtensions
    {
        public static MainWindow GetMainWindow(this Window window)
        {
            return (Application.Current as App).MainWindow;
        }

        public static ResearchDiagramDesignerControl GetDiagram(this Window window)
        {
            return (Application.Current as App).MainWindow.ResearchDiagram;
        }

        public static AppSettings GetAppSettings(this Window window)
        {
            return (Application.Current as App).AppSettings;
        }

        /// <summary>
        /// The new window is owned by the main window and scaled from its ActualWidth and
        /// ActualHeight, so the main window must already be laid out; factor 0.8 on a 1000×800
        /// parent gives 800×640.
        /// </summary>
        public static TWindow CreateWindow<TWindow>(double factor = 0.8) where TWindow : new()
        {
            TWindow res = new TWindow();
            MainWindow parentWindow = (Application.Current as App).MainWindow;
            (res as Window).Owner = parentWindow;
            (res as Window).Width = factor * parentWindow.ActualWidth;
            (res as Window).Height = factor * parentWindow.ActualHeight;

            return res;
        }
    }

}
