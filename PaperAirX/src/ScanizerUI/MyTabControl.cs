/*
 * A TabControl whose tab strip is shrunk to a one-pixel row and clipped away, so its pages show
 * without visible tabs. Keyboard page shortcuts are swallowed, the display rectangle is widened,
 * and the visible region is trimmed on each size message.
 */
using System.Windows.Forms;

namespace ScanizerUI
{
    internal class MyTabControl :TabControl
    {
        private const int TCM_ADJUSTRECT = 0x1328;
        private const int WM_PAINT = 0xf;//重绘
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Ctrl+Tab, Ctrl+PageDown and Ctrl+PageUp would otherwise change the selected page.
            if ((e.Control && (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Next || e.KeyCode == Keys.Prior)))
            {
                return;
            }

            base.OnKeyDown(e);

        }


        public MyTabControl()
        {
            this.Appearance = TabAppearance.Buttons;
            this.SizeMode = TabSizeMode.Fixed;
            //以下部分是调整选项卡大小，为了隐藏标签栏  
            this.ItemSize = new System.Drawing.Size(0, 1);  
        }
        protected override void WndProc(ref Message m)
        {
            //隐藏标签页上面的白条
            if (m.Msg==TCM_ADJUSTRECT)
            {
                // The rect is replaced with the control's bounds in its parent's coordinates,
                // pushed outward by its margins, and written back before the default handler runs.
                RECT rect = (RECT)(m.GetLParam(typeof(RECT)));               //允许窗口向外扩展边界  
                rect.Left= this.Left-this.Margin.Left-1;
                rect.Right= this.Right + this.Margin.Right;
                rect.Top= this.Top - this.Margin.Top-2;
                rect.Bottom= this.Bottom + this.Margin.Bottom;
                System.Runtime.InteropServices.Marshal.StructureToPtr(rect, m.LParam, true);
            }
            else if (m.Msg == 5)
            {
                //截取最里层画布，并显示  
                int width = (short)m.LParam;
                // Message 5 is WM_SIZE, with the width in the low word and the height in the high
                // word; a 400×300 size gives a 398×299 clipping region.
                int height = (short)((int)m.LParam >> 0x10);
                this.Region = new System.Drawing.Region(new System.Drawing.Rectangle(0, 0, width-2, height-1));            }
            
            base.WndProc(ref m);
        }

        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
    }
}
