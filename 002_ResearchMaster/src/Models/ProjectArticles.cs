/*
 * An observable list of project articles, with helpers to add one by id and topic, and to find or
 * remove one by id.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ResearchMaster.Models
{
    public class ProjectArticles : ObservableCollection<ProjectArticle>
    {
        //remove Article by id
        public void Remove(string id)
        {
            foreach (ProjectArticle item in this)
            {
                if (item.Id == id)
                {
                    // The break right after Remove ends the loop before the changed collection is
                    // read again, and only the first item with that id is removed.
                    this.Remove(item);
                    break;
                }
            }
        }

        //returns the article with the given id, or null
        public ProjectArticle? HasArticle(string id)
        {
            foreach (ProjectArticle item in this)
            {
                if (item.Id == id)
                {
                    // Returns the first match, so later items with the same id are never seen.
                    return item;
                }
            }
            return null;
        }

        public void Add(string id, string topic)
        {
            this.Add(new ProjectArticle()
            {
                Id = id,
                Topic = topic
            });
        }        
    }
}
