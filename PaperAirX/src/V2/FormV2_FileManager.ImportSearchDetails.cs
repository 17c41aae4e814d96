using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using LibLucene;
using LibMyType;

namespace PaperAirX.V2
{
    public partial class FormV2_FileManager : Form
    {
        /// <summary>
        /// Imports files into a folder of the tree (m_JsonPath, a JSON path into the user
        /// document; empty means the current folder, and at Home the first folder); null files
        /// are asked for. A file that fails throws, after the files before it are imported.
        /// </summary>
        private void RunImport(List<string> m_Files, bool m_Flag, string m_JsonPath)
        {
            LibMyType.LogWriter.LogWrite($"<= {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
            if (m_Files == null)
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Multiselect = true;
                    dialog.Filter = "JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg";
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    m_Files = dialog.FileNames.ToList();
                }
            }
            if (string.IsNullOrEmpty(m_JsonPath))
            {
                m_JsonPath = string.IsNullOrEmpty(JsonData.UserDocument.TreeActive) ? "Items[0]" : JsonData.UserDocument.TreeActive;
            }
            string m_FolderPath = userDocumentJsonObject.SelectToken(m_JsonPath)["Path"].ToString();
            Directory.CreateDirectory(m_FolderPath);
            try
            {
                ImportFiles(m_Files, m_FolderPath);
            }
            finally
            {
                ShowFolderCount(m_JsonPath, FolderFiles(m_FolderPath).Count);
            }
            LibMyType.LogWriter.LogWrite($"=> {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
        }

        /// <summary>
        /// Lists the files that the words and commands of the search text find; an empty text
        /// lists all. Gives the search button back.
        /// </summary>
        private void MySearch(string m_QueryString)
        {
            try
            {
                CustomSearch(MyPublic.TokenQueryString(m_QueryString), null);
            }
            finally
            {
                button3.Enabled = true;
            }
        }

        /// <summary>
        /// Lists the files that the search tokens find; may be called from any thread.
        /// m_FocusString is not used.
        /// </summary>
        private void CustomSearch(List<string> m_QueryString, List<string> m_FocusString)
        {
            try
            {
                List<LuData> m_Result = MyKernel.SearchData(m_QueryString, JsonData.Config.dbPath, false);
                if (InvokeRequired)
                {
                    Invoke(new Action(delegate () { ShowListData(() => m_Result); }));
                }
                else
                {
                    ShowListData(() => m_Result);
                }
            }
            catch (Exception ex)
            {
                LibMyType.LogWriter.LogWrite($"CustomSearch: {ex.Message}");
            }
        }

        /// <summary>
        /// Shows the details of one file and its recognised text, which may be edited with its
        /// tag (row 4); null clears them and locks the text.
        /// </summary>
        private void LoadInformation(LuData m_LuData)
        {
            dataGridView1.Rows.Clear();
            dataGridView1.Tag = null;
            richTextBox1.Text = "";
            richTextBox1.Tag = null;
            button1.Visible = false;
            if (m_LuData == null)
            {
                return;
            }
            AddInformationRow("File Name", Path.GetFileName(m_LuData.FilePath));
            AddInformationRow("Path", m_LuData.FilePath).Cells["Name"].Tag = "Path";
            AddInformationRow("Page", m_LuData.Page);
            AddInformationRow("Date", m_LuData.LastWrite);
            AddInformationRow("Tag", m_LuData.Tag).ReadOnly = false;
            AddInformationRow("Type", m_LuData.DocumentType);
            dataGridView1.Tag = m_LuData;
            richTextBox1.Text = m_LuData.MetaData;
            richTextBox1.Tag = m_LuData;
        }

        private DataGridViewRow AddInformationRow(string m_Name, string m_Value)
        {
            DataGridViewRow row = dataGridView1.Rows[dataGridView1.Rows.Add(MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, m_Name), m_Value)];
            row.ReadOnly = true;
            return row;
        }
    }
}
