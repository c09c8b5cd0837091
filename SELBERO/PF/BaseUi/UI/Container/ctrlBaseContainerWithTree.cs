/*
 * Base of a configuration UI with a display tree: a header with the device name and family, on the
 * left the tree header, the tree of displays and the buttons for the extended functions, upload and
 * download, and on the right the selected display. A tree item with children shows them as tiles; a
 * tile with children shows them as tabs, else its own display. The derived container adds the tree
 * items and creates the displays on demand (GetControl).
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Container;
using SELBERO.PF.BaseUi.Classes;
using SELBERO.PF.BaseUi.Classes.Events;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.BaseUi.UI.Forms;

namespace SELBERO.PF.BaseUi.UI.Container
{
    /// <summary>
    /// Three child views share the right-hand side: tiles, tabs and the display panel. ShowItem
    /// hides all three and then makes one visible, and the help context follows that choice. An
    /// online view can be docked below them.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class ctrlBaseContainerWithTree : FDTBaseContainerControl
    {
        #region Fields

        private ctrlHeaderControl m_Header;
        private Panel m_PanelTree;
        private ctrlTreeHeader m_TreeHeader;
        private ctrlTreeControl m_TreeControl;
        private Panel m_PanelTreeButtons;
        private ctrlTreeButton m_ButtonExtendedFunctions;
        private ctrlTreeButton m_ButtonUpload;
        private ctrlTreeButton m_ButtonDownload;
        /// <summary>
        /// Holds m_PanelDisplay, m_TabView, m_TileView and the optional online view. The first
        /// three all fill it and overlap, so only their Visible flags decide which one shows.
        /// </summary>
        private Panel m_PanelView;
        private ctrlTabViewContainer m_TabView;
        private ctrlTileButtonContainer m_TileView;
        /// <summary>
        /// Displays from GetControl are added here once and then only hidden or shown. Each one
        /// stays in the panel after it has been shown.
        /// </summary>
        private Panel m_PanelDisplay;
        /// <summary>
        /// Current online view, or null. SetOnlineViewDisplay swaps it and docks it at the bottom
        /// of m_PanelView.
        /// </summary>
        private ctrlBaseDisplayControl m_OnlineView;

        private string m_LastValidationFailVariable;
        /// <summary>
        /// Fallback used by OnHelpRequested whenever m_HelpContextId is empty.
        /// </summary>
        private string m_MainHelpContextId = "";
        /// <summary>
        /// Help context of what is shown now. It is copied from the shown display, cleared when
        /// tiles are shown, and overwritten by SetHelpContextId.
        /// </summary>
        private string m_HelpContextId = "";

        #endregion

        #region Constructor

        protected ctrlBaseContainerWithTree(string lastvalidationfailvariable)
            : base(false)
        {
            m_LastValidationFailVariable = lastvalidationfailvariable;

            m_Header = new ctrlHeaderControl();
            m_PanelTree = new Panel();
            m_TreeHeader = new ctrlTreeHeader();
            m_TreeControl = new ctrlTreeControl();
            m_PanelTreeButtons = new Panel();
            m_ButtonExtendedFunctions = new ctrlTreeButton();
            m_ButtonUpload = new ctrlTreeButton();
            m_ButtonDownload = new ctrlTreeButton();
            m_PanelView = new Panel();
            m_TabView = new ctrlTabViewContainer();
            m_TileView = new ctrlTileButtonContainer();
            m_PanelDisplay = new Panel();

            // All children are built and docked under one SuspendLayout, so no layout runs while
            // the tree of panels is still half assembled.
            this.SuspendLayout();

            m_TabView.Dock = DockStyle.Fill;
            m_TabView.Visible = false;
            m_PanelDisplay.Dock = DockStyle.Fill;
            m_PanelView.Dock = DockStyle.Fill;
            m_PanelView.Controls.Add(m_PanelDisplay);
            m_PanelView.Controls.Add(m_TabView);
            m_TileView.Dock = DockStyle.Fill;
            m_TileView.Visible = false;
            m_TileView.DisplaySelected += new EventHandler<DisplaySelectedEventArgs>(TileView_DisplaySelected);
            m_PanelView.Controls.Add(m_TileView);

            // With DockStyle.Top, WinForms docks the last added control first. Adding Download,
            // Upload, Extended in this order therefore puts the extended-functions button at the
            // top and download at the bottom.
            foreach (ctrlTreeButton button in new ctrlTreeButton[] { m_ButtonDownload, m_ButtonUpload, m_ButtonExtendedFunctions })
            {
                button.Dock = DockStyle.Top;
                button.TabStop = false;
                button.Click += new EventHandler(TreeButton_Click);
                m_PanelTreeButtons.Controls.Add(button);
            }
            m_PanelTreeButtons.Dock = DockStyle.Bottom;
            // Sized to three stacked buttons, using the upload button's height as the unit for all
            // three.
            m_PanelTreeButtons.Height = 3 * m_ButtonUpload.Height;

            m_TreeControl.Dock = DockStyle.Fill;
            m_TreeControl.LabelUpdate += new EventHandler(TreeControl_LabelUpdate);
            m_TreeHeader.Dock = DockStyle.Top;
            m_TreeHeader.ExpandTree += new EventHandler(TreeHeader_ExpandReduceTree);
            m_TreeHeader.ReduceTree += new EventHandler(TreeHeader_ExpandReduceTree);
            m_PanelTree.Dock = DockStyle.Left;
            // Expanded width is the tree header's width. TreeHeader_ExpandReduceTree switches it
            // to the header's height when the tree is reduced.
            m_PanelTree.Width = m_TreeHeader.Width;
            // Added first so it is docked last: the Fill tree takes only what remains after the
            // bottom buttons and the top header.
            m_PanelTree.Controls.Add(m_TreeControl);
            m_PanelTree.Controls.Add(m_PanelTreeButtons);
            m_PanelTree.Controls.Add(m_TreeHeader);

            m_Header.Dock = DockStyle.Top;

            // Same reverse docking: the header is added last and docks first across the full
            // width. The tree panel then takes the left edge below it, and the view panel fills
            // the rest.
            this.Controls.Add(m_PanelView);
            this.Controls.Add(m_PanelTree);
            this.Controls.Add(m_Header);

            // false only resumes without an immediate layout pass; layout happens when the control
            // is next laid out.
            this.ResumeLayout(false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Write-only. It holds the help context shown when the current view has none of its own.
        /// </summary>
        public string MainHelpContextId
        {
            set { m_MainHelpContextId = value; }
        }

        #endregion

        #region Abstract and virtual methods

        protected abstract ctrlBaseDisplayExtendedFunctions GetExtendedFunctionsControl();

        /// <summary>
        /// Returns null when there is no display for the name; ShowItem then reports failure. It is
        /// called on every show and every activation. If it returns a new instance each time,
        /// another control is added to m_PanelDisplay, because ShowItem only checks Contains.
        /// </summary>
        public abstract ctrlBaseDisplayControl GetControl(string displayname);

        /// <summary>
        /// Called from ShowItem after a display becomes visible and from SetHelpContextId. The
        /// null-conditional call tolerates GetControl returning null.
        /// </summary>
        protected virtual void OnActivateDisplay(string displayname)
        {
            // an activated display refreshes what it shows (BaseDisplayControl.TriggerRefresh)
            GetControl(displayname)?.TriggerRefresh();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The device name variable feeds both the main header and the tree header.
        /// </summary>
        public void SetHeaderVariables(string devicenamevariable, string devicefamilyvariable)
        {
            m_Header.VariableDeviceName = devicenamevariable;
            m_Header.VariableDeviceFamily = devicefamilyvariable;
            m_TreeHeader.VariableName = devicenamevariable;
        }

        /// <summary>
        /// These names later identify what TreeButton_Click writes for upload and download.
        /// </summary>
        public void SetTreeButttonVariables(string menuextendedfunctions, string buttonupload, string buttondownload)
        {
            m_ButtonExtendedFunctions.VariableName = menuextendedfunctions;
            m_ButtonUpload.VariableName = buttonupload;
            m_ButtonDownload.VariableName = buttondownload;
        }

        /// <summary>
        /// The previous view is only removed from the panel, not disposed. Passing null removes the
        /// online view altogether.
        /// </summary>
        public void SetOnlineViewDisplay(ctrlBaseDisplayControl view, bool visible)
        {
            if (m_OnlineView != null)
            {
                m_PanelView.Controls.Remove(m_OnlineView);
            }
            m_OnlineView = view;
            if (view != null)
            {
                // Added after the fill controls, so it docks first and takes the bottom strip
                // before they fill the rest.
                view.Dock = DockStyle.Bottom;
                view.Visible = visible;
                m_PanelView.Controls.Add(view);
            }
        }

        /// <summary>
        /// Re-activates the tab view's selected display, if any. This holds even while the tab view
        /// is hidden.
        /// </summary>
        public void SetHelpContextId(string helpcontextid)
        {
            m_HelpContextId = helpcontextid;

            ctrlBaseDisplayControl control = m_TabView.SelectedControl;
            if (control != null)
            {
                OnActivateDisplay(control.DisplayName);
            }
        }

        /// <summary>
        /// Passed straight to the tree. ShowItem later shows items with node level 0 as tiles and
        /// deeper items as tabs.
        /// </summary>
        public clsDisplayItem AddTreeItem(string variablename, int nodelevel, string displayname, enumTreeSymbol symbol, string helpcontextid = "", params clsTileDescriptionItem[] tiles)
        {
            return m_TreeControl.Add(variablename, nodelevel, displayname, symbol, helpcontextid, tiles);
        }

        /// <summary>
        /// The tree mark is set only when the sender is a BaseDisplayControl. OnChanged is
        /// forwarded for every sender.
        /// </summary>
        public void OnDisplayChanged(object sender, bool changed)
        {
            BaseUI.GenericControl.BaseDisplayControl display = sender as BaseUI.GenericControl.BaseDisplayControl;
            if (display != null)
            {
                m_TreeControl.SetChangeSign(display.DisplayName, changed);
            }
            OnChanged(sender, changed);
        }

        public override bool ShowDisplay(string displayname)
        {
            // a tree item's name shows the item (tiles, tabs or its display), a display's name that display
            clsDisplayItem item = m_TreeControl.GetBaseItem(displayname);
            // GetBaseItem can yield an item whose VariableName is not the requested name. Then the
            // name is handled as a plain display name.
            if (item != null && item.VariableName != displayname)
            {
                item = null;
            }
            // Example: for an item with VariableName "A" and DisplayName "B", ShowDisplay("A")
            // calls ShowItem(item, "B"). For a name with no matching item, it calls ShowItem(null,
            // name).
            bool shown = ShowItem(item, item != null ? item.DisplayName : displayname);
            // Tree selection and the base container are updated only when something was actually
            // shown.
            if (shown)
            {
                m_TreeControl.SetSelectedDisplay(displayname);
                base.ShowDisplay(displayname);
            }
            return shown;
        }

        /// <summary>
        /// Chooses the view as follows. If the item has visible children and level 0, it shows
        /// tiles. If it has visible children at a deeper level, it shows tabs. Otherwise it shows
        /// GetControl(displayname) in the display panel. It returns false before touching any view
        /// when there are no children and no control.
        /// </summary>
        private bool ShowItem(clsDisplayItem item, string displayname)
        {
            bool children = item != null && item.VisibleChildList.Count > 0;
            ctrlBaseDisplayControl control = children ? null : GetControl(displayname);
            if (!children && control == null)
            {
                return false;
            }

            this.SuspendLayout();
            m_TileView.Visible = false;
            m_TabView.Visible = false;
            m_PanelDisplay.Visible = false;
            if (children && item.NodeLevel == 0)
            {
                // Dispose takes a control out of its parent's collection, so index 0 moves on each
                // pass until the tile view is empty.
                while (m_TileView.Controls.Count > 0)
                {
                    m_TileView.Controls[0].Dispose();
                }
                m_TileView.Initialize(item);
                m_TileView.Visible = true;
                // Tiles have no help context of their own, so F1 falls back to
                // m_MainHelpContextId.
                m_HelpContextId = "";
            }
            else if (children)
            {
                // The tab view gets this container as well as the item. m_HelpContextId is left as
                // it was.
                m_TabView.Initialize(item, this);
                m_TabView.Visible = true;
            }
            else
            {
                // Earlier displays stay in the panel but hidden, so switching back reuses them.
                foreach (Control ctrl in m_PanelDisplay.Controls)
                {
                    ctrl.Visible = false;
                }
                if (!m_PanelDisplay.Controls.Contains(control))
                {
                    m_PanelDisplay.Controls.Add(control);
                }
                control.Visible = true;
                m_PanelDisplay.Visible = true;
                m_HelpContextId = control.HelpContextId;
                // Activation runs after the display is visible and its help context is taken.
                OnActivateDisplay(control.DisplayName);
            }
            // true forces a layout now, so the newly visible view is arranged at once.
            this.ResumeLayout(true);
            return true;
        }

        #endregion

        #region Event handling

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            // An empty own help id falls back to the main one.
            ShowHelp(m_HelpContextId != "" ? m_HelpContextId : m_MainHelpContextId);
            // Marking the event handled stops it from bubbling further up to parent controls.
            hevent.Handled = true;
        }

        // F1 that no display took: Mono raises HelpRequested on the focused control only, not on its parents
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // Only a key-down message carrying the F1 key code is taken. Every other message goes
            // to the base unchanged.
            if (m.Msg != 0x100 || (int)m.WParam != 112)
                return base.ProcessKeyPreview(ref m);
            OnHelpRequested(new HelpEventArgs(MousePosition));
            // Returning true reports the message as processed, so the key is not handled again.
            return true;
        }

        /// <summary>
        /// The extended-functions button opens a dialog. The two other buttons write the value 1 to
        /// their variable in the offline dataset, under WriteMenuName.
        /// </summary>
        private void TreeButton_Click(object sender, EventArgs e)
        {
            if (sender == m_ButtonExtendedFunctions)
            {
                ctrlBaseDisplayExtendedFunctions control = GetExtendedFunctionsControl();
                if (control != null)
                {
                    ((IBaseVariableManager)control).InitializeControl(this);
                    ((IBaseVariableManager2)control).OnConnectionStatusChange(this.Connected);
                    ((IBaseVariableManager2)control).OnLanguageIdChange(this.CurrentLanguageId);
                    // The dialog is anchored at the button's top-right corner, converted to screen
                    // coordinates.
                    frmDisplayContainer.FactoryShowDialog(m_ButtonExtendedFunctions, control,
                        m_ButtonExtendedFunctions.PointToScreen(new Point(m_ButtonExtendedFunctions.Width, 0)));
                }
            }
            else
            {
                WriteVariable(enumDataset.Offline, WriteMenuName, ((ctrlTreeButton)sender).VariableName, 1);
            }
        }

        private void TreeHeader_ExpandReduceTree(object sender, EventArgs e)
        {
            bool expand = !m_TreeControl.Visible;
            m_TreeControl.Visible = expand;
            m_PanelTreeButtons.Visible = expand;
            // Example: a tree header 200 wide and 24 high gives a panel 200 wide when expanded and
            // 24 wide when reduced. The tree and the buttons are hidden in the reduced state.
            m_PanelTree.Width = expand ? m_TreeHeader.Width : m_TreeHeader.Height;
        }

        private void TileView_DisplaySelected(object sender, DisplaySelectedEventArgs e)
        {
            // Calls ShowItem directly, not ShowDisplay. The tree selection and base.ShowDisplay
            // therefore stay as they were.
            ShowItem(e.DisplayItem, e.DisplayItem.DisplayName);
        }

        private void TreeControl_LabelUpdate(object sender, EventArgs e)
        {
            // The sender is cast to clsDisplayItem, so any other sender throws. Both views get the
            // new caption whether or not they are visible.
            m_TabView.UpdateDisplayItemCaption((clsDisplayItem)sender);
            m_TileView.UpdateDisplayItemCaption((clsDisplayItem)sender);
        }

        #endregion
    }
}
