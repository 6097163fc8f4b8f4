using System;
using System.IO;
using DevExpress.Pdf;
using ResearchMaster.Extensions;
using ResearchMaster.Models;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;
using PigPoint = UglyToad.PdfPig.Core.PdfPoint;

namespace ResearchMaster.Tests
{
    public sealed class PdfTests : IDisposable
    {
        /// <summary>
        /// A unique temp file per test instance keeps tests that run in parallel apart. Dispose
        /// deletes it.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), "rm-" + Guid.NewGuid() + ".pdf");

        public PdfTests()
        {
            // Page 1 has two lines, with baselines at 700 and 680. Page 2 holds only "Deep
            // learning".
            var builder = new PdfDocumentBuilder();
            PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
            PdfPageBuilder page = builder.AddPage(UglyToad.PdfPig.Content.PageSize.A4);
            page.AddText("Graph networks learn fast", 12, new PigPoint(50, 700), font);
            page.AddText("Second line here", 12, new PigPoint(50, 680), font);
            builder.AddPage(UglyToad.PdfPig.Content.PageSize.A4).AddText("Deep learning", 12, new PigPoint(50, 700), font);
            File.WriteAllBytes(file, builder.Build());
        }

        public void Dispose()
        {
            File.Delete(file);
        }

        [Fact]
        public void AnArticleIsSearchedWithItsParameters()
        {
            SearchResultModel Search(string text, bool caseSensitive, bool wholeWords)
            {
                var result = new SearchResultModel { Location = file };
                result.SearchInPdfFile(text, new PdfTextSearchParameters { CaseSensitive = caseSensitive, WholeWords = wholeWords });
                return result;
            }

            SearchResultModel found = Search("deep LEARNING", false, false);
            Assert.True(found.MatchFound);
            // The case-insensitive match is on the second page, and pages count from 1.
            Assert.Equal(2, found.PdfTextSearchResults.PageNumber);
            Assert.False(Search("deep LEARNING", true, false).MatchFound);
            Assert.True(Search("network", false, false).MatchFound);
            // With WholeWords, "network" inside "networks" does not count.
            Assert.False(Search("network", false, true).MatchFound);
            // With no match, PdfTextSearchResults stays null rather than holding a NotFound
            // result.
            Assert.Null(Search("absent", false, false).PdfTextSearchResults);
        }

        [Fact]
        public void AHighlightReadsTheWordsOnItsMiddleLine()
        {
            // A quad over "networks learn" on the first line (text baseline 700, 12 pt).
            var quad = new PdfQuadrilateral(new PdfPoint(90, 710), new PdfPoint(150, 710), new PdfPoint(90, 698), new PdfPoint(150, 698));
            PdfRectangle rect = quad.ToPdfRectangle();
            // The quad spans 90 to 150 across and 698 to 710 up. GetBoundingBox narrows it to its
            // middle line, y = (698 + 710) / 2 = 704, with zero height.
            PdfRectangle line = rect.GetBoundingBox();

            Assert.Equal((90d, 698d, 150d, 710d), (rect.Left, rect.Bottom, rect.Right, rect.Top));
            Assert.Equal((90d, 704d, 150d, 704d), (line.Left, line.Bottom, line.Right, line.Top));
            Assert.Null(PdfExtensions.CreateBoundingBox(new PdfPoint[0]));

            using var processor = new PdfDocumentProcessor();
            processor.LoadDocument(file);
            // The page is given as an index from 0 here, while the processor's areas count pages
            // from 1.
            Assert.Equal("networks learn", processor.GetHighlightedText(0, line));
            // An area over both lines gives their words joined by single spaces, where the stub's
            // GetText puts a line break between lines.
            Assert.Equal("Graph networks learn fast Second line here", processor.GetHighlightedText(0, new PdfRectangle(40, 670, 400, 720)));
        }
    }
}
