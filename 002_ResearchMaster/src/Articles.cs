/*
 * Keeps a project's articles as an observable list and keeps their files in step with it.
 * CopyArticlesToNewLocation asks every article to copy its file from the old articles folder to
 * the new one. The remove methods send article files to the Recycle Bin through the Visual Basic
 * FileSystem helper, then take the articles out of the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualBasic.FileIO;

namespace ResearchMaster
{
    [Serializable]
    public class Articles : System.Collections.ObjectModel.ObservableCollection<Article>
    {
        public void CopyArticlesToNewLocation(string oldArticlesPath, string newArticlesPath)
        {
            foreach (Article article in this)
            {
                article.CopyToDifferentLocation(oldArticlesPath, newArticlesPath);
            }
        }

        /// <summary>
        /// A file is deleted only when the article is flagged FileExists, using the path built from
        /// the given articles folder; the article leaves the list after the delete call returns.
        /// </summary>
        public void RemoveItem(Article article, string articlesPath)
        {
            if (article.FileExists)
            {
                FileSystem.DeleteFile(article.GetArticleLocation(articlesPath), UIOption.AllDialogs, RecycleOption.SendToRecycleBin);
            }

            this.Remove(article);
        }

        /// <summary>
        /// Unlike RemoveItem, this also checks the disk before deleting, so a flagged article whose
        /// file is already gone is skipped. ClearItems then empties the whole list in one step.
        /// </summary>
        public void RemoveAllItems(string articlesPath)
        {
            foreach (Article article in this)
            {
                if (article.FileExists)
                {
                    string articleLocation = article.GetArticleLocation(articlesPath);

                    if (File.Exists(articleLocation))
                    {
                        FileSystem.DeleteFile(articleLocation, UIOption.AllDialogs, RecycleOption.SendToRecycleBin);
                    }
                }
            }

            this.ClearItems();
        }
    }
}
