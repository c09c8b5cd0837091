/*
 * Extends the base display panel with an optional headline bar and a logo painted in the
 * bottom-right corner. The constructor settles the headline variable name, which decides whether
 * the top panel and label are shown. It also loads the logo from an embedded resource and checks
 * whether any child control or the clip rectangle overlaps the logo's corner. Every resize forces
 * a frame recalculation and repeats that overlap check, and OnPaint draws the logo only when the
 * check passed. Connection-status and language changes are walked through the whole nested control
 * tree before the base class handles them.
 */
using SELBERO.BaseUI;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.UI.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SELBERO.PF.BaseUi.UI.Display
{
    [ComVisible(false)]
    public partial class ctrlBaseDisplayControlWithHeader : ctrlBaseDisplayControl
    {

        #region  Windows Form Designer generated code
        #region "  Windows API "

        [ComVisible(false)]
		private struct WinAPI_RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [ComVisible(false)]
		private struct WinAPI_NCCALCSIZE_PARAMS
        {
            public WinAPI_RECT rgrc0;
            public WinAPI_RECT rgrc1;
            public WinAPI_RECT rgrc2;
            public IntPtr lppos;
        }

        /// <summary>
        /// Bit values for SetWindowPos's uFlags; names that share a value are Win32 aliases for the
        /// same flag.
        /// </summary>
        [ComVisible(false)]
		private struct WinAPI_SWP
        {
            public const int SWP_NOSIZE = 0x0001;
            public const int SWP_NOMOVE = 0x0002;
            public const int SWP_NOZORDER = 0x0004;
            public const int SWP_NOREDRAW = 0x0008;
            public const int SWP_NOACTIVATE = 0x0010;
            public const int SWP_FRAMECHANGED = 0x0020;
            public const int SWP_DRAWFRAME = 0x0020;
            public const int SWP_SHOWWINDOW = 0x0040;
            public const int SWP_HIDEWINDOW = 0x0080;
            public const int SWP_NOCOPYBITS = 0x0100;
            public const int SWP_NOOWNERZORDER = 0x0200;
            public const int SWP_NOREPOSITION = 0x0200;
            public const int SWP_NOSENDCHANGING = 0x0400;
        }

        [DllImport("User32.dll")]
        private static extern IntPtr GetWindowDC(IntPtr hWnd);
        [DllImport("User32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
        [DllImport( "user32.dll")]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
        #endregion

        /// <summary>
        /// Passes an empty display name with the logo shown; the headline name then falls back to
        /// that empty name, so the header stays hidden.
        /// </summary>
        private ctrlBaseDisplayControlWithHeader() : this("", true) { }
        private const int CBORDERWIDTH = 1;

        public ctrlBaseDisplayControlWithHeader(string displayname, bool showlogo) : this(displayname, showlogo, true, "") { }

        public ctrlBaseDisplayControlWithHeader(string displayname, bool showlogo, bool headervisible, string headervariablename = "") : base(displayname)
        {
            m_ChangedVars = new System.Collections.ArrayList();

            // Example: headervisible true with an empty headervariablename and displayname "P1"
            // gives "P1". Any call with headervisible false yields an empty name, which hides the
            // header further down.
            if (headervisible)
            {
                if (headervariablename == "")
                    headervariablename = displayname;
            }
            else
            {
                headervariablename = "";
            }

            // The logo is read by resource name from the assembly that defines ctrlHeaderControl;
            // white pixels are then made transparent so the panel background shows through.
            m_Logo = new System.Drawing.Bitmap(Assembly.GetAssembly(Type.GetType("SELBERO.PF.BaseUi.UI.Controls.ctrlHeaderControl")).GetManifestResourceStream("SELBERO.PF.BaseUi.UI.Resources.logo.gif"));
            m_Logo.MakeTransparent(Color.White);

            m_ShowLogo = showlogo;

            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // The logo position depends on Width and Height, so the whole control must repaint on
            // every resize.
            SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);

            // Runs after InitializeComponent so that the designer's panels exist and take part in
            // the overlap test.
            UpdateLogoVisibleState();
            lblHeadline.VariableName = headervariablename;
            panelTop.Visible = (!string.IsNullOrEmpty(headervariablename));
            lblHeadline.Visible = (!string.IsNullOrEmpty(headervariablename));
        }

        private System.Windows.Forms.Panel panelTopLeft;
        #endregion

        private System.Drawing.Bitmap m_Logo;
        private bool m_LogoVisible;
        protected System.Windows.Forms.Panel panelTop;
        private BaseLabel lblHeadline;
        private bool m_ShowLogo = true;
        private System.Collections.ArrayList m_ChangedVars = default(System.Collections.ArrayList);

        /// <summary>
        /// An empty rectangle adds no test; otherwise the logo is hidden when it overlaps this
        /// area.
        /// </summary>
        private Rectangle m_ClipRectangle = Rectangle.Empty;
        [DefaultValueAttribute(true)]
        public bool ShowLogo
        {
            get { return m_ShowLogo; }
            set
            {
                m_ShowLogo = value;
                UpdateLogoVisibleState();
                Invalidate();
            }
        }

        /// <summary>
        /// Setting this only repaints; m_LogoVisible is recomputed against the new rectangle on the
        /// next resize.
        /// </summary>
        public Rectangle ClipRectangle
        {
            get { return m_ClipRectangle; }
            set
            {
                m_ClipRectangle = value;
                Invalidate();
            }
        }
        /// <summary>
        /// The setter does nothing while the headline has no variable name, so a header disabled at
        /// construction cannot be switched on here.
        /// </summary>
        [DefaultValueAttribute(true)]
        public bool ShowHeadline
        {
            get { return panelTop.Visible; }
            set
            {
                if (!string.IsNullOrEmpty(lblHeadline.VariableName))
                    panelTop.Visible = value;
            }
        }
        /// <summary>
        /// SWP_FRAMECHANGED, combined with no move, size, z-order or activation change, makes
        /// Windows recalculate and redraw the window frame.
        /// </summary>
        private void invalidateNC()
        {
            SetWindowPos(Handle, IntPtr.Zero, 0, 0, 0, 0, (WinAPI_SWP.SWP_NOSIZE | (WinAPI_SWP.SWP_NOMOVE | (WinAPI_SWP.SWP_NOZORDER | (WinAPI_SWP.SWP_NOACTIVATE | WinAPI_SWP.SWP_FRAMECHANGED)))));
        }
        private bool m_SupportDifferentStateIcon = true;
        /// <summary>
        /// A newly added direct child whose status display is not hidden gets a status mode picked
        /// from this class's m_SupportDifferentStateIcon, after the base class has handled the
        /// addition.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);

            var ctrl = e.Control as SELBERO.BaseUI.GenericControl.ctrlVariableControl;
            if (ctrl != null)
            {
                if (ctrl.StatusVisible != SELBERO.BaseUI.GenericControl.enumStatusVisibilty.NotVisible)
                {
                    ctrl.StatusVisible = (m_SupportDifferentStateIcon ? SELBERO.BaseUI.GenericControl.enumStatusVisibilty.DifferentWriteAndReadWaitVisible : SELBERO.BaseUI.GenericControl.enumStatusVisibilty.WriteAndReadWaitVisible);
                }
            }
        }
        /// <summary>
        /// The frame is refreshed before the base resize handling runs, and the logo overlap is
        /// then rechecked at the new size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            invalidateNC();
            base.OnResize(e);
            UpdateLogoVisibleState();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // The whole area is cleared before the logo is drawn; base painting runs afterwards,
            // on top of it.
            g.Clear(BackColor);

            // Logo
            if (Width > 1 && Height > 1 && m_LogoVisible && m_ShowLogo)
            {
                // The logo is drawn 4 px in from the right and bottom edges, for example at
                // (474,176) for a 30x20 logo on a 508x200 panel.
                g.DrawImage(m_Logo, Width - m_Logo.Width - 4, Height - m_Logo.Height - 4);
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Visits every descendant depth-first: each IBaseVariableManager2 is notified, and its own
        /// children are visited as well, so managers at any depth receive the change.
        /// </summary>
        void OnConnectionStatusChange(Control ctrlcontainer, bool connected)
        {
            foreach (Control ctrl in ctrlcontainer.Controls)
            {
                var mgr = ctrl as SELBERO.BaseUI.IBaseVariableManager2;
                if (mgr != null)
                    mgr.OnConnectionStatusChange(connected);
                this.OnConnectionStatusChange(ctrl, connected);
            }
        }
        void OnLanguageIdChange(Control ctrlcontainer, string languageid)
        {
            foreach (Control ctrl in ctrlcontainer.Controls)
            {
                var mgr = ctrl as SELBERO.BaseUI.IBaseVariableManager2;
                if (mgr != null)
                    mgr.OnLanguageIdChange(languageid);
                this.OnLanguageIdChange(ctrl, languageid);
            }
        }
        /// <summary>
        /// The test rectangle sits 2 px from the corner; for a 30x20 logo on a 508x200 panel it
        /// spans (476,178) to (506,198). Every direct child counts whether it is visible or not,
        /// and the first overlap ends the loop.
        /// </summary>
        private void UpdateLogoVisibleState()
        {
            Rectangle LogoRect = new Rectangle(Width - m_Logo.Width - 2, Height - m_Logo.Height - 2, m_Logo.Width, m_Logo.Height);
            m_LogoVisible = true;
            foreach (Control c in Controls)
            {
                if (LogoRect.IntersectsWith(new Rectangle(c.Location, c.Size)))
                {
                    m_LogoVisible = false;
                    break;
                }
            }

            //Prüfe die Wert aus der Cliprecktangle
            if (m_LogoVisible == true && !m_ClipRectangle.IsEmpty)
            {
                if (LogoRect.IntersectsWith(m_ClipRectangle))
                {
                    m_LogoVisible = false;
                }
            }
        }

        /// <summary>
        /// An empty headlinename makes the headline follow the display name. The header panel's
        /// visibility is left unchanged either way.
        /// </summary>
        public void SetDisplayName(string name, string headlinename = "")
        {
            base.SetDisplayName(name);
            if (headlinename == "")
            {
                lblHeadline.VariableName = name;
                return;
            }
            lblHeadline.VariableName = headlinename;
        }

        /// <summary>
        /// The whole child tree is notified first, then the base class handles the change;
        /// OnLanguageIdChange below uses the same order.
        /// </summary>
        protected override void OnConnectionStatusChange(bool connected)
        {
            OnConnectionStatusChange(this, connected);

            base.OnConnectionStatusChange(connected);
        }

        public override void OnLanguageIdChange(string languageid)
        {
            OnLanguageIdChange(this, languageid);

            base.OnLanguageIdChange(languageid);
        }
    }
}
