using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LibMyType;
using LibScanner;
using Newtonsoft.Json.Linq;
using PaperAirX.Properties;

namespace PaperAirX.V2
{
    /// <summary>
    /// The profile editor: name, file type, folder, resolution, image mode, paper size, side,
    /// OCR languages, tag and type, and the scan-to plug-ins of m_JsonProfileItem, which OK
    /// changes in place. The plug-ins are a MyTableLayoutPanelRenderer2 list (a tick and the
    /// plug-in's setup, Edit, a row); a plug-in ticked there gets its own entry in
    /// JsonData.UserPlugin (the profile keeps its ID), one unticked loses it.
    /// </summary>
    public partial class FormV2_Profile : Form
    {
        public string m_SelectKeyString;
        public Scanner m_Scanner = new Scanner();
        public JsonProfileItem m_JsonProfileItem;

        private List<string> m_OcrLanguage;
        /// <summary>
        /// The folders of the tree as (JSON path, disk path), in the order of comboBox2.
        /// </summary>
        private List<KeyValuePair<string, string>> m_Folders = new List<KeyValuePair<string, string>>();

        public FormV2_Profile(JsonProfileItem m_Item)
        {
            InitializeComponent();
            m_JsonProfileItem = m_Item;
            Icon = Resources.PaperAirXc;
            LoadLanguage();
            // The boxes hold the raw values and only show them translated, so the values that OK
            // reads back are the untranslated ones.
            comboBox4.Format += (s, e) => e.Value = MyPublic.ConvertLanguage("ImageMode", e.ListItem.ToString());
            comboBox5.Format += (s, e) => e.Value = MyPublic.ConvertLanguage("PaperSize", e.ListItem.ToString());
            comboBox6.Format += (s, e) => e.Value = MyPublic.ConvertLanguage("ScanSide", e.ListItem.ToString());
        }

        private void LoadLanguage()
        {
            Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Edit Profile");
            label1.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Name");
            label2.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "File Type");
            label3.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Folder");
            label4.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Resolution");
            label5.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Image Mode");
            label6.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Paper Size");
            label7.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Scan Side");
            label8.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "OCR Language");
            label10.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Tag");
            label11.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Type");
            label12.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Plug-in");
            button1.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "OK");
            button2.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Cancel");
        }

        private void FormV2_Profile_Load(object sender, EventArgs e)
        {
            JsonBasicSetting s = m_JsonProfileItem.BaseSetting;
            textBox1.Text = m_JsonProfileItem.Name;
            // The stored format is matched in upper case. A null or empty format leaves the box
            // unselected, and OK then stores null.
            SelectValue(comboBox1, (s.FileFormat ?? "").ToUpper());
            // AddFolders fills m_Folders and comboBox2 in the same order, so an index in one is an
            // index in the other.
            AddFolders(JObject.FromObject(JsonData.UserDocument)["Items"], 0);
            // A folder that is no longer in the tree falls back to the first entry. An empty tree
            // throws here.
            comboBox2.SelectedIndex = Math.Max(0, m_Folders.FindIndex(x => x.Key == s.OutputPathJsonItem));
            SelectValue(comboBox3, s.ImageResolution);
            SelectValue(comboBox4, s.OutputImageMode);
            SelectValue(comboBox5, s.PaperSize);
            SelectValue(comboBox6, s.ScanSide);
            // This is a copy, so the profile's own list stays as it was until OK.
            m_OcrLanguage = new List<string>(s.OcrLanguage);
            label9.Text = string.Join(", ", m_OcrLanguage);
            textBox2.Text = m_JsonProfileItem.TagSetting.Tag;
            textBox3.Text = m_JsonProfileItem.TagSetting.Type;
            // One row a plug-in: the profile's own entry (ticked), else a new one, in the
            // plug-in's default format, that OK adds when it is ticked.
            List<JsonUserPluginItem> m_Plugins = new List<JsonUserPluginItem>();
            foreach (JsonPluginItem m_Plugin in JsonData.Plugins.Items)
            {
                // This ID names both the new entry and its setting file. It is unused when the
                // profile already has an entry for the plug-in.
                string m_ID = Path.GetRandomFileName();
                m_Plugins.Add(FindUserPlugin(m_Plugin) ?? new JsonUserPluginItem { ID = m_ID, Name = m_Plugin.PluginInfo.Name, PluginGroup = m_Plugin.Group, DllPath = m_Plugin.File, SettingFilePath = Path.Combine(JsonData.Config.PluginSettingFilePath, m_ID), FileFormat = m_Plugin.PluginInfo.DefaultFormat.ToString(), PluginInfo = m_Plugin.PluginInfo });
            }
            new MyTableLayoutPanelRenderer2(null, tableLayoutPanel1).DisplayTableLayout(m_Plugins);
            foreach (Control m_Row in tableLayoutPanel1.Controls)
            {
                // Each row's Tag is its JsonUserPluginItem. Only entries found by FindUserPlugin
                // are already in the list, so only those start ticked. Single throws unless a row
                // has exactly one CheckBox.
                m_Row.Controls.OfType<CheckBox>().Single().Checked = JsonData.UserPlugin.Items.Contains((JsonUserPluginItem)m_Row.Tag);
            }
        }

        /// <summary>
        /// A value the list lacks is added to it.
        /// </summary>
        private void SelectValue(ComboBox m_ComboBox, string m_Value)
        {
            // Null or empty leaves the current selection as it is.
            if (string.IsNullOrEmpty(m_Value))
            {
                return;
            }
            if (!m_ComboBox.Items.Contains(m_Value))
            {
                m_ComboBox.Items.Add(m_Value);
            }
            m_ComboBox.SelectedItem = m_Value;
        }

        /// <summary>
        /// Each level is indented by four spaces. The key is the token's JSON path, e.g.
        /// "Items[0].Items[1]" for the second child of the first folder. Every folder needs Path,
        /// Name and an Items array, which may be empty.
        /// </summary>
        private void AddFolders(JToken m_Items, int m_Depth)
        {
            foreach (JToken m_Folder in m_Items)
            {
                m_Folders.Add(new KeyValuePair<string, string>(m_Folder.Path, m_Folder["Path"].ToString()));
                comboBox2.Items.Add(new string(' ', m_Depth * 4) + m_Folder["Name"]);
                AddFolders(m_Folder["Items"], m_Depth + 1);
            }
        }

        /// <summary>
        /// The profile's entry in JsonData.UserPlugin for this plug-in, if it has one.
        /// </summary>
        private JsonUserPluginItem FindUserPlugin(JsonPluginItem m_Plugin)
        {
            // The entry must be listed by this profile and use the same DLL, so an entry that
            // another profile keeps for this plug-in is never taken.
            return JsonData.UserPlugin.Items.Find(x => m_JsonProfileItem.ScanToSetting.PluginID.Contains(x.ID) && x.DllPath == m_Plugin.File);
        }

        private void button3_Click(object sender, EventArgs e)
        {
            FormV2_OcrLanguage m_FormV2_OcrLanguage = new FormV2_OcrLanguage();
            m_FormV2_OcrLanguage.m_LanguagesIn = m_OcrLanguage;
            // The dialog fills a fresh list, so on Cancel m_OcrLanguage keeps its old value.
            m_FormV2_OcrLanguage.m_LanguagesOut = new List<string>();
            if (m_FormV2_OcrLanguage.ShowDialog(this) == DialogResult.OK)
            {
                m_OcrLanguage = m_FormV2_OcrLanguage.m_LanguagesOut;
                label9.Text = string.Join(", ", m_OcrLanguage);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            JsonBasicSetting s = m_JsonProfileItem.BaseSetting;
            m_JsonProfileItem.Name = textBox1.Text;
            s.FileFormat = (string)comboBox1.SelectedItem;
            s.OutputPathJsonItem = m_Folders[comboBox2.SelectedIndex].Key;
            s.OutputPath = m_Folders[comboBox2.SelectedIndex].Value;
            s.ImageResolution = (string)comboBox3.SelectedItem;
            s.OutputImageMode = (string)comboBox4.SelectedItem;
            s.PaperSize = (string)comboBox5.SelectedItem;
            s.ScanSide = (string)comboBox6.SelectedItem;
            s.OcrLanguage = m_OcrLanguage;
            m_JsonProfileItem.TagSetting.Tag = textBox2.Text;
            m_JsonProfileItem.TagSetting.Type = textBox3.Text;

            List<string> m_PluginID = new List<string>();
            foreach (Control m_Row in tableLayoutPanel1.Controls)
            {
                if (!m_Row.Controls.OfType<CheckBox>().Single().Checked)
                {
                    continue;
                }
                JsonUserPluginItem m_UserPlugin = (JsonUserPluginItem)m_Row.Tag;
                // Only ticked rows create entries, so an unticked new row leaves neither an entry
                // nor a setting file.
                if (!JsonData.UserPlugin.Items.Contains(m_UserPlugin))
                {
                    // Appending keeps what the row's Edit (the plug-in's setup) wrote.
                    File.AppendAllText(m_UserPlugin.SettingFilePath, "");
                    JsonData.UserPlugin.Items.Add(m_UserPlugin);
                }
                m_PluginID.Add(m_UserPlugin.ID);
            }
            // Only this profile's old IDs are candidates, so other profiles' entries stay. This
            // must run before PluginID is replaced on the next line.
            JsonData.UserPlugin.Items.RemoveAll(x => m_JsonProfileItem.ScanToSetting.PluginID.Contains(x.ID) && !m_PluginID.Contains(x.ID));
            m_JsonProfileItem.ScanToSetting.PluginID = m_PluginID;

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
