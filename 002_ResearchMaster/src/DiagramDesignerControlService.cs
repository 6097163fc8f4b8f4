using DevExpress.Mvvm.UI;
using ResearchMaster.Controls;

namespace ResearchMaster
{
    public class DiagramDesignerControlService : ServiceBase, IDiagramDesignerControlService
    {
        protected ResearchDiagramDesignerControl DesignerControl { get { return AssociatedObject as ResearchDiagramDesignerControl; } }

        /// <summary>
        /// Null when DocumentSource holds no string path. BackstageOpened treats null as no active
        /// project.
        /// </summary>
        public string GetProjectFile()
        {
            return DesignerControl.DocumentSource as string;
        }

        public void New(NewProjectViewModel projectSettings)
        {
            // The empty diagram is written to disk first, so a later Save has a file to write to.
            DesignerControl.NewFile();
            DesignerControl.SaveDocument(projectSettings.FullName);
            DesignerControl.DocumentSource = projectSettings.FullName;
        }

        public void Open(string filename)
        {
            DesignerControl.ResetGrid();
            DesignerControl.LoadDocument(filename);
        }

        public void Print()
        {
            DesignerControl.Print();
        }

        public void Save()
        {
            DesignerControl.SaveFile();
        }

        /// <summary>
        /// Article files are copied from the current articles folder to the new one before the
        /// diagram is saved under the new name. Only ResearchTopic items with an Articles list are
        /// visited, the topics inside topics included.
        /// </summary>
        public void SaveAs(NewProjectViewModel newProjectSettings)
        {
            //Copy the articles to new location
            string oldArticlesPath = DesignerControl.ArticlesPath;
            string newArticlesPath = newProjectSettings.ArticlesFolder;
            foreach(var item in DesignerControl.Topics)
            {
                if(item is ResearchTopic topic)
                {
                    if (topic.Articles != null)
                    {
                        topic.Articles.CopyArticlesToNewLocation(oldArticlesPath, newArticlesPath);
                    }
                }
            }

            DesignerControl.SaveDocument(newProjectSettings.FullName);
            DesignerControl.DocumentSource = newProjectSettings.FullName;
        }
    }
}
