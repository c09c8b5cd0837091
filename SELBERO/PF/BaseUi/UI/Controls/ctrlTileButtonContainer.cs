/*
 * Lays out one clickable tile per visible child of a display item in a grid. A click on any tile
 * becomes a DisplaySelected event carrying that tile's item. Every tile is wired to the same click
 * delegate, and UpdateDisplayItemCaption repaints a single tile when its item changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using SELBERO.PF.BaseUi.Classes;
using SELBERO.PF.BaseUi.Classes.Events;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    /// <summary>
    /// Container to contain tiles
    /// </summary>
    public partial class ctrlTileButtonContainer : ctrlUIBase
    {
        #region Events

        /// <summary>
        /// Raised with the display item of the tile that was clicked, whether the click landed on
        /// the tile itself or on its arrow button.
        /// </summary>
        public event EventHandler<DisplaySelectedEventArgs> DisplaySelected;

        #endregion

        #region Fields

        private List<ctrlTileButton> m_CtrlList = new List<ctrlTileButton>();
        private EventHandler m_DlgtTileButtonClick = null;
        #endregion Fields

        #region ctor

        #region ctor

        /// <summary>
        /// Creates a new instance of <see cref="ctrlTileButtonContainer" />
        /// </summary>
        public ctrlTileButtonContainer()
        {
            InitializeComponent();
            // One delegate instance is created here and attached to every tile in Initialize.
            this.m_DlgtTileButtonClick = new EventHandler(ctrlTileButton_Click);
        }

        #endregion

        #endregion ctor

        #region Methods

        /// <summary>
        /// Repaints the first tile whose item matches. The tile draws its caption from the item in
        /// OnPaint, so no text is copied here.
        /// </summary>
        public void UpdateDisplayItemCaption(clsDisplayItem item)
        {
            foreach (Control element in Controls)
            {
                ctrlTileButton button = element as ctrlTileButton;
                if (button.DisplayItem == item)
                {
                    button.Invalidate();
                    break;
                }
            }
        }

        /// <summary>
        /// Create a tile for each visible child item
        /// </summary>
        public void Initialize(clsDisplayItem parentitem)
        {
            //determine number of tiles per row

            int TilesPerRow = 2;
            // More than four children switch the grid to three columns; four or fewer use two.
            if (parentitem.VisibleChildList.Count > 4)
            {
                TilesPerRow = 3;
            }

            int lX = 0, lY = 0, lIdx = 0;
            foreach (clsDisplayItem element in parentitem.VisibleChildList)
            {
                ctrlTileButton tilebutton = new ctrlTileButton();
                //Initialize TileButton with DisplayItem

                tilebutton.Initialize(element);

                //place control in grid
                tilebutton.Location = new Point(lX, lY);

                // lIdx counts the tiles in the current row, and when it reaches TilesPerRow the
                // next tile starts a new row. Example with five children and 300 by 200 tiles:
                // three per row, placed at (0,0), (300,0), (600,0), (0,200) and (300,200).
                lIdx++;
                if (lIdx < TilesPerRow)
                {
                    lX += tilebutton.Width;
                }
                else
                {
                    lIdx = 0;
                    lX = 0;
                    lY += tilebutton.Height;
                }

                tilebutton.TabStop = true;
                tilebutton.Visible = true;
                tilebutton.Click += m_DlgtTileButtonClick;
                Controls.Add(tilebutton);
            }
        }

        private void ctrlTileButton_Click(object sender, EventArgs e)
        {
            ctrlTileButton tilebutton = sender as ctrlTileButton;
            if(tilebutton != null)
            {
                // Copying the event to a local means a handler removed between the null check and
                // the call cannot leave a null delegate to invoke.
                EventHandler<DisplaySelectedEventArgs> displayselected = DisplaySelected;
                if (displayselected != null)
                {
                    displayselected(this, new DisplaySelectedEventArgs(tilebutton.DisplayItem));
                }
            }
        }

        private void ctrlTileButton_ItemUpdated(object sender, EventArgs e)
        {
            this.Invalidate();
        }
        #endregion Methods


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
