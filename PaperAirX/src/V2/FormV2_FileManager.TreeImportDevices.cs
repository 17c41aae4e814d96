/*
 * Imports JPG files into a folder and the search index, refreshes the file list and info panel on
 * background threads, edits the user-document tree kept as JSON, and checks the scanner list for a
 * ready model and a matching profile. Tree edits share one pattern: JsonData.UserDocument is
 * serialized to a JObject, changed through LoopJsonItems, deserialized back, and written to
 * UserDocumentFile as UTF-16. After each edit the tree is rebuilt from that JSON and the active
 * node is selected again. userDocumentJsonStr and userDocumentJsonObject are refreshed on every
 * rebuild, and the other methods read userDocumentJsonObject for lookups. QuickSearchDevice feeds
 * SetQuickScanModelName, which keeps the chosen scanner key in lb0.Tag for OpenSetting to pass on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.Threading;

using LibMyType;
using LibScanner;

using LibLucene;
using MyControlLib;
using LibMappingData;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PaperAirX.Common;

namespace PaperAirX.V2
{
    public partial class FormV2_FileManager : Form
    {
        /// <summary>
        /// For each JPG it copies the file into m_Path and replaces any index entry for the
        /// destination. It saves a PNG thumbnail under a random name and adds the file to the index
        /// with that name. An exception ends the loop and goes on to the caller after the refresh
        /// in finally.
        /// </summary>
        private void ImportFiles(List<string> m_Files, string m_Path)
        {
            List<string> m_QueryString;
            try
            {
                Cursor = Cursors.WaitCursor;
                foreach (string file in m_Files)
                {
                    // Files are filtered by the type GetImageType reports, not by extension, and
                    // any other type is skipped without notice.
                    if (MyPublic.GetImageType(file) != "JPG")
                        continue;
                    // The destination keeps the source file name. If two files in one call share a
                    // name, the second deletes the first one's copy and index entry and takes
                    // their place.
                    string m_DestFile = Path.Combine(m_Path, Path.GetFileName(file));
                    string m_ThumbnailName = Path.GetRandomFileName();
                    // A file already in the folder is not copied onto itself, only indexed again.
                    bool m_InPlace = string.Equals(Path.GetFullPath(file), Path.GetFullPath(m_DestFile), StringComparison.OrdinalIgnoreCase);
                    if (File.Exists(m_DestFile))
                    {
                        if (m_InPlace == false)
                        {
                            File.Delete(m_DestFile);
                        }
                        // The index key is built from the lowercased destination path, so
                        // C:\Docs\A.jpg is removed as 0::FilePath::c:\docs\a.jpg.
                        MyKernel.Delete(new List<string> { string.Format("{0}::FilePath::{1}", 0, m_DestFile.ToLower()) }, JsonData.Config.dbPath);
                    }

                    if (m_InPlace || File.Exists(m_DestFile) == false)
                    {
                        if (m_InPlace == false)
                        {
                            File.Copy(file, m_DestFile);
                        }
                        MyImgDescript m_MyImgDescript = new MyImgDescript();
                        // The thumbnail size comes from the list-view settings. m_MyImgDescript is
                        // filled by reference but not read afterwards.
                        Image thumbnail = MyPublic.GetFileImage(m_DestFile, null, ref m_MyImgDescript, m_MyFormatImageList, JsonData.Setting.LvThumbnailWidth, JsonData.Setting.LvThumbnailHeight);
                        using (Graphics g = Graphics.FromImage(thumbnail))
                        {
                            // Overlays the format icon in the bottom-right corner, offset by the
                            // ".jpg" icon size; a 160x120 thumbnail with a 16x16 icon puts it at
                            // (144, 104). A JPG of an extension the list has no icon for gets the
                            // ".jpg" icon.
                            g.DrawImage(m_MySmallFormatImageList.Images[Path.GetExtension(m_DestFile)] ?? m_MySmallFormatImageList.Images[".jpg"], new PointF(thumbnail.Width - m_MySmallFormatImageList.Images[".jpg"].Width, thumbnail.Height - m_MySmallFormatImageList.Images[".jpg"].Height));
                        }
                        // The random name gets no extension even though the image is saved as PNG.
                        // The same name is passed to AddOrgData so the index record points at this
                        // thumbnail.
                        thumbnail.Save(Path.Combine(JsonData.Config.ScanDataThumbnail, m_ThumbnailName), System.Drawing.Imaging.ImageFormat.Png);
                        thumbnail.Dispose();
                        MyKernel.AddOrgData(m_DestFile, m_ThumbnailName, JsonData.Setting.OcrLanguage, "", "", JsonData.Config.dbPath);
                    }
                }
            }
            finally
            {
                ///Refresh
                m_QueryString = new List<string>();
                // This refresh runs even when the loop stopped on a failed file, so files copied
                // before the failure still show up; the failure goes on to the caller.
                m_QueryString.Clear();
                // The refresh query uses the bracket syntax CustomSearch takes: every bound file
                // whose FilePath is m_Path.
                m_QueryString.Add(string.Format("FilePath[{0}]", m_Path));
                m_QueryString.Add(string.Format("BindFile[{0}]", 1));
                Cursor = Cursors.WaitCursor;
                // The search runs on its own thread so the window stays responsive. The cursor is
                // reset as soon as the thread starts, not when the search ends.
                Thread m_Thread = new Thread(() =>
                {
                    CustomSearch(m_QueryString, null);
                });
                m_Thread.Start();
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 取得設備型號
        /// </summary>
        private void SetQuickScanModelName()
        {
            // If the scanner in lb0.Tag is still ready it stays selected; otherwise the first
            // ready key is taken. Any exception, such as a Tag key that is no longer in the list,
            // is swallowed and leaves lb0 unchanged.
            try
            {
                List<string> m_SelectDeviceItems = null;
                /// 顯示設備型號
                m_SelectDeviceItems = QuickSearchDevice();
                ///
                if (m_SelectDeviceItems.Count > 0)
                {
                    if (lb0.Tag != null && !string.IsNullOrEmpty(lb0.Tag.ToString()) && m_Scanner.m_ScannerList[lb0.Tag.ToString()].m_LLD.m_Ready == true)
                    {
                        lb0.Text = string.Format("{0}", m_Scanner.m_ScannerList[lb0.Tag.ToString()].m_STATUS.m_Model);
                        lb0.Tag = lb0.Tag.ToString();
                    }
                    else
                    {
                        lb0.Text = string.Format("{0}", m_Scanner.m_ScannerList[m_SelectDeviceItems[0]].m_STATUS.m_Model);
                        lb0.Tag = m_SelectDeviceItems[0];
                    }
                }
                else
                {
                    // With no ready scanner, Text and Tag become empty strings, which OpenSetting
                    // treats as no selected model.
                    lb0.Text = "";
                    lb0.Tag = "";
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 取得檔案資訊
        /// </summary>
        /// <param name="m_LuData"></param>
        private void UpdateListViewInfo(LuData m_LuData)
        {
            SetStatusBarText(m_LuData.FilePath);

            Cursor = Cursors.WaitCursor;
            // The search text is read here, on the window's thread, for the thread below.
            string m_SearchText = myTextBoxControl1.textBox.Text;
            // The thread fetches the record again by RandomCode together with any search-text
            // tokens. The fetched record replaces m_LuData only when exactly one hit comes back;
            // otherwise the passed-in data is shown.
            Thread thr = new Thread(() =>
            {
                try
                {
                    List<string> m_QueryString = new List<string>();
                    m_QueryString.Clear();
                    if (string.IsNullOrEmpty(m_SearchText) == false)
                    {
                        m_QueryString = MyPublic.TokenQueryString(m_SearchText);
                    }
                    // The RandomCode term is added after the text tokens, so the search never
                    // spans more than this one record.
                    m_QueryString.Add(string.Format("RandomCode[{0}]", m_LuData.RandomCode));
                    ///
                    List<LuData> m_QueryResult = MyKernel.SearchData(m_QueryString, JsonData.Config.dbPath, false);
                    if (m_QueryResult.Count == 1)
                    {
                        m_LuData = m_QueryResult[0];
                    }
                    ///
                    Invoke(new Action(delegate()
                    {
                        // This runs on the window's thread. If the selection changed to zero or
                        // several items while searching, the info panel is cleared instead.
                        if (listView1.SelectedItems.Count != 1)
                        {
                            LoadInformation(null);
                            return;
                        }
                        LoadInformation(m_LuData);
                    }));

                }
                catch (Exception)
                {
                }
            });
            thr.Start();
            // Errors inside the thread are swallowed, and the cursor is reset here right after the
            // thread starts.
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Sets FileCount on the node at JSON path m_Item and writes the whole object to
        /// UserDocumentFile as UTF-16. A non-numeric count or a path with no node throws and is
        /// ignored, and nothing is written.
        /// </summary>
        private void UpdateUserDocumentCount(string m_Item, string m_FileCount)
        {
            try
            {
                userDocumentJsonObject.SelectToken(m_Item)["FileCount"] = int.Parse(m_FileCount);
                File.WriteAllText(JsonData.Config.UserDocumentFile, JsonConvert.SerializeObject(userDocumentJsonObject, Formatting.Indented), System.Text.UnicodeEncoding.Unicode);
            }
            catch (Exception)
            {
            }
        }

        private void TreeviewAdd()
        {
            try
            {
                // The dialog gets the Items array and folder of the active node. When no node is
                // active, it gets the top-level Items and the work folder and is marked as home.
                FormV2_NewDocument f = new FormV2_NewDocument();
                if (string.IsNullOrEmpty(JsonData.UserDocument.TreeActive))
                {
                    f.m_IsHome = true;
                    f.m_Jarr = (JArray)userDocumentJsonObject["Items"];
                    f.m_RootPath = JsonData.Setting.WorkFolder;
                }
                else
                {
                    f.m_IsHome = false;
                    JToken m_JToken = userDocumentJsonObject.SelectToken(JsonData.UserDocument.TreeActive);
                    f.m_Jarr = (JArray)m_JToken["Items"];
                    f.m_RootPath = m_JToken["Path"].ToString();
                }

                if (f.ShowDialog() == DialogResult.OK)
                {
                    // The new item goes under the JSON path in the selected node's Tag, which is
                    // read separately from TreeActive used above.
                    string m_JsonPath = treeView1.SelectedNode.Tag.ToString();
                    JObject m_JsonItem = JObject.Parse(JsonConvert.SerializeObject(f.m_JsonUserDocumentItem, Formatting.Indented));
                    // A dynamic working copy is edited, so JsonData.UserDocument changes only when
                    // it is rebuilt from that copy two lines below.
                    dynamic userDocument = JObject.Parse(JsonConvert.SerializeObject(JsonData.UserDocument, Formatting.Indented));
                    LoopJsonItems(userDocument, m_JsonPath, m_JsonItem);
                    JsonData.UserDocument = JsonConvert.DeserializeObject<JsonUserDocument>(JsonConvert.SerializeObject(userDocument, Formatting.Indented));
                    File.WriteAllText(JsonData.Config.UserDocumentFile, JsonConvert.SerializeObject(userDocument, Formatting.Indented), System.Text.UnicodeEncoding.Unicode);

                    // The tree and both cached JSON fields are rebuilt from JsonData.UserDocument,
                    // so nodes and their Tag paths match the new data.
                    treeView1.Nodes.Clear();
                    userDocumentJsonStr = JsonConvert.SerializeObject(JsonData.UserDocument, Formatting.Indented);
                    userDocumentJsonObject = JObject.Parse(userDocumentJsonStr);
                    MyJsonTreeViewLoader.LoadJsonToTreeView(treeView1, userDocumentJsonStr, true);
                    treeView1.ExpandAll();
                }
                // This runs after OK or cancel alike, so the active node is selected again either
                // way.
                SelectTreeview1(JsonData.UserDocument.TreeActive);
            }
            catch (Exception)
            {
            }
        }

        private void TreeviewDelete()
        {
            try
            {
                string m_JsonPath = treeView1.SelectedNode.Tag.ToString();
                JToken m_JToken = userDocumentJsonObject.SelectToken(m_JsonPath);

                // Nodes whose Type contains "lock" in any letter case cannot be deleted, and
                // neither can a node with an empty path.
                if (string.IsNullOrEmpty(m_JsonPath) || m_JToken["Type"].ToString().ToLower().Contains("lock"))
                {
                    MessageBox.Show(MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Folder is lock."));
                    return;
                }

                // The %0 token is replaced by the trimmed node text in quotes, e.g. Delete
                // "Invoices" ?. Only Yes goes on.
                if (MessageBox.Show(MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Delete %0 ?").Replace("%0", string.Format("\"{0}\"", treeView1.SelectedNode.Text.Trim())), JsonData.Config.ApName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }

                dynamic userDocument = JObject.Parse(JsonConvert.SerializeObject(JsonData.UserDocument, Formatting.Indented));
                // This is the same LoopJsonItems call as in TreeviewAdd, with null in place of a
                // new item.
                LoopJsonItems(userDocument, m_JsonPath, null);
                JsonData.UserDocument = JsonConvert.DeserializeObject<JsonUserDocument>(JsonConvert.SerializeObject(userDocument, Formatting.Indented));
                File.WriteAllText(JsonData.Config.UserDocumentFile, JsonConvert.SerializeObject(userDocument, Formatting.Indented), System.Text.UnicodeEncoding.Unicode);

                treeView1.Nodes.Clear();
                userDocumentJsonStr = JsonConvert.SerializeObject(JsonData.UserDocument, Formatting.Indented);
                userDocumentJsonObject = JObject.Parse(userDocumentJsonStr);
                MyJsonTreeViewLoader.LoadJsonToTreeView(treeView1, userDocumentJsonStr, true);
                treeView1.ExpandAll();
                SelectTreeview1(JsonData.UserDocument.TreeActive);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 展開UserDocument
        /// </summary>
        private void UpdateTreeViewData()
        {
            try
            {
                // The tree is rebuilt without any data change, e.g. after a language change in
                // OpenSetting.
                treeView1.Nodes.Clear();
                userDocumentJsonStr = JsonConvert.SerializeObject(JsonData.UserDocument, Formatting.Indented);
                userDocumentJsonObject = JObject.Parse(userDocumentJsonStr);
                MyJsonTreeViewLoader.LoadJsonToTreeView(treeView1, userDocumentJsonStr, true);
                treeView1.ExpandAll();
                SelectTreeview1(JsonData.UserDocument.TreeActive);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 開啟設定視窗
        /// </summary>
        private void OpenSetting()
        {
            // The language is read before the dialog opens so that a change can be detected after
            // it closes.
            string m_LanguageID = JsonData.Setting.LanguageID;
            FormV2_Options f = new FormV2_Options();
            if (lb0.Tag != null && !string.IsNullOrEmpty(lb0.Tag.ToString()))
            {
                // The scanner and model are passed only when lb0.Tag holds a key.
                f.m_Scanner = m_Scanner;
                f.m_SelectModel = lb0.Tag.ToString();
            }

            // The reloads below run only when the dialog returns OK and the language changed:
            // strings, tree, plugins, and the rewritten UserPlugFile.
            if (f.ShowDialog() == DialogResult.OK && m_LanguageID != JsonData.Setting.LanguageID)
            {
                LoadLanguage();
                UpdateTreeViewData();
                MyPublic.ReLoadPlugins();
                MyPublic.ChangeUserPluginLanguage(JsonData.Plugins, ref JsonData.UserPlugin);
                File.WriteAllText(JsonData.Config.UserPlugFile, JsonConvert.SerializeObject(JsonData.UserPlugin, Formatting.Indented), System.Text.UnicodeEncoding.Unicode);
                // The plugin panel is cleared first so AddPlugin does not add a second set of
                // buttons.
                flowLayoutPanel1.Controls.Clear();
                AddPlugin();
            }
        }

        /// <summary>
        /// 快速檢查取得任一掃描器型號
        /// </summary>
        /// <returns></returns>
        private List<string> QuickSearchDevice()
        {
            // Collects, in list order, the keys of booted and ready scanners. An entry whose
            // status throws is skipped, and with none ready the list is empty.
            List<string> m_Buffer = new List<string>();
            foreach (KeyValuePair<string, ScannerInfo> k in m_Scanner.m_ScannerList)
            {
                try
                {
                    if (k.Value.m_STATUS.m_Boot > 0 && m_Scanner.m_ScannerList[k.Key].m_LLD.m_Ready == true)
                    {
                        m_Buffer.Add(k.Key);
                    }
                }
                catch (Exception)
                {
                    continue;
                }
            }
            return m_Buffer;
        }

        /// <summary>
        /// The comparison is order-sensitive and ordinal, so [a, b] against [b, a] gives false.
        /// Lists of different length return false at once.
        /// </summary>
        private bool CompareStringList(List<string> m_List1, List<string> m_List2)
        {
            if (m_List1.Count != m_List2.Count)
                return false;
            for (int i = 0; i < m_List1.Count; i++)
            {
                if (m_List1[i] != m_List2[i])
                    return false;
            }
            return true;
        }

        private bool RunImportFiles()
        {
            // Only top-level files are scanned. The extension test ignores case, so .JPG passes
            // but .jpeg does not.
            foreach (string s in Directory.GetFiles(JsonData.Config.ImportFiles, "*.*", SearchOption.TopDirectoryOnly))
            {
                if (Path.GetExtension(s).ToLower() == ".jpg")
                {
                    try
                    {
                        // Each file is imported into the first top-level item and selected there.
                        // The source is deleted only if RunImport did not throw, so a failed file
                        // stays for the next run.
                        RunImport(new List<string> {s}, false, "Items[0]");
                        SelectTreeview1("Items[0]");
                        File.Delete(s);
                    }
                    catch(Exception)
                    {
                    }
                }
            }
            // The method returns true whatever happened to the files.
            return true;
        }

        /// <summary>
        /// 檢查預設設定檔
        /// </summary>
        private void CheckDefaultProfileSetting()
        {
            foreach (KeyValuePair<string, ScannerInfo> k in m_Scanner.m_ScannerList)
            {
                try
                {
                    // This needs m_Boot to be exactly 1, where QuickSearchDevice accepts any value
                    // above 0. Profile data is loaded only when no model profile matches.
                    if (k.Value.m_STATUS.m_Boot == 1 && CheckUserProfileIndex(k.Value, k.Value.m_STATUS.m_Model, k.Value.m_STATUS.m_SN) == -1)
                    {
                        LoadUserProfileData(k.Value, k.Value.m_STATUS.m_Model, k.Value.m_STATUS.m_SN);
                        continue;
                    }
                }
                catch (Exception)
                {
                    continue;
                }
            }
        }

        private int CheckUserProfileIndex(ScannerInfo m_ScannerInfo, string m_DeviceName, string m_SN)
        {
            // Returns the index of the first ModelProfile whose ModelName equals the driver
            // description exactly, with case counting, or -1 when none matches.
            int m_Index = -1;
            //使用機型檢查
            for (int i = 0; i < JsonData.UserProfile.ModelProfile.Count; i++)
            {
                if (JsonData.UserProfile.ModelProfile[i].ModelName == m_ScannerInfo.m_REG.DriverDesc)
                {
                    m_Index = i;
                    break;
                }
            }
            return m_Index;
        }
    }
}
