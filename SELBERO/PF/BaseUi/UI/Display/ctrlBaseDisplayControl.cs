/*
 * Base panel for process-variable displays. It can draw a 2 px border on its right edge. It also
 * keeps the status-icon mode of directly contained variable controls in line with
 * SupportDifferentStateIcon. Connection-status and language changes are forwarded to every nested
 * IBaseVariableManager2. OnVarChanged keeps a set of changed variable names and raises OnChanged
 * only when that set grows or shrinks. The help handler uses the clicked control's help context
 * when it has one and the panel's own otherwise.
 */
using SELBERO.BaseUI;
using SELBERO.BaseUI.GenericControl;
using SELBERO.BaseUI.Interfaces;
using SELBERO.PF.BaseUi.General;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SELBERO.PF.BaseUi.UI.Display
{
    [ComVisible(false)]
    public partial class ctrlBaseDisplayControl : SELBERO.BaseUI.GenericControl.BaseDisplayControl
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
        /// Passes an empty display name and no right border.
        /// </summary>
        private ctrlBaseDisplayControl() : this("", false) { }
        private const int CBORDERWIDTH = 1;

        public ctrlBaseDisplayControl(string displayname) : this(displayname, false) { }
        private System.Collections.ArrayList m_ChangedVars = default(System.Collections.ArrayList);
        private bool m_RightBorder;

        /// <summary>
        /// The base class receives false as its second argument; ForeColor is set after
        /// InitializeComponent so it applies to the finished control.
        /// </summary>
        public ctrlBaseDisplayControl(string displayname, bool rightborder) : base(displayname, false)
        {
            m_RightBorder = rightborder;
            m_ChangedVars = new System.Collections.ArrayList();
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            ForeColor = UiConsts.CCOLOR_TEXTCOLOR;
        }
        private System.Windows.Forms.Panel panelHeadline;
        #endregion

        /// <summary>
        /// Raised by OnVarChanged with this panel as sender and the change flag, only when the set
        /// of changed names changes size.
        /// </summary>
        public event DelegateOnChanged OnChanged;
        [DefaultValueAttribute(false)]
        public bool ShowHeadlineSeparator
        {
            get { return false; }
            set
            {
                
            }
        }
        private bool m_SupportDifferentStateIcon = true;

        /// <summary>
        /// Only a real change of value walks the children, and only direct children are updated.
        /// Controls whose status is NotVisible keep it; all others get
        /// DifferentWriteAndReadWaitVisible when true and WriteAndReadWaitVisible when false.
        /// </summary>
        public bool SupportDifferentStateIcon
        {
            get { return m_SupportDifferentStateIcon; }
            set
            {
                if (m_SupportDifferentStateIcon != value)
                {
                    m_SupportDifferentStateIcon = value;
                    foreach (var ctrl in this.Controls)
                    {
                        var c = ctrl as ctrlVariableControl;
                        if (c != null)
                        {
                            if (c.StatusVisible != enumStatusVisibilty.NotVisible)
                            {
                                c.StatusVisible = (m_SupportDifferentStateIcon ? enumStatusVisibilty.DifferentWriteAndReadWaitVisible : enumStatusVisibilty.WriteAndReadWaitVisible);
                            }
                        }
                    }
                }
            }
        }
        private void invalidateNC()
        {
            SetWindowPos(Handle, IntPtr.Zero, 0, 0, 0, 0, (WinAPI_SWP.SWP_NOSIZE | (WinAPI_SWP.SWP_NOMOVE | (WinAPI_SWP.SWP_NOZORDER | (WinAPI_SWP.SWP_NOACTIVATE | WinAPI_SWP.SWP_FRAMECHANGED)))));
        }

        /// <summary>
        /// Applies the same status mapping as SupportDifferentStateIcon to each control as it is
        /// added, so children added later match children added earlier.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);

            var ctrl = e.Control as ctrlVariableControl;
            if (ctrl != null)
            {
                if (ctrl.StatusVisible != SELBERO.BaseUI.GenericControl.enumStatusVisibilty.NotVisible)
                {
                    ctrl.StatusVisible = (m_SupportDifferentStateIcon ? SELBERO.BaseUI.GenericControl.enumStatusVisibilty.DifferentWriteAndReadWaitVisible : SELBERO.BaseUI.GenericControl.enumStatusVisibilty.WriteAndReadWaitVisible);
                }
            }
        }
        /// <summary>
        /// The border is painted after the base painting so that it lies on top of it.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);

            if (m_RightBorder)
            {
                var c = UiConsts.CCOLOR_BORDERCOLOR;
                // DrawBorder takes the sides in the order left, top, right, bottom; only the right
                // side is drawn, solid and 2 px wide.
                ControlPaint.DrawBorder(e.Graphics, new Rectangle(0, 0, Width, Height), c, 0, ButtonBorderStyle.None, c, 0, ButtonBorderStyle.None, c, 2, ButtonBorderStyle.Solid, c, 0, ButtonBorderStyle.None);
            }
        }

        /// <summary>
        /// Depth-first walk: each IBaseVariableManager2 is notified, then its own children are
        /// visited, so managers nested at any depth get the change. OnLanguageIdChange below walks
        /// the tree the same way.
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
        /// The list holds each variable name at most once. The count is taken before the update, so
        /// repeated reports of the same state raise nothing. Example: a first true for "A" takes
        /// the count from 0 to 1 and raises OnChanged(this, true). A second true leaves the count
        /// at 1 and raises nothing. A false then takes it back to 0 and raises OnChanged(this,
        /// false).
        /// </summary>
        protected void OnVarChanged(object source, bool changeflag)
        {
            var iv = source as SELBERO.BaseUI.IBaseVariable;
            var c = m_ChangedVars.Count;
            if (changeflag)
            {
                if (!m_ChangedVars.Contains(iv.VariableName))
                    m_ChangedVars.Add(iv.VariableName);
            }
            else
            {
                if (m_ChangedVars.Contains(iv.VariableName))
                    m_ChangedVars.Remove(iv.VariableName);
            }

            if ((c != m_ChangedVars.Count) && OnChanged != null)
            {
                OnChanged(this, changeflag);
            }
        }
        /// <summary>
        /// The child tree is notified before the base class handles the change, and
        /// OnLanguageIdChange below keeps the same order.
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

        /// <summary>
        /// Defaults to the panel's HelpContextId. A sender that implements IBaseHelp supplies its
        /// own id instead, so one handler can serve several help buttons.
        /// </summary>
        protected void btHelp_Click(object sender, System.EventArgs e)
        {
            var id = this.HelpContextId;
            var hp = sender as SELBERO.BaseUI.Interfaces.IBaseHelp;
            if (hp != null)
                id = hp.HelpContextId;
            ShowHelp(id);
        }
    }
}
