/*
 * Paints a TabControl's whole area itself as a left-to-right gradient, with an optional black
 * border and up to four vertical lines. The gradient colours come from a status value.
 * InitializeControl registers VariableName for Value and Valid updates. UIDatatItem_Update then
 * maps the value's low four bits to a colour pair, or to gray while invalid, and invalidates so
 * OnPaint redraws through DrawBar. FixColor can override non-zero values, and GrayTransparent
 * leaves gray areas unfilled. The other interface members return fixed values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Classes;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PFTabControl : TabControl, IBaseVariableManager, IBaseVariable
    {
        private System.ComponentModel.Container components;        // required designer variable
        private IBaseDisplayManager m_DisplayManager;

        /// <summary>
        /// Last status value as an integer; because it starts at 0, a first update of 0 counts as
        /// unchanged and does not repaint.
        /// </summary>
        private int m_Value = 0;
        private string m_VariableName = "";
        private enumDataset m_Dataset = enumDataset.Currentvalue;

        /// <summary>
        /// These are the edge and centre colours DrawBar paints; they start gray and are replaced
        /// on each status update that repaints.
        /// </summary>
        private Color m_Color = Color.FromArgb(200, 200, 200);
        private Color m_CenterColor = Color.FromArgb(160, 160, 160);

        private Color m_CurrentColor = Color.FromArgb(200, 200, 200);
        private Color m_CurrentCenterColor = Color.FromArgb(160, 160, 160);

        /// <summary>
        /// When this is set and the chosen colour is gray, DrawBar skips the fill so whatever lies
        /// behind shows through.
        /// </summary>
        private bool m_GrayTransparent = false;
        private bool m_ColorGray = true;

        /// <summary>
        /// Up to four x positions of vertical lines; a value of 0 or less leaves that slot undrawn.
        /// </summary>
        private int[] m_BarPos = new int[4];

        /// <summary>
        /// 0 turns the override off; any other value replaces a non-zero status value when the
        /// colour is chosen.
        /// </summary>
        private int m_FixColor = 0;

        /// <summary>
        /// Taken from the item's IsVisible flag; while false the gradient is gray whatever the
        /// value.
        /// </summary>
        private bool m_Valid = true;

        private bool m_DrawBorder = true;

        private bool m_UseValidity = true;

        #region Konstruktor / Destruktor

        public PFTabControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Opaque stops the base from erasing the background, UserPaint routes painting through
            // OnPaint, and DoubleBuffer draws through an off-screen buffer.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);

            // This runs after InitializeComponent, so it replaces the SystemColors.Control set
            // there.
            BackColor = Color.Transparent;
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
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Initialize Component


        private void InitializeComponent()
        {
            //
            // CtrlLED1
            // 
            BackColor = System.Drawing.SystemColors.Control;
            Name = "CtrlLED1";
        }


        #endregion

        #region Funktionen

        #region Draw Bar

        /// <summary>
        /// Zeichenroutine fuer den Balken
        /// </summary>
        private void DrawBar(Graphics graphic)
        {
            // ** ein paar Variablen

            int x_width = Width;
            int x_height = Height;
            Rectangle rectangle;

            Pen pen;

            int i = 0;

            // One pixel smaller in each direction so that DrawRectangle's right and bottom edges
            // fall inside the control.
            rectangle = new Rectangle(0, 0, x_width - 1, x_height - 1);

            // The fill is skipped only when the colour is gray and GrayTransparent is set.
            if (! (m_ColorGray && m_GrayTransparent) )
            {
                if (Enabled)
                {
                    var myPath = new System.Drawing.Drawing2D.GraphicsPath();
                    System.Drawing.Drawing2D.LinearGradientBrush myBrush = null;

                    myPath.AddRectangle(rectangle);
                    // Angle 0 gives a horizontal gradient from m_CenterColor at the left.
                    // SetSigmaBellShape with focus 1.0 makes the blend reach m_Color at the right
                    // edge along a bell curve.
                    myBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rectangle, m_CenterColor, m_Color,0.0F);                                        
                    myBrush.SetSigmaBellShape(1.0F,1.0F);                        
                    graphic.FillPath(myBrush, myPath);

                    myBrush.Dispose(); myBrush = null;
                    myPath.Dispose(); myPath = null;
                }
                else
                {
                    // A disabled control fills with BackColor instead; with the Transparent
                    // BackColor set in the constructor, this leaves the area unchanged.
                    System.Drawing.Brush myBrush = new SolidBrush(this.BackColor);
                    graphic.FillRectangle(myBrush, rectangle);
                    myBrush.Dispose(); myBrush = null;
                }
            }

            pen = new Pen(Color.Black);

            if (m_DrawBorder)
                graphic.DrawRectangle(pen, rectangle);

            // Each positive position draws a black line over the full height; for example,
            // SetBarPos(2, 40) adds a line at x 40.
            for (i = 0; i < m_BarPos.Length; ++i)
            {
                if (m_BarPos[i] > 0)
                    graphic.DrawLine(pen, m_BarPos[i], 0, m_BarPos[i], Height);
            }

            pen.Dispose(); pen = null;
        }

        #endregion

        #region Protected

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Adds bit 0x20 to the extended window style whenever the handle is created,
                // keeping all bits the base sets.
                cp.ExStyle |= 0x20;
                return cp;
            }
        }


        #region UI

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graph = e.Graphics;

            // The bar is drawn first, so anything base.OnPaint draws lies on top of it.
            DrawBar(graph);

            base.OnPaint(e);
        }

        #endregion

        #endregion

        #region Interface-Funktionen

        #region IBaseVariableManager

        /// <summary>
        /// Registers only on the first call and only if VariableName is already non-empty; the one
        /// callback receives both Value and Valid updates.
        /// </summary>
        void IBaseVariableManager.InitializeControl(IBaseDisplayManager displaymanager)
        {
            if (m_DisplayManager == null)
            {
                m_DisplayManager = displaymanager;

                if (m_VariableName != "")
                    m_DisplayManager.AddUIDataItem(m_Dataset, m_VariableName, UIDatatItem_Update, enumVarAttribute.Value, enumVarAttribute.Valid);
            }
        }

        void IBaseVariableManager.Lock() 
        {
        }

        void IBaseVariableManager.Unlock() 
        {
        }
        #endregion

        #region IBaseVariable UseHandling
        [System.ComponentModel.DefaultValue(true)]
        bool IBaseVariable.UseHandling
        {
            get { return true; }
            set { }
        }
        #endregion

        #region IBaseVariable Handling
        [System.ComponentModel.DefaultValue(enumHandling.ReadWrite)]
        enumHandling IBaseVariable.Handling
        {
            get { return enumHandling.ReadWrite;}
            set { }
        }
        #endregion

        #region IBaseVariable Member
        event DelegateOnChanged IBaseVariable.OnChanged
        {
            add { }
            remove { }
        }
        #endregion

        #endregion

        #region eigene Interface-Eigenschaften/methoden (public)

        #region public methods
        [System.ComponentModel.DefaultValue(false)]
        public bool ShowToBeWrittenState
        {
            get { return false; }
            set { }
        }

        [System.ComponentModel.DefaultValue(enumWriteValueMode.Undefined)]
        public enumWriteValueMode WriteValueMode
        {
            get { return enumWriteValueMode.Undefined; }
            set { }
        }

        public bool ValidateVariable() { return false; }
        #endregion

        #region properties

        public string VariableName
        {
            set
            {
                m_VariableName = value;
            }
            get { return m_VariableName; }
        }

        [System.ComponentModel.DefaultValue(enumDataset.Currentvalue)]
        public enumDataset Dataset
        {
            set
            {
                m_Dataset = value;
            }
            get { return m_Dataset; }
        }

        public enumLabelUsage LabelUsage
        {
            get { return enumLabelUsage.NoLabel; }
            set { }
        }

        public bool AutoWrite
        {
            get { return true; }
            set { }
        }

        #endregion

        #region public methods

        public bool WriteValue() { return true; }

        public bool UseValidity
        {
            get { return m_UseValidity; }
            set
            {
                m_UseValidity = value;
            }
        }

        public bool DiscardUnsavedChanges() { return false; }

        public bool GetValue(ref object value) { return false; }

        public bool SetValue(object value) { return false; }

        /// <summary>
        /// Only indexes 0 to 3 are stored and repainted; any other index is ignored without error.
        /// </summary>
        public void SetBarPos(int index, int value)
        {
            if (index >= 0 && index < m_BarPos.Length)
            {
                m_BarPos[index] = value;
                Invalidate();
            }
        }

        #endregion

        #endregion

        #region public Properties

        public int FixColor
        {
            // The setter does not recalculate colours or repaint, so a new FixColor takes effect
            // at the next status update.
            set { m_FixColor = value; }
            get { return m_FixColor; }
        }

        public bool GrayTransparent
        {
            set { m_GrayTransparent = value; }
            get { return m_GrayTransparent; }
        }

        public bool DrawBorder
        {
            // The setter does not repaint, so the change shows at the next paint.
            set { m_DrawBorder = value;}
            get { return m_DrawBorder; }
        }

        #region Variableninterface

        /// <summary>
        /// Calls from other threads are reposted with BeginInvoke and return at once; IsDisposed is
        /// checked again when the posted call runs.
        /// </summary>
        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            if (!IsDisposed)
            {
                if (InvokeRequired)
                    BeginInvoke(new Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update), item, attribute);
                else
                {
                    bool redraw = false;

                    // Stays 0 unless set below, and is used only when redraw is set.
                    int value = 0;

                    switch (attribute)
                    {
                        case enumVarAttribute.Value:
                            // An unchanged value leaves redraw false, so nothing is repainted.
                            if (this.m_Value != Convert.ToInt32(item.Value))
                            {
                                m_Value = Convert.ToInt32(item.Value);

                                // Example: FixColor 3 with an incoming value of 7 picks blue; an
                                // incoming 0 stays 0 and picks gray, so a zero status is never
                                // overridden.
                                if (m_FixColor != 0 && m_Value != 0)
                                    value = m_FixColor;
                                else
                                    value = m_Value;

                                redraw = true;
                            }

                            break;

                        case enumVarAttribute.Valid:
                            // Validity updates always repaint, recomputing the colour from the
                            // stored m_Value.
                            m_Valid = item.IsVisible;

                            if (m_FixColor != 0 && m_Value != 0)
                                value = m_FixColor;
                            else
                                value = m_Value;

                            redraw = true;
                            break;
                    }

                    if (redraw)
                    {
                        if (m_Valid)
                        {
                            m_ColorGray = false;
                            // Only the low four bits choose the colour: 0 gray, 1 yellow, 2 green,
                            // 3 blue, 4 white, and 5 to 15 red. For example, 0x12 gives 2 (green)
                            // and 0x10 gives 0 (gray).
                            switch (value & 0xf)
                            {
                                case 0:     // gray
                                    m_ColorGray = true;
                                    m_Color = Color.FromArgb(220, 220, 220);
                                    m_CenterColor = Color.FromArgb(160, 160, 160);
                                    break;
                                case 1:     // yellow
                                    m_Color = Color.FromArgb(230, 230, 0);
                                    m_CenterColor = Color.FromArgb(175, 175, 0);
                                    break;
                                case 2:     // green
                                    m_Color = Color.FromArgb(0, 255, 0);
                                    m_CenterColor = Color.FromArgb(0, 175, 0);
                                    break;
                                case 3:     // blue
                                    m_Color = Color.FromArgb(80, 80, 255);
                                    m_CenterColor = Color.FromArgb(20, 20, 200);
                                    break;
                                case 4:     // white
                                    m_Color = Color.FromArgb(255, 255, 255);
                                    m_CenterColor = Color.FromArgb(200, 200, 200);
                                    break;
                                default:    // red
                                    m_Color = Color.FromArgb(255, 0, 0);
                                    m_CenterColor = Color.FromArgb(140, 0, 0);
                                    break;
                            }
                        }
                        else
                        {
                            m_ColorGray = true;
                            m_Color = Color.FromArgb(200, 200, 200);
                            m_CenterColor = Color.FromArgb(160, 160, 160);
                        }

                        // In this case DrawBar skips the fill and the Opaque style stops the
                        // background from being erased. The parent is therefore asked to repaint
                        // the area behind this control, including its child controls, so the
                        // previous colour does not stay visible.
                        if (m_ColorGray && m_GrayTransparent && Parent != null)
                            Parent.Invalidate(Bounds, true);

                        m_CurrentColor = m_Color;
                        m_CurrentCenterColor = m_CenterColor;

                        Invalidate();
                    }
                }
            }
        }
        #endregion

        #endregion

        #endregion
    }
}
