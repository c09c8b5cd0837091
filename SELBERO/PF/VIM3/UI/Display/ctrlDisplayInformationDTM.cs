using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.VIM3.Dtm;


namespace SELBERO.PF.VIM3.UI.Display
{
	[System.Runtime.InteropServices.ComVisible(false)]

	public class ctrlDisplayInformationDTM : SELBERO.PF.BaseUi.UI.Display.ctrlBaseDisplayControl
	{
		public ctrlDisplayInformationDTM()
			: base(VIM3.Dtm.VAR.DisplayInformationDTM.ToString())
		{
			InitializeComponent();
      
      // Both controls are set to NoWriteMode in the designer, so this binding only displays
      // values.
      ctrlVarDTMVersion.VariableName = VIM3.Dtm.VAR.VarDtmVersion.ToString();
			ctrlVarBuildDate.VariableName = VIM3.Dtm.VAR.VarDtmBuildDate.ToString();

      lblLinkPF.LinkClicked += new LinkLabelLinkClickedEventHandler(lblLinkPF_LinkClicked);
		}

		private void lblLinkPF_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Process.Start hands the label text to the system's default handler. Any failure
				// is swallowed, so a click never throws out of this handler.
				System.Diagnostics.Process.Start(lblLinkPF.Text);
			}
			catch
			{ }	
		}


		#region Windows Form Designer generated code

		private System.ComponentModel.Container components = null;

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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
    {
      this.ctrlVarDTMVersion = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
      this.ctrlVarBuildDate = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
      this.lblLinkPF = new System.Windows.Forms.LinkLabel();
      this.baseLabel1 = new SELBERO.BaseUI.GenericControl.BaseLabel();
      this.SuspendLayout();
      // 
      // ctrlVarDTMVersion
      // 
      this.ctrlVarDTMVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ctrlVarDTMVersion.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ctrlVarDTMVersion.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.ctrlVarDTMVersion.Location = new System.Drawing.Point(4, 6);
      this.ctrlVarDTMVersion.Name = "ctrlVarDTMVersion";
      this.ctrlVarDTMVersion.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.NameOnly;
      this.ctrlVarDTMVersion.ShowToBeWrittenState = false;
      this.ctrlVarDTMVersion.Size = new System.Drawing.Size(382, 26);
      this.ctrlVarDTMVersion.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.No;
      this.ctrlVarDTMVersion.TabIndex = 139;
      this.ctrlVarDTMVersion.Text = "#DTMVersion#";
      this.ctrlVarDTMVersion.UnitsValue = "Units";
      this.ctrlVarDTMVersion.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.Combo;
      this.ctrlVarDTMVersion.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NoWriteMode;
      // 
      // ctrlVarBuildDate
      // 
      this.ctrlVarBuildDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ctrlVarBuildDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ctrlVarBuildDate.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.ctrlVarBuildDate.Location = new System.Drawing.Point(4, 34);
      this.ctrlVarBuildDate.Name = "ctrlVarBuildDate";
      this.ctrlVarBuildDate.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.NameOnly;
      this.ctrlVarBuildDate.ShowToBeWrittenState = false;
      this.ctrlVarBuildDate.Size = new System.Drawing.Size(382, 26);
      this.ctrlVarBuildDate.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.No;
      this.ctrlVarBuildDate.TabIndex = 140;
      this.ctrlVarBuildDate.Text = "#BuildDate#";
      this.ctrlVarBuildDate.UnitsValue = "Units";
      this.ctrlVarBuildDate.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.Combo;
      this.ctrlVarBuildDate.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NoWriteMode;
      // 
      // lblLinkPF
      // 
      this.lblLinkPF.BackColor = System.Drawing.Color.Transparent;
      this.lblLinkPF.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblLinkPF.Location = new System.Drawing.Point(28, 90);
      this.lblLinkPF.Name = "lblLinkPF";
      this.lblLinkPF.Size = new System.Drawing.Size(268, 22);
      this.lblLinkPF.TabIndex = 142;
      this.lblLinkPF.TabStop = true;
      this.lblLinkPF.Text = "http://www.sensor-vendor.example";
      this.lblLinkPF.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // baseLabel1
      // 
      this.baseLabel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.baseLabel1.Location = new System.Drawing.Point(28, 62);
      this.baseLabel1.Name = "baseLabel1";
      this.baseLabel1.Size = new System.Drawing.Size(268, 22);
      this.baseLabel1.TabIndex = 141;
      this.baseLabel1.Text = "© 2023 Sensor Vendor SE";
      this.baseLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.baseLabel1.UseMnemonic = false;
      // 
      // ctrlDisplayInformationDTM
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScroll = true;
      this.Controls.Add(this.lblLinkPF);
      this.Controls.Add(this.baseLabel1);
      this.Controls.Add(this.ctrlVarBuildDate);
      this.Controls.Add(this.ctrlVarDTMVersion);
      this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.Name = "ctrlDisplayInformationDTM";
      this.Size = new System.Drawing.Size(392, 121);
      this.Controls.SetChildIndex(this.ctrlVarDTMVersion, 0);
      this.Controls.SetChildIndex(this.ctrlVarBuildDate, 0);
      this.Controls.SetChildIndex(this.baseLabel1, 0);
      this.Controls.SetChildIndex(this.lblLinkPF, 0);
      this.ResumeLayout(false);

		}

		#endregion

    private System.Windows.Forms.LinkLabel lblLinkPF;
    private BaseLabel baseLabel1;
		private SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl ctrlVarDTMVersion;
		private SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl ctrlVarBuildDate;
	}
}
