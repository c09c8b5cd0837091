namespace SELBERO.PF.BaseUi.UI.Display
{
    partial class ctrlBaseDisplayControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelHeadline = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            //
            // panelHeadline
            //
            this.panelHeadline.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelHeadline.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeadline.Location = new System.Drawing.Point(0, 0);
            this.panelHeadline.Name = "panelHeadline";
            this.panelHeadline.Size = new System.Drawing.Size(508, 1);
            this.panelHeadline.TabIndex = 86;
            this.panelHeadline.Visible = false;
            //
            // ctrlBaseDisplayControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panelHeadline);
            this.Name = "ctrlBaseDisplayControl";
            this.Size = new System.Drawing.Size(508, 200);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
