using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using LibMyType;
using Newtonsoft.Json.Linq;

namespace PaperAirX.V2
{
    /// <summary>
    /// The new-folder dialog: on OK the folder exists under m_RootPath and
    /// m_JsonUserDocumentItem is its tree entry. m_Jarr holds the entries beside it.
    /// </summary>
    public partial class FormV2_NewDocument : Form
    {
        public bool m_IsHome;
        public JArray m_Jarr;
        public string m_RootPath;
        public JsonUserDocumentItem m_JsonUserDocumentItem;

        public FormV2_NewDocument()
        {
            InitializeComponent();
            LoadLanguage();
        }

        private void LoadLanguage()
        {
            this.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "New Folder");
            label1.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Folder Name");
            button1.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "OK");
            button2.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Cancel");
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string m_Name = textBox1.Text.Trim();
            if (m_Name == "" || m_Name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || m_Name.Contains("\\"))
            {
                MessageBox.Show(MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Invalid folder name."), JsonData.Config.ApName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (m_Jarr != null && m_Jarr.Any(x => string.Equals((string)x["Name"], m_Name, StringComparison.OrdinalIgnoreCase)))
            {
                MessageBox.Show(MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Folder already exists."), JsonData.Config.ApName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            try
            {
                // A folder left on disk by an earlier entry is taken up again.
                string m_Path = Path.Combine(m_RootPath, m_Name);
                Directory.CreateDirectory(m_Path);
                m_JsonUserDocumentItem = new JsonUserDocumentItem { Name = m_Name, Path = m_Path, Type = "", FileCount = 0 };
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, JsonData.Config.ApName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
