/*
 * Group box that pins its FlatStyle to System and, each time its window handle is created, passes
 * that handle with empty sub-app and sub-id strings to uxtheme's SetWindowTheme.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using SELBERO.BaseUI.GenericControl;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    public class PFBaseGroupBox : BaseGroupBox
    {
        public PFBaseGroupBox()
            : base()
        {
            base.FlatStyle = FlatStyle.System;

        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs again whenever the handle is recreated, so every new window handle gets the same
        /// theme call; an exception from the native call is ignored.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            try
            {
                SetWindowTheme(this.Handle, "", "");
            }
            catch { }
        }

		[DllImport("uxtheme.dll")]
		static extern int SetWindowTheme(IntPtr hwnd, [MarshalAs(UnmanagedType.LPWStr)]string pszSubAppName, [MarshalAs(UnmanagedType.LPWStr)]string pszSubIdList);

        public new System.Windows.Forms.FlatStyle FlatStyle
        {
            get
            {
                return base.FlatStyle;
            }
            // The assigned value is discarded, so FlatStyle stays System as set in the
            // constructor.
            set
            {
            }
        }
    }
}
