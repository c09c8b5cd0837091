/*
 * Hosts one tab page per visible child of a display item and fills each page with its view only
 * when that page is first selected. Initialize builds the pages, stores each child item in its
 * page's Tag, and then forces a selection change. The SelectedPageChanged handler reads that Tag,
 * fetches the view from the container given to Initialize, connects the view and passes the page's
 * help context id back to that container. UpdateDisplayItemCaption and SelectedControl find pages
 * and views the same way, through the page Tag and the page's first child control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SELBERO.BaseUI;
using SELBERO.PF.BaseUi.Classes;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.BaseUi.UI.Container;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    /// <summary>
    /// Container für Bedienung mit Rechter Seite, hier kommt die eigendliche Funktionalitäten dazu
    /// </summary>
    public partial class ctrlTabViewContainer : ctrlUIBase
    {
        #region Fields
        //Zeichne die Harede generate aud Tab-Section
        private const string CTABCAPTIONSPACE = "     ";
        /// <summary>
        /// Supplies the page views and receives the help context ids. It is set by Initialize and
        /// must be set before any page can be filled.
        /// </summary>
        private ctrlBaseContainerWithTree m_Container = null;
        #endregion

        #region Constructor, Destructor

        public ctrlTabViewContainer()
        {
            InitializeComponent();
            // Subscribed once here, so every later selection goes through the lazy loading below,
            // including the selection that Initialize forces.
            tabData.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(tabData_SelectedPageChanged);
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    components.Dispose();
                }
                //Remove om parent the cvontrol source
                foreach (DevExpress.XtraTab.XtraTabPage element in tabData.TabPages)
                {
                    // Removing the views from the pages keeps them out of the child disposal done
                    // by base.Dispose, so views obtained from the container are not disposed with
                    // this control.
                    element.Controls.Clear();
                }
            }

            m_Container = null;

            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Properties

        /// <summary>
        /// Returns the view on the selected page. It is null when no page is selected, when the
        /// page has not been filled yet, or when the page's first control is not a display control.
        /// </summary>
        public ctrlBaseDisplayControl SelectedControl
        {
            get
            {
                ctrlBaseDisplayControl result = null;

                if (tabData.SelectedTabPage != null && tabData.SelectedTabPage.Controls.Count > 0)
                {
                    result = tabData.SelectedTabPage.Controls[0] as ctrlBaseDisplayControl;
                }
                return result;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Finds the page whose Tag equals the given item, compared with ==, and rebuilds its
        /// caption the same way Initialize does. The loop stops at the first match and does nothing
        /// when no page matches.
        /// </summary>
        public void UpdateDisplayItemCaption(clsDisplayItem item)
        {
            foreach (DevExpress.XtraTab.XtraTabPage element in tabData.TabPages)
            {
                clsDisplayItem tmpitem = element.Tag as clsDisplayItem;
                if (tmpitem == item)
                {
                    // Doubling the ampersand shows it as text instead of as a mnemonic: a caption
                    // "In & Out" becomes "In && Out", which displays as "In & Out", with five
                    // spaces on each side to widen the header.
                    element.Text = CTABCAPTIONSPACE + item.Caption.Replace("&", "&&") + CTABCAPTIONSPACE;
                    break;
                }
            }
        }

        public void Initialize(clsDisplayItem parentitem, ctrlBaseContainerWithTree container)
        {
            m_Container = container;

            // The control is hidden and its pages removed while the new pages are built, and it is
            // shown again after the first page, if there is one, has been selected.
            tabData.Visible = false;
            tabData.TabPages.Clear();
            tabData.Tag = parentitem;

            foreach (clsDisplayItem item in parentitem.VisibleChildList)
            {
                //Build Response Tabs
                tabData.TabPages.Add(item.Caption);
                // The page just added by caption is fetched as the last entry so that its
                // appearance and Tag can be set.
                DevExpress.XtraTab.XtraTabPage tabpage = tabData.TabPages[tabData.TabPages.Count - 1];
                tabpage.BackColor = tabData.AppearancePage.PageClient.BackColor;
                tabpage.Text = CTABCAPTIONSPACE + item.Caption.Replace("&", "&&") + CTABCAPTIONSPACE;
                // The Tag is how the selection handler and UpdateDisplayItemCaption map a page
                // back to its display item.
                tabpage.Tag = item;

                //Set Tabpage Border to white instead of border color set by tabdata properties
                tabpage.Appearance.PageClient.BorderColor = Color.White;
            }
            tabData.ResumeLayout();
            // Clearing the selection first makes assigning the first page a real change.
            // SelectedPageChanged therefore runs and fills that page even if it was already
            // selected after the pages were added.
            tabData.SelectedTabPage = null;
            if (tabData.TabPages.Count > 0)
            {
                tabData.SelectedTabPage = tabData.TabPages[0];
            }
            tabData.Visible = true;
        }

        private void tabData_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (e.Page != null)
            {
                //Cache 
                ctrlBaseContainerWithTree tmpContainer = m_Container;

                string helpcontextid = "";

                // A page with no controls has never been filled. Once filled, its view stays on it
                // and later selections only read its help id.
                if (e.Page.Controls.Count == 0)
                {
                    clsDisplayItem item = e.Page.Tag as clsDisplayItem;
                    if (tmpContainer != null && item != null)
                    {
                        // The view is looked up by the item's DisplayName. When none is returned
                        // the page stays empty and is tried again on its next selection.
                        ctrlBaseDisplayControl control = tmpContainer.GetControl(item.DisplayName);
                        if (control != null)
                        {
                            control.TabStop = true;
                            control.Visible = true;

                            e.Page.Controls.Add(control);
                            IBaseVariableManager manager = control as IBaseVariableManager;
                            if (manager != null)
                            {
                                IBaseVariableManager2 mgr = control as IBaseVariableManager2;
                                // InitializeControl runs before the connection and language
                                // updates, so the view is bound to the container by the time it
                                // receives them.
                                manager.InitializeControl(m_Container);
                                if (mgr != null)
                                {
                                    mgr.OnConnectionStatusChange(m_Container.Connected);
                                    mgr.OnLanguageIdChange(m_Container.CurrentLanguageId);
                                }
                            }

                            if (!string.IsNullOrEmpty(control.HelpContextId))
                            {
                                helpcontextid = control.HelpContextId;
                            }
                        }
                    }
                }
                else
                {
                    ctrlBaseDisplayControl control = e.Page.Controls[0] as ctrlBaseDisplayControl;
                    if (control != null && !string.IsNullOrEmpty(control.HelpContextId))
                    {
                        helpcontextid = control.HelpContextId;
                    }
                }

                //Set HelpContextId of form for help system
                if (tmpContainer != null)
                {
                    // The id stays empty when the view has none. It is passed anyway, so the
                    // previous page's help topic does not remain in place.
                    tmpContainer.SetHelpContextId(helpcontextid);
                }
            }

        }

        #endregion
    }
}
