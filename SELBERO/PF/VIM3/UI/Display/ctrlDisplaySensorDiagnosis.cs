/*
 * Builds a WinForms display page of grey, bordered panels holding labels and DTM variable controls
 * for temperature, power, operating-hours and device-status values. InitializeComponent creates
 * and places every control. The constructor then binds each control to a device variable by
 * setting its VariableName from the VAR enum. TriggerRefresh runs the base refresh and then writes
 * 1 to a refresh-diagnosis variable in the Input dataset.
 */
using System.Drawing;
using System.Windows.Forms;
using SELBERO.PF.BaseUi;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.BaseUI.GenericControl;
using SELBERO.BaseUI;
using SELBERO.PF.VIM3.UI.Controls;
using SELBERO.PF.VIM3.Dtm;

namespace SELBERO.PF.VIM3.UI.Display
{
    /// <summary>
    /// Hides this control class from COM clients.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ctrlDisplaySensorDiagnosis : ctrlBaseDisplayControl
    {
        #region Constant Defintions
        private string m_MsgAlignmentAid = "#MsgAlignmentAid#";
        private string m_DeviceName = "#DeviceName#";
        #endregion 
        
        /// <summary>
        /// The panels are layout containers only; the page binds no variable to them.
        /// </summary>
        private Panel panel9;
        private ctrlDTMVariableControl ctrlVarDeviceTemperatueIndicator;
        private ctrlDTMVariableControl ctrlVarDeviceOperatingHours;
        private Panel panel8;
        private ctrlDTMVariableControl ctrlVarDeviceAverageUptime;
        private ctrlDTMVariableControl ctrlVarDeviceMaxUptime;
        private ctrlDTMVariableControl ctrlVarDevicePowerCycles;
        private ctrlDTMVariableControl ctrlVarDeviceUptime;
        private BaseLabel lblPowerMonitor;
        private Panel panel7;
        private ctrlDTMVariableControl ctrlVarDeviceExceededCounter;
        private ctrlDTMVariableControl ctrlVarDeviceExceededOperatingHours;
        private ctrlDTMVariableControl ctrlVarDeviceMinTemperature;
        private ctrlDTMVariableControl ctrlVarDeviceMaxTemperature;
        private ctrlDTMVariableControl ctrlVarDeviceOperatingTemperature;
        private BaseLabel lblTemperatureMonitor;
        private Panel panel1;
        private ctrlDTMVariableControl ctrlDetailedDeviceStatus4;
        private ctrlDTMVariableControl ctrlDetailedDeviceStatus3;
        private ctrlDTMVariableControl ctrlDetailedDeviceStatus2;
        private ctrlDTMVariableControl ctrlDetailedDeviceStatus1;
        private ctrlDTMVariableControl ctrlDeviceStatus;
        private BaseLabel lblDeviceStatus;
        private BaseLabel lblCommissioning3;
        private BaseLabel lblCommissioning2;
        private BaseLabel lblCommissioning1;

        #region Constructors
        /// <summary>
        /// Passes the page's own variable name to the base display control.
        /// </summary>
        public ctrlDisplaySensorDiagnosis()
            : base(VAR.DisplaySensorDiagnosis.ToString())
        {
            // Must run before the bindings below, because every field stays null until
            // InitializeComponent creates it.
            InitializeComponent(); 
            lblTemperatureMonitor.VariableName = VAR.LabelTemperatureMonitor.ToString();
            ctrlVarDeviceOperatingTemperature.VariableName = VAR.VarOperatingTemperature.ToString();
            ctrlVarDeviceMaxTemperature.VariableName = VAR.VarMaxTemperature.ToString();
            ctrlVarDeviceMinTemperature.VariableName = VAR.VarMinTemperature.ToString();
            ctrlVarDeviceExceededOperatingHours.VariableName = VAR.VarExceededOperatingHours.ToString();
            ctrlVarDeviceExceededCounter.VariableName = VAR.VarExceededCounter.ToString();

            lblPowerMonitor.VariableName = VAR.LabelPowerMonitor.ToString();
            ctrlVarDeviceUptime.VariableName = VAR.VarUptime.ToString();
            ctrlVarDevicePowerCycles.VariableName = VAR.VarPowerCycles.ToString();
            ctrlVarDeviceMaxUptime.VariableName = VAR.VarMaxUptime.ToString();
            ctrlVarDeviceAverageUptime.VariableName = VAR.VarAverageUptime.ToString();

            ctrlVarDeviceOperatingHours.VariableName = VAR.VarOperatingHours.ToString();
            ctrlVarDeviceTemperatueIndicator.VariableName = VAR.VarTemperatureIndicator.ToString();

            // All three commissioning labels share one variable, so each top panel shows the same
            // caption.
            lblCommissioning1.VariableName = VAR.LabelLastCommissioning.ToString();
            lblCommissioning2.VariableName = VAR.LabelLastCommissioning.ToString();
            lblCommissioning3.VariableName = VAR.LabelLastCommissioning.ToString();
            // The panel heading and the status control below it are bound to the same variable.
            lblDeviceStatus.VariableName = VAR.VarDeviceStatus.ToString();
            ctrlDeviceStatus.VariableName = VAR.VarDeviceStatus.ToString();
            ctrlDetailedDeviceStatus1.VariableName = VAR.VarDetailedDeviceStatus1.ToString();
            ctrlDetailedDeviceStatus2.VariableName = VAR.VarDetailedDeviceStatus2.ToString();
            ctrlDetailedDeviceStatus3.VariableName = VAR.VarDetailedDeviceStatus3.ToString();
            ctrlDetailedDeviceStatus4.VariableName = VAR.VarDetailedDeviceStatus4.ToString();
            
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The three top panels sit side by side with 6-pixel gaps: 3 + 373 + 6 = 382 and 382 + 368
        /// + 6 = 756. Their right edge, 756 + 365 = 1121, matches that of the full-width status
        /// panel, 3 + 1118. Layout is suspended while the controls are added and resumed once at
        /// the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel9 = new System.Windows.Forms.Panel();
            this.lblCommissioning3 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.ctrlVarDeviceTemperatueIndicator = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarDeviceOperatingHours = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.panel8 = new System.Windows.Forms.Panel();
            this.lblCommissioning2 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.ctrlVarDeviceAverageUptime = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarDeviceMaxUptime = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarDevicePowerCycles = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarDeviceUptime = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.lblPowerMonitor = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.lblCommissioning1 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.ctrlVarDeviceExceededCounter = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarDeviceExceededOperatingHours = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarDeviceMinTemperature = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarDeviceMaxTemperature = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarDeviceOperatingTemperature = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.lblTemperatureMonitor = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ctrlDetailedDeviceStatus4 = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlDetailedDeviceStatus3 = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlDetailedDeviceStatus2 = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlDetailedDeviceStatus1 = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlDeviceStatus = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.lblDeviceStatus = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panel9.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.panel9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel9.Controls.Add(this.lblCommissioning3);
            this.panel9.Controls.Add(this.ctrlVarDeviceTemperatueIndicator);
            this.panel9.Controls.Add(this.ctrlVarDeviceOperatingHours);
            this.panel9.Location = new System.Drawing.Point(756, 3);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(365, 190);
            this.panel9.TabIndex = 177;
            // 
            // lblCommissioning3
            // 
            this.lblCommissioning3.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblCommissioning3.Location = new System.Drawing.Point(3, 0);
            this.lblCommissioning3.Name = "lblCommissioning3";
            this.lblCommissioning3.Size = new System.Drawing.Size(357, 24);
            this.lblCommissioning3.TabIndex = 159;
            this.lblCommissioning3.Text = "#Data since last Maintenance reset#";
            this.lblCommissioning3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCommissioning3.UseMnemonic = false;
            // 
            // ctrlVarDeviceTemperatueIndicator
            // 
            this.ctrlVarDeviceTemperatueIndicator.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlVarDeviceTemperatueIndicator.Dataset = SELBERO.BaseUI.enumDataset.Display;
            this.ctrlVarDeviceTemperatueIndicator.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarDeviceTemperatueIndicator.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.DynamicNomenclatureLarge;
            this.ctrlVarDeviceTemperatueIndicator.LabelWidth = 160;
            this.ctrlVarDeviceTemperatueIndicator.Location = new System.Drawing.Point(3, 69);
            this.ctrlVarDeviceTemperatueIndicator.Name = "ctrlVarDeviceTemperatueIndicator";
            this.ctrlVarDeviceTemperatueIndicator.RangeWidth = 40;
            this.ctrlVarDeviceTemperatueIndicator.ShowToBeWrittenState = false;
            this.ctrlVarDeviceTemperatueIndicator.Size = new System.Drawing.Size(333, 32);
            this.ctrlVarDeviceTemperatueIndicator.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Left;
            this.ctrlVarDeviceTemperatueIndicator.TabIndex = 157;
            this.ctrlVarDeviceTemperatueIndicator.Text = "#TemperatureIndicator#";
            this.ctrlVarDeviceTemperatueIndicator.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBoxRight;
            this.ctrlVarDeviceTemperatueIndicator.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Signal;
            // 
            // ctrlVarDeviceOperatingHours
            // 
            this.ctrlVarDeviceOperatingHours.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlVarDeviceOperatingHours.Dataset = SELBERO.BaseUI.enumDataset.Display;
            this.ctrlVarDeviceOperatingHours.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarDeviceOperatingHours.LabelWidth = 160;
            this.ctrlVarDeviceOperatingHours.Location = new System.Drawing.Point(3, 41);
            this.ctrlVarDeviceOperatingHours.Name = "ctrlVarDeviceOperatingHours";
            this.ctrlVarDeviceOperatingHours.RangeWidth = 40;
            this.ctrlVarDeviceOperatingHours.ShowToBeWrittenState = false;
            this.ctrlVarDeviceOperatingHours.Size = new System.Drawing.Size(333, 32);
            this.ctrlVarDeviceOperatingHours.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Left;
            this.ctrlVarDeviceOperatingHours.TabIndex = 156;
            this.ctrlVarDeviceOperatingHours.Text = "#OperatingHours#";
            this.ctrlVarDeviceOperatingHours.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBoxRight;
            this.ctrlVarDeviceOperatingHours.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Signal;
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel8.Controls.Add(this.lblCommissioning2);
            this.panel8.Controls.Add(this.ctrlVarDeviceAverageUptime);
            this.panel8.Controls.Add(this.ctrlVarDeviceMaxUptime);
            this.panel8.Controls.Add(this.ctrlVarDevicePowerCycles);
            this.panel8.Controls.Add(this.ctrlVarDeviceUptime);
            this.panel8.Controls.Add(this.lblPowerMonitor);
            this.panel8.Location = new System.Drawing.Point(382, 3);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(368, 190);
            this.panel8.TabIndex = 176;
            // 
            // lblCommissioning2
            // 
            this.lblCommissioning2.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblCommissioning2.Location = new System.Drawing.Point(3, 24);
            this.lblCommissioning2.Name = "lblCommissioning2";
            this.lblCommissioning2.Size = new System.Drawing.Size(360, 14);
            this.lblCommissioning2.TabIndex = 158;
            this.lblCommissioning2.Text = "#Data since last Maintenance reset#";
            this.lblCommissioning2.UseMnemonic = false;
            // 
            // ctrlVarDeviceAverageUptime
            // 
            this.ctrlVarDeviceAverageUptime.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlVarDeviceAverageUptime.Dataset = SELBERO.BaseUI.enumDataset.Display;
            this.ctrlVarDeviceAverageUptime.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarDeviceAverageUptime.LabelWidth = 190;
            this.ctrlVarDeviceAverageUptime.Location = new System.Drawing.Point(6, 126);
            this.ctrlVarDeviceAverageUptime.Name = "ctrlVarDeviceAverageUptime";
            this.ctrlVarDeviceAverageUptime.RangeWidth = 40;
            this.ctrlVarDeviceAverageUptime.ShowToBeWrittenState = false;
            this.ctrlVarDeviceAverageUptime.Size = new System.Drawing.Size(333, 32);
            this.ctrlVarDeviceAverageUptime.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Left;
            this.ctrlVarDeviceAverageUptime.TabIndex = 157;
            this.ctrlVarDeviceAverageUptime.Text = "#Average Uptime#";
            this.ctrlVarDeviceAverageUptime.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBoxRight;
            this.ctrlVarDeviceAverageUptime.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Signal;
            // 
            // ctrlVarDeviceMaxUptime
            // 
            this.ctrlVarDeviceMaxUptime.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlVarDeviceMaxUptime.Dataset = SELBERO.BaseUI.enumDataset.Display;
            this.ctrlVarDeviceMaxUptime.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarDeviceMaxUptime.LabelWidth = 190;
            this.ctrlVarDeviceMaxUptime.Location = new System.Drawing.Point(6, 97);
            this.ctrlVarDeviceMaxUptime.Name = "ctrlVarDeviceMaxUptime";
            this.ctrlVarDeviceMaxUptime.RangeWidth = 40;
            this.ctrlVarDeviceMaxUptime.ShowToBeWrittenState = false;
            this.ctrlVarDeviceMaxUptime.Size = new System.Drawing.Size(333, 32);
            this.ctrlVarDeviceMaxUptime.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Left;
            this.ctrlVarDeviceMaxUptime.TabIndex = 156;
            this.ctrlVarDeviceMaxUptime.Text = "#Maximum Uptime#";
            this.ctrlVarDeviceMaxUptime.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBoxRight;
            this.ctrlVarDeviceMaxUptime.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Signal;
            // 
            // ctrlVarDevicePowerCycles
            // 
            this.ctrlVarDevicePowerCycles.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlVarDevicePowerCycles.Dataset = SELBERO.BaseUI.enumDataset.Display;
            this.ctrlVarDevicePowerCycles.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarDevicePowerCycles.LabelWidth = 190;
            this.ctrlVarDevicePowerCycles.Location = new System.Drawing.Point(6, 69);
            this.ctrlVarDevicePowerCycles.Name = "ctrlVarDevicePowerCycles";
            this.ctrlVarDevicePowerCycles.RangeWidth = 40;
            this.ctrlVarDevicePowerCycles.ShowToBeWrittenState = false;
            this.ctrlVarDevicePowerCycles.Size = new System.Drawing.Size(333, 32);
            this.ctrlVarDevicePowerCycles.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Left;
            this.ctrlVarDevicePowerCycles.TabIndex = 155;
            this.ctrlVarDevicePowerCycles.Text = "#Power Cycles#";
            this.ctrlVarDevicePowerCycles.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBoxRight;
            this.ctrlVarDevicePowerCycles.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Signal;
            // 
            // ctrlVarDeviceUptime
            // 
            this.ctrlVarDeviceUptime.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlVarDeviceUptime.Dataset = SELBERO.BaseUI.enumDataset.Display;
            this.ctrlVarDeviceUptime.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarDeviceUptime.LabelWidth = 190;
            this.ctrlVarDeviceUptime.Location = new System.Drawing.Point(6, 41);
            this.ctrlVarDeviceUptime.Name = "ctrlVarDeviceUptime";
            this.ctrlVarDeviceUptime.RangeWidth = 40;
            this.ctrlVarDeviceUptime.ShowToBeWrittenState = false;
            this.ctrlVarDeviceUptime.Size = new System.Drawing.Size(333, 32);
            this.ctrlVarDeviceUptime.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Left;
            this.ctrlVarDeviceUptime.TabIndex = 154;
            this.ctrlVarDeviceUptime.Text = "#Uptime (since last cycle)#";
            this.ctrlVarDeviceUptime.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBoxRight;
            this.ctrlVarDeviceUptime.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Signal;
            // 
            // lblPowerMonitor
            // 
            this.lblPowerMonitor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblPowerMonitor.Location = new System.Drawing.Point(3, 0);
            this.lblPowerMonitor.Name = "lblPowerMonitor";
            this.lblPowerMonitor.Size = new System.Drawing.Size(360, 24);
            this.lblPowerMonitor.TabIndex = 149;
            this.lblPowerMonitor.Text = "#Power Monitor#";
            this.lblPowerMonitor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPowerMonitor.UseMnemonic = false;
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel7.Controls.Add(this.lblCommissioning1);
            this.panel7.Controls.Add(this.ctrlVarDeviceExceededCounter);
            this.panel7.Controls.Add(this.ctrlVarDeviceExceededOperatingHours);
            this.panel7.Controls.Add(this.ctrlVarDeviceMinTemperature);
            this.panel7.Controls.Add(this.ctrlVarDeviceMaxTemperature);
            this.panel7.Controls.Add(this.ctrlVarDeviceOperatingTemperature);
            this.panel7.Controls.Add(this.lblTemperatureMonitor);
            this.panel7.Location = new System.Drawing.Point(3, 3);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(373, 190);
            this.panel7.TabIndex = 175;
            // 
            // lblCommissioning1
            // 
            this.lblCommissioning1.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblCommissioning1.Location = new System.Drawing.Point(3, 24);
            this.lblCommissioning1.Name = "lblCommissioning1";
            this.lblCommissioning1.Size = new System.Drawing.Size(365, 14);
            this.lblCommissioning1.TabIndex = 155;
            this.lblCommissioning1.Text = "#Data since last Maintenance reset#";
            this.lblCommissioning1.UseMnemonic = false;
            // 
            // ctrlVarDeviceExceededCounter
            // 
            this.ctrlVarDeviceExceededCounter.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlVarDeviceExceededCounter.Dataset = SELBERO.BaseUI.enumDataset.Display;
            this.ctrlVarDeviceExceededCounter.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarDeviceExceededCounter.LabelWidth = 190;
            this.ctrlVarDeviceExceededCounter.Location = new System.Drawing.Point(6, 154);
            this.ctrlVarDeviceExceededCounter.Name = "ctrlVarDeviceExceededCounter";
            this.ctrlVarDeviceExceededCounter.RangeWidth = 40;
            this.ctrlVarDeviceExceededCounter.ShowToBeWrittenState = false;
            this.ctrlVarDeviceExceededCounter.Size = new System.Drawing.Size(333, 32);
            this.ctrlVarDeviceExceededCounter.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Left;
            this.ctrlVarDeviceExceededCounter.TabIndex = 154;
            this.ctrlVarDeviceExceededCounter.Text = "#Exceeded Counter#";
            this.ctrlVarDeviceExceededCounter.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBoxRight;
            this.ctrlVarDeviceExceededCounter.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Signal;
            // 
            // ctrlVarDeviceExceededOperatingHours
            // 
            this.ctrlVarDeviceExceededOperatingHours.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlVarDeviceExceededOperatingHours.Dataset = SELBERO.BaseUI.enumDataset.Display;
            this.ctrlVarDeviceExceededOperatingHours.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarDeviceExceededOperatingHours.LabelWidth = 190;
            this.ctrlVarDeviceExceededOperatingHours.Location = new System.Drawing.Point(6, 126);
            this.ctrlVarDeviceExceededOperatingHours.Name = "ctrlVarDeviceExceededOperatingHours";
            this.ctrlVarDeviceExceededOperatingHours.RangeWidth = 40;
            this.ctrlVarDeviceExceededOperatingHours.ShowToBeWrittenState = false;
            this.ctrlVarDeviceExceededOperatingHours.Size = new System.Drawing.Size(333, 32);
            this.ctrlVarDeviceExceededOperatingHours.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Left;
            this.ctrlVarDeviceExceededOperatingHours.TabIndex = 153;
            this.ctrlVarDeviceExceededOperatingHours.Text = "#Exceeded Operating hours#";
            this.ctrlVarDeviceExceededOperatingHours.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBoxRight;
            this.ctrlVarDeviceExceededOperatingHours.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Signal;
            // 
            // ctrlVarDeviceMinTemperature
            // 
            this.ctrlVarDeviceMinTemperature.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlVarDeviceMinTemperature.Dataset = SELBERO.BaseUI.enumDataset.Display;
            this.ctrlVarDeviceMinTemperature.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarDeviceMinTemperature.LabelWidth = 190;
            this.ctrlVarDeviceMinTemperature.Location = new System.Drawing.Point(6, 97);
            this.ctrlVarDeviceMinTemperature.Name = "ctrlVarDeviceMinTemperature";
            this.ctrlVarDeviceMinTemperature.RangeWidth = 40;
            this.ctrlVarDeviceMinTemperature.ShowToBeWrittenState = false;
            this.ctrlVarDeviceMinTemperature.Size = new System.Drawing.Size(333, 32);
            this.ctrlVarDeviceMinTemperature.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Left;
            this.ctrlVarDeviceMinTemperature.TabIndex = 152;
            this.ctrlVarDeviceMinTemperature.Text = "#Min. Temperature#";
            this.ctrlVarDeviceMinTemperature.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBoxRight;
            this.ctrlVarDeviceMinTemperature.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Signal;
            // 
            // ctrlVarDeviceMaxTemperature
            // 
            this.ctrlVarDeviceMaxTemperature.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlVarDeviceMaxTemperature.Dataset = SELBERO.BaseUI.enumDataset.Display;
            this.ctrlVarDeviceMaxTemperature.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarDeviceMaxTemperature.LabelWidth = 190;
            this.ctrlVarDeviceMaxTemperature.Location = new System.Drawing.Point(6, 69);
            this.ctrlVarDeviceMaxTemperature.Name = "ctrlVarDeviceMaxTemperature";
            this.ctrlVarDeviceMaxTemperature.RangeWidth = 40;
            this.ctrlVarDeviceMaxTemperature.ShowToBeWrittenState = false;
            this.ctrlVarDeviceMaxTemperature.Size = new System.Drawing.Size(333, 32);
            this.ctrlVarDeviceMaxTemperature.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Left;
            this.ctrlVarDeviceMaxTemperature.TabIndex = 151;
            this.ctrlVarDeviceMaxTemperature.Text = "#Max. Temperature#";
            this.ctrlVarDeviceMaxTemperature.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBoxRight;
            this.ctrlVarDeviceMaxTemperature.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Signal;
            // 
            // ctrlVarDeviceOperatingTemperature
            // 
            this.ctrlVarDeviceOperatingTemperature.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlVarDeviceOperatingTemperature.Dataset = SELBERO.BaseUI.enumDataset.Display;
            this.ctrlVarDeviceOperatingTemperature.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarDeviceOperatingTemperature.LabelWidth = 190;
            this.ctrlVarDeviceOperatingTemperature.Location = new System.Drawing.Point(6, 41);
            this.ctrlVarDeviceOperatingTemperature.Name = "ctrlVarDeviceOperatingTemperature";
            this.ctrlVarDeviceOperatingTemperature.RangeWidth = 40;
            this.ctrlVarDeviceOperatingTemperature.ShowToBeWrittenState = false;
            this.ctrlVarDeviceOperatingTemperature.Size = new System.Drawing.Size(333, 32);
            this.ctrlVarDeviceOperatingTemperature.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Left;
            this.ctrlVarDeviceOperatingTemperature.TabIndex = 150;
            this.ctrlVarDeviceOperatingTemperature.Text = "#Device Operating Temp.#";
            this.ctrlVarDeviceOperatingTemperature.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBoxRight;
            this.ctrlVarDeviceOperatingTemperature.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Signal;
            // 
            // lblTemperatureMonitor
            // 
            this.lblTemperatureMonitor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTemperatureMonitor.Location = new System.Drawing.Point(3, 0);
            this.lblTemperatureMonitor.Name = "lblTemperatureMonitor";
            this.lblTemperatureMonitor.Size = new System.Drawing.Size(365, 24);
            this.lblTemperatureMonitor.TabIndex = 149;
            this.lblTemperatureMonitor.Text = "#Temperature Monitor#";
            this.lblTemperatureMonitor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTemperatureMonitor.UseMnemonic = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.ctrlDetailedDeviceStatus4);
            this.panel1.Controls.Add(this.ctrlDetailedDeviceStatus3);
            this.panel1.Controls.Add(this.ctrlDetailedDeviceStatus2);
            this.panel1.Controls.Add(this.ctrlDetailedDeviceStatus1);
            this.panel1.Controls.Add(this.ctrlDeviceStatus);
            this.panel1.Controls.Add(this.lblDeviceStatus);
            this.panel1.Location = new System.Drawing.Point(3, 199);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1118, 192);
            this.panel1.TabIndex = 178;
            // 
            // ctrlDetailedDeviceStatus4
            // 
            this.ctrlDetailedDeviceStatus4.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlDetailedDeviceStatus4.Dataset = SELBERO.BaseUI.enumDataset.Display;
            this.ctrlDetailedDeviceStatus4.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlDetailedDeviceStatus4.LabelWidth = 190;
            this.ctrlDetailedDeviceStatus4.Location = new System.Drawing.Point(6, 155);
            this.ctrlDetailedDeviceStatus4.Name = "ctrlDetailedDeviceStatus4";
            this.ctrlDetailedDeviceStatus4.RangeWidth = 40;
            this.ctrlDetailedDeviceStatus4.ShowToBeWrittenState = false;
            this.ctrlDetailedDeviceStatus4.Size = new System.Drawing.Size(1083, 32);
            this.ctrlDetailedDeviceStatus4.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Left;
            this.ctrlDetailedDeviceStatus4.TabIndex = 154;
            this.ctrlDetailedDeviceStatus4.Text = "#DetailedDeviceStatus 4#";
            this.ctrlDetailedDeviceStatus4.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBoxRight;
            this.ctrlDetailedDeviceStatus4.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Signal;
            // 
            // ctrlDetailedDeviceStatus3
            // 
            this.ctrlDetailedDeviceStatus3.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlDetailedDeviceStatus3.Dataset = SELBERO.BaseUI.enumDataset.Display;
            this.ctrlDetailedDeviceStatus3.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlDetailedDeviceStatus3.LabelWidth = 190;
            this.ctrlDetailedDeviceStatus3.Location = new System.Drawing.Point(6, 127);
            this.ctrlDetailedDeviceStatus3.Name = "ctrlDetailedDeviceStatus3";
            this.ctrlDetailedDeviceStatus3.RangeWidth = 40;
            this.ctrlDetailedDeviceStatus3.ShowToBeWrittenState = false;
            this.ctrlDetailedDeviceStatus3.Size = new System.Drawing.Size(1083, 32);
            this.ctrlDetailedDeviceStatus3.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Left;
            this.ctrlDetailedDeviceStatus3.TabIndex = 153;
            this.ctrlDetailedDeviceStatus3.Text = "#DetailedDeviceStatus 3#";
            this.ctrlDetailedDeviceStatus3.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBoxRight;
            this.ctrlDetailedDeviceStatus3.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Signal;
            // 
            // ctrlDetailedDeviceStatus2
            // 
            this.ctrlDetailedDeviceStatus2.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlDetailedDeviceStatus2.Dataset = SELBERO.BaseUI.enumDataset.Display;
            this.ctrlDetailedDeviceStatus2.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlDetailedDeviceStatus2.LabelWidth = 190;
            this.ctrlDetailedDeviceStatus2.Location = new System.Drawing.Point(6, 98);
            this.ctrlDetailedDeviceStatus2.Name = "ctrlDetailedDeviceStatus2";
            this.ctrlDetailedDeviceStatus2.RangeWidth = 40;
            this.ctrlDetailedDeviceStatus2.ShowToBeWrittenState = false;
            this.ctrlDetailedDeviceStatus2.Size = new System.Drawing.Size(1083, 32);
            this.ctrlDetailedDeviceStatus2.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Left;
            this.ctrlDetailedDeviceStatus2.TabIndex = 152;
            this.ctrlDetailedDeviceStatus2.Text = "#DetailedDeviceStatus 2#";
            this.ctrlDetailedDeviceStatus2.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBoxRight;
            this.ctrlDetailedDeviceStatus2.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Signal;
            // 
            // ctrlDetailedDeviceStatus1
            // 
            this.ctrlDetailedDeviceStatus1.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlDetailedDeviceStatus1.Dataset = SELBERO.BaseUI.enumDataset.Display;
            this.ctrlDetailedDeviceStatus1.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlDetailedDeviceStatus1.LabelWidth = 190;
            this.ctrlDetailedDeviceStatus1.Location = new System.Drawing.Point(6, 70);
            this.ctrlDetailedDeviceStatus1.Name = "ctrlDetailedDeviceStatus1";
            this.ctrlDetailedDeviceStatus1.RangeWidth = 40;
            this.ctrlDetailedDeviceStatus1.ShowToBeWrittenState = false;
            this.ctrlDetailedDeviceStatus1.Size = new System.Drawing.Size(1083, 32);
            this.ctrlDetailedDeviceStatus1.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Left;
            this.ctrlDetailedDeviceStatus1.TabIndex = 151;
            this.ctrlDetailedDeviceStatus1.Text = "#DetailedDeviceStatus 1#";
            this.ctrlDetailedDeviceStatus1.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBoxRight;
            this.ctrlDetailedDeviceStatus1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Signal;
            // 
            // ctrlDeviceStatus
            // 
            this.ctrlDeviceStatus.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlDeviceStatus.Dataset = SELBERO.BaseUI.enumDataset.Display;
            this.ctrlDeviceStatus.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlDeviceStatus.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.DynamicNomenclatureLarge;
            this.ctrlDeviceStatus.LabelWidth = 190;
            this.ctrlDeviceStatus.Location = new System.Drawing.Point(6, 27);
            this.ctrlDeviceStatus.Name = "ctrlDeviceStatus";
            this.ctrlDeviceStatus.RangeWidth = 40;
            this.ctrlDeviceStatus.ShowToBeWrittenState = false;
            this.ctrlDeviceStatus.Size = new System.Drawing.Size(333, 32);
            this.ctrlDeviceStatus.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Left;
            this.ctrlDeviceStatus.TabIndex = 150;
            this.ctrlDeviceStatus.Text = "#Device Status#";
            this.ctrlDeviceStatus.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBoxRight;
            this.ctrlDeviceStatus.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Signal;
            // 
            // lblDeviceStatus
            // 
            this.lblDeviceStatus.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblDeviceStatus.Location = new System.Drawing.Point(3, 0);
            this.lblDeviceStatus.Name = "lblDeviceStatus";
            this.lblDeviceStatus.Size = new System.Drawing.Size(365, 24);
            this.lblDeviceStatus.TabIndex = 149;
            this.lblDeviceStatus.Text = "#Device Status#";
            this.lblDeviceStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDeviceStatus.UseMnemonic = false;
            // 
            // ctrlDisplaySensorDiagnosis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScroll = true;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel9);
            this.Controls.Add(this.panel8);
            this.Controls.Add(this.panel7);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlDisplaySensorDiagnosis";
            this.Size = new System.Drawing.Size(1126, 396);
            this.Controls.SetChildIndex(this.panel7, 0);
            this.Controls.SetChildIndex(this.panel8, 0);
            this.Controls.SetChildIndex(this.panel9, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel9.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        
        #endregion

        #region Overrides, Events, Delegates

        public override void TriggerRefresh()
        {
            // Runs the base refresh before the write below, keeping the base behaviour first.
            base.TriggerRefresh();
            // Writes to the Input dataset, whereas every control on this page uses the Display
            // dataset.
            base.WriteVariable(enumDataset.Input, VAR.ButtonRefreshDiagnosis.ToString(), 1);
        }
        #endregion
    }
}
