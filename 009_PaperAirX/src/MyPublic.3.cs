using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LibMyType;

namespace PaperAirX
{
    public static partial class MyPublic
    {
        /// <summary>
        /// The words of a search text, split at blanks except inside "quotes" (which are dropped)
        /// and inside [brackets], so "two words" and FilePath[My Documents] stay one word each.
        /// </summary>
        public static List<string> TokenQueryString(string m_QueryString)
        {
            List<string> m_Tokens = new List<string>();
            StringBuilder m_Token = new StringBuilder();
            bool m_Quoted = false;
            int m_Brackets = 0;
            foreach (char c in m_QueryString ?? "")
            {
                if (c == '"' && m_Brackets == 0)
                {
                    m_Quoted = !m_Quoted;
                    continue;
                }
                if (c == '[')
                {
                    m_Brackets++;
                }
                else if (c == ']' && m_Brackets > 0)
                {
                    m_Brackets--;
                }
                if (char.IsWhiteSpace(c) && !m_Quoted && m_Brackets == 0)
                {
                    if (m_Token.Length > 0)
                    {
                        m_Tokens.Add(m_Token.ToString());
                        m_Token.Clear();
                    }
                    continue;
                }
                m_Token.Append(c);
            }
            if (m_Token.Length > 0)
            {
                m_Tokens.Add(m_Token.ToString());
            }
            return m_Tokens;
        }

        /// <summary>
        /// The kind of a file by its content: "JPG" for JPEG data whatever the extension, else the
        /// extension in capitals ("PDF", "DOCX", ...).
        /// </summary>
        public static string GetImageType(string m_File)
        {
            byte[] m_Head = new byte[3];
            using (FileStream fs = File.OpenRead(m_File))
            {
                fs.Read(m_Head, 0, m_Head.Length);
            }
            if (m_Head[0] == 0xFF && m_Head[1] == 0xD8 && m_Head[2] == 0xFF)
            {
                return "JPG";
            }
            return Path.GetExtension(m_File).TrimStart('.').ToUpper();
        }

        /// <summary>
        /// The picture of an image file with its size and resolution in m_MyImgDescript; at full
        /// size when w or h is -1, else as a w x h thumbnail. A file that is no picture throws.
        /// </summary>
        public static Image GetFileImage(string m_File, string m_RandomCode, ref MyImgDescript m_MyImgDescript, ImageList m_ImageList = null, int w = -1, int h = -1)
        {
            Bitmap m_Bitmap = new Bitmap(new MemoryStream(File.ReadAllBytes(m_File)));
            m_MyImgDescript.Width = m_Bitmap.Width;
            m_MyImgDescript.Height = m_Bitmap.Height;
            m_MyImgDescript.XResolution = m_Bitmap.HorizontalResolution;
            m_MyImgDescript.YResolution = m_Bitmap.VerticalResolution;
            if (w <= 0 || h <= 0)
            {
                return m_Bitmap;
            }
            m_Bitmap.Dispose();
            return GetThumbnailFile(w, h, m_File);
        }
    }
}
