/*
 * A Panel subclass whose constructor and Dispose add nothing to standard Panel behaviour.
 */
using System.Drawing;
using System.Windows.Forms;


namespace SELBERO.PF.BaseUi.UI.Controls
{
    public class PFPanel : Panel
    {
        private Color m_BackColor = Color.Transparent;

        public PFPanel()
        {
        }


        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }


}
