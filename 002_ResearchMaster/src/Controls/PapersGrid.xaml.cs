/*
 * A grid of Semantic Scholar papers whose add command turns the paper of a row into an Article of
 * the diagram's selected topic. It downloads the paper's open-access PDF into the articles folder
 * where a URL is listed. It then records the paper id under the topic's title in the diagram's
 * ProjectArticles.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Windows;
using ResearchMaster.Extensions;
using ResearchMaster.SemanticScholar;

namespace ResearchMaster.Controls
{
    /// <summary>
    /// Interaction logic for PapersGrid.xaml
    /// </summary>
    public partial class PapersGrid : BaseUserControl
    {
        public PapersGrid()
        {
            InitializeComponent();
        }

        public IEnumerable ItemsSource
        {
            get { return grid.ItemsSource; }
            set { grid.ItemsSource = value; }
        }

        /// <summary>
        /// The paper becomes an article of the diagram's selected topic, with its open-access PDF
        /// downloaded into the articles folder where it has one.
        /// </summary>
        private async void addToTopic_Click(object sender, RoutedEventArgs e)
        {
            // The paper is the DataContext of the element that raised the click, that is, of its
            // row.
            var paper = (Publication)((FrameworkElement)sender).DataContext;
            // ArticlesPath is null while the diagram has no project file.
            if (DiagramControl.PrimarySelection is not ResearchTopic topic || DiagramControl.ArticlesPath == null)
            {
                MessageBox.Show("Please open a project and select a topic first.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // The file name is the title with the characters that SanitizeName rejects replaced by
            // '_', plus ".pdf".
            var article = new Article { Paper = paper, FileName = PathExtensions.SanitizeName(paper.Title, '_') + ".pdf" };
            if (!string.IsNullOrEmpty(paper.OpenAccessPdf?.Url))
            {
                try
                {
                    using var client = new HttpClient();
                    File.WriteAllBytes(article.GetArticleLocation(DiagramControl.ArticlesPath), await client.GetByteArrayAsync(paper.OpenAccessPdf.Url));
                    // Set only once the bytes are written. On a failed download the article is
                    // still added, without a file.
                    article.FileExists = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("The PDF could not be downloaded: " + ex.Message, "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

            // Added whether or not a PDF was downloaded.
            topic.Articles.Add(article);
            DiagramControl.ProjectArticles.Add(paper.PaperId, topic.Content);
            // Redraws the rows after the change.
            grid.Items.Refresh();
        }
    }
}
