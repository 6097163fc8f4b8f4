/*
 * Holds a list of paper ids that Newtonsoft.Json writes as an "ids" array, and it is never null
 * after either constructor runs.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ResearchMaster.SemanticScholar
{
    public class PapersRequest
    {
        public PapersRequest(List<string> ids)
        { 
            Ids = ids;
        }

        public PapersRequest()
        {
            Ids = new List<string>();
        }

        [JsonProperty("ids")]
        public List<string> Ids { get; set; }
    }
}
