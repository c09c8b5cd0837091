namespace SELBERO.PF.BaseUi.UI.Controls
{
    partial class ctrlTreeHeader
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.btReduceTree = new System.Windows.Forms.Button();
            this.btExpandTree = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btReduceTree
            // 
            this.btReduceTree.FlatAppearance.BorderSize = 0;
            this.btReduceTree.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btReduceTree.Image = global::SELBERO.PF.BaseUi.Properties.Resources.ReduceTree;
            this.btReduceTree.Location = new System.Drawing.Point(19, 19);
            this.btReduceTree.Name = "btReduce";
            this.btReduceTree.Size = new System.Drawing.Size(32, 32);
            this.btReduceTree.TabIndex = 8;
            this.btReduceTree.UseVisualStyleBackColor = true;
            // 
            // btExpandTree
            // 
            this.btExpandTree.FlatAppearance.BorderSize = 0;
            this.btExpandTree.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btExpandTree.Image = global::SELBERO.PF.BaseUi.Properties.Resources.ExpandTree;
            this.btExpandTree.Location = new System.Drawing.Point(19, 19);
            this.btExpandTree.Name = "btExpandTree";
            this.btExpandTree.Size = new System.Drawing.Size(32, 32);
            this.btExpandTree.TabIndex = 9;
            this.btExpandTree.UseVisualStyleBackColor = true;
            // 
            // ctrlTreeHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.btExpandTree);
            this.Controls.Add(this.btReduceTree);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlTreeHeader";
            this.Size = new System.Drawing.Size(273, 70);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btReduceTree;
        private System.Windows.Forms.Button btExpandTree;
    }
}
