namespace ResearchMaster.Models
{
    /// <summary>
    /// Pairs a display name with a SearchMode value for a selection list.
    /// </summary>
    public class SearchModeItem
    {
        public string Name { get; set; } = default!;
        public SearchMode Value { get; set; }
    }
}
