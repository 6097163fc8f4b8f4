// Stand-in for DevExpress Rich Text Editor's document server (DevExpress.XtraRichEdit), over the
// Open XML SDK: paragraph styles and paragraphs, saved as a .docx.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Packaging = DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using SpaceProcessingModeValues = DocumentFormat.OpenXml.SpaceProcessingModeValues;
using WordprocessingDocumentType = DocumentFormat.OpenXml.WordprocessingDocumentType;

namespace DevExpress.Office.Utils
{
    public static class Units
    {
        /// <summary>
        /// Document units are three hundredths of an inch.
        /// </summary>
        public static float InchesToDocumentsF(float value)
        {
            return value * 300f;
        }
    }
}

namespace DevExpress.XtraRichEdit
{
    using DevExpress.XtraRichEdit.API.Native;

    public enum DocumentFormat
    {
        OpenXml
    }

    public class RichEditDocumentServer : IDisposable
    {
        public Document Document { get; } = new Document();

        public void SaveDocument(string fileName, DocumentFormat format)
        {
            // The format argument is ignored and a .docx is always written, unlike DevExpress,
            // which writes the format asked for.
            using (var package = Packaging.WordprocessingDocument.Create(fileName, WordprocessingDocumentType.Document))
            {
                Packaging.MainDocumentPart main = package.AddMainDocumentPart();
                var styles = new W.Styles();
                for (int i = 0; i < Document.ParagraphStyles.Count; i++)
                {
                    styles.Append(Document.ParagraphStyles[i].ToOpenXml(StyleId(i)));
                }
                main.AddNewPart<Packaging.StyleDefinitionsPart>().Styles = styles;

                var body = new W.Body();
                foreach (Paragraph paragraph in Document.Paragraphs)
                {
                    var properties = new W.ParagraphProperties();
                    int style = Document.ParagraphStyles.IndexOf(paragraph.Style);
                    if (style >= 0)
                    {
                        properties.ParagraphStyleId = new W.ParagraphStyleId { Val = StyleId(style) };
                    }
                    body.Append(new W.Paragraph(properties, new W.Run(new W.Text(paragraph.Text) { Space = SpaceProcessingModeValues.Preserve })));
                }
                main.Document = new W.Document(body);
            }
        }

        public void Dispose()
        {
        }

        private static string StyleId(int index)
        {
            return "Style" + index.ToString(CultureInfo.InvariantCulture);
        }
    }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    public enum ParagraphAlignment
    {
        Left,
        Right,
        Center,
        Justify
    }

    public class ParagraphStyle
    {
        public string Name { get; set; }
        public string FontName { get; set; }
        public float? FontSize { get; set; }
        public Color? ForeColor { get; set; }
        public bool? Bold { get; set; }
        public bool? Italic { get; set; }
        public ParagraphAlignment? Alignment { get; set; }

        /// <summary>
        /// In document units (Units).
        /// </summary>
        public float? SpacingBefore { get; set; }
        public float? SpacingAfter { get; set; }
        public int? OutlineLevel { get; set; }

        /// <summary>
        /// Shown in the quick style gallery.
        /// </summary>
        public bool Primary { get; set; }

        internal W.Style ToOpenXml(string styleId)
        {
            var run = new W.StyleRunProperties();
            if (FontName != null)
            {
                run.Append(new W.RunFonts { Ascii = FontName, HighAnsi = FontName, ComplexScript = FontName });
            }
            if (Bold == true)
            {
                run.Append(new W.Bold());
            }
            if (Italic == true)
            {
                run.Append(new W.Italic());
            }
            if (ForeColor.HasValue)
            {
                run.Append(new W.Color { Val = $"{ForeColor.Value.R:X2}{ForeColor.Value.G:X2}{ForeColor.Value.B:X2}" });
            }
            if (FontSize.HasValue)
            {
                run.Append(new W.FontSize { Val = ((int)Math.Round(FontSize.Value * 2)).ToString(CultureInfo.InvariantCulture) });
            }

            var paragraph = new W.StyleParagraphProperties();
            if (SpacingBefore.HasValue || SpacingAfter.HasValue)
            {
                paragraph.Append(new W.SpacingBetweenLines { Before = Twips(SpacingBefore), After = Twips(SpacingAfter) });
            }
            if (Alignment.HasValue)
            {
                var values = new[] { W.JustificationValues.Left, W.JustificationValues.Right, W.JustificationValues.Center, W.JustificationValues.Both };
                paragraph.Append(new W.Justification { Val = values[(int)Alignment.Value] });
            }
            if (OutlineLevel.HasValue)
            {
                paragraph.Append(new W.OutlineLevel { Val = OutlineLevel.Value });
            }

            // The schema's order: name, qFormat, pPr, rPr.
            var style = new W.Style(new W.StyleName { Val = Name }) { Type = W.StyleValues.Paragraph, StyleId = styleId };
            if (Primary)
            {
                style.Append(new W.PrimaryStyle());
            }
            style.Append(paragraph, run);
            return style;
        }

        private static string Twips(float? documents)
        {
            // A document unit is 1/300 inch, a twip 1/1440.
            return documents.HasValue ? ((int)Math.Round(documents.Value * 1440 / 300)).ToString(CultureInfo.InvariantCulture) : null;
        }
    }

    public class ParagraphStyleCollection : List<ParagraphStyle>
    {
        public ParagraphStyle CreateNew()
        {
            return new ParagraphStyle();
        }
    }

    public class DocumentPosition
    {
        internal Paragraph Paragraph { get; }
        internal int Offset { get; }

        internal DocumentPosition(Paragraph paragraph, int offset)
        {
            Paragraph = paragraph;
            Offset = offset;
        }
    }

    public class DocumentRange
    {
        public DocumentPosition Start { get; }
        public DocumentPosition End { get; }

        internal DocumentRange(DocumentPosition start, DocumentPosition end)
        {
            Start = start;
            End = end;
        }
    }

    public class Paragraph
    {
        internal string Text { get; set; } = string.Empty;

        public ParagraphStyle Style { get; set; }

        public DocumentRange Range => new DocumentRange(new DocumentPosition(this, 0), new DocumentPosition(this, Text.Length));
    }

    public class ParagraphCollection : List<Paragraph>
    {
        public Paragraph Append()
        {
            var paragraph = new Paragraph();
            Add(paragraph);
            return paragraph;
        }
    }

    public class Document
    {
        public ParagraphStyleCollection ParagraphStyles { get; } = new ParagraphStyleCollection();
        public ParagraphCollection Paragraphs { get; } = new ParagraphCollection();

        /// <summary>
        /// BeginUpdate and EndUpdate do nothing in this stub, unlike DevExpress, where they hold
        /// back layout and change notifications until the update ends.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        /// <summary>
        /// Inserts the text at the position, inside its paragraph.
        /// </summary>
        public DocumentRange InsertText(DocumentPosition position, string text)
        {
            text ??= string.Empty;
            position.Paragraph.Text = position.Paragraph.Text.Insert(position.Offset, text);
            return new DocumentRange(position, new DocumentPosition(position.Paragraph, position.Offset + text.Length));
        }
    }
}
