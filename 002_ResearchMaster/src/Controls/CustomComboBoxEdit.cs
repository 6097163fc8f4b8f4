/*
 * ComboBoxEdit whose popup-accept step is overridden to do nothing.
 */
using DevExpress.Xpf.Editors;



namespace ResearchMaster.Controls
{
    public class CustomComboBoxEdit: ComboBoxEdit
    {
        
        protected override void AcceptPopupValue()
        {
        }
    }
}
