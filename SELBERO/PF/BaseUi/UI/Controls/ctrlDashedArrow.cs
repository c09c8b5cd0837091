/*
 * Transparent panel that draws a one-pixel dashed connector in ForeColor and, optionally, a filled
 * triangular head, for flow diagrams. ArrowEnd picks the edge or corner that holds the head, and
 * ArrowStart picks where the line comes from. RefreshArrow turns both, plus the current size, into
 * a point list for the line and a GraphicsPath for the head. Every property setter and OnResize
 * rerun it before repainting, so OnPaint only draws what was cached.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Windows.Forms;
using System;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    [Description("Arrow Control")]
    public class ctrlDashedArrow : Panel
    {
        private const int MINSIZE = 24;
        private System.ComponentModel.Container components = null;

        private GraphicsPath m_GraphicsPath = new GraphicsPath();
        /// <summary>
        /// Corners of the dashed line in client coordinates; the array is empty when the end and
        /// start values have no matching case.
        /// </summary>
        private Point[] m_LinePoints;

        /// <summary>
        /// Read only when the end is Bottom, Right, BottomRight or BottomLeft; a Top end always
        /// draws a straight line up from the bottom edge.
        /// </summary>
        private enumArrowPoint m_ArrowStart = enumArrowPoint.Top;
        private enumArrowPoint m_ArrowEnd;

        private const int WS_EX_TRANSPARENT = 0x20;

        public ctrlDashedArrow()
        {
            InitializeComponent();
            RefreshArrow();
            SetStyle(ControlStyles.Opaque, true);
            BackColor = Color.Transparent;
        }

        #region disposing
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                // The cached head path wraps a GDI+ object, so it is disposed together with the
                // control.
                if (m_GraphicsPath != null)
                    m_GraphicsPath.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        void InitializeComponent()
        {
            this.Name = "ArrowButton";
            this.Size = new System.Drawing.Size(48, 48);
        }

        [Description("Pointing direction"), DefaultValue(enumArrowPoint.Bottom), Category("Arrow")]
        public enumArrowPoint ArrowEnd
        {
            get { return m_ArrowEnd; }
            set
            {
                m_ArrowEnd = value;
                RefreshArrow();
                Refresh();
            }
        }

        [Description("Startpoint"), DefaultValue(enumArrowPoint.Top), Category("Arrow")]
        public enumArrowPoint ArrowStart
        {
            get { return m_ArrowStart; }
            set
            {
                m_ArrowStart = value;
                RefreshArrow();
                Refresh();
            }
        }

        private bool m_ArrowShow = true;
        [Description("Show Arrow"), DefaultValue(true), Category("Arrow")]
        public bool ArrowShow
        {
            get { return m_ArrowShow; }
            set
            {
                // Hiding the head leaves the path empty. For BottomRight and BottomLeft it also
                // carries the line to the edge where the head would have been.
                m_ArrowShow = value;
                RefreshArrow();
                Refresh();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RefreshArrow();
            Refresh();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle = cp.ExStyle | WS_EX_TRANSPARENT;
                return cp;
            }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            //Draw arrow
            Graphics g = e.Graphics;

            // DrawLines needs at least two points, so a missing or one-point list draws no line.
            // The line is drawn before SetClip because clipping to the head first would hide it.
            if (m_LinePoints != null && m_LinePoints.Length > 1)
            {
                using (Pen p = new Pen(this.ForeColor, 1))
                {
                    p.DashStyle = DashStyle.Dash;
                    g.DrawLines(p, m_LinePoints);
                }
            }

            using (SolidBrush fore = new SolidBrush(this.ForeColor))
            {
                if (!this.DesignMode)
                    g.SetClip(m_GraphicsPath);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillPath(fore, m_GraphicsPath);
            }
        }

        private void RefreshArrow()
        {
            // The head is a fixed 10 by 10 pixels whatever the control size. Each case halves
            // either h or v, giving a triangle 10 long and 10 wide with its tip at cnt.
            int h = 10;
            int v = 10;

            Point[] arrowPath = new Point[4];

            Point cnt = new Point(0, 0);

            List<Point> LinePoints = new List<Point>();

            switch (m_ArrowEnd)
            {
                // Top puts the tip at the top centre and ignores ArrowStart. At 48 x 48 the tip is
                // (24,0), the base spans (19,10)-(29,10), and the line runs from (24,10) down to
                // (24,48).
                case enumArrowPoint.Top:
                    cnt = new Point(this.Width / 2, 0);

                    h = h / 2;
                    arrowPath[0] = new Point(-h, v);
                    arrowPath[1] = new Point(h, v);
                    arrowPath[2] = new Point(0, 0);
                    arrowPath[3] = new Point(-h, v);
                    LinePoints.Add(new Point(this.Width / 2, v));
                    LinePoints.Add(new Point(this.Width / 2, this.Height));
                    break;
                case enumArrowPoint.Bottom:
                    cnt = new Point(this.Width / 2, this.Height);

                    h = h / 2;
                    arrowPath[0] = new Point(-h, -v);
                    arrowPath[1] = new Point(h, -v);
                    arrowPath[2] = new Point(0, 0);
                    arrowPath[3] = new Point(-h, -v);
                    // A Left or Right start adds that top corner first, giving an L along the top
                    // edge and down the middle. Any other start leaves just the vertical line,
                    // which ends at the head's base 10 pixels above the bottom.
                    switch (m_ArrowStart)
                    {
                        case enumArrowPoint.Left:
                            LinePoints.Add(new Point(0, 0));
                            break;
                        case enumArrowPoint.Right:
                            LinePoints.Add(new Point(this.Width, 0));
                            break;
                    }
                    LinePoints.Add(new Point(this.Width / 2, 0));
                    LinePoints.Add(new Point(this.Width / 2, this.Height - v));
                    break;
                case enumArrowPoint.Right:
                    cnt = new Point(this.Width, this.Height / 2);

                    v = v / 2;
                    arrowPath[0] = new Point(-h, -v);
                    arrowPath[1] = new Point(-h, v);
                    arrowPath[2] = new Point(0, 0);
                    arrowPath[3] = new Point(-h, -v);
                    // Left or BottomLeft starts the line at the midpoint of the left edge; Top
                    // starts it at the top centre and bends at the middle. The line stops 10
                    // pixels short of the right edge, at the head's base.
                    switch (m_ArrowStart)
                    {
                        case enumArrowPoint.Left:
                        case enumArrowPoint.BottomLeft:
                            LinePoints.Add(new Point(0, this.Height / 2));
                            break;
                        case enumArrowPoint.Top:
                            LinePoints.Add(new Point(this.Width / 2, 0));
                            break;
                    }
                    LinePoints.Add(new Point(this.Width / 2, this.Height / 2));
                    LinePoints.Add(new Point(this.Width - h, this.Height / 2));
                    break;
                case enumArrowPoint.BottomRight:
                    // v is halved before cnt is placed, so the tip sits 5 pixels above the bottom
                    // on the right edge. At 48 x 48 the tip is (48,43) and the base spans
                    // (38,38)-(38,48).
                    v = v / 2;
                    cnt = new Point(this.Width, this.Height - v);
                    arrowPath[0] = new Point(-h, -v);
                    arrowPath[1] = new Point(-h, v);
                    arrowPath[2] = new Point(0, 0);
                    arrowPath[3] = new Point(-h, -v);
                    // arrowPath was already built with h = 10, so clearing h here only moves the
                    // line's end out to the right edge.
                    if (!m_ArrowShow)
                        h = 0;
                    switch (m_ArrowStart)
                    {
                        case enumArrowPoint.Left:
                        case enumArrowPoint.BottomLeft:
                            LinePoints.Add(new Point(0, this.Height - v));
                            LinePoints.Add(new Point(this.Width / 2, this.Height - v));
                            LinePoints.Add(new Point(this.Width - h, this.Height - v));
                            break;
                        case enumArrowPoint.Top:
                        case enumArrowPoint.TopRight:
                            LinePoints.Add(new Point(this.Width / 2, 0));
                            LinePoints.Add(new Point(this.Width / 2, this.Height - v));
                            LinePoints.Add(new Point(this.Width - h, this.Height - v));
                            break;
                        // TopLeft runs down x = 1 and then across to the head, matching the Width
                        // - 1 column used for TopRight in the BottomLeft case.
                        case enumArrowPoint.TopLeft:
                            LinePoints.Add(new Point(1, 0));
                            LinePoints.Add(new Point(1, this.Height - v));
                            LinePoints.Add(new Point(this.Width - h, this.Height - v));
                            break;
                    }
                    break;
                // Mirrors BottomRight: the tip is on the left edge 5 pixels above the bottom, the
                // head extends rightward, and the line ends at x = h, or at the edge when the head
                // is hidden.
                case enumArrowPoint.BottomLeft:
                    v = v / 2;
                    cnt = new Point(0, this.Height - v);
                    arrowPath[0] = new Point(h, -v);
                    arrowPath[1] = new Point(h, v);
                    arrowPath[2] = new Point(0, 0);
                    arrowPath[3] = new Point(h, -v);
                    if (!m_ArrowShow)
                        h = 0;
                    switch (m_ArrowStart)
                    {
                        case enumArrowPoint.Right:
                        case enumArrowPoint.BottomRight:
                            LinePoints.Add(new Point(this.Width, this.Height - v));
                            LinePoints.Add(new Point(this.Width / 2, this.Height - v));
                            LinePoints.Add(new Point(h, this.Height - v));
                            break;
                        case enumArrowPoint.Top:
                        case enumArrowPoint.TopLeft:
                            LinePoints.Add(new Point(this.Width / 2, 0));
                            LinePoints.Add(new Point(this.Width / 2, this.Height - v));
                            LinePoints.Add(new Point(h, this.Height - v));
                            break;
                        case enumArrowPoint.TopRight:
                            LinePoints.Add(new Point(this.Width - 1, 0));
                            LinePoints.Add(new Point(this.Width - 1, this.Height - v));
                            LinePoints.Add(new Point(h, this.Height - v));
                            break;
                    }
                    break;
            }
            // The array is stored even when empty, and OnPaint's length check then skips the line.
            m_LinePoints = LinePoints.ToArray();

            m_GraphicsPath.Reset();
            if (m_ArrowShow)
            {
                // Three segments join the four head points, and the fourth point repeats the
                // first, which closes the triangle. For an end with no case, cnt and every point
                // stay at (0,0), so the path collapses into that corner.
                for (int i = 0; i < arrowPath.Length - 1; i++)
                {
                    m_GraphicsPath.AddLine(cnt.X + arrowPath[i].X, cnt.Y + arrowPath[i].Y, cnt.X + arrowPath[i + 1].X, cnt.Y + arrowPath[i + 1].Y);
                }
            }
        }
    }
}
