/*
 * Searches Semantic Scholar for papers or authors according to the chosen SearchKind and shows a
 * page of results with a count line and a next button. Author searches fill the authors grid, and
 * a double-click there opens AuthorsPapers for that author. Id searches fetch the listed papers in
 * one page. Word searches page through results, with publication-type filters in the Advanced
 * kind. Search keeps the next page's offset in next, which ShowPage sets.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ResearchMaster.Controls;
using ResearchMaster.Extensions;
using ResearchMaster.SemanticScholar;
using ResearchMaster.Utilities;

namespace ResearchMaster
{
    /// <summary>
    /// Searches Semantic Scholar by SearchKind: words, words and publication types, authors, or
    /// paper ids. The papers come with their commands.
    /// </summary>
    public partial class SearchPapers : CustomWindow
    {
        /// <summary>
        /// The offset of the following page, as the last result gave it; 0 when there is none.
        /// </summary>
        private int next;

        public SearchPapers()
        {
            InitializeComponent();
            typesList.ItemsSource = PublicationType.GetList();
            kindEdit.ItemsSource = Enum.GetValues(typeof(SearchKind));
            kindEdit.SelectedItem = SearchKind.Simple;
        }

        private SearchKind Kind
        {
            get { return (SearchKind)kindEdit.SelectedItem; }
        }

        private void kindEdit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The type list is shown only for Advanced. Author searches show the authors grid in
            // place of the papers grid.
            typesList.Visibility = Kind == SearchKind.Advanced ? Visibility.Visible : Visibility.Collapsed;
            authorsGrid.Visibility = Kind == SearchKind.Author ? Visibility.Visible : Visibility.Collapsed;
            papersGrid.Visibility = Kind == SearchKind.Author ? Visibility.Collapsed : Visibility.Visible;
        }

        private void searchButton_Click(object sender, RoutedEventArgs e)
        {
            Search(0);
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            Search(next);
        }

        private void authorsGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (authorsGrid.SelectedItem is Author author)
            {
                AuthorsPapers.ShowPapers(new List<Author> { author });
            }
        }

        /// <summary>
        /// Requests run without blocking the window. A blank or whitespace-only query is ignored.
        /// </summary>
        private async void Search(int offset)
        {
            string query = queryEdit.Text;
            if (string.IsNullOrWhiteSpace(query))
            {
                return;
            }

            // Disabled until ShowPage decides, so a failed search leaves it disabled.
            nextButton.IsEnabled = false;
            Cursor cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                switch (Kind)
                {
                    case SearchKind.Author:
                        // The author's name is sent as the query parameter.
                        SearchResultsExtended<Author> authors = await SemanticScholarService.GetAuthorsAsync(new NameValueCollection { { "query", query } }.GetQueryString(), offset);
                        authorsGrid.ItemsSource = authors.Data;
                        ShowPage(authors.Offset, authors.Data?.Count ?? 0, authors.Total, authors.Next);
                        break;
                    case SearchKind.ById:
                        // Pieces of zero length left by the split are dropped.
                        string[] ids = StringHelper.Split(query, ",; ").Where(id => id.Length > 0).ToArray();
                        // A single id uses the single-paper request. Any other count, zero
                        // included, goes to the batch request, whose null entries are removed.
                        List<Publication> papers = ids.Length == 1
                            ? new List<Publication> { await SemanticScholarService.GetPaperAsync(ids[0]) }
                            : (await SemanticScholarService.GetPapersAsync(new PapersRequest(ids.ToList()))).Where(paper => paper != null).ToList();
                        papersGrid.ItemsSource = papers;
                        // All ids come back as one page with no next page.
                        ShowPage(0, papers.Count, papers.Count, 0);
                        break;
                    default:
                        // The words are URL-encoded, so characters such as "&" stay part of the
                        // query. Each selected type is then appended as its own publicationTypes
                        // parameter.
                        string text = HttpUtility.UrlEncode(query);
                        if (Kind == SearchKind.Advanced && typesList.SelectedItems.Count > 0)
                        {
                            var types = new NameValueCollection();
                            foreach (PublicationType type in typesList.SelectedItems)
                            {
                                types.Add("publicationTypes", type.Value);
                            }
                            text += "&" + types.GetQueryString();
                        }
                        SearchResultsExtended<Publication> results = await SemanticScholarService.PaperSearchAsync(text, offset);
                        papersGrid.ItemsSource = results.Data;
                        ShowPage(results.Offset, results.Data?.Count ?? 0, results.Total, results.Next);
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Semantic Scholar", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // The cursor is restored after success or after a reported failure alike.
            Mouse.OverrideCursor = cursor;
        }

        private void ShowPage(int offset, int count, int total, int nextOffset)
        {
            // For offset 20, count 10 and total 57 the text reads "21 to 30 of 57".
            totalText.Text = count == 0 ? "Nothing found" : (offset + 1) + " to " + (offset + count) + " of " + total;
            next = nextOffset;
            // A next offset of 0 means no further page, so the button stays disabled.
            nextButton.IsEnabled = nextOffset > 0;
        }
    }
}
