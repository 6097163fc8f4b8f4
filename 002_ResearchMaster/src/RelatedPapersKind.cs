/*
 * Kinds of related-paper lists: references, citations and recommended papers.
 */
namespace ResearchMaster
{
    public enum RelatedPapersKind
    {
        References,
        Citations,
        RecommenedPapers
    }
}
