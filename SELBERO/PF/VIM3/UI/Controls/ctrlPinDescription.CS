using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SELBERO.BaseUI.GenericControl; using SELBERO.PF.VIM3.Dtm;

namespace SELBERO.PF.VIM3.UI.Controls
{
    class ctrlPinDescription : UserControl
    {
        #region Field Members

        private IContainer components;
        private Label lblCaption;
        private ToolTip toolTip;

        private int m_Pin;
        private bool m_Checked;
        #endregion

        public ctrlPinDescription()
            : base()
        {
            this.InitializeComponent();

            this.lblCaption.Click += new EventHandler(this.Control_Click);
        }

        #region Dispose Method
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblCaption = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // lblCaption
            // 
            this.lblCaption.BackColor = Color.Transparent;
            this.lblCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaption.Location = new System.Drawing.Point(-3, 0);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblCaption.Size = new System.Drawing.Size(120, 32);
            this.lblCaption.TabIndex = 2;
            this.lblCaption.Text = "label1";
            this.lblCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ctrlPlugPin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblCaption);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ctrlPlugPin";
            this.Padding = new System.Windows.Forms.Padding(10, 2, 0, 0);
            this.Size = new System.Drawing.Size(198, 34);
            this.ResumeLayout(false);

        }

        #endregion

        #region Events
        public event EventHandler<EventArgs> CheckChanged;

        protected void OnCheckChanged(EventArgs e)
        {
            if (this.CheckChanged != null)
            {
                this.CheckChanged(this, e);
            }
        }
        #endregion

        private void Control_Click(object sender, EventArgs e)
        {
            this.Checked = true;
        }
        #region Events Handling Methods
        protected override void OnParentForeColorChanged(EventArgs e)
        {
            base.OnParentForeColorChanged(e);

            if (this.Parent != null)
            {
                this.ForeColor = this.Parent.ForeColor;
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            bool isOtherControlFocused = false;

            if (this.Parent != null)
            {
                foreach (Control control in this.Parent.Controls)
                {
                    if (control != this && control is ctrlPinDescription && control.Focused)
                    {
                        isOtherControlFocused = true;
                        break;
                    }
                }
            }

            if (isOtherControlFocused)
            {
                this.Checked = false;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            this.Checked = true;
        }

        #endregion

        #region Methods
        private void SetChecked(bool value)
        {
            if (this.m_Checked != value)
            {
                this.m_Checked = value;

                this.OnCheckChanged(new EventArgs());

                if (this.m_Checked)
                {
                    this.lblCaption.ForeColor = DtmDefaults.GetValue(enumDtmColorValue.PlugPinHighlight);
                }
                else
                {
                    this.lblCaption.ForeColor = SystemColors.ControlText;
                }

                this.Invalidate();
            }
        }

        public void UpdateLabel()
        {
            this.lblCaption.Text = "Pin " + (this.m_Pin + 1).ToString() + " " + this.m_Caption;
        }
        #endregion

        #region Properties

        private string m_Caption = "ctrlPlugPin";

        public string Caption
        {
            get { return this.m_Caption; }
            set
            {
                if (this.m_Caption != value)
                {
                    this.m_Caption = value;
                    this.UpdateLabel();
                }
            }
        }

        public bool Checked
        {
            get { return this.m_Checked; }
            set
            {
                if (this.m_Checked != value)
                {
                    if (value)
                    {
                        if (this.Parent != null)
                        {
                            foreach (Control control in this.Parent.Controls)
                            {
                                if (control != this && control is ctrlPinDescription)
                                {
                                    ((ctrlPinDescription)control).SetChecked(false);
                                }
                            }
                        }
                    }

                    this.SetChecked(value);
                }
            }
        }

        public int Pin
        {
            get { return this.m_Pin; }
            set
            {
                if (this.m_Pin != value)
                {
                    this.m_Pin = value;
                    this.UpdateLabel();
                }
            }
        }
        #endregion
    }
}
