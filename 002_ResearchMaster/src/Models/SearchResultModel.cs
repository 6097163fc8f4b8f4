/*
 * Describes one PDF in a search: its title, file location, topic and publication, and whether and
 * where the search text matched.
 */
using DevExpress.Pdf;
using ResearchMaster.SemanticScholar;

namespace ResearchMaster.Models
{
    public class SearchResultModel
    {
        public string ArticleTitle { get; set; }
        public string Location { get; set; }
        public string Topic { get; set; }
        public bool MatchFound { get; set; }
        public Publication Paper { get; set; }
        public PdfTextSearchResults? PdfTextSearchResults { get; set; }


        //search a specific PDF file
        public void SearchInPdfFile(string searchString, PdfTextSearchParameters criteria)
        {
            using PdfDocumentProcessor pdfDocumentProcessor = new PdfDocumentProcessor();
            // Location must name a readable PDF file before this is called.
            pdfDocumentProcessor.LoadDocument(Location);
            var documentResult = pdfDocumentProcessor.FindText(searchString, criteria);
            // Only a Found status changes state, so a model searched again keeps its earlier match
            // and results.
            if (documentResult.Status == PdfTextSearchStatus.Found)
            {
                this.MatchFound = true;
                this.PdfTextSearchResults = documentResult;
            }
        }
    }
}
