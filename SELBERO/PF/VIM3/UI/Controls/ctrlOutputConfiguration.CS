using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SELBERO.BaseUI.GenericControl; using SELBERO.PF.VIM3.Dtm;

namespace SELBERO.PF.VIM3.UI.Controls
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ctrlOutputConfiguration : BaseVariableControl
	{
		private System.ComponentModel.Container components = null;
        private ctrlLine ctrlLineSp1;
        private ctrlLine ctrlLineSp2;
        private ctrlDTMVariableControl ctrlLogic;
        private ctrlDTMVariableControl ctrlSP2;
        private ctrlDTMVariableControl ctrlOffDelay;
        private ctrlDTMVariableControl ctrlSP1;
        private ctrlDTMVariableControl ctrlMode;
        private BaseLabel lblOutput;
        private Color m_LineColor = Color.Black;
        
		public ctrlOutputConfiguration()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            this.ctrlMode.Enter += new EventHandler(ctrl_Enter);
            this.ctrlOffDelay.Enter += new EventHandler(ctrl_Enter);
            this.ctrlSP1.Enter += new EventHandler(ctrl_Enter);

            ctrlLineSp1.ForeColor = this.m_LineColor;
            ctrlLineSp2.ForeColor = this.m_LineColor;
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.ctrlSP2 = new ctrlDTMVariableControl();
            this.ctrlOffDelay = new ctrlDTMVariableControl();
            this.ctrlSP1 = new ctrlDTMVariableControl();
            this.ctrlMode = new ctrlDTMVariableControl();
            this.lblOutput = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.ctrlLineSp1 = new SELBERO.PF.VIM3.UI.Controls.ctrlLine();
            this.ctrlLineSp2 = new SELBERO.PF.VIM3.UI.Controls.ctrlLine();
            this.ctrlLogic = new SELBERO.PF.VIM3.UI.Controls.ctrlDTMVariableControl();
            this.SuspendLayout();
            // 
            // ctrlSP2
            // 
            this.ctrlSP2.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlSP2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlSP2.LabelWidth = 40;
            this.ctrlSP2.Location = new System.Drawing.Point(57, 88);
            this.ctrlSP2.MaxLength = 6;
            this.ctrlSP2.Name = "ctrlSP2";
            this.ctrlSP2.ShowToBeWrittenState = false;
            this.ctrlSP2.Size = new System.Drawing.Size(221, 24);
            this.ctrlSP2.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Hidden;
            this.ctrlSP2.TabIndex = 2;
            this.ctrlSP2.Text = "SP2";
            this.ctrlSP2.UnitsValue = "mm (def. 300mm)";
            this.ctrlSP2.UnitsVisible = true;
            this.ctrlSP2.UnitsWidth = 115;
            this.ctrlSP2.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.Value;
            this.ctrlSP2.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Single;
            // 
            // ctrlOffDelay
            // 
            this.ctrlOffDelay.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlOffDelay.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlOffDelay.LabelWidth = 70;
            this.ctrlOffDelay.Location = new System.Drawing.Point(27, 148);
            this.ctrlOffDelay.MaxLength = 6;
            this.ctrlOffDelay.Name = "ctrlOffDelay";
            this.ctrlOffDelay.ShowToBeWrittenState = false;
            this.ctrlOffDelay.Size = new System.Drawing.Size(251, 24);
            this.ctrlOffDelay.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Hidden;
            this.ctrlOffDelay.TabIndex = 4;
            this.ctrlOffDelay.Text = "#Length#";
            this.ctrlOffDelay.UnitsValue = "mm (def. 300mm)";
            this.ctrlOffDelay.UnitsVisible = true;
            this.ctrlOffDelay.UnitsWidth = 115;
            this.ctrlOffDelay.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.Value;
            this.ctrlOffDelay.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Single;
            // 
            // ctrlSP1
            // 
            this.ctrlSP1.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlSP1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlSP1.LabelWidth = 40;
            this.ctrlSP1.Location = new System.Drawing.Point(57, 58);
            this.ctrlSP1.MaxLength = 6;
            this.ctrlSP1.Name = "ctrlSP1";
            this.ctrlSP1.ShowToBeWrittenState = false;
            this.ctrlSP1.Size = new System.Drawing.Size(221, 24);
            this.ctrlSP1.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Hidden;
            this.ctrlSP1.TabIndex = 1;
            this.ctrlSP1.Text = "SP1";
            this.ctrlSP1.UnitsValue = "mm (def. 300mm)";
            this.ctrlSP1.UnitsVisible = true;
            this.ctrlSP1.UnitsWidth = 115;
            this.ctrlSP1.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.Value;
            this.ctrlSP1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Single;
            // 
            // ctrlMode
            // 
            this.ctrlMode.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlMode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlMode.LabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlMode.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Gray;
            this.ctrlMode.LabelWidth = 70;
            this.ctrlMode.Location = new System.Drawing.Point(27, 28);
            this.ctrlMode.MaxLength = 4;
            this.ctrlMode.Name = "ctrlMode";
            this.ctrlMode.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.OnlyValues;
            this.ctrlMode.ShowToBeWrittenState = false;
            this.ctrlMode.Size = new System.Drawing.Size(204, 24);
            this.ctrlMode.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Hidden;
            this.ctrlMode.TabIndex = 0;
            this.ctrlMode.Text = "#Mode#";
            this.ctrlMode.UnitsWidth = 30;
            this.ctrlMode.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.Enum;
            this.ctrlMode.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Single;
            // 
            // lblOutput
            // 
            this.lblOutput.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOutput.Location = new System.Drawing.Point(5, 1);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(187, 24);
            this.lblOutput.TabIndex = 148;
            this.lblOutput.Text = "#Output#";
            this.lblOutput.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblOutput.UseMnemonic = false;
            // 
            // ctrlLineSp1
            // 
            this.ctrlLineSp1.BackColor = System.Drawing.Color.Transparent;
            this.ctrlLineSp1.Location = new System.Drawing.Point(8, 58);
            this.ctrlLineSp1.Name = "ctrlLineSp1";
            this.ctrlLineSp1.Size = new System.Drawing.Size(50, 24);
            this.ctrlLineSp1.TabIndex = 186;
            // 
            // ctrlLineSp2
            // 
            this.ctrlLineSp2.BackColor = System.Drawing.Color.Transparent;
            this.ctrlLineSp2.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.ctrlLineSp2.Location = new System.Drawing.Point(8, 88);
            this.ctrlLineSp2.Name = "ctrlLineSp2";
            this.ctrlLineSp2.Size = new System.Drawing.Size(50, 24);
            this.ctrlLineSp2.TabIndex = 187;
            // 
            // ctrlLogic
            // 
            this.ctrlLogic.ControlLabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlLogic.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlLogic.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlLogic.LabelTextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrlLogic.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Gray;
            this.ctrlLogic.LabelWidth = 70;
            this.ctrlLogic.Location = new System.Drawing.Point(27, 118);
            this.ctrlLogic.MaxLength = 4;
            this.ctrlLogic.Name = "ctrlLogic";
            this.ctrlLogic.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.OnlyValues;
            this.ctrlLogic.ShowToBeWrittenState = false;
            this.ctrlLogic.Size = new System.Drawing.Size(204, 24);
            this.ctrlLogic.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Hidden;
            this.ctrlLogic.TabIndex = 3;
            this.ctrlLogic.Text = "#Logic#";
            this.ctrlLogic.UnitsWidth = 30;
            this.ctrlLogic.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.Enum;
            this.ctrlLogic.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Single;
            // 
            // ctrlOutputConfiguration
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.ctrlLogic);
            this.Controls.Add(this.ctrlLineSp2);
            this.Controls.Add(this.ctrlLineSp1);
            this.Controls.Add(this.ctrlSP2);
            this.Controls.Add(this.ctrlOffDelay);
            this.Controls.Add(this.ctrlSP1);
            this.Controls.Add(this.ctrlMode);
            this.Controls.Add(this.lblOutput);
            this.Name = "ctrlOutputConfiguration";
            this.Padding = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.Size = new System.Drawing.Size(281, 180);
            this.ResumeLayout(false);

        }

		#endregion

		#region Properties

        ///<summary>
        ///Dedicates the output mode(START POINT, Segmented POINT ...)
        /// </summary>
        [DefaultValue("")]
        public string StartPointVariable
        {
            get { return ctrlMode.VariableName; }
            set { ctrlMode.VariableName = value; }
        }

        ///<summary>
        ///Dedicates the amplitude of the first parameter
        /// </summary>
        [DefaultValue("")]
        public string AmplitudeVariable
        {
            get { return ctrlSP1.VariableName; }
            set { ctrlSP1.VariableName = value; }
        }

        ///<summary>
        ///Dedicates the length of the output
        /// </summary>
        [DefaultValue("")]
        public string LengthVariable
        {
            get { return this.ctrlOffDelay.VariableName; }
            set { ctrlOffDelay.VariableName = value; }
        }

        ///<summary>
        ///Dedicates the logic of level
        /// </summary>
        [DefaultValue("")]
        public string LogicVariable
        {
            get { return ctrlLogic.VariableName; }
            set { ctrlLogic.VariableName = value; }
        }

        [DefaultValue(typeof(Color), "0x000000")]
        public Color LineColor
        {
            get { return m_LineColor; }
            set
            {
                m_LineColor = value;
                this.ctrlLineSp1.ForeColor = m_LineColor;
                this.ctrlLineSp2.ForeColor = m_LineColor;
            }
        }

        public bool SP1Visible
        {
            get { return this.ctrlLineSp1.Visible; }
            set { this.ctrlLineSp1.Visible = value; }
        }

        public bool SP2Visible
        {
            get { return this.ctrlLineSp2.Visible; }
            set { this.ctrlLineSp2.Visible = value; }
        }
        #endregion

        protected override void OnVariableNameChanged()
        {
            base.OnVariableNameChanged();

            this.lblOutput.VariableName = base.VariableName;

            VAR var = DTM.General.ToolFunctions.ParseEnum<VAR>(base.VariableName);
            int j = 2;
            ctrlMode.VariableName = ((VAR)((int)var + (j++))).ToString();
            ctrlLogic.VariableName = ((VAR)((int)var + (j++))).ToString();
            ctrlSP1.VariableName = ((VAR)((int)var + (j++))).ToString();
            ctrlSP2.VariableName = ((VAR)((int)var + (j++))).ToString();
            ctrlOffDelay.VariableName = ((VAR)((int)var + (j++))).ToString();
        }

        private void ctrl_Enter(object sender, EventArgs e)
        {
            this.OnEnter(e);
        }
	}
}
