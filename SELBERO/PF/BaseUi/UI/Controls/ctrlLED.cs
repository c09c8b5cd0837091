/*
 * LED indicator that takes an integer from a bound variable and paints a round or rectangular lamp
 * with an optional gradient and border. UpdateState decodes the value into one of six palette
 * colors plus flash bits, starts or stops a timer, and invalidates. Each timer tick swaps the
 * drawn colors between the decoded ones and gray. OnPaint hands whatever colors are current to
 * DrawLED. Values arrive through the Value property or through UIDatatItem_Update, which
 * OnInitialised registers with the DisplayManager for the Value and IsVisible attributes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.BaseUI;
using SELBERO.BaseUI.General;
using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.GenericControl;
using System.Drawing.Drawing2D;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    /// <summary>
    /// Summary description for ctrlLED.
    /// </summary>
    public class ctrlLED : BaseVariableControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Colors DrawLED paints with right now: m_Color fills the gradient center and
        /// m_CenterColor its edge. The flash timer overwrites both with gray and back.
        /// </summary>
        private Color m_Color = Color.FromArgb(200, 200, 200);
        private Color m_CenterColor = Color.FromArgb(160, 160, 160);
        /// <summary>
        /// Six lamp colors indexed by the low four bits of the value; m_CenterColorValue holds the
        /// matching edge colors at the same indexes.
        /// </summary>
        private Color[] m_ColorValue;

        /// <summary>
        /// Last colors decoded by UpdateState, kept so a flash tick can restore them after showing
        /// gray.
        /// </summary>
        private Color m_CurrentColor = Color.FromArgb(200, 200, 200);
        private Color m_CurrentCenterColor = Color.FromArgb(160, 160, 160);
        private Color[] m_CenterColorValue;

        /// <summary>
        /// True while gray is drawn; with GrayTransparent set, DrawLED then skips the fill.
        /// </summary>
        private bool m_ColorGray = true;
        private bool m_FlashFlag = false;
        /// <summary>
        /// 0 selects the slow blink and 1 the double blink; m_FlashCount is the phase within the
        /// current cycle.
        /// </summary>
        private int m_FlashMode = 0;
        private int m_FlashCount = 0;
        private Timer m_Timer = null;

        private int m_Value = 0;
        private bool m_GrayTransparent = false;
        private bool m_Rectangular = false;
        private int m_FixColor = 0;
        private bool m_InvertedBorder = false;

        private bool m_GradientFill = true;

        /// <summary>
        /// Mirrors the bound item's IsVisible. When false, OnPaint draws nothing and UpdateState
        /// forces gray with no flashing.
        /// </summary>
        private bool m_Valid = true;
        private bool m_DrawBorder = true;
        private int m_BorderWidth = 1;

        public ctrlLED()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_ColorValue = new Color[6];
            m_CenterColorValue = new Color[6];

            m_ColorValue[0] = Color.FromArgb(220, 220, 220);
            m_CenterColorValue[0] = Color.FromArgb(160, 160, 160);

            m_ColorValue[1] = Color.FromArgb(250, 250, 0);
            m_CenterColorValue[1] = Color.FromArgb(200, 200, 0);

            m_ColorValue[2] = Color.FromArgb(0, 255, 0);
            m_CenterColorValue[2] = Color.FromArgb(0, 175, 0);

            m_ColorValue[3] = Color.FromArgb(80, 80, 255);
            m_CenterColorValue[3] = Color.FromArgb(20, 20, 200);

            m_ColorValue[4] = Color.FromArgb(255, 255, 255);
            m_CenterColorValue[4] = Color.FromArgb(200, 200, 200);

            m_ColorValue[5] = Color.FromArgb(255, 0, 0);
            m_CenterColorValue[5] = Color.FromArgb(140, 0, 0);

            // With Opaque set the control paints no background of its own, so UpdateState and the
            // timer make the parent repaint the area whenever the lamp itself draws no fill.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.Opaque, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.Selectable, false);
            this.BackColor = Color.Transparent;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // The timer is created on demand by UpdateState and released here.
                if (m_Timer != null)
                {
                    m_Timer.Dispose();
                    m_Timer = null;
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ctrlLED
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "ctrlLED";
            this.Size = new System.Drawing.Size(30, 35);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Decodes m_Value: bits 0-3 pick the palette index (6-15 fall back to 5), bit 6 picks the
        /// flash mode and bit 7 turns flashing on; bits 4-5 are ignored. Example: 0xC2 gives index
        /// 2 with the double blink at 200 ms, 0x82 the same color blinking every 400 ms, and 0x02
        /// that color steady.
        /// </summary>
        private void UpdateState()
        {
            if (m_Valid)
            {
                m_FlashMode = ((m_Value & 0x40) == 0) ? 0 : 1;
                m_FlashFlag = (m_Value & 0x80) != 0;

                int Index = (m_Value & 0x0f);
                if (Index < 0 || Index > 5)
                {
                    Index = 5;
                }

                m_ColorGray = (Index == 0);
                m_Color = m_ColorValue[Index];
                m_CenterColor = m_CenterColorValue[Index];
            }
            else
            {
                m_ColorGray = true;
                m_FlashFlag = false;

                m_Color = Color.FromArgb(200, 200, 200);
                m_CenterColor = Color.FromArgb(160, 160, 160);
            }

            // Resetting the phase makes every state change start a fresh flash cycle from the
            // decoded colors.
            m_FlashCount = 0;
            if (m_FlashFlag)
            {
                if (m_Timer == null)
                {
                    m_Timer = new Timer();
                    m_Timer.Tick += new EventHandler(m_Timer_Tick);
                }

                if (m_FlashMode == 0)
                {
                    m_Timer.Interval = 400;
                }
                else
                {
                    m_Timer.Interval = 200;
                }

                m_Timer.Enabled = true;
            }
            else
            {
                if (m_Timer != null)
                {
                    m_Timer.Enabled = false;
                }
            }

            // Here the lamp draws at most a border, or nothing at all when invalid, and the
            // control paints no background. The parent therefore repaints the area beneath to
            // remove the previous lamp.
            if (((m_ColorGray && m_GrayTransparent) || !m_Valid) && Parent != null)
            {
                Parent.Invalidate(Bounds, true);
            }

            m_CurrentColor = m_Color;
            m_CurrentCenterColor = m_CenterColor;

            this.Invalidate();
        }

        /// <summary>
        /// Paints the lamp in the current colors. A round lamp takes the smaller side as diameter
        /// and draws at 94 % of it, offset by 3 %. For example, a 100 x 100 control gives size 94,
        /// offset 3 and ellipse (3, 3, 93, 93). A rectangular lamp covers the whole client area.
        /// </summary>
        private void DrawLED(System.Drawing.Graphics graphic)
        {
            int Width = base.Width;
            int Height = base.Height;

            int EllipseSize = 0;
            int InflateSize = 0;

            int Diameter = 0;
            if (!m_Rectangular)
            {
                if (Width > Height)
                {
                    Diameter = Height;
                }
                else
                {
                    Diameter = Width;
                }

                EllipseSize = (int)(0.94 * Diameter);
                InflateSize = (int)(0.03 * Diameter);
            }

            Rectangle EllipseRectangle;
            if (m_Rectangular)
            {
                EllipseRectangle = new Rectangle(0, 0, Width, Height);
            }
            else
            {
                EllipseRectangle = new Rectangle(0, 0, EllipseSize - 1, EllipseSize - 1);
                EllipseRectangle.Offset(InflateSize, InflateSize);
            }

            // The fill is skipped only when the lamp is gray and GrayTransparent is set. A
            // disabled control fills with BackColor instead of the lamp color.
            if (!m_ColorGray || !m_GrayTransparent)
            {
                if (Enabled)
                {
                    if (m_GradientFill)
                    {
                        GraphicsPath graphicspath = new GraphicsPath();
                        PathGradientBrush pathbr = null;

                        if (m_Rectangular)
                        {
                            graphicspath.AddRectangle(EllipseRectangle);
                        }
                        else
                        {
                            graphicspath.AddEllipse(EllipseRectangle);
                        }

                        // The path's center takes m_Color and its outline m_CenterColor, so the
                        // lamp is brightest in the middle and darker toward the edge.
                        // SetSigmaBellShape(1, 1) makes that falloff bell-shaped.
                        pathbr = new PathGradientBrush(graphicspath);
                        pathbr.SurroundColors = new Color[] { m_CenterColor };
                        pathbr.CenterColor = m_Color;

                        if (m_Rectangular)
                        {
                            pathbr.CenterPoint = new PointF(Width / 2, Height / 2);
                        }
                        else
                        {
                            pathbr.CenterPoint = new PointF(InflateSize + EllipseSize / 2, InflateSize + EllipseSize / 2);
                        }

                        pathbr.SetSigmaBellShape(1.0f, 1.0f);
                        graphic.FillPath(pathbr, graphicspath);
                        pathbr.Dispose();
                        pathbr = null;

                        graphicspath.Dispose();
                        graphicspath = null;
                    }
                    else
                    {
                        Brush brush_fill = new SolidBrush(m_Color);
                        if (m_Rectangular)
                        {
                            graphic.FillRectangle(brush_fill, EllipseRectangle);
                        }
                        else
                        {
                            graphic.FillEllipse(brush_fill, EllipseRectangle);
                        }
                        brush_fill.Dispose();
                        brush_fill = null;
                    }
                }
                else
                {
                    Brush brush_fill = new SolidBrush(this.BackColor);

                    if (m_Rectangular)
                    {
                        graphic.FillRectangle(brush_fill, EllipseRectangle);
                    }
                    else
                    {
                        graphic.FillEllipse(brush_fill, EllipseRectangle);
                    }

                    brush_fill.Dispose();
                    brush_fill = null;
                }
            }

            if (m_DrawBorder)
            {
                Color borderColor = this.BorderColor;
                // With InvertedBorder and a FixColor index set, a value of 0 draws the border in
                // the fixed palette color and any other value in palette color 0.
                if (m_InvertedBorder && m_FixColor != 0)
                {
                    if (m_Value == 0)
                    {
                        borderColor = m_ColorValue[m_FixColor];
                    }
                    else
                    {
                        borderColor = m_ColorValue[0];
                    }
                }

                Pen pen_border = new Pen(borderColor, m_BorderWidth);
                // For pens wider than one pixel the shape is recomputed over the whole control,
                // inset by half the pen width so the stroke stays inside. Width 4 on a 30 x 35
                // control gives (2, 2, 26, 31), which replaces the 94 % ellipse.
                if (m_BorderWidth > 1)
                {
                    EllipseRectangle = new Rectangle(m_BorderWidth / 2, m_BorderWidth / 2, Width - m_BorderWidth, Height - m_BorderWidth);
                }

                if (m_Rectangular)
                {
                    // DrawRectangle covers one pixel past the rectangle's width and height, so
                    // shrinking keeps the right and bottom edges inside the client area.
                    EllipseRectangle.Inflate(-1, -1);
                    graphic.DrawRectangle(pen_border, EllipseRectangle);
                }
                else
                {
                    graphic.DrawEllipse(pen_border, EllipseRectangle);
                }
                pen_border.Dispose();
                pen_border = null;
            }
        }

        /// <summary>
        /// Setters of this and the following layout properties do not repaint; changes show at the
        /// next paint.
        /// </summary>
        [DefaultValue(1)]
        public int BorderWidth
        {
            get
            {
                return m_BorderWidth;
            }
            set
            {
                m_BorderWidth = value;
            }
        }

        /// <summary>
        /// Palette index that replaces any non-zero value arriving through the bound item, and that
        /// colors the inverted border; it indexes m_ColorValue directly.
        /// </summary>
        [DefaultValue(0)]
        public int FixColor
        {
            get
            {
                return m_FixColor;
            }
            set
            {
                m_FixColor = value;
            }
        }

        [DefaultValue(false)]
        public bool InvertedBorder
        {
            get
            {
                return m_InvertedBorder;
            }
            set
            {
                m_InvertedBorder = value;
            }
        }

        /// <summary>
        /// When true, a gray lamp paints no fill, only its border if DrawBorder is set, and lets
        /// the parent show through.
        /// </summary>
        [DefaultValue(false)]
        public bool GrayTransparent
        {
            get
            {
                return m_GrayTransparent;
            }
            set
            {
                m_GrayTransparent = value;
            }
        }

        [DefaultValue(false)]
        public bool Rectangular
        {
            get
            {
                return m_Rectangular;
            }
            set
            {
                m_Rectangular = value;
            }
        }

        [DefaultValue(true)]
        public bool DrawBorder
        {
            get
            {
                return m_DrawBorder;
            }
            set
            {
                m_DrawBorder = value;
            }
        }

        [DefaultValue(true)]
        public bool GradientFill
        {
            get
            {
                return m_GradientFill;
            }
            set
            {
                m_GradientFill = value;
            }
        }

        #region UIDataItem Handling

        /// <summary>
        /// Assigning the current value does nothing; a new value is decoded at once by UpdateState.
        /// FixColor substitution is not applied on this path.
        /// </summary>
        public int Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                if (m_Value != value)
                {
                    m_Value = value;
                    UpdateState();
                }
            }
        }

        /// <summary>
        /// Replaces palette entry 0-5 and re-decodes the current value; an index outside that range
        /// is ignored.
        /// </summary>
        public void SetColorValue(int colorvalue, Color color, Color centercolor)
        {
            if (colorvalue >= 0 && colorvalue < m_ColorValue.Length)
            {
                m_ColorValue[colorvalue] = color;
                m_CenterColorValue[colorvalue] = centercolor;
                UpdateState();
            }
        }

        /// <summary>
        /// Mode 0 toggles on every tick: phase 1 is gray and phase 0 lit, so at 400 ms the lamp is
        /// on and off for 400 ms each. Mode 1 runs eight 200 ms phases: 1 and 3 are gray, 0, 2 and
        /// 4 are lit, and 5-7 leave it lit. That gives two short blinks and then 1000 ms lit.
        /// </summary>
        private void m_Timer_Tick(object sender, EventArgs e)
        {
            bool Fill = false;
            bool Update = false;

            if (m_FlashMode == 0)
            {
                m_FlashCount = (m_FlashCount + 1) % 2;

                Fill = (m_FlashCount == 0);
                Update = true;
            }
            else
            {
                m_FlashCount = (m_FlashCount + 1) % 8;
                switch (m_FlashCount)
                {
                    case 0:
                    case 2:
                    case 4:
                        Fill = true;
                        Update = true;
                        break;
                    case 1:
                    case 3:
                        Fill = false;
                        Update = true;
                        break;
                }
            }

            if (Update)
            {
                if (!Fill)
                {
                    m_Color = Color.FromArgb(200, 200, 200);
                    m_CenterColor = Color.FromArgb(160, 160, 160);

                    m_ColorGray = true;
                }
                else
                {
                    m_Color = m_CurrentColor;
                    m_CenterColor = m_CurrentCenterColor;

                    m_ColorGray = false;
                }

                // Turning gray with GrayTransparent leaves at most a border, so the parent must
                // repaint beneath.
                if (m_ColorGray && m_GrayTransparent && Parent != null)
                {
                    Parent.Invalidate(Bounds, true);
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// Re-posts itself to the UI thread when called from another thread, and does nothing once
        /// the control is disposed.
        /// </summary>
        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            if (!IsDisposed)
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new System.Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update),
                        new object[] { item, attribute });
                    return;
                }

                bool UpdateFlag = false;
                switch (attribute)
                {
                    case enumVarAttribute.Value:
                        if (m_Value != Convert.ToInt32(item.Value))
                        {
                            m_Value = Convert.ToInt32(item.Value);

                            // Any non-zero value is replaced by the FixColor index, so the lamp
                            // shows that palette color with no flash bits; with FixColor 3 an
                            // incoming 0x82 becomes 3.
                            if (m_FixColor != 0 && m_Value != 0)
                            {
                                m_Value = m_FixColor;
                            }

                            UpdateFlag = true;
                        }
                        break;
                    case enumVarAttribute.IsVisible:
                        // Visibility updates always re-run UpdateState, even when the flag is
                        // unchanged.
                        m_Valid = item.IsVisible;
                        UpdateFlag = true;
                        break;
                }

                if (UpdateFlag)
                {
                    UpdateState();
                }
            }
        }

        #endregion

        #region UIControl Handling

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            Graphics graphic = e.Graphics;
            // An invalid lamp paints nothing; UpdateState has already made the parent repaint the
            // area.
            if (m_Valid)
            {
                DrawLED(graphic);
            }
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (Parent != null)
            {
                // The LED is not selectable, so a click passes focus to the parent instead.
                Parent.Focus();
            }
        }

        protected override void OnInitialised()
        {
            base.OnInitialised();
            // Subscribes to the Value and IsVisible attributes of VariableName in Dataset; changes
            // then arrive at UIDatatItem_Update.
            DisplayManager.AddUIDataItem(Dataset, VariableName,
                new SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update), enumVarAttribute.Value, enumVarAttribute.IsVisible);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // ORed in, so the extended style flags set by the base class are kept.
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        #endregion

    }
}
