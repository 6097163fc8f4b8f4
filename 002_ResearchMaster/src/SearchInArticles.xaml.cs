/*
 * Searches the text of the project's downloaded PDFs for a phrase, across the topics chosen by
 * mode, and lists each article with a match together with its topic. Each file is searched on a
 * worker thread while the results grid fills as matches arrive. A double-click calls Open on the
 * selected result's Paper.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Pdf;
using ResearchMaster.Controls;
using ResearchMaster.Extensions;
using ResearchMaster.Models;

namespace ResearchMaster
{
    /// <summary>
    /// Searches the PDFs of all topics, of the selected topic, or of it and the topics it holds.
    /// </summary>
    public partial class SearchInArticles : CustomWindow
    {
        public SearchInArticles()
        {
            InitializeComponent();
            modeEdit.ItemsSource = new List<SearchModeItem>
            {
                new SearchModeItem { Name = "All topics", Value = SearchMode.All },
                new SearchModeItem { Name = "The selected topic", Value = SearchMode.SelectedOnly },
                new SearchModeItem { Name = "The selected topic and its topics", Value = SearchMode.SelectedWithChildren }
            };
            // Starts on "All topics".
            modeEdit.SelectedIndex = 0;
        }

        private async void searchButton_Click(object sender, RoutedEventArgs e)
        {
            ResearchDiagramDesignerControl diagram = this.GetDiagram();
            var selected = diagram.PrimarySelection as ResearchTopic;
            string text = textEdit.Text;
            // An empty phrase, or a diagram with no project file, does nothing.
            if (string.IsNullOrEmpty(text) || diagram.ArticlesPath == null)
            {
                return;
            }

            // Without a selected topic, both selection modes search nothing. The last mode walks
            // the selected topic first and then every topic nested in it, at any depth.
            IEnumerable<ResearchTopic> topics = (SearchMode)modeEdit.SelectedValue switch
            {
                SearchMode.All => diagram.Topics,
                SearchMode.SelectedOnly => selected == null ? new ResearchTopic[0] : new[] { selected },
                _ => selected == null ? new ResearchTopic[0] : ResearchTopic.GetTopics(new[] { selected })
            };
            var parameters = new PdfTextSearchParameters { CaseSensitive = caseEdit.IsChecked == true, WholeWords = wholeWordsEdit.IsChecked == true };
            var results = new ObservableCollection<SearchResultModel>();
            // Bound before the search starts, so each match shows as soon as it is added.
            resultsGrid.ItemsSource = results;

            // The cursor that was set before is put back when the loop ends.
            Cursor cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            // The topics and articles are copied with ToList, since the window stays live during
            // each await and the diagram could change.
            foreach (ResearchTopic topic in topics.ToList())
            {
                foreach (Article article in topic.Articles.Where(article => article.FileExists).ToList())
                {
                    var result = new SearchResultModel
                    {
                        ArticleTitle = article.Paper?.Title ?? article.FileName,
                        Location = article.GetArticleLocation(diagram.ArticlesPath),
                        Topic = topic.Content,
                        Paper = article.Paper
                    };
                    try
                    {
                        // Each file is searched on a worker thread, one after another, keeping the
                        // window responsive.
                        await Task.Run(() => result.SearchInPdfFile(text, parameters));
                    }
                    catch (Exception ex)
                    {
                        // A failing file is reported and the loop goes on; its result is added
                        // only if MatchFound was set.
                        MessageBox.Show(result.Location + ": " + ex.Message, "Application error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    if (result.MatchFound)
                    {
                        results.Add(result);
                    }
                }
            }
            Mouse.OverrideCursor = cursor;
        }

        private void resultsGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (resultsGrid.SelectedItem as SearchResultModel)?.Paper?.Open();
        }
    }
}
