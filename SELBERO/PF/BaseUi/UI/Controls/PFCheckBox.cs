/*
 * Check box whose BackColor property stores a requested color but paints a derived one. The
 * derived color is the requested color, or the parent's back color (or the control default) when
 * the request is Transparent. It is darkened to 85 % while checked. The painted color is
 * recomputed when the check state, the parent or the parent's back color changes, and when
 * BackColor is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.BaseUI.GenericControl;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    public class PFCheckBox : BaseCheckBox
    {
        /// <summary>
        /// Transparent is the sentinel meaning "follow the parent's back color".
        /// </summary>
        private Color m_BackColor = Color.Transparent;

        public PFCheckBox()
            : base()
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected override void OnCheckedChanged(System.EventArgs e)
        {
            base.OnCheckedChanged(e);

            UpdateBackColor();
        }

        protected override void OnParentBackColorChanged(System.EventArgs e)
        {
            base.OnParentBackColorChanged(e);

            UpdateBackColor();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            UpdateBackColor();
        }

        /// <summary>
        /// Scales each RGB channel by factor and truncates; the result is fully opaque. Example:
        /// (200, 100, 50) at 0.85 gives (170, 85, 42). A factor outside 0..1 returns the color
        /// unchanged.
        /// </summary>
        private Color DarkenColor(Color color, double factor)
        {
            if (factor < 0 || factor > 1)
            {
                return color;
            }

            int R = (int)(factor * color.R);
            int G = (int)(factor * color.G);
            int B = (int)(factor * color.B);

            return Color.FromArgb(R, G, B);
        }

        private void UpdateBackColor()
        {
            Color BkColor = m_BackColor;

            if (BkColor == Color.Transparent)
            {
                if (Parent != null)
                {
                    BkColor = Parent.BackColor;
                }
                else
                {
                    BkColor = Control.DefaultBackColor;
                }
            }

            if (Checked)
            {
                base.BackColor = DarkenColor(BkColor, 0.85);
            }
            else
            {
                base.BackColor = BkColor;
            }
        }

        /// <summary>
        /// Reading returns the requested color, not the possibly darkened color painted through
        /// base.BackColor.
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(Color), "Transparent")]
        public new System.Drawing.Color BackColor
        {
            get
            {
                return m_BackColor;
            }
            set
            {
                m_BackColor = value;
                UpdateBackColor();
            }
        }
    }
}
