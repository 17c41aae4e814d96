using System.Windows.Forms;

namespace MyControlLib
{
    /// <summary>
    /// A picture tile: panelBox holds pictureBox, and callers reach both to set docking, images
    /// and mouse handlers.
    /// </summary>
    public class pictureBoxControl : UserControl
    {
        public Panel panelBox = new Panel();
        public PictureBox pictureBox = new PictureBox();

        public pictureBoxControl()
        {
            panelBox.Dock = DockStyle.Fill;
            pictureBox.Dock = DockStyle.Fill;
            panelBox.Controls.Add(pictureBox);
            Controls.Add(panelBox);
        }
    }
}
