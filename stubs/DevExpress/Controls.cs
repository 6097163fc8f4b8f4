// Stand-in for DevExpress's WPF controls (DevExpress.Xpf.Core, Editors, Grid, Ribbon): plain WPF
// controls under DevExpress's names, with the members that the program calls.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using DevExpress.Data.Filtering;

namespace DevExpress.Xpf.Core
{
    /// <summary>
    /// A borderless window in the middle of the screen.
    /// </summary>
    public class SplashScreenWindow : Window
    {
        public SplashScreenWindow()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ShowInTaskbar = false;
        }
    }

    public class DXImage : Image
    {
    }

    public class SimpleButton : Button
    {
    }

    /// <summary>
    /// An image from a file path; null where there is no such file.
    /// </summary>
    public class DXImageExtension : MarkupExtension
    {
        public string Path { get; set; }

        public DXImageExtension(string path)
        {
            Path = path;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return File.Exists(Path) ? new BitmapImage(new Uri(System.IO.Path.GetFullPath(Path))) : null;
        }
    }
}

namespace DevExpress.Xpf.Editors
{
    public class TextEdit : TextBox
    {
    }

    public enum GlyphKind
    {
        Regular
    }

    /// <summary>
    /// A button beside a ButtonEdit's text.
    /// </summary>
    public class ButtonInfo : Button
    {
        public GlyphKind GlyphKind { get; set; }

        public ButtonInfo()
        {
            Content = "…";
            MinWidth = 22;
        }
    }

    /// <summary>
    /// A text box with buttons on its right (see Themes/Generic.xaml).
    /// </summary>
    public class ButtonEdit : TextEdit
    {
        static ButtonEdit()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ButtonEdit), new FrameworkPropertyMetadata(typeof(ButtonEdit)));
        }

        public ObservableCollection<ButtonInfo> Buttons { get; } = new ObservableCollection<ButtonInfo>();

        public bool AllowDefaultButton { get; set; } = true;
    }

    public class ComboBoxEdit : ComboBox
    {
        protected override void OnDropDownClosed(EventArgs e)
        {
            AcceptPopupValue();
            base.OnDropDownClosed(e);
        }

        /// <summary>
        /// Called when the drop-down closes.
        /// </summary>
        protected virtual void AcceptPopupValue()
        {
        }
    }
}

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// A DataGrid with a filter given as a criteria operator.
    /// </summary>
    public class GridControl : DataGrid
    {
        public static readonly DependencyProperty FilterCriteriaProperty = DependencyProperty.Register(
            "FilterCriteria", typeof(CriteriaOperator), typeof(GridControl));

        public CriteriaOperator FilterCriteria
        {
            get => (CriteriaOperator)GetValue(FilterCriteriaProperty);
            set => SetValue(FilterCriteriaProperty, value);
        }

        public GridControl()
        {
            AutoGenerateColumns = false;
            IsReadOnly = true;
            CanUserAddRows = false;
        }
    }
}

namespace DevExpress.Xpf.Ribbon
{
    /// <summary>
    /// A tool bar (its Content) with a File button that opens the application menu, the
    /// backstage, over the window (see Themes/Generic.xaml).
    /// </summary>
    public class RibbonControl : ContentControl
    {
        public static readonly DependencyProperty ApplicationMenuProperty = DependencyProperty.Register(
            "ApplicationMenu", typeof(object), typeof(RibbonControl));
        public static readonly DependencyProperty IsApplicationMenuOpenProperty = DependencyProperty.Register(
            "IsApplicationMenuOpen", typeof(bool), typeof(RibbonControl),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => { if ((bool)e.NewValue) { ((RibbonControl)d).ApplicationMenuOpened?.Invoke(d, EventArgs.Empty); } }));

        static RibbonControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RibbonControl), new FrameworkPropertyMetadata(typeof(RibbonControl)));
        }

        public event EventHandler ApplicationMenuOpened;

        public object ApplicationMenu
        {
            get => GetValue(ApplicationMenuProperty);
            set => SetValue(ApplicationMenuProperty, value);
        }

        public bool IsApplicationMenuOpen
        {
            get => (bool)GetValue(IsApplicationMenuOpenProperty);
            set => SetValue(IsApplicationMenuOpenProperty, value);
        }

        public void CloseApplicationMenu()
        {
            IsApplicationMenuOpen = false;
        }
    }
}
