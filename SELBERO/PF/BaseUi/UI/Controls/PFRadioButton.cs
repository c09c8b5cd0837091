/*
 * Keeps a requested background color apart from the color actually painted, and recomputes the
 * painted color whenever the checked state, the parent, the parent's background or either color
 * property changes. A transparent request follows the parent's background, or the default control
 * background when there is no parent. When checked, the painted color is the pressed color if one
 * is set, otherwise the resolved color darkened to 85%.
 */
using System;
using SELBERO.BaseUI.GenericControl;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection.Emit;
using System.Drawing.Design;
namespace SELBERO.PF.BaseUi.UI.Controls
{
    public class PFRadioButton : BaseRadioButton
    {
        // Fields
        private Color m_BackColor = Color.Transparent;
        /// <summary>
        /// Empty means the checked color is derived by darkening rather than taken from here.
        /// </summary>
        private Color m_PressedBackColor = Color.Empty;

        // Methods
        public PFRadioButton()
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            UpdateBackColor();
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            UpdateBackColor();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            UpdateBackColor();
        }

        private Color DarkenColor(Color color, double factor)
        {
            // A factor outside 0 to 1 leaves the color unchanged.
            if ((factor < 0.0) || (factor > 1.0))
            {
                return color;
            }
            // Each channel is scaled and truncated, e.g. 200 * 0.85 gives 170; alpha is not
            // carried over, so the result is opaque.
            int r = (int)(factor * color.R);
            int g = (int)(factor * color.G);
            int b = (int)(factor * color.B);
            return Color.FromArgb(r, g, b);
        }

        private void UpdateBackColor()
        {
            Color backColor = this.m_BackColor;
            if (backColor == Color.Transparent)
            {
                if (this.Parent != null)
                {
                    backColor = this.Parent.BackColor;
                }
                else
                {
                    backColor = Control.DefaultBackColor;
                }
            }
            if (base.Checked)
            {
                if (this.m_PressedBackColor == Color.Empty)
                {
                    base.BackColor = this.DarkenColor(backColor, 0.85);
                }
                else
                {
                    base.BackColor = this.m_PressedBackColor;
                }
            }
            else
            {
                base.BackColor = backColor;
            }
        }

        // Properties
        public new Color BackColor
        {
            // Returns the requested color, which may be Transparent, not the color the base
            // control paints.
            get
            {
                return this.m_BackColor;
            }
            set
            {
                this.m_BackColor = value;
                this.UpdateBackColor();
            }
        }

        public Color PressedBackColor
        {
            get
            {
                return this.m_PressedBackColor;
            }
            set
            {
                this.m_PressedBackColor = value;
                this.UpdateBackColor();
            }
        }
    }
}
