using System;
using System.Drawing.Imaging;

namespace LibFileConvert
{
    /// <summary>
    /// File conversions of the image editor.
    /// </summary>
    public class MyFileConvert
    {
        public bool ImageFileConvert(string m_InFile, string m_OutFile, ImageFormat m_ImageFormat)
        {
            throw new NotImplementedException("Image editor and re-recognition");
        }
    }
}
