using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

using LibMyType;
using Newtonsoft.Json;

namespace PaperAirX.V2
{
    /// <summary>
    /// The settings dialog: the language (one of the shipped language files), the work folder
    /// and the debug log. OK keeps them in JsonData.Setting and the settings file; a new language
    /// is loaded into JsonData.LangStrings, and the caller reloads what shows it.
    /// </summary>
    public partial class FormV2_Options : Form
    {
        public LibScanner.Scanner m_Scanner;
        public string m_SelectModel;

        public FormV2_Options()
        {
            InitializeComponent();
            MyDelegateEvent();
            Init();
            LoadLanguage();
        }

        private void MyDelegateEvent()
        {
            button1.Click += (s, e) =>
            {
                if (!SaveData())
                {
                    return;
                }
                DialogResult = DialogResult.OK;
                Close();
            };

            button2.Click += (s, e) =>
            {
                DialogResult = DialogResult.Cancel;
                Close();
            };
        }

        private void Init()
        {
            this.Icon = Properties.Resources.PaperAirXc;
            BindingList<KeyValuePair<string, string>> m_Languages = new BindingList<KeyValuePair<string, string>>();
            foreach (string file in Directory.GetFiles(JsonData.Config.LanguageFilePath, "*.json"))
            {
                JsonLanguageItem lang = JsonConvert.DeserializeObject<JsonLanguageItem>(File.ReadAllText(file));
                m_Languages.Add(new KeyValuePair<string, string>(lang.ID, lang.Name));
            }
            comboBox1.DataSource = m_Languages;
            comboBox1.ValueMember = "Key";
            comboBox1.DisplayMember = "Value";
            comboBox1.SelectedValue = JsonData.Setting.LanguageID;
            textBox1.Text = JsonData.Setting.WorkFolder;
            checkBox1.Checked = JsonData.Setting.Debug != 0;
        }

        private void LoadLanguage()
        {
            this.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Settings");
            label1.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Language");
            label2.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Work Folder");
            checkBox1.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Debug log");
            button1.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "OK");
            button2.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Cancel");
        }

        /// <summary>
        /// Takes the choices into the settings and writes the settings file (UTF-16), as the
        /// program reads them at start. An empty work folder, or one that cannot be made, is told
        /// to the user and nothing is taken (false).
        /// </summary>
        private bool SaveData()
        {
            if (string.IsNullOrWhiteSpace(textBox1.Text))
            {
                MessageBox.Show(MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Invalid folder name."), JsonData.Config.ApName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            try
            {
                Directory.CreateDirectory(textBox1.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, JsonData.Config.ApName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            JsonSetting m_Setting = JsonData.Setting;
            if (m_Setting.LanguageID != (string)comboBox1.SelectedValue)
            {
                m_Setting.LanguageID = (string)comboBox1.SelectedValue;
                m_Setting.CurrentLanguageFile = Path.Combine(JsonData.Config.LanguageFilePath, m_Setting.LanguageID + ".json");
                JsonData.LangStrings = JsonConvert.DeserializeObject<JsonLanguageItem>(File.ReadAllText(m_Setting.CurrentLanguageFile));
            }
            m_Setting.WorkFolder = textBox1.Text;
            m_Setting.Debug = checkBox1.Checked ? 1 : 0;
            LogWriter.m_Enable = m_Setting.Debug != 0;
            File.WriteAllText(JsonData.Config.SettingFile, JsonConvert.SerializeObject(m_Setting, Formatting.Indented), Encoding.Unicode);
            return true;
        }
    }
}
