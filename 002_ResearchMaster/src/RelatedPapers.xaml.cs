/*
 * Opens a window listing the papers that cite a paper, that it cites, or that are recommended for
 * it. The window is shown at once and filled when the Semantic Scholar request finishes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using ResearchMaster.Controls;
using ResearchMaster.Extensions;
using ResearchMaster.SemanticScholar;

namespace ResearchMaster
{
    /// <summary>
    /// The papers that cite a paper, that it cites, or that Semantic Scholar recommends for it.
    /// </summary>
    public partial class RelatedPapers : CustomWindow
    {
        public RelatedPapers()
        {
            InitializeComponent();
        }

        public static void ShowCitations(Publication paper)
        {
            Show(paper, RelatedPapersKind.Citations);
        }

        public static void ShowReferences(Publication paper)
        {
            Show(paper, RelatedPapersKind.References);
        }

        public static void ShowRecommendations(Publication paper)
        {
            Show(paper, RelatedPapersKind.RecommenedPapers);
        }

        /// <summary>
        /// The window is shown before the request, so after an error it stays open with an empty
        /// grid beside the message.
        /// </summary>
        private static async void Show(Publication paper, RelatedPapersKind kind)
        {
            RelatedPapers window = WindowExtensions.CreateWindow<RelatedPapers>();
            // The title uses the enum's name, as in "Citations: " followed by the paper's title.
            window.Title = kind + ": " + paper.Title;
            window.Show();

            try
            {
                // The default branch serves RecommenedPapers and any other value.
                Task<List<Publication>> papers = kind switch
                {
                    RelatedPapersKind.Citations => SemanticScholarService.GetCitationsAsync(paper.PaperId),
                    RelatedPapersKind.References => SemanticScholarService.GetReferencesAsync(paper.PaperId),
                    _ => SemanticScholarService.GetPaperRecomendationsAsync(paper.PaperId)
                };
                window.papersGrid.ItemsSource = await papers;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Semantic Scholar", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
