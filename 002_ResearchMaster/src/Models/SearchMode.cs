/*
 * Search scope choices: all items, selected only, or selected along with children.
 */
namespace ResearchMaster.Models
{
    public enum SearchMode
    {
        All,
        SelectedOnly,
        SelectedWithChildren
    }
}
