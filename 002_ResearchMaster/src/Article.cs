using System;
using System.IO;
using System.Windows;
using ResearchMaster.Extensions;
using ResearchMaster.SemanticScholar;

namespace ResearchMaster
{
    /// <summary>
    /// A paper of a topic, with its PDF, where it has one, in the project's articles folder.
    /// </summary>
    [Serializable]
    public class Article
    {
        /// <summary>
        /// The name of the PDF in the articles folder.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Set when the PDF was saved into the articles folder; not checked against the disk.
        /// </summary>
        public bool FileExists { get; set; }

        public Publication Paper { get; set; }

        public string GetArticleLocation(string articlesPath)
        {
            return Path.Combine(articlesPath, FileName);
        }

        /// <summary>
        /// Copies the PDF from the old articles folder into the new one, replacing a file of the
        /// same name.
        /// </summary>
        public void CopyToDifferentLocation(string oldArticlesPath, string newArticlesPath)
        {
            if (FileExists)
            {
                string location = GetArticleLocation(oldArticlesPath);
                File.Copy(location, PathExtensions.ChangePath(location, newArticlesPath), true);
            }
        }

        /// <summary>
        /// Opens the PDF in its program; does nothing when there is none.
        /// </summary>
        public void Open()
        {
            if (FileExists)
            {
                GetArticleLocation(Application.Current.GetResearchMaster().MainWindow.ResearchDiagram.ArticlesPath).StartFile();
            }
        }
    }
}
