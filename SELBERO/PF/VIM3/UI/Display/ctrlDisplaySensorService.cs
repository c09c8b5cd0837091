/*
 * Service display with three stacked reset buttons (factory defaults, application reset and
 * maintenance reset) inside a panel that fills the control. Each button is bound to its own device
 * variable by name once the layout has been built.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.VIM3.Dtm;

namespace SELBERO.PF.VIM3.UI.Display
{
    [ComVisible(false)]
    public class ctrlDisplaySensorService : ctrlBaseDisplayControl
    {

        #region private user

        private BaseFlatButton btResetToFactoryDefaults;
        private BaseFlatButton btApplicationReset;
        private BaseFlatButton btMaintenanceReset;
        private Panel panelData;

        #endregion
        #region internal

        private string m_MsgAlignmentAid = "#MsgAlignmentAid#";
        private string m_DeviceName = "#DeviceName#";

        #endregion

        /// <summary>
        /// The buttons exist only after InitializeComponent, so the VariableName bindings must
        /// follow it. Each binding replaces the placeholder text wiring with the variable that the
        /// button acts on.
        /// </summary>
        public ctrlDisplaySensorService()
            : base(VAR.DisplaySensorService.ToString())
        {
            InitializeComponent();

            this.btResetToFactoryDefaults.VariableName = VAR.ButtonRestoreFactorySettings.ToString();
            this.btApplicationReset.VariableName = VAR.ButtonApplicationReset.ToString();
            this.btMaintenanceReset.VariableName = VAR.ButtonMaintenanceReset.ToString();
        }

        private void InitializeComponent()
        {
            this.btResetToFactoryDefaults = new BaseFlatButton();
            this.btApplicationReset = new BaseFlatButton();
            this.btMaintenanceReset = new BaseFlatButton();
            this.panelData = new System.Windows.Forms.Panel();
            this.panelData.SuspendLayout();
            this.SuspendLayout();
            // 
            // btResetToFactoryDefaults
            // 
            this.btResetToFactoryDefaults.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(207)))), ((int)(((byte)(200)))));
            this.btResetToFactoryDefaults.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(68)))), ((int)(((byte)(80)))));
            this.btResetToFactoryDefaults.Location = new System.Drawing.Point(22, 9);
            this.btResetToFactoryDefaults.Name = "btResetToFactoryDefaults";
            this.btResetToFactoryDefaults.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btResetToFactoryDefaults.Size = new System.Drawing.Size(246, 25);
            this.btResetToFactoryDefaults.TabIndex = 150;
            this.btResetToFactoryDefaults.TabStop = false;
            this.btResetToFactoryDefaults.Text = "#ResetToFactoryDefaults#";
            this.btResetToFactoryDefaults.UseVisualStyleBackColor = false;
            this.btResetToFactoryDefaults.ValueColor = System.Drawing.Color.Empty;
            // 
            // btApplicationReset
            // 
            this.btApplicationReset.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(207)))), ((int)(((byte)(200)))));
            this.btApplicationReset.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(68)))), ((int)(((byte)(80)))));
            this.btApplicationReset.Location = new System.Drawing.Point(22, 46);
            this.btApplicationReset.Name = "btApplicationReset";
            this.btApplicationReset.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btApplicationReset.Size = new System.Drawing.Size(246, 25);
            this.btApplicationReset.TabIndex = 152;
            this.btApplicationReset.TabStop = false;
            this.btApplicationReset.Text = "#Application Reset#";
            this.btApplicationReset.UseVisualStyleBackColor = false;
            this.btApplicationReset.ValueColor = System.Drawing.Color.Empty;
            // 
            // btMaintenanceReset
            // 
            this.btMaintenanceReset.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(207)))), ((int)(((byte)(200)))));
            this.btMaintenanceReset.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(68)))), ((int)(((byte)(80)))));
            this.btMaintenanceReset.Location = new System.Drawing.Point(22, 83);
            this.btMaintenanceReset.Name = "btMaintenanceReset";
            this.btMaintenanceReset.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btMaintenanceReset.Size = new System.Drawing.Size(246, 25);
            this.btMaintenanceReset.TabIndex = 153;
            this.btMaintenanceReset.TabStop = false;
            this.btMaintenanceReset.Text = "#Maintenance Reset#";
            this.btMaintenanceReset.UseVisualStyleBackColor = false;
            this.btMaintenanceReset.ValueColor = System.Drawing.Color.Empty;
            // 
            // panelData
            // 
            this.panelData.Controls.Add(this.btResetToFactoryDefaults);
            this.panelData.Controls.Add(this.btMaintenanceReset);
            this.panelData.Controls.Add(this.btApplicationReset);
            this.panelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelData.Location = new System.Drawing.Point(0, 1);
            this.panelData.Name = "panelData";
            this.panelData.Size = new System.Drawing.Size(289, 117);
            this.panelData.TabIndex = 168;
            // 
            // ctrlDisplaySensorService
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScroll = true;
            this.Controls.Add(this.panelData);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlDisplaySensorService";
            this.Size = new System.Drawing.Size(289, 118);
            this.Controls.SetChildIndex(this.panelData, 0);
            this.panelData.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
