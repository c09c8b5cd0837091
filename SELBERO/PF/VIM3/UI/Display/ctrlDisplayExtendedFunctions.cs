/*
 * Shows a panel with four buttons (save, load, print and help), stacked 40 pixels apart inside the
 * base class's panelData. The constructor builds the layout first and then binds each button to a
 * VAR entry by name string. This class attaches no click handlers, so the buttons are identified
 * only through those variable names.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;

using SELBERO.BaseUI;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.VIM3.Dtm;


namespace SELBERO.PF.VIM3.UI.Display
{
	/// <summary>
	/// Presents the extended-functions menu as a bordered panel that closes on leave, registered
	/// with the base display under the MenuExtendedFunctions name and an empty second string. All
	/// layout and binding happen once, in the constructor. Disposal releases the designer container
	/// before passing the call to the base class.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]

	public class ctrlDisplayExtendedFunctions : SELBERO.PF.BaseUi.UI.Display.ctrlBaseDisplayExtendedFunctions
	{
		#region private variables
		/// <summary>
		/// Stays null here because InitializeComponent never assigns it; Dispose checks for that.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private BaseButton btPrint;
		private BaseButton btSaveData;
		private BaseButton btHelp;
		private BaseButton btLoadData;
		#endregion

		#region constructor & destructor
		public ctrlDisplayExtendedFunctions()
			: base(VIM3.Dtm.VAR.MenuExtendedFunctions.ToString(), "")
		{

			// InitializeComponent must run before the VariableName assignments, because it creates
			// the button instances that those lines set.
			InitializeComponent();

			CloseOnLeave = true;
			this.BorderColor = Color.FromArgb(100, 120, 137);
			
			// Each name is the VAR enum member's ToString, so renaming an enum member changes the
			// string the button is bound to.
			btLoadData.VariableName = SELBERO.PF.VIM3.Dtm.VAR.ButtonLoadData.ToString();
			btSaveData.VariableName = SELBERO.PF.VIM3.Dtm.VAR.ButtonSaveData.ToString();
			btPrint.VariableName = SELBERO.PF.VIM3.Dtm.VAR.ButtonPrint.ToString();
			btHelp.VariableName = SELBERO.PF.VIM3.Dtm.VAR.ButtonHelp.ToString();
		}

		/// <summary>
		/// Disposes the container only when disposing is true, then always passes the call to the
		/// base class.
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
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SELBERO.PF.VIM3.UI.Display.ctrlDisplayExtendedFunctions));
			this.btPrint = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.btSaveData = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.btLoadData = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.btHelp = new SELBERO.BaseUI.GenericControl.BaseButton();
			this.panelData.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelData
			// 
			this.panelData.Controls.Add(this.btHelp);
			this.panelData.Controls.Add(this.btPrint);
			this.panelData.Controls.Add(this.btSaveData);
			this.panelData.Controls.Add(this.btLoadData);
			this.panelData.Size = new System.Drawing.Size(107, 159);
			// 
			// btPrint
			// 
			this.btPrint.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btPrint.HelpContextId = null;
			this.btPrint.Image = ((System.Drawing.Image)(resources.GetObject("btPrint.Image")));
			this.btPrint.LabelUsage = SELBERO.BaseUI.enumLabelUsage.Text;
			this.btPrint.Location = new System.Drawing.Point(19, 81);
			this.btPrint.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btPrint.Name = "btPrint";
			this.btPrint.ReadOnlyColor = System.Drawing.Color.Empty;
			this.btPrint.Size = new System.Drawing.Size(71, 34);
			this.btPrint.TabIndex = 54;
			this.btPrint.TabStop = false;
			this.btPrint.ValueColor = System.Drawing.SystemColors.Control;
			// 
			// btSaveData
			// 
			this.btSaveData.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btSaveData.HelpContextId = null;
			this.btSaveData.Image = ((System.Drawing.Image)(resources.GetObject("btSaveData.Image")));
			this.btSaveData.LabelUsage = SELBERO.BaseUI.enumLabelUsage.Text;
			this.btSaveData.Location = new System.Drawing.Point(19, 1);
			this.btSaveData.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btSaveData.Name = "btSaveData";
			this.btSaveData.ReadOnlyColor = System.Drawing.Color.Empty;
			this.btSaveData.Size = new System.Drawing.Size(71, 34);
			this.btSaveData.TabIndex = 53;
			this.btSaveData.TabStop = false;
			this.btSaveData.ValueColor = System.Drawing.SystemColors.Control;
			// 
			// btLoadData
			// 
			this.btLoadData.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btLoadData.HelpContextId = null;
			this.btLoadData.Image = ((System.Drawing.Image)(resources.GetObject("btLoadData.Image")));
			this.btLoadData.LabelUsage = SELBERO.BaseUI.enumLabelUsage.Text;
			this.btLoadData.Location = new System.Drawing.Point(19, 41);
			this.btLoadData.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btLoadData.Name = "btLoadData";
			this.btLoadData.ReadOnlyColor = System.Drawing.Color.Empty;
			this.btLoadData.Size = new System.Drawing.Size(71, 34);
			this.btLoadData.TabIndex = 52;
			this.btLoadData.TabStop = false;
			this.btLoadData.ValueColor = System.Drawing.SystemColors.Control;
			// 
			// btHelp
			// 
			this.btHelp.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btHelp.HelpContextId = null;
			this.btHelp.Image = ((System.Drawing.Image)(resources.GetObject("btHelp.Image")));
			this.btHelp.LabelUsage = SELBERO.BaseUI.enumLabelUsage.Text;
			this.btHelp.Location = new System.Drawing.Point(19, 121);
			this.btHelp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btHelp.Name = "btHelp";
			this.btHelp.ReadOnlyColor = System.Drawing.Color.Empty;
			this.btHelp.Size = new System.Drawing.Size(71, 34);
			this.btHelp.TabIndex = 55;
			this.btHelp.TabStop = false;
			this.btHelp.ValueColor = System.Drawing.SystemColors.Control;
			// 
			// ctrlDisplayExtendedFunctions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoSize = true;
			this.Name = "ctrlDisplayExtendedFunctions";
			this.Size = new System.Drawing.Size(111, 199);
			this.panelData.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
