/*
 * Shows a display panel modally inside a borderless dialog that takes the panel's size. The static
 * factory builds the dialog, and the private constructor then prepares it in three steps: it docks
 * the panel to fill the dialog, hooks the panel's HideControl event to close the dialog, and
 * initialises the panel from the parent's display manager and connection state. ShowDialog runs
 * only after all three steps. The panel is added to the dialog's Controls, so it is disposed along
 * with the dialog at the end of the using block.
 */
using SELBERO.BaseUI;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.UI.Display;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELBERO.PF.BaseUi.UI.Forms
{
    public partial class frmDisplayContainer : Form
    {
        /// <summary>
        /// The Factory function to Show The <see cref="frmDisplayContainer"/> with the given << param name="childcontrol"/>. It's showing the given <param name="childcontrol"></param> resized to fit the child control into.
        /// </summary>
        /// <param name="parent">The parent control</param>
        /// <param name="childcontrol">The child control wich will be showen resized to fit into.</param>
        /// <param name="startuplocation">The startup location of the view in relation to the parent as (<code>StartPosition</code>: Manual)
        /// <para>When this parameter is <code>null</code> then <code>StartPosition = FormStartPosition.CenterParent</code></para>
        /// </param>
        public static void FactoryShowDialog(BaseControl parent, ctrlBaseDisplayExtendedFunctions childcontrol, Point? startuplocation = null)
        {
            // ShowDialog blocks until the dialog closes, for example when the panel raises
            // HideControl, and the using block then disposes the dialog.
            using (var F = new frmDisplayContainer(parent, childcontrol, startuplocation))
                F.ShowDialog(parent);
        }

        #region  Windows Form Designer generated code

        private frmDisplayContainer(BaseControl parent, ctrlBaseDisplayExtendedFunctions childcontrol, Point? startuplocation = null)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // With FormBorderStyle None the window size equals its client area, so the panel's
            // design size becomes the dialog size before the panel is docked to fill it.
            Size = childcontrol.Size;

            // A given location switches to manual placement; without one, the designer's
            // CenterParent setting stays in effect.
            if (startuplocation != null)
            {
                this.StartPosition = FormStartPosition.Manual;
                this.Location = (Point)startuplocation;
            }

            childcontrol.Dock = DockStyle.Fill;
            this.Controls.Add(childcontrol);

            //Füge Eventhandler für das Ausblenden des Dialogs hinzu
            childcontrol.HideControl += new System.EventHandler<System.EventArgs>(ChildControl_HideControl);

            //Initialize vom Control
            {
                // Only panels that implement IBaseVariableManager are initialised. The connection
                // state is pushed once here, so the panel matches the parent when it first
                // appears.
                var _withblock = childcontrol as IBaseVariableManager;
                if ((_withblock != null))
                {
                    _withblock.InitializeControl(parent.DisplayManager);
                    if (_withblock is IBaseVariableManager2)
                    {
                        ((IBaseVariableManager2)_withblock).OnConnectionStatusChange(parent.Connected);
                    }
                }
            }
        }
        private void ChildControl_HideControl(object sender, System.EventArgs e)
        {
            this.Close();
        }

        #endregion
    }
}
