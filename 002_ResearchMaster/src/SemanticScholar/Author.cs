using Newtonsoft.Json;
using System.Collections.Generic;

namespace ResearchMaster.SemanticScholar
{
    /// <summary>
    /// An author as Semantic Scholar describes one.
    /// </summary>
    public class Author
    {
        [JsonProperty("authorId")]
        public string AuthorId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("paperCount")]
        public int? PaperCount { get; set; }

        [JsonProperty("citationCount")]
        public int? CitationCount { get; set; }

        [JsonProperty("aliases")]
        public List<string> Aliases { get; set; }

        /// <summary>
        /// An author's ids in other catalogues, e.g. DBLP names and ORCID.
        /// </summary>
        [JsonProperty("externalIds")]
        public Dictionary<string, object> ExternalIds { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }
    }
}
