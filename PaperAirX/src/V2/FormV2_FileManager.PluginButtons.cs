using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

using LibLucene;
using LibMyType;

namespace PaperAirX.V2
{
    public partial class FormV2_FileManager : Form
    {
        /// <summary>
        /// A plug-in button: runs its user plug-in on the files selected in the list, in the
        /// language of the settings, and shows what the plug-in answered.
        /// </summary>
        private void PluginButton_Click(object sender, EventArgs e)
        {
            LibMyType.LogWriter.LogWrite($"<= {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
            List<string> m_Files = new List<string>();
            foreach (ListViewItem item in listView1.SelectedItems)
            {
                m_Files.Add(((LuData)item.Tag).FilePath);
            }
            if (m_Files.Count > 0)
            {
                Cursor = Cursors.WaitCursor;
                string m_LCID = new CultureInfo(JsonData.Setting.LanguageID).LCID.ToString();
                bool ok = MyKernel.DoPlugin(m_Files, (JsonUserPluginItem)((Button)sender).Tag, m_LCID, out string m_PluginName, out string m_OutMsg);
                Cursor = Cursors.Default;
                MessageBox.Show(ok ? MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Completed.") : m_OutMsg, m_PluginName, MessageBoxButtons.OK, ok ? MessageBoxIcon.Information : MessageBoxIcon.Exclamation);
            }
            LibMyType.LogWriter.LogWrite($"=> {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
        }
    }
}
