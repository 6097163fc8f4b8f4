/*
 * Reads JSON shaped like Semantic Scholar replies with Newtonsoft into the client's model types
 * and checks the properties derived from them. These cover nulls turning into defaults, the tldr
 * standing in for a summary, date parsing, author joining and link building from external ids. A
 * second test sets properties directly to pin down how missing or odd values are handled. A third
 * covers authors, citations and BibTeX entries, including an entry with no citation styles.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ResearchMaster.SemanticScholar;
using Xunit;

namespace ResearchMaster.Tests
{
    public class SemanticScholarTests
    {
        /// <summary>
        /// The nulls for citationCount, isOpenAccess and abstract are deliberate; they exercise the
        /// fallbacks asserted below.
        /// </summary>
        private const string SearchJson = @"{ ""total"": 120, ""offset"": 0, ""next"": 50, ""data"": [ {
            ""paperId"": ""p1"", ""title"": ""Deep Nets"", ""year"": 2021, ""publicationDate"": ""2021-03-05"",
            ""citationCount"": null, ""referenceCount"": 7, ""isOpenAccess"": null, ""abstract"": null,
            ""externalIds"": { ""DOI"": ""10.1/x"", ""ArXiv"": ""2101.1"", ""CorpusId"": 5 },
            ""authors"": [ { ""authorId"": ""a1"", ""name"": ""Smith"" }, { ""authorId"": ""a2"", ""name"": ""Lee"" } ],
            ""tldr"": { ""model"": ""v2"", ""text"": ""Short."" }, ""openAccessPdf"": { ""url"": ""http://127.0.0.1/x.pdf"" } } ] }";

        [Fact]
        public void ASearchPageIsReadIntoPublications()
        {
            var page = JsonConvert.DeserializeObject<SearchResultsExtended<Publication>>(SearchJson);
            Publication paper = Assert.Single(page.Data);

            Assert.Equal((120, 0, 50), (page.Total, page.Offset, page.Next));
            // A null citationCount is expected to read as 0 rather than failing deserialization.
            Assert.Equal(0, paper.CitationCount);
            Assert.Equal(7, paper.ReferenceCount);
            Assert.False(paper.IsOpenAccess);
            // With abstract null, Summary is expected to fall back to the tldr text.
            Assert.Equal("Short.", paper.Summary);
            Assert.Equal(new DateTime(2021, 3, 5), paper.PublicationDate);
            // Two author names are expected to be joined with " and ".
            Assert.Equal("Smith and Lee", paper.AuthorsAsString);
            Assert.Equal("https://doi.org/10.1/x", paper.ExternalIds.DOIUrl);
            Assert.Equal("https://arxiv.org/abs/2101.1", paper.ExternalIds.ArXivUrl);
            Assert.True(paper.HasDOIUrl && paper.HasArXivUrl);
            // The JSON has no ACL or DBLP ids, so both flags must be false.
            Assert.False(paper.HasACLUrl || paper.HasDBLPUrl);
            Assert.Equal("http://127.0.0.1/x.pdf", paper.OpenAccessPdf.Url);
        }

        [Fact]
        public void PublicationRulesForMissingAndOddValues()
        {
            var paper = new Publication { Abstract = "Long.", Tldr = new Tldr { Text = "Short." }, PublicationDateAsString = "2021-03" };
            // Assigning true and then null checks that a null assignment leaves the earlier true
            // value in place, as asserted below.
            paper.IsOpenAccess = true;
            paper.IsOpenAccess = null;

            // When an abstract is present, Summary uses it, while ShortSummary still gives the
            // tldr text.
            Assert.Equal("Long.", paper.Summary);
            Assert.Equal("Short.", paper.ShortSummary);
            Assert.True(paper.IsOpenAccess);
            // A year-month string like "2021-03" is expected to make the PublicationDate getter
            // throw FormatException.
            Assert.Throws<FormatException>(() => paper.PublicationDate);
            // A null ExternalIds is expected to give an empty DOI instead of a null dereference.
            Assert.Equal(string.Empty, new Publication { ExternalIds = null }.DOI);
            Assert.Equal(string.Empty, new Publication().AuthorsAsString);
        }

        [Fact]
        public void AuthorsRelatedPapersAndBibTeXAreRead()
        {
            var authors = JsonConvert.DeserializeObject<SearchResultsExtended<Author>>(
                @"{ ""total"": 1, ""data"": [ { ""authorId"": ""a1"", ""name"": ""Smith"", ""paperCount"": 3, ""externalIds"": { ""DBLP"": [""J. Smith""] } } ] }");
            var citations = JsonConvert.DeserializeObject<SearchResults<Citation>>(
                @"{ ""offset"": 0, ""data"": [ { ""intents"": [""a"", ""b""], ""citingPaper"": { ""paperId"": ""c1"" } } ] }");
            var bibs = JsonConvert.DeserializeObject<List<BibTex>>(
                @"[ { ""paperId"": ""p1"", ""citationStyles"": { ""bibtex"": ""@article{x}"" } }, { ""paperId"": ""p2"" } ]");

            Assert.Equal(("a1", 3), (authors.Data[0].AuthorId, authors.Data[0].PaperCount));
            Assert.Equal("c1", citations.Data[0].Paper.PaperId);
            // The intents list ["a","b"] is expected to flatten to "a,b", with no space after the
            // comma.
            Assert.Equal("a,b", citations.Data[0].Intents);
            Assert.Equal("@article{x}", bibs[0].AsString);
            // An entry without citationStyles is expected to yield an empty string.
            Assert.Equal(string.Empty, bibs[1].AsString);
        }
    }
}
