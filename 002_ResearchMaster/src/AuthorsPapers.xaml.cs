/*
 * Shows one author's Semantic Scholar papers in a grid, a page at a time. Changing the author in
 * authorsEdit loads from offset 0. The next button loads from the offset that the last page
 * returned, which is kept in next.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ResearchMaster.Controls;
using ResearchMaster.Extensions;
using ResearchMaster.SemanticScholar;

namespace ResearchMaster
{
    /// <summary>
    /// The papers of an author, a page at a time.
    /// </summary>
    public partial class AuthorsPapers : CustomWindow
    {
        /// <summary>
        /// The offset of the following page, as the last result's Next gave it; 0 when there is
        /// none.
        /// </summary>
        private int next;

        public AuthorsPapers()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lists the papers of the paper's authors, the first author's first.
        /// </summary>
        public static void ShowPapers(Publication paper)
        {
            // A paper with no author list opens the window with an empty list, and LoadPage then
            // returns without a request.
            ShowPapers(paper.Authors ?? new List<Author>());
        }

        public static void ShowPapers(List<Author> authors)
        {
            AuthorsPapers window = WindowExtensions.CreateWindow<AuthorsPapers>();
            window.authorsEdit.ItemsSource = authors;
            // On an empty list, index 0 selects nothing.
            window.authorsEdit.SelectedIndex = 0;
            window.Show();
        }

        private void authorsEdit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadPage(0);
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            LoadPage(next);
        }

        private async void LoadPage(int offset)
        {
            if (authorsEdit.SelectedItem is not Author author)
            {
                return;
            }

            // Disabled while the request runs so no second page load can start with the old
            // offset. After a failed request it stays disabled until a later load succeeds.
            nextButton.IsEnabled = false;
            try
            {
                SearchResults<Publication> results = await SemanticScholarService.GetAuthorPapersAsync(author.AuthorId, true, offset);
                papersGrid.ItemsSource = results.Data;
                next = results.Next;
                // A Next of 0 means there is no further page, so the button is only enabled when a
                // later page exists.
                nextButton.IsEnabled = results.Next > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Semantic Scholar", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
