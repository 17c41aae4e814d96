using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using QRCoder;

namespace LibImageProcess
{
    /// <summary>
    /// Image operations of the image editor and the profile manager.
    /// </summary>
    public class MyImageProcess
    {
        /// <summary>
        /// The bitmap turned clockwise by m_Angle degrees, keeping its resolution. Quarter turns
        /// are exact (on a 32-bit copy: Mono's RotateFlip can fail on 24-bit images); other angles are drawn (smoothly with m_Quality) onto a canvas of m_FillColor
        /// that grows to hold the whole image with m_Resize, else keeps the source size.
        /// </summary>
        public Bitmap RotateImage(Bitmap m_Bitmap, int m_Angle, bool m_Resize, bool m_Quality, Color m_FillColor)
        {
            int angle = ((m_Angle % 360) + 360) % 360;
            Bitmap bm;
            if (angle % 90 == 0)
            {
                bm = new Bitmap(m_Bitmap);
                bm.RotateFlip(angle == 90 ? RotateFlipType.Rotate90FlipNone : angle == 180 ? RotateFlipType.Rotate180FlipNone : angle == 270 ? RotateFlipType.Rotate270FlipNone : RotateFlipType.RotateNoneFlipNone);
            }
            else
            {
                double rad = angle * Math.PI / 180;
                int w = m_Bitmap.Width, h = m_Bitmap.Height;
                if (m_Resize)
                {
                    w = (int)Math.Ceiling(Math.Abs(m_Bitmap.Width * Math.Cos(rad)) + Math.Abs(m_Bitmap.Height * Math.Sin(rad)));
                    h = (int)Math.Ceiling(Math.Abs(m_Bitmap.Width * Math.Sin(rad)) + Math.Abs(m_Bitmap.Height * Math.Cos(rad)));
                }
                bm = new Bitmap(w, h);
                using (Graphics g = Graphics.FromImage(bm))
                {
                    g.Clear(m_FillColor);
                    g.InterpolationMode = m_Quality ? InterpolationMode.HighQualityBicubic : InterpolationMode.NearestNeighbor;
                    g.TranslateTransform(w / 2f, h / 2f);
                    g.RotateTransform(angle);
                    g.DrawImage(m_Bitmap, -m_Bitmap.Width / 2f, -m_Bitmap.Height / 2f, m_Bitmap.Width, m_Bitmap.Height);
                }
            }
            if (m_Bitmap.HorizontalResolution > 0 && m_Bitmap.VerticalResolution > 0)
            {
                bm.SetResolution(m_Bitmap.HorizontalResolution, m_Bitmap.VerticalResolution);
            }
            return bm;
        }

        /// <summary>
        /// A black-on-white QR code of m_Text, m_Width x m_Height pixels.
        /// </summary>
        public Bitmap QRcodeCreate(int m_Width, int m_Height, string m_Text)
        {
            using (QRCodeData data = QRCodeGenerator.GenerateQrCode(m_Text, QRCodeGenerator.ECCLevel.Q))
            using (QRCode code = new QRCode(data))
            using (Bitmap modules = code.GetGraphic(1))
            {
                Bitmap bm = new Bitmap(m_Width, m_Height);
                using (Graphics g = Graphics.FromImage(bm))
                {
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    g.PixelOffsetMode = PixelOffsetMode.Half;
                    g.DrawImage(modules, 0, 0, m_Width, m_Height);
                }
                return bm;
            }
        }
    }
}
