using Newtonsoft.Json;

namespace ResearchMaster.SemanticScholar
{
    /// <summary>
    /// A paper's ids in other catalogues, and the addresses made from them; an address is null
    /// where its id is missing.
    /// </summary>
    public class ExternalIds
    {
        [JsonProperty("DOI")]
        public string DOI { get; set; }

        [JsonProperty("ArXiv")]
        public string ArXiv { get; set; }

        [JsonProperty("ACL")]
        public string ACL { get; set; }

        [JsonProperty("DBLP")]
        public string DBLP { get; set; }

        [JsonIgnore]
        public string DOIUrl => MakeUrl("https://doi.org/", DOI);

        [JsonIgnore]
        public string ArXivUrl => MakeUrl("https://arxiv.org/abs/", ArXiv);

        [JsonIgnore]
        public string ACLUrl => MakeUrl("https://aclanthology.org/", ACL);

        [JsonIgnore]
        public string DBLPUrl => MakeUrl("https://dblp.org/rec/", DBLP);

        private static string MakeUrl(string address, string id)
        {
            return string.IsNullOrEmpty(id) ? null : address + id;
        }
    }
}
