/*
 * Shows three read-only values (device info, version and build date), each in a bordered label
 * under a bold caption, plus a fixed notice line and a link label. The public properties keep no
 * state of their own. They read and write the VariableName of those labels. Version and build date
 * set caption and value together, while device info uses one property per label. Clicking the link
 * passes the link text to the operating system to open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.General;

namespace SELBERO.PF.BaseUi.UI.Display
{
   [System.Runtime.InteropServices.ComVisible(false)]
   public class ctrlDisplayAbout : ctrlBaseDisplayControl
   {
      BaseLabel            baseLabel1;
      private LinkLabel lblLinkPF;
      private BaseLabel lblDeviceInfo;
      private BaseLabel lblCDeviceInfo;
      private BaseLabel lblDTMVersion;
      private BaseLabel lblCDTMVersion;
      private BaseLabel lblBuildDate;
      private BaseLabel lblCBuildDate;
      private System.ComponentModel.Container components = null;

      /// <summary>
      /// The parameterless constructor passes an empty display name, so code without a name still
      /// runs the full setup.
      /// </summary>
      public ctrlDisplayAbout():this(string.Empty)
      {
      }
      public ctrlDisplayAbout(String displayname)
         : base(displayname)
      {
         InitializeComponent();

         // This runs after InitializeComponent because the labels are created there. Only the
         // three bordered value labels get the read-only background; the bold captions keep
         // theirs.
         lblDeviceInfo.BackColor      = UiConsts.CCOLOR_READONLY;
         lblDTMVersion.BackColor      = UiConsts.CCOLOR_READONLY;
         lblBuildDate.BackColor       = UiConsts.CCOLOR_READONLY;
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
      #region Code erzeugt vom Komponenten-Designer

      /// <summary>
      /// Each caption sits 29 pixels above its value label (Y 39 and 68, 97 and 126, 155 and 184).
      /// Each SetChildIndex call moves that label to index 0 in turn, so the build date label ends
      /// up frontmost.
      /// </summary>
      private void InitializeComponent()
      {
          this.baseLabel1 = new SELBERO.BaseUI.GenericControl.BaseLabel();
          this.lblLinkPF = new System.Windows.Forms.LinkLabel();
          this.lblDeviceInfo = new SELBERO.BaseUI.GenericControl.BaseLabel();
          this.lblCDeviceInfo = new SELBERO.BaseUI.GenericControl.BaseLabel();
          this.lblDTMVersion = new SELBERO.BaseUI.GenericControl.BaseLabel();
          this.lblCDTMVersion = new SELBERO.BaseUI.GenericControl.BaseLabel();
          this.lblBuildDate = new SELBERO.BaseUI.GenericControl.BaseLabel();
          this.lblCBuildDate = new SELBERO.BaseUI.GenericControl.BaseLabel();
          this.SuspendLayout();
          // 
          // baseLabel1
          // 
          this.baseLabel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.baseLabel1.Location = new System.Drawing.Point(36, 242);
          this.baseLabel1.Name = "baseLabel1";
          this.baseLabel1.Size = new System.Drawing.Size(268, 22);
          this.baseLabel1.TabIndex = 12;
          this.baseLabel1.Text = "© Example Devices Corp";
          this.baseLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          this.baseLabel1.UseMnemonic = false;
          this.baseLabel1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.WriteSingle;
          // 
          // lblLinkPF
          // 
          this.lblLinkPF.BackColor = System.Drawing.Color.Transparent;
          this.lblLinkPF.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.lblLinkPF.Location = new System.Drawing.Point(36, 271);
          this.lblLinkPF.Name = "lblLinkPF";
          this.lblLinkPF.Size = new System.Drawing.Size(268, 22);
          this.lblLinkPF.TabIndex = 90;
          this.lblLinkPF.TabStop = true;
          this.lblLinkPF.Text = "http://www.devices.example";
          this.lblLinkPF.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          this.lblLinkPF.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLinkPF_LinkClicked);
          // 
          // lblDeviceInfo
          // 
          this.lblDeviceInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
          this.lblDeviceInfo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.lblDeviceInfo.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.lblRead;
          this.lblDeviceInfo.Location = new System.Drawing.Point(36, 68);
          this.lblDeviceInfo.Name = "lblDeviceInfo";
          this.lblDeviceInfo.Size = new System.Drawing.Size(201, 22);
          this.lblDeviceInfo.TabIndex = 98;
          this.lblDeviceInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
          this.lblDeviceInfo.UseMnemonic = false;
          this.lblDeviceInfo.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.WriteSingle;
          // 
          // lblCDeviceInfo
          // 
          this.lblCDeviceInfo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.lblCDeviceInfo.Location = new System.Drawing.Point(36, 39);
          this.lblCDeviceInfo.Name = "lblCDeviceInfo";
          this.lblCDeviceInfo.Size = new System.Drawing.Size(195, 22);
          this.lblCDeviceInfo.TabIndex = 99;
          this.lblCDeviceInfo.Text = "#DeviceInfo#";
          this.lblCDeviceInfo.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
          this.lblCDeviceInfo.UseMnemonic = false;
          this.lblCDeviceInfo.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.WriteSingle;
          // 
          // lblDTMVersion
          // 
          this.lblDTMVersion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
          this.lblDTMVersion.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.lblDTMVersion.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.lblRead;
          this.lblDTMVersion.Location = new System.Drawing.Point(36, 126);
          this.lblDTMVersion.Name = "lblDTMVersion";
          this.lblDTMVersion.Size = new System.Drawing.Size(201, 22);
          this.lblDTMVersion.TabIndex = 100;
          this.lblDTMVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
          this.lblDTMVersion.UseMnemonic = false;
          this.lblDTMVersion.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.WriteSingle;
          // 
          // lblCDTMVersion
          // 
          this.lblCDTMVersion.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.lblCDTMVersion.Location = new System.Drawing.Point(36, 97);
          this.lblCDTMVersion.Name = "lblCDTMVersion";
          this.lblCDTMVersion.Size = new System.Drawing.Size(195, 22);
          this.lblCDTMVersion.TabIndex = 101;
          this.lblCDTMVersion.Text = "#DTMVersion#";
          this.lblCDTMVersion.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
          this.lblCDTMVersion.UseMnemonic = false;
          this.lblCDTMVersion.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.WriteSingle;
          // 
          // lblBuildDate
          // 
          this.lblBuildDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
          this.lblBuildDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.lblBuildDate.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.lblRead;
          this.lblBuildDate.Location = new System.Drawing.Point(36, 184);
          this.lblBuildDate.Name = "lblBuildDate";
          this.lblBuildDate.Size = new System.Drawing.Size(201, 22);
          this.lblBuildDate.TabIndex = 102;
          this.lblBuildDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
          this.lblBuildDate.UseMnemonic = false;
          this.lblBuildDate.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.WriteSingle;
          // 
          // lblCBuildDate
          // 
          this.lblCBuildDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.lblCBuildDate.Location = new System.Drawing.Point(36, 155);
          this.lblCBuildDate.Name = "lblCBuildDate";
          this.lblCBuildDate.Size = new System.Drawing.Size(195, 22);
          this.lblCBuildDate.TabIndex = 103;
          this.lblCBuildDate.Text = "#BuildDate#";
          this.lblCBuildDate.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
          this.lblCBuildDate.UseMnemonic = false;
          this.lblCBuildDate.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.WriteSingle;
          // 
          // ctrlDisplayAbout
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
          this.Controls.Add(this.lblBuildDate);
          this.Controls.Add(this.lblCBuildDate);
          this.Controls.Add(this.lblDTMVersion);
          this.Controls.Add(this.lblCDTMVersion);
          this.Controls.Add(this.lblDeviceInfo);
          this.Controls.Add(this.lblCDeviceInfo);
          this.Controls.Add(this.lblLinkPF);
          this.Controls.Add(this.baseLabel1);
          this.Name = "ctrlDisplayAbout";
          this.Size = new System.Drawing.Size(265, 307);
          this.Controls.SetChildIndex(this.baseLabel1, 0);
          this.Controls.SetChildIndex(this.lblLinkPF, 0);
          this.Controls.SetChildIndex(this.lblCDeviceInfo, 0);
          this.Controls.SetChildIndex(this.lblDeviceInfo, 0);
          this.Controls.SetChildIndex(this.lblCDTMVersion, 0);
          this.Controls.SetChildIndex(this.lblDTMVersion, 0);
          this.Controls.SetChildIndex(this.lblCBuildDate, 0);
          this.Controls.SetChildIndex(this.lblBuildDate, 0);
          this.ResumeLayout(false);

      }


      #endregion
      private void lblLinkPF_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         // Navigate to a URL.
         try
         {
            // The link label's current text is launched as-is. Any exception, such as nothing
            // being able to open it, is swallowed, so a failed click shows no message.
            System.Diagnostics.Process.Start(lblLinkPF.Text);
         }
         catch { }
      }

      #region ------------------------------------------------------- public Properties ------------------------------------------------------
      [System.ComponentModel.DefaultValue("")]
      public string VariableDevice
      {
         get
         {
            // Unlike version and build date, the device value and its caption are bound through
            // two separate properties.
            return lblDeviceInfo.VariableName;
         }
         set
         {
            lblDeviceInfo.VariableName = value;
         }
      }

      /// <summary>
      /// This names only the caption label above the device value. The value label itself is set
      /// through VariableDevice.
      /// </summary>
      [System.ComponentModel.DefaultValue("")]
      public string VariableLabelDevice
      {
         get
         {
            return lblCDeviceInfo.VariableName;
         }
         set
         {
            lblCDeviceInfo.VariableName = value;
         }
      }

      [System.ComponentModel.DefaultValue("")]
      public string VariableVersion
      {
         get
         {
            // The getter reads only the caption label. The setter writes the same name to both
            // caption and value label, so they share one variable name when set here.
            return lblCDTMVersion.VariableName;
         }
         set
         {
            lblCDTMVersion.VariableName = value;
            lblDTMVersion.VariableName = value;
         }
      }

      [System.ComponentModel.DefaultValue("")]
      public string VariableBuildDate
      {
         get
         {
            return lblCBuildDate.VariableName;
         }
         set
         {
            // This pairs the labels the same way as VariableVersion, and the getter likewise
            // returns the caption label's name.
            lblCBuildDate.VariableName = value;
            lblBuildDate.VariableName = value;
         }
      }

      #endregion


   }
}
