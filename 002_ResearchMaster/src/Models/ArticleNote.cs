/*
 * Holds one note taken on a PDF article: the highlighted text and comment, the file, topic and
 * page, the annotation's name and area, and optionally the linked publication.
 */
using DevExpress.Pdf;
using ResearchMaster.SemanticScholar;

namespace ResearchMaster.Models
{
    public class ArticleNote
    {
        public string ArticleName { get; set; } = default!;
        public string Comment { get; set; } = default!;
        public string HighlighedText { get; set; } = default!;
        public string File { get; set; } = default!;
        public string Topic { get; set; } = default!;
        public int PageNumber { get; set; }
        public string AnnotationName { get; internal set; } = default!;
        public PdfDocumentArea AnnotationArea { get; internal set; } = default!;
        public Publication? Paper { get; set; } 
    }
}
