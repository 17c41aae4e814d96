/*
 * Paints an optional fill, a translucent drop shadow and a one-pixel border over the normal panel
 * painting, inside a rectangle shrunk to leave room for the shadow; the fill and shadow appear
 * only when PanelColor is set, and the border only when BorderColor is set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PaperAirX
{
    /// <summary>
    /// A panel filled with PanelColor and framed by BorderColor with a soft shadow on its right
    /// and bottom edges. An Empty colour leaves that part to the normal panel painting.
    /// </summary>
    public class MyPanelShadow : Panel
    {
        private const int m_ShadowSize = 3;

        public Color BorderColor { get; set; } = Color.Empty;
        public Color PanelColor { get; set; } = Color.Empty;

        public MyPanelShadow()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The extra minus one keeps the border inside the control, since DrawRectangle covers
            // Width+1 pixels: at Width 100, r is 96 wide, the border spans 0 to 96 and the deepest
            // shadow 3 to 98.
            Rectangle r = new Rectangle(0, 0, Width - m_ShadowSize - 1, Height - m_ShadowSize - 1);
            if (r.Width < 1 || r.Height < 1)
            {
                return;
            }
            if (PanelColor != Color.Empty)
            {
                for (int i = m_ShadowSize; i > 0; i--)
                {
                    using (SolidBrush shadow = new SolidBrush(Color.FromArgb(30, Color.Black)))
                    {
                        e.Graphics.FillRectangle(shadow, r.X + i, r.Y + i, r.Width, r.Height);
                    }
                }
                using (SolidBrush brush = new SolidBrush(PanelColor))
                {
                    e.Graphics.FillRectangle(brush, r);
                }
            }
            if (BorderColor != Color.Empty)
            {
                using (Pen pen = new Pen(BorderColor))
                {
                    e.Graphics.DrawRectangle(pen, r);
                }
            }
        }
    }
}
