using System;
using System.Windows.Forms;
using LibMyType;
using PaperAirX.Properties;

namespace PaperAirX.V2
{
    /// <summary>
    /// After a scan: each scan-to plug-in that ran, with its time and message.
    /// </summary>
    public partial class FormV2_PluginReport : Form
    {
        public MyType.ScanReportJson m_ScanReportJson;

        public FormV2_PluginReport()
        {
            InitializeComponent();
            Icon = Resources.PaperAirXc;
            columnHeader1.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Time");
            columnHeader2.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Plug-in");
            columnHeader3.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Message");
            button1.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "OK");
        }

        private void FormV2_PluginReport_Load(object sender, EventArgs e)
        {
            Text = m_ScanReportJson.ProfileName;
            foreach (MyType.ScanReportPluginItem item in m_ScanReportJson.PluginItems)
            {
                listView1.Items.Add(new ListViewItem(new string[] { item.Time, item.Name, item.Message }));
            }
        }
    }
}
