using System;
using System.Drawing;
using System.Windows.Forms;

namespace PaperAirX
{
    /// <summary>
    /// The image editor's rubber band for measuring a rectangle; X, Y, Width and Height are the
    /// last rectangle drawn.
    /// </summary>
    public class MyCcsGo
    {
        public int ResizePinSize;
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public void Create()
        {
            throw new NotImplementedException("Image editor and re-recognition");
        }

        public void SetColor(Color m_BandColor, Color m_PinColor, Color m_BackColor)
        {
            throw new NotImplementedException("Image editor and re-recognition");
        }

        public void DrawRubberBand(PictureBox m_PictureBox, PaintEventArgs e)
        {
            throw new NotImplementedException("Image editor and re-recognition");
        }

        public void StartPoint(PictureBox m_PictureBox, MouseEventArgs e)
        {
            throw new NotImplementedException("Image editor and re-recognition");
        }

        public void TrackRubberBand(PictureBox m_PictureBox, MouseEventArgs e, bool m_Resize)
        {
            throw new NotImplementedException("Image editor and re-recognition");
        }

        public void EndPoint(PictureBox m_PictureBox, MouseEventArgs e)
        {
            throw new NotImplementedException("Image editor and re-recognition");
        }
    }
}
