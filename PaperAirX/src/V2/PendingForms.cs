using System.Windows.Forms;

// Two forms the main window declares fields of and never uses: empty, so the window compiles.
namespace PaperAirX.V2
{
    /// <summary>Declared by the main window and used nowhere.</summary>
    public class FormV2_ProgressInfo : Form
    {
    }

    /// <summary>Declared by the main window and used nowhere.</summary>
    public class FormV2_JsonTree : Form
    {
    }
}
