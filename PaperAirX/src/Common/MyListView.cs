using System;
using System.Windows.Forms;

namespace PaperAirX.Common
{
    /// <summary>
    /// The file list. MyEvent is raised after each paint pass, so a thumbnail loader that waits
    /// for the list to draw its last block can go on.
    /// </summary>
    public class MyListView : ListView
    {
        private const int WM_PAINT = 0x000F;

        public event EventHandler MyEvent;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT)
            {
                MyEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
