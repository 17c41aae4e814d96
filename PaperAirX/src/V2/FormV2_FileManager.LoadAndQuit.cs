using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using LibLucene;
using LibMyType;
using LibScanner;
using Newtonsoft.Json;

namespace PaperAirX.V2
{
    public partial class FormV2_FileManager : Form
    {
        private void FormV2_FileManager_Load(object sender, EventArgs e)
        {
            // A Ctrl held at start leaves the load to the timer set up in the constructor.
            if (!m_HoldLoad)
            {
                FormV2_FileManager_Load_Thread();
            }
        }

        /// <summary>
        /// The rest of the start: the folder tree takes clicks from now on; the scanner list is
        /// read on a worker thread, then the default profiles, the quick-scan device and the
        /// files waiting in the import folder are dealt with on the window's thread.
        /// </summary>
        private void FormV2_FileManager_Load_Thread()
        {
            LibMyType.LogWriter.LogWrite($"<= {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
            m_LoadFormFinish = true;
            // The folder selected while loading was not listed: select it again.
            UpdateTreeViewData();
            m_ScannerLoading = true;
            Thread thread = new Thread(() =>
            {
                try
                {
                    m_Scanner.GetScannerList();
                }
                catch (Exception ex)
                {
                    LibMyType.LogWriter.LogWrite($"GetScannerList: {ex.Message}");
                }
                m_ScannerLoading = false;
                try
                {
                    BeginInvoke(new Action(delegate ()
                    {
                        CheckDefaultProfileSetting();
                        SetQuickScanModelName();
                        RunImportFiles();
                    }));
                }
                catch (Exception ex)
                {
                    // The window closed before the list was read.
                    LibMyType.LogWriter.LogWrite($"FormV2_FileManager_Load_Thread: {ex.Message}");
                }
            });
            thread.IsBackground = true;
            thread.Start();
            LibMyType.LogWriter.LogWrite($"=> {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
        }

        /// <summary>
        /// Sets every text the window shows in the chosen language.
        /// </summary>
        private void LoadLanguage()
        {
            this.Text = JsonData.Config.ApName;
            lb1.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Quick Scan");
            lb2.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Scan");
            lb3.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Import");
            button3.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Search");
            button1.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Save");
            label3.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Information");
            label2.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Plug-in");
            toolTip.SetToolTip(pictureBox4, MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Settings"));
            toolTip.SetToolTip(pictureBox5, MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Add"));
            toolTip.SetToolTip(pictureBox6, MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Delete"));
        }

        /// <summary>
        /// Fills JsonData.SystemInfo with the screen and the image encoders of this machine.
        /// </summary>
        private void LoadSystemInfo()
        {
            using (Graphics g = CreateGraphics())
            {
                JsonData.SystemInfo.MonitorDPI = (int)g.DpiX;
            }
            JsonData.SystemInfo.PrimaryScreenWidth = Screen.PrimaryScreen.Bounds.Width;
            JsonData.SystemInfo.PrimaryScreenHeight = Screen.PrimaryScreen.Bounds.Height;
            JsonData.SystemInfo.ImageEncoders = ImageCodecInfo.GetImageEncoders().ToList();
        }

        private void SetStatusBarText(string m_Text)
        {
            toolStripStatusLabel1.Text = m_Text;
        }

        /// <summary>
        /// Selects the tree node whose Tag is the JSON path; an unknown path selects Home.
        /// </summary>
        private void SelectTreeview1(string m_JsonPath)
        {
            if (treeView1.Nodes.Count == 0)
            {
                return;
            }
            TreeNode node = FindTreeNode(treeView1.Nodes, m_JsonPath ?? "");
            treeView1.SelectedNode = node ?? treeView1.Nodes[0];
        }

        private TreeNode FindTreeNode(TreeNodeCollection m_Nodes, string m_JsonPath)
        {
            foreach (TreeNode node in m_Nodes)
            {
                if ((node.Tag ?? "").ToString() == m_JsonPath)
                {
                    return node;
                }
                TreeNode found = FindTreeNode(node.Nodes, m_JsonPath);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Sizes that do not follow the 125% (120 DPI) scaling by themselves.
        /// </summary>
        private void DesignMonitorDPI120()
        {
            float scale = JsonData.SystemInfo.MonitorDPI / 96f;
            treeView1.ItemHeight = (int)(24 * scale);
            dataGridView1.Columns["Name"].Width = (int)(80 * scale);
            splitContainer2.Panel2MinSize = (int)(220 * scale);
            splitContainer2.SplitterDistance = splitContainer2.Width - splitContainer2.Panel2MinSize;
        }

        /// <summary>
        /// One button per plug-in the user has set up, named and shown with its icon.
        /// </summary>
        private void AddPlugin()
        {
            foreach (JsonUserPluginItem item in JsonData.UserPlugin.Items)
            {
                Button bt = new Button();
                bt.Text = item.Name;
                bt.Tag = item;
                bt.Click += PluginButton_Click;
                bt.Width = flowLayoutPanel1.ClientSize.Width;
                bt.Height = 40;
                bt.TextAlign = ContentAlignment.MiddleLeft;
                bt.ImageAlign = ContentAlignment.MiddleLeft;
                bt.TextImageRelation = TextImageRelation.ImageBeforeText;
                if (item.PluginInfo.IconFile != null && File.Exists(item.PluginInfo.IconFile))
                {
                    bt.Image = MyPublic.GetThumbnailFile(32, 32, item.PluginInfo.IconFile);
                }
                flowLayoutPanel1.Controls.Add(bt);
            }
        }

        /// <summary>
        /// Gives a scanner model seen for the first time its profiles, from the shipped default
        /// model profile, under its driver description, and saves the user profiles.
        /// </summary>
        private void LoadUserProfileData(ScannerInfo m_ScannerInfo, string m_DeviceName, string m_SN)
        {
            JsonModelProfile m_ModelProfile = JsonConvert.DeserializeObject<JsonModelProfile>(File.ReadAllText(Path.Combine(JsonData.Config.DefaultProfileDataPath, "ModelProfile.json")));
            m_ModelProfile.ModelName = m_ScannerInfo.m_REG.DriverDesc;
            foreach (JsonProfileItem item in m_ModelProfile.Items)
            {
                item.RandomCode = Path.GetRandomFileName();
            }
            JsonData.UserProfile.ModelProfile.Add(m_ModelProfile);
            File.WriteAllText(JsonData.Config.UserProfilesFile, JsonConvert.SerializeObject(JsonData.UserProfile, Formatting.Indented), Encoding.Unicode);
        }

        /// <summary>
        /// Saves what the window keeps between runs: the UI data and the folder tree with its
        /// active folder.
        /// </summary>
        private void QuitSaveData()
        {
            LibMyType.LogWriter.LogWrite($"<= {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
            try
            {
                File.WriteAllText(JsonData.Config.UIDataFile, JsonConvert.SerializeObject(JsonData.UIData, Formatting.Indented), Encoding.Unicode);
                userDocumentJsonObject["TreeActive"] = JsonData.UserDocument.TreeActive;
                File.WriteAllText(JsonData.Config.UserDocumentFile, JsonConvert.SerializeObject(userDocumentJsonObject, Formatting.Indented), Encoding.Unicode);
            }
            catch (Exception ex)
            {
                LibMyType.LogWriter.LogWrite($"QuitSaveData: {ex.Message}");
            }
            LibMyType.LogWriter.LogWrite($"=> {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
        }
    }
}
