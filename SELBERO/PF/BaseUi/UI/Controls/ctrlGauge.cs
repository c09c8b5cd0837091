/*
 * Draws a horizontal bar whose filled width is proportional to Value within the MinValue to
 * MaxValue range. Each property setter invalidates only when its value changes. OnPaint then
 * redraws the whole control through DrawBar, filling the background first and then the bar from
 * the left edge.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    [ComVisible(false)]
    public class ctrlGauge : UserControl
    {
        #region Methods (4) 

        // Protected Methods (2) 

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override System.Windows.Forms.CreateParams CreateParams
        {

            get
            {
                CreateParams cp = base.CreateParams;
                // Adds an extra bit to the extended window styles inherited from the base.
                // CreateParams is read when the window handle is created, so this applies from
                // handle creation on.
                cp.ExStyle = cp.ExStyle | 0x20;

                return cp;
            }
        }
        // Private Methods (2) 

        private System.ComponentModel.Container components = null;

        private void InitializeComponent()
        {
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "CtrlLED1";
        }

        private void DrawBar(Graphics graphic)
        {
            // Works on a local copy, so clamping never alters the stored Value.
            int l_Value = this.m_Value;
            using (System.Drawing.Brush brush = new SolidBrush(this.BackColor))
            {
                Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
                // Filling the full area with BackColor first erases the previous bar, since
                // AllPaintingInWmPaint skips the separate background erase.
                graphic.FillRectangle(brush, rect);
            }

            if ((this.m_MaxValue - m_MinValue) > 0)
            {
                // Out-of-range values are clamped, so the bar never extends past the right edge or
                // below zero width.
                if (l_Value < this.m_MinValue)
                {
                    l_Value = this.m_MinValue;
                }
                else if (l_Value > this.m_MaxValue)
                {
                    l_Value = this.m_MaxValue;
                }

                // Example: Min 0, Max 200, Value 50 and Width 100 give 50/200*100 = 25 pixels.
                // Value 300 clamps to 200 and fills all 100 pixels. The cast truncates, so 0.9
                // pixel becomes 0.
                l_Value = (int)((float)(l_Value - this.m_MinValue) /
                    (float)(this.m_MaxValue - this.m_MinValue)
                    * this.Width);
            }
            else if (l_Value > this.m_MaxValue)
            {
                // With an empty or inverted range (Max <= Min, such as both 0 by default) the bar
                // is all or nothing. It is full width when Value exceeds MaxValue and empty
                // otherwise.
                l_Value = this.Width;
            }
            else
            {
                l_Value = 0;
            }

            // A zero width skips creating the brush and drawing.
            if (l_Value > 0)
            {
                using (System.Drawing.Brush l_Brush = new SolidBrush(
                    this.m_BarColor))
                {
                    Rectangle rect = new Rectangle(0, 0, l_Value, this.Height);
                    graphic.FillRectangle(l_Brush, rect);
                }
            }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            Graphics graphic = e.Graphics;

            DrawBar(graphic);

            // Calling the base after DrawBar lets Paint event handlers draw on top of the bar.
            base.OnPaint(e);
        }

        #endregion Methods 

        #region Constructors (1) 

        public ctrlGauge()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint, true);
            // Combined with double buffering, the whole control is painted in one buffered pass.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        #endregion Constructors 

        #region Fields (4) 

        private int m_Value;
        private int m_MinValue;
        private int m_MaxValue;
        private Color m_BarColor;

        #endregion Fields 

        #region Properties (4) 

        /// <summary>
        /// Barcolor.
        /// </summary>
        public Color BarColor
        {
            get { return m_BarColor; }
            set
            {
                if (m_BarColor != value)
                {
                    m_BarColor = value;
                    // A repaint is requested only on a real change, so assigning the same color
                    // causes no redraw.
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Value 
        /// </summary>
        public int Value
        {
            get { return m_Value; }
            set
            {
                if (m_Value != value)
                {
                    m_Value = value;
                    // A new value repaints without any range check here. Clamping happens only at
                    // draw time.
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// MinValue
        /// </summary>
        public int MinValue
        {
            get { return m_MinValue; }
            set
            {
                if (m_MinValue != value)
                {
                    m_MinValue = value;
                    // MinValue and MaxValue are never checked against each other. An inverted pair
                    // takes the all-or-nothing path in DrawBar.
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// MaxValue 
        /// </summary>
        public int MaxValue
        {
            get { return m_MaxValue; }
            set
            {
                if (m_MaxValue != value)
                {
                    m_MaxValue = value;
                    this.Invalidate();
                }
            }
        }
        #endregion Properties 

    }
}
