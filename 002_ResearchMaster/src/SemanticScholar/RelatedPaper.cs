/*
 * Models one citation link between papers: the citing contexts, the intents and an influence flag,
 * with the linked paper in Paper. Citation and Reference override Paper only to bind it to
 * different JSON keys, "citingPaper" or "citedPaper". This lets one base type serve both
 * directions. RecommendedPapers wraps a list of papers read from the "recommendedPapers" key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ResearchMaster.SemanticScholar
{
    public class RelatedPaper
    {
        [JsonProperty("contexts")]
        public List<string> ContextList { get; set; }

        [JsonProperty("intents")]
        public List<string> IntentList { get; set; }

        [JsonProperty("isInfluential")]
        public bool IsInfluential { get; set; }

        /// <summary>
        /// Joins intents with a comma and no space, so ["background", "methodology"] gives
        /// "background,methodology"; a null list gives an empty string.
        /// </summary>
        [JsonIgnore]
        public string Intents
        {
            get
            {
                string intents = string.Empty;

                if (IntentList != null)
                    intents = string.Join(',', IntentList);

                return intents;
            }
        }

        [JsonIgnore]
        public string Contexts
        {
            get
            {
                string contexts = string.Empty;

                if (ContextList != null)
                    contexts = string.Join(',', ContextList);

                return contexts;
            }
        }

        /// <summary>
        /// Has no JSON name on the base class, so each subclass's override sets the key it is read
        /// from.
        /// </summary>
        public virtual Publication Paper { get; set; }
    }

    public class Citation : RelatedPaper
    {
        [JsonProperty("citingPaper")]
        public override Publication Paper { get; set; }
    }

    public class Reference : RelatedPaper
    {
        [JsonProperty("citedPaper")]
        public override Publication Paper { get; set; }
    }

    public class RecommendedPapers
    {
        [JsonProperty("recommendedPapers")]
        public List<Publication> Data { get; set; }
    }
}
