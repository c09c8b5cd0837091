/*
 * Draws a thin vertical divider: a 2-pixel slate line down the middle of the control, painted
 * before the base paint.
 */
using System.Drawing;
using System.Windows.Forms;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Classes;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    public class ctrlVerticalSeparator : UserControl
    {
        private System.ComponentModel.IContainer components;        // required designer variable

        public ctrlVerticalSeparator()
        {
            InitializeComponent();

            SetStyle(ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Nothing is drawn at 4 pixels wide or less; at the default width of 84 the line sits
            // at x 41.
            if ( Height > 0 && Width > 4 )
            {
                Graphics graph = e.Graphics;
      
                using (var pen = new Pen(Color.FromArgb(97, 117, 135), 2F))
                    graph.DrawLine(pen, (Width / 2) - 1, Height, (Width / 2) - 1, 0);
            }

            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ctrlVerticalSeparator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ctrlVerticalSeparator";
            this.Size = new System.Drawing.Size(84, 150);
            this.ResumeLayout(false);
        }

    }
}
