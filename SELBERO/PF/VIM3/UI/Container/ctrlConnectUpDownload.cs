/*
 * Builds a compact COM-visible container that shows a device header above an upload and download
 * display. InitializeComponent creates both child controls and docks them, with the header on top
 * and the display filling the rest. The constructor then hides the status panel, sets the write
 * menu, help file and background color, and tells the header which VAR variables give the device
 * family and name. OnLoad makes both children visible after the base load.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI.Container;
using SELBERO.PF.BaseUi.UI.Container;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.VIM3.Dtm;
using SELBERO.PF.VIM3.UI.Display;

namespace SELBERO.PF.VIM3.UI.Container
{
    /// <summary>
    /// Device Tool Connect Up\Download Control
    /// </summary>
    [ComVisible(true), GuidAttribute("C36CC20E-4914-45B4-9FA0-69AADDC2871E"), ProgId("PFVim3Dtm.ConnectUpDownControl")]
    public class ctrlConnectUpDownload : FDTBaseContainerControl
    {
        #region Private variables to instance
        /// <summary>
        /// Created in InitializeComponent, so it is null until that call has run.
        /// </summary>
        private ctrlHeaderControl       ctrlHeaderControl;
        private ctrlDisplayUpDownload   ctrlDisplayUpDownload;
        private IContainer              components;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of container UpDownload
        /// </summary>
        public ctrlConnectUpDownload()
            : base(false)
        {
            // Must run before the header variables are set below, because it creates
            // ctrlHeaderControl.
            InitializeComponent();

            // Initialize Base
            // ---------------
            base.StatusPanelVisible         = false;
            
            // Own initialize
            // -------------- 
            base.SetWriteMenu(VAR.ControlParameter.ToString());
            // Define base-Setup
            base.VariableHelpfile           = VAR.VarHelpFile.ToString();
            base.BackColor                  = DtmConsts.CCOLOR_DEFBACKCOLOR;

            // Header neccessary variables
            ctrlHeaderControl.VariableDeviceFamily = VAR.LabelDeviceFamily.ToString();
            // Only names the variables here; the header does not receive values at this point.
            ctrlHeaderControl.VariableDeviceName = VAR.VarDeviceName.ToString();
            // --------------
        }

        #endregion

        #region Registration for using a Control-Library via COM under .NET 2.0 or higher
        /// <summary>
        /// Registration for using a Control-Library via COM under .NET 2.0 or higher
        /// </summary>
        /// <param name="t">Guid of the control</param>
        [ComRegisterFunction]
        static void ComRegister(System.Type t)
        {
            FDTGuiContainerControl.ComRegisterGui(t);
        }

        /// <summary>
        /// Unregistration for using a Control-Library via COM under .NET 2.0 or higher
        /// </summary>
        /// <param name="t">Guid of the control</param>
        [ComUnregisterFunction]
        static void ComUnregister(System.Type t)
        {
            FDTGuiContainerControl.ComUnregisterGui(t);
        }
        #endregion

        /// <summary>
        /// Releases only the designer container. The header and display are children in Controls,
        /// which base.Dispose handles.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctrlHeaderControl = new SELBERO.PF.BaseUi.UI.Controls.ctrlHeaderControl();
            this.ctrlDisplayUpDownload = new SELBERO.PF.VIM3.UI.Display.ctrlDisplayUpDownload();
            this.SuspendLayout();
            //
            // ctrlHeaderControl
            //
            this.ctrlHeaderControl.BackColor = System.Drawing.Color.FromArgb(181, 192, 203);
            this.ctrlHeaderControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctrlHeaderControl.Location = new System.Drawing.Point(0, 0);
            this.ctrlHeaderControl.Name = "ctrlHeaderControl";
            this.ctrlHeaderControl.ShowBorder = false;
            this.ctrlHeaderControl.Size = new System.Drawing.Size(612, 30);
            this.ctrlHeaderControl.TabIndex = 0;
            this.ctrlHeaderControl.TabStop = false;
            //
            // ctrlDisplayUpDownload
            //
            this.ctrlDisplayUpDownload.AutoScroll = true;
            this.ctrlDisplayUpDownload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlDisplayUpDownload.Location = new System.Drawing.Point(0, 30);
            this.ctrlDisplayUpDownload.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ctrlDisplayUpDownload.Name = "ctrlDisplayUpDownload";
            this.ctrlDisplayUpDownload.ShowBorder = false;
            this.ctrlDisplayUpDownload.Size = new System.Drawing.Size(612, 87);
            this.ctrlDisplayUpDownload.SupportDifferentStateIcon = true;
            this.ctrlDisplayUpDownload.TabIndex = 3;
            this.ctrlDisplayUpDownload.TabStop = false;
            //
            // ctrlConnectUpDownload
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ctrlDisplayUpDownload);
            this.Controls.Add(this.ctrlHeaderControl);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ctrlConnectUpDownload";
            this.Size = new System.Drawing.Size(612, 117);
            this.StatusPanelVisible = false;
            this.Controls.SetChildIndex(this.ctrlHeaderControl, 0);
            this.Controls.SetChildIndex(this.ctrlDisplayUpDownload, 0);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// base.OnLoad runs first, and then both child controls are shown.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            ctrlHeaderControl.Visible            = true;
            ctrlDisplayUpDownload.Visible        = true;
        }
    }
}
