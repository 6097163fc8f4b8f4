/*
 * Records one article in a project by its id and topic.
 */
namespace ResearchMaster.Models
{    
    public class ProjectArticle
    {
        public string Id { get; set; } = default!;
        public string Topic { get; set; } = default!;
    }
}
