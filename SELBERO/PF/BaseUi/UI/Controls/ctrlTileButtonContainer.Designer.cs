namespace SELBERO.PF.BaseUi.UI.Controls
{
    partial class ctrlTileButtonContainer
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ctrlTileButtonContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "ctrlTileButtonContainer";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
