/*
 * Modes of the PDF viewer: default, search-result navigation and annotation navigation.
 */
namespace ResearchMaster
{
    public enum PDFViewerMode
    {
        Default,
        SearchResultsNavigation,
        AnnotationNavigation
    }
}
