using SELBERO.PF.VIM3.Dtm;

namespace SELBERO.PF.VIM3.UI.Display
{
    /// <summary>
    /// Online view of the configuration UI; the container hosts it through SetOnlineViewDisplay.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ctrlDisplayOnlineView : SELBERO.PF.BaseUi.UI.Display.ctrlBaseDisplayControl
    {
        public ctrlDisplayOnlineView()
            : base(VAR.MenuOnlineView.ToString())
        {
        }
    }
}
