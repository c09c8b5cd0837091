/*
 * A display page that shows one signal-filter drop-down and a bordered description label. The base
 * constructor gets this page's own variable name. The constructor then binds each child control to
 * a DTM variable by name.
 */
namespace SELBERO.PF.VIM3.UI.Display
{
    using SELBERO.BaseUI.GenericControl;
    using SELBERO.PF.BaseUi.UI.Display;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    [ComVisible(false)]
    public class ctrlDisplaySensorConfigurationEvaluation : ctrlBaseDisplayControl
    {
        private IContainer components;

        private BaseLabel lblDescription;
        private Controls.ctrlDTMVariableControl ctrlVarSignalFilter;

        public ctrlDisplaySensorConfigurationEvaluation() : base(VIM3.Dtm.VAR.DisplaySensorConfigurationEvaluation.ToString())
        {
            this.InitializeComponent();
            // The child controls are created inside InitializeComponent, so their VariableName can
            // only be assigned after that call.
            this.ctrlVarSignalFilter.VariableName = VIM3.Dtm.VAR.VarSignalFilter.ToString();
            this.lblDescription.VariableName = VIM3.Dtm.VAR.LabelSignalFilterDescription.ToString();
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
            this.ctrlVarSignalFilter = new Controls.ctrlDTMVariableControl();
            this.lblDescription = new BaseLabel();
            this.SuspendLayout();
            // 
            // ctrlVarSignalFilter
            // 
            this.ctrlVarSignalFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlVarSignalFilter.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ctrlVarSignalFilter.LabelWidth = 220;
            this.ctrlVarSignalFilter.Location = new Point(0, 4);
            this.ctrlVarSignalFilter.Name = "ctrlVarSignalFilter";
            this.ctrlVarSignalFilter.ShowEnumItems = enumSDKShowEnumItems.HideEnumValues;
            this.ctrlVarSignalFilter.ShowToBeWrittenState = false;
            this.ctrlVarSignalFilter.Size = new Size(367, 24);
            this.ctrlVarSignalFilter.StatusVisible = enumStatusVisibilty.Hidden;
            this.ctrlVarSignalFilter.TabIndex = 138;
            this.ctrlVarSignalFilter.TabStop = false;
            this.ctrlVarSignalFilter.Text = "#Signal Filter#";
            this.ctrlVarSignalFilter.VariableControlType = enumVariableControlType.ComboBox;
            this.ctrlVarSignalFilter.WriteValueMode = BaseUI.enumWriteValueMode.AfterLostFocus;
            // 
            // lblDescription
            // 
            this.lblDescription.BackColor = Color.FromArgb(239, 239, 239);
            this.lblDescription.BorderStyle = BorderStyle.FixedSingle;
            this.lblDescription.LabelType = EnumBaseLabelType.TextLabel;
            this.lblDescription.Location = new Point(3, 40);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(593, 133);
            this.lblDescription.TabIndex = 139;
            this.lblDescription.TextAlign = ContentAlignment.MiddleLeft;
            this.lblDescription.UseMnemonic = false;
            // 
            // ctrlDisplaySensorConfigurationEvaluation
            // 
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScroll = true;
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.ctrlVarSignalFilter);
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "ctrlDisplaySensorConfigurationEvaluation";
            this.Size = new Size(603, 182);
            this.Controls.SetChildIndex(this.ctrlVarSignalFilter, 0);
            this.Controls.SetChildIndex(this.lblDescription, 0);
            this.ResumeLayout(false);
        }
    }
}
