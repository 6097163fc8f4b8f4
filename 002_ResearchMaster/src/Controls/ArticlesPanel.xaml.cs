/*
 * Opens or removes the articles of the topic that is the diagram's primary selection. Each removal
 * is also made in the diagram's ProjectArticles, so that the project-wide index of paper ids
 * matches the topics.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ResearchMaster.Controls
{
    /// <summary>
    /// Interaction logic for ArticlesPanel.xaml
    /// </summary>
    public partial class ArticlesPanel : BaseUserControl
    {
        public ArticlesPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null when nothing is selected or the primary selection is not a ResearchTopic.
        /// </summary>
        private ResearchTopic Topic
        {
            get { return DiagramControl.PrimarySelection as ResearchTopic; }
        }

        private void openButton_Click(object sender, RoutedEventArgs e)
        {
            (grid.SelectedItem as Article)?.Open();
        }

        /// <summary>
        /// A double-click opens the selected row's article just as the open button does.
        /// </summary>
        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            openButton_Click(sender, e);
        }

        /// <summary>
        /// Removes the article and its file; cancelling the file's deletion keeps both.
        /// </summary>
        private void removeButton_Click(object sender, RoutedEventArgs e)
        {
            if (grid.SelectedItem is Article article && Topic != null)
            {
                try
                {
                    Topic.Articles.RemoveItem(article, DiagramControl.ArticlesPath);
                    // Reached only when RemoveItem returns, so a cancelled deletion leaves the
                    // index entry in place too.
                    DiagramControl.ProjectArticles.Remove(article.Paper?.PaperId);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        private void removeAllButton_Click(object sender, RoutedEventArgs e)
        {
            if (Topic != null && MessageBox.Show("Remove all the articles of " + Topic.Content + "?", "Warning", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                // The ids are taken before RemoveAllItems runs, so they are still at hand for
                // updating the index once the articles are gone.
                string[] ids = Topic.Articles.Select(article => article.Paper?.PaperId).ToArray();
                try
                {
                    Topic.Articles.RemoveAllItems(DiagramControl.ArticlesPath);
                    // Skipped when RemoveAllItems is cancelled, which leaves the index as it was.
                    foreach (string id in ids)
                    {
                        DiagramControl.ProjectArticles.Remove(id);
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }
        }
    }
}
