using System.Drawing;
using System.Windows.Forms;

namespace PaperAirX.Common
{
    /// <summary>
    /// A caption that floats over a tile picture: a Label, centred unless told otherwise, that
    /// lets a Transparent back colour show the picture beneath it.
    /// </summary>
    public class MyFloatLabel : Label
    {
        public MyFloatLabel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
            TextAlign = ContentAlignment.MiddleCenter;
        }
    }
}
