// Stand-in for DevExpress Diagram's designer control (DevExpress.Xpf.Diagram): the items shown
// as a tree of editable titles, the document's file, and printing.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Diagram
{
    public class DiagramDesignerControl : Control
    {
        public static readonly DependencyProperty DocumentSourceProperty = DependencyProperty.Register(
            "DocumentSource", typeof(object), typeof(DiagramDesignerControl));
        public static readonly DependencyProperty PrimarySelectionProperty = DependencyProperty.Register(
            "PrimarySelection", typeof(DiagramItem), typeof(DiagramDesignerControl));

        static DiagramDesignerControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DiagramDesignerControl), new FrameworkPropertyMetadata(typeof(DiagramDesignerControl)));
        }

        public ObservableCollection<DiagramItem> Items { get; } = new ObservableCollection<DiagramItem>();

        /// <summary>
        /// The file of the document.
        /// </summary>
        public object DocumentSource
        {
            get => GetValue(DocumentSourceProperty);
            set => SetValue(DocumentSourceProperty, value);
        }

        /// <summary>
        /// The selected item.
        /// </summary>
        public DiagramItem PrimarySelection
        {
            get => (DiagramItem)GetValue(PrimarySelectionProperty);
            private set => SetValue(PrimarySelectionProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_Surface") is TreeView surface)
            {
                surface.SelectedItemChanged += (sender, e) => PrimarySelection = e.NewValue as DiagramItem;
                // A title's TextBox takes the click, so the topic whose title gets the focus is selected.
                surface.GotKeyboardFocus += (sender, e) =>
                {
                    for (var element = e.NewFocus as DependencyObject; element is Visual; element = VisualTreeHelper.GetParent(element))
                    {
                        if (element is TreeViewItem item)
                        {
                            item.IsSelected = true;
                            return;
                        }
                    }
                };
            }
        }

        public void ClearSelection()
        {
            PrimarySelection = null;
        }

        public virtual void NewFile()
        {
            Items.Clear();
            DocumentSource = null;
        }

        public void SaveDocument(string fileName)
        {
            DiagramDocument.Save(Items, fileName);
        }

        public virtual void LoadDocument(string fileName)
        {
            Items.Clear();
            foreach (DiagramItem item in DiagramDocument.Load(fileName))
            {
                Items.Add(item);
            }
            DocumentSource = fileName;
        }

        /// <summary>
        /// Saves the document to its file, where it has one.
        /// </summary>
        public void SaveFile()
        {
            if (DocumentSource is string fileName)
            {
                SaveDocument(fileName);
            }
        }

        public void Print()
        {
            var dialog = new PrintDialog();
            if (dialog.ShowDialog() == true)
            {
                dialog.PrintVisual(this, DocumentSource as string ?? "Diagram");
            }
        }
    }
}
