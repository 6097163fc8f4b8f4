/*
 * Pairs a publication type's identifier (Value, written without spaces) with a display name (Name,
 * with spaces) for lists. GetList builds a new collection of twelve entries on every call, so a
 * caller can change its copy without affecting other callers. The entries stay in the order
 * written here, which is the order a bound list shows them.
 */
using System.Collections.ObjectModel;

namespace ResearchMaster.SemanticScholar
{
    public class PublicationType
    {
        public string Name { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Returns a new ObservableCollection each time, so bound lists can add or remove entries
        /// without touching other lists.
        /// </summary>
        public static ObservableCollection<PublicationType> GetList()
        {
            return new ObservableCollection<PublicationType>()
            {
                new PublicationType(){ Value = "Review", Name = "Review"},
                new PublicationType(){ Value = "JournalArticle", Name = "Journal Article"},
                new PublicationType(){ Value = "CaseReport", Name = "Case Report"},
                new PublicationType(){ Value = "ClinicalTrial", Name = "Clinical Trial"},
                new PublicationType(){ Value = "Dataset", Name = "Dataset"},
                new PublicationType(){ Value = "Editorial", Name = "Editorial"},
                new PublicationType(){ Value = "LettersAndComments", Name = "Letters And Comments"},
                new PublicationType(){ Value = "MetaAnalysis", Name = "Meta Analysis"},
                new PublicationType(){ Value = "News", Name = "News"},
                new PublicationType(){ Value = "Study", Name = "Study"},
                new PublicationType(){ Value = "Book", Name = "Book"},
                new PublicationType(){ Value = "BookSection", Name = "Book Section"},
            };
        }
    }
}
