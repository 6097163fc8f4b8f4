/*
 * Pairs an Article with the category name it is grouped under, and the constructor sets both.
 */
namespace ResearchMaster.Models
{
    public class CategorizedArticle
    {
        public string Category { get; set; } = default!;
        public Article Article { get; set; } = default!;

        public CategorizedArticle(Article article, string category)
        {
            Article = article;
            this.Category = category;
        }
    }
}
