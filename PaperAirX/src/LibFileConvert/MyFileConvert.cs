using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace LibFileConvert
{
    /// <summary>
    /// File conversions of the image editor.
    /// </summary>
    public class MyFileConvert
    {
        /// <summary>
        /// Writes the image in m_InFile to m_OutFile in m_ImageFormat, keeping its resolution;
        /// false when it cannot be read or written.
        /// </summary>
        public bool ImageFileConvert(string m_InFile, string m_OutFile, ImageFormat m_ImageFormat)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(m_InFile)))
                using (Bitmap bm = new Bitmap(ms))
                using (MemoryStream outStream = new MemoryStream())
                {
                    bm.Save(outStream, m_ImageFormat);
                    byte[] data = outStream.ToArray();
                    // Mono's encoder leaves the JFIF density at 1:1 with no unit; it is set to
                    // the image's dots per inch, which the image editor reads back.
                    if (m_ImageFormat.Guid == ImageFormat.Jpeg.Guid && data.Length > 18 && System.Text.Encoding.ASCII.GetString(data, 6, 5) == "JFIF\0" && bm.HorizontalResolution > 0)
                    {
                        int x = (int)Math.Round(bm.HorizontalResolution), y = (int)Math.Round(bm.VerticalResolution);
                        data[13] = 1;
                        data[14] = (byte)(x >> 8);
                        data[15] = (byte)x;
                        data[16] = (byte)(y >> 8);
                        data[17] = (byte)y;
                    }
                    File.WriteAllBytes(m_OutFile, data);
                }
                return true;
            }
            catch (Exception ex)
            {
                LibMyType.LogWriter.LogWrite($"ImageFileConvert {m_InFile}: {ex.Message}");
                return false;
            }
        }
    }
}
