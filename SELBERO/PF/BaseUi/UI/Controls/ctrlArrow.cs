/*
 * Transparent panel that fills an eight-point block-arrow outline in ForeColor, pointing one of
 * four ways chosen by Rotation. RefreshArrow rebuilds the cached GraphicsPath from the current
 * size and rotation. The constructor, the Rotation setter and OnResize each call it before
 * repainting, so OnPaint only fills the stored path.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    [Description("Arrow Control"), Designer(typeof(ctrlArrowDesigner))]
    public class ctrlArrow : Panel
    {
        private const int MINSIZE = 24;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Outline corners as offsets from m_CntPnt, rebuilt on every RefreshArrow call.
        /// </summary>
        private Point[] m_Points;
        private Point m_CntPnt;
        private enumArrowRotation m_Rotation;
        private const int WS_EX_TRANSPARENT = 0x20;
        private GraphicsPath m_GraphicsPath = new GraphicsPath();

        public ctrlArrow()
        {
            InitializeComponent();
            RefreshArrow();
            // Opaque stops the control from erasing its background, so together with the
            // transparent window style only the filled arrow covers what lies behind it.
            SetStyle(ControlStyles.Opaque, true);
            BackColor = Color.Transparent;
        }

        void InitializeComponent()
        {
            this.Name = "ArrowButton";
            this.Size = new System.Drawing.Size(48, 48);
        }

        [Description("Pointing direction"), DefaultValue(enumArrowRotation.Rotate0), Category("Arrow")]
        public enumArrowRotation Rotation
        {
            get { return m_Rotation; }
            set
            {
                m_Rotation = value;
                RefreshArrow();
                Refresh();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            RefreshArrow();
            Refresh();
            base.OnResize(e);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // WS_EX_TRANSPARENT has sibling windows beneath this one painted first, and that
                // is what shows around the arrow.
                cp.ExStyle = cp.ExStyle | WS_EX_TRANSPARENT;
                return cp;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            //Draw arrow
            using (SolidBrush fore = new SolidBrush(this.ForeColor))
            {

                // Outside the designer, clipping to the outline leaves every pixel outside the
                // shape untouched.
                if (!this.DesignMode)
                    e.Graphics.SetClip(m_GraphicsPath);

                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.FillPath(fore, m_GraphicsPath);
            }
        }

        private void RefreshArrow()
        {
            // h and v are the control size less three pixels; every point is an offset from the
            // centre by a half or quarter of them, with integer division rounding toward zero.
            int h = this.Width - 3;
            int v = this.Height - 3;
            int hHead = 0;

            m_Points = new Point[8];
            m_CntPnt = new Point(this.Width / 2, this.Height / 2);

            switch (m_Rotation)
            {
                // Rotate0 points up. At the default 48 x 48: h = v = 45 and hHead = 11, centre
                // (24,24). The shaft spans x 13 to 35 from y 46 up to y 24, the head's base runs x
                // 2 to 46 at y 24, and the tip sits at (24,2).
                case enumArrowRotation.Rotate0:
                    hHead = h / 4;
                    m_Points[0] = new Point(-hHead, v / 2);
                    m_Points[1] = new Point(hHead, v / 2);
                    m_Points[2] = new Point(hHead, 0);
                    m_Points[3] = new Point(h / 2, 0);
                    m_Points[4] = new Point(0, -v / 2);
                    m_Points[5] = new Point(-h / 2, 0);
                    m_Points[6] = new Point(-hHead, 0);
                    m_Points[7] = new Point(-hHead, v / 2);
                    break;
                // Rotate90 points right, Rotate180 down and Rotate270 left. Each uses a shaft half
                // as thick as the control, with the tip at half the width or height from the
                // centre.
                case enumArrowRotation.Rotate90:
                    m_Points[0] = new Point(-h / 2, v / 4);
                    m_Points[1] = new Point(h / 4, v / 4);
                    m_Points[2] = new Point(h / 4, v / 2);
                    m_Points[3] = new Point(h / 2, 0);
                    m_Points[4] = new Point(h / 4, -v / 2);
                    m_Points[5] = new Point(h / 4, -v / 4);
                    m_Points[6] = new Point(-h / 2, -v / 4);
                    m_Points[7] = new Point(-h / 2, v / 4);
                    break;
                case enumArrowRotation.Rotate180:
                    m_Points[0] = new Point(-h / 4, -v / 2);
                    m_Points[1] = new Point(h / 4, -v / 2);
                    m_Points[2] = new Point(h / 4, 0);
                    m_Points[3] = new Point(h / 2, 0);
                    m_Points[4] = new Point(0, v / 2);
                    m_Points[5] = new Point(-h / 2, 0);
                    m_Points[6] = new Point(-h / 4, 0);
                    m_Points[7] = new Point(-h / 4, -v / 2);
                    break;
                case enumArrowRotation.Rotate270:
                    m_Points[0] = new Point(h / 2, v / 4);
                    m_Points[1] = new Point(-h / 4, v / 4);
                    m_Points[2] = new Point(-h / 4, v / 2);
                    m_Points[3] = new Point(-h / 2, 0);
                    m_Points[4] = new Point(-h / 4, -v / 2);
                    m_Points[5] = new Point(-h / 4, -v / 4);
                    m_Points[6] = new Point(h / 2, -v / 4);
                    m_Points[7] = new Point(h / 2, v / 4);
                    break;
            }
            m_GraphicsPath.Reset();
            // Segments join points 0 through 6. FillPath closes the open figure back to point 0,
            // and point 7 repeats point 0, so the filled outline is complete.
            for (int i = 0; i < m_Points.Length - 2; i++)
                m_GraphicsPath.AddLine(m_CntPnt.X + m_Points[i].X, m_CntPnt.Y + m_Points[i].Y, m_CntPnt.X + m_Points[i + 1].X, m_CntPnt.Y + m_Points[i + 1].Y);
        }

        #region disposing
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                m_GraphicsPath.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }

}
