/*
 * Panel that draws a single horizontal line, three pixels thick, across its full width at half its
 * height. The line uses the panel's foreground colour and a selectable dash style. The panel does
 * not paint its own background, so whatever lies behind it shows through around the line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace SELBERO.PF.VIM3.UI.Controls
{
    public class ctrlLine : Panel
    {
        private System.ComponentModel.Container components;
        private DashStyle m_DashStyle;

        /// <summary>
        /// Setting the Opaque style stops the control from painting a background, and together with
        /// WS_EX_TRANSPARENT in CreateParams this lets the parent's pixels show through.
        /// </summary>
        public ctrlLine()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.Opaque, true);
            this.BackColor = Color.Transparent;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.Name = "ArrowButton";
            this.Size = new System.Drawing.Size(48, 48);
        }
        #endregion

        /// <summary>
        /// The field starts at its default enum value, DashStyle.Solid, which matches the
        /// DefaultValue attribute. Setting a new style repaints the line at once.
        /// </summary>
        [DescriptionAttribute("Dash style")]
        [DefaultValueAttribute(DashStyle.Solid)]
        public DashStyle DashStyle
        {
            get { return m_DashStyle; }
            set 
            {
                m_DashStyle = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Repaints on every resize so the line follows the new width and middle height.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.Refresh();
        }

        private const int WS_EX_TRANSPARENT = 0x20;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= WS_EX_TRANSPARENT;
                return cp;
            }
        }

        /// <summary>
        /// The y position uses integer division; for example, a height of 48 puts the line at y 24,
        /// and a height of 5 puts it at y 2. Any exception raised while drawing is discarded, so a
        /// failed paint leaves the line undrawn instead of propagating.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;
                using (Pen pen = new Pen(this.ForeColor, 3))
                {
                    pen.DashStyle = m_DashStyle;
                    g.DrawLine(pen, 0, this.Height / 2, this.Width, this.Height / 2);
                }
            }
            catch
            {

            }
        }

    }
}
