/*
 * Opens URLs and files through the shell, with UseShellExecute set so the OS picks the associated
 * handler rather than running the string as a program.
 */
namespace ResearchMaster.Extensions
{
    public static class ProcessExtensions
    {
        public static void StartUrl(string url)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(url){
            
            UseShellExecute = true
            
            });
        }

        public static void StartFile(this string file)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(file)
            {

                UseShellExecute = true

            });
        }
    }
}
