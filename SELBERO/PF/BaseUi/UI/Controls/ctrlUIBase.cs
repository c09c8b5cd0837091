/*
 * Provides a base panel that paints itself in the shared background and text colors and can draw a
 * 2-pixel solid line along its right edge. The right-border flag is set through the constructor or
 * later through RightBorder, and OnPaint reads it on every paint.
 */
namespace SELBERO.PF.BaseUi.UI.Controls
{
    using System.ComponentModel;
    using System.Windows.Forms;

    using SELBERO.BaseUI.GenericControl;
    using SELBERO.PF.BaseUi.General;
    using System.Drawing;

    public class ctrlUIBase : BaseControl
    {
        #region Fields (2) 

        private bool m_RightBorder;
        private System.ComponentModel.IContainer components;

        #endregion Fields 

        #region Constructors (2) 

        /// <summary>
        /// This parameterless constructor chains to the flag constructor with no right border.
        /// </summary>
        public ctrlUIBase()
            : this(false)
        {
        }

        public ctrlUIBase(bool rightborder)
        {
            this.InitializeComponent();

            // UserPaint makes the control paint itself so OnPaint runs, and ContainerControl lets
            // it act as a container for child controls.
            this.SetStyle(
                ControlStyles.UserPaint | ControlStyles.ContainerControl, true);

            m_RightBorder = rightborder;
            this.BackColor = UiConsts.CCOLOR_BACKCOLOR;
            this.ForeColor = UiConsts.CCOLOR_TEXTCOLOR;
        }

        #endregion Constructors 

        #region Methods (4) 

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
            this.SuspendLayout();
            // 
            // ctrlUIBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "ctrlUIBase";
            this.ResumeLayout(false);

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (this.m_RightBorder)
            {
                Color color = UiConsts.CCOLOR_BORDERCOLOR;
                // Only the right edge gets width 2 and a solid style. The other three edges have
                // width 0 and style None, so nothing else is drawn. The rectangle covers the whole
                // control, so the line sits along its right edge.
                ControlPaint.DrawBorder(
                    e.Graphics,
                    new System.Drawing.Rectangle(0, 0, this.Width, this.Height),
                    color,
                    0,
                    ButtonBorderStyle.None,
                    color,
                    0,
                    ButtonBorderStyle.None,
                    color,
                    2,
                    ButtonBorderStyle.Solid,
                    color,
                    0,
                    ButtonBorderStyle.None);
            }
        }

        protected override void OnResize(System.EventArgs e)
        {
            if (!this.Visible)
            {
                base.OnResize(e);
                return;
            }
            //reducing flickering
            this.Visible = false;
            base.OnResize(e);
            // Visible is restored only for a control that was visible before the resize.
            this.Visible = true;
        }

        #endregion Methods 

        #region Properties (1) 

        [DefaultValue(false)]
        public bool RightBorder
        {
            get { return m_RightBorder; }
            // Setting the flag invalidates, so the border appears or vanishes at once.
            set { m_RightBorder = value; this.Invalidate(); }
        }

        #endregion Properties 
    }
}
