using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MyControlLib
{
    /// <summary>
    /// A text box inside a frame painted as a vertical gradient: the Normal colours at rest, the
    /// Hover colours under the pointer and the Active colours while the box has the focus.
    /// </summary>
    public class MyTextBoxControl : UserControl
    {
        public TextBox textBox = new TextBox();

        public Color NormalBackColor1 { get; set; } = SystemColors.ControlDark;
        public Color NormalBackColor2 { get; set; } = SystemColors.Control;
        public Color HoverBackColor1 { get; set; } = SystemColors.ControlDark;
        public Color HoverBackColor2 { get; set; } = SystemColors.Control;
        public Color ActiveBackColor1 { get; set; } = SystemColors.Highlight;
        public Color ActiveBackColor2 { get; set; } = SystemColors.Control;

        private bool m_Hover = false;

        public MyTextBoxControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Padding = new Padding(3);
            textBox.BorderStyle = BorderStyle.None;
            textBox.Dock = DockStyle.Fill;
            Controls.Add(textBox);

            EventHandler enter = (s, e) => { m_Hover = true; Invalidate(); };
            EventHandler leave = (s, e) => { m_Hover = ClientRectangle.Contains(PointToClient(MousePosition)); Invalidate(); };
            MouseEnter += enter;
            MouseLeave += leave;
            textBox.MouseEnter += enter;
            textBox.MouseLeave += leave;
            textBox.GotFocus += (s, e) => Invalidate();
            textBox.LostFocus += (s, e) => Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (Width < 1 || Height < 1)
            {
                return;
            }
            Color c1 = textBox.Focused ? ActiveBackColor1 : m_Hover ? HoverBackColor1 : NormalBackColor1;
            Color c2 = textBox.Focused ? ActiveBackColor2 : m_Hover ? HoverBackColor2 : NormalBackColor2;
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, c1, c2, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }
    }
}
