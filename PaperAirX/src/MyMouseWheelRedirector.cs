using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace PaperAirX
{
    /// <summary>
    /// Sends the mouse wheel to an attached control while the pointer is over it, even when
    /// another control has the focus.
    /// </summary>
    public static class MyMouseWheelRedirector
    {
        private const int WM_MOUSEWHEEL = 0x020A;
        private static readonly List<Control> m_Controls = new List<Control>();
        private static readonly MethodInfo m_WndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
        private static WheelFilter m_Filter = null;

        public static void Attach(Control control)
        {
            if (m_Filter == null)
            {
                m_Filter = new WheelFilter();
                Application.AddMessageFilter(m_Filter);
            }
            m_Controls.Add(control);
            control.Disposed += (s, e) => m_Controls.Remove(control);
        }

        private class WheelFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg != WM_MOUSEWHEEL)
                {
                    return false;
                }
                // Only within the window that gets the wheel: a dialog over the control keeps it.
                Control m_Target = Control.FromHandle(m.HWnd);
                foreach (Control c in m_Controls)
                {
                    if (c.IsHandleCreated && c.Visible && m.HWnd != c.Handle && m_Target != null && m_Target.TopLevelControl == c.TopLevelControl && c.RectangleToScreen(c.ClientRectangle).Contains(Control.MousePosition))
                    {
                        m_WndProc.Invoke(c, new object[] { Message.Create(c.Handle, m.Msg, m.WParam, m.LParam) });
                        return true;
                    }
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Scrolls a target panel when the wheel turns over one of its child controls, which would
    /// otherwise take the wheel for itself.
    /// </summary>
    public static class MyMouseWheelRedirectorEx
    {
        public static void Attach(Control control, ScrollableControl target)
        {
            if (control == target)
            {
                return;
            }
            control.MouseWheel += (s, e) =>
            {
                if (!target.VerticalScroll.Visible)
                {
                    return;
                }
                int max = target.VerticalScroll.Maximum - target.VerticalScroll.LargeChange + 1;
                int y = -target.AutoScrollPosition.Y - e.Delta;
                target.AutoScrollPosition = new Point(-target.AutoScrollPosition.X, y < 0 ? 0 : (y > max ? max : y));
            };
        }
    }
}
