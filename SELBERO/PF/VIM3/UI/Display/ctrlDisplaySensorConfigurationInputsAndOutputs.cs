/*
 * A display page that draws a four-pin female plug beside a panel of pin descriptions and DTM
 * variable controls, and keeps the plug's highlighted pin in step with the user's choice. The
 * constructor attaches Pin_CheckChanged to the four pin descriptions and checks the first one. It
 * then binds the variable controls by name and routes their GotFocus events. Checking a pin
 * description, or focusing a variable control, sets m_SelectedPin and can move the highlight via
 * HighlightIndex.
 */
namespace SELBERO.PF.VIM3.UI.Display
{
    using System;
    using SELBERO.BaseUI.GenericControl;
    using SELBERO.PF.BaseUi.UI.Display;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    [ComVisible(false)]
    public class ctrlDisplaySensorConfigurationInputsAndOutputs : ctrlBaseDisplayControl
    {
        /// <summary>
        /// Holds the four pin descriptions in caption order L+, I/Q, L-, C/Q; the constructor uses
        /// it only to attach the CheckChanged handler.
        /// </summary>
        private List<Controls.ctrlPinDescription> m_PinList;
        private Controls.ctrlDTMVariableControl ctrlVarCQFunction;
        private Controls.ctrlDTMVariableControl ctrlVarIQFunction;
        /// <summary>
        /// InitializeComponent places SP1, APeak, ARMS and VRMS at the same point (11, 98), so
        /// these controls overlap in the panel.
        /// </summary>
        private Controls.ctrlDTMVariableControl ctrlVarIQFunctionTemperatureSP1;
        private Controls.ctrlDTMVariableControl ctrlVarIQFunctionTemperatureSP2;
        private Controls.ctrlDTMVariableControl ctrlVarIQFunctionAPeak;
        private Controls.ctrlDTMVariableControl ctrlVarIQFunctionARMS;
        private Controls.ctrlDTMVariableControl ctrlVarIQFunctionVRMS;
        /// <summary>
        /// Holds the pin description last checked or focused; only the three handlers below write
        /// it.
        /// </summary>
        private Controls.ctrlPinDescription m_SelectedPin;
        private IContainer components;

        private Controls.ctrlPlug ctrlPlug;
        private Panel panelPin1;
        private Controls.ctrlPinDescription ctrlPinDescription1;
        private Controls.ctrlPinDescription ctrlPinDescription4;
        private Controls.ctrlPinDescription ctrlPinDescription3;
        private Controls.ctrlPinDescription ctrlPinDescription2;

        public ctrlDisplaySensorConfigurationInputsAndOutputs() : base(VIM3.Dtm.VAR.DisplaySensorConfigurationInputsAndOutputs.ToString())
        {
            this.InitializeComponent();

            this.HelpContextId = "html\\SensorConfigurationInputsAndOutputs.html";

            this.m_PinList = new List<Controls.ctrlPinDescription>();
            this.m_PinList.Add(this.ctrlPinDescription1);
            this.m_PinList.Add(this.ctrlPinDescription2);
            this.m_PinList.Add(this.ctrlPinDescription3);
            this.m_PinList.Add(this.ctrlPinDescription4);

            // The handlers are attached before the first pin is checked below, so that check can
            // reach Pin_CheckChanged and set the initial highlight.
            foreach (Controls.ctrlPinDescription pinDescription in this.m_PinList)
            {
                pinDescription.CheckChanged += new EventHandler<EventArgs>(this.Pin_CheckChanged);
            }

            // ctrlPinDescription1 has Pin 0, so a handled check here highlights plug index 0 (L+).
            this.ctrlPinDescription1.Checked = true;

            this.ctrlVarIQFunction.VariableName = VIM3.Dtm.VAR.VarIQFunction.ToString();
            this.ctrlVarCQFunction.VariableName = VIM3.Dtm.VAR.VarCQFunction.ToString();

            this.ctrlVarIQFunctionVRMS.VariableName = VIM3.Dtm.VAR.VarIQFunctionVRMS.ToString();
            this.ctrlVarIQFunctionARMS.VariableName = VIM3.Dtm.VAR.VarIQFunctionARMS.ToString();
            this.ctrlVarIQFunctionAPeak.VariableName = VIM3.Dtm.VAR.VarIQFunctionAPeak.ToString();
            this.ctrlVarIQFunctionTemperatureSP1.VariableName = VIM3.Dtm.VAR.VarIQFunctionTemperatureSP1.ToString();
            this.ctrlVarIQFunctionTemperatureSP2.VariableName = VIM3.Dtm.VAR.VarIQFunctionTemperatureSP2.ToString();

            // The I/Q function combo box and all five I/Q value controls select
            // ctrlPinDescription2 (Pin 1) when they get focus.
            this.ctrlVarIQFunction.GotFocus += new EventHandler(this.ctrlPin2_GotFocus);
            this.ctrlVarIQFunctionVRMS.GotFocus += new EventHandler(this.ctrlPin2_GotFocus);
            this.ctrlVarIQFunctionARMS.GotFocus += new EventHandler(this.ctrlPin2_GotFocus);
            this.ctrlVarIQFunctionAPeak.GotFocus += new EventHandler(this.ctrlPin2_GotFocus);
            this.ctrlVarIQFunctionTemperatureSP1.GotFocus += new EventHandler(this.ctrlPin2_GotFocus);
            this.ctrlVarIQFunctionTemperatureSP2.GotFocus += new EventHandler(this.ctrlPin2_GotFocus);

            // The C/Q function combo box selects ctrlPinDescription4 (Pin 3).
            this.ctrlVarCQFunction.GotFocus += new EventHandler(this.ctrlPin4_GotFocus);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ctrlPlug = new Controls.ctrlPlug();
            this.panelPin1 = new Panel();
            this.ctrlPinDescription4 = new Controls.ctrlPinDescription();
            this.ctrlPinDescription3 = new Controls.ctrlPinDescription();
            this.ctrlVarCQFunction = new Controls.ctrlDTMVariableControl();
            this.ctrlPinDescription1 = new Controls.ctrlPinDescription();
            this.ctrlVarIQFunctionTemperatureSP2 = new Controls.ctrlDTMVariableControl();
            this.ctrlPinDescription2 = new Controls.ctrlPinDescription();
            this.ctrlVarIQFunction = new Controls.ctrlDTMVariableControl();
            this.ctrlVarIQFunctionAPeak = new Controls.ctrlDTMVariableControl();
            this.ctrlVarIQFunctionARMS = new Controls.ctrlDTMVariableControl();
            this.ctrlVarIQFunctionTemperatureSP1 = new Controls.ctrlDTMVariableControl();
            this.ctrlVarIQFunctionVRMS = new Controls.ctrlDTMVariableControl();
            this.panelPin1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctrlPlug
            // 
            this.ctrlPlug.BackgroundImageLayout = ImageLayout.None;
            this.ctrlPlug.BorderStyle = BorderStyle.FixedSingle;
            this.ctrlPlug.Caption = "";
            this.ctrlPlug.HighlightIndex = default(int?);
            this.ctrlPlug.Location = new Point(3, 3);
            this.ctrlPlug.Name = "ctrlPlug";
            this.ctrlPlug.PlugPins = SELBERO.PF.VIM3.UI.Controls.enumPlugPins.Four;
            this.ctrlPlug.PlugType = SELBERO.PF.VIM3.UI.Controls.enumPlugType.Female;
            this.ctrlPlug.ShowBorder = false;
            this.ctrlPlug.Size = new Size(188, 250);
            this.ctrlPlug.TabIndex = 0;
            this.ctrlPlug.TabStop = false;
            // 
            // panelPin1
            // 
            this.panelPin1.BorderStyle = BorderStyle.FixedSingle;
            this.panelPin1.Controls.Add(this.ctrlPinDescription4);
            this.panelPin1.Controls.Add(this.ctrlPinDescription3);
            this.panelPin1.Controls.Add(this.ctrlVarCQFunction);
            this.panelPin1.Controls.Add(this.ctrlPinDescription1);
            this.panelPin1.Controls.Add(this.ctrlVarIQFunctionTemperatureSP2);
            this.panelPin1.Controls.Add(this.ctrlPinDescription2);
            this.panelPin1.Controls.Add(this.ctrlVarIQFunction);
            this.panelPin1.Controls.Add(this.ctrlVarIQFunctionAPeak);
            this.panelPin1.Controls.Add(this.ctrlVarIQFunctionARMS);
            this.panelPin1.Controls.Add(this.ctrlVarIQFunctionTemperatureSP1);
            this.panelPin1.Controls.Add(this.ctrlVarIQFunctionVRMS);
            this.panelPin1.Location = new Point(197, 3);
            this.panelPin1.Name = "panelPin1";
            this.panelPin1.Size = new Size(395, 250);
            this.panelPin1.TabIndex = 0;
            this.panelPin1.TabStop = true;
            // 
            // ctrlPinDescription4
            // 
            this.ctrlPinDescription4.Caption = "C/Q";
            this.ctrlPinDescription4.Checked = false;
            this.ctrlPinDescription4.ForeColor = Color.FromArgb(50, 0x44, 80);
            this.ctrlPinDescription4.Location = new Point(11, 180);
            this.ctrlPinDescription4.Margin = new Padding(0);
            this.ctrlPinDescription4.Name = "ctrlPinDescription4";
            this.ctrlPinDescription4.Padding = new Padding(10, 2, 0, 0);
            this.ctrlPinDescription4.Pin = 3;
            this.ctrlPinDescription4.Size = new Size(82, 0x24);
            this.ctrlPinDescription4.TabIndex = 3;
            this.ctrlPinDescription4.TabStop = false;
            // 
            // ctrlPinDescription3
            // 
            this.ctrlPinDescription3.Caption = "L-";
            this.ctrlPinDescription3.Checked = false;
            this.ctrlPinDescription3.ForeColor = Color.FromArgb(50, 0x44, 80);
            this.ctrlPinDescription3.Location = new Point(11, 151);
            this.ctrlPinDescription3.Margin = new Padding(0);
            this.ctrlPinDescription3.Name = "ctrlPinDescription3";
            this.ctrlPinDescription3.Padding = new Padding(10, 2, 0, 0);
            this.ctrlPinDescription3.Pin = 2;
            this.ctrlPinDescription3.Size = new Size(82, 0x24);
            this.ctrlPinDescription3.TabIndex = 2;
            this.ctrlPinDescription3.TabStop = false;
            // 
            // ctrlVarCQFunction
            // 
            this.ctrlVarCQFunction.ControlLabelTextAlign = ContentAlignment.MiddleRight;
            this.ctrlVarCQFunction.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlVarCQFunction.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ctrlVarCQFunction.LabelWidth = 120;
            this.ctrlVarCQFunction.Location = new Point(11, 0xd3);
            this.ctrlVarCQFunction.Name = "ctrlVarCQFunction";
            this.ctrlVarCQFunction.ShowEnumItems = enumSDKShowEnumItems.HideEnumValues;
            this.ctrlVarCQFunction.ShowToBeWrittenState = false;
            this.ctrlVarCQFunction.Size = new Size(0x16f, 0x18);
            this.ctrlVarCQFunction.StatusVisible = enumStatusVisibilty.Hidden;
            this.ctrlVarCQFunction.TabIndex = 6;
            this.ctrlVarCQFunction.Text = "#I/O Function#";
            this.ctrlVarCQFunction.VariableControlType = enumVariableControlType.ComboBox;
            this.ctrlVarCQFunction.WriteValueMode = BaseUI.enumWriteValueMode.AfterLostFocus;
            // 
            // ctrlPinDescription1
            // 
            this.ctrlPinDescription1.Caption = "L+";
            this.ctrlPinDescription1.Checked = false;
            this.ctrlPinDescription1.ForeColor = Color.FromArgb(50, 0x44, 80);
            this.ctrlPinDescription1.Location = new Point(11, 0);
            this.ctrlPinDescription1.Margin = new Padding(0);
            this.ctrlPinDescription1.Name = "ctrlPinDescription1";
            this.ctrlPinDescription1.Padding = new Padding(10, 2, 0, 0);
            this.ctrlPinDescription1.Pin = 0;
            this.ctrlPinDescription1.Size = new Size(82, 0x24);
            this.ctrlPinDescription1.TabIndex = 0;
            this.ctrlPinDescription1.TabStop = false;
            // 
            // ctrlVarIQFunctionTemperatureSP2
            // 
            this.ctrlVarIQFunctionTemperatureSP2.ControlLabelTextAlign = ContentAlignment.MiddleRight;
            this.ctrlVarIQFunctionTemperatureSP2.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ctrlVarIQFunctionTemperatureSP2.LabelWidth = 120;
            this.ctrlVarIQFunctionTemperatureSP2.Location = new Point(11, 0x7c);
            this.ctrlVarIQFunctionTemperatureSP2.MaxLength = 6;
            this.ctrlVarIQFunctionTemperatureSP2.Name = "ctrlVarIQFunctionTemperatureSP2";
            this.ctrlVarIQFunctionTemperatureSP2.ShowToBeWrittenState = false;
            this.ctrlVarIQFunctionTemperatureSP2.Size = new Size(0x11d, 0x18);
            this.ctrlVarIQFunctionTemperatureSP2.StatusVisible = enumStatusVisibilty.Hidden;
            this.ctrlVarIQFunctionTemperatureSP2.TabIndex = 5;
            this.ctrlVarIQFunctionTemperatureSP2.Text = "#Value SP2#";
            this.ctrlVarIQFunctionTemperatureSP2.UnitsVisible = true;
            this.ctrlVarIQFunctionTemperatureSP2.UnitsWidth = 60;
            this.ctrlVarIQFunctionTemperatureSP2.VariableControlType = enumVariableControlType.Value;
            this.ctrlVarIQFunctionTemperatureSP2.WriteValueMode = BaseUI.enumWriteValueMode.AfterLostFocus;
            // 
            // ctrlPinDescription2
            // 
            this.ctrlPinDescription2.Caption = "I/Q";
            this.ctrlPinDescription2.Checked = false;
            this.ctrlPinDescription2.ForeColor = Color.FromArgb(50, 0x44, 80);
            this.ctrlPinDescription2.Location = new Point(11, 0x24);
            this.ctrlPinDescription2.Margin = new Padding(0);
            this.ctrlPinDescription2.Name = "ctrlPinDescription2";
            this.ctrlPinDescription2.Padding = new Padding(10, 2, 0, 0);
            this.ctrlPinDescription2.Pin = 1;
            this.ctrlPinDescription2.Size = new Size(82, 0x24);
            this.ctrlPinDescription2.TabIndex = 1;
            this.ctrlPinDescription2.TabStop = false;
            // 
            // ctrlVarIQFunction
            // 
            this.ctrlVarIQFunction.ControlLabelTextAlign = ContentAlignment.MiddleRight;
            this.ctrlVarIQFunction.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlVarIQFunction.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ctrlVarIQFunction.LabelWidth = 120;
            this.ctrlVarIQFunction.Location = new Point(11, 0x44);
            this.ctrlVarIQFunction.Name = "ctrlVarIQFunction";
            this.ctrlVarIQFunction.ShowEnumItems = enumSDKShowEnumItems.HideEnumValues;
            this.ctrlVarIQFunction.ShowToBeWrittenState = false;
            this.ctrlVarIQFunction.Size = new Size(0x16f, 0x18);
            this.ctrlVarIQFunction.StatusVisible = enumStatusVisibilty.Hidden;
            this.ctrlVarIQFunction.TabIndex = 0;
            this.ctrlVarIQFunction.TabStop = false;
            this.ctrlVarIQFunction.Text = "#I/O Function#";
            this.ctrlVarIQFunction.VariableControlType = enumVariableControlType.ComboBox;
            this.ctrlVarIQFunction.WriteValueMode = BaseUI.enumWriteValueMode.AfterLostFocus;
            // 
            // ctrlVarIQFunctionAPeak
            // 
            this.ctrlVarIQFunctionAPeak.ControlLabelTextAlign = ContentAlignment.MiddleRight;
            this.ctrlVarIQFunctionAPeak.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ctrlVarIQFunctionAPeak.LabelWidth = 120;
            this.ctrlVarIQFunctionAPeak.Location = new Point(11, 0x62);
            this.ctrlVarIQFunctionAPeak.MaxLength = 6;
            this.ctrlVarIQFunctionAPeak.Name = "ctrlVarIQFunctionAPeak";
            this.ctrlVarIQFunctionAPeak.ShowToBeWrittenState = false;
            this.ctrlVarIQFunctionAPeak.Size = new Size(0x11d, 0x18);
            this.ctrlVarIQFunctionAPeak.StatusVisible = enumStatusVisibilty.Hidden;
            this.ctrlVarIQFunctionAPeak.TabIndex = 1;
            this.ctrlVarIQFunctionAPeak.Text = "#Value#";
            this.ctrlVarIQFunctionAPeak.UnitsVisible = true;
            this.ctrlVarIQFunctionAPeak.UnitsWidth = 60;
            this.ctrlVarIQFunctionAPeak.VariableControlType = enumVariableControlType.Value;
            this.ctrlVarIQFunctionAPeak.WriteValueMode = BaseUI.enumWriteValueMode.AfterLostFocus;
            // 
            // ctrlVarIQFunctionARMS
            // 
            this.ctrlVarIQFunctionARMS.ControlLabelTextAlign = ContentAlignment.MiddleRight;
            this.ctrlVarIQFunctionARMS.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ctrlVarIQFunctionARMS.LabelWidth = 120;
            this.ctrlVarIQFunctionARMS.Location = new Point(11, 0x62);
            this.ctrlVarIQFunctionARMS.MaxLength = 6;
            this.ctrlVarIQFunctionARMS.Name = "ctrlVarIQFunctionARMS";
            this.ctrlVarIQFunctionARMS.ShowToBeWrittenState = false;
            this.ctrlVarIQFunctionARMS.Size = new Size(0x11d, 0x18);
            this.ctrlVarIQFunctionARMS.StatusVisible = enumStatusVisibilty.Hidden;
            this.ctrlVarIQFunctionARMS.TabIndex = 2;
            this.ctrlVarIQFunctionARMS.Text = "#Value#";
            this.ctrlVarIQFunctionARMS.UnitsVisible = true;
            this.ctrlVarIQFunctionARMS.UnitsWidth = 60;
            this.ctrlVarIQFunctionARMS.VariableControlType = enumVariableControlType.Value;
            this.ctrlVarIQFunctionARMS.WriteValueMode = BaseUI.enumWriteValueMode.AfterLostFocus;
            // 
            // ctrlVarIQFunctionTemperatureSP1
            // 
            this.ctrlVarIQFunctionTemperatureSP1.ControlLabelTextAlign = ContentAlignment.MiddleRight;
            this.ctrlVarIQFunctionTemperatureSP1.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ctrlVarIQFunctionTemperatureSP1.LabelWidth = 120;
            this.ctrlVarIQFunctionTemperatureSP1.Location = new Point(11, 0x62);
            this.ctrlVarIQFunctionTemperatureSP1.MaxLength = 6;
            this.ctrlVarIQFunctionTemperatureSP1.Name = "ctrlVarIQFunctionTemperatureSP1";
            this.ctrlVarIQFunctionTemperatureSP1.ShowToBeWrittenState = false;
            this.ctrlVarIQFunctionTemperatureSP1.Size = new Size(0x11d, 0x18);
            this.ctrlVarIQFunctionTemperatureSP1.StatusVisible = enumStatusVisibilty.Hidden;
            this.ctrlVarIQFunctionTemperatureSP1.TabIndex = 3;
            this.ctrlVarIQFunctionTemperatureSP1.Text = "#Value SP1#";
            this.ctrlVarIQFunctionTemperatureSP1.UnitsVisible = true;
            this.ctrlVarIQFunctionTemperatureSP1.UnitsWidth = 60;
            this.ctrlVarIQFunctionTemperatureSP1.VariableControlType = enumVariableControlType.Value;
            this.ctrlVarIQFunctionTemperatureSP1.WriteValueMode = BaseUI.enumWriteValueMode.AfterLostFocus;
            // 
            // ctrlVarIQFunctionVRMS
            // 
            this.ctrlVarIQFunctionVRMS.ControlLabelTextAlign = ContentAlignment.MiddleRight;
            this.ctrlVarIQFunctionVRMS.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ctrlVarIQFunctionVRMS.LabelWidth = 120;
            this.ctrlVarIQFunctionVRMS.Location = new Point(11, 0x62);
            this.ctrlVarIQFunctionVRMS.MaxLength = 6;
            this.ctrlVarIQFunctionVRMS.Name = "ctrlVarIQFunctionVRMS";
            this.ctrlVarIQFunctionVRMS.ShowToBeWrittenState = false;
            this.ctrlVarIQFunctionVRMS.Size = new Size(0x11d, 0x18);
            this.ctrlVarIQFunctionVRMS.StatusVisible = enumStatusVisibilty.Hidden;
            this.ctrlVarIQFunctionVRMS.TabIndex = 4;
            this.ctrlVarIQFunctionVRMS.Text = "#Value#";
            this.ctrlVarIQFunctionVRMS.UnitsVisible = true;
            this.ctrlVarIQFunctionVRMS.UnitsWidth = 60;
            this.ctrlVarIQFunctionVRMS.VariableControlType = enumVariableControlType.Value;
            this.ctrlVarIQFunctionVRMS.WriteValueMode = BaseUI.enumWriteValueMode.AfterLostFocus;
            // 
            // ctrlDisplaySensorConfigurationInputsAndOutputs
            // 
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScroll = true;
            this.Controls.Add(this.ctrlPlug);
            this.Controls.Add(this.panelPin1);
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "ctrlDisplaySensorConfigurationInputsAndOutputs";
            this.Size = new Size(0x255, 260);
            this.Controls.SetChildIndex(this.panelPin1, 0);
            this.Controls.SetChildIndex(this.ctrlPlug, 0);
            this.panelPin1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Reacts only when a pin description becomes checked. Unchecking one leaves both
        /// m_SelectedPin and the plug highlight as they were. Example: checking ctrlPinDescription3
        /// (Pin 2) sets HighlightIndex to 2.
        /// </summary>
        private void Pin_CheckChanged(object sender, EventArgs e)
        {
            Controls.ctrlPinDescription pinDescription = sender as Controls.ctrlPinDescription;
            if ((pinDescription != null) && pinDescription.Checked)
            {
                this.m_SelectedPin = pinDescription;
                this.ctrlPlug.HighlightIndex = (int?)pinDescription.Pin;
            }
        }

        /// <summary>
        /// m_SelectedPin is set first. Checking the pin afterwards may raise CheckChanged, which
        /// would assign the same pin again and move the plug highlight to index 1.
        /// </summary>
        private void ctrlPin2_GotFocus(object sender, EventArgs e)
        {
            this.m_SelectedPin = this.ctrlPinDescription2;
            this.m_SelectedPin.Checked = true;
        }

        /// <summary>
        /// This works the same way as ctrlPin2_GotFocus, but for the C/Q pin, which has plug index
        /// 3.
        /// </summary>
        private void ctrlPin4_GotFocus(object sender, EventArgs e)
        {
            this.m_SelectedPin = this.ctrlPinDescription4;
            this.m_SelectedPin.Checked = true;
        }
    }
}
