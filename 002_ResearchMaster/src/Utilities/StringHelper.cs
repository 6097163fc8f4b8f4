namespace ResearchMaster.Utilities
{
    public static class StringHelper
    {
        //Split a string into an array of names
        public static string[] Split(string str, string separators)
        {
            // Any single character of separators splits. Empty entries are kept, so "a,,b" with
            // "," gives three items.
            return str.Split(separators.ToCharArray());
        }
    }
}
