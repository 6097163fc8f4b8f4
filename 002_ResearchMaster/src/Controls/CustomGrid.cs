/*
 * Grid that keeps a token dictionary in step with its filter: each FilterCriteria change
 * re-extracts FilterTokens.
 */
using DevExpress.Xpf.Grid;
using ResearchMaster.Extensions;
using System.Collections.Generic;
using System.Windows;

namespace ResearchMaster.Controls
{
    public class CustomGrid: GridControl
    {
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property.Name == "FilterCriteria")
            {
                // Tokens are rebuilt before the base call, so anything the base notifies about
                // this change already sees them.
                FilterTokens = this.FilterCriteria.ExtractTokens();
            }

            base.OnPropertyChanged(e);
        }

        public Dictionary<string, object> FilterTokens { get; set; } = new Dictionary<string, object>();
    }
}
