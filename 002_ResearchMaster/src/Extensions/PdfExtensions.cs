/*
 * Helpers over the DevExpress PDF processor that turn text-markup annotations into rectangles,
 * extracted text and note records, and report a file's page count. A highlight's text is read quad
 * by quad: each quadrilateral becomes a rectangle, that rectangle shrinks to its horizontal centre
 * line via CreateBoundingBox, and the text in that area is taken from the page. GetHighlightNotes
 * combines these per highlight into ArticleNote entries for export. Page indexes from the document
 * are zero-based and are turned into one-based page numbers for PdfDocumentArea and
 * PdfDocumentPosition.
 */
using DevExpress.Pdf;
using ResearchMaster.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ResearchMaster.Extensions
{
    public static class PdfExtensions
    {
        public static PdfRectangle ToPdfRectangle(this PdfQuadrilateral quadrilateral)
        {
            // Left and right come from P1.X and P2.X, bottom from P3.Y and top from P1.Y, in
            // PdfRectangle's left, bottom, right, top order.
            return new PdfRectangle(quadrilateral.P1.X, quadrilateral.P3.Y, quadrilateral.P2.X, quadrilateral.P1.Y);
        }

        public static PdfRectangle GetBoundingBox(this PdfRectangle rect)
        {
            // This is the vertical centre, not the top: bottom 100 and height 20 give 110, so the
            // result spans Left to Right at height 110 with zero height.
            double top = rect.Bottom + rect.Height / 2;
            // Union drops duplicates, so when Left equals Right only one point remains and the box
            // collapses to a single point.
            IEnumerable< PdfPoint> points = Enumerable.Repeat(new PdfPoint(rect.Left, top), 1).Union(Enumerable.Repeat(new PdfPoint(rect.Right, top), 1));
            return CreateBoundingBox(points);
        }

        public static string GetHighlightedText(this PdfDocumentProcessor pdfProcessor, int pageIndex, PdfRectangle rect)
        {
            // pageIndex is zero-based; the area takes a one-based page number, and line breaks
            // become spaces so the text reads as one line.
            string res = pdfProcessor.GetText(new PdfDocumentArea(pageIndex + 1, rect));
            return res.Replace("\r\n", " ");
        }
        public static string GetHighlightedText(this PdfDocumentProcessor pdfProcessor, PdfTextMarkupAnnotation annotation)
        {
            StringBuilder res = new StringBuilder();
            // Each quad's text is trimmed at the end and followed by one space; the final TrimEnd
            // removes the last space, so no quads gives an empty string.
            foreach (PdfQuadrilateral quad in annotation.Quads)
            {
                string quadRes = pdfProcessor.GetText(
                    new PdfDocumentArea(annotation.Page.GetPageIndex() + 1,
                                        GetBoundingBox(quad.ToPdfRectangle())));
                res.Append(quadRes.Replace("\r\n", " ").TrimEnd());
                res.Append(" ");
            }
            return res.ToString().TrimEnd();
        }

        public static PdfDocumentArea GetAnnotationStartArea(this PdfDocumentProcessor pdfProcessor, PdfTextMarkupAnnotation annotation)
        {
            // Reads Quads[0], so the annotation must have at least one quad; the area is the first
            // quad's full rectangle, not the centre line.
            return new PdfDocumentArea(annotation.Page.GetPageIndex() + 1, annotation.Quads[0].ToPdfRectangle());
        }

        public static PdfDocumentPosition GetAnnotationStartPoint(this PdfDocumentProcessor pdfProcessor, PdfTextMarkupAnnotation annotation)
        {
            return new PdfDocumentPosition(annotation.Page.GetPageIndex() + 1, annotation.Quads[0].P1);
        }

        /// <summary>
        /// The highlights of the loaded PDF of the topic's article, page by page, as the notes of
        /// the Word export.
        /// </summary>
        public static List<ArticleNote> GetHighlightNotes(this PdfDocumentProcessor pdfProcessor, string topic, Article article, string file)
        {
            var notes = new List<ArticleNote>();
            foreach (PdfPage page in pdfProcessor.Document.Pages)
            {
                // Only markup annotations of type Highlight become notes; other markup types on
                // the page are skipped.
                foreach (PdfTextMarkupAnnotation highlight in page.Annotations.OfType<PdfTextMarkupAnnotation>().Where(a => a.MarkupType == PdfTextMarkupAnnotationType.Highlight))
                {
                    notes.Add(new ArticleNote
                    {
                        ArticleName = article.Paper?.Title ?? article.FileName,
                        Comment = highlight.Contents,
                        HighlighedText = pdfProcessor.GetHighlightedText(highlight),
                        File = file,
                        Topic = topic,
                        PageNumber = page.GetPageIndex() + 1,
                        AnnotationName = highlight.Name,
                        AnnotationArea = pdfProcessor.GetAnnotationStartArea(highlight),
                        Paper = article.Paper
                    });
                }
            }
            return notes;
        }

        #region static methods
        /// <summary>
        /// Opens the file only to count pages; a load failure shows an error box and returns 0.
        /// </summary>
        public static int GetPageCount(string file)
        {
            int res = 0;

            using (PdfDocumentProcessor processor = new PdfDocumentProcessor())
            {
                try
                {
                    processor.LoadDocument(file);
                    res = processor.Document.Pages.Count;
                }
                catch (Exception)
                {
                   System.Windows.MessageBox.Show("Corrupted pdf file!", "Application error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                   
                }
            }

            return res;
        }

        public static PdfRectangle CreateBoundingBox(System.Collections.Generic.IEnumerable<PdfPoint> points)
        {
            System.Collections.Generic.IEnumerator<PdfPoint> enumerator = points.GetEnumerator();
            // An empty sequence gives null instead of a rectangle.
            if (!enumerator.MoveNext())
            {
                return null;
            }
            // The first point seeds both the minimum and maximum, which is why each axis can use
            // else-if: a value below the minimum cannot also exceed the maximum.
            PdfPoint current = enumerator.Current;
            double minX = current.X;
            double maxX = minX;
            double minY = current.Y;
            double maxY = minY;
            while (enumerator.MoveNext())
            {
                current = enumerator.Current;
                double x = current.X;
                if (x < minX)
                {
                    minX = x;
                }
                else
                {
                    if (x > maxX)
                    {
                        maxX = x;
                    }
                }
                double y = current.Y;
                if (y < minY)
                {
                    minY = y;
                }
                else
                {
                    if (y > maxY)
                    {
                        maxY = y;
                    }
                }
            }
            // For points (5,110) and (40,110) the result is left 5, bottom 110, right 40, top 110.
            return new PdfRectangle(minX, minY, maxX, maxY);
        }

        #endregion
    }

}
