namespace SELBERO.PF.BaseUi.UI.Controls
{
    partial class ctrlTabViewContainer
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tabData = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.tabData)).BeginInit();
            this.tabData.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabData
            // 
            this.tabData.Appearance.BackColor = System.Drawing.Color.White;
            this.tabData.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.tabData.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabData.Appearance.ForeColor = System.Drawing.Color.White;
            this.tabData.Appearance.Options.UseBackColor = true;
            this.tabData.Appearance.Options.UseBorderColor = true;
            this.tabData.Appearance.Options.UseFont = true;
            this.tabData.Appearance.Options.UseForeColor = true;
            this.tabData.AppearancePage.Header.BackColor = System.Drawing.Color.White;
            this.tabData.AppearancePage.Header.BorderColor = System.Drawing.Color.Black;
            this.tabData.AppearancePage.Header.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabData.AppearancePage.Header.Options.UseBackColor = true;
            this.tabData.AppearancePage.Header.Options.UseBorderColor = true;
            this.tabData.AppearancePage.Header.Options.UseFont = true;
            this.tabData.AppearancePage.HeaderActive.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(165)))), ((int)(((byte)(135)))));
            this.tabData.AppearancePage.HeaderActive.Options.UseForeColor = true;
            this.tabData.AppearancePage.PageClient.BackColor = System.Drawing.Color.White;
            this.tabData.AppearancePage.PageClient.Options.UseBackColor = true;
            this.tabData.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tabData.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.tabData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabData.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabData.Location = new System.Drawing.Point(0, 0);
            this.tabData.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.tabData.LookAndFeel.UseDefaultLookAndFeel = false;
            this.tabData.Margin = new System.Windows.Forms.Padding(0);
            this.tabData.Name = "tabData";
            this.tabData.SelectedTabPage = this.xtraTabPage1;
            this.tabData.Size = new System.Drawing.Size(554, 349);
            this.tabData.TabIndex = 1;
            this.tabData.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Appearance.PageClient.BorderColor = System.Drawing.Color.White;
            this.xtraTabPage1.Appearance.PageClient.Options.UseBorderColor = true;
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(552, 322);
            this.xtraTabPage1.Text = "xtraTabPage1";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Appearance.Header.BorderColor = System.Drawing.Color.Black;
            this.xtraTabPage2.Appearance.Header.Options.UseBorderColor = true;
            this.xtraTabPage2.Appearance.PageClient.BorderColor = System.Drawing.Color.White;
            this.xtraTabPage2.Appearance.PageClient.Options.UseBorderColor = true;
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(900, 524);
            this.xtraTabPage2.Text = "xtraTabPage2";
            // 
            // ctrlTabViewContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tabData);
            this.Name = "ctrlTabViewContainer";
            this.Size = new System.Drawing.Size(554, 349);
            ((System.ComponentModel.ISupportInitialize)(this.tabData)).EndInit();
            this.tabData.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl tabData;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
    }
}
