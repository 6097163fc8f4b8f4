/*
 * Builds a two-page PDF by hand that carries highlight and underline annotations. DevExpress
 * PdfDocumentProcessor and GetHighlightNotes then extract notes from it for three articles under
 * two topics. MSWordHelper writes those notes to a .docx, which is read back with the Open XML
 * SDK. The checks cover that the document validates, that topics and articles appear grouped in
 * first-seen order, that paragraphs use the expected styles, and that writing into a missing
 * folder throws.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DevExpress.Pdf;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using DocumentFormat.OpenXml.Wordprocessing;
using ResearchMaster.Extensions;
using ResearchMaster.Models;
using ResearchMaster.SemanticScholar;
using ResearchMaster.Utilities;
using Xunit;

namespace ResearchMaster.Tests
{
    public class WordTests
    {
        /// <summary>
        /// Two pages of Helvetica text: a highlight over "networks learn" and an underline on the
        /// first, a highlight over "Deep learning" on the second.
        /// </summary>
        private static byte[] HighlightedPdf()
        {
            // QuadPoints list the corners top-left, top-right, bottom-left, bottom-right of the
            // same box as Rect, so a highlight covers exactly its rectangle.
            string Markup(string type, string name, string comment, int left, int bottom, int right, int top)
            {
                return $"<< /Type /Annot /Subtype /{type} /NM ({name}) /Contents ({comment}) /Rect [{left} {bottom} {right} {top}] /QuadPoints [{left} {top} {right} {top} {left} {bottom} {right} {bottom}] >>";
            }
            string Content(string text)
            {
                // Length counts characters, which equals bytes here because every string in the
                // file is ASCII.
                return $"<< /Length {text.Length} >>\nstream\n{text}\nendstream";
            }

            // Array index i becomes PDF object i + 1, so "2 0 R" refers to the Pages entry and "5
            // 0 R" to the first content stream; reordering the array breaks every reference.
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [4 0 R 8 0 R] /Count 2 >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents 5 0 R /Annots [6 0 R 7 0 R] >>",
                Content("BT /F1 12 Tf 50 700 Td (Graph networks learn fast) Tj 0 -20 Td (Second line here) Tj ET"),
                Markup("Highlight", "h-1", "c1", 90, 698, 150, 710),
                Markup("Underline", "u-1", "skipped", 50, 678, 85, 690),
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents 9 0 R /Annots [10 0 R] >>",
                Content("BT /F1 12 Tf 50 700 Td (Deep learning) Tj ET"),
                Markup("Highlight", "h-2", "c2", 45, 698, 130, 710)
            };

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                // The offset is recorded before each object is written, because the xref table
                // needs the byte position of every "N 0 obj" line; the first is 9, the length of
                // "%PDF-1.4\n".
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            int xref = pdf.Length;
            // The table has one more entry than there are objects, because entry 0 is the
            // mandatory free entry with generation 65535.
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            // Offsets are zero-padded to ten digits, so 9 becomes 0000000009, matching the
            // fixed-width xref entry format.
            offsets.ForEach(offset => pdf.Append($"{offset:D10} 00000 n \n"));
            pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        [Fact]
        public void TheHighlightsOfTheArticlesPdfsAreWrittenByTopicThenPaper()
        {
            string pdf = Path.Combine(Path.GetTempPath(), "rm-" + System.Guid.NewGuid() + ".pdf");
            string file = Path.ChangeExtension(pdf, ".docx");
            File.WriteAllBytes(pdf, HighlightedPdf());

            var notes = new List<ArticleNote>();
            using (var processor = new PdfDocumentProcessor())
            {
                processor.LoadDocument(pdf);
                // The same PDF is used for every article, so each yields the same two highlights.
                // Topic T1 is used again after T2, and article b has no Paper, to exercise
                // grouping and the file-name fallback.
                notes.AddRange(processor.GetHighlightNotes("T1", new Article { FileName = "a.pdf", Paper = new Publication { Title = "A" } }, pdf));
                notes.AddRange(processor.GetHighlightNotes("T2", new Article { FileName = "b.pdf" }, pdf));
                notes.AddRange(processor.GetHighlightNotes("T1", new Article { FileName = "c.pdf", Paper = new Publication { Title = "C" } }, pdf));
            }
            // Only Highlight annotations become notes; the underline "u-1" does not appear, and
            // notes follow page order.
            Assert.Equal(new[] { ("h-1", 1), ("h-2", 2) }, notes.Take(2).Select(note => (note.AnnotationName, note.PageNumber)));
            MSWordHelper.ExtractHighlightsFromArticles(file, notes);

            using (WordprocessingDocument document = WordprocessingDocument.Open(file, false))
            {
                Assert.Empty(new OpenXmlValidator().Validate(document));

                // Styles are keyed by id so each paragraph's style id can be resolved to its style
                // name.
                var styles = document.MainDocumentPart.StyleDefinitionsPart.Styles.Elements<Style>().ToDictionary(s => s.StyleId.Value);
                var paragraphs = document.MainDocumentPart.Document.Body.Elements<Paragraph>()
                    .Select(p => (p.InnerText, Name: styles[p.ParagraphProperties.ParagraphStyleId.Val].StyleName.Val.Value)).ToList();
                string[] highlights = { "c1", "networks learn", "c2", "Deep learning" };

                // The expected order is T1, then A and its four lines, then C and its lines, then
                // T2, then b.pdf and its lines. So C stays under T1 even though T2 was added
                // between them. Each highlight gives two paragraphs: the comment, then the
                // highlighted text.
                Assert.Equal(new[] { "T1", "A" }.Concat(highlights).Append("C").Concat(highlights).Append("T2").Append("b.pdf").Concat(highlights), paragraphs.Select(p => p.InnerText));
                // The topic and the article title share TitleStyle, comments use H2Style and
                // highlighted text uses NormalStyle.
                Assert.Equal(new[] { "TitleStyle", "TitleStyle", "H2Style", "NormalStyle" }, paragraphs.Take(4).Select(p => p.Name));
                Style title = styles.Values.Single(s => s.StyleName.Val == "TitleStyle");
                Assert.Equal(2, title.StyleParagraphProperties.OutlineLevel.Val.Value);
                Assert.Equal("4682B4", title.StyleRunProperties.Color.Val.Value);
                // H2Style is used by many paragraphs but must be defined only once.
                Assert.Single(styles.Values, s => s.StyleName.Val == "H2Style");
            }
            // The folder does not exist; ThrowsAny also accepts subtypes such as
            // DirectoryNotFoundException.
            Assert.ThrowsAny<IOException>(() => MSWordHelper.ExtractHighlightsFromArticles(Path.Combine(pdf + ".missing", "notes.docx"), notes));
            // These deletes run only when every assertion above has passed.
            File.Delete(pdf);
            File.Delete(file);
        }
    }
}
