using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LibMyType;
using LibScanner;
using PaperAirX.Properties;

namespace PaperAirX.V2
{
    /// <summary>
    /// Picks the quick-scan device from m_Scanner.m_ScannerList; SelKeyString is the preset
    /// choice and, after OK, the chosen device's key.
    /// </summary>
    public partial class FormV2_SelectDevice : Form
    {
        public Scanner m_Scanner = new Scanner();
        public string SelKeyString { get; set; }

        /// <summary>
        /// This list has the same order as listBox1.Items, so a list index gives the device key.
        /// </summary>
        private List<string> m_Keys = new List<string>();

        public FormV2_SelectDevice()
        {
            InitializeComponent();
            Icon = Resources.PaperAirXc;
            Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Scanner");
            button1.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "OK");
            button2.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Cancel");
        }

        private void FormV2_SelectDevice_Load(object sender, EventArgs e)
        {
            foreach (KeyValuePair<string, ScannerInfo> k in m_Scanner.m_ScannerList)
            {
                m_Keys.Add(k.Key);
                listBox1.Items.Add(string.Format("{0} ({1})", k.Key, k.Value.m_STATUS.m_SN));
            }
            // A null or unknown key selects the first device. An empty scanner list throws here.
            listBox1.SelectedIndex = Math.Max(0, m_Keys.IndexOf(SelKeyString ?? ""));
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // A double click on the list also lands here.
            SelKeyString = m_Keys[listBox1.SelectedIndex];
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
