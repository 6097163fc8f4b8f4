using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using ResearchMaster.Models;
using ResearchMaster.Utilities;
using Xunit;

namespace ResearchMaster.Tests
{
    public class WordTests
    {
        [Fact]
        public void HighlightsAreWrittenByTopicThenPaper()
        {
            string file = Path.Combine(Path.GetTempPath(), "rm-" + System.Guid.NewGuid() + ".docx");
            var notes = new List<ArticleNote>
            {
                new ArticleNote { Topic = "T1", ArticleName = "A", Comment = "c1", HighlighedText = "h1" },
                new ArticleNote { Topic = "T2", ArticleName = "B", Comment = "c2", HighlighedText = "h2" },
                new ArticleNote { Topic = "T1", ArticleName = "A", Comment = "c3", HighlighedText = "h3" },
                new ArticleNote { Topic = "T1", ArticleName = "C", Comment = "c4", HighlighedText = "h4" }
            };

            MSWordHelper.ExtractHighlightsFromArticles(file, notes);

            using (WordprocessingDocument document = WordprocessingDocument.Open(file, false))
            {
                var styles = document.MainDocumentPart.StyleDefinitionsPart.Styles.Elements<Style>().ToDictionary(s => s.StyleId.Value);
                var paragraphs = document.MainDocumentPart.Document.Body.Elements<Paragraph>()
                    .Select(p => (p.InnerText, Name: styles[p.ParagraphProperties.ParagraphStyleId.Val].StyleName.Val.Value)).ToList();

                Assert.Equal(new[] { "T1", "A", "c1", "h1", "c3", "h3", "C", "c4", "h4", "T2", "B", "c2", "h2" }, paragraphs.Select(p => p.InnerText));
                Assert.Equal(new[] { "TitleStyle", "TitleStyle", "H2Style", "NormalStyle" }, paragraphs.Take(4).Select(p => p.Name));
                Style title = styles.Values.Single(s => s.StyleName.Val == "TitleStyle");
                Assert.Equal(2, title.StyleParagraphProperties.OutlineLevel.Val.Value);
                Assert.Equal("4682B4", title.StyleRunProperties.Color.Val.Value);
                Assert.Equal(2, styles.Values.Count(s => s.StyleName.Val == "H2Style"));
            }
            File.Delete(file);
        }
    }
}
