/*
 * Wraps one page of results: the offset, the next offset and the items as a generic list;
 * SearchResultsExtended adds the total count.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ResearchMaster.SemanticScholar
{
    public class SearchResults<TResult>
    {
        [JsonProperty("offset")]
        public int Offset { get; set; }

        /// <summary>
        /// A plain int, so a response without "next" leaves it at 0.
        /// </summary>
        [JsonProperty("next")]
        public int Next { get; set; }

        [JsonProperty("data")]
        public List<TResult> Data { get; set; }

    }

    public class SearchResultsExtended<TResult> : SearchResults<TResult>
    {
        [JsonProperty("total")]
        public int Total { get; set; }
    }

}
