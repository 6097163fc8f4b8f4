/*
 * Contract with a single operation for closing the backstage view.
 */
namespace ResearchMaster
{
    public interface IBackstageViewService
    {
        void Close();
    }
}
