/*
 * Casts a WPF Application to App, giving null when it is not one.
 */
using System.Windows;

namespace ResearchMaster.Extensions
{
    public static class ApplicationExtensions
    {
        //Research Master app.
        public static App? GetResearchMaster(this Application application)
        {
            return application as App;
        }
    }
}
