/*
 * A WinForms panel showing a device's IO-Link identification and communication parameters as
 * twelve stacked DTM variable controls. The base constructor receives this display's own VAR name.
 * InitializeComponent then creates and places the children, and the constructor binds each child
 * to its VAR entry. Every value control starts hidden and shows the ToBeWritten dataset as a
 * read-only label. The two headings stay visible.
 */
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.VIM3.Dtm;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace SELBERO.PF.VIM3.UI.Display
{
  /// <summary>
  ///  Display-Control for IO-Link Identification and Communication Parameters of Device
  /// </summary>
  [ComVisible(false)]
  public class ctrlDisplayInformationIOLink : ctrlBaseDisplayControl
  {
    #region Constructor/Destructor

    /// <summary>
    ///  Constructor for Display-Control for IO-Link Identification and Communication Parameters of Device
    /// </summary>
    public ctrlDisplayInformationIOLink()
      : base(VAR.DisplayInformationIoLink.ToString())
    {
      // This call is required by the Windows Form Designer.
      InitializeComponent();

      // Add any initialization after the InitializeComponent() call
      // Set the variable names of all controls
      ctrlLabelIoLinkIdentification.VariableName = VAR.LabelIOLinkIdentification.ToString();
      // These assignments must follow InitializeComponent, because the fields are null until it
      // runs. Each Hex control has its own VAR entry and sits at x=340, on the same row as its
      // decimal partner (y=32 for the vendor, y=60 for the device).
      ctrlVarVendorID.VariableName = VAR.VarIOLinkVendorId.ToString();
      ctrlVarVendorIDHex.VariableName = VAR.VarIOLinkVendorIdHex.ToString();
      ctrlVarDeviceID.VariableName = VAR.VarIOLinkDeviceId.ToString();
      ctrlVarDeviceIDHex.VariableName = VAR.VarIOLinkDeviceIdHex.ToString();
      // Although it is named like a value control, this child is a second heading and takes a
      // Label entry, like the first one.
      ctrlVarIOLinkCommunicationParameter.VariableName = VAR.LabelIOLinkCommunicationParameter.ToString();
      ctrlVarIOLinkVersion.VariableName = VAR.VarIOLinkProtocolVersion.ToString();
      ctrlVarMinCycleTime.VariableName = VAR.VarIOLinkMinCylceTime.ToString();
      ctrlVarMasterCycleTime.VariableName = VAR.VarIOLinkMasterCylceTime.ToString();
      // Unlike its siblings, this child uses the LabelBitArray label type.
      ctrlVarSIOSupport.VariableName = VAR.VarIOLinkSIOSupport.ToString();
      ctrlVarProcessDataInput.VariableName = VAR.VarIOLinkDataInput.ToString();
      ctrlVarProcessDataOutput.VariableName = VAR.VarIOLinkDataOutput.ToString();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The children live in Controls, so base.Dispose releases them together with this control.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      // The base cleanup runs last, after the local container has been released.
      base.Dispose(disposing);
    }

    #endregion // Constructor/Destructor

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      ctrlLabelIoLinkIdentification = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
      ctrlVarVendorID = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
      ctrlVarVendorIDHex = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
      ctrlVarDeviceID = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
      ctrlVarDeviceIDHex = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
      ctrlVarIOLinkCommunicationParameter = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
      ctrlVarIOLinkVersion = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
      ctrlVarMinCycleTime = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
      ctrlVarMasterCycleTime = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
      ctrlVarSIOSupport = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
      ctrlVarProcessDataInput = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
      ctrlVarProcessDataOutput = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
      SuspendLayout();
      // 
      // ctrlLabelIoLinkIdentification
      // 
      ctrlLabelIoLinkIdentification.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      ctrlLabelIoLinkIdentification.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      ctrlLabelIoLinkIdentification.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      ctrlLabelIoLinkIdentification.LabelUnderline = true;
      ctrlLabelIoLinkIdentification.Location = new System.Drawing.Point(0, 4);
      ctrlLabelIoLinkIdentification.Name = "ctrlLabelIoLinkIdentification";
      ctrlLabelIoLinkIdentification.ShowEnumItems = BaseUI.GenericControl.enumSDKShowEnumItems.EnumValueOnly;
      ctrlLabelIoLinkIdentification.ShowToBeWrittenState = false;
      ctrlLabelIoLinkIdentification.Size = new System.Drawing.Size(396, 26);
      ctrlLabelIoLinkIdentification.StatusVisible = BaseUI.GenericControl.enumStatusVisibilty.OnlyIfAppropriate;
      ctrlLabelIoLinkIdentification.TabIndex = 138;
      ctrlLabelIoLinkIdentification.Text = "#IOLinkIdentification#";
      ctrlLabelIoLinkIdentification.UseValidity = false;
      ctrlLabelIoLinkIdentification.WriteValueMode = BaseUI.enumWriteValueMode.Secure;
      // 
      // ctrlVarVendorID
      // 
      ctrlVarVendorID.Dataset = BaseUI.enumDataset.ToBeWritten;
      ctrlVarVendorID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      ctrlVarVendorID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      ctrlVarVendorID.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      ctrlVarVendorID.Location = new System.Drawing.Point(0, 32);
      ctrlVarVendorID.Name = "ctrlVarVendorID";
      ctrlVarVendorID.ShowEnumItems = BaseUI.GenericControl.enumSDKShowEnumItems.EnumValueOnly;
      ctrlVarVendorID.ShowToBeWrittenState = false;
      ctrlVarVendorID.Size = new System.Drawing.Size(334, 26);
      ctrlVarVendorID.StatusVisible = BaseUI.GenericControl.enumStatusVisibilty.OnlyIfAppropriate;
      ctrlVarVendorID.TabIndex = 139;
      ctrlVarVendorID.TabStop = false;
      ctrlVarVendorID.Text = "#VendorId#";
      ctrlVarVendorID.UnitsVisible = true;
      ctrlVarVendorID.VariableControlType = BaseUI.GenericControl.enumVariableControlType.Label;
      ctrlVarVendorID.Visible = false;
      ctrlVarVendorID.WriteValueMode = BaseUI.enumWriteValueMode.Secure;
      // 
      // ctrlVarVendorIDHex
      // 
      ctrlVarVendorIDHex.Dataset = BaseUI.enumDataset.ToBeWritten;
      ctrlVarVendorIDHex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      ctrlVarVendorIDHex.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      ctrlVarVendorIDHex.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      ctrlVarVendorIDHex.LabelVisible = false;
      ctrlVarVendorIDHex.Location = new System.Drawing.Point(340, 32);
      ctrlVarVendorIDHex.Name = "ctrlVarVendorIDHex";
      ctrlVarVendorIDHex.ShowEnumItems = BaseUI.GenericControl.enumSDKShowEnumItems.EnumValueOnly;
      ctrlVarVendorIDHex.ShowToBeWrittenState = false;
      ctrlVarVendorIDHex.Size = new System.Drawing.Size(147, 26);
      ctrlVarVendorIDHex.StatusVisible = BaseUI.GenericControl.enumStatusVisibilty.OnlyIfAppropriate;
      ctrlVarVendorIDHex.TabIndex = 140;
      ctrlVarVendorIDHex.TabStop = false;
      ctrlVarVendorIDHex.UnitsVisible = true;
      ctrlVarVendorIDHex.VariableControlType = BaseUI.GenericControl.enumVariableControlType.Label;
      ctrlVarVendorIDHex.Visible = false;
      ctrlVarVendorIDHex.WriteValueMode = BaseUI.enumWriteValueMode.Secure;
      // 
      // ctrlVarDeviceID
      // 
      ctrlVarDeviceID.Dataset = BaseUI.enumDataset.ToBeWritten;
      ctrlVarDeviceID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      ctrlVarDeviceID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      ctrlVarDeviceID.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      ctrlVarDeviceID.Location = new System.Drawing.Point(0, 60);
      ctrlVarDeviceID.Name = "ctrlVarDeviceID";
      ctrlVarDeviceID.ShowEnumItems = BaseUI.GenericControl.enumSDKShowEnumItems.EnumValueOnly;
      ctrlVarDeviceID.ShowToBeWrittenState = false;
      ctrlVarDeviceID.Size = new System.Drawing.Size(334, 26);
      ctrlVarDeviceID.StatusVisible = BaseUI.GenericControl.enumStatusVisibilty.OnlyIfAppropriate;
      ctrlVarDeviceID.TabIndex = 141;
      ctrlVarDeviceID.TabStop = false;
      ctrlVarDeviceID.Text = "#DeviceId#";
      ctrlVarDeviceID.UnitsVisible = true;
      ctrlVarDeviceID.VariableControlType = BaseUI.GenericControl.enumVariableControlType.Label;
      ctrlVarDeviceID.Visible = false;
      ctrlVarDeviceID.WriteValueMode = BaseUI.enumWriteValueMode.Secure;
      // 
      // ctrlVarDeviceIDHex
      // 
      ctrlVarDeviceIDHex.Dataset = BaseUI.enumDataset.ToBeWritten;
      ctrlVarDeviceIDHex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      ctrlVarDeviceIDHex.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      ctrlVarDeviceIDHex.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      ctrlVarDeviceIDHex.LabelVisible = false;
      ctrlVarDeviceIDHex.Location = new System.Drawing.Point(340, 60);
      ctrlVarDeviceIDHex.Name = "ctrlVarDeviceIDHex";
      ctrlVarDeviceIDHex.ShowEnumItems = BaseUI.GenericControl.enumSDKShowEnumItems.EnumValueOnly;
      ctrlVarDeviceIDHex.ShowToBeWrittenState = false;
      ctrlVarDeviceIDHex.Size = new System.Drawing.Size(147, 26);
      ctrlVarDeviceIDHex.StatusVisible = BaseUI.GenericControl.enumStatusVisibilty.OnlyIfAppropriate;
      ctrlVarDeviceIDHex.TabIndex = 142;
      ctrlVarDeviceIDHex.TabStop = false;
      ctrlVarDeviceIDHex.UnitsVisible = true;
      ctrlVarDeviceIDHex.VariableControlType = BaseUI.GenericControl.enumVariableControlType.Label;
      ctrlVarDeviceIDHex.Visible = false;
      ctrlVarDeviceIDHex.WriteValueMode = BaseUI.enumWriteValueMode.Secure;
      // 
      // ctrlVarIOLinkCommunicationParameter
      // 
      ctrlVarIOLinkCommunicationParameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      ctrlVarIOLinkCommunicationParameter.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      ctrlVarIOLinkCommunicationParameter.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      ctrlVarIOLinkCommunicationParameter.LabelUnderline = true;
      ctrlVarIOLinkCommunicationParameter.Location = new System.Drawing.Point(0, 116);
      ctrlVarIOLinkCommunicationParameter.Name = "ctrlVarIOLinkCommunicationParameter";
      ctrlVarIOLinkCommunicationParameter.ShowEnumItems = BaseUI.GenericControl.enumSDKShowEnumItems.EnumValueOnly;
      ctrlVarIOLinkCommunicationParameter.ShowToBeWrittenState = false;
      ctrlVarIOLinkCommunicationParameter.Size = new System.Drawing.Size(367, 26);
      ctrlVarIOLinkCommunicationParameter.StatusVisible = BaseUI.GenericControl.enumStatusVisibilty.OnlyIfAppropriate;
      ctrlVarIOLinkCommunicationParameter.TabIndex = 143;
      ctrlVarIOLinkCommunicationParameter.Text = "#IOLinkCommunicationParameter#";
      ctrlVarIOLinkCommunicationParameter.UseValidity = false;
      ctrlVarIOLinkCommunicationParameter.WriteValueMode = BaseUI.enumWriteValueMode.Secure;
      // 
      // ctrlVarIOLinkVersion
      // 
      ctrlVarIOLinkVersion.Dataset = BaseUI.enumDataset.ToBeWritten;
      ctrlVarIOLinkVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      ctrlVarIOLinkVersion.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      ctrlVarIOLinkVersion.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      ctrlVarIOLinkVersion.Location = new System.Drawing.Point(0, 142);
      ctrlVarIOLinkVersion.Name = "ctrlVarIOLinkVersion";
      ctrlVarIOLinkVersion.ShowEnumItems = BaseUI.GenericControl.enumSDKShowEnumItems.EnumValueOnly;
      ctrlVarIOLinkVersion.ShowToBeWrittenState = false;
      ctrlVarIOLinkVersion.Size = new System.Drawing.Size(334, 26);
      ctrlVarIOLinkVersion.StatusVisible = BaseUI.GenericControl.enumStatusVisibilty.OnlyIfAppropriate;
      ctrlVarIOLinkVersion.TabIndex = 144;
      ctrlVarIOLinkVersion.TabStop = false;
      ctrlVarIOLinkVersion.Text = "#IO-LinkVersion#";
      ctrlVarIOLinkVersion.UnitsVisible = true;
      ctrlVarIOLinkVersion.VariableControlType = BaseUI.GenericControl.enumVariableControlType.Label;
      ctrlVarIOLinkVersion.Visible = false;
      ctrlVarIOLinkVersion.WriteValueMode = BaseUI.enumWriteValueMode.Secure;
      // 
      // ctrlVarMinCycleTime
      // 
      ctrlVarMinCycleTime.Dataset = BaseUI.enumDataset.ToBeWritten;
      ctrlVarMinCycleTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      ctrlVarMinCycleTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      ctrlVarMinCycleTime.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      ctrlVarMinCycleTime.Location = new System.Drawing.Point(0, 170);
      ctrlVarMinCycleTime.Name = "ctrlVarMinCycleTime";
      ctrlVarMinCycleTime.ShowEnumItems = BaseUI.GenericControl.enumSDKShowEnumItems.EnumValueOnly;
      ctrlVarMinCycleTime.ShowToBeWrittenState = false;
      ctrlVarMinCycleTime.Size = new System.Drawing.Size(334, 26);
      ctrlVarMinCycleTime.StatusVisible = BaseUI.GenericControl.enumStatusVisibilty.OnlyIfAppropriate;
      ctrlVarMinCycleTime.TabIndex = 145;
      ctrlVarMinCycleTime.TabStop = false;
      ctrlVarMinCycleTime.Text = "#MinimalCycleTime#";
      ctrlVarMinCycleTime.UnitsVisible = true;
      ctrlVarMinCycleTime.VariableControlType = BaseUI.GenericControl.enumVariableControlType.Label;
      ctrlVarMinCycleTime.Visible = false;
      ctrlVarMinCycleTime.WriteValueMode = BaseUI.enumWriteValueMode.Secure;
      // 
      // ctrlVarMasterCycleTime
      // 
      ctrlVarMasterCycleTime.Dataset = BaseUI.enumDataset.ToBeWritten;
      ctrlVarMasterCycleTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      ctrlVarMasterCycleTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      ctrlVarMasterCycleTime.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      ctrlVarMasterCycleTime.Location = new System.Drawing.Point(0, 198);
      ctrlVarMasterCycleTime.Name = "ctrlVarMasterCycleTime";
      ctrlVarMasterCycleTime.ShowEnumItems = BaseUI.GenericControl.enumSDKShowEnumItems.EnumValueOnly;
      ctrlVarMasterCycleTime.ShowToBeWrittenState = false;
      ctrlVarMasterCycleTime.Size = new System.Drawing.Size(334, 26);
      ctrlVarMasterCycleTime.StatusVisible = BaseUI.GenericControl.enumStatusVisibilty.OnlyIfAppropriate;
      ctrlVarMasterCycleTime.TabIndex = 146;
      ctrlVarMasterCycleTime.TabStop = false;
      ctrlVarMasterCycleTime.Text = "#MasterCycleTime#";
      ctrlVarMasterCycleTime.UnitsVisible = true;
      ctrlVarMasterCycleTime.VariableControlType = BaseUI.GenericControl.enumVariableControlType.Label;
      ctrlVarMasterCycleTime.Visible = false;
      ctrlVarMasterCycleTime.WriteValueMode = BaseUI.enumWriteValueMode.Secure;
      // 
      // ctrlVarSIOSupport
      // 
      ctrlVarSIOSupport.Dataset = BaseUI.enumDataset.ToBeWritten;
      ctrlVarSIOSupport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      ctrlVarSIOSupport.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      ctrlVarSIOSupport.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      ctrlVarSIOSupport.LabelType = BaseUI.GenericControl.EnumBaseLabelType.LabelBitArray;
      ctrlVarSIOSupport.Location = new System.Drawing.Point(0, 226);
      ctrlVarSIOSupport.Name = "ctrlVarSIOSupport";
      ctrlVarSIOSupport.ShowEnumItems = BaseUI.GenericControl.enumSDKShowEnumItems.EnumValueOnly;
      ctrlVarSIOSupport.ShowToBeWrittenState = false;
      ctrlVarSIOSupport.Size = new System.Drawing.Size(334, 26);
      ctrlVarSIOSupport.StatusVisible = BaseUI.GenericControl.enumStatusVisibilty.OnlyIfAppropriate;
      ctrlVarSIOSupport.TabIndex = 147;
      ctrlVarSIOSupport.TabStop = false;
      ctrlVarSIOSupport.Text = "#SIOSupport#";
      ctrlVarSIOSupport.UnitsVisible = true;
      ctrlVarSIOSupport.VariableControlType = BaseUI.GenericControl.enumVariableControlType.Label;
      ctrlVarSIOSupport.Visible = false;
      ctrlVarSIOSupport.WriteValueMode = BaseUI.enumWriteValueMode.Secure;
      // 
      // ctrlVarProcessDataInput
      // 
      ctrlVarProcessDataInput.Dataset = BaseUI.enumDataset.ToBeWritten;
      ctrlVarProcessDataInput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      ctrlVarProcessDataInput.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      ctrlVarProcessDataInput.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      ctrlVarProcessDataInput.Location = new System.Drawing.Point(0, 254);
      ctrlVarProcessDataInput.Name = "ctrlVarProcessDataInput";
      ctrlVarProcessDataInput.ShowEnumItems = BaseUI.GenericControl.enumSDKShowEnumItems.EnumValueOnly;
      ctrlVarProcessDataInput.ShowToBeWrittenState = false;
      ctrlVarProcessDataInput.Size = new System.Drawing.Size(334, 26);
      ctrlVarProcessDataInput.StatusVisible = BaseUI.GenericControl.enumStatusVisibilty.OnlyIfAppropriate;
      ctrlVarProcessDataInput.TabIndex = 148;
      ctrlVarProcessDataInput.TabStop = false;
      ctrlVarProcessDataInput.Text = "#ProcessDataInput#";
      ctrlVarProcessDataInput.UnitsVisible = true;
      ctrlVarProcessDataInput.VariableControlType = BaseUI.GenericControl.enumVariableControlType.Label;
      ctrlVarProcessDataInput.Visible = false;
      ctrlVarProcessDataInput.WriteValueMode = BaseUI.enumWriteValueMode.Secure;
      // 
      // ctrlVarProcessDataOutput
      // 
      ctrlVarProcessDataOutput.Dataset = BaseUI.enumDataset.ToBeWritten;
      ctrlVarProcessDataOutput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      ctrlVarProcessDataOutput.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      ctrlVarProcessDataOutput.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      ctrlVarProcessDataOutput.Location = new System.Drawing.Point(0, 282);
      ctrlVarProcessDataOutput.Name = "ctrlVarProcessDataOutput";
      ctrlVarProcessDataOutput.ShowEnumItems = BaseUI.GenericControl.enumSDKShowEnumItems.EnumValueOnly;
      ctrlVarProcessDataOutput.ShowToBeWrittenState = false;
      ctrlVarProcessDataOutput.Size = new System.Drawing.Size(334, 26);
      ctrlVarProcessDataOutput.StatusVisible = BaseUI.GenericControl.enumStatusVisibilty.OnlyIfAppropriate;
      ctrlVarProcessDataOutput.TabIndex = 149;
      ctrlVarProcessDataOutput.TabStop = false;
      ctrlVarProcessDataOutput.Text = "#ProcessDataOutput#";
      ctrlVarProcessDataOutput.UnitsVisible = true;
      ctrlVarProcessDataOutput.VariableControlType = BaseUI.GenericControl.enumVariableControlType.Label;
      ctrlVarProcessDataOutput.Visible = false;
      ctrlVarProcessDataOutput.WriteValueMode = BaseUI.enumWriteValueMode.Secure;
      // 
      // ctrlDisplayInformationIOLink
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      AutoScroll = true;
      Controls.Add(ctrlVarProcessDataOutput);
      Controls.Add(ctrlVarProcessDataInput);
      Controls.Add(ctrlVarSIOSupport);
      Controls.Add(ctrlVarMasterCycleTime);
      Controls.Add(ctrlVarMinCycleTime);
      Controls.Add(ctrlVarIOLinkVersion);
      Controls.Add(ctrlVarIOLinkCommunicationParameter);
      Controls.Add(ctrlVarDeviceIDHex);
      Controls.Add(ctrlVarDeviceID);
      Controls.Add(ctrlVarVendorIDHex);
      Controls.Add(ctrlVarVendorID);
      Controls.Add(ctrlLabelIoLinkIdentification);
      Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      Name = "ctrlDisplayInformationIOLink";
      Size = new System.Drawing.Size(492, 313);
      Controls.SetChildIndex(ctrlLabelIoLinkIdentification, 0);
      Controls.SetChildIndex(ctrlVarVendorID, 0);
      Controls.SetChildIndex(ctrlVarVendorIDHex, 0);
      Controls.SetChildIndex(ctrlVarDeviceID, 0);
      Controls.SetChildIndex(ctrlVarDeviceIDHex, 0);
      Controls.SetChildIndex(ctrlVarIOLinkCommunicationParameter, 0);
      Controls.SetChildIndex(ctrlVarIOLinkVersion, 0);
      Controls.SetChildIndex(ctrlVarMinCycleTime, 0);
      Controls.SetChildIndex(ctrlVarMasterCycleTime, 0);
      Controls.SetChildIndex(ctrlVarSIOSupport, 0);
      Controls.SetChildIndex(ctrlVarProcessDataInput, 0);
      Controls.SetChildIndex(ctrlVarProcessDataOutput, 0);
      ResumeLayout(false);
    }
    #endregion

    #region Member Variables

    private System.ComponentModel.Container components;

    #endregion

    #region ctrlDTMVariableControls

    /// <summary>
    /// Each field is created by InitializeComponent, and its VariableName is set in the
    /// constructor.
    /// </summary>
    private Controls.ctrlDTMVariableControl ctrlLabelIoLinkIdentification;
    private Controls.ctrlDTMVariableControl ctrlVarVendorID;
    private Controls.ctrlDTMVariableControl ctrlVarVendorIDHex;
    private Controls.ctrlDTMVariableControl ctrlVarDeviceID;
    private Controls.ctrlDTMVariableControl ctrlVarDeviceIDHex;
    private Controls.ctrlDTMVariableControl ctrlVarIOLinkCommunicationParameter;
    private Controls.ctrlDTMVariableControl ctrlVarIOLinkVersion;
    private Controls.ctrlDTMVariableControl ctrlVarMinCycleTime;
    private Controls.ctrlDTMVariableControl ctrlVarMasterCycleTime;
    private Controls.ctrlDTMVariableControl ctrlVarSIOSupport;
    private Controls.ctrlDTMVariableControl ctrlVarProcessDataInput;
    private Controls.ctrlDTMVariableControl ctrlVarProcessDataOutput;

    #endregion // ctrlDTMVariableControls
  }
}
