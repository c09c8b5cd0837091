/*
 * A user-control base that can draw a one-pixel frame in its non-client area and that connects
 * nested data-bound controls to a display manager. Until InitializeControl supplies that manager,
 * AddUIDataItem queues registrations in m_UIItemList. InitializeControl then forwards the queue,
 * initializes every descendant that implements IBaseVariableManager and calls OnInitialised. Lock
 * and Unlock set the flag, call OnLockedChanged and pass the state down to child managers. The
 * static helpers find the nearest display manager, writer or dataset by walking up the parent
 * chain.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Threading;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

using SELBERO.BaseUI.Classes;

namespace SELBERO.BaseUI.GenericControl
{
    using SELBERO.BaseUI.General;

    [ComVisible(false)]
    public class BaseControl : System.Windows.Forms.UserControl, IBaseVariableManager2, IBaseVariableManager
    {
        #region non client area painting
        /// <summary>
        /// Border thickness in pixels; it is removed from each side of the client area and used to
        /// fit the drawn rectangle.
        /// </summary>
        private const int CBORDERWIDTH = 1;

        private System.ComponentModel.IContainer components;

        #region WinAPI structures
        /// <summary>
        /// Field order and types mirror the native NCCALCSIZE_PARAMS and RECT layouts, because
        /// Marshal reads them from the message's LParam and writes them back.
        /// </summary>
        private struct WinAPI_NCCALCSIZE_PARAMS
        {
            public WinAPI_RECT rgrc0;
            public WinAPI_RECT rgrc1;
            public WinAPI_RECT rgrc2;
            public IntPtr lppos;
        }

        private struct WinAPI_RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
        #endregion

        #region WinAPI constants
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

        private const int WM_HSCROLL = 0x0114;
        private const int WM_VSCROLL = 0x0115;

        #endregion
        #region WinAPI functions
        // helper function to get the non client area device context
        [DllImport("User32.dll", PreserveSig = true)]
        private static extern IntPtr GetWindowDC(IntPtr hWnd);

        // helper function to release the non client area device context
        [DllImport("User32.dll", PreserveSig = true)]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        // helper function to resize the control's non client area with the same value
        [DllImport("user32.dll", PreserveSig = true)]
        private static extern bool SetWindowPos(
          IntPtr hWnd,            // window handle
          IntPtr hWndInsertAfter, // placement-order handle
          int X,                  // horizontal position
          int Y,                  // vertical position
          int cx,                 // width
          int cy,                 // height
          uint uFlags);            // window positioning flags
        #endregion

        #endregion

        private IBaseDisplayManager m_DisplayManager = null;

        private bool m_ShowBorder = false;

        private Color m_BorderColor = Color.Black;

        private IBaseVariableWriter m_VariableWriter = null;

        private bool m_Locked = false;

        private List<UIDataItem> m_UIItemList = new List<UIDataItem>();

        // helper function to get writer that writes to current menue from a control 
        static public IBaseVariableWriter GetVariableWriter(Control parent)
        {
            IBaseVariableWriter variablewriter = null;

            // The search starts at the given control itself and returns the nearest match, or null
            // when no control up the chain qualifies.
            while (parent != null)
            {
                if (parent is IBaseVariableWriter)
                {
                    variablewriter = parent as IBaseVariableWriter;
                    break;
                }

                parent = parent.Parent;
            }

            return variablewriter;
        }

        static public IBaseDisplayManager GetDisplayManager(Control parent)
        {
            IBaseDisplayManager displaymanager = null;

            while (parent != null)
            {
                if (parent is IBaseDisplayManager)
                {
                    displaymanager = parent as IBaseDisplayManager;
                    break;
                }

                parent = parent.Parent;
            }

            return displaymanager;
        }



        /// <summary>
        /// Falls back to Offline when no display manager is found at or above the control.
        /// </summary>
        static public enumDataset GetContainerDataset(Control parent)
        {
            enumDataset dataset = enumDataset.Offline;

            while (parent != null)
            {
                if (parent is IBaseDisplayManager)
                {
                    dataset = ((IBaseDisplayManager)parent).Dataset;
                    break;
                }

                parent = parent.Parent;
            }

            return dataset;
        }

        public BaseControl()
            : base()
        {
            InitializeComponent();
        }

        public BaseControl(bool showborder)
            : this()
        {
            this.m_ShowBorder = showborder;
        }

        // helper function for preventing windows system from showing resize cursors over a control that itself can not be resized
        public virtual bool IsSizeable()
        {
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            this.m_DisplayManager = null;
            this.m_VariableWriter = null;
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Name = "BaseControl";
        }

        #region non client area overrides
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                case Consts.WMCONST_NCCALCSIZE:
                    // With WParam 0, LParam holds the proposed window rectangle, which becomes the
                    // client area. Shrinking it by CBORDERWIDTH on every side leaves a frame, so a
                    // 100x40 window gets a 98x38 client area.
                    if (m.WParam == (IntPtr)0) // the easy way
                    {
                        WinAPI_RECT RectStruct = (WinAPI_RECT)Marshal.PtrToStructure(m.LParam, typeof(WinAPI_RECT));
                        if (this.m_ShowBorder)
                        {
                            RectStruct.Top += CBORDERWIDTH;
                            RectStruct.Bottom -= CBORDERWIDTH;
                            RectStruct.Left += CBORDERWIDTH;
                            RectStruct.Right -= CBORDERWIDTH;
                        }
                        Marshal.StructureToPtr(RectStruct, m.LParam, false);
                    }
                    else if (m.WParam == (IntPtr)1) // the advanced way
                    {
                        // With WParam 1, the first rectangle of NCCALCSIZE_PARAMS is the new
                        // client area and is shrunk the same way; the other two rectangles are
                        // written back unchanged.
                        WinAPI_NCCALCSIZE_PARAMS ParamsStruct = new WinAPI_NCCALCSIZE_PARAMS();
                        ParamsStruct = (WinAPI_NCCALCSIZE_PARAMS)Marshal.PtrToStructure(m.LParam, typeof(WinAPI_NCCALCSIZE_PARAMS));
                        if (this.m_ShowBorder)
                        {
                            ParamsStruct.rgrc0.Top += CBORDERWIDTH;
                            ParamsStruct.rgrc0.Bottom -= CBORDERWIDTH;
                            ParamsStruct.rgrc0.Left += CBORDERWIDTH;
                            ParamsStruct.rgrc0.Right -= CBORDERWIDTH;
                        }
                        Marshal.StructureToPtr(ParamsStruct, m.LParam, false);
                    }
                    break;
                case Consts.WMCONST_NCPAINT:
                    try
                    {
                        // The window DC covers the non-client area too, so the border can be drawn
                        // there. Exceptions are caught so that a painting error does not leave
                        // this message handler.
                        IntPtr ptrWindowDC = GetWindowDC(m.HWnd);
                        using (Graphics graphic = Graphics.FromHdc(ptrWindowDC))
                        {
                            this.PaintNonClientArea(graphic);
                        }
                        ReleaseDC(m.HWnd, ptrWindowDC);
                    }
                    catch{}
                    break;
                case WM_HSCROLL:
                case WM_VSCROLL:
                    // Scrolling invalidates the client area, excluding child controls, so the
                    // content is repainted at its new position.
                    Invalidate(false);
                    break;
            }
            // The base handler still runs for every message, including the ones adjusted above.
            base.WndProc(ref m);
        }

        /// <summary>
        /// SWP_FRAMECHANGED combined with no move, size, z-order or activation makes Windows send
        /// WM_NCCALCSIZE again, so the frame is recomputed for the new size.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            // only once the window exists: asking for Handle here would create it outside its parent (Mono)
            if (this.IsHandleCreated)
            SetWindowPos(this.Handle, IntPtr.Zero, 0, 0, 0, 0, (uint)(WinAPI_SWP.SWP_NOMOVE | WinAPI_SWP.SWP_NOSIZE |
              WinAPI_SWP.SWP_NOZORDER | WinAPI_SWP.SWP_NOACTIVATE |
              WinAPI_SWP.SWP_FRAMECHANGED));

            base.OnResize(e);
        }
        #endregion

        #region custom functions
        /// <summary>
        /// DrawRectangle with a one-pixel pen covers width+1 pixels, hence Width-1 and Height-1: a
        /// 100-pixel-wide control gets its border from x=0 to x=99. Nothing is drawn when the
        /// border is off or when either size is 1 pixel or less.
        /// </summary>
        private void PaintNonClientArea(Graphics graphic)
        {
            Pen Pen = new Pen(this.m_BorderColor, 1.0f);

            if ((this.m_ShowBorder) && (this.Width > 1 && this.Height > 1))
            {
                graphic.DrawRectangle(Pen,
                  new Rectangle(0, 0, this.Width - CBORDERWIDTH, this.Height - CBORDERWIDTH));
            }

            Pen.Dispose();
        }

        
        /// <summary>
        /// Writes to the writer's own write menu. Returns false without writing when there is no
        /// writer or its menu name is null or empty.
        /// </summary>
        public bool WriteVariable(enumDataset dataset, string variablename, object newvalue)
        {
            bool bSuccess = false;

            if (this.m_VariableWriter != null && !string.IsNullOrEmpty(this.m_VariableWriter.WriteMenuName))
            {
                bSuccess = this.m_VariableWriter.WriteVariable(dataset, this.m_VariableWriter.WriteMenuName, variablename, newvalue);
            }

            return bSuccess;
        }

        /// <summary>
        /// Takes an explicit display name. It fails only when no writer is set; otherwise it
        /// returns the writer's result.
        /// </summary>
        public bool WriteVariable(enumDataset dataset, string displayname, string variablename, object newvalue)
        {
            bool bSuccess = false;

            if (this.m_VariableWriter != null )
            {
                bSuccess = this.m_VariableWriter.WriteVariable(dataset, displayname, variablename, newvalue);
            }

            return bSuccess;
        }

        /// <summary>
        /// Unlike the ShowBorder setter, this does not invalidate. The frame size is recomputed
        /// only on the next WM_NCCALCSIZE, such as the one OnResize triggers.
        /// </summary>
        public void SetBorderVisible(bool flag)
        {
            this.m_ShowBorder = flag;
        }

        /// <summary>
        /// Before a display manager is set, registrations are queued here for InitializeControl to
        /// forward; afterwards they go straight to the manager. The check and the queuing happen
        /// under the same lock that InitializeControl holds while it sets the manager and empties
        /// the queue, so no registration can fall between the two. A queued item is returned to the
        /// caller directly.
        /// </summary>
        public UIDataItem AddUIDataItem(enumDataset dataset, string variable, string scope, Action<UIDataItem, enumVarAttribute> updatecallback, params enumVarAttribute[] attributelist)
        {
            UIDataItem uiItem = null;

            lock (this.m_UIItemList)
            {
                if (this.m_DisplayManager == null)
                {
                    uiItem = new UIDataItem(dataset, variable, scope, updatecallback, attributelist);

                    this.m_UIItemList.Add(uiItem);
                }
            }

            if (uiItem == null)
            {
                uiItem = this.m_DisplayManager.AddUIDataItem(dataset, variable, scope, updatecallback, attributelist);
            }

            return uiItem;
        }

        /// <summary>
        /// False while no display manager has been set.
        /// </summary>
        public bool Connected
        {
            get
            {
                bool bConnected = false;

                if (this.m_DisplayManager != null)
                {
                    bConnected = this.m_DisplayManager.Connected;
                }

                return bConnected;
            }
        }

        public IBaseDisplayManager DisplayManager
        {
            get
            {
                return m_DisplayManager;
            }
        }

        public IBaseVariableWriter VariableWriter
        {
            get
            {
                return m_VariableWriter;
            }
        }

        [DefaultValue(false)]
        public bool ShowBorder
        {
            get
            {
                return this.m_ShowBorder;
            }
            set
            {
                this.m_ShowBorder = value;
                this.Invalidate();
            }
        }

        [DefaultValue(typeof(Color), "0x000000")]
        public Color BorderColor
        {
            get
            {
                return this.m_BorderColor;
            }
            set
            {
                this.m_BorderColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Set only through the IBaseVariableManager Lock and Unlock members.
        /// </summary>
        public bool Locked
        {
            get
            {
                return m_Locked;
            }
        }

        #endregion

        #region IBaseVariableManager Members

        /// <summary>
        /// Forwards to the protected virtual hook so that subclasses can react to connection
        /// changes.
        /// </summary>
        void IBaseVariableManager2.OnConnectionStatusChange(bool connected)
        {
            OnConnectionStatusChange(connected);
        }


        /// <summary>
        /// Visits every descendant, including the children of controls that are themselves
        /// managers, so a nested BaseControl's children are reached twice. The second
        /// InitializeControl call is ignored by BaseControl and BaseComboBoxEnhanced, since both
        /// act only while no display manager is set.
        /// </summary>
        private void InitControls(Control ctrlcontainer)
        {
            foreach (Control ctrl in ctrlcontainer.Controls)
            {
                if (ctrl is IBaseVariableManager)
                {
                    ((IBaseVariableManager)ctrl).InitializeControl(this.m_DisplayManager);
                }

                InitControls(ctrl);
            }
        }

        /// <summary>
        /// Only the first call acts. The writer is taken from the manager or from the nearest
        /// ancestor writer. The queue is copied and cleared inside the lock and then flushed
        /// outside it, before child controls are initialized and OnInitialised runs.
        /// </summary>
        void IBaseVariableManager.InitializeControl(IBaseDisplayManager displaymanager)
        {
            if (this.m_DisplayManager == null)
            {
                List<UIDataItem> savedOfflineItems = null;

                lock(this.m_UIItemList)
                { 

                    this.m_DisplayManager = displaymanager;

                    if ( displaymanager is IBaseVariableWriter )
                    {
                        this.m_VariableWriter = displaymanager as IBaseVariableWriter;
                    }
                    else
                    {
                        this.m_VariableWriter = GetVariableWriter(this.Parent);
                    }


                    savedOfflineItems = new List<UIDataItem>(this.m_UIItemList);

                    this.m_UIItemList.Clear();
                }


                if (savedOfflineItems != null)
                {
                    foreach (UIDataItem item in savedOfflineItems)
                    {
                        this.m_DisplayManager.AddUIDataItem(item);
                    }
                }

                InitControls(this);

                OnInitialised();
            }
        }

        /// <summary>
        /// Recursion stops at the first IBaseVariableManager on each branch. That control passes
        /// the state on itself, as BaseControl does in Lock and Unlock.
        /// </summary>
        private void LockControls(Control ctrlcontainer, bool locked)
        {
            foreach (Control ctrl in ctrlcontainer.Controls)
            {
                if (ctrl is IBaseVariableManager manager)
                {
                    if (locked) manager.Lock(); else manager.Unlock();
                }
                else
                {
                    LockControls(ctrl, locked);
                }
            }
        }

        /// <summary>
        /// OnLockedChanged runs before any child control is locked.
        /// </summary>
        void IBaseVariableManager.Lock()
        {
            this.m_Locked = true;
            OnLockedChanged();

            LockControls(this, true);
        }

        void IBaseVariableManager.Unlock()
        {
            this.m_Locked = false;
            OnLockedChanged();

            LockControls(this, false);
        }

        /// <summary>
        /// Hook called once, after queued items have been forwarded and all child controls have
        /// been initialized.
        /// </summary>
        protected virtual void OnInitialised()
        {
        }

        /// <summary>
        /// Public and empty, this method serves as the IBaseVariableManager2 language-change
        /// member, and subclasses override it to react.
        /// </summary>
        public virtual void OnLanguageIdChange(string languageid)
        {
        }

        protected virtual void OnConnectionStatusChange(bool connected)
        {
        }

        protected virtual void OnLockedChanged()
        {
        }

        #endregion
    }
}
