namespace SELBERO.PF.BaseUi.UI.Controls
{
    partial class ctrlTileButton
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.btShowDisplay = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btShowDisplay
            // 
            this.btShowDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btShowDisplay.BackColor = System.Drawing.Color.Transparent;
            this.btShowDisplay.FlatAppearance.BorderSize = 0;
            this.btShowDisplay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btShowDisplay.Image = global::SELBERO.PF.BaseUi.Properties.Resources.ArrowRight;
            this.btShowDisplay.Location = new System.Drawing.Point(251, 12);
            this.btShowDisplay.Name = "btShowDisplay";
            this.btShowDisplay.Size = new System.Drawing.Size(32, 32);
            this.btShowDisplay.TabIndex = 10;
            this.btShowDisplay.UseVisualStyleBackColor = false;
            // 
            // ctrlTileButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.btShowDisplay);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlTileButton";
            this.Size = new System.Drawing.Size(300, 200);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btShowDisplay;
    }
}
