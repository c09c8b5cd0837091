using System.Windows.Forms;
namespace SELBERO.PF.BaseUi.UI.Controls
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ctrlHeaderControl : SELBERO.BaseUI.GenericControl.BaseControl
	{
		private System.ComponentModel.IContainer components;

		private SELBERO.BaseUI.GenericControl.BaseLabel lblDeviceName;

		private SELBERO.BaseUI.GenericControl.BaseLabel lblDeviceFamily;

		private System.Windows.Forms.PictureBox picLogo;

		private System.Drawing.Bitmap m_Logo;

		private readonly System.Drawing.Color CSTARTCOLOR = System.Drawing.Color.FromArgb(153, 154, 171);

		public ctrlHeaderControl()
		{
			m_Logo = new System.Drawing.Bitmap(System.Reflection.Assembly.GetAssembly(typeof(SELBERO.PF.BaseUi.UI.Controls.ctrlHeaderControl)).GetManifestResourceStream("SELBERO.PF.BaseUi.UI.Resources.headlogo.png"));
			InitializeComponent();
			picLogo.SizeChanged += new System.EventHandler(picLogo_SizeChanged);
			picLogo.Image = m_Logo;
			lblDeviceFamily.TextChanged += new System.EventHandler(lblDeviceFamily_TextChanged);
			lblDeviceName.TextChanged += new System.EventHandler(lblDeviceName_TextChanged);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);		
			SetStyle(ControlStyles.DoubleBuffer, true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
			if (disposing && (m_Logo != null))
			{
				m_Logo.Dispose();
				m_Logo = null;
			}
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.picLogo = new System.Windows.Forms.PictureBox();
			this.lblDeviceName = new SELBERO.BaseUI.GenericControl.BaseLabel();
			this.lblDeviceFamily = new SELBERO.BaseUI.GenericControl.BaseLabel();
			((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// picLogo
			// 
			this.picLogo.BackColor = System.Drawing.Color.Transparent;
			this.picLogo.Location = new System.Drawing.Point(0, 0);
			this.picLogo.Name = "picLogo";
			this.picLogo.Size = new System.Drawing.Size(164, 28);
			this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picLogo.TabIndex = 2;
			this.picLogo.TabStop = false;
			// 
			// lblDeviceName
			// 
			this.lblDeviceName.BackColor = System.Drawing.Color.Transparent;
			this.lblDeviceName.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDeviceName.ForeColor = System.Drawing.Color.Black;
			this.lblDeviceName.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.ABSOLUTE;
			this.lblDeviceName.Location = new System.Drawing.Point(201, 0);
			this.lblDeviceName.Name = "lblDeviceName";
			this.lblDeviceName.Size = new System.Drawing.Size(199, 29);
			this.lblDeviceName.TabIndex = 1;
			this.lblDeviceName.Text = "#DEVICENAME#";
			this.lblDeviceName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lblDeviceName.UseMnemonic = false;
			this.lblDeviceName.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NONE;
			// 
			// lblDeviceFamily
			// 
			this.lblDeviceFamily.BackColor = System.Drawing.Color.Transparent;
			this.lblDeviceFamily.Dock = System.Windows.Forms.DockStyle.Right;
			this.lblDeviceFamily.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDeviceFamily.Location = new System.Drawing.Point(385, 0);
			this.lblDeviceFamily.Name = "lblDeviceFamily";
			this.lblDeviceFamily.Size = new System.Drawing.Size(215, 29);
			this.lblDeviceFamily.TabIndex = 0;
			this.lblDeviceFamily.Text = "#DEVICEFAMILY#";
			this.lblDeviceFamily.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lblDeviceFamily.UseMnemonic = false;
			this.lblDeviceFamily.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NONE;
			// 
			// ctrlHeaderControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.lblDeviceName);
			this.Controls.Add(this.lblDeviceFamily);
			this.Controls.Add(this.picLogo);
			this.Name = "ctrlHeaderControl";
			this.Size = new System.Drawing.Size(600, 29);
			((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

        private void UpdateDeviceFamilyVisibleState()
        {        
            bool devicefamilyvisible = (lblDeviceName.Left + lblDeviceName.Width + lblDeviceFamily.Width) < this.Width;
            lblDeviceFamily.Visible = devicefamilyvisible;
        }

		#endregion
		#region Properties

		/// <summary> 
		/// Der Name der Variable die den Namen der SPS enthält
		/// </summary> 
		[System.ComponentModel.DefaultValue("")]
		public string VariableDeviceName
		{
			get
			{
				return lblDeviceName.VariableName;
			}
			set
			{
				lblDeviceName.VariableName = value;
			}
		}

		/// <summary> 
		/// Die Variable, welche die zugehörige Geräteklasse der SPS enthält
		/// </summary> 
		[System.ComponentModel.DefaultValue("")]
		public string VariableDeviceFamily
		{
			get
			{
				return lblDeviceFamily.VariableName;
			}
			set
			{
				lblDeviceFamily.VariableName = value;
			}
		}
		#endregion
		#region Methods

		/// <summary> 
		/// Methode um den (nicht-variablenbasierten) Namen der SPS anzuzeigen 
		/// </summary>
		/// <param name="devicename">Der neue Name</param> 
		public void SetDeviceName(string devicename)
		{
			lblDeviceName.SetValue(devicename);
		}

		/// <summary> 
		/// Methode um die Gerätebeschreibung der SPS anzuzeigen 
		/// </summary>
		/// <param name="description">Die neue Beschreibung</param> 
		public void SetDeviceFamily(string description)
		{
			lblDeviceFamily.SetValue(description);
		}
        #endregion
        #region Overrides

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            this.BackColor = System.Drawing.Color.FromArgb(181,192,203);
            if (picLogo.Height < this.Height)
            {
                picLogo.Top = Height - picLogo.Height;
            }
            else
            {
                picLogo.Top = 0;
            }

            lblDeviceName.Left = picLogo.Left + picLogo.Width + 20;
            lblDeviceName.Height = Height;

            UpdateDeviceFamilyVisibleState();
        }

        #endregion


        private void picLogo_SizeChanged(object sender, System.EventArgs e) 
        {
            try 
            {
                lblDeviceName.Height = picLogo.Height;
                lblDeviceFamily.Height = picLogo.Height;
            } catch { };
        }

		private void lblDeviceName_TextChanged(object sender, System.EventArgs e)
		{
			using (System.Drawing.Graphics g = lblDeviceName.CreateGraphics())
			{
				lblDeviceName.Width = (int)g.MeasureString(lblDeviceName.Text + "#", lblDeviceName.Font).Width;
			}
            UpdateDeviceFamilyVisibleState();
		}	

		private void lblDeviceFamily_TextChanged(object sender, System.EventArgs e)
		{
			using (System.Drawing.Graphics g = lblDeviceFamily.CreateGraphics())
			{
				lblDeviceFamily.Width = (int)g.MeasureString(lblDeviceFamily.Text + "#", lblDeviceFamily.Font).Width;
			}
			lblDeviceFamily.Left = this.Width - lblDeviceFamily.Width;
            UpdateDeviceFamilyVisibleState();
		}					
	}
}
