using System.Drawing;
using System.Windows.Forms;

namespace PaperAirX.Common
{
    /// <summary>
    /// A caption that floats over a tile picture: a Label, centred unless told otherwise, that
    /// lets a Transparent back colour show the picture beneath it. It takes no press: the mouse
    /// goes to the tile beneath (a disabled window's mouse input goes to its parent, on Windows
    /// and under Mono), and its text keeps its colour.
    /// </summary>
    public class MyFloatLabel : Label
    {
        public MyFloatLabel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
            TextAlign = ContentAlignment.MiddleCenter;
            Enabled = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (StringFormat format = new StringFormat())
            using (Brush brush = new SolidBrush(ForeColor))
            {
                // ContentAlignment: the left ones are 0x001, 0x010, 0x100, the centre ones twice
                // those; the top ones are under 0x10, the middle ones under 0x100.
                int align = (int)TextAlign;
                format.Alignment = (align & 0x111) != 0 ? StringAlignment.Near : (align & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Far;
                format.LineAlignment = align < 0x10 ? StringAlignment.Near : align < 0x100 ? StringAlignment.Center : StringAlignment.Far;
                e.Graphics.DrawString(Text, Font, brush, ClientRectangle, format);
            }
        }
    }
}
