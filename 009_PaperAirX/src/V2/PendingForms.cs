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
    /// <summary>The magnifier beside a JPG thumbnail (Alt+press in the file list).</summary>
    public class FormV2_OrgImg : Form
    {
        public LuData m_LuData;
        public Point m_ImgPt;

        public void UpdateNewImgPt(Point m_Point)
        {
            throw new NotImplementedException("Main window: folders and the file list");
        }
    }

    /// <summary>The new-folder dialog.</summary>
    public class FormV2_NewDocument : Form
    {
        public bool m_IsHome;
        public JArray m_Jarr;
        public string m_RootPath;
        public JsonUserDocumentItem m_JsonUserDocumentItem;

        public FormV2_NewDocument()
        {
            throw new NotImplementedException("Main window: folders and the file list");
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
