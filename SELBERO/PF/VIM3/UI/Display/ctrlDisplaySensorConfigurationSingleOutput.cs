/*
 * Shows the settings of one of four sensor outputs by hosting a single output control that fills
 * the whole display. The constructor picks which output label the child control is bound to, based
 * on the display variant passed in.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.VIM3.Dtm;

namespace SELBERO.PF.VIM3.UI.Display
{
    [ComVisible(false)]
    internal class ctrlDisplaySensorConfigurationSingleOutput : ctrlBaseDisplayControl
    {
        Controls.ctrlOutput ctrlOutput;
        
        #region private user
        private string m_MsgAlignmentAid = "#MsgAlignmentAid#";
        private string m_DeviceName = "#DeviceName#";

        #endregion

        /// <summary>
        /// The variant's name also becomes the display's own name in the base class. Output1 to
        /// Output4 are mapped to LabelMDC1 to LabelMDC4; for example,
        /// DisplaySensorConfigurationOutput2 binds the child to LabelMDC2. Any other variant leaves
        /// the child's VariableName as the designer set it. InitializeComponent must run first
        /// because it creates ctrlOutput, which would otherwise still be null here.
        /// </summary>
        public ctrlDisplaySensorConfigurationSingleOutput(VAR vardisplay)
            : base(vardisplay.ToString())
        {
            InitializeComponent();
            switch (vardisplay)
            {
                case VAR.DisplaySensorConfigurationOutput1:
                    ctrlOutput.VariableName = VAR.LabelMDC1.ToString();
                    break;
                case VAR.DisplaySensorConfigurationOutput2:
                    ctrlOutput.VariableName = VAR.LabelMDC2.ToString();
                    break;
                case VAR.DisplaySensorConfigurationOutput3:
                    ctrlOutput.VariableName = VAR.LabelMDC3.ToString();
                    break;
                case VAR.DisplaySensorConfigurationOutput4:
                    ctrlOutput.VariableName = VAR.LabelMDC4.ToString();
                    break;
                default:
                    break;
            }
        }

        private void InitializeComponent()
        {
            this.ctrlOutput = new SELBERO.PF.VIM3.UI.Controls.ctrlOutput();
            this.SuspendLayout();
            // 
            // ctrlOutput
            // 
            this.ctrlOutput.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctrlOutput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ctrlOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlOutput.Location = new System.Drawing.Point(0, 1);
            this.ctrlOutput.Name = "ctrlOutput";
            this.ctrlOutput.Padding = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.ctrlOutput.ShowBorder = false;
            this.ctrlOutput.Size = new System.Drawing.Size(614, 367);
            this.ctrlOutput.TabIndex = 87;
            // 
            // ctrlDisplaySensorConfigurationSingleOutput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScroll = true;
            this.Controls.Add(this.ctrlOutput);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlDisplaySensorConfigurationSingleOutput";
            this.Size = new System.Drawing.Size(614, 368);
            this.Controls.SetChildIndex(this.ctrlOutput, 0);
            this.ResumeLayout(false);

        }

    }
}
