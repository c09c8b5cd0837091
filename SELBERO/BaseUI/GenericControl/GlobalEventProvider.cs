/*
 * Reports left, right and middle button presses from every window of the application by filtering
 * the message loop. The filter is registered when the first MouseDown handler is added and removed
 * with the last one, so no filtering runs while nobody listens.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELBERO.BaseUI.GenericControl
{
    /// <summary>
    /// Raises MouseDown for a mouse button pressed anywhere in the application (message filter).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class GlobalEventProvider : Component, IMessageFilter
    {
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_MBUTTONDOWN = 0x0207;

        private MouseEventHandler m_MouseDown;

        public event MouseEventHandler MouseDown
        {
            add
            {
                if (m_MouseDown == null)
                {
                    Application.AddMessageFilter(this);
                }
                m_MouseDown += value;
            }
            remove
            {
                m_MouseDown -= value;
                if (m_MouseDown == null)
                {
                    Application.RemoveMessageFilter(this);
                }
            }
        }

        /// <summary>
        /// Returning false lets every message continue to its window, so listeners only observe
        /// clicks and never swallow them. The position comes from Control.MousePosition in screen
        /// coordinates, not from the message, and the click count is always 1.
        /// </summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            MouseButtons button = MouseButtons.None;
            switch (m.Msg)
            {
                case WM_LBUTTONDOWN: button = MouseButtons.Left; break;
                case WM_RBUTTONDOWN: button = MouseButtons.Right; break;
                case WM_MBUTTONDOWN: button = MouseButtons.Middle; break;
            }
            // Copied to a local so that a handler removed between the check and the call cannot
            // leave a null delegate.
            MouseEventHandler handler = m_MouseDown;
            if (button != MouseButtons.None && handler != null)
            {
                Point position = Control.MousePosition;
                handler(this, new MouseEventArgs(button, 1, position.X, position.Y, 0));
            }
            return false;
        }

        /// <summary>
        /// Removes the filter even if handlers are still subscribed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Application.RemoveMessageFilter(this);
            }
            base.Dispose(disposing);
        }
    }
}
