// Stand-in for DevExpress PDF Document API (DevExpress.Pdf), over PdfPig: loading a PDF, its
// pages and their highlight annotations, the text in an area of a page, and text search.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pig = UglyToad.PdfPig;

namespace DevExpress.Pdf
{
    public struct PdfPoint
    {
        public double X { get; }
        public double Y { get; }

        public PdfPoint(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// A rectangle in page coordinates, whose y axis points up.
    /// </summary>
    public class PdfRectangle
    {
        public double Left { get; }
        public double Bottom { get; }
        public double Right { get; }
        public double Top { get; }
        public double Width => Right - Left;
        public double Height => Top - Bottom;

        public PdfRectangle(double left, double bottom, double right, double top)
        {
            Left = left;
            Bottom = bottom;
            Right = right;
            Top = top;
        }
    }

    /// <summary>
    /// The corners of a marked piece of text, in the order of the PDF's QuadPoints: top left, top
    /// right, bottom left, bottom right.
    /// </summary>
    public class PdfQuadrilateral
    {
        public PdfPoint P1 { get; }
        public PdfPoint P2 { get; }
        public PdfPoint P3 { get; }
        public PdfPoint P4 { get; }

        public PdfQuadrilateral(PdfPoint p1, PdfPoint p2, PdfPoint p3, PdfPoint p4)
        {
            P1 = p1;
            P2 = p2;
            P3 = p3;
            P4 = p4;
        }
    }

    /// <summary>
    /// An area of a page; pages count from 1.
    /// </summary>
    public class PdfDocumentArea
    {
        public int PageNumber { get; }
        public PdfRectangle Area { get; }

        public PdfDocumentArea(int pageNumber, PdfRectangle area)
        {
            PageNumber = pageNumber;
            Area = area;
        }
    }

    public class PdfDocumentPosition
    {
        public int PageNumber { get; }
        public PdfPoint Point { get; }

        public PdfDocumentPosition(int pageNumber, PdfPoint point)
        {
            PageNumber = pageNumber;
            Point = point;
        }
    }

    public class PdfTextSearchParameters
    {
        public bool CaseSensitive { get; set; }
        public bool WholeWords { get; set; }
    }

    public enum PdfTextSearchStatus
    {
        NotFound,
        Found
    }

    public class PdfTextSearchResults
    {
        public PdfTextSearchStatus Status { get; internal set; }

        /// <summary>
        /// The page of the first match, from 1; 0 when nothing was found.
        /// </summary>
        public int PageNumber { get; internal set; }
    }

    public class PdfAnnotation
    {
        public PdfPage Page { get; internal set; }
        public string Name { get; internal set; }

        /// <summary>
        /// The comment written on the annotation.
        /// </summary>
        public string Contents { get; internal set; }
    }

    public enum PdfTextMarkupAnnotationType
    {
        Highlight,
        Underline,
        Squiggly,
        StrikeOut
    }

    public class PdfTextMarkupAnnotation : PdfAnnotation
    {
        public PdfTextMarkupAnnotationType MarkupType { get; internal set; }
        public IList<PdfQuadrilateral> Quads { get; internal set; }
    }

    public class PdfPage
    {
        private readonly int index;

        internal PdfPage(int index)
        {
            this.index = index;
        }

        public List<PdfAnnotation> Annotations { get; } = new List<PdfAnnotation>();

        public int GetPageIndex()
        {
            return index;
        }
    }

    public class PdfDocument
    {
        public List<PdfPage> Pages { get; } = new List<PdfPage>();
    }

    public class PdfDocumentProcessor : IDisposable
    {
        private static readonly Dictionary<Pig.Annotations.AnnotationType, PdfTextMarkupAnnotationType> markupTypes = new Dictionary<Pig.Annotations.AnnotationType, PdfTextMarkupAnnotationType>
        {
            { Pig.Annotations.AnnotationType.Highlight, PdfTextMarkupAnnotationType.Highlight },
            { Pig.Annotations.AnnotationType.Underline, PdfTextMarkupAnnotationType.Underline },
            { Pig.Annotations.AnnotationType.Squiggly, PdfTextMarkupAnnotationType.Squiggly },
            { Pig.Annotations.AnnotationType.StrikeOut, PdfTextMarkupAnnotationType.StrikeOut }
        };

        private Pig.PdfDocument pdf;

        public PdfDocument Document { get; private set; }

        public void LoadDocument(string fileName)
        {
            pdf?.Dispose();
            pdf = Pig.PdfDocument.Open(fileName);
            Document = new PdfDocument();
            foreach (Pig.Content.Page pigPage in pdf.GetPages())
            {
                var page = new PdfPage(pigPage.Number - 1);
                foreach (Pig.Annotations.Annotation annotation in pigPage.GetAnnotations())
                {
                    // Only text markup annotations are loaded in this stub, unlike DevExpress,
                    // whose Annotations list holds every kind of annotation on the page.
                    if (markupTypes.TryGetValue(annotation.Type, out PdfTextMarkupAnnotationType markupType))
                    {
                        page.Annotations.Add(new PdfTextMarkupAnnotation
                        {
                            Page = page,
                            Name = annotation.Name,
                            Contents = annotation.Content,
                            MarkupType = markupType,
                            Quads = annotation.QuadPoints.Select(ToQuadrilateral).ToList()
                        });
                    }
                }
                Document.Pages.Add(page);
            }
        }

        /// <summary>
        /// The words of the area's page that overlap the area, a line break between lines.
        /// </summary>
        public string GetText(PdfDocumentArea area)
        {
            var text = new StringBuilder();
            Pig.Core.PdfRectangle? previous = null;
            foreach (Pig.Content.Word word in pdf.GetPage(area.PageNumber).GetWords())
            {
                Pig.Core.PdfRectangle box = word.BoundingBox;
                if (box.Left <= area.Area.Right && box.Right >= area.Area.Left && box.Bottom <= area.Area.Top && box.Top >= area.Area.Bottom)
                {
                    if (previous.HasValue)
                    {
                        text.Append(box.Top < previous.Value.Bottom || box.Bottom > previous.Value.Top ? "\r\n" : " ");
                    }
                    text.Append(word.Text);
                    previous = box;
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Finds the first page whose words hold the text.
        /// </summary>
        public PdfTextSearchResults FindText(string text, PdfTextSearchParameters parameters)
        {
            // Each call starts again from the first page in this stub, unlike DevExpress, where a
            // further call goes on past the previous match.
            StringComparison comparison = parameters.CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            foreach (Pig.Content.Page page in pdf.GetPages())
            {
                string pageText = string.Join(" ", page.GetWords().Select(w => w.Text));
                for (int i = pageText.IndexOf(text, comparison); i >= 0; i = pageText.IndexOf(text, i + 1, comparison))
                {
                    int end = i + text.Length;
                    if (!parameters.WholeWords || ((i == 0 || !char.IsLetterOrDigit(pageText[i - 1])) && (end == pageText.Length || !char.IsLetterOrDigit(pageText[end]))))
                    {
                        return new PdfTextSearchResults { Status = PdfTextSearchStatus.Found, PageNumber = page.Number };
                    }
                }
            }
            return new PdfTextSearchResults { Status = PdfTextSearchStatus.NotFound };
        }

        public void Dispose()
        {
            pdf?.Dispose();
        }

        private static PdfQuadrilateral ToQuadrilateral(Pig.Annotations.QuadPointsQuadrilateral quad)
        {
            PdfPoint[] points = quad.Points.ToArray().Select(p => new PdfPoint(p.X, p.Y)).ToArray();
            return new PdfQuadrilateral(points[0], points[1], points[2], points[3]);
        }
    }
}
