/*
 * Shows the profile name and a localized "Scanning..." label, then polls the shared scanning flag
 * on a timer and closes once the flag is false. The caller sets m_JsonProfileItem before showing
 * the form, since the name is read only on load; a null profile shows an empty name.
 */
using System;
using System.Windows.Forms;
using LibMyType;
using PaperAirX.Properties;

namespace PaperAirX.V2
{
    /// <summary>
    /// The progress window of a scan: it names the profile and closes itself once
    /// MyPublic.StartScan2 has ended.
    /// </summary>
    public partial class FormV2_ScanInfo : Form
    {
        public JsonProfileItem m_JsonProfileItem;

        public FormV2_ScanInfo()
        {
            InitializeComponent();
            Icon = Resources.PaperAirXc;
            Text = JsonData.Config.ApName;
            label2.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Scanning...");
        }

        private void FormV2_ScanInfo_Load(object sender, EventArgs e)
        {
            label1.Text = m_JsonProfileItem == null ? "" : m_JsonProfileItem.Name;
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // If the scan has already ended by the first tick, the window closes right away.
            if (!MyPublic.m_Scanning)
            {
                // The timer stops before Close, so no later tick runs against the closing window.
                timer1.Stop();
                Close();
            }
        }
    }
}
