/*
 * Draws a bordered tile for one display item: its caption in bold beside an arrow button, then a
 * stacked list of its visible description entries with labels and values. Initialize assigns the
 * item and subscribes to its ItemUpdated, which only invalidates, so OnPaint always reads the
 * current caption and entries from the item. Mouse enter and leave swap the highlight colors. The
 * arrow button's click is forwarded as the tile's own Click, so a container handles a single
 * event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.PF.BaseUi;
using SELBERO.PF.BaseUi.General;
using SELBERO.PF.BaseUi.Classes;
using SELBERO.PF.BaseUi.Classes.Events;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    /// <summary>
    /// Tile showing a display item with its caption and description, clickable to open the display
    /// </summary>
    public partial class ctrlTileButton : ctrlUIBase
    {
        #region Fields

        /// <summary>
        /// Color for the description entries, taken from the parent's ForeColor whenever the parent
        /// changes. It does not follow the highlight.
        /// </summary>
        private Color m_ForeColor = Color.Black;
        private clsDisplayItem m_DisplayItem = null;  //hold the display item object
        /// <summary>
        /// Created once in the constructor and attached to the item's ItemUpdated in Initialize.
        /// </summary>
        private EventHandler m_DlgtTileButtonItemUpdated = null;

        #endregion

        #region Properties

        /// <summary>
        /// Returns currently assigned <see cref="clsDisplayItem"/> object
        /// </summary>
        public clsDisplayItem DisplayItem
        {
            get
            {
                return m_DisplayItem;
            }
        }

        #endregion Properties

        #region Constructor, Destructor

        /// <summary>
        /// Create a new instance of <see cref="ctrlTileButton"/>
        /// </summary>
        public ctrlTileButton() : base(true)
        {
            InitializeComponent();

            // The tile starts with the normal colors before any mouse movement.
            this.SetHighlight(false);

            btShowDisplay.Click += new EventHandler(btShowDisplay_Click);

            //Initialize delgate Event;
            m_DlgtTileButtonItemUpdated = new EventHandler(DisplayItem_ItemUpdated);
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (m_DisplayItem != null))
            {
                m_DisplayItem.ItemUpdated -= m_DlgtTileButtonItemUpdated;
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Methods

        /// <summary><para>Assign the display item shown by this tile</para></summary>
        public void Initialize(clsDisplayItem item)
        {
            // Until an item is assigned, only the border is drawn.
            if (m_DisplayItem != null)
            {
                m_DisplayItem.ItemUpdated -= m_DlgtTileButtonItemUpdated;
            }
            m_DisplayItem = item;
            item.ItemUpdated += m_DlgtTileButtonItemUpdated;
        }

        /// <summary>
        /// Switches between the highlight and the normal color constants. ForeColor is what the
        /// caption uses, and Invalidate repaints with the new colors.
        /// </summary>
        private void SetHighlight(bool flag)
        {
            if (flag)
            {
                this.ForeColor = UiConsts.CCOLOR_HIGHLIGHTTEXTCOLOR;
                this.BackColor = UiConsts.CCOLOR_HIGHLIGHTBACKCOLOR;
            }
            else
            {
                this.ForeColor = UiConsts.CCOLOR_TEXTCOLOR;
                this.BackColor = UiConsts.CCOLOR_BACKCOLOR;
            }

            Invalidate();
        }
        #endregion Methods

        #region Framework Overrides

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.SetHighlight(true);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.SetHighlight(false);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Paint border around the control
            ControlPaint.DrawBorder(e.Graphics, new Rectangle(0, 0, this.Width, this.Height), UiConsts.CCOLOR_BORDERCOLOR, ButtonBorderStyle.Solid);

            if (m_DisplayItem != null)
            {
                Graphics g = e.Graphics;
                StringFormat tmpFormat = new StringFormat();
                // The caption band runs from x 10 up to the arrow button and is as high as the
                // button plus equal space above and below it. With the designer layout at 96 DPI
                // (button left 251, top 12, height 32) the band is 241 wide and 56 high, and the
                // caption is centered vertically within it.
                Rectangle tmpRect = new Rectangle(10, 0, this.btShowDisplay.Left - 10, this.btShowDisplay.Height + 2 * this.btShowDisplay.Top);
                tmpFormat.LineAlignment = StringAlignment.Center;
                tmpFormat.Alignment = StringAlignment.Near;
                using (SolidBrush solidBrush = new SolidBrush(this.ForeColor))
                using (Font tmpFont = new Font(this.Font.FontFamily, 12.0f, FontStyle.Bold))
                {
                    g.DrawString(m_DisplayItem.Caption, tmpFont, solidBrush, tmpRect, tmpFormat);
                }

                if (m_DisplayItem.TileDescriptionItemList.Count > 0)
                {
                    Font tmpTitleFont = null;
                    Font tmpLabelFont = null;
                    SolidBrush tmpBrush = null;

                    try
                    {
                        tmpTitleFont = new Font(this.Font.FontFamily, 11.0f, FontStyle.Regular);
                        tmpLabelFont = new Font(this.Font.FontFamily, 8.0f, FontStyle.Regular);
                        // Entries are drawn with m_ForeColor, so only the caption changes color on
                        // highlight.
                        tmpBrush = new SolidBrush(this.m_ForeColor);

                        // Line heights are measured once per paint from a single character in each
                        // font and used as the row height for every entry.
                        SizeF tmpSize = g.MeasureString("X", tmpTitleFont);
                        float tmpTitleLineHeight = tmpSize.Height + 0;
                        tmpSize = g.MeasureString("X", tmpLabelFont);
                        float tmpLabelLineHeight = tmpSize.Height + 0;

                        // Entries start right below the caption band, and Top moves down as each
                        // row is drawn.
                        float Top = tmpRect.Height;
                        int MinimumIndex = 0;

                        foreach (clsTileDescriptionItem element in m_DisplayItem.TileDescriptionItemList)
                        {
                            if (element.IsVisible)
                            {
                                if (element.ShowTitleLabel)
                                {
                                    // MinimumIndex counts the titles drawn, so a 15 pixel gap
                                    // comes before every title except the first.
                                    if (MinimumIndex > 0)
                                    {
                                        Top += 15;
                                    }
                                    RectangleF tmpTextRect = new RectangleF(10, Top, this.btShowDisplay.Left + this.btShowDisplay.Width, tmpTitleLineHeight);
                                    g.DrawString(element.Label, tmpTitleFont, tmpBrush, tmpTextRect, tmpFormat);
                                    Top += tmpTitleLineHeight;
                                    MinimumIndex++;
                                }

                                if (element.LabelValueType != enumTileItemValueType.None)
                                {
                                    RectangleF tmpTextRect;
                                    int left = 0;
                                    float maxLineHeight = 0;

                                    // When the value type has the Label flag, the label is drawn
                                    // in a column ColumnWidth wide and the value starts after that
                                    // column.
                                    if ((element.LabelValueType & enumTileItemValueType.Label) >= enumTileItemValueType.Label)
                                    {
                                        // Each newline in the label starts a new line below the
                                        // previous one, and maxLineHeight sums their heights. For
                                        // example, two lines of 14 pixels give 28.
                                        foreach (string item in element.Label.Split('\n'))
                                        {
                                            tmpTextRect = new RectangleF(10, Top + maxLineHeight, element.ColumnWidth, tmpLabelLineHeight);
                                            g.DrawString(item, tmpLabelFont, tmpBrush, tmpTextRect, tmpFormat);
                                            maxLineHeight += tmpLabelLineHeight;
                                        }

                                        left += element.ColumnWidth;
                                    }

                                    // The value is drawn on the row of the first label line, right
                                    // of the label column, and may extend to the arrow button's
                                    // right edge.
                                    tmpTextRect = new RectangleF(10 + left, Top, this.btShowDisplay.Left + this.btShowDisplay.Width - left, tmpLabelLineHeight);
                                    g.DrawString(element.DisplayValue, tmpLabelFont, tmpBrush, tmpTextRect, tmpFormat);
                                    // Top advances by the total height of the label lines, so a
                                    // multi-line label pushes the next entry down.
                                    Top += maxLineHeight;
                                }
                            }
                        }
                    }
                    catch { }
                    finally
                    {
                        // The fonts and the brush are created inside the try and released here on
                        // every path.
                        if (tmpTitleFont != null)
                        {
                            tmpTitleFont.Dispose();
                        }
                        if (tmpLabelFont != null)
                        {
                            tmpLabelFont.Dispose();
                        }
                        if (tmpBrush != null)
                        {
                            tmpBrush.Dispose();
                        }
                    }
                }
                tmpFormat.Dispose();
            }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            if (this.Parent != null)
            {
                // Takes the new parent's text color for the description entries.
                m_ForeColor = Parent.ForeColor;
            }
        }

        #endregion

        #region Events Handler

        void btShowDisplay_Click(object sender, EventArgs e)
        {
            // Raising the tile's own Click lets the container's single handler also react to the
            // arrow button.
            this.OnClick(e);
        }

        private void DisplayItem_ItemUpdated(object sender, EventArgs e)
        {
            // Repaints so that the caption and entries are read again from the updated item.
            Invalidate();
        }
        #endregion

    }
}
