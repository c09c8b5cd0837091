/*
 * Represents one node of a tree of display entries, holding child nodes and a set of tile
 * description items. Initialize connects the node to the display manager. It initializes each tile
 * description item and forwards their ItemUpdated events as the node's own ItemUpdated. It also
 * registers the node's variable on the offline dataset, so that IsVisible follows the variable's
 * visibility. VisibleChildList filters the children by that flag.
 */
using System;
using System.Collections.Generic;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Classes;

namespace SELBERO.PF.BaseUi.Classes
{
    /// <summary>
    /// Element in the tree view control. An element can have child elements.
    /// </summary>
    public class clsDisplayItem
    {
        #region Fields (9)

        public readonly List<clsDisplayItem> ChildList;
        public readonly string DisplayName;
        public readonly int NodeLevel;
        public readonly string VariableName;
        private string m_Caption = "";
        private bool m_DifferentState;
        private bool m_Initialized = false;
        private EventHandler m_DlgtTileDescriptionItemUpdated;
        internal readonly List<clsTileDescriptionItem> TileDescriptionItemList;

        #endregion Fields

        #region Constructors (1)

        internal clsDisplayItem(string variablename, int nodelevel, string displayname, string helpcontextid, params clsTileDescriptionItem[] tiledescriptionlist)
        {
            this.VariableName = variablename;
            this.NodeLevel = nodelevel;
            this.HelpContextId = helpcontextid;

            // Only an empty string falls back to the variable name; a null display name is kept as
            // null.
            if (displayname == "")
            {
                this.DisplayName = variablename;
            }
            else
            {
                this.DisplayName = displayname;
            }

            this.ChildList = new List<clsDisplayItem>();
            // The caption starts as the variable name wrapped in hash signs, for example "#Speed#"
            // for variable "Speed", until the setter replaces it.
            this.m_Caption = "#" + variablename + "#";

            this.TileDescriptionItemList = new List<clsTileDescriptionItem>();
            // The params array is null when a caller passes null explicitly, so it is checked
            // before copying.
            if (tiledescriptionlist != null && tiledescriptionlist.Length > 0)
            {
                this.TileDescriptionItemList.AddRange(tiledescriptionlist);
            }
        }

        #endregion Constructors

        #region Properties (5)

        public string Caption
        {
            get { return this.m_Caption; }
            set { this.m_Caption = value; }
        }

        public bool DifferentState
        {
            get { return this.m_DifferentState; }
            set { this.m_DifferentState = value; }
        }

        public string HelpContextId
        {
            get;
            private set;
        }

        public bool IsVisible
        {
            get;
            private set;
        } = true;

        public List<clsDisplayItem> VisibleChildList
        {
            // Builds a new list on every read, so changing it does not affect ChildList, and a
            // child's visibility change only shows up on the next read.
            get
            {
                List<clsDisplayItem> list = new List<clsDisplayItem>();
                foreach (clsDisplayItem item in this.ChildList)
                {
                    if (item.IsVisible)
                    {
                        list.Add(item);
                    }
                }
                return list;
            }
        }

        #endregion Properties

        #region Events (1)

        public event EventHandler ItemUpdated;

        #endregion Events

        #region Methods (4)

        // Private Methods (3)

        private void OnItemUpdated()
        {
            var handler = ItemUpdated;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private void TileDescription_ItemUpdated(object sender, EventArgs e)
        {
            this.OnItemUpdated();
        }

        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            // Only stores the flag; unlike changes from tile description items, a visibility
            // change does not raise ItemUpdated.
            IsVisible = item.IsVisible;
        }

        // Internal Methods (1)

        internal void Initialize(IBaseDisplayManager displaymanager)
        {
            if (!this.m_Initialized)
            {
                this.m_Initialized = true;
                // Keeps the handler in a field so the same delegate instance is used for every
                // tile description subscription.
                this.m_DlgtTileDescriptionItemUpdated = TileDescription_ItemUpdated;
                foreach (clsTileDescriptionItem tdi in this.TileDescriptionItemList)
                {
                    tdi.Initialize(displaymanager);
                    tdi.ItemUpdated += this.m_DlgtTileDescriptionItemUpdated;
                }
                displaymanager.AddUIDataItem(enumDataset.Offline, this.VariableName, UIDatatItem_Update, enumVarAttribute.IsVisible);
            }
        }

        #endregion Methods
    }
}
