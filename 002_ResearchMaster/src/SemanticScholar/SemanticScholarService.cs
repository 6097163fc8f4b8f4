/*
 * Wraps the Semantic Scholar graph and recommendations REST APIs as static async calls that build
 * query URLs and pass them to GenericRestClient for GET or batch POST requests. Search and
 * author-paper calls fetch one page sized by the app's PageSize setting. Citation and reference
 * calls walk every page through GetRelatedDataAsync and then pass through ProcessRelatedPapers,
 * which drops entries without an id and fills missing abstracts from a second batch request for
 * TLDR summaries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace ResearchMaster.SemanticScholar
{
    public class SemanticScholarService
    {
        private const string BASE_URL = "https://api.semanticscholar.org";
        private const string GRAPH_URL = BASE_URL + "/graph/v1";//https://api.semanticscholar.org/graph/v1
        private const string PAPER_URL = GRAPH_URL + "/paper";//https://api.semanticscholar.org/graph/v1/paper
        private const string BATCH_PAPER_URL = GRAPH_URL + "/paper/batch";//https://api.semanticscholar.org/graph/v1/paper/batch
        private const string AUTHOR_URL = GRAPH_URL + "/author";//https://api.semanticscholar.org/graph/v1/author

        /// <summary>
        /// The basic set serves list views; the extended set adds the TLDR summary and per-author
        /// counts, names and aliases.
        /// </summary>
        private const string BASIC_PAPER_FIELDS = "openAccessPdf,isOpenAccess,externalIds,year,title,authors,publicationDate,url,venue,referenceCount,citationCount,abstract";
        private const string EXTENDED_PAPER_FIELDS = "openAccessPdf,isOpenAccess,externalIds,year,title,authors,publicationDate,url,venue,referenceCount,citationCount,abstract,tldr,authors.paperCount,authors.citationCount,authors.name,authors.aliases";

        /// <summary>
        /// Read from the App settings on every access, so a changed PageSize applies to the next
        /// request; Application.Current must be an App or the access throws.
        /// </summary>
        private static int PAGE_SIZE => (Application.Current as App).AppSettings.PageSize;

        public static async Task<Publication> GetPaperAsync(string id)
        {
            return await GenericRestClient.ExecuteGetRequestAsync <Publication>(PAPER_URL + '/' + id + '?' + "fields=" + EXTENDED_PAPER_FIELDS);
        }

        public static async Task<SearchResultsExtended<Publication>> PaperSearchAsync(string query, int offset=0)
        {
            // Fetches one page: with offset 20 and a PageSize of 10 the URL ends in
            // "&offset=20&limit=10". The query is appended as given, so any escaping is up to the
            // caller.
            return await GenericRestClient.ExecuteGetRequestAsync<SearchResultsExtended<Publication>>(PAPER_URL + "/search" + '?' + "query=" + query + '&' + "fields=" + EXTENDED_PAPER_FIELDS + $"&offset={offset}&limit=" + PAGE_SIZE);
        }

        public static async Task<List<Publication>> GetPaperDescriptionsAsync(PapersRequest papersRequest)
        {
            // This batch POST asks only for the tldr field; it is used to add short descriptions
            // to papers that were already fetched.
            return await GenericRestClient.ExecutePostRequestAsync<PapersRequest, List<Publication>>(BATCH_PAPER_URL + "?" + "fields=tldr", papersRequest);
        }

        public static async Task<List<Publication>> GetPapersAsync(PapersRequest papersRequest)
        {
            return await GenericRestClient.ExecutePostRequestAsync<PapersRequest, List<Publication>>(BATCH_PAPER_URL + "?" + "fields=" + EXTENDED_PAPER_FIELDS, papersRequest);
        }

        /// <summary>
        /// Each T must derive from RelatedPaper, since every item is cast with as and dereferenced.
        /// The same list is changed in place and returned.
        /// </summary>
        private static async Task<List<T>> ProcessRelatedPapers<T>(List<T> itemList)
        {
            // Entries whose paper has no id cannot be matched against the batch reply, so they are
            // dropped first.
            itemList.RemoveAll(x => {
                return (x as RelatedPaper).Paper.PaperId == null;
            });

            PapersRequest papersRequest = new PapersRequest()
            {
                Ids = itemList.Where(y => (y as RelatedPaper).Paper.Abstract == null).Select(x => (x as RelatedPaper).Paper.PaperId).ToList()
            };

            // Skips the batch call when the list is empty or every paper already has an abstract.
            if (papersRequest.Ids.Count > 0)
            {
                List<Publication> papers = await GetPaperDescriptionsAsync(papersRequest);

                foreach (Publication paper in papers)
                {
                    // Papers with no TLDR keep a null abstract; otherwise the TLDR text goes to
                    // the first entry with the same id.
                    if (paper.Tldr != null)
                    {
                        (itemList.Where(y => (y as RelatedPaper).Paper.PaperId == paper.PaperId).FirstOrDefault() as RelatedPaper).Paper.Abstract = paper.Tldr.Text;
                    }
                }
            }

            return itemList;
        }

        /// <summary>
        /// Follows the API's paging until a response has no positive Next value, then
        /// post-processes all pages together. The url must already contain a query string, because
        /// paging parameters are appended with '&amp;'.
        /// </summary>
        private static async Task<List<T>> GetRelatedDataAsync<T>(string url)
        {
            string tempUrl = url;

            List<T> results = new List<T>();

            while (true)
            {
                SearchResults<T> res = await GenericRestClient.ExecuteGetRequestAsync<SearchResults<T>>(tempUrl);

                if (res.Data != null && res.Data.Count > 0)
                {
                    results.AddRange(res.Data);
                }

                // Later pages are built from the original url rather than tempUrl, so offsets
                // never pile up: a Next of 100 gives url + "&offset=100&limit=100".
                if (res.Next > 0)
                {
                    tempUrl = url + $"&offset={res.Next}&limit=100";
                }
                else
                {
                    break;
                }

            }
            return await ProcessRelatedPapers(results);
        }

        /// <summary>
        /// Unwraps the citing paper from each Citation, keeping the order of the paged results.
        /// </summary>
        public static async Task<List<Publication>> GetCitationsAsync(string paperId)
        {
            List<Citation> citations = await GetRelatedDataAsync<Citation>(PAPER_URL + '/' + paperId + '/' + $"citations?fields={BASIC_PAPER_FIELDS}");

            List<Publication> papers = new List<Publication>();

            foreach (Citation citation in citations)
            {
                papers.Add(citation.Paper);
            }

            return papers;
        }

        public static async Task<List<Publication>> GetReferencesAsync(string paperId)
        {
            List<Reference> references = await GetRelatedDataAsync<Reference>(PAPER_URL + '/' + paperId + '/' + $"references?fields={BASIC_PAPER_FIELDS}");

            List<Publication> papers = new List<Publication>();

            foreach (Reference reference in references)
            {
                papers.Add(reference.Paper);
            }

            return papers;
        }

        public static async Task<List<Publication>> GetPaperRecomendationsAsync(string paperId)
        {
            // Uses the separate recommendations API and returns the Data list of a single response
            // unchanged.
            RecommendedPapers recommendedPapers = await GenericRestClient.ExecuteGetRequestAsync<RecommendedPapers>(BASE_URL + "/recommendations/v1" + "/papers/forpaper/" + paperId + '?' + $"fields={BASIC_PAPER_FIELDS}");

            return recommendedPapers.Data;
        }

        /// <summary>
        /// Returns one page of an author's papers; when fetchDescriptions is set, each paper's Tldr
        /// is filled from one batch request.
        /// </summary>
        public static async Task<SearchResults<Publication>> GetAuthorPapersAsync(string authorId, bool fetchDescriptions, int offset = 0)
        {
            SearchResults<Publication> searchResults = await GenericRestClient.ExecuteGetRequestAsync<SearchResults<Publication>>(AUTHOR_URL + '/' + authorId + '/' + "papers" + '?' + "fields=" + BASIC_PAPER_FIELDS + $"&offset={offset}&limit=" + PAGE_SIZE);

            // Papers without an id are removed so that the batch request and the id match below
            // see only real ids.
            searchResults.Data.RemoveAll(x =>
            {
                return x.PaperId == null;
            });

            if (fetchDescriptions && searchResults.Data.Count > 0)
            {
                PapersRequest papersRequest = new PapersRequest()
                {
                    Ids = searchResults.Data.Select(x => x.PaperId).ToList()
                };

                if (papersRequest.Ids.Count > 0)
                {
                    List<Publication> papers = await GetPaperDescriptionsAsync(papersRequest);

                    foreach (Publication paper in searchResults.Data)
                    {
                        // A paper missing from the batch reply gets a null Tldr.
                        paper.Tldr = papers.Where(x => x.PaperId == paper.PaperId).Select(y => y.Tldr).FirstOrDefault();
                    }
                }
            }

            return searchResults;
        }

        public static async Task<SearchResultsExtended<Author>> GetAuthorsAsync(string query, int offset = 0)
        {
            // The query goes straight after '?', so it must carry its own parameter name, for
            // example "query=smith".
            return await GenericRestClient.ExecuteGetRequestAsync<SearchResultsExtended<Author>>(AUTHOR_URL + '/' + "search" + '?' + query + '&'+ "fields=name,paperCount,citationCount,aliases,externalIds,url" + $"&offset={offset}&limit=" + PAGE_SIZE);
        }

        public static async Task<string> GetBibsAsync(PapersRequest papersRequest)
        {
            // The AsString of each returned entry is written on its own line, giving one combined
            // text for all requested papers.
            List<BibTex> bibTexs = await GenericRestClient.ExecutePostRequestAsync<PapersRequest, List<BibTex>>(BATCH_PAPER_URL + "?" + "fields=" + "citationStyles,externalIds,publicationTypes"+" ", papersRequest);

            StringBuilder sb = new StringBuilder();

            foreach (BibTex bibTex in bibTexs)
            {
                sb.AppendLine(bibTex.AsString);
            }

            return sb.ToString();
        }
    }
}
