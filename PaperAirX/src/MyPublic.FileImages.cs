using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LibFileFormat;
using LibMyType;

namespace PaperAirX
{
    public static partial class MyPublic
    {
        /// <summary>
        /// The picture format of a file by its first bytes, whatever its extension: "JPG", "PNG",
        /// "BMP", "GIF", "TIF", or "" for anything else.
        /// </summary>
        public static string GetImageType(string m_File)
        {
            byte[] b = new byte[4];
            using (FileStream fs = File.OpenRead(m_File))
            {
                fs.Read(b, 0, b.Length);
            }
            if (b[0] == 0xFF && b[1] == 0xD8 && b[2] == 0xFF)
            {
                return "JPG";
            }
            if (b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                return "PNG";
            }
            if (b[0] == 'B' && b[1] == 'M')
            {
                return "BMP";
            }
            if (b[0] == 'G' && b[1] == 'I' && b[2] == 'F')
            {
                return "GIF";
            }
            if ((b[0] == 'I' && b[1] == 'I' && b[2] == 42) || (b[0] == 'M' && b[1] == 'M' && b[3] == 42))
            {
                return "TIF";
            }
            return "";
        }

        /// <summary>
        /// The picture of a file: the page m_RandomCode of a .melrovik (its first page without
        /// one), a picture file itself, else the format's icon from m_ImageList (null without a
        /// list). m_MyImgDescript gets the picture's own size and resolution; with w and h the
        /// picture comes scaled into a w x h thumbnail, with -1, -1 at its own size.
        /// </summary>
        public static Image GetFileImage(string m_File, string m_RandomCode, ref MyImgDescript m_MyImgDescript, ImageList m_ImageList = null, int w = -1, int h = -1)
        {
            Bitmap m_Image;
            string m_Ext = Path.GetExtension(m_File).ToLower();
            if (m_Ext == MyFileFormat.FileExt)
            {
                MyFileFormat m_FileFormat = new MyFileFormat();
                int m_Page = string.IsNullOrEmpty(m_RandomCode) ? 1 : m_FileFormat.GetPageNumber(m_File, m_RandomCode);
                m_Image = new Bitmap(m_FileFormat.GetPageRawData(m_File, Math.Max(m_Page, 1) - 1));
            }
            else if (GetImageType(m_File) != "")
            {
                m_Image = new Bitmap(new MemoryStream(File.ReadAllBytes(m_File)));
            }
            else
            {
                return m_ImageList == null ? null : (m_ImageList.Images[m_Ext] ?? m_ImageList.Images["Logo"]);
            }
            if (m_Image.HorizontalResolution == 0 || m_Image.VerticalResolution == 0)
            {
                // Windows' GDI+ takes a picture without a resolution as 96 dpi, Mono's as 0.
                m_Image.SetResolution(96, 96);
            }
            m_MyImgDescript.Width = m_Image.Width;
            m_MyImgDescript.Height = m_Image.Height;
            m_MyImgDescript.XResolution = m_Image.HorizontalResolution;
            m_MyImgDescript.YResolution = m_Image.VerticalResolution;
            if (w <= 0 || h <= 0)
            {
                return m_Image;
            }
            using (m_Image)
            {
                return GetThumbnail(new Size(w, h), m_Image);
            }
        }

        public static Point UnScale(PictureBox m_PictureBox, Point m_Point)
        {
            return MyTableLayoutPanelRenderer.unScale(m_PictureBox, m_Point);
        }

        public static Point ConvertToImgPT(PictureBox m_PictureBox, Point m_Point)
        {
            return MyTableLayoutPanelRenderer.ConvertToImgPT(m_PictureBox, m_Point);
        }

        /// <summary>
        /// Shows the file in its folder in Windows Explorer (here its stand-in, stubs/explorer).
        /// </summary>
        public static void ExploreFile(string m_File)
        {
            Process.Start("explorer.exe", string.Format("/select,\"{0}\"", m_File));
        }
    }
}
