using System;
using System.Drawing;
using System.Windows.Forms;

using LibLucene;
using LibMyType;

namespace PaperAirX.V2
{
    /// <summary>
    /// The magnifier beside a thumbnail: the page of m_LuData at its own size, the point m_ImgPt
    /// (in the page's pixels) at its centre.
    /// </summary>
    public partial class FormV2_OrgImg : Form
    {
        public LuData m_LuData;
        public Point m_ImgPt;

        private Image m_Image = null;
        private LuData m_ImageLuData = null;

        public FormV2_OrgImg()
        {
            InitializeComponent();
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        public void UpdateNewImgPt(Point m_Point)
        {
            m_ImgPt = m_Point;
            Invalidate();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && m_LuData != null && !ReferenceEquals(m_LuData, m_ImageLuData))
            {
                if (m_Image != null)
                {
                    m_Image.Dispose();
                }
                MyImgDescript m_MyImgDescript = new MyImgDescript();
                m_Image = MyPublic.GetFileImage(m_LuData.FilePath, m_LuData.RandomCode, ref m_MyImgDescript);
                m_ImageLuData = m_LuData;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_Image == null)
            {
                return;
            }
            int cx = ClientSize.Width / 2, cy = ClientSize.Height / 2;
            e.Graphics.DrawImage(m_Image, new Rectangle(cx - m_ImgPt.X, cy - m_ImgPt.Y, m_Image.Width, m_Image.Height));
            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }
    }
}
