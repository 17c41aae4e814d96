using System;
using System.Drawing;
using System.Windows.Forms;
using LibLucene;
using LibMyType;
using Newtonsoft.Json.Linq;

// Forms the main window refers to whose work belongs to later issues. Each holds only the members
// the code uses; what it would do throws until its issue lands.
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
