/*
 * A display control that arranges four output sub-controls in a two-by-two grid above a strip
 * holding logging start and stop buttons, a log state label and maintenance warning labels. The
 * constructor binds each child to a named variable. OnInitialised subscribes to the log-active and
 * device-name variables, and their updates are cached in fields on the UI thread.
 * PrepareSetInvisible uses those cached values to ask the user before the display is hidden while
 * logging is active. OnResize recomputes the grid on every resize.
 */
namespace SELBERO.PF.VIM3.UI.Display
{
    using SELBERO.BaseUI;
    using SELBERO.BaseUI.Classes;
    using SELBERO.BaseUI.GenericControl;
    using SELBERO.BaseUI.General;
    using SELBERO.PF.BaseUi.UI.Display;
    using SELBERO.PF.VIM3.Dtm;
    using SELBERO.PF.VIM3.UI.Controls;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    [ComVisible(false)]
    public class ctrlDisplaySensorConfigurationOutput : ctrlBaseDisplayControl
    {
        private IContainer components;
        /// <summary>
        /// Last received VarLogActive value as an int; stays 0 until the first update, and only the
        /// value 1 triggers the confirmation in PrepareSetInvisible.
        /// </summary>
        private int m_LogActive;
        private BaseFlatButton btLoggingStart;
        private BaseFlatButton btLoggingStop;
        private BaseLabel lblMaintenanceWarning;
        private BaseLabel lblMaintenanceWarningValue;
        private BaseLabel lblLogState;
        private ctrlOutput ctrlOutput1;
        private ctrlOutput ctrlOutput2;
        private ctrlOutput ctrlOutput3;
        private ctrlOutput ctrlOutput4;
        private Panel panelConfiguration;
        private Panel panelMaintennance;
        /// <summary>
        /// Caption for the confirmation message box; empty until a VarDeviceName update arrives.
        /// </summary>
        private string m_DeviceName = "";

        /// <summary>
        /// InitializeComponent must run first because it creates the child controls; assigning
        /// VariableName before it would dereference null fields. Both maintenance labels are bound
        /// to the same variable.
        /// </summary>
        public ctrlDisplaySensorConfigurationOutput() : base(VAR.DisplaySensorConfigurationOutput.ToString())
        {
            this.InitializeComponent();
            this.btLoggingStart.VariableName = VAR.ButtonLogStart.ToString();
            this.btLoggingStop.VariableName = VAR.ButtonLogStop.ToString();
            this.lblLogState.VariableName = VAR.VarLogState.ToString();
            this.ctrlOutput1.VariableName = VAR.LabelMDC1.ToString();
            this.ctrlOutput2.VariableName = VAR.LabelMDC2.ToString();
            this.ctrlOutput3.VariableName = VAR.LabelMDC3.ToString();
            this.ctrlOutput4.VariableName = VAR.LabelMDC4.ToString();
            this.lblMaintenanceWarning.VariableName = VAR.VarMaintenanceWarning.ToString();
            this.lblMaintenanceWarningValue.VariableName = VAR.VarMaintenanceWarning.ToString();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlDisplaySensorConfigurationOutput));
            this.panelConfiguration = new System.Windows.Forms.Panel();
            this.ctrlOutput1 = new SELBERO.PF.VIM3.UI.Controls.ctrlOutput();
            this.ctrlOutput4 = new SELBERO.PF.VIM3.UI.Controls.ctrlOutput();
            this.ctrlOutput3 = new SELBERO.PF.VIM3.UI.Controls.ctrlOutput();
            this.ctrlOutput2 = new SELBERO.PF.VIM3.UI.Controls.ctrlOutput();
            this.panelMaintennance = new System.Windows.Forms.Panel();
            this.lblMaintenanceWarningValue = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblMaintenanceWarning = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblLogState = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.btLoggingStop = new SELBERO.BaseUI.GenericControl.BaseFlatButton();
            this.btLoggingStart = new SELBERO.BaseUI.GenericControl.BaseFlatButton();
            this.panelConfiguration.SuspendLayout();
            this.panelMaintennance.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelConfiguration
            // 
            this.panelConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelConfiguration.BackColor = System.Drawing.Color.Transparent;
            this.panelConfiguration.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelConfiguration.Controls.Add(this.ctrlOutput4);
            this.panelConfiguration.Controls.Add(this.ctrlOutput1);
            this.panelConfiguration.Controls.Add(this.ctrlOutput3);
            this.panelConfiguration.Controls.Add(this.ctrlOutput2);
            this.panelConfiguration.Location = new System.Drawing.Point(0, 0);
            this.panelConfiguration.Name = "panelConfiguration";
            this.panelConfiguration.Size = new System.Drawing.Size(1100, 732);
            this.panelConfiguration.TabIndex = 0;
            // 
            // ctrlOutput1
            // 
            this.ctrlOutput1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctrlOutput1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctrlOutput1.Location = new System.Drawing.Point(3, 3);
            this.ctrlOutput1.Name = "ctrlOutput1";
            this.ctrlOutput1.Padding = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.ctrlOutput1.ShowBorder = false;
            this.ctrlOutput1.Size = new System.Drawing.Size(378, 275);
            this.ctrlOutput1.TabIndex = 0;
            // 
            // ctrlOutput4
            // 
            this.ctrlOutput4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctrlOutput4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctrlOutput4.Location = new System.Drawing.Point(401, 484);
            this.ctrlOutput4.Name = "ctrlOutput4";
            this.ctrlOutput4.Padding = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.ctrlOutput4.ShowBorder = false;
            this.ctrlOutput4.Size = new System.Drawing.Size(350, 224);
            this.ctrlOutput4.TabIndex = 3;
            // 
            // ctrlOutput3
            // 
            this.ctrlOutput3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
            this.ctrlOutput3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctrlOutput3.Location = new System.Drawing.Point(3, 484);
            this.ctrlOutput3.Name = "ctrlOutput3";
            this.ctrlOutput3.Padding = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.ctrlOutput3.ShowBorder = false;
            this.ctrlOutput3.Size = new System.Drawing.Size(349, 224);
            this.ctrlOutput3.TabIndex = 2;
            // 
            // ctrlOutput2
            // 
            this.ctrlOutput2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctrlOutput2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctrlOutput2.Location = new System.Drawing.Point(416, 17);
            this.ctrlOutput2.Name = "ctrlOutput2";
            this.ctrlOutput2.Padding = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.ctrlOutput2.ShowBorder = false;
            this.ctrlOutput2.Size = new System.Drawing.Size(432, 261);
            this.ctrlOutput2.TabIndex = 1;
            // 
            // panelMaintennance
            // 
            this.panelMaintennance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMaintennance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(149)))), ((int)(((byte)(206)))), ((int)(((byte)(188)))));
            this.panelMaintennance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelMaintennance.Controls.Add(this.lblMaintenanceWarningValue);
            this.panelMaintennance.Controls.Add(this.lblMaintenanceWarning);
            this.panelMaintennance.Controls.Add(this.lblLogState);
            this.panelMaintennance.Controls.Add(this.btLoggingStop);
            this.panelMaintennance.Controls.Add(this.btLoggingStart);
            this.panelMaintennance.Location = new System.Drawing.Point(0, 738);
            this.panelMaintennance.Name = "panelMaintennance";
            this.panelMaintennance.Size = new System.Drawing.Size(1100, 64);
            this.panelMaintennance.TabIndex = 4;
            // 
            // lblMaintenanceWarningValue
            // 
            this.lblMaintenanceWarningValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(236)))), ((int)(((byte)(218)))));
            this.lblMaintenanceWarningValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMaintenanceWarningValue.Dataset = SELBERO.BaseUI.enumDataset.RangeValue;
            this.lblMaintenanceWarningValue.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.LabelValueRange;
            this.lblMaintenanceWarningValue.Location = new System.Drawing.Point(523, 21);
            this.lblMaintenanceWarningValue.Name = "lblMaintenanceWarningValue";
            this.lblMaintenanceWarningValue.Size = new System.Drawing.Size(50, 23);
            this.lblMaintenanceWarningValue.TabIndex = 161;
            this.lblMaintenanceWarningValue.Text = "#-/-#";
            this.lblMaintenanceWarningValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMaintenanceWarningValue.UseMnemonic = false;
            // 
            // lblMaintenanceWarning
            // 
            this.lblMaintenanceWarning.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblMaintenanceWarning.Location = new System.Drawing.Point(358, 23);
            this.lblMaintenanceWarning.Name = "lblMaintenanceWarning";
            this.lblMaintenanceWarning.Size = new System.Drawing.Size(154, 19);
            this.lblMaintenanceWarning.TabIndex = 160;
            this.lblMaintenanceWarning.Text = "#Maintenance Warning#";
            this.lblMaintenanceWarning.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMaintenanceWarning.UseMnemonic = false;
            // 
            // lblLogState
            // 
            this.lblLogState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLogState.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblLogState.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.LabelNoHelp;
            this.lblLogState.Location = new System.Drawing.Point(579, 5);
            this.lblLogState.Name = "lblLogState";
            this.lblLogState.Size = new System.Drawing.Size(287, 54);
            this.lblLogState.TabIndex = 159;
            this.lblLogState.Text = "#LOG State#";
            this.lblLogState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblLogState.UseMnemonic = false;
            // 
            // btLoggingStop
            // 
            this.btLoggingStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btLoggingStop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.btLoggingStop.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(68)))), ((int)(((byte)(80)))));
            this.btLoggingStop.Image = ((System.Drawing.Image)(resources.GetObject("btLoggingStop.Image")));
            this.btLoggingStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btLoggingStop.Location = new System.Drawing.Point(872, 5);
            this.btLoggingStop.Name = "btLoggingStop";
            this.btLoggingStop.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btLoggingStop.Size = new System.Drawing.Size(223, 54);
            this.btLoggingStop.TabIndex = 5;
            this.btLoggingStop.TabStop = false;
            this.btLoggingStop.Text = "#Stop logging#";
            this.btLoggingStop.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btLoggingStop.UseVisualStyleBackColor = false;
            this.btLoggingStop.ValueColor = System.Drawing.Color.Empty;
            // 
            // btLoggingStart
            // 
            this.btLoggingStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btLoggingStart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.btLoggingStart.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(68)))), ((int)(((byte)(80)))));
            this.btLoggingStart.Image = ((System.Drawing.Image)(resources.GetObject("btLoggingStart.Image")));
            this.btLoggingStart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btLoggingStart.Location = new System.Drawing.Point(872, 5);
            this.btLoggingStart.Name = "btLoggingStart";
            this.btLoggingStart.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btLoggingStart.Size = new System.Drawing.Size(223, 54);
            this.btLoggingStart.TabIndex = 158;
            this.btLoggingStart.TabStop = false;
            this.btLoggingStart.Text = "#Start logging process data#";
            this.btLoggingStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btLoggingStart.UseVisualStyleBackColor = false;
            this.btLoggingStart.ValueColor = System.Drawing.Color.Empty;
            // 
            // ctrlDisplaySensorConfigurationOutput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScroll = true;
            this.Controls.Add(this.panelMaintennance);
            this.Controls.Add(this.panelConfiguration);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlDisplaySensorConfigurationOutput";
            this.Size = new System.Drawing.Size(1106, 804);
            this.Controls.SetChildIndex(this.panelConfiguration, 0);
            this.Controls.SetChildIndex(this.panelMaintennance, 0);
            this.panelConfiguration.ResumeLayout(false);
            this.panelMaintennance.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected override void OnInitialised()
        {
            base.OnInitialised();
            // Both subscriptions share one handler, which tells them apart by the item's
            // VariableName.
            this.DisplayManager.AddUIDataItem(SELBERO.BaseUI.enumDataset.SingleValue, VAR.VarLogActive.ToString(), new SELBERO.BaseUI.General.Action<SELBERO.BaseUI.Classes.UIDataItem, SELBERO.BaseUI.Classes.enumVarAttribute>(this.UIDatatItem_Update), new SELBERO.BaseUI.Classes.enumVarAttribute[1]);
            this.DisplayManager.AddUIDataItem(SELBERO.BaseUI.enumDataset.SingleValue, VAR.VarDeviceName.ToString(), new SELBERO.BaseUI.General.Action<SELBERO.BaseUI.Classes.UIDataItem, SELBERO.BaseUI.Classes.enumVarAttribute>(this.UIDatatItem_Update), new SELBERO.BaseUI.Classes.enumVarAttribute[1]);
        }

        public override bool PrepareSetInvisible()
        {
            bool flag = base.PrepareSetInvisible(); 
            // The user is asked only when the base class already allows hiding and logging is
            // active.
            if (flag && (this.m_LogActive == 1))
            {
                string label = this.DisplayManager.DianavLoc.GetLabel(VAR.MsgLogActiveCloseDisplay.ToString(), base.DisplayManager.LanguageId); 

                // Button2 (No) is the default, so pressing Enter keeps logging running and the
                // display open.
                if (MessageBox.Show(this, label, this.m_DeviceName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // Answering Yes writes 0 to VarLogActive and lets the display hide.
                    base.WriteVariable(SELBERO.BaseUI.enumDataset.SingleValue, VAR.VarLogActive.ToString(), 0);
                }
                else
                {
                    // Returning false keeps the display visible, and logging continues.
                    flag = false;
                }
            }
            return flag;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            try
            {
                int x = 1; 
                int y = 1; 
                // Each cell is half the panel minus 2 pixels. For example, a 1100x732 panel gives
                // 548x364 cells placed at (1,1), (549,1), (1,365) and (549,365).
                Size size = new Size((this.panelConfiguration.Width / 2) - 2, (this.panelConfiguration.Height / 2) - 2); 
                this.ctrlOutput1.Location = new Point(x, y);  
                this.ctrlOutput1.Size = size; 
                x += size.Width; 

                this.ctrlOutput2.Location = new Point(x, y);
                this.ctrlOutput2.Size = size; 
                x = 1; 
                y += size.Height; 

                this.ctrlOutput3.Location = new Point(x, y);
                this.ctrlOutput3.Size = size; 
                x += size.Width;   

                this.ctrlOutput4.Location = new Point(x, y);
                this.ctrlOutput4.Size = size;
            }
            catch
            {
            }
        }

        private void UIDatatItem_Update(SELBERO.BaseUI.Classes.UIDataItem item, SELBERO.BaseUI.Classes.enumVarAttribute attribute)
        {
            // Updates that arrive after disposal are dropped.
            if (!(base.IsDisposed))
            {
                // Callbacks may come from a non-UI thread, so the call is re-queued asynchronously
                // onto the UI thread. It re-enters this method there and takes the branches below.
                if (base.InvokeRequired)
                {
                    base.BeginInvoke(new SELBERO.BaseUI.General.Action<SELBERO.BaseUI.Classes.UIDataItem, SELBERO.BaseUI.Classes.enumVarAttribute>(this.UIDatatItem_Update), new object[] { item, attribute });
                }
                else if (item.VariableName == VAR.VarLogActive.ToString())
                {
                    // Convert.ToInt32 throws if the value is not numeric.
                    this.m_LogActive = Convert.ToInt32(item.Value);
                }
                else if (item.VariableName == VAR.VarDeviceName.ToString())
                {
                    this.m_DeviceName = item.Value.ToString();
                }
            }
        }
    }
}
