/*
 * Internal search types: simple, advanced, by author, or by id.
 */
namespace ResearchMaster
{
    enum SearchKind
    {
        Simple,
        Advanced,
        Author,
        ById
    }
}
