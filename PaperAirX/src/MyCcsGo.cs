using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PaperAirX
{
    /// <summary>
    /// The image editor's rubber band for measuring a rectangle; X, Y, Width and Height are the
    /// last rectangle drawn, in the picture box's client coordinates.
    /// </summary>
    public class MyCcsGo
    {
        public int ResizePinSize;
        public int X;
        public int Y;
        public int Width;
        public int Height;

        private Color m_BandColor = Color.Yellow;
        private Color m_PinColor = Color.Red;
        private Color m_BackColor = Color.White;
        private Point m_StartPoint;
        private Point m_EndPoint;
        private bool m_Tracking;

        /// <summary>
        /// Starts with no rectangle.
        /// </summary>
        public void Create()
        {
            X = Y = Width = Height = 0;
            m_Tracking = false;
        }

        /// <summary>
        /// The dashes of the band, the corner pins, and the colour between the dashes.
        /// </summary>
        public void SetColor(Color m_BandColor, Color m_PinColor, Color m_BackColor)
        {
            this.m_BandColor = m_BandColor;
            this.m_PinColor = m_PinColor;
            this.m_BackColor = m_BackColor;
        }

        public void DrawRubberBand(PictureBox m_PictureBox, PaintEventArgs e)
        {
            if (Width <= 0 || Height <= 0)
            {
                return;
            }
            Rectangle rect = new Rectangle(X, Y, Width, Height);
            using (Pen back = new Pen(m_BackColor))
            using (Pen band = new Pen(m_BandColor) { DashStyle = DashStyle.Dash })
            using (SolidBrush pin = new SolidBrush(m_PinColor))
            {
                e.Graphics.DrawRectangle(back, rect);
                e.Graphics.DrawRectangle(band, rect);
                foreach (Point p in new Point[] { new Point(X, Y), new Point(X + Width, Y), new Point(X, Y + Height), new Point(X + Width, Y + Height) })
                {
                    e.Graphics.FillRectangle(pin, p.X - ResizePinSize / 2, p.Y - ResizePinSize / 2, ResizePinSize, ResizePinSize);
                }
            }
        }

        public void StartPoint(PictureBox m_PictureBox, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            m_StartPoint = m_EndPoint = e.Location;
            m_Tracking = true;
            SetRect();
            m_PictureBox.Invalidate();
        }

        /// <summary>
        /// Follows the pointer while the band is being drawn.
        /// </summary>
        public void TrackRubberBand(PictureBox m_PictureBox, MouseEventArgs e, bool m_Resize)
        {
            if (!m_Tracking)
            {
                return;
            }
            m_EndPoint = e.Location;
            SetRect();
            m_PictureBox.Invalidate();
        }

        public void EndPoint(PictureBox m_PictureBox, MouseEventArgs e)
        {
            if (!m_Tracking)
            {
                return;
            }
            m_EndPoint = e.Location;
            m_Tracking = false;
            SetRect();
            m_PictureBox.Invalidate();
        }

        /// <summary>
        /// The rectangle between the two points, whichever corner the drag started from.
        /// </summary>
        private void SetRect()
        {
            X = Math.Min(m_StartPoint.X, m_EndPoint.X);
            Y = Math.Min(m_StartPoint.Y, m_EndPoint.Y);
            Width = Math.Abs(m_StartPoint.X - m_EndPoint.X);
            Height = Math.Abs(m_StartPoint.Y - m_EndPoint.Y);
        }
    }
}
