namespace SELBERO.PF.BaseUi.UI.Controls
{
    /// <summary>
    /// Designer of the ctrlArrow control.
    /// </summary>
    internal class ctrlArrowDesigner : System.Windows.Forms.Design.ControlDesigner
    {
    }
}
