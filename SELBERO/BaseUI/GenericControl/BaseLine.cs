/*
 * Draws a horizontal line through the vertical centre of the control and, optionally, a vertical
 * segment at the right edge running from the centre up or down, so several lines can be combined
 * into corners and brackets. Every appearance setter invalidates the control, OnPaint redraws from
 * the current size, and the nested designer lets the control be resized in width only.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// The nested designer removes the top and bottom resize handles in the forms designer.
	/// </summary>
	[System.ComponentModel.Designer(typeof(BaseLine.BaseLineDesigner))]
    public class BaseLine : Control
    {
        private System.ComponentModel.Container components = null;
        private bool _drawRightTopVerticalCenterLine;
        private bool _drawRightBottomVerticalCenterLine;
        private float _lineWidth = 1;
        private Color _lineColor = SystemColors.ControlText;
        private bool _drawHorizontalCenterLine = true;

        public BaseLine()
        {
            // ResizeRedraw repaints on every size change because the centre and right edge are
            // computed from Width and Height; double buffering avoids flicker while redrawing.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,
                true);
        }
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        [DefaultValue(1F)]
        [Category("Appearance")]
        [Description("Line width in pixel")]
        public float LineWidth
        {
            get
            {
                return _lineWidth;
            }
            set
            {
                _lineWidth = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        [DefaultValue(typeof(Color), "ControlText")]
        [Description("Line color")]
        public Color LineColor
        {
            get
            {
                return _lineColor;
            }
            set
            {
                _lineColor = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        [DefaultValue(true)]
        [Description("Draw horizontal center line")]
        public bool DrawHorizontalCenterLine
        {
            get
            {
                return _drawHorizontalCenterLine;
            }
            set
            {
                _drawHorizontalCenterLine = value;
                Invalidate();
            }
        }

        [DefaultValue(false)]
        [Category("Appearance")]
        [Description("Draw right top vertical center line")]
        public bool DrawRightTopVerticalCenterLine
        {
            get { return _drawRightTopVerticalCenterLine; }
            set { _drawRightTopVerticalCenterLine = value; Invalidate(); }
        }

        [DefaultValue(false)]
        [Category("Appearance")]
        [Description("Draw right bottom vertical center line")]
        public bool DrawRightBottomVerticalCenterLine
        {
            get { return _drawRightBottomVerticalCenterLine; }
            set { _drawRightBottomVerticalCenterLine = value; Invalidate(); }
        }
        /// <summary>
        /// 50 by 20 pixels, which puts the centre line at y = 10.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(50, 20);
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Pen p = new Pen(_lineColor, LineWidth);
            float centerY = Height / 2F;
            // Half the pen width is subtracted so a vertical stroke lies fully inside the control.
            // Example: Width 50 and LineWidth 2 give right = 49, so the stroke covers 48 to 50.
            float right = Width - LineWidth / 2;
            if (_drawHorizontalCenterLine)
                    pe.Graphics.DrawLine(p,
                        new PointF(0, centerY), new PointF(Width, centerY));
            if (_drawRightTopVerticalCenterLine)
                pe.Graphics.DrawLine(p,
                    new PointF(right, centerY), new PointF(right, 0));
            if (_drawRightBottomVerticalCenterLine)
                pe.Graphics.DrawLine(p,
                    new PointF(right, centerY), new PointF(right, Height));
            // A new pen is created on every paint and released here.
            p.Dispose();
        }

	    /// <summary>
	    /// Summary description for BaseLineDesigner.
	    /// </summary>
	    internal class BaseLineDesigner : System.Windows.Forms.Design.ControlDesigner
	    {
		    /// <summary>
		    /// Disallow vertical resizing.
		    /// </summary>
		    public override System.Windows.Forms.Design.SelectionRules SelectionRules
		    {
			    get
			    {
				    // TopSizeable and BottomSizeable are left out, so the height can only be
				    // changed through the Size or Height property, not by dragging.
				    return System.Windows.Forms.Design.SelectionRules.Moveable
					    | System.Windows.Forms.Design.SelectionRules.Visible
					    | System.Windows.Forms.Design.SelectionRules.LeftSizeable
					    | System.Windows.Forms.Design.SelectionRules.RightSizeable;
			    }
		    }
	    }
    }
}
