using System.Collections.Generic;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Utils.Serializing;

namespace ResearchMaster
{
    /// <summary>
    /// A topic of the diagram: its title is the item's Content, and it holds articles and topics.
    /// The project file keeps the articles through CustomTypeConverter.
    /// </summary>
    public class ResearchTopic : DiagramContainer
    {
        [XtraSerializableProperty]
        public Articles Articles { get; set; } = new Articles();

        /// <summary>
        /// The topics among the items, each followed by the topics that it holds.
        /// </summary>
        public static IEnumerable<ResearchTopic> GetTopics(IEnumerable<DiagramItem> items)
        {
            foreach (ResearchTopic topic in items.OfType<ResearchTopic>())
            {
                yield return topic;
                foreach (ResearchTopic child in GetTopics(topic.Items))
                {
                    yield return child;
                }
            }
        }
    }
}
