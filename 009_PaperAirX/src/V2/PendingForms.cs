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
    /// <summary>The settings dialog.</summary>
    public class FormV2_Options : Form
    {
        public LibScanner.Scanner m_Scanner;
        public string m_SelectModel;

        public FormV2_Options()
        {
            throw new NotImplementedException("Settings, plug-ins and the parts nothing opens");
        }
    }

    /// <summary>The quick-scan device chooser.</summary>
    public class FormV2_SelectDevice : Form
    {
        public LibScanner.Scanner m_Scanner;
        public string SelKeyString { get; set; }

        public FormV2_SelectDevice()
        {
            throw new NotImplementedException("Scanning from the main window");
        }
    }

    /// <summary>The profile editor.</summary>
    public class FormV2_Profile : Form
    {
        public string m_SelectKeyString;
        public LibScanner.Scanner m_Scanner;
        public JsonProfileItem m_JsonProfileItem;

        public FormV2_Profile(JsonProfileItem m_Item)
        {
            throw new NotImplementedException("Scanning from the main window");
        }
    }

    /// <summary>The scan progress window.</summary>
    public class FormV2_ScanInfo : Form
    {
        public JsonProfileItem m_JsonProfileItem;

        public FormV2_ScanInfo()
        {
            throw new NotImplementedException("Scanning from the main window");
        }
    }

    /// <summary>The plug-in report after a scan.</summary>
    public class FormV2_PluginReport : Form
    {
        public MyType.ScanReportJson m_ScanReportJson;

        public FormV2_PluginReport()
        {
            throw new NotImplementedException("Scanning from the main window");
        }
    }

    /// <summary>Declared by the main window and used nowhere.</summary>
    public class FormV2_ProgressInfo : Form
    {
    }

    /// <summary>Declared by the main window and used nowhere.</summary>
    public class FormV2_JsonTree : Form
    {
    }
}
