using System;
using System.Drawing;

namespace LibImageProcess
{
    /// <summary>
    /// Image operations of the image editor and the profile manager.
    /// </summary>
    public class MyImageProcess
    {
        public Bitmap RotateImage(Bitmap m_Bitmap, int m_Angle, bool m_Resize, bool m_Quality, Color m_FillColor)
        {
            throw new NotImplementedException("Image editor and re-recognition");
        }

        public Bitmap QRcodeCreate(int m_Width, int m_Height, string m_Text)
        {
            throw new NotImplementedException("Settings, plug-ins and the parts nothing opens");
        }
    }
}
