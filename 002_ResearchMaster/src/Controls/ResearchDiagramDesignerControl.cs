using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.Xpf.Diagram;
using ResearchMaster.Models;

namespace ResearchMaster.Controls
{
    /// <summary>
    /// The project's diagram of topics.
    /// </summary>
    public class ResearchDiagramDesignerControl : DiagramDesignerControl
    {
        /// <summary>
        /// The articles folder beside the project file, named after it, as
        /// NewProjectViewModel.ArticlesFolder makes it; null with no project file.
        /// </summary>
        public string ArticlesPath
        {
            get
            {
                return DocumentSource is string file ? Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file)) : null;
            }
        }

        /// <summary>
        /// The paper id and topic of every article in the project.
        /// </summary>
        public ProjectArticles ProjectArticles { get; } = new ProjectArticles();

        /// <summary>
        /// Every topic, those inside topics included.
        /// </summary>
        public IEnumerable<ResearchTopic> Topics
        {
            get { return ResearchTopic.GetTopics(Items); }
        }

        public override void NewFile()
        {
            base.NewFile();
            ResetProjectArticles();
        }

        public override void LoadDocument(string fileName)
        {
            base.LoadDocument(fileName);
            ResetProjectArticles();
        }

        /// <summary>
        /// Empties the articles grid, which shows the selected topic's articles.
        /// </summary>
        public void ResetGrid()
        {
            ClearSelection();
        }

        public Article FindArticleByPaperId(string paperId)
        {
            return Topics.SelectMany(topic => topic.Articles).FirstOrDefault(article => article.Paper?.PaperId == paperId);
        }

        private void ResetProjectArticles()
        {
            ProjectArticles.Clear();
            foreach (ResearchTopic topic in Topics)
            {
                foreach (Article article in topic.Articles.Where(article => article.Paper != null))
                {
                    ProjectArticles.Add(article.Paper.PaperId, topic.Content);
                }
            }
        }
    }
}
