/*
 * Asks whether to read data from the device, write data to it, or cancel, with a message label
 * above a bottom-docked button row. All three buttons share one click handler, and each button's
 * Tag carries its choice. A click writes that choice to the connect up/download variable and then
 * closes the UI.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.VIM3.Dtm;

namespace SELBERO.PF.VIM3.UI.Display
{
    [ComVisible(false)]
    public class ctrlDisplayUpDownload : ctrlBaseDisplayControl
    {
        private System.ComponentModel.Container components;
        private BaseButton btUpload;
        private BaseLabel lblComment;
        private BaseButton btDownload;
        private Panel panelButtons;
        private BaseButton btCancel;

        /// <summary>
        /// The designer gives both the upload and download buttons the VariableName
        /// "ButtonDiscard", so these assignments must come after InitializeComponent to override
        /// it. Cancel's Tag is an empty string rather than null, so clicking it still passes the
        /// handler's null check. It writes an empty choice and closes the dialog.
        /// </summary>
        public ctrlDisplayUpDownload() : base(VAR.DisplayConnectUpDownload.ToString())
        {
            InitializeComponent();
            btCancel.VariableName = VAR.LabelCancel.ToString();
            btCancel.Tag = "";
            btDownload.VariableName = VAR.LabelConnectDownload.ToString();
            btDownload.Tag = "DOWNLOAD";
            btUpload.VariableName = VAR.LabelConnectUpload.ToString();
            btUpload.Tag = "UPLOAD";
            btCancel.Click += new System.EventHandler(this.btOK_Click);
            btDownload.Click += new System.EventHandler(this.btOK_Click);
            btUpload.Click += new System.EventHandler(this.btOK_Click);
            lblComment.VariableName = VAR.LabelConnectUpDownload.ToString();
        }

        /// <summary>
        /// Disposes the component container only when called from Dispose() and only when the
        /// container exists, then always lets the base class release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btUpload = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btCancel = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.lblComment = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.btDownload = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btUpload
            // 
            this.btUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btUpload.Location = new System.Drawing.Point(82, 7);
            this.btUpload.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btUpload.Name = "btUpload";
            this.btUpload.OnlyLabelObserver = true;
            this.btUpload.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btUpload.Size = new System.Drawing.Size(171, 28);
            this.btUpload.TabIndex = 148;
            this.btUpload.Text = "#Read data from device#";
            this.btUpload.UseHandling = false;
            this.btUpload.ValueColor = System.Drawing.SystemColors.Control;
            this.btUpload.VariableName = "ButtonDiscard";
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.Location = new System.Drawing.Point(437, 7);
            this.btCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btCancel.Name = "btCancel";
            this.btCancel.OnlyLabelObserver = true;
            this.btCancel.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btCancel.Size = new System.Drawing.Size(171, 28);
            this.btCancel.TabIndex = 149;
            this.btCancel.Text = "#Cancel#";
            this.btCancel.UseHandling = false;
            this.btCancel.ValueColor = System.Drawing.SystemColors.Control;
            // 
            // lblComment
            // 
            this.lblComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblComment.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComment.Location = new System.Drawing.Point(0, 1);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(611, 51);
            this.lblComment.TabIndex = 150;
            this.lblComment.Text = "#The Dtm parameter are different from the device parameters.#";
            this.lblComment.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblComment.UseMnemonic = false;
            // 
            // btDownload
            // 
            this.btDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btDownload.Location = new System.Drawing.Point(260, 7);
            this.btDownload.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btDownload.Name = "btDownload";
            this.btDownload.OnlyLabelObserver = true;
            this.btDownload.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btDownload.Size = new System.Drawing.Size(171, 28);
            this.btDownload.TabIndex = 151;
            this.btDownload.Text = "#Write data to device#";
            this.btDownload.UseHandling = false;
            this.btDownload.ValueColor = System.Drawing.SystemColors.Control;
            this.btDownload.VariableName = "ButtonDiscard";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btCancel);
            this.panelButtons.Controls.Add(this.btDownload);
            this.panelButtons.Controls.Add(this.btUpload);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 52);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(611, 41);
            this.panelButtons.TabIndex = 152;
            // 
            // ctrlDisplayUpDownload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScroll = true;
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.panelButtons);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlDisplayUpDownload";
            this.Size = new System.Drawing.Size(611, 93);
            this.Controls.SetChildIndex(this.panelButtons, 0);
            this.Controls.SetChildIndex(this.lblComment, 0);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Anything that is not a BaseButton, or a button with no Tag, is ignored and leaves the UI
        /// open. Otherwise the Tag text, "UPLOAD", "DOWNLOAD" or "", is written to the menu
        /// variable first, and only then is the UI closed.
        /// </summary>
        private void btOK_Click(object sender, System.EventArgs e)
        {
            var btn = sender as BaseButton;
            if (btn != null && btn.Tag != null)
            {
                WriteVariable(BaseUI.enumDataset.Offline, DisplayManager.WriteMenuName, VAR.VarConnectUpdownload.ToString(),
                    btn.Tag.ToString());
                DisplayManager.CloseUI();
            }
        }

    }
}
