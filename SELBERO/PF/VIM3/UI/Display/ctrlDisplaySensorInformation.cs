/*
 * Shows a device's identity data (vendor, name, family, order and serial numbers, web address,
 * revisions and three tags) in twelve variable controls. InitializeComponent creates and lays out
 * the children, then the constructor binds each one to a VAR variable name. Seven identity fields
 * get the VARIABLE_DYNAMIC dataset there, while the two revision fields get it in the designer
 * code and start hidden. Only the three tag fields take tab focus, with TabIndex 0 to 2.
 */
using System;
using System.Drawing;
using System.Security.Permissions;
using System.ComponentModel;
using System.Windows.Forms;

using FSDianavLoc;

using SELBERO.BaseUI;
using SELBERO.BaseUI.GenericControl;

using SELBERO.PF.BaseUi.UI.Display;

using SELBERO.PF.VIM3.Dtm;

namespace SELBERO.PF.VIM3.UI.Display
{
    /// <summary>
    /// Summary description for ctrlDisplaySensorInformation.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ctrlDisplaySensorInformation : ctrlBaseDisplayControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// InitializeComponent must run before the bindings below, because the child fields stay
        /// null until it creates them.
        /// </summary>
        public ctrlDisplaySensorInformation()
            : base(VAR.DisplaySensorInformation.ToString())
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // VariableName is the VAR member's name as text, so renaming that enum member changes
            // which variable the field binds to.
            ctrlVarVendor.VariableName = VAR.VarDeviceManufacturer.ToString();
            ctrlVarVendor.Dataset = enumDataset.VARIABLE_DYNAMIC;
            ctrlVarVendorText.VariableName = VAR.VarDeviceVendorText.ToString(); 
            ctrlVarVendorText.Dataset = enumDataset.VARIABLE_DYNAMIC;
            ctrlVarDeviceName.VariableName = VAR.VarDeviceName.ToString();
            ctrlVarDeviceName.Dataset = enumDataset.VARIABLE_DYNAMIC;
            ctrlVarFamily.VariableName = VAR.VarDeviceFamily.ToString();
            ctrlVarFamily.Dataset = enumDataset.VARIABLE_DYNAMIC;
            ctrlVarOrderNumber.VariableName = VAR.VarDevicePartNumber.ToString();
            ctrlVarOrderNumber.Dataset = enumDataset.VARIABLE_DYNAMIC;
            ctrlVarSerialNumber.VariableName = VAR.VarDeviceSerial.ToString();
            ctrlVarSerialNumber.Dataset = enumDataset.VARIABLE_DYNAMIC;
            ctrlVarWebAddress.VariableName = VAR.VarDeviceWebAddress.ToString();
            ctrlVarWebAddress.Dataset = enumDataset.VARIABLE_DYNAMIC;

            // Both revision fields already got their dataset in InitializeComponent and are not
            // visible.
            ctrlVarHardwareRevision.VariableName = VAR.VarHardwareRevision.ToString();            
            ctrlVarFirmwareRevision.VariableName = VAR.VarFirmwareRevision.ToString();            
            // Each of the three tag fields gets MaxLength 32.
            ctrlVarTag.VariableName = VAR.VarLocationTag.ToString();
            ctrlVarTag.MaxLength = 32;            
            ctrlVarAppTag.VariableName = VAR.VarApplicationTag.ToString();
            ctrlVarAppTag.MaxLength = 32;            
            ctrlVarFunctionTag.VariableName = VAR.VarFunctionTag.ToString();
            ctrlVarFunctionTag.MaxLength = 32;
            
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Children are released only on an explicit Dispose, not on the finalizer path.
            if (disposing)
            {
                // components stays null unless designer code assigns it, so this check keeps
                // Dispose from throwing.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base call runs in both cases so the inherited control still releases its own
            // resources.
            base.Dispose(disposing);
        }
        
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctrlVarVendor = new Controls.ctrlDTMVariableControl();
            this.ctrlVarDeviceName = new Controls.ctrlDTMVariableControl();
            this.ctrlVarFamily = new Controls.ctrlDTMVariableControl();
            this.ctrlVarOrderNumber = new Controls.ctrlDTMVariableControl();
            this.ctrlVarSerialNumber = new Controls.ctrlDTMVariableControl();
            this.ctrlVarAppTag = new Controls.ctrlDTMVariableControl();
            this.ctrlVarTag = new Controls.ctrlDTMVariableControl();
            this.ctrlVarFunctionTag = new Controls.ctrlDTMVariableControl();
            this.ctrlVarVendorText = new Controls.ctrlDTMVariableControl();
            this.ctrlVarWebAddress = new Controls.ctrlDTMVariableControl();
            this.ctrlVarFirmwareRevision = new Controls.ctrlDTMVariableControl();
            this.ctrlVarHardwareRevision = new Controls.ctrlDTMVariableControl();
            this.SuspendLayout();
            // 
			// ctrlVarVendor
			// 
			this.ctrlVarVendor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ctrlVarVendor.LabelWidth = 220;
			this.ctrlVarVendor.Location = new System.Drawing.Point(0, 4);
			this.ctrlVarVendor.Name = "ctrlVarVendor";
			this.ctrlVarVendor.ShowToBeWrittenState = false;
			this.ctrlVarVendor.Size = new System.Drawing.Size(472, 24);
			this.ctrlVarVendor.StatusVisible = enumStatusVisibilty.NONE;
			this.ctrlVarVendor.TabIndex = 138;
			this.ctrlVarVendor.TabStop = false;
			this.ctrlVarVendor.Text = "#Vendor#";
			this.ctrlVarVendor.VariableControlType = enumVariableControlType.STRING;
			this.ctrlVarVendor.WriteValueMode = enumWriteValueMode.WRITE_OVER_DD;

            // ctrlVarDeviceName
            this.ctrlVarDeviceName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ctrlVarDeviceName.LabelWidth = 220;
            this.ctrlVarDeviceName.Location = new System.Drawing.Point(0, 64);
            this.ctrlVarDeviceName.Name = "ctrlVarDeviceName";
            this.ctrlVarDeviceName.ShowToBeWrittenState = false;
            this.ctrlVarDeviceName.Size = new System.Drawing.Size(472, 24);
            this.ctrlVarDeviceName.StatusVisible = enumStatusVisibilty.NONE;
            this.ctrlVarDeviceName.TabIndex = 139;
            this.ctrlVarDeviceName.TabStop = false;
            this.ctrlVarDeviceName.Text = "#DeviceName#";
            this.ctrlVarDeviceName.VariableControlType = enumVariableControlType.STRING;
            this.ctrlVarDeviceName.WriteValueMode = enumWriteValueMode.WRITE_OVER_DD;

            // ctrlVarFamily
            this.ctrlVarFamily.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ctrlVarFamily.LabelWidth = 220;
            this.ctrlVarFamily.Location = new System.Drawing.Point(0, 92);
            this.ctrlVarFamily.Name = "ctrlVarFamily";
            this.ctrlVarFamily.ShowToBeWrittenState = false;
            this.ctrlVarFamily.Size = new System.Drawing.Size(472, 24);
            this.ctrlVarFamily.StatusVisible = enumStatusVisibilty.NONE;
            this.ctrlVarFamily.TabIndex = 140;
            this.ctrlVarFamily.TabStop = false;
            this.ctrlVarFamily.Text = "#DeviceFamily#";
            this.ctrlVarFamily.VariableControlType = enumVariableControlType.STRING;
            this.ctrlVarFamily.WriteValueMode = enumWriteValueMode.WRITE_OVER_DD;

            // ctrlVarOrderNumber
            this.ctrlVarOrderNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ctrlVarOrderNumber.LabelWidth = 220;
            this.ctrlVarOrderNumber.Location = new System.Drawing.Point(0, 120);
            this.ctrlVarOrderNumber.Name = "ctrlVarOrderNumber";
            this.ctrlVarOrderNumber.ShowToBeWrittenState = false;
            this.ctrlVarOrderNumber.Size = new System.Drawing.Size(472, 24);
            this.ctrlVarOrderNumber.StatusVisible = enumStatusVisibilty.NONE;
            this.ctrlVarOrderNumber.TabIndex = 141;
            this.ctrlVarOrderNumber.TabStop = false;
            this.ctrlVarOrderNumber.Text = "#OrderNumber#";
            this.ctrlVarOrderNumber.VariableControlType = enumVariableControlType.STRING;
            this.ctrlVarOrderNumber.WriteValueMode = enumWriteValueMode.WRITE_OVER_DD;

            // ctrlVarSerialNumber
            this.ctrlVarSerialNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ctrlVarSerialNumber.LabelWidth = 220;
            this.ctrlVarSerialNumber.Location = new System.Drawing.Point(0, 148);
            this.ctrlVarSerialNumber.Name = "ctrlVarSerialNumber";
            this.ctrlVarSerialNumber.ShowToBeWrittenState = false;
            this.ctrlVarSerialNumber.Size = new System.Drawing.Size(472, 24);
            this.ctrlVarSerialNumber.StatusVisible = enumStatusVisibilty.NONE;
            this.ctrlVarSerialNumber.TabIndex = 142;
            this.ctrlVarSerialNumber.TabStop = false;
            this.ctrlVarSerialNumber.Text = "#SerialNumber#";
            this.ctrlVarSerialNumber.VariableControlType = enumVariableControlType.STRING;
            this.ctrlVarSerialNumber.WriteValueMode = enumWriteValueMode.WRITE_OVER_DD;

            // ctrlVarAppTag
            this.ctrlVarAppTag.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ctrlVarAppTag.LabelWidth = 220;
            this.ctrlVarAppTag.Location = new System.Drawing.Point(0, 355);
            this.ctrlVarAppTag.Name = "ctrlVarAppTag";
            this.ctrlVarAppTag.ShowToBeWrittenState = false;
            this.ctrlVarAppTag.Size = new System.Drawing.Size(472, 24);
            this.ctrlVarAppTag.StatusVisible = enumStatusVisibilty.NONE;
            this.ctrlVarAppTag.TabIndex = 2;
            this.ctrlVarAppTag.Text = "#ApplicationSpecificTag#";
            this.ctrlVarAppTag.VariableControlType = enumVariableControlType.STRING;
            this.ctrlVarAppTag.WriteValueMode = enumWriteValueMode.WRITE_OVER_DD;

            // ctrlVarTag
            this.ctrlVarTag.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ctrlVarTag.LabelWidth = 220;
            this.ctrlVarTag.Location = new System.Drawing.Point(0, 324);
            this.ctrlVarTag.Name = "ctrlVarTag";
            this.ctrlVarTag.ShowToBeWrittenState = false;
            this.ctrlVarTag.Size = new System.Drawing.Size(472, 24);
            this.ctrlVarTag.StatusVisible = enumStatusVisibilty.NONE;
            this.ctrlVarTag.TabIndex = 1;
            this.ctrlVarTag.Text = "#LocationTag#";
            this.ctrlVarTag.VariableControlType = enumVariableControlType.STRING;
            this.ctrlVarTag.WriteValueMode = enumWriteValueMode.WRITE_OVER_DD;

            // ctrlVarFunctionTag
            this.ctrlVarFunctionTag.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ctrlVarFunctionTag.LabelWidth = 220;
            this.ctrlVarFunctionTag.Location = new System.Drawing.Point(0, 294);
            this.ctrlVarFunctionTag.Name = "ctrlVarFunctionTag";
            this.ctrlVarFunctionTag.ShowToBeWrittenState = false;
            this.ctrlVarFunctionTag.Size = new System.Drawing.Size(472, 24);
            this.ctrlVarFunctionTag.StatusVisible = enumStatusVisibilty.NONE;
            this.ctrlVarFunctionTag.TabIndex = 0;
            this.ctrlVarFunctionTag.Text = "#FunctionTag#";
            this.ctrlVarFunctionTag.VariableControlType = enumVariableControlType.STRING;
            this.ctrlVarFunctionTag.WriteValueMode = enumWriteValueMode.WRITE_OVER_DD;

            // ctrlVarVendorText
            this.ctrlVarVendorText.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ctrlVarVendorText.LabelWidth = 220;
            this.ctrlVarVendorText.Location = new System.Drawing.Point(0, 34);
            this.ctrlVarVendorText.Name = "ctrlVarVendorText";
            this.ctrlVarVendorText.ShowToBeWrittenState = false;
            this.ctrlVarVendorText.Size = new System.Drawing.Size(472, 24);
            this.ctrlVarVendorText.StatusVisible = enumStatusVisibilty.NONE;
            this.ctrlVarVendorText.TabIndex = 143;
            this.ctrlVarVendorText.TabStop = false;
            this.ctrlVarVendorText.Text = "#VendorText#";
            this.ctrlVarVendorText.VariableControlType = enumVariableControlType.STRING;
            this.ctrlVarVendorText.WriteValueMode = enumWriteValueMode.WRITE_OVER_DD;

            // ctrlVarWebAddress
            this.ctrlVarWebAddress.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ctrlVarWebAddress.LabelWidth = 220;
            this.ctrlVarWebAddress.Location = new System.Drawing.Point(0, 178);
            this.ctrlVarWebAddress.Name = "ctrlVarWebAddress";
            this.ctrlVarWebAddress.ShowToBeWrittenState = false;
            this.ctrlVarWebAddress.Size = new System.Drawing.Size(472, 24);
            this.ctrlVarWebAddress.StatusVisible = enumStatusVisibilty.NONE;
            this.ctrlVarWebAddress.TabIndex = 144;
            this.ctrlVarWebAddress.TabStop = false;
            this.ctrlVarWebAddress.Text = "#SerialNumber#";
            this.ctrlVarWebAddress.VariableControlType = enumVariableControlType.STRING;
            this.ctrlVarWebAddress.WriteValueMode = enumWriteValueMode.WRITE_OVER_DD;

            // ctrlVarFirmwareRevision
            this.ctrlVarFirmwareRevision.Dataset = SELBERO.BaseUI.enumDataset.VARIABLE_DYNAMIC;
            this.ctrlVarFirmwareRevision.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlVarFirmwareRevision.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ctrlVarFirmwareRevision.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ctrlVarFirmwareRevision.LabelWidth = 220;
            this.ctrlVarFirmwareRevision.Location = new System.Drawing.Point(0, 250);
            this.ctrlVarFirmwareRevision.Name = "ctrlVarFirmwareRevision";
            this.ctrlVarFirmwareRevision.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.ALL;
            this.ctrlVarFirmwareRevision.ShowToBeWrittenState = false;
            this.ctrlVarFirmwareRevision.Size = new System.Drawing.Size(472, 26);
			this.ctrlVarFirmwareRevision.StatusVisible = enumStatusVisibilty.NONE;
            this.ctrlVarFirmwareRevision.TabIndex = 146;
            this.ctrlVarFirmwareRevision.TabStop = false;
            this.ctrlVarFirmwareRevision.Text = "#FirmwareRevision#";
			this.ctrlVarFirmwareRevision.VariableControlType = enumVariableControlType.STRING;
			this.ctrlVarFirmwareRevision.Visible = false;
			this.ctrlVarFirmwareRevision.WriteValueMode = enumWriteValueMode.WRITE_OVER_DD;

			// ctrlVarHardwareRevision
            this.ctrlVarHardwareRevision.Dataset = SELBERO.BaseUI.enumDataset.VARIABLE_DYNAMIC;
            this.ctrlVarHardwareRevision.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlVarHardwareRevision.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ctrlVarHardwareRevision.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ctrlVarHardwareRevision.LabelWidth = 220;
            this.ctrlVarHardwareRevision.Location = new System.Drawing.Point(0, 218);
            this.ctrlVarHardwareRevision.Name = "ctrlVarHardwareRevision";
            this.ctrlVarHardwareRevision.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.ALL;
            this.ctrlVarHardwareRevision.ShowToBeWrittenState = false;
            this.ctrlVarHardwareRevision.Size = new System.Drawing.Size(472, 26);
			this.ctrlVarHardwareRevision.StatusVisible = enumStatusVisibilty.NONE;
            this.ctrlVarHardwareRevision.TabIndex = 145;
            this.ctrlVarHardwareRevision.TabStop = false;
            this.ctrlVarHardwareRevision.Text = "#HardwareRevision#";
			this.ctrlVarHardwareRevision.VariableControlType = enumVariableControlType.STRING;
			this.ctrlVarHardwareRevision.Visible = false;
			this.ctrlVarHardwareRevision.WriteValueMode = enumWriteValueMode.WRITE_OVER_DD;

			// 
			// ctrlDisplaySensorInformation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScroll = true;
			this.Controls.Add(this.ctrlVarFirmwareRevision);
			this.Controls.Add(this.ctrlVarHardwareRevision);
			this.Controls.Add(this.ctrlVarWebAddress);
			this.Controls.Add(this.ctrlVarVendorText);
			this.Controls.Add(this.ctrlVarFunctionTag);
			this.Controls.Add(this.ctrlVarAppTag);
			this.Controls.Add(this.ctrlVarSerialNumber);
			this.Controls.Add(this.ctrlVarOrderNumber);
			this.Controls.Add(this.ctrlVarFamily);
			this.Controls.Add(this.ctrlVarDeviceName);
			this.Controls.Add(this.ctrlVarVendor);
			this.Controls.Add(this.ctrlVarTag);
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "ctrlDisplaySensorInformation";
			this.Size = new System.Drawing.Size(482, 406);
			this.Controls.SetChildIndex(this.ctrlVarTag, 0);
			this.Controls.SetChildIndex(this.ctrlVarVendor, 0);
			this.Controls.SetChildIndex(this.ctrlVarDeviceName, 0);
			this.Controls.SetChildIndex(this.ctrlVarFamily, 0);
			this.Controls.SetChildIndex(this.ctrlVarOrderNumber, 0);
			this.Controls.SetChildIndex(this.ctrlVarSerialNumber, 0);
			this.Controls.SetChildIndex(this.ctrlVarAppTag, 0);
			this.Controls.SetChildIndex(this.ctrlVarFunctionTag, 0);
			this.Controls.SetChildIndex(this.ctrlVarVendorText, 0);
			this.Controls.SetChildIndex(this.ctrlVarWebAddress, 0);
			this.Controls.SetChildIndex(this.ctrlVarHardwareRevision, 0);
			this.Controls.SetChildIndex(this.ctrlVarFirmwareRevision, 0);
			this.ResumeLayout(false);
        }
        #endregion

		/// <summary>
		/// These fields are assigned only in InitializeComponent.
		/// </summary>
		private Controls.ctrlDTMVariableControl ctrlVarVendor;
		private Controls.ctrlDTMVariableControl ctrlVarDeviceName;
		private Controls.ctrlDTMVariableControl ctrlVarFamily;
		private Controls.ctrlDTMVariableControl ctrlVarOrderNumber;
		private Controls.ctrlDTMVariableControl ctrlVarSerialNumber;
        private Controls.ctrlDTMVariableControl ctrlVarAppTag;
		private Controls.ctrlDTMVariableControl ctrlVarTag;
		private Controls.ctrlDTMVariableControl ctrlVarFunctionTag;
		private Controls.ctrlDTMVariableControl ctrlVarVendorText;
		private Controls.ctrlDTMVariableControl ctrlVarWebAddress;
		private Controls.ctrlDTMVariableControl ctrlVarFirmwareRevision;
		private Controls.ctrlDTMVariableControl ctrlVarHardwareRevision;
	}
}
