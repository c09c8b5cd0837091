/*
 * Navigation tree built from display items. Add creates a clsDisplayItem for each entry, gives
 * every level-0 item a ctrlTreeButton stacked down the control, and hangs deeper items under the
 * most recent item one level up. Checking a button asks the DisplayManager to show that display,
 * and the previous button is rechecked if it refuses. Labels arrive through UIDatatItem_Update and
 * become captions, while device value-state lists flag items whose values differ while connected;
 * both paths raise LabelUpdate. m_LockObject guards the root item list these paths share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI;
using SELBERO.BaseUI.General;
using SELBERO.BaseUI.Classes;
using SELBERO.PF.BaseUi.Classes;
using SELBERO.PF.BaseUi.UI.Container;
using SELBERO.PF.BaseUi.Properties;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    [ComVisible(false)]
    public class ctrlTreeControl : ctrlUIBase
    {
        #region Definitions

        private const string CCOL_TITLE = "TITLE";
        private const string CCOL_MENU = "MENU";
        private const string CCOL_DISPLAY = "DISPLAY";

        #endregion

        #region Fields

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Guards m_ItemList and the parent search in Add; the button list is used without it.
        /// </summary>
        private object m_LockObject = new object();

        /// <summary>
        /// m_ItemList holds only level-0 items; m_DisplayItemList holds every added item in add
        /// order, which Add relies on to find a parent.
        /// </summary>
        private List<clsDisplayItem> m_ItemList = null;
        private List<ctrlTreeButton> m_ButtonList = null;

        /// <summary>
        /// Button whose display is currently shown; it is rechecked when ShowDisplay refuses
        /// another one.
        /// </summary>
        private ctrlTreeButton m_ActiveButton = null;
        /// <summary>
        /// Re-entrancy guard: rechecking the previous button raises CheckChanged again, and that
        /// nested call must be ignored.
        /// </summary>
        private bool m_BlockCheckChanged = false;

        private List<clsDeviceValueStateList> m_DeviceValueStateList = null;

        /// <summary>
        /// Kept in one field so the same delegate instance is attached to every button.
        /// </summary>
        private EventHandler m_DlgTreeButtonChecked;

        private List<clsDisplayItem> m_DisplayItemList = null;

        private bool m_SupportDifferentStateIcon = true;

        #endregion

        #region Constructors

        public ctrlTreeControl()
            : base(true)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            this.SetStyle(ControlStyles.Selectable, true);

            m_ButtonList = new List<ctrlTreeButton>();
            m_ItemList = new List<clsDisplayItem>();
            m_DeviceValueStateList = new List<clsDeviceValueStateList>();
            m_DlgTreeButtonChecked = new EventHandler(TreeButton_CheckChanged);
            m_DisplayItemList = new List<clsDisplayItem>();
        }

        #endregion

        #region Clean up any resources being used.

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ctrlTreeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ctrlTreeControl";
            this.Size = new System.Drawing.Size(188, 220);
            this.ResumeLayout(false);

        }

        #endregion

        #region Support

        /// <summary>
        /// The different-state marker shows only while connected and when the list reports at least
        /// one differing value. Root items and their direct children are matched by VariableName
        /// against the list's DisplayName; deeper descendants are not visited. LabelUpdate is
        /// raised only for items whose flag actually changes. Afterwards the first button with that
        /// name is updated.
        /// </summary>
        private void UpdateButtonDifferentStateVisible(clsDeviceValueStateList list)
        {
            bool DifferentStateVisible = this.Connected;
            if (DifferentStateVisible)
            {
                DifferentStateVisible = (list.DifferentValueCount > 0);
            }

            lock (m_LockObject)
            {
                foreach (clsDisplayItem item in m_ItemList)
                {
                    if (item.VariableName == list.DisplayName)
                    {
                        if (item.DifferentState != DifferentStateVisible)
                        {
                            item.DifferentState = DifferentStateVisible;
                            if (LabelUpdate != null)
                            {
                                LabelUpdate(item, new EventArgs());
                            }
                        }
                    }

                    foreach (clsDisplayItem childitem in item.ChildList)
                    {
                        if (childitem.VariableName == list.DisplayName)
                        {
                            if (childitem.DifferentState != DifferentStateVisible)
                            {
                                childitem.DifferentState = DifferentStateVisible;
                                if (LabelUpdate != null)
                                {
                                    LabelUpdate(childitem, new EventArgs());
                                }
                            }
                        }

                    }
                }
            }

            foreach (ctrlTreeButton treebutton in m_ButtonList)
            {
                if (treebutton.VariableName == list.DisplayName)
                {
                    if (treebutton.DifferentStateVisible != DifferentStateVisible)
                    {
                        treebutton.DifferentStateVisible = DifferentStateVisible;
                    }
                    break;
                }
            }
        }

        public event EventHandler LabelUpdate;

        /// <summary>
        /// Re-posts to the UI thread first. Each value-state list is then re-evaluated, because the
        /// Connected state feeds every different-state flag.
        /// </summary>
        protected override void OnConnectionStatusChange(bool connected)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new System.Action<bool>(OnConnectionStatusChange),
                    new object[] { connected });
                return;
            }

            base.OnConnectionStatusChange(connected);

            foreach (clsDeviceValueStateList valuestatus in m_DeviceValueStateList)
            {
                UpdateButtonDifferentStateVisible(valuestatus);
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            // Keeps the control at least as wide as its first child needs; see OriginalWidth.
            if (Width < this.OriginalWidth)
            {
                Width = this.OriginalWidth;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
        }

        /// <summary>
        /// Items added before a DisplayManager existed are initialized here, and Add initializes
        /// later ones itself. This runs before the base handler.
        /// </summary>
        protected override void OnInitialised()
        {
            if (DisplayManager != null)
            {
                foreach (clsDeviceValueStateList list in m_DeviceValueStateList)
                {
                    list.Initialize(DisplayManager);
                }

                foreach (clsDisplayItem item in m_DisplayItemList)
                {
                    item.Initialize(DisplayManager);
                }
            }
            base.OnInitialised();
        }

        #endregion

        #region UIDataItem Handling

        /// <summary>
        /// Only a button becoming checked matters. If ShowDisplay accepts its display, the button
        /// becomes active; otherwise the previous active button is checked again and the nested
        /// event is dropped by the guard. Any exception, including one from a sender that is not a
        /// tree button, is swallowed, and the guard is always cleared.
        /// </summary>
        private void TreeButton_CheckChanged(object sender, EventArgs e)
        {
            if (!m_BlockCheckChanged)
            {
                m_BlockCheckChanged = true;

                try
                {
                    ctrlTreeButton button = sender as ctrlTreeButton;
                    if (button.Checked)
                    {
                        string variablename = ((clsDisplayItem)button.Tag).VariableName;
                        if (DisplayManager.ShowDisplay(variablename))
                        {
                            m_ActiveButton = button;
                        }
                        else if (m_ActiveButton != null)
                        {
                            m_ActiveButton.Checked = true;
                        }
                    }
                }
                catch { }

                m_BlockCheckChanged = false;
            }
        }

        /// <summary>
        /// Returns the first root or direct child whose VariableName or DisplayName equals the
        /// argument, checking each root before its children; null if nothing matches. Items below
        /// the second level are not searched.
        /// </summary>
        public clsDisplayItem GetBaseItem(string variablename)
        {
            clsDisplayItem item = null;

            lock (m_LockObject)
            {
                foreach (clsDisplayItem item1 in m_ItemList)
                {
                    if (item1.VariableName == variablename || item1.DisplayName == variablename)
                    {
                        item = item1;
                        break;
                    }

                    foreach (clsDisplayItem item2 in item1.ChildList)
                    {
                        if (item2.VariableName == variablename || item2.DisplayName == variablename)
                        {
                            item = item2;
                            break;
                        }
                    }

                    if (item != null)
                    {
                        break;
                    }
                }
            }

            return item;
        }

        /// <summary>
        /// Shorthand that uses the variable name as display name, with no symbol, an empty help
        /// context id and no tile descriptions.
        /// </summary>
        public void Add(string variablename, int nodelevel)
        {
            Add(variablename, nodelevel, variablename, enumTreeSymbol.None, "",
                new clsTileDescriptionItem[] { });
        }

        /// <summary>
        /// Each item is recorded in m_DisplayItemList and initialized at once if a DisplayManager
        /// exists. A level-0 item gets a button and joins m_ItemList; any other level is attached
        /// to the nearest earlier item one level up. For example, A(0), B(1), C(2), D(1) puts B and
        /// D under A and C under B. Every item then subscribes to its Label in the SYSTEM dataset.
        /// </summary>
        public clsDisplayItem Add(string variablename, int nodelevel, string displayname,
            enumTreeSymbol symbol, string helpcontextid, params clsTileDescriptionItem[] tiledescriptionlist)
        {
            clsDisplayItem displayitem = new clsDisplayItem(variablename, nodelevel, displayname, helpcontextid, tiledescriptionlist);
            m_DisplayItemList.Add(displayitem);

            if (DisplayManager != null)
            {
                displayitem.Initialize(DisplayManager);
            }

            if (displayitem.NodeLevel == 0)
            {
                ctrlTreeButton TreeButton = new ctrlTreeButton();

                TreeButton.Width = this.Width;

                // The first button is checked and made active without asking the DisplayManager,
                // because the CheckChanged handler is attached only further down.
                if (Controls.Count == 0)
                {
                    TreeButton.Checked = true;
                    m_ActiveButton = TreeButton;
                }

                // Top-docked controls are laid out in reverse z-order, so the BringToFront call
                // below places each new button beneath those added earlier.
                TreeButton.Dock = DockStyle.Top;
                TreeButton.TabStop = false;

                this.SuspendLayout();
                Controls.Add(TreeButton);
                TreeButton.Tag = displayitem;
                TreeButton.VariableName = variablename;
                TreeButton.SupportDifferentStateIcon = m_SupportDifferentStateIcon;

                switch (symbol)
                {
                    case enumTreeSymbol.SensorInformation:
                        TreeButton.Icon = SELBERO.PF.BaseUi.Properties.Resources.SensorInformationIcon;
                        TreeButton.HighlightIcon = SELBERO.PF.BaseUi.Properties.Resources.SensorInformationDuoToneIcon;
                        break;
                    case enumTreeSymbol.SensorConfiguration:
                        TreeButton.Icon = SELBERO.PF.BaseUi.Properties.Resources.SensorConfigurationIcon;
                        TreeButton.HighlightIcon = SELBERO.PF.BaseUi.Properties.Resources.SensorConfigurationDuoToneIcon;
                        break;
                    case enumTreeSymbol.Analysis:
                        TreeButton.Icon = SELBERO.PF.BaseUi.Properties.Resources.AnalysisIcon;
                        TreeButton.HighlightIcon = SELBERO.PF.BaseUi.Properties.Resources.AnalysisDuoToneIcon;
                        break;
                    case enumTreeSymbol.Information:
                        TreeButton.Icon = SELBERO.PF.BaseUi.Properties.Resources.InformationIcon;
                        TreeButton.HighlightIcon = SELBERO.PF.BaseUi.Properties.Resources.InformationDuoToneIcon;
                        break;
                    case enumTreeSymbol.Maintanance:
                        TreeButton.Icon = SELBERO.PF.BaseUi.Properties.Resources.MaintananceIcon;
                        TreeButton.HighlightIcon = SELBERO.PF.BaseUi.Properties.Resources.MaintananceDuoToneIcon;
                        break;
                    case enumTreeSymbol.Observe:
                        TreeButton.Icon = SELBERO.PF.BaseUi.Properties.Resources.ObserveIcon;
                        TreeButton.HighlightIcon = SELBERO.PF.BaseUi.Properties.Resources.ObserveDuoToneIcon;
                        break;
                    case enumTreeSymbol.OutputConfiguration:
                        TreeButton.Icon = SELBERO.PF.BaseUi.Properties.Resources.OutputConfigurationIcon;
                        TreeButton.HighlightIcon = SELBERO.PF.BaseUi.Properties.Resources.OutputConfigurationDuoToneIcon;
                        break;
                }
                this.ResumeLayout(false);

                m_ButtonList.Add(TreeButton);

                lock (m_LockObject)
                {
                    m_ItemList.Add(displayitem);
                }

                TreeButton.CheckChanged += m_DlgTreeButtonChecked;
                TreeButton.BringToFront();

                if (DisplayManager != null)
                {
                    ((IBaseVariableManager)TreeButton).InitializeControl(DisplayManager);
                }

                // The scroll height grows by each button's height so every button stays reachable.
                AutoScrollMinSize = new Size(0, AutoScrollMinSize.Height + TreeButton.Height);
            }
            else
            {
                lock (m_LockObject)
                {
                    // Scans backward so the most recently added candidate wins. The new item is
                    // already last in the list, but its own level never matches. If no item one
                    // level up exists, the new item is attached nowhere.
                    for (int i = m_DisplayItemList.Count - 1; i >= 0; i--)
                    {
                        clsDisplayItem item = m_DisplayItemList[i];
                        if (item.NodeLevel == displayitem.NodeLevel - 1)
                        {
                            item.ChildList.Add(displayitem);
                            break;
                        }
                    }
                }
            }

            AddUIDataItem(enumDataset.SYSTEM, displayitem.VariableName, "GLOBAL",
                new SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute>(UIDatatItem_Update), enumVarAttribute.Label);
            return displayitem;
        }

        public void SetChangeSign(string displayname, bool changeflag)
        {
        }

        /// <summary>
        /// Moves keyboard focus to the first button with that variable name; it neither checks the
        /// button nor changes the shown display.
        /// </summary>
        public void SetSelectedDisplay(string displayname)
        {
            foreach (ctrlTreeButton button in m_ButtonList)
            {
                if (button.VariableName == displayname)
                {
                    try
                    {
                        button.Focus();
                    }
                    catch { }
                    break;
                }
            }
        }
        
        /// <summary>
        /// Copied into each button when Add creates it; changing it later leaves existing buttons
        /// as they are.
        /// </summary>
        public bool SupportDifferentStateIcon
        {
            get
            {
                return m_SupportDifferentStateIcon;
            }
            set
            {
                m_SupportDifferentStateIcon = value;
            }
        }

        /// <summary>
        /// Width the first child control needs with equal margins on both sides; for example, Left
        /// 4 and client width 180 give 188. Without children it is the current width.
        /// </summary>
        public int OriginalWidth
        {
            get
            {
                int width = this.Width;
                if (Controls != null && Controls.Count > 0)
                {
                    Control control = Controls[0];
                    width = 2 * control.Left + control.ClientRectangle.Width;
                }
                return width;
            }
        }

        /// <summary>
        /// Label changes are re-posted to the UI thread, then applied to every item tree at any
        /// depth.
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

                switch (attribute)
                {
                    case enumVarAttribute.Label:
                        lock (m_LockObject)
                        {
                            foreach (clsDisplayItem displayitem in m_ItemList)
                            {
                                UpdateDisplayItemLabel(displayitem, item.VariableName, item.Label);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Recursive, so descendants at every level are checked; LabelUpdate fires once for each
        /// item whose VariableName matches.
        /// </summary>
        private void UpdateDisplayItemLabel(clsDisplayItem displayitem, string variablename, string label)
        {
            if (displayitem.VariableName == variablename)
            {
                displayitem.Caption = label;

                if (LabelUpdate != null)
                {
                    LabelUpdate(displayitem, new EventArgs());
                }
            }

            foreach (clsDisplayItem child in displayitem.ChildList)
            {
                UpdateDisplayItemLabel(child, variablename, label);
            }
        }

        /// <summary>
        /// Reacts to a value-state list's count change; senders of other types are ignored.
        /// </summary>
        private void DeviceValueStateList_DifferentValueCountChanged(object sender, EventArgs e)
        {
            clsDeviceValueStateList list = sender as clsDeviceValueStateList;
            if (list != null)
            {
                UpdateButtonDifferentStateVisible(list);
            }
        }

        #endregion
    }
}
