/*
 * Pop-up panel that shows a stored value beside the value read from the device, each with an
 * optional unit label, and writes the chosen one back through the supplied IBaseVariableWriter.
 * The constructor takes both values and the writer, then stretches or shrinks the designer layout.
 * VariableName must be set before a button is used, because both buttons write to the variable
 * bound to lblDeviceValue. A successful write, or the Escape key, closes the panel through
 * OnHideControl.
 */
#region Usings

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.BaseUI;
using SELBERO.BaseUI.GenericControl;
using System.Runtime.InteropServices;

#endregion

namespace SELBERO.PF.BaseUi.UI.Display
{
    [ComVisible(false)]
    public class ctrlDisplayDeviceValueState : ctrlBaseDisplayExtendedFunctions
    {
        #region Private Member
        private IBaseVariableWriter m_VariableWriter;
        private object m_OnlineValue = null;
        private object m_OfflineValue = null;
        /// <summary>
        /// An empty name means the stored-value button makes no second write.
        /// </summary>
        private string m_WriteVariableName = "";
        #endregion

        #region Designer

        private System.ComponentModel.Container components = null;
        private BaseButton btUseDTMValue;
        private BaseButton btUseDeviceValue;
        private BaseLabel lblCDeviceValue;
        private BaseLabel lblCDTMValue;
        private BaseLabel lblDeviceValue;
        private BaseLabel lblDTMValueUnit;
        private BaseLabel lblDeviceValueUnit;
        private BaseLabel lblDTMValue;

        #endregion

        #region Ctor
        public ctrlDisplayDeviceValueState(IBaseVariableWriter variablewriter, string displayname, object offlinevalue, object onlinevalue, string titlename, string writevariablename, int valuewidth, bool useunit)
            : base(displayname, titlename)
        {
            InitializeComponent();

            this.m_VariableWriter = variablewriter;
            this.m_OfflineValue = offlinevalue;
            this.m_OnlineValue = onlinevalue;
            this.m_WriteVariableName = writevariablename;
            this.BorderColor = System.Drawing.Color.FromArgb(100, 120, 137);

            // The layout only ever grows here: a valuewidth at or below the designer width of 158
            // leaves it as it is. Example: 200 gives add = 42, so both value labels become 200
            // wide, the units and buttons move right by 42, and the panel grows by 42 plus
            // lblCDTMValue.Left (3), so 45 in all.
            int buttonLeft = btUseDeviceValue.Left;
            if (valuewidth > lblDTMValue.Width)
            {
                int add = valuewidth - lblDTMValue.Width;
                lblDTMValue.Width = valuewidth; ;
                lblDeviceValue.Width = valuewidth;
                lblDeviceValueUnit.Left += add;
                lblDTMValueUnit.Left += add;
                this.Width += add + lblCDTMValue.Left;
                btUseDeviceValue.Left += add;
                btUseDTMValue.Left += add;
            }

            // This runs after the widening, so the buttons shift from their already-moved
            // positions. Hiding the units takes the unit label width (70 from the designer) off
            // the panel and moves both buttons left by the same amount, but never more than the
            // widening moved the buttons right.
            if (useunit == false)
            {
                int width = Math.Min(lblDeviceValueUnit.Width, btUseDeviceValue.Left - buttonLeft);
                lblDeviceValueUnit.Visible = false;
                lblDTMValueUnit.Visible = false;
                this.Width -= width;
                btUseDeviceValue.Left -= width;
                btUseDTMValue.Left -= width;
            }

            btUseDeviceValue.VariableName = "ButtonDeviceValue";
            btUseDTMValue.VariableName = "ButtonDTMValue";

            lblCDeviceValue.VariableName = "LabelDeviceValue";
            lblCDTMValue.VariableName = "LabelDTMValue";
        }
        #endregion

        #region Public Method

        public string VariableName
        {
            get
            {
                return this.lblDeviceValue.VariableName;
            }
            set
            {
                // All four labels bind to one variable, so both rows show that variable's value
                // and unit; the getter reads the name back from lblDeviceValue.
                this.lblDeviceValue.VariableName = value;
                this.lblDTMValue.VariableName = value;
                this.lblDeviceValueUnit.VariableName = value;
                this.lblDTMValueUnit.VariableName = value;
            }
        }

        [DefaultValue(EnumBaseLabelType.Value)]
        public EnumBaseLabelType LabelType
        {
            get
            {
                return this.lblDeviceValue.LabelType;
            }
            set
            {
                // Only the value labels change type; the unit labels keep the Unit type set in the
                // designer.
                this.lblDeviceValue.LabelType = value;
                this.lblDTMValue.LabelType = value;
            }
        }
        #endregion

        #region protected method

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Escape closes the panel without writing anything; every other key gets the base
            // handling.
            if (e.KeyCode == Keys.Escape)
            {
                this.OnHideControl(e);
            }
            else
            {
                base.OnKeyDown(e);
            }
        }
        #endregion

        #region Virtual Event Handler

        private void btUseDeviceValue_Click(object sender, EventArgs e)
        {
            // Writes the value read from the device into the UserProgram dataset; if the writer
            // reports failure, the panel stays open.
            if (this.m_VariableWriter.WriteVariable(enumDataset.UserProgram, this.DisplayName, lblDeviceValue.VariableName, this.m_OnlineValue))
            {
                this.OnHideControl(new EventArgs());
            }
        }

        private void btUseDTMValue_Click(object sender, EventArgs e)
        {
            if (this.m_VariableWriter.WriteVariable(enumDataset.UserProgram, this.DisplayName, lblDeviceValue.VariableName, this.m_OfflineValue))
            {
                // Runs only after the stored value was written successfully. It writes the bound
                // variable's name as the value of m_WriteVariableName, and its result is not
                // checked, so the panel closes either way.
                if (this.m_WriteVariableName != "")
                {
                    this.m_VariableWriter.WriteVariable(enumDataset.UserProgram, this.DisplayName, this.m_WriteVariableName, lblDeviceValue.VariableName);
                }
                this.OnHideControl(new EventArgs());
            }
        }

        #endregion

        #region Designer
        private void InitializeComponent()
        {
            this.btUseDTMValue = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btUseDeviceValue = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.lblCDTMValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblCDeviceValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblDTMValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblDeviceValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblDTMValueUnit = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblDeviceValueUnit = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.panelData.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelData
            // 
            this.panelData.Controls.Add(this.lblDeviceValueUnit);
            this.panelData.Controls.Add(this.lblDTMValueUnit);
            this.panelData.Controls.Add(this.lblDeviceValue);
            this.panelData.Controls.Add(this.lblDTMValue);
            this.panelData.Controls.Add(this.lblCDeviceValue);
            this.panelData.Controls.Add(this.lblCDTMValue);
            this.panelData.Controls.Add(this.btUseDTMValue);
            this.panelData.Controls.Add(this.btUseDeviceValue);
            this.panelData.Size = new System.Drawing.Size(345, 91);
            // 
            // btUseDTMValue
            // 
            this.btUseDTMValue.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btUseDTMValue.Location = new Point(175, 59);
            this.btUseDTMValue.Margin = new Padding(3, 4, 3, 4);
            this.btUseDTMValue.Name = "btUseDTMValue";
            this.btUseDTMValue.OnlyLabelObserver = true;
            this.btUseDTMValue.ReadOnlyColor = Color.Empty;
            this.btUseDTMValue.Size = new Size(163, 28);
            this.btUseDTMValue.TabIndex = 54;
            this.btUseDTMValue.TabStop = false;
            this.btUseDTMValue.Text = "#UseDTMValue#";
            this.btUseDTMValue.ValueColor = SystemColors.Control;
            this.btUseDTMValue.Click += new EventHandler(btUseDTMValue_Click);
            // 
            // btUseDeviceValue
            // 
            this.btUseDeviceValue.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btUseDeviceValue.Location = new Point(6, 59);
            this.btUseDeviceValue.Margin = new Padding(3, 4, 3, 4);
            this.btUseDeviceValue.Name = "btUseDeviceValue";
            this.btUseDeviceValue.OnlyLabelObserver = true;
            this.btUseDeviceValue.ReadOnlyColor = Color.Empty;
            this.btUseDeviceValue.Size = new Size(163, 28);
            this.btUseDeviceValue.TabIndex = 53;
            this.btUseDeviceValue.TabStop = false;
            this.btUseDeviceValue.Text = "#UseDeviceValue#";
            this.btUseDeviceValue.ValueColor = SystemColors.Control;
            this.btUseDeviceValue.Click += new EventHandler(btUseDeviceValue_Click);
            // 
            // lblCDTMValue
            // 
            this.lblCDTMValue.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblCDTMValue.Location = new Point(3, 3);
            this.lblCDTMValue.Name = "lblCDTMValue";
            this.lblCDTMValue.Size = new Size(122, 22);
            this.lblCDTMValue.TabIndex = 100;
            this.lblCDTMValue.Text = "#DTM Value#";
            this.lblCDTMValue.TextAlign = ContentAlignment.BottomLeft;
            this.lblCDTMValue.UseMnemonic = false;
            this.lblCDTMValue.WriteValueMode = enumWriteValueMode.None;
            // 
            // lblCDeviceValue
            // 
            this.lblCDeviceValue.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblCDeviceValue.Location = new Point(3, 28);
            this.lblCDeviceValue.Name = "lblCDeviceValue";
            this.lblCDeviceValue.Size = new Size(122, 22);
            this.lblCDeviceValue.TabIndex = 101;
            this.lblCDeviceValue.Text = "#Device Value#";
            this.lblCDeviceValue.TextAlign = ContentAlignment.BottomLeft;
            this.lblCDeviceValue.UseMnemonic = false;
            this.lblCDeviceValue.WriteValueMode = enumWriteValueMode.None;
            // 
            // lblDTMValue
            // 
            this.lblDTMValue.BorderStyle = BorderStyle.FixedSingle;
            this.lblDTMValue.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDTMValue.LabelType = EnumBaseLabelType.Value;
            this.lblDTMValue.Location = new Point(131, 7);
            this.lblDTMValue.Name = "lblDTMValue";
            this.lblDTMValue.Size = new Size(158, 18);
            this.lblDTMValue.TabIndex = 112;
            this.lblDTMValue.TextAlign = ContentAlignment.MiddleLeft;
            this.lblDTMValue.UseMnemonic = false;
            this.lblDTMValue.WriteValueMode = enumWriteValueMode.None;
            // 
            // lblDeviceValue
            // 
            this.lblDeviceValue.Dataset = enumDataset.Device;
            this.lblDeviceValue.BorderStyle = BorderStyle.FixedSingle;
            this.lblDeviceValue.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDeviceValue.LabelType = EnumBaseLabelType.Value;
            this.lblDeviceValue.Location = new Point(131, 32);
            this.lblDeviceValue.Name = "lblDeviceValue";
            this.lblDeviceValue.Size = new Size(158, 18);
            this.lblDeviceValue.TabIndex = 113;
            this.lblDeviceValue.TextAlign = ContentAlignment.MiddleLeft;
            this.lblDeviceValue.UseMnemonic = false;
            this.lblDeviceValue.WriteValueMode = enumWriteValueMode.None;
            // 
            // lblDTMValueUnit
            // 
            this.lblDTMValueUnit.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDTMValueUnit.LabelType = EnumBaseLabelType.Unit;
            this.lblDTMValueUnit.Location = new Point(295, 7);
            this.lblDTMValueUnit.Name = "lblDTMValueUnit";
            this.lblDTMValueUnit.Size = new Size(70, 18);
            this.lblDTMValueUnit.TabIndex = 114;
            this.lblDTMValueUnit.Text = "#mm#";
            this.lblDTMValueUnit.TextAlign = ContentAlignment.MiddleLeft;
            this.lblDTMValueUnit.UseMnemonic = false;
            this.lblDTMValueUnit.WriteValueMode = enumWriteValueMode.None;
            // 
            // lblDeviceValueUnit
            // 
            this.lblDeviceValueUnit.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDeviceValueUnit.LabelType = EnumBaseLabelType.Unit;
            this.lblDeviceValueUnit.Location = new Point(295, 32);
            this.lblDeviceValueUnit.Name = "lblDeviceValueUnit";
            this.lblDeviceValueUnit.Size = new Size(70, 18);
            this.lblDeviceValueUnit.TabIndex = 115;
            this.lblDeviceValueUnit.Text = "#mm#";
            this.lblDeviceValueUnit.TextAlign = ContentAlignment.MiddleLeft;
            this.lblDeviceValueUnit.UseMnemonic = false;
            this.lblDeviceValueUnit.WriteValueMode = enumWriteValueMode.None;
            // 
            // ctrlDisplayDeviceValueState
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Name = "ctrlDisplayDeviceValueState";
            this.Size = new Size(349, 131);
            this.panelData.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region disposing

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
