using System.Windows.Forms;

namespace PaperAirXOCR
{
    /// <summary>
    /// The worker's window when it is started without arguments.
    /// </summary>
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }
    }
}
