/*
 * Diagram designer project operations: new, open, save, save as with new settings, print, and
 * project file lookup.
 */
namespace ResearchMaster
{
    public interface IDiagramDesignerControlService
    {
        void New(NewProjectViewModel projectSettings);
        void Open(string filename);
        void Save();
        void SaveAs(NewProjectViewModel newProjectSettings);
        void Print();
        string GetProjectFile();
    }
}
