/*
 * Builds a scrollable maintenance page for four channels, MDC1 to MDC4. It has a top strip of live
 * values and a monitor panel with a reset button and per-channel overrun counts and times. Below
 * those sit editable thresholds and limits, a diagnosis panel of per-channel alarm flags, and a
 * warning panel with a mode selector. The constructor first runs InitializeComponent, which
 * creates, sizes and places every control, and then gives each control a variable name from VAR.
 * Solid and dashed arrow controls placed between the panels link the columns visually. Dispose
 * releases the components container before handing over to the base class.
 */
using System;
using System.Collections.Generic;
using SELBERO.PF.VIM3.Dtm;
using SELBERO.PF.BaseUi.UI.Display;
using System.Runtime.InteropServices;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.VIM3.Dtm.Drawing;

namespace SELBERO.PF.VIM3.UI.Display
{
    /// <summary>
    /// Keeps the control out of COM type libraries even if the assembly as a whole is marked
    /// COM-visible.
    /// </summary>
    [ComVisibleAttribute(false)]
    public class ctrlDisplaySensorConfigurationMaintenance : SELBERO.PF.BaseUi.UI.Display.ctrlBaseDisplayControl
    {

        List<clsLineDescription> m_LineList = new List<clsLineDescription>( );

        /// <summary>
        /// Disposed in Dispose only when non-null.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// The base constructor receives this display's own name from VAR before any child control
        /// exists.
        /// </summary>
        public ctrlDisplaySensorConfigurationMaintenance()
            : base(VAR.DisplaySensorConfigurationMaintenance.ToString())
        {
            // Must run before the assignments below, because every control field is null until
            // InitializeComponent creates it; assigning VariableName first would throw
            // NullReferenceException.
            InitializeComponent();

            // A relative path built by concatenation, giving
            // html\SensorConfigurationMaintenance.html.
            HelpContextId = "html\\" + "SensorConfigurationMaintenance.html";

            // Top strip: each MDC caption label gets a Label* name and the value label beside it
            // gets the matching Var*OnlineValue name, so caption and value are named separately.
            lblProcessData.VariableName = VAR.LabelProcessData.ToString();
            lblMDC1.VariableName = VAR.LabelMDC1.ToString();
            lblMDC1Value.VariableName = VAR.VarMDC1OnlineValue.ToString();
            lblMDC2.VariableName = VAR.LabelMDC2.ToString();
            lblMDC2Value.VariableName = VAR.VarMDC2OnlineValue.ToString();
            lblMDC3.VariableName = VAR.LabelMDC3.ToString();
            lblMDC3Value.VariableName = VAR.VarMDC3OnlineValue.ToString();
            lblMDC4.VariableName = VAR.LabelMDC4.ToString();
            lblMDC4Value.VariableName = VAR.VarMDC4OnlineValue.ToString();

            // Four threshold edit controls, one per channel, placed in the 63 to 108 pixel band
            // between the two top panels.
            ctrlVarMDC1OverrunThreshold.VariableName = VAR.VarMDC1OverrunThreshold.ToString();
            ctrlVarMDC2OverrunThreshold.VariableName = VAR.VarMDC2OverrunThreshold.ToString();
            ctrlVarMDC3OverrunThreshold.VariableName = VAR.VarMDC3OverrunThreshold.ToString();
            ctrlVarMDC4OverrunThreshold.VariableName = VAR.VarMDC4OverrunThreshold.ToString();

            lblMaintenanceMonitor.VariableName = VAR.LabelMaintenanceMonitor.ToString();
            btMaintenanceReset.VariableName = VAR.ButtonMaintenanceReset.ToString();
            // From here on each caption label and its value label share one variable name, for
            // example VarTimeSinceMaintenanceReset for both, unlike the top strip.
            lblTimeSinceMaintenanceReset.VariableName = VAR.VarTimeSinceMaintenanceReset.ToString();
            lblTimeSinceMaintenanceResetValue.VariableName = VAR.VarTimeSinceMaintenanceReset.ToString();
            lblMDC1OverrunCount.VariableName = VAR.VarMDC1OverrunCount.ToString();
            lblMDC1OverrunCountValue.VariableName = VAR.VarMDC1OverrunCount.ToString();
            lblMDC1OverrunTime.VariableName = VAR.VarMDC1OverrunTime.ToString();
            lblMDC1OverrunTimeValue.VariableName = VAR.VarMDC1OverrunTime.ToString();
            lblMDC2OverrunCount.VariableName = VAR.VarMDC2OverrunCount.ToString();
            lblMDC2OverrunCountValue.VariableName = VAR.VarMDC2OverrunCount.ToString();
            lblMDC2OverrunTime.VariableName = VAR.VarMDC2OverrunTime.ToString();
            lblMDC2OverrunTimeValue.VariableName = VAR.VarMDC2OverrunTime.ToString();
            lblMDC3OverrunCount.VariableName = VAR.VarMDC3OverrunCount.ToString();
            lblMDC3OverrunCountValue.VariableName = VAR.VarMDC3OverrunCount.ToString();
            lblMDC3OverrunTime.VariableName = VAR.VarMDC3OverrunTime.ToString();
            lblMDC3OverrunTimeValue.VariableName = VAR.VarMDC3OverrunTime.ToString();
            lblMDC4OverrunCount.VariableName = VAR.VarMDC4OverrunCount.ToString();
            lblMDC4OverrunCountValue.VariableName = VAR.VarMDC4OverrunCount.ToString();
            lblMDC4OverrunTime.VariableName = VAR.VarMDC4OverrunTime.ToString();
            lblMDC4OverrunTimeValue.VariableName = VAR.VarMDC4OverrunTime.ToString();

            // Operating and count limits are set in pairs per channel; all eight sit in the row at
            // y=310, below the monitor panel.
            ctrlVarMDC1OperatingLimit.VariableName = VAR.VarMDC1OperatingLimit.ToString();
            ctrlVarMDC1CountLimit.VariableName = VAR.VarMDC1CountLimit.ToString();
            ctrlVarMDC2OperatingLimit.VariableName = VAR.VarMDC2OperatingLimit.ToString();
            ctrlVarMDC2CountLimit.VariableName = VAR.VarMDC2CountLimit.ToString();
            ctrlVarMDC3OperatingLimit.VariableName = VAR.VarMDC3OperatingLimit.ToString();
            ctrlVarMDC3CountLimit.VariableName = VAR.VarMDC3CountLimit.ToString();
            ctrlVarMDC4OperatingLimit.VariableName = VAR.VarMDC4OperatingLimit.ToString();
            ctrlVarMDC4CountLimit.VariableName = VAR.VarMDC4CountLimit.ToString();

            lblMaintenanceStatusDiagnosis.VariableName = VAR.LabelMaintenanceStatusDiagnosis.ToString();
            lblMDC1CountAlarm.VariableName = VAR.VarMDC1CountAlarm.ToString();
            lblMDC1CountAlarmValue.VariableName = VAR.VarMDC1CountAlarm.ToString();
            lblMDC1TimeAlarm.VariableName = VAR.VarMDC1TimeAlarm.ToString();
            lblMDC1TimeAlarmValue.VariableName = VAR.VarMDC1TimeAlarm.ToString();
            lblMDC2CountAlarm.VariableName = VAR.VarMDC2CountAlarm.ToString();
            lblMDC2CountAlarmValue.VariableName = VAR.VarMDC2CountAlarm.ToString();
            lblMDC2TimeAlarm.VariableName = VAR.VarMDC2TimeAlarm.ToString();
            lblMDC2TimeAlarmValue.VariableName = VAR.VarMDC2TimeAlarm.ToString();
            lblMDC3CountAlarm.VariableName = VAR.VarMDC3CountAlarm.ToString();
            lblMDC3CountAlarmValue.VariableName = VAR.VarMDC3CountAlarm.ToString();
            lblMDC3TimeAlarm.VariableName = VAR.VarMDC3TimeAlarm.ToString();
            lblMDC3TimeAlarmValue.VariableName = VAR.VarMDC3TimeAlarm.ToString();
            lblMDC4CountAlarm.VariableName = VAR.VarMDC4CountAlarm.ToString();
            lblMDC4CountAlarmValue.VariableName = VAR.VarMDC4CountAlarm.ToString();
            lblMDC4TimeAlarm.VariableName = VAR.VarMDC4TimeAlarm.ToString();
            lblMDC4TimeAlarmValue.VariableName = VAR.VarMDC4TimeAlarm.ToString();
            // lblProcessData1 reuses the same name as lblProcessData on the top strip, so both
            // headings get the same variable name.
            lblProcessData1.VariableName = VAR.LabelProcessData.ToString();
            lblMaintenanceWarning.VariableName = VAR.VarMaintenanceWarning.ToString();
            lblMaintenanceWarningValue.VariableName = VAR.VarMaintenanceWarning.ToString();
            // The mode selector inside the warning panel, configured in InitializeComponent as a
            // drop-down list of integer enum items.
            ctrlEventWarningMaintenanceRequest.VariableName = VAR.VarEventWarningMaintenanceRequest.ToString();
            // Both "data since last reset" captions, one in the monitor panel and one in the
            // diagnosis panel, share a single variable name.
            lblCommissioning1.VariableName = VAR.LabelLastMaintenanceReset.ToString();
            lblCommissioning2.VariableName = VAR.LabelLastMaintenanceReset.ToString();
            btRefresh.VariableName = VAR.ButtonMaintenanceRefresh.ToString();
        }

        /// <summary>
        /// disposing is true for an explicit Dispose call and false from a finalizer; owned
        /// components are released only in the first case, while base.Dispose runs in both.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Called last so the base class tears down its own resources after this class's
            // container is gone.
            base.Dispose(disposing);
        }

        //processData variables
        private BaseLabel lblProcessData;
        /// <summary>
        /// Top strip, inside panelMaintennance: one caption label and one read-only value label per
        /// channel, laid out in four columns that start at x = 227, 463, 691/694 and 925.
        /// </summary>
        private BaseLabel lblMDC1Value;
        private BaseLabel lblMDC1;
        private BaseLabel lblMDC4Value;
        private BaseLabel lblMDC4;
        private BaseLabel lblMDC3Value;
        private BaseLabel lblMDC3;
        private BaseLabel lblMDC2Value;
        private BaseLabel lblMDC2;
        /// <summary>
        /// Background panel at (3, 3) that is 1118 by 58 pixels and holds the process data strip.
        /// </summary>
        private System.Windows.Forms.Panel panelMaintennance;
        //Maintenance variables
        private BaseFlatButton btMaintenanceReset;
        private BaseLabel lblMaintenanceMonitor;
        private BaseLabel lblTimeSinceMaintenanceResetValue;
        private BaseLabel lblTimeSinceMaintenanceReset;
        /// <summary>
        /// Monitor panel at (3, 111) that is 1118 by 172 pixels. It holds the reset button, the
        /// elapsed-time display and the four per-channel monitor sub-panels.
        /// </summary>
        private System.Windows.Forms.Panel panelMaintenance;

        private Controls.ctrlDTMVariableControl ctrlVarMDC1OverrunThreshold;
        private Controls.ctrlDTMVariableControl ctrlVarMDC3OverrunThreshold;
        private Controls.ctrlDTMVariableControl ctrlVarMDC4OverrunThreshold;
        private Controls.ctrlDTMVariableControl ctrlVarMDC2OverrunThreshold;
        /// <summary>
        /// Each MDCn monitor sub-panel is 215 by 117 pixels and stacks count caption, count value,
        /// time caption and time value at y = 4, 29, 55 and 80.
        /// </summary>
        private System.Windows.Forms.Panel panelMDC1MaintenanceMonitor;
        private BaseLabel lblMDC1OverrunTimeValue;
        private BaseLabel lblMDC1OverrunTime;
        private BaseLabel lblMDC1OverrunCountValue;
        private BaseLabel lblMDC1OverrunCount;
        private System.Windows.Forms.Panel panelMDC2MaintenanceMonitor;
        private BaseLabel lblMDC2OverrunTimeValue;
        private BaseLabel lblMDC2OverrunTime;
        private BaseLabel lblMDC2OverrunCountValue;
        private BaseLabel lblMDC2OverrunCount;
        private System.Windows.Forms.Panel panelMDC3MaintenanceMonitor;
        private BaseLabel lblMDC3OverrunTimeValue;
        private BaseLabel lblMDC3OverrunTime;
        private BaseLabel lblMDC3OverrunCountValue;
        private BaseLabel lblMDC3OverrunCount;
        private System.Windows.Forms.Panel panelMDC4MaintenanceMonitor;
        private BaseLabel lblMDC4OverrunTimeValue;
        private BaseLabel lblMDC4OverrunTime;
        private BaseLabel lblMDC4OverrunCountValue;
        private BaseLabel lblMDC4OverrunCount;
        /// <summary>
        /// Limit editors are vertical LabelUnitsLabel controls with status display off and
        /// WriteValueMode NoMessage; operating limits are 124 wide with units shown, count limits
        /// 85 wide.
        /// </summary>
        private Controls.ctrlDTMVariableControl ctrlVarMDC1OperatingLimit;
        private Controls.ctrlDTMVariableControl ctrlVarMDC1CountLimit;
        private Controls.ctrlDTMVariableControl ctrlVarMDC2OperatingLimit;
        private Controls.ctrlDTMVariableControl ctrlVarMDC2CountLimit;
        private Controls.ctrlDTMVariableControl ctrlVarMDC3OperatingLimit;
        private Controls.ctrlDTMVariableControl ctrlVarMDC3CountLimit;
        private Controls.ctrlDTMVariableControl ctrlVarMDC4OperatingLimit;
        private Controls.ctrlDTMVariableControl ctrlVarMDC4CountLimit;
        /// <summary>
        /// Diagnosis panel at (3, 375) that is 1118 by 142 pixels and holds panel2 to panel5, one
        /// per channel, at the same x positions as the monitor sub-panels above.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Solid arrows pointing down at y=98, one above each monitor column, overlapping the top
        /// edge of panelMaintenance at y=111.
        /// </summary>
        private SELBERO.PF.BaseUi.UI.Controls.ctrlArrow ctrlArrow2;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlArrow ctrlArrow3;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlArrow ctrlArrow4;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Alarm value labels use LabelType Boolean, unlike the Standard monitor values.
        /// </summary>
        private BaseLabel lblMDC1TimeAlarmValue;
        private BaseLabel lblMDC1TimeAlarm;
        private BaseLabel lblMDC1CountAlarmValue;
        private BaseLabel lblMDC1CountAlarm;
        private System.Windows.Forms.Panel panel3;
        private BaseLabel lblMDC2TimeAlarmValue;
        private BaseLabel lblMDC2TimeAlarm;
        private BaseLabel lblMDC2CountAlarmValue;
        private BaseLabel lblMDC2CountAlarm;
        private System.Windows.Forms.Panel panel4;
        private BaseLabel lblMDC3TimeAlarmValue;
        private BaseLabel lblMDC3TimeAlarm;
        private BaseLabel lblMDC3CountAlarmValue;
        private BaseLabel lblMDC3CountAlarm;
        private System.Windows.Forms.Panel panel5;
        private BaseLabel lblMDC4TimeAlarmValue;
        private BaseLabel lblMDC4TimeAlarm;
        private BaseLabel lblMDC4CountAlarmValue;
        private BaseLabel lblMDC4CountAlarm;
        private BaseLabel lblMaintenanceStatusDiagnosis;
        /// <summary>
        /// Warning panel at (3, 555) that is 1118 by 62 pixels; it holds the mode selector, the
        /// warning caption and its Boolean value.
        /// </summary>
        private System.Windows.Forms.Panel panel6;
        private BaseLabel lblMaintenanceWarningValue;
        private BaseLabel lblMaintenanceWarning;
        private BaseLabel lblProcessData1;
        /// <summary>
        /// Dashed connectors with transparent backgrounds. ArrowStart and ArrowEnd set the corners
        /// each line runs between, and ArrowShow=false on numbers 6 and 8 draws a line without an
        /// arrowhead.
        /// </summary>
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow1;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow2;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow3;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow4;
        /// <summary>
        /// A plain WinForms label at (620, 525), placed where the dashed lines from the alarm
        /// panels meet above the warning panel.
        /// </summary>
        private System.Windows.Forms.Label lblOr;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow5;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow6;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow7;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow8;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow9;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow10;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow11;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow12;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow13;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow14;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow15;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow16;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow17;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow18;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow19;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow20;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow ctrlDashedArrow21;
        private SELBERO.PF.BaseUi.UI.Controls.ctrlArrow ctrlArrow1;
        /// <summary>
        /// Sits at (3, 623) below every panel and is excluded from tab navigation.
        /// </summary>
        private BaseFlatButton btRefresh;
        private BaseLabel lblCommissioning1;
        private BaseLabel lblCommissioning2;
        private Controls.ctrlDTMVariableControl ctrlEventWarningMaintenanceRequest;

        /// <summary>
        /// Suspends layout on the control and every panel, sets each control's properties, adds the
        /// controls, then calls SetChildIndex(x, 0) in sequence. Each such call moves x to the
        /// front, so a control called later ends up above one called earlier. The first two calls
        /// are for the panels and the last for btRefresh, so arrows and editors draw over the
        /// panels they overlap; for example, ctrlArrow1, which spans y 98 to 150, stays visible
        /// across panelMaintenance. ResumeLayout(false) ends the batch without forcing an immediate
        /// layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlDisplaySensorConfigurationMaintenance));
            this.panelMaintennance = new System.Windows.Forms.Panel();
            this.lblMDC1Value = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC1 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC4Value = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC4 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC3Value = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC3 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC2Value = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC2 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblProcessData = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panelMaintenance = new System.Windows.Forms.Panel();
            this.lblCommissioning1 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panelMDC1MaintenanceMonitor = new System.Windows.Forms.Panel();
            this.lblMDC1OverrunTimeValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC1OverrunTime = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC1OverrunCountValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC1OverrunCount = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panelMDC2MaintenanceMonitor = new System.Windows.Forms.Panel();
            this.lblMDC2OverrunTimeValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC2OverrunTime = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC2OverrunCountValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC2OverrunCount = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panelMDC3MaintenanceMonitor = new System.Windows.Forms.Panel();
            this.lblMDC3OverrunTimeValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC3OverrunTime = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC3OverrunCountValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC3OverrunCount = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panelMDC4MaintenanceMonitor = new System.Windows.Forms.Panel();
            this.lblMDC4OverrunTimeValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC4OverrunTime = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC4OverrunCountValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC4OverrunCount = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblTimeSinceMaintenanceResetValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblTimeSinceMaintenanceReset = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.btMaintenanceReset = new SELBERO.BaseUI.GenericControl.BaseFlatButton();
            this.lblMaintenanceMonitor = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblCommissioning2 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblMDC1TimeAlarmValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC1TimeAlarm = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC1CountAlarmValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC1CountAlarm = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblMDC2TimeAlarmValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC2TimeAlarm = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC2CountAlarmValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC2CountAlarm = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lblMDC3TimeAlarmValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC3TimeAlarm = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC3CountAlarmValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC3CountAlarm = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lblMDC4TimeAlarmValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC4TimeAlarm = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC4CountAlarmValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMDC4CountAlarm = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMaintenanceStatusDiagnosis = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.lblMaintenanceWarningValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMaintenanceWarning = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblProcessData1 = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.ctrlArrow1 = new SELBERO.PF.BaseUi.UI.Controls.ctrlArrow();
            this.ctrlArrow2 = new SELBERO.PF.BaseUi.UI.Controls.ctrlArrow();
            this.ctrlArrow3 = new SELBERO.PF.BaseUi.UI.Controls.ctrlArrow();
            this.ctrlArrow4 = new SELBERO.PF.BaseUi.UI.Controls.ctrlArrow();
            this.ctrlDashedArrow1 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow2 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow3 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow4 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.lblOr = new System.Windows.Forms.Label();
            this.ctrlDashedArrow5 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow6 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow7 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow8 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow9 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow10 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow11 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow12 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow13 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow14 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow15 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow16 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow17 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow18 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow19 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow20 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.ctrlDashedArrow21 = new SELBERO.PF.BaseUi.UI.Controls.ctrlDashedArrow();
            this.btRefresh = new SELBERO.BaseUI.GenericControl.BaseFlatButton();
            this.ctrlVarMDC4CountLimit = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarMDC4OperatingLimit = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarMDC3CountLimit = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarMDC3OperatingLimit = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarMDC2CountLimit = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarMDC2OperatingLimit = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlEventWarningMaintenanceRequest = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarMDC1CountLimit = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarMDC1OperatingLimit = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarMDC2OverrunThreshold = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarMDC4OverrunThreshold = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarMDC3OverrunThreshold = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarMDC1OverrunThreshold = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.panelMaintennance.SuspendLayout();
            this.panelMaintenance.SuspendLayout();
            this.panelMDC1MaintenanceMonitor.SuspendLayout();
            this.panelMDC2MaintenanceMonitor.SuspendLayout();
            this.panelMDC3MaintenanceMonitor.SuspendLayout();
            this.panelMDC4MaintenanceMonitor.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMaintennance
            // 
            this.panelMaintennance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(149)))), ((int)(((byte)(206)))), ((int)(((byte)(188)))));
            this.panelMaintennance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelMaintennance.Controls.Add(this.lblMDC1Value);
            this.panelMaintennance.Controls.Add(this.lblMDC1);
            this.panelMaintennance.Controls.Add(this.lblMDC4Value);
            this.panelMaintennance.Controls.Add(this.lblMDC4);
            this.panelMaintennance.Controls.Add(this.lblMDC3Value);
            this.panelMaintennance.Controls.Add(this.lblMDC3);
            this.panelMaintennance.Controls.Add(this.lblMDC2Value);
            this.panelMaintennance.Controls.Add(this.lblMDC2);
            this.panelMaintennance.Controls.Add(this.lblProcessData);
            this.panelMaintennance.Location = new System.Drawing.Point(3, 3);
            this.panelMaintennance.Name = "panelMaintennance";
            this.panelMaintennance.Size = new System.Drawing.Size(1118, 58);
            this.panelMaintennance.TabIndex = 87;
            // 
            // lblMDC1Value
            // 
            this.lblMDC1Value.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC1Value.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC1Value.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Standard;
            this.lblMDC1Value.Location = new System.Drawing.Point(227, 28);
            this.lblMDC1Value.Name = "lblMDC1Value";
            this.lblMDC1Value.Size = new System.Drawing.Size(148, 20);
            this.lblMDC1Value.TabIndex = 161;
            this.lblMDC1Value.Text = "#-/-#";
            this.lblMDC1Value.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC1Value.UseMnemonic = false;
            // 
            // lblMDC1
            // 
            this.lblMDC1.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC1.Location = new System.Drawing.Point(227, 3);
            this.lblMDC1.Name = "lblMDC1";
            this.lblMDC1.Size = new System.Drawing.Size(148, 19);
            this.lblMDC1.TabIndex = 160;
            this.lblMDC1.Text = "#MDC1 - vRMS#";
            this.lblMDC1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC1.UseMnemonic = false;
            // 
            // lblMDC4Value
            // 
            this.lblMDC4Value.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC4Value.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC4Value.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Standard;
            this.lblMDC4Value.Location = new System.Drawing.Point(925, 28);
            this.lblMDC4Value.Name = "lblMDC4Value";
            this.lblMDC4Value.Size = new System.Drawing.Size(145, 20);
            this.lblMDC4Value.TabIndex = 159;
            this.lblMDC4Value.Text = "#-/-#";
            this.lblMDC4Value.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC4Value.UseMnemonic = false;
            // 
            // lblMDC4
            // 
            this.lblMDC4.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC4.Location = new System.Drawing.Point(925, 3);
            this.lblMDC4.Name = "lblMDC4";
            this.lblMDC4.Size = new System.Drawing.Size(145, 19);
            this.lblMDC4.TabIndex = 158;
            this.lblMDC4.Text = "#MDC4 - Temperature#";
            this.lblMDC4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC4.UseMnemonic = false;
            // 
            // lblMDC3Value
            // 
            this.lblMDC3Value.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC3Value.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC3Value.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Standard;
            this.lblMDC3Value.Location = new System.Drawing.Point(694, 28);
            this.lblMDC3Value.Name = "lblMDC3Value";
            this.lblMDC3Value.Size = new System.Drawing.Size(145, 20);
            this.lblMDC3Value.TabIndex = 157;
            this.lblMDC3Value.Text = "#-/-#";
            this.lblMDC3Value.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC3Value.UseMnemonic = false;
            // 
            // lblMDC3
            // 
            this.lblMDC3.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC3.Location = new System.Drawing.Point(691, 3);
            this.lblMDC3.Name = "lblMDC3";
            this.lblMDC3.Size = new System.Drawing.Size(145, 19);
            this.lblMDC3.TabIndex = 156;
            this.lblMDC3.Text = "#MDC3 - aPeak#";
            this.lblMDC3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC3.UseMnemonic = false;
            // 
            // lblMDC2Value
            // 
            this.lblMDC2Value.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC2Value.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC2Value.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Standard;
            this.lblMDC2Value.Location = new System.Drawing.Point(463, 28);
            this.lblMDC2Value.Name = "lblMDC2Value";
            this.lblMDC2Value.Size = new System.Drawing.Size(145, 20);
            this.lblMDC2Value.TabIndex = 155;
            this.lblMDC2Value.Text = "#-/-#";
            this.lblMDC2Value.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC2Value.UseMnemonic = false;
            // 
            // lblMDC2
            // 
            this.lblMDC2.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC2.Location = new System.Drawing.Point(463, 3);
            this.lblMDC2.Name = "lblMDC2";
            this.lblMDC2.Size = new System.Drawing.Size(145, 19);
            this.lblMDC2.TabIndex = 154;
            this.lblMDC2.Text = "#MDC2 - aRMS#";
            this.lblMDC2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC2.UseMnemonic = false;
            // 
            // lblProcessData
            // 
            this.lblProcessData.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblProcessData.Location = new System.Drawing.Point(3, 0);
            this.lblProcessData.Name = "lblProcessData";
            this.lblProcessData.Size = new System.Drawing.Size(187, 24);
            this.lblProcessData.TabIndex = 149;
            this.lblProcessData.Text = "#Process data#";
            this.lblProcessData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblProcessData.UseMnemonic = false;
            // 
            // panelMaintenance
            // 
            this.panelMaintenance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(200)))), ((int)(((byte)(230)))));
            this.panelMaintenance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelMaintenance.Controls.Add(this.lblCommissioning1);
            this.panelMaintenance.Controls.Add(this.panelMDC1MaintenanceMonitor);
            this.panelMaintenance.Controls.Add(this.panelMDC2MaintenanceMonitor);
            this.panelMaintenance.Controls.Add(this.panelMDC3MaintenanceMonitor);
            this.panelMaintenance.Controls.Add(this.panelMDC4MaintenanceMonitor);
            this.panelMaintenance.Controls.Add(this.lblTimeSinceMaintenanceResetValue);
            this.panelMaintenance.Controls.Add(this.lblTimeSinceMaintenanceReset);
            this.panelMaintenance.Controls.Add(this.btMaintenanceReset);
            this.panelMaintenance.Controls.Add(this.lblMaintenanceMonitor);
            this.panelMaintenance.Location = new System.Drawing.Point(3, 111);
            this.panelMaintenance.Name = "panelMaintenance";
            this.panelMaintenance.Size = new System.Drawing.Size(1118, 172);
            this.panelMaintenance.TabIndex = 88;
            // 
            // lblCommissioning1
            // 
            this.lblCommissioning1.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblCommissioning1.Location = new System.Drawing.Point(3, 22);
            this.lblCommissioning1.Name = "lblCommissioning1";
            this.lblCommissioning1.Size = new System.Drawing.Size(262, 16);
            this.lblCommissioning1.TabIndex = 170;
            this.lblCommissioning1.Text = "#Data since last Maintenance reset#";
            this.lblCommissioning1.UseMnemonic = false;
            // 
            // panelMDC1MaintenanceMonitor
            // 
            this.panelMDC1MaintenanceMonitor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelMDC1MaintenanceMonitor.Controls.Add(this.lblMDC1OverrunTimeValue);
            this.panelMDC1MaintenanceMonitor.Controls.Add(this.lblMDC1OverrunTime);
            this.panelMDC1MaintenanceMonitor.Controls.Add(this.lblMDC1OverrunCountValue);
            this.panelMDC1MaintenanceMonitor.Controls.Add(this.lblMDC1OverrunCount);
            this.panelMDC1MaintenanceMonitor.Location = new System.Drawing.Point(193, 44);
            this.panelMDC1MaintenanceMonitor.Name = "panelMDC1MaintenanceMonitor";
            this.panelMDC1MaintenanceMonitor.Size = new System.Drawing.Size(215, 117);
            this.panelMDC1MaintenanceMonitor.TabIndex = 169;
            // 
            // lblMDC1OverrunTimeValue
            // 
            this.lblMDC1OverrunTimeValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC1OverrunTimeValue.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC1OverrunTimeValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Standard;
            this.lblMDC1OverrunTimeValue.Location = new System.Drawing.Point(32, 80);
            this.lblMDC1OverrunTimeValue.Name = "lblMDC1OverrunTimeValue";
            this.lblMDC1OverrunTimeValue.Size = new System.Drawing.Size(148, 20);
            this.lblMDC1OverrunTimeValue.TabIndex = 165;
            this.lblMDC1OverrunTimeValue.Text = "#-/-#";
            this.lblMDC1OverrunTimeValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC1OverrunTimeValue.UseMnemonic = false;
            // 
            // lblMDC1OverrunTime
            // 
            this.lblMDC1OverrunTime.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC1OverrunTime.Location = new System.Drawing.Point(32, 55);
            this.lblMDC1OverrunTime.Name = "lblMDC1OverrunTime";
            this.lblMDC1OverrunTime.Size = new System.Drawing.Size(148, 19);
            this.lblMDC1OverrunTime.TabIndex = 164;
            this.lblMDC1OverrunTime.Text = "#vRMS Overrun Time#";
            this.lblMDC1OverrunTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC1OverrunTime.UseMnemonic = false;
            // 
            // lblMDC1OverrunCountValue
            // 
            this.lblMDC1OverrunCountValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC1OverrunCountValue.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC1OverrunCountValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Standard;
            this.lblMDC1OverrunCountValue.Location = new System.Drawing.Point(33, 29);
            this.lblMDC1OverrunCountValue.Name = "lblMDC1OverrunCountValue";
            this.lblMDC1OverrunCountValue.Size = new System.Drawing.Size(148, 20);
            this.lblMDC1OverrunCountValue.TabIndex = 163;
            this.lblMDC1OverrunCountValue.Text = "#-/-#";
            this.lblMDC1OverrunCountValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC1OverrunCountValue.UseMnemonic = false;
            // 
            // lblMDC1OverrunCount
            // 
            this.lblMDC1OverrunCount.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC1OverrunCount.Location = new System.Drawing.Point(32, 4);
            this.lblMDC1OverrunCount.Name = "lblMDC1OverrunCount";
            this.lblMDC1OverrunCount.Size = new System.Drawing.Size(148, 19);
            this.lblMDC1OverrunCount.TabIndex = 162;
            this.lblMDC1OverrunCount.Text = "#vRMS Overrun Count#";
            this.lblMDC1OverrunCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC1OverrunCount.UseMnemonic = false;
            // 
            // panelMDC2MaintenanceMonitor
            // 
            this.panelMDC2MaintenanceMonitor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelMDC2MaintenanceMonitor.Controls.Add(this.lblMDC2OverrunTimeValue);
            this.panelMDC2MaintenanceMonitor.Controls.Add(this.lblMDC2OverrunTime);
            this.panelMDC2MaintenanceMonitor.Controls.Add(this.lblMDC2OverrunCountValue);
            this.panelMDC2MaintenanceMonitor.Controls.Add(this.lblMDC2OverrunCount);
            this.panelMDC2MaintenanceMonitor.Location = new System.Drawing.Point(429, 44);
            this.panelMDC2MaintenanceMonitor.Name = "panelMDC2MaintenanceMonitor";
            this.panelMDC2MaintenanceMonitor.Size = new System.Drawing.Size(215, 117);
            this.panelMDC2MaintenanceMonitor.TabIndex = 168;
            // 
            // lblMDC2OverrunTimeValue
            // 
            this.lblMDC2OverrunTimeValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC2OverrunTimeValue.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC2OverrunTimeValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Standard;
            this.lblMDC2OverrunTimeValue.Location = new System.Drawing.Point(33, 80);
            this.lblMDC2OverrunTimeValue.Name = "lblMDC2OverrunTimeValue";
            this.lblMDC2OverrunTimeValue.Size = new System.Drawing.Size(145, 20);
            this.lblMDC2OverrunTimeValue.TabIndex = 165;
            this.lblMDC2OverrunTimeValue.Text = "#-/-#";
            this.lblMDC2OverrunTimeValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC2OverrunTimeValue.UseMnemonic = false;
            // 
            // lblMDC2OverrunTime
            // 
            this.lblMDC2OverrunTime.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC2OverrunTime.Location = new System.Drawing.Point(33, 55);
            this.lblMDC2OverrunTime.Name = "lblMDC2OverrunTime";
            this.lblMDC2OverrunTime.Size = new System.Drawing.Size(145, 19);
            this.lblMDC2OverrunTime.TabIndex = 164;
            this.lblMDC2OverrunTime.Text = "#vRMS Overrun Time#";
            this.lblMDC2OverrunTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC2OverrunTime.UseMnemonic = false;
            // 
            // lblMDC2OverrunCountValue
            // 
            this.lblMDC2OverrunCountValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC2OverrunCountValue.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC2OverrunCountValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Standard;
            this.lblMDC2OverrunCountValue.Location = new System.Drawing.Point(33, 29);
            this.lblMDC2OverrunCountValue.Name = "lblMDC2OverrunCountValue";
            this.lblMDC2OverrunCountValue.Size = new System.Drawing.Size(145, 20);
            this.lblMDC2OverrunCountValue.TabIndex = 163;
            this.lblMDC2OverrunCountValue.Text = "#-/-#";
            this.lblMDC2OverrunCountValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC2OverrunCountValue.UseMnemonic = false;
            // 
            // lblMDC2OverrunCount
            // 
            this.lblMDC2OverrunCount.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC2OverrunCount.Location = new System.Drawing.Point(33, 4);
            this.lblMDC2OverrunCount.Name = "lblMDC2OverrunCount";
            this.lblMDC2OverrunCount.Size = new System.Drawing.Size(145, 19);
            this.lblMDC2OverrunCount.TabIndex = 162;
            this.lblMDC2OverrunCount.Text = "#vRMS Overrun Count#";
            this.lblMDC2OverrunCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC2OverrunCount.UseMnemonic = false;
            // 
            // panelMDC3MaintenanceMonitor
            // 
            this.panelMDC3MaintenanceMonitor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelMDC3MaintenanceMonitor.Controls.Add(this.lblMDC3OverrunTimeValue);
            this.panelMDC3MaintenanceMonitor.Controls.Add(this.lblMDC3OverrunTime);
            this.panelMDC3MaintenanceMonitor.Controls.Add(this.lblMDC3OverrunCountValue);
            this.panelMDC3MaintenanceMonitor.Controls.Add(this.lblMDC3OverrunCount);
            this.panelMDC3MaintenanceMonitor.Location = new System.Drawing.Point(656, 44);
            this.panelMDC3MaintenanceMonitor.Name = "panelMDC3MaintenanceMonitor";
            this.panelMDC3MaintenanceMonitor.Size = new System.Drawing.Size(215, 117);
            this.panelMDC3MaintenanceMonitor.TabIndex = 167;
            // 
            // lblMDC3OverrunTimeValue
            // 
            this.lblMDC3OverrunTimeValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC3OverrunTimeValue.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC3OverrunTimeValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Standard;
            this.lblMDC3OverrunTimeValue.Location = new System.Drawing.Point(33, 80);
            this.lblMDC3OverrunTimeValue.Name = "lblMDC3OverrunTimeValue";
            this.lblMDC3OverrunTimeValue.Size = new System.Drawing.Size(145, 20);
            this.lblMDC3OverrunTimeValue.TabIndex = 165;
            this.lblMDC3OverrunTimeValue.Text = "#-/-#";
            this.lblMDC3OverrunTimeValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC3OverrunTimeValue.UseMnemonic = false;
            // 
            // lblMDC3OverrunTime
            // 
            this.lblMDC3OverrunTime.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC3OverrunTime.Location = new System.Drawing.Point(33, 55);
            this.lblMDC3OverrunTime.Name = "lblMDC3OverrunTime";
            this.lblMDC3OverrunTime.Size = new System.Drawing.Size(145, 19);
            this.lblMDC3OverrunTime.TabIndex = 164;
            this.lblMDC3OverrunTime.Text = "#vRMS Overrun Time#";
            this.lblMDC3OverrunTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC3OverrunTime.UseMnemonic = false;
            // 
            // lblMDC3OverrunCountValue
            // 
            this.lblMDC3OverrunCountValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC3OverrunCountValue.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC3OverrunCountValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Standard;
            this.lblMDC3OverrunCountValue.Location = new System.Drawing.Point(33, 29);
            this.lblMDC3OverrunCountValue.Name = "lblMDC3OverrunCountValue";
            this.lblMDC3OverrunCountValue.Size = new System.Drawing.Size(145, 20);
            this.lblMDC3OverrunCountValue.TabIndex = 163;
            this.lblMDC3OverrunCountValue.Text = "#-/-#";
            this.lblMDC3OverrunCountValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC3OverrunCountValue.UseMnemonic = false;
            // 
            // lblMDC3OverrunCount
            // 
            this.lblMDC3OverrunCount.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC3OverrunCount.Location = new System.Drawing.Point(33, 4);
            this.lblMDC3OverrunCount.Name = "lblMDC3OverrunCount";
            this.lblMDC3OverrunCount.Size = new System.Drawing.Size(145, 19);
            this.lblMDC3OverrunCount.TabIndex = 162;
            this.lblMDC3OverrunCount.Text = "#vRMS Overrun Count#";
            this.lblMDC3OverrunCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC3OverrunCount.UseMnemonic = false;
            // 
            // panelMDC4MaintenanceMonitor
            // 
            this.panelMDC4MaintenanceMonitor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelMDC4MaintenanceMonitor.Controls.Add(this.lblMDC4OverrunTimeValue);
            this.panelMDC4MaintenanceMonitor.Controls.Add(this.lblMDC4OverrunTime);
            this.panelMDC4MaintenanceMonitor.Controls.Add(this.lblMDC4OverrunCountValue);
            this.panelMDC4MaintenanceMonitor.Controls.Add(this.lblMDC4OverrunCount);
            this.panelMDC4MaintenanceMonitor.Location = new System.Drawing.Point(889, 44);
            this.panelMDC4MaintenanceMonitor.Name = "panelMDC4MaintenanceMonitor";
            this.panelMDC4MaintenanceMonitor.Size = new System.Drawing.Size(215, 117);
            this.panelMDC4MaintenanceMonitor.TabIndex = 166;
            // 
            // lblMDC4OverrunTimeValue
            // 
            this.lblMDC4OverrunTimeValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC4OverrunTimeValue.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC4OverrunTimeValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Standard;
            this.lblMDC4OverrunTimeValue.Location = new System.Drawing.Point(33, 80);
            this.lblMDC4OverrunTimeValue.Name = "lblMDC4OverrunTimeValue";
            this.lblMDC4OverrunTimeValue.Size = new System.Drawing.Size(145, 20);
            this.lblMDC4OverrunTimeValue.TabIndex = 165;
            this.lblMDC4OverrunTimeValue.Text = "#-/-#";
            this.lblMDC4OverrunTimeValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC4OverrunTimeValue.UseMnemonic = false;
            // 
            // lblMDC4OverrunTime
            // 
            this.lblMDC4OverrunTime.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC4OverrunTime.Location = new System.Drawing.Point(19, 55);
            this.lblMDC4OverrunTime.Name = "lblMDC4OverrunTime";
            this.lblMDC4OverrunTime.Size = new System.Drawing.Size(174, 19);
            this.lblMDC4OverrunTime.TabIndex = 164;
            this.lblMDC4OverrunTime.Text = "#vRMS Overrun Time#";
            this.lblMDC4OverrunTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC4OverrunTime.UseMnemonic = false;
            // 
            // lblMDC4OverrunCountValue
            // 
            this.lblMDC4OverrunCountValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC4OverrunCountValue.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC4OverrunCountValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Standard;
            this.lblMDC4OverrunCountValue.Location = new System.Drawing.Point(33, 29);
            this.lblMDC4OverrunCountValue.Name = "lblMDC4OverrunCountValue";
            this.lblMDC4OverrunCountValue.Size = new System.Drawing.Size(145, 20);
            this.lblMDC4OverrunCountValue.TabIndex = 163;
            this.lblMDC4OverrunCountValue.Text = "#-/-#";
            this.lblMDC4OverrunCountValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC4OverrunCountValue.UseMnemonic = false;
            // 
            // lblMDC4OverrunCount
            // 
            this.lblMDC4OverrunCount.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC4OverrunCount.Location = new System.Drawing.Point(19, 4);
            this.lblMDC4OverrunCount.Name = "lblMDC4OverrunCount";
            this.lblMDC4OverrunCount.Size = new System.Drawing.Size(174, 19);
            this.lblMDC4OverrunCount.TabIndex = 162;
            this.lblMDC4OverrunCount.Text = "#Temperature Overrun Count#";
            this.lblMDC4OverrunCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC4OverrunCount.UseMnemonic = false;
            // 
            // lblTimeSinceMaintenanceResetValue
            // 
            this.lblTimeSinceMaintenanceResetValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblTimeSinceMaintenanceResetValue.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblTimeSinceMaintenanceResetValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Standard;
            this.lblTimeSinceMaintenanceResetValue.Location = new System.Drawing.Point(21, 141);
            this.lblTimeSinceMaintenanceResetValue.Name = "lblTimeSinceMaintenanceResetValue";
            this.lblTimeSinceMaintenanceResetValue.Size = new System.Drawing.Size(116, 20);
            this.lblTimeSinceMaintenanceResetValue.TabIndex = 163;
            this.lblTimeSinceMaintenanceResetValue.Text = "#-/-#";
            this.lblTimeSinceMaintenanceResetValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTimeSinceMaintenanceResetValue.UseMnemonic = false;
            // 
            // lblTimeSinceMaintenanceReset
            // 
            this.lblTimeSinceMaintenanceReset.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblTimeSinceMaintenanceReset.Location = new System.Drawing.Point(3, 95);
            this.lblTimeSinceMaintenanceReset.Name = "lblTimeSinceMaintenanceReset";
            this.lblTimeSinceMaintenanceReset.Size = new System.Drawing.Size(154, 46);
            this.lblTimeSinceMaintenanceReset.TabIndex = 162;
            this.lblTimeSinceMaintenanceReset.Text = "#Time since Maintenance Reset#";
            this.lblTimeSinceMaintenanceReset.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTimeSinceMaintenanceReset.UseMnemonic = false;
            // 
            // btMaintenanceReset
            // 
            this.btMaintenanceReset.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(180)))), ((int)(((byte)(210)))));
            this.btMaintenanceReset.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(68)))), ((int)(((byte)(80)))));
            this.btMaintenanceReset.Location = new System.Drawing.Point(21, 44);
            this.btMaintenanceReset.Name = "btMaintenanceReset";
            this.btMaintenanceReset.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btMaintenanceReset.Size = new System.Drawing.Size(118, 48);
            this.btMaintenanceReset.TabIndex = 151;
            this.btMaintenanceReset.Text = "#Maintenance Reset#";
            this.btMaintenanceReset.UseVisualStyleBackColor = false;
            this.btMaintenanceReset.ValueColor = System.Drawing.Color.Empty;
            // 
            // lblMaintenanceMonitor
            // 
            this.lblMaintenanceMonitor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblMaintenanceMonitor.Location = new System.Drawing.Point(3, 0);
            this.lblMaintenanceMonitor.Name = "lblMaintenanceMonitor";
            this.lblMaintenanceMonitor.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblMaintenanceMonitor.Size = new System.Drawing.Size(226, 22);
            this.lblMaintenanceMonitor.TabIndex = 150;
            this.lblMaintenanceMonitor.Text = "#Maintenance Monitor#";
            this.lblMaintenanceMonitor.UseMnemonic = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(200)))), ((int)(((byte)(170)))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lblCommissioning2);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.lblMaintenanceStatusDiagnosis);
            this.panel1.Location = new System.Drawing.Point(3, 375);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1118, 142);
            this.panel1.TabIndex = 170;
            // 
            // lblCommissioning2
            // 
            this.lblCommissioning2.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblCommissioning2.Location = new System.Drawing.Point(3, 37);
            this.lblCommissioning2.Name = "lblCommissioning2";
            this.lblCommissioning2.Size = new System.Drawing.Size(183, 18);
            this.lblCommissioning2.TabIndex = 170;
            this.lblCommissioning2.Text = "#Data since last Maintenance reset#";
            this.lblCommissioning2.UseMnemonic = false;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.lblMDC1TimeAlarmValue);
            this.panel2.Controls.Add(this.lblMDC1TimeAlarm);
            this.panel2.Controls.Add(this.lblMDC1CountAlarmValue);
            this.panel2.Controls.Add(this.lblMDC1CountAlarm);
            this.panel2.Location = new System.Drawing.Point(192, 16);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(215, 110);
            this.panel2.TabIndex = 169;
            // 
            // lblMDC1TimeAlarmValue
            // 
            this.lblMDC1TimeAlarmValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC1TimeAlarmValue.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC1TimeAlarmValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Boolean;
            this.lblMDC1TimeAlarmValue.Location = new System.Drawing.Point(32, 80);
            this.lblMDC1TimeAlarmValue.Name = "lblMDC1TimeAlarmValue";
            this.lblMDC1TimeAlarmValue.Size = new System.Drawing.Size(148, 20);
            this.lblMDC1TimeAlarmValue.TabIndex = 165;
            this.lblMDC1TimeAlarmValue.Text = "#-/-#";
            this.lblMDC1TimeAlarmValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC1TimeAlarmValue.UseMnemonic = false;
            // 
            // lblMDC1TimeAlarm
            // 
            this.lblMDC1TimeAlarm.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC1TimeAlarm.Location = new System.Drawing.Point(32, 55);
            this.lblMDC1TimeAlarm.Name = "lblMDC1TimeAlarm";
            this.lblMDC1TimeAlarm.Size = new System.Drawing.Size(145, 19);
            this.lblMDC1TimeAlarm.TabIndex = 164;
            this.lblMDC1TimeAlarm.Text = "#vRMS Overrun Time#";
            this.lblMDC1TimeAlarm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC1TimeAlarm.UseMnemonic = false;
            // 
            // lblMDC1CountAlarmValue
            // 
            this.lblMDC1CountAlarmValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC1CountAlarmValue.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC1CountAlarmValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Boolean;
            this.lblMDC1CountAlarmValue.Location = new System.Drawing.Point(32, 29);
            this.lblMDC1CountAlarmValue.Name = "lblMDC1CountAlarmValue";
            this.lblMDC1CountAlarmValue.Size = new System.Drawing.Size(148, 20);
            this.lblMDC1CountAlarmValue.TabIndex = 163;
            this.lblMDC1CountAlarmValue.Text = "#-/-#";
            this.lblMDC1CountAlarmValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC1CountAlarmValue.UseMnemonic = false;
            // 
            // lblMDC1CountAlarm
            // 
            this.lblMDC1CountAlarm.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC1CountAlarm.Location = new System.Drawing.Point(32, 4);
            this.lblMDC1CountAlarm.Name = "lblMDC1CountAlarm";
            this.lblMDC1CountAlarm.Size = new System.Drawing.Size(148, 19);
            this.lblMDC1CountAlarm.TabIndex = 162;
            this.lblMDC1CountAlarm.Text = "#vRMS Overrun Count#";
            this.lblMDC1CountAlarm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC1CountAlarm.UseMnemonic = false;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.lblMDC2TimeAlarmValue);
            this.panel3.Controls.Add(this.lblMDC2TimeAlarm);
            this.panel3.Controls.Add(this.lblMDC2CountAlarmValue);
            this.panel3.Controls.Add(this.lblMDC2CountAlarm);
            this.panel3.Location = new System.Drawing.Point(429, 16);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(215, 110);
            this.panel3.TabIndex = 168;
            // 
            // lblMDC2TimeAlarmValue
            // 
            this.lblMDC2TimeAlarmValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC2TimeAlarmValue.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC2TimeAlarmValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Boolean;
            this.lblMDC2TimeAlarmValue.Location = new System.Drawing.Point(33, 80);
            this.lblMDC2TimeAlarmValue.Name = "lblMDC2TimeAlarmValue";
            this.lblMDC2TimeAlarmValue.Size = new System.Drawing.Size(145, 20);
            this.lblMDC2TimeAlarmValue.TabIndex = 165;
            this.lblMDC2TimeAlarmValue.Text = "#-/-#";
            this.lblMDC2TimeAlarmValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC2TimeAlarmValue.UseMnemonic = false;
            // 
            // lblMDC2TimeAlarm
            // 
            this.lblMDC2TimeAlarm.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC2TimeAlarm.Location = new System.Drawing.Point(33, 55);
            this.lblMDC2TimeAlarm.Name = "lblMDC2TimeAlarm";
            this.lblMDC2TimeAlarm.Size = new System.Drawing.Size(145, 19);
            this.lblMDC2TimeAlarm.TabIndex = 164;
            this.lblMDC2TimeAlarm.Text = "#vRMS Overrun Time#";
            this.lblMDC2TimeAlarm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC2TimeAlarm.UseMnemonic = false;
            // 
            // lblMDC2CountAlarmValue
            // 
            this.lblMDC2CountAlarmValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC2CountAlarmValue.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC2CountAlarmValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Boolean;
            this.lblMDC2CountAlarmValue.Location = new System.Drawing.Point(33, 29);
            this.lblMDC2CountAlarmValue.Name = "lblMDC2CountAlarmValue";
            this.lblMDC2CountAlarmValue.Size = new System.Drawing.Size(145, 20);
            this.lblMDC2CountAlarmValue.TabIndex = 163;
            this.lblMDC2CountAlarmValue.Text = "#-/-#";
            this.lblMDC2CountAlarmValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC2CountAlarmValue.UseMnemonic = false;
            // 
            // lblMDC2CountAlarm
            // 
            this.lblMDC2CountAlarm.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC2CountAlarm.Location = new System.Drawing.Point(33, 4);
            this.lblMDC2CountAlarm.Name = "lblMDC2CountAlarm";
            this.lblMDC2CountAlarm.Size = new System.Drawing.Size(145, 19);
            this.lblMDC2CountAlarm.TabIndex = 162;
            this.lblMDC2CountAlarm.Text = "#vRMS Overrun Count#";
            this.lblMDC2CountAlarm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC2CountAlarm.UseMnemonic = false;
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.lblMDC3TimeAlarmValue);
            this.panel4.Controls.Add(this.lblMDC3TimeAlarm);
            this.panel4.Controls.Add(this.lblMDC3CountAlarmValue);
            this.panel4.Controls.Add(this.lblMDC3CountAlarm);
            this.panel4.Location = new System.Drawing.Point(656, 16);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(215, 110);
            this.panel4.TabIndex = 167;
            // 
            // lblMDC3TimeAlarmValue
            // 
            this.lblMDC3TimeAlarmValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC3TimeAlarmValue.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC3TimeAlarmValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Boolean;
            this.lblMDC3TimeAlarmValue.Location = new System.Drawing.Point(33, 80);
            this.lblMDC3TimeAlarmValue.Name = "lblMDC3TimeAlarmValue";
            this.lblMDC3TimeAlarmValue.Size = new System.Drawing.Size(145, 20);
            this.lblMDC3TimeAlarmValue.TabIndex = 165;
            this.lblMDC3TimeAlarmValue.Text = "#-/-#";
            this.lblMDC3TimeAlarmValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC3TimeAlarmValue.UseMnemonic = false;
            // 
            // lblMDC3TimeAlarm
            // 
            this.lblMDC3TimeAlarm.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC3TimeAlarm.Location = new System.Drawing.Point(33, 55);
            this.lblMDC3TimeAlarm.Name = "lblMDC3TimeAlarm";
            this.lblMDC3TimeAlarm.Size = new System.Drawing.Size(145, 19);
            this.lblMDC3TimeAlarm.TabIndex = 164;
            this.lblMDC3TimeAlarm.Text = "#vRMS Overrun Time#";
            this.lblMDC3TimeAlarm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC3TimeAlarm.UseMnemonic = false;
            // 
            // lblMDC3CountAlarmValue
            // 
            this.lblMDC3CountAlarmValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC3CountAlarmValue.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC3CountAlarmValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Boolean;
            this.lblMDC3CountAlarmValue.Location = new System.Drawing.Point(33, 29);
            this.lblMDC3CountAlarmValue.Name = "lblMDC3CountAlarmValue";
            this.lblMDC3CountAlarmValue.Size = new System.Drawing.Size(145, 20);
            this.lblMDC3CountAlarmValue.TabIndex = 163;
            this.lblMDC3CountAlarmValue.Text = "#-/-#";
            this.lblMDC3CountAlarmValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC3CountAlarmValue.UseMnemonic = false;
            // 
            // lblMDC3CountAlarm
            // 
            this.lblMDC3CountAlarm.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC3CountAlarm.Location = new System.Drawing.Point(33, 4);
            this.lblMDC3CountAlarm.Name = "lblMDC3CountAlarm";
            this.lblMDC3CountAlarm.Size = new System.Drawing.Size(145, 19);
            this.lblMDC3CountAlarm.TabIndex = 162;
            this.lblMDC3CountAlarm.Text = "#vRMS Overrun Count#";
            this.lblMDC3CountAlarm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC3CountAlarm.UseMnemonic = false;
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.lblMDC4TimeAlarmValue);
            this.panel5.Controls.Add(this.lblMDC4TimeAlarm);
            this.panel5.Controls.Add(this.lblMDC4CountAlarmValue);
            this.panel5.Controls.Add(this.lblMDC4CountAlarm);
            this.panel5.Location = new System.Drawing.Point(889, 16);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(215, 110);
            this.panel5.TabIndex = 166;
            // 
            // lblMDC4TimeAlarmValue
            // 
            this.lblMDC4TimeAlarmValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC4TimeAlarmValue.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC4TimeAlarmValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Boolean;
            this.lblMDC4TimeAlarmValue.Location = new System.Drawing.Point(33, 80);
            this.lblMDC4TimeAlarmValue.Name = "lblMDC4TimeAlarmValue";
            this.lblMDC4TimeAlarmValue.Size = new System.Drawing.Size(145, 20);
            this.lblMDC4TimeAlarmValue.TabIndex = 165;
            this.lblMDC4TimeAlarmValue.Text = "#-/-#";
            this.lblMDC4TimeAlarmValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC4TimeAlarmValue.UseMnemonic = false;
            // 
            // lblMDC4TimeAlarm
            // 
            this.lblMDC4TimeAlarm.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC4TimeAlarm.Location = new System.Drawing.Point(19, 55);
            this.lblMDC4TimeAlarm.Name = "lblMDC4TimeAlarm";
            this.lblMDC4TimeAlarm.Size = new System.Drawing.Size(174, 19);
            this.lblMDC4TimeAlarm.TabIndex = 164;
            this.lblMDC4TimeAlarm.Text = "#vRMS Overrun Time#";
            this.lblMDC4TimeAlarm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC4TimeAlarm.UseMnemonic = false;
            // 
            // lblMDC4CountAlarmValue
            // 
            this.lblMDC4CountAlarmValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMDC4CountAlarmValue.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMDC4CountAlarmValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Boolean;
            this.lblMDC4CountAlarmValue.Location = new System.Drawing.Point(33, 29);
            this.lblMDC4CountAlarmValue.Name = "lblMDC4CountAlarmValue";
            this.lblMDC4CountAlarmValue.Size = new System.Drawing.Size(145, 20);
            this.lblMDC4CountAlarmValue.TabIndex = 163;
            this.lblMDC4CountAlarmValue.Text = "#-/-#";
            this.lblMDC4CountAlarmValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC4CountAlarmValue.UseMnemonic = false;
            // 
            // lblMDC4CountAlarm
            // 
            this.lblMDC4CountAlarm.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMDC4CountAlarm.Location = new System.Drawing.Point(19, 4);
            this.lblMDC4CountAlarm.Name = "lblMDC4CountAlarm";
            this.lblMDC4CountAlarm.Size = new System.Drawing.Size(174, 19);
            this.lblMDC4CountAlarm.TabIndex = 162;
            this.lblMDC4CountAlarm.Text = "#Temperature Overrun Count#";
            this.lblMDC4CountAlarm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMDC4CountAlarm.UseMnemonic = false;
            // 
            // lblMaintenanceStatusDiagnosis
            // 
            this.lblMaintenanceStatusDiagnosis.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblMaintenanceStatusDiagnosis.Location = new System.Drawing.Point(3, 0);
            this.lblMaintenanceStatusDiagnosis.Name = "lblMaintenanceStatusDiagnosis";
            this.lblMaintenanceStatusDiagnosis.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblMaintenanceStatusDiagnosis.Size = new System.Drawing.Size(184, 36);
            this.lblMaintenanceStatusDiagnosis.TabIndex = 150;
            this.lblMaintenanceStatusDiagnosis.Text = "#Maintenance Status Diagnosis#";
            this.lblMaintenanceStatusDiagnosis.UseMnemonic = false;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(149)))), ((int)(((byte)(206)))), ((int)(((byte)(188)))));
            this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel6.Controls.Add(this.ctrlEventWarningMaintenanceRequest);
            this.panel6.Controls.Add(this.lblMaintenanceWarningValue);
            this.panel6.Controls.Add(this.lblMaintenanceWarning);
            this.panel6.Controls.Add(this.lblProcessData1);
            this.panel6.Location = new System.Drawing.Point(3, 555);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(1118, 62);
            this.panel6.TabIndex = 171;
            // 
            // lblMaintenanceWarningValue
            // 
            this.lblMaintenanceWarningValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(236)))), ((int)(((byte)(218)))));
            this.lblMaintenanceWarningValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMaintenanceWarningValue.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.lblMaintenanceWarningValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Boolean;
            this.lblMaintenanceWarningValue.Location = new System.Drawing.Point(616, 28);
            this.lblMaintenanceWarningValue.Name = "lblMaintenanceWarningValue";
            this.lblMaintenanceWarningValue.Size = new System.Drawing.Size(50, 23);
            this.lblMaintenanceWarningValue.TabIndex = 155;
            this.lblMaintenanceWarningValue.Text = "#-/-#";
            this.lblMaintenanceWarningValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMaintenanceWarningValue.UseMnemonic = false;
            // 
            // lblMaintenanceWarning
            // 
            this.lblMaintenanceWarning.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblMaintenanceWarning.Location = new System.Drawing.Point(451, 30);
            this.lblMaintenanceWarning.Name = "lblMaintenanceWarning";
            this.lblMaintenanceWarning.Size = new System.Drawing.Size(154, 19);
            this.lblMaintenanceWarning.TabIndex = 154;
            this.lblMaintenanceWarning.Text = "#Maintenance Warning#";
            this.lblMaintenanceWarning.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMaintenanceWarning.UseMnemonic = false;
            // 
            // lblProcessData1
            // 
            this.lblProcessData1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblProcessData1.Location = new System.Drawing.Point(3, 0);
            this.lblProcessData1.Name = "lblProcessData1";
            this.lblProcessData1.Size = new System.Drawing.Size(187, 24);
            this.lblProcessData1.TabIndex = 149;
            this.lblProcessData1.Text = "#Process data#";
            this.lblProcessData1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblProcessData1.UseMnemonic = false;
            // 
            // ctrlArrow1
            // 
            this.ctrlArrow1.ForeColor = System.Drawing.Color.LightGray;
            this.ctrlArrow1.Location = new System.Drawing.Point(275, 98);
            this.ctrlArrow1.Name = "ctrlArrow1";
            this.ctrlArrow1.Rotation = SELBERO.PF.BaseUi.UI.Controls.enumArrowRotation.down;
            this.ctrlArrow1.Size = new System.Drawing.Size(46, 52);
            this.ctrlArrow1.TabIndex = 175;
            // 
            // ctrlArrow2
            // 
            this.ctrlArrow2.ForeColor = System.Drawing.Color.LightGray;
            this.ctrlArrow2.Location = new System.Drawing.Point(508, 98);
            this.ctrlArrow2.Name = "ctrlArrow2";
            this.ctrlArrow2.Rotation = SELBERO.PF.BaseUi.UI.Controls.enumArrowRotation.down;
            this.ctrlArrow2.Size = new System.Drawing.Size(46, 52);
            this.ctrlArrow2.TabIndex = 176;
            // 
            // ctrlArrow3
            // 
            this.ctrlArrow3.ForeColor = System.Drawing.Color.LightGray;
            this.ctrlArrow3.Location = new System.Drawing.Point(729, 98);
            this.ctrlArrow3.Name = "ctrlArrow3";
            this.ctrlArrow3.Rotation = SELBERO.PF.BaseUi.UI.Controls.enumArrowRotation.down;
            this.ctrlArrow3.Size = new System.Drawing.Size(46, 52);
            this.ctrlArrow3.TabIndex = 177;
            // 
            // ctrlArrow4
            // 
            this.ctrlArrow4.ForeColor = System.Drawing.Color.LightGray;
            this.ctrlArrow4.Location = new System.Drawing.Point(969, 98);
            this.ctrlArrow4.Name = "ctrlArrow4";
            this.ctrlArrow4.Rotation = SELBERO.PF.BaseUi.UI.Controls.enumArrowRotation.down;
            this.ctrlArrow4.Size = new System.Drawing.Size(46, 55);
            this.ctrlArrow4.TabIndex = 178;
            // 
            // ctrlDashedArrow1
            // 
            this.ctrlDashedArrow1.ArrowStart = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.BottomCenter;
            this.ctrlDashedArrow1.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow1.Location = new System.Drawing.Point(197, 248);
            this.ctrlDashedArrow1.Name = "ctrlDashedArrow1";
            this.ctrlDashedArrow1.Size = new System.Drawing.Size(33, 56);
            this.ctrlDashedArrow1.TabIndex = 179;
            // 
            // ctrlDashedArrow2
            // 
            this.ctrlDashedArrow2.ArrowStart = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.TopCenter;
            this.ctrlDashedArrow2.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow2.Location = new System.Drawing.Point(379, 195);
            this.ctrlDashedArrow2.Name = "ctrlDashedArrow2";
            this.ctrlDashedArrow2.Size = new System.Drawing.Size(33, 109);
            this.ctrlDashedArrow2.TabIndex = 180;
            // 
            // ctrlDashedArrow3
            // 
            this.ctrlDashedArrow3.ArrowEnd = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.BottomRight;
            this.ctrlDashedArrow3.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow3.Location = new System.Drawing.Point(197, 360);
            this.ctrlDashedArrow3.Name = "ctrlDashedArrow3";
            this.ctrlDashedArrow3.Size = new System.Drawing.Size(33, 128);
            this.ctrlDashedArrow3.TabIndex = 181;
            // 
            // ctrlDashedArrow4
            // 
            this.ctrlDashedArrow4.ArrowEnd = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.BottomLeft;
            this.ctrlDashedArrow4.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow4.Location = new System.Drawing.Point(379, 360);
            this.ctrlDashedArrow4.Name = "ctrlDashedArrow4";
            this.ctrlDashedArrow4.Size = new System.Drawing.Size(33, 75);
            this.ctrlDashedArrow4.TabIndex = 182;
            // 
            // lblOr
            // 
            this.lblOr.BackColor = System.Drawing.Color.LightGray;
            this.lblOr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblOr.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblOr.Location = new System.Drawing.Point(620, 525);
            this.lblOr.Name = "lblOr";
            this.lblOr.Size = new System.Drawing.Size(50, 23);
            this.lblOr.TabIndex = 183;
            this.lblOr.Text = "or";
            this.lblOr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ctrlDashedArrow5
            // 
            this.ctrlDashedArrow5.ArrowEnd = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.BottomLeft;
            this.ctrlDashedArrow5.ArrowStart = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.TopRight;
            this.ctrlDashedArrow5.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow5.Location = new System.Drawing.Point(679, 496);
            this.ctrlDashedArrow5.Name = "ctrlDashedArrow5";
            this.ctrlDashedArrow5.Size = new System.Drawing.Size(85, 43);
            this.ctrlDashedArrow5.TabIndex = 184;
            // 
            // ctrlDashedArrow6
            // 
            this.ctrlDashedArrow6.ArrowEnd = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.BottomLeft;
            this.ctrlDashedArrow6.ArrowShow = false;
            this.ctrlDashedArrow6.ArrowStart = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.TopRight;
            this.ctrlDashedArrow6.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow6.Location = new System.Drawing.Point(764, 496);
            this.ctrlDashedArrow6.Name = "ctrlDashedArrow6";
            this.ctrlDashedArrow6.Size = new System.Drawing.Size(234, 43);
            this.ctrlDashedArrow6.TabIndex = 185;
            // 
            // ctrlDashedArrow7
            // 
            this.ctrlDashedArrow7.ArrowEnd = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.BottomRight;
            this.ctrlDashedArrow7.ArrowStart = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.TopLeft;
            this.ctrlDashedArrow7.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow7.Location = new System.Drawing.Point(533, 496);
            this.ctrlDashedArrow7.Name = "ctrlDashedArrow7";
            this.ctrlDashedArrow7.Size = new System.Drawing.Size(76, 43);
            this.ctrlDashedArrow7.TabIndex = 186;
            // 
            // ctrlDashedArrow8
            // 
            this.ctrlDashedArrow8.ArrowEnd = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.BottomRight;
            this.ctrlDashedArrow8.ArrowShow = false;
            this.ctrlDashedArrow8.ArrowStart = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.TopLeft;
            this.ctrlDashedArrow8.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow8.Location = new System.Drawing.Point(285, 496);
            this.ctrlDashedArrow8.Name = "ctrlDashedArrow8";
            this.ctrlDashedArrow8.Size = new System.Drawing.Size(249, 43);
            this.ctrlDashedArrow8.TabIndex = 187;
            // 
            // ctrlDashedArrow9
            // 
            this.ctrlDashedArrow9.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow9.Location = new System.Drawing.Point(599, 551);
            this.ctrlDashedArrow9.Name = "ctrlDashedArrow9";
            this.ctrlDashedArrow9.Size = new System.Drawing.Size(91, 27);
            this.ctrlDashedArrow9.TabIndex = 181;
            // 
            // ctrlDashedArrow10
            // 
            this.ctrlDashedArrow10.ArrowStart = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.TopCenter;
            this.ctrlDashedArrow10.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow10.Location = new System.Drawing.Point(615, 195);
            this.ctrlDashedArrow10.Name = "ctrlDashedArrow10";
            this.ctrlDashedArrow10.Size = new System.Drawing.Size(33, 109);
            this.ctrlDashedArrow10.TabIndex = 186;
            // 
            // ctrlDashedArrow11
            // 
            this.ctrlDashedArrow11.ArrowEnd = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.BottomLeft;
            this.ctrlDashedArrow11.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow11.Location = new System.Drawing.Point(615, 360);
            this.ctrlDashedArrow11.Name = "ctrlDashedArrow11";
            this.ctrlDashedArrow11.Size = new System.Drawing.Size(33, 75);
            this.ctrlDashedArrow11.TabIndex = 188;
            // 
            // ctrlDashedArrow12
            // 
            this.ctrlDashedArrow12.ArrowEnd = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.BottomRight;
            this.ctrlDashedArrow12.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow12.Location = new System.Drawing.Point(433, 360);
            this.ctrlDashedArrow12.Name = "ctrlDashedArrow12";
            this.ctrlDashedArrow12.Size = new System.Drawing.Size(33, 128);
            this.ctrlDashedArrow12.TabIndex = 187;
            // 
            // ctrlDashedArrow13
            // 
            this.ctrlDashedArrow13.ArrowStart = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.BottomCenter;
            this.ctrlDashedArrow13.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow13.Location = new System.Drawing.Point(433, 248);
            this.ctrlDashedArrow13.Name = "ctrlDashedArrow13";
            this.ctrlDashedArrow13.Size = new System.Drawing.Size(33, 56);
            this.ctrlDashedArrow13.TabIndex = 185;
            // 
            // ctrlDashedArrow14
            // 
            this.ctrlDashedArrow14.ArrowStart = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.TopCenter;
            this.ctrlDashedArrow14.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow14.Location = new System.Drawing.Point(842, 195);
            this.ctrlDashedArrow14.Name = "ctrlDashedArrow14";
            this.ctrlDashedArrow14.Size = new System.Drawing.Size(33, 109);
            this.ctrlDashedArrow14.TabIndex = 192;
            // 
            // ctrlDashedArrow15
            // 
            this.ctrlDashedArrow15.ArrowEnd = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.BottomLeft;
            this.ctrlDashedArrow15.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow15.Location = new System.Drawing.Point(842, 360);
            this.ctrlDashedArrow15.Name = "ctrlDashedArrow15";
            this.ctrlDashedArrow15.Size = new System.Drawing.Size(33, 75);
            this.ctrlDashedArrow15.TabIndex = 194;
            // 
            // ctrlDashedArrow16
            // 
            this.ctrlDashedArrow16.ArrowEnd = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.BottomRight;
            this.ctrlDashedArrow16.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow16.Location = new System.Drawing.Point(660, 360);
            this.ctrlDashedArrow16.Name = "ctrlDashedArrow16";
            this.ctrlDashedArrow16.Size = new System.Drawing.Size(33, 128);
            this.ctrlDashedArrow16.TabIndex = 193;
            // 
            // ctrlDashedArrow17
            // 
            this.ctrlDashedArrow17.ArrowStart = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.BottomCenter;
            this.ctrlDashedArrow17.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow17.Location = new System.Drawing.Point(660, 248);
            this.ctrlDashedArrow17.Name = "ctrlDashedArrow17";
            this.ctrlDashedArrow17.Size = new System.Drawing.Size(33, 56);
            this.ctrlDashedArrow17.TabIndex = 191;
            // 
            // ctrlDashedArrow18
            // 
            this.ctrlDashedArrow18.ArrowStart = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.TopCenter;
            this.ctrlDashedArrow18.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow18.Location = new System.Drawing.Point(1075, 195);
            this.ctrlDashedArrow18.Name = "ctrlDashedArrow18";
            this.ctrlDashedArrow18.Size = new System.Drawing.Size(33, 109);
            this.ctrlDashedArrow18.TabIndex = 198;
            // 
            // ctrlDashedArrow19
            // 
            this.ctrlDashedArrow19.ArrowEnd = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.BottomLeft;
            this.ctrlDashedArrow19.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow19.Location = new System.Drawing.Point(1075, 360);
            this.ctrlDashedArrow19.Name = "ctrlDashedArrow19";
            this.ctrlDashedArrow19.Size = new System.Drawing.Size(33, 75);
            this.ctrlDashedArrow19.TabIndex = 200;
            // 
            // ctrlDashedArrow20
            // 
            this.ctrlDashedArrow20.ArrowEnd = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.BottomRight;
            this.ctrlDashedArrow20.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow20.Location = new System.Drawing.Point(893, 360);
            this.ctrlDashedArrow20.Name = "ctrlDashedArrow20";
            this.ctrlDashedArrow20.Size = new System.Drawing.Size(33, 128);
            this.ctrlDashedArrow20.TabIndex = 199;
            // 
            // ctrlDashedArrow21
            // 
            this.ctrlDashedArrow21.ArrowStart = SELBERO.PF.BaseUi.UI.Controls.enumArrowPoint.BottomCenter;
            this.ctrlDashedArrow21.BackColor = System.Drawing.Color.Transparent;
            this.ctrlDashedArrow21.Location = new System.Drawing.Point(893, 248);
            this.ctrlDashedArrow21.Name = "ctrlDashedArrow21";
            this.ctrlDashedArrow21.Size = new System.Drawing.Size(33, 56);
            this.ctrlDashedArrow21.TabIndex = 197;
            // 
            // btRefresh
            // 
            this.btRefresh.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(207)))), ((int)(((byte)(200)))));
            this.btRefresh.Dataset = SELBERO.BaseUI.enumDataset.ReadOnly;
            this.btRefresh.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(68)))), ((int)(((byte)(80)))));
            this.btRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btRefresh.Image")));
            this.btRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btRefresh.Location = new System.Drawing.Point(3, 623);
            this.btRefresh.Name = "btRefresh";
            this.btRefresh.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btRefresh.Size = new System.Drawing.Size(121, 27);
            this.btRefresh.TabIndex = 201;
            this.btRefresh.TabStop = false;
            this.btRefresh.Text = "#Refresch maintenance data#";
            this.btRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btRefresh.UseVisualStyleBackColor = false;
            this.btRefresh.ValueColor = System.Drawing.Color.Empty;
            // 
            // ctrlVarMDC4CountLimit
            // 
            this.ctrlVarMDC4CountLimit.ControlOrientation = SELBERO.BaseUI.GenericControl.enumControlOrientation.Vertical;
            this.ctrlVarMDC4CountLimit.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarMDC4CountLimit.LabelWidth = 120;
            this.ctrlVarMDC4CountLimit.Location = new System.Drawing.Point(1023, 310);
            this.ctrlVarMDC4CountLimit.Name = "ctrlVarMDC4CountLimit";
            this.ctrlVarMDC4CountLimit.RangeWidth = 40;
            this.ctrlVarMDC4CountLimit.ShowToBeWrittenState = false;
            this.ctrlVarMDC4CountLimit.Size = new System.Drawing.Size(85, 49);
            this.ctrlVarMDC4CountLimit.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Never;
            this.ctrlVarMDC4CountLimit.TabIndex = 11;
            this.ctrlVarMDC4CountLimit.Text = "#Count Limit#";
            this.ctrlVarMDC4CountLimit.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.LabelUnitsLabel;
            this.ctrlVarMDC4CountLimit.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NoMessage;
            // 
            // ctrlVarMDC4OperatingLimit
            // 
            this.ctrlVarMDC4OperatingLimit.ControlOrientation = SELBERO.BaseUI.GenericControl.enumControlOrientation.Vertical;
            this.ctrlVarMDC4OperatingLimit.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarMDC4OperatingLimit.LabelWidth = 120;
            this.ctrlVarMDC4OperatingLimit.Location = new System.Drawing.Point(893, 310);
            this.ctrlVarMDC4OperatingLimit.Name = "ctrlVarMDC4OperatingLimit";
            this.ctrlVarMDC4OperatingLimit.RangeWidth = 40;
            this.ctrlVarMDC4OperatingLimit.ShowToBeWrittenState = false;
            this.ctrlVarMDC4OperatingLimit.Size = new System.Drawing.Size(124, 49);
            this.ctrlVarMDC4OperatingLimit.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Never;
            this.ctrlVarMDC4OperatingLimit.TabIndex = 10;
            this.ctrlVarMDC4OperatingLimit.Text = "#Operating Limit#";
            this.ctrlVarMDC4OperatingLimit.UnitsVisible = true;
            this.ctrlVarMDC4OperatingLimit.UnitsWidth = 40;
            this.ctrlVarMDC4OperatingLimit.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.LabelUnitsLabel;
            this.ctrlVarMDC4OperatingLimit.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NoMessage;
            // 
            // ctrlVarMDC3CountLimit
            // 
            this.ctrlVarMDC3CountLimit.ControlOrientation = SELBERO.BaseUI.GenericControl.enumControlOrientation.Vertical;
            this.ctrlVarMDC3CountLimit.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarMDC3CountLimit.LabelWidth = 120;
            this.ctrlVarMDC3CountLimit.Location = new System.Drawing.Point(790, 310);
            this.ctrlVarMDC3CountLimit.Name = "ctrlVarMDC3CountLimit";
            this.ctrlVarMDC3CountLimit.RangeWidth = 40;
            this.ctrlVarMDC3CountLimit.ShowToBeWrittenState = false;
            this.ctrlVarMDC3CountLimit.Size = new System.Drawing.Size(85, 49);
            this.ctrlVarMDC3CountLimit.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Never;
            this.ctrlVarMDC3CountLimit.TabIndex = 9;
            this.ctrlVarMDC3CountLimit.Text = "#Count Limit#";
            this.ctrlVarMDC3CountLimit.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.LabelUnitsLabel;
            this.ctrlVarMDC3CountLimit.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NoMessage;
            // 
            // ctrlVarMDC3OperatingLimit
            // 
            this.ctrlVarMDC3OperatingLimit.ControlOrientation = SELBERO.BaseUI.GenericControl.enumControlOrientation.Vertical;
            this.ctrlVarMDC3OperatingLimit.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarMDC3OperatingLimit.LabelWidth = 120;
            this.ctrlVarMDC3OperatingLimit.Location = new System.Drawing.Point(660, 310);
            this.ctrlVarMDC3OperatingLimit.Name = "ctrlVarMDC3OperatingLimit";
            this.ctrlVarMDC3OperatingLimit.RangeWidth = 40;
            this.ctrlVarMDC3OperatingLimit.ShowToBeWrittenState = false;
            this.ctrlVarMDC3OperatingLimit.Size = new System.Drawing.Size(124, 49);
            this.ctrlVarMDC3OperatingLimit.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Never;
            this.ctrlVarMDC3OperatingLimit.TabIndex = 8;
            this.ctrlVarMDC3OperatingLimit.Text = "#Operating Limit#";
            this.ctrlVarMDC3OperatingLimit.UnitsVisible = true;
            this.ctrlVarMDC3OperatingLimit.UnitsWidth = 40;
            this.ctrlVarMDC3OperatingLimit.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.LabelUnitsLabel;
            this.ctrlVarMDC3OperatingLimit.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NoMessage;
            // 
            // ctrlVarMDC2CountLimit
            // 
            this.ctrlVarMDC2CountLimit.ControlOrientation = SELBERO.BaseUI.GenericControl.enumControlOrientation.Vertical;
            this.ctrlVarMDC2CountLimit.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarMDC2CountLimit.LabelWidth = 120;
            this.ctrlVarMDC2CountLimit.Location = new System.Drawing.Point(563, 310);
            this.ctrlVarMDC2CountLimit.Name = "ctrlVarMDC2CountLimit";
            this.ctrlVarMDC2CountLimit.RangeWidth = 40;
            this.ctrlVarMDC2CountLimit.ShowToBeWrittenState = false;
            this.ctrlVarMDC2CountLimit.Size = new System.Drawing.Size(85, 49);
            this.ctrlVarMDC2CountLimit.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Never;
            this.ctrlVarMDC2CountLimit.TabIndex = 7;
            this.ctrlVarMDC2CountLimit.Text = "#Count Limit#";
            this.ctrlVarMDC2CountLimit.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.LabelUnitsLabel;
            this.ctrlVarMDC2CountLimit.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NoMessage;
            // 
            // ctrlVarMDC2OperatingLimit
            // 
            this.ctrlVarMDC2OperatingLimit.ControlOrientation = SELBERO.BaseUI.GenericControl.enumControlOrientation.Vertical;
            this.ctrlVarMDC2OperatingLimit.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarMDC2OperatingLimit.LabelWidth = 120;
            this.ctrlVarMDC2OperatingLimit.Location = new System.Drawing.Point(433, 310);
            this.ctrlVarMDC2OperatingLimit.Name = "ctrlVarMDC2OperatingLimit";
            this.ctrlVarMDC2OperatingLimit.RangeWidth = 40;
            this.ctrlVarMDC2OperatingLimit.ShowToBeWrittenState = false;
            this.ctrlVarMDC2OperatingLimit.Size = new System.Drawing.Size(124, 49);
            this.ctrlVarMDC2OperatingLimit.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Never;
            this.ctrlVarMDC2OperatingLimit.TabIndex = 6;
            this.ctrlVarMDC2OperatingLimit.Text = "#Operating Limit#";
            this.ctrlVarMDC2OperatingLimit.UnitsVisible = true;
            this.ctrlVarMDC2OperatingLimit.UnitsWidth = 40;
            this.ctrlVarMDC2OperatingLimit.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.LabelUnitsLabel;
            this.ctrlVarMDC2OperatingLimit.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NoMessage;
            // 
            // ctrlEventWarningMaintenanceRequest
            // 
            this.ctrlEventWarningMaintenanceRequest.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlEventWarningMaintenanceRequest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlEventWarningMaintenanceRequest.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlEventWarningMaintenanceRequest.LabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlEventWarningMaintenanceRequest.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Normal;
            this.ctrlEventWarningMaintenanceRequest.LabelWidth = 260;
            this.ctrlEventWarningMaintenanceRequest.Location = new System.Drawing.Point(19, 27);
            this.ctrlEventWarningMaintenanceRequest.MaxLength = 4;
            this.ctrlEventWarningMaintenanceRequest.Name = "ctrlEventWarningMaintenanceRequest";
            this.ctrlEventWarningMaintenanceRequest.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.Integer;
            this.ctrlEventWarningMaintenanceRequest.ShowToBeWrittenState = false;
            this.ctrlEventWarningMaintenanceRequest.Size = new System.Drawing.Size(370, 24);
            this.ctrlEventWarningMaintenanceRequest.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Never;
            this.ctrlEventWarningMaintenanceRequest.TabIndex = 162;
            this.ctrlEventWarningMaintenanceRequest.Text = "#Mode#";
            this.ctrlEventWarningMaintenanceRequest.UnitsWidth = 30;
            this.ctrlEventWarningMaintenanceRequest.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.LabelEnumItemEnumItem;
            this.ctrlEventWarningMaintenanceRequest.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NoMessage;
            // 
            // ctrlVarMDC1CountLimit
            // 
            this.ctrlVarMDC1CountLimit.ControlOrientation = SELBERO.BaseUI.GenericControl.enumControlOrientation.Vertical;
            this.ctrlVarMDC1CountLimit.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarMDC1CountLimit.LabelWidth = 120;
            this.ctrlVarMDC1CountLimit.Location = new System.Drawing.Point(327, 310);
            this.ctrlVarMDC1CountLimit.Name = "ctrlVarMDC1CountLimit";
            this.ctrlVarMDC1CountLimit.RangeWidth = 40;
            this.ctrlVarMDC1CountLimit.ShowToBeWrittenState = false;
            this.ctrlVarMDC1CountLimit.Size = new System.Drawing.Size(85, 49);
            this.ctrlVarMDC1CountLimit.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Never;
            this.ctrlVarMDC1CountLimit.TabIndex = 5;
            this.ctrlVarMDC1CountLimit.Text = "#Count Limit#";
            this.ctrlVarMDC1CountLimit.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.LabelUnitsLabel;
            this.ctrlVarMDC1CountLimit.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NoMessage;
            // 
            // ctrlVarMDC1OperatingLimit
            // 
            this.ctrlVarMDC1OperatingLimit.ControlOrientation = SELBERO.BaseUI.GenericControl.enumControlOrientation.Vertical;
            this.ctrlVarMDC1OperatingLimit.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarMDC1OperatingLimit.LabelWidth = 120;
            this.ctrlVarMDC1OperatingLimit.Location = new System.Drawing.Point(197, 310);
            this.ctrlVarMDC1OperatingLimit.Name = "ctrlVarMDC1OperatingLimit";
            this.ctrlVarMDC1OperatingLimit.RangeWidth = 40;
            this.ctrlVarMDC1OperatingLimit.ShowToBeWrittenState = false;
            this.ctrlVarMDC1OperatingLimit.Size = new System.Drawing.Size(124, 49);
            this.ctrlVarMDC1OperatingLimit.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Never;
            this.ctrlVarMDC1OperatingLimit.TabIndex = 4;
            this.ctrlVarMDC1OperatingLimit.Text = "#Operating Limit#";
            this.ctrlVarMDC1OperatingLimit.UnitsVisible = true;
            this.ctrlVarMDC1OperatingLimit.UnitsWidth = 40;
            this.ctrlVarMDC1OperatingLimit.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.LabelUnitsLabel;
            this.ctrlVarMDC1OperatingLimit.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NoMessage;
            // 
            // ctrlVarMDC2OverrunThreshold
            // 
            this.ctrlVarMDC2OverrunThreshold.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlVarMDC2OverrunThreshold.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarMDC2OverrunThreshold.LabelWidth = 120;
            this.ctrlVarMDC2OverrunThreshold.Location = new System.Drawing.Point(399, 63);
            this.ctrlVarMDC2OverrunThreshold.Name = "ctrlVarMDC2OverrunThreshold";
            this.ctrlVarMDC2OverrunThreshold.ShowToBeWrittenState = false;
            this.ctrlVarMDC2OverrunThreshold.Size = new System.Drawing.Size(227, 45);
            this.ctrlVarMDC2OverrunThreshold.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Never;
            this.ctrlVarMDC2OverrunThreshold.TabIndex = 1;
            this.ctrlVarMDC2OverrunThreshold.Text = "#vRMS Overrun Threshold#";
            this.ctrlVarMDC2OverrunThreshold.UnitsVisible = true;
            this.ctrlVarMDC2OverrunThreshold.UnitsWidth = 40;
            this.ctrlVarMDC2OverrunThreshold.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.LabelUnitsLabel;
            this.ctrlVarMDC2OverrunThreshold.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NoMessage;
            // 
            // ctrlVarMDC4OverrunThreshold
            // 
            this.ctrlVarMDC4OverrunThreshold.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlVarMDC4OverrunThreshold.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarMDC4OverrunThreshold.LabelWidth = 120;
            this.ctrlVarMDC4OverrunThreshold.Location = new System.Drawing.Point(860, 63);
            this.ctrlVarMDC4OverrunThreshold.Name = "ctrlVarMDC4OverrunThreshold";
            this.ctrlVarMDC4OverrunThreshold.ShowToBeWrittenState = false;
            this.ctrlVarMDC4OverrunThreshold.Size = new System.Drawing.Size(227, 45);
            this.ctrlVarMDC4OverrunThreshold.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Never;
            this.ctrlVarMDC4OverrunThreshold.TabIndex = 3;
            this.ctrlVarMDC4OverrunThreshold.Text = "#vRMS Overrun Threshold#";
            this.ctrlVarMDC4OverrunThreshold.UnitsVisible = true;
            this.ctrlVarMDC4OverrunThreshold.UnitsWidth = 40;
            this.ctrlVarMDC4OverrunThreshold.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.LabelUnitsLabel;
            this.ctrlVarMDC4OverrunThreshold.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NoMessage;
            // 
            // ctrlVarMDC3OverrunThreshold
            // 
            this.ctrlVarMDC3OverrunThreshold.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlVarMDC3OverrunThreshold.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarMDC3OverrunThreshold.LabelWidth = 120;
            this.ctrlVarMDC3OverrunThreshold.Location = new System.Drawing.Point(620, 63);
            this.ctrlVarMDC3OverrunThreshold.Name = "ctrlVarMDC3OverrunThreshold";
            this.ctrlVarMDC3OverrunThreshold.ShowToBeWrittenState = false;
            this.ctrlVarMDC3OverrunThreshold.Size = new System.Drawing.Size(227, 45);
            this.ctrlVarMDC3OverrunThreshold.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Never;
            this.ctrlVarMDC3OverrunThreshold.TabIndex = 2;
            this.ctrlVarMDC3OverrunThreshold.Text = "#vRMS Overrun Threshold#";
            this.ctrlVarMDC3OverrunThreshold.UnitsVisible = true;
            this.ctrlVarMDC3OverrunThreshold.UnitsWidth = 40;
            this.ctrlVarMDC3OverrunThreshold.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.LabelUnitsLabel;
            this.ctrlVarMDC3OverrunThreshold.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NoMessage;
            // 
            // ctrlVarMDC1OverrunThreshold
            // 
            this.ctrlVarMDC1OverrunThreshold.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlVarMDC1OverrunThreshold.Font = new System.Drawing.Font("Arial", 9.75F);
            this.ctrlVarMDC1OverrunThreshold.LabelWidth = 120;
            this.ctrlVarMDC1OverrunThreshold.Location = new System.Drawing.Point(166, 63);
            this.ctrlVarMDC1OverrunThreshold.Name = "ctrlVarMDC1OverrunThreshold";
            this.ctrlVarMDC1OverrunThreshold.RangeWidth = 40;
            this.ctrlVarMDC1OverrunThreshold.ShowToBeWrittenState = false;
            this.ctrlVarMDC1OverrunThreshold.Size = new System.Drawing.Size(227, 45);
            this.ctrlVarMDC1OverrunThreshold.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Never;
            this.ctrlVarMDC1OverrunThreshold.TabIndex = 0;
            this.ctrlVarMDC1OverrunThreshold.Text = "#vRMS Overrun Threshold#";
            this.ctrlVarMDC1OverrunThreshold.UnitsVisible = true;
            this.ctrlVarMDC1OverrunThreshold.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.LabelUnitsLabel;
            this.ctrlVarMDC1OverrunThreshold.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NoMessage;
            // 
            // ctrlDisplaySensorConfigurationMaintenance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScroll = true;
            this.Controls.Add(this.btRefresh);
            this.Controls.Add(this.ctrlDashedArrow18);
            this.Controls.Add(this.ctrlDashedArrow19);
            this.Controls.Add(this.ctrlDashedArrow20);
            this.Controls.Add(this.ctrlDashedArrow21);
            this.Controls.Add(this.ctrlVarMDC4CountLimit);
            this.Controls.Add(this.ctrlVarMDC4OperatingLimit);
            this.Controls.Add(this.ctrlDashedArrow14);
            this.Controls.Add(this.ctrlDashedArrow15);
            this.Controls.Add(this.ctrlDashedArrow16);
            this.Controls.Add(this.ctrlDashedArrow17);
            this.Controls.Add(this.ctrlVarMDC3CountLimit);
            this.Controls.Add(this.ctrlVarMDC3OperatingLimit);
            this.Controls.Add(this.ctrlDashedArrow10);
            this.Controls.Add(this.ctrlDashedArrow2);
            this.Controls.Add(this.ctrlDashedArrow11);
            this.Controls.Add(this.ctrlDashedArrow9);
            this.Controls.Add(this.ctrlDashedArrow12);
            this.Controls.Add(this.ctrlDashedArrow8);
            this.Controls.Add(this.ctrlDashedArrow13);
            this.Controls.Add(this.ctrlDashedArrow7);
            this.Controls.Add(this.ctrlVarMDC2CountLimit);
            this.Controls.Add(this.ctrlVarMDC2OperatingLimit);
            this.Controls.Add(this.ctrlDashedArrow6);
            this.Controls.Add(this.ctrlDashedArrow5);
            this.Controls.Add(this.lblOr);
            this.Controls.Add(this.ctrlDashedArrow4);
            this.Controls.Add(this.ctrlDashedArrow3);
            this.Controls.Add(this.ctrlDashedArrow1);
            this.Controls.Add(this.ctrlArrow4);
            this.Controls.Add(this.ctrlArrow3);
            this.Controls.Add(this.ctrlArrow2);
            this.Controls.Add(this.ctrlArrow1);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ctrlVarMDC1CountLimit);
            this.Controls.Add(this.ctrlVarMDC1OperatingLimit);
            this.Controls.Add(this.ctrlVarMDC2OverrunThreshold);
            this.Controls.Add(this.ctrlVarMDC4OverrunThreshold);
            this.Controls.Add(this.ctrlVarMDC3OverrunThreshold);
            this.Controls.Add(this.ctrlVarMDC1OverrunThreshold);
            this.Controls.Add(this.panelMaintenance);
            this.Controls.Add(this.panelMaintennance);
            this.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlDisplaySensorConfigurationMaintenance";
            this.Size = new System.Drawing.Size(1128, 666);
            this.Controls.SetChildIndex(this.panelMaintennance, 0);
            this.Controls.SetChildIndex(this.panelMaintenance, 0);
            this.Controls.SetChildIndex(this.ctrlVarMDC1OverrunThreshold, 0);
            this.Controls.SetChildIndex(this.ctrlVarMDC3OverrunThreshold, 0);
            this.Controls.SetChildIndex(this.ctrlVarMDC4OverrunThreshold, 0);
            this.Controls.SetChildIndex(this.ctrlVarMDC2OverrunThreshold, 0);
            this.Controls.SetChildIndex(this.ctrlVarMDC1OperatingLimit, 0);
            this.Controls.SetChildIndex(this.ctrlVarMDC1CountLimit, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.panel6, 0);
            this.Controls.SetChildIndex(this.ctrlArrow1, 0);
            this.Controls.SetChildIndex(this.ctrlArrow2, 0);
            this.Controls.SetChildIndex(this.ctrlArrow3, 0);
            this.Controls.SetChildIndex(this.ctrlArrow4, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow1, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow3, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow4, 0);
            this.Controls.SetChildIndex(this.lblOr, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow5, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow6, 0);
            this.Controls.SetChildIndex(this.ctrlVarMDC2OperatingLimit, 0);
            this.Controls.SetChildIndex(this.ctrlVarMDC2CountLimit, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow7, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow13, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow8, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow12, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow9, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow11, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow2, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow10, 0);
            this.Controls.SetChildIndex(this.ctrlVarMDC3OperatingLimit, 0);
            this.Controls.SetChildIndex(this.ctrlVarMDC3CountLimit, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow17, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow16, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow15, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow14, 0);
            this.Controls.SetChildIndex(this.ctrlVarMDC4OperatingLimit, 0);
            this.Controls.SetChildIndex(this.ctrlVarMDC4CountLimit, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow21, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow20, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow19, 0);
            this.Controls.SetChildIndex(this.ctrlDashedArrow18, 0);
            this.Controls.SetChildIndex(this.btRefresh, 0);
            this.panelMaintennance.ResumeLayout(false);
            this.panelMaintenance.ResumeLayout(false);
            this.panelMDC1MaintenanceMonitor.ResumeLayout(false);
            this.panelMDC2MaintenanceMonitor.ResumeLayout(false);
            this.panelMDC3MaintenanceMonitor.ResumeLayout(false);
            this.panelMDC4MaintenanceMonitor.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
