// Stand-in for OSIcon, a third-party library that reads the Windows shell's icons (the icon
// Explorer shows for a file type or a folder). No registry serves it and the shell does not exist
// here, so this draws a plain icon of the requested size instead: a page marked with the file
// extension, or a folder. Only the members PaperAirX calls are here.
using System.Drawing;
using System.IO;

namespace OSIcon
{
    public enum IconSize
    {
        Large,
        Small
    }

    public enum FolderState
    {
        Open
    }

    /// <summary>
    /// One icon image; Bitmap is 32x32 for IconSize.Large and 16x16 for IconSize.Small.
    /// </summary>
    public class ShellIcon
    {
        public Bitmap Bitmap { get; }

        public ShellIcon(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }
    }

    public static class IconReader
    {
        /// <summary>
        /// The icon of a file type; name is a file name or a pattern such as "*.jpg". With
        /// linkOverlay the corner carries the shortcut mark.
        /// </summary>
        public static ShellIcon GetFileIcon(string name, IconSize size, bool linkOverlay)
        {
            int s = Side(size);
            Bitmap bmp = new Bitmap(s, s);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                int w = s * 3 / 4, x = (s - w) / 2, fold = s / 4;
                Point[] page = { new Point(x, 0), new Point(x + w - fold, 0), new Point(x + w - 1, fold), new Point(x + w - 1, s - 1), new Point(x, s - 1) };
                g.FillPolygon(Brushes.White, page);
                g.DrawPolygon(Pens.Gray, page);
                string ext = Path.GetExtension(name).TrimStart('.').ToUpperInvariant();
                if (size == IconSize.Large && ext.Length > 0)
                {
                    using (Font font = new Font(FontFamily.GenericSansSerif, 6f, GraphicsUnit.Pixel))
                    {
                        g.DrawString(ext.Length > 4 ? ext.Substring(0, 4) : ext, font, Brushes.DarkBlue, x + 1, s / 2);
                    }
                }
                if (linkOverlay)
                {
                    g.FillRectangle(Brushes.DodgerBlue, 0, s - s / 3, s / 3, s / 3);
                }
            }
            return new ShellIcon(bmp);
        }

        /// <summary>
        /// The folder icon.
        /// </summary>
        public static ShellIcon GetFolderIcon(IconSize size, FolderState state)
        {
            int s = Side(size);
            Bitmap bmp = new Bitmap(s, s);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.FillRectangle(Brushes.Goldenrod, 0, s / 8, s / 2, s / 4);
                g.FillRectangle(Brushes.Gold, 0, s / 4, s - 1, s * 5 / 8);
                g.DrawRectangle(Pens.DarkGoldenrod, 0, s / 4, s - 1, s * 5 / 8);
            }
            return new ShellIcon(bmp);
        }

        private static int Side(IconSize size)
        {
            return size == IconSize.Large ? 32 : 16;
        }
    }
}
