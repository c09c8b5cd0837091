/*
 * A flat button with a 1-pixel border that follows the text color while enabled and turns a fixed
 * RGB(230, 230, 230) when disabled.
 */
namespace SELBERO.BaseUI.GenericControl {
    public class BaseFlatButton : BaseButton {
#region Constructor

        public BaseFlatButton() {
            FlatAppearance.BorderSize = 1;
            FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        }

#endregion

#region Event Handler

        /// <inheritdoc/>
        protected override void OnEnabledChanged(System.EventArgs e) {
            base.OnEnabledChanged(e);
            UpdateForeColor();
        }

        /// <inheritdoc/>
        protected override void OnForeColorChanged(System.EventArgs e) {
            base.OnForeColorChanged(e);
            UpdateForeColor();
        }

        /// <summary>
        /// Called after both Enabled and ForeColor changes, so the border stays in step whichever
        /// one changes.
        /// </summary>
        private void UpdateForeColor() {
            if(Enabled) {
                FlatAppearance.BorderColor = ForeColor;
            } else {
                FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(230, 230, 230);
            }
        }

#endregion
    }
}
