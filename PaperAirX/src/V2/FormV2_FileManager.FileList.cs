using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using LibLucene;
using LibMyType;
using Newtonsoft.Json.Linq;

namespace PaperAirX.V2
{
    public partial class FormV2_FileManager : Form
    {
        /// <summary>
        /// Lists the indexed files of the folder m_FolderPath. The index is searched here, and the
        /// folder's node, the active one, shows how many files it has; the list-view thread then
        /// adds the files with their thumbnails a block of m_ListviewReadBlockSize at a time; after
        /// every m_ListviewThreadBufferSize files it suspends itself until the list has drawn them
        /// (MyListView.MyEvent resumes it).
        /// </summary>
        private void UpdateTreeViewData(string m_FolderPath)
        {
            List<LuData> m_Files = FolderFiles(m_FolderPath);
            ShowFolderCount(JsonData.UserDocument.TreeActive, m_Files.Count);
            ShowListData(() => m_Files);
        }

        /// <summary>
        /// The indexed files of the folder m_FolderPath.
        /// </summary>
        private List<LuData> FolderFiles(string m_FolderPath)
        {
            // FilePath[...] matches every path that holds the folder's path, so files of its
            // subfolders are left out here.
            string m_Folder = Path.GetFullPath(m_FolderPath.Replace('\\', '/')).TrimEnd('/');
            List<LuData> m_Files = MyKernel.SearchData(new List<string> { string.Format("FilePath[{0}]", m_FolderPath), "BindFile[1]" }, JsonData.Config.dbPath);
            m_Files.RemoveAll(x => !string.Equals(Path.GetDirectoryName(Path.GetFullPath(x.FilePath.Replace('\\', '/'))), m_Folder, StringComparison.OrdinalIgnoreCase));
            return m_Files;
        }

        /// <summary>
        /// Counts the files of every folder of the tree again, after files came or went.
        /// </summary>
        private void UpdateFolderCounts()
        {
            foreach (JToken m_Item in userDocumentJsonObject.SelectTokens("$..Items[*]").ToList())
            {
                ShowFolderCount(m_Item.Path, FolderFiles(m_Item["Path"].ToString()).Count);
            }
        }

        /// <summary>
        /// Keeps a folder's number of files (m_JsonPath, a JSON path into the user document) in
        /// the user document, its file and JsonData, and shows it on the folder's node.
        /// </summary>
        private void ShowFolderCount(string m_JsonPath, int m_Count)
        {
            userDocumentJsonObject["TreeActive"] = JsonData.UserDocument.TreeActive;
            UpdateUserDocumentCount(m_JsonPath, m_Count.ToString());
            JsonData.UserDocument = userDocumentJsonObject.ToObject<JsonUserDocument>();
            TreeNode m_Node = FindTreeNode(treeView1.Nodes, m_JsonPath);
            if (m_Node != null)
            {
                m_Node.Text = MyJsonTreeViewLoader.NodeText((JObject)userDocumentJsonObject.SelectToken(m_JsonPath)).Replace("&", "&&");
            }
        }

        /// <summary>
        /// Fills the file list with the rows that m_GetFiles gives, on the list-view thread.
        /// </summary>
        private void ShowListData(Func<List<LuData>> m_GetFiles)
        {
            LibMyType.LogWriter.LogWrite($"<= {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
            StopListviewThread();
            listView1.Items.Clear();
            listviewImageList = new ImageList();
            listviewImageList.ColorDepth = ColorDepth.Depth32Bit;
            listviewImageList.ImageSize = new Size(JsonData.Setting.LvThumbnailWidth, JsonData.Setting.LvThumbnailHeight);
            listView1.LargeImageList = listviewImageList;

            ImageList m_ImageList = listviewImageList;
            Thread thread = new Thread(() => ListviewThread(m_GetFiles, m_ImageList));
            thread.IsBackground = true;
            listviewThread = thread;
            thread.Start();
            LibMyType.LogWriter.LogWrite($"=> {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
        }

        private void ListviewThread(Func<List<LuData>> m_GetFiles, ImageList m_ImageList)
        {
            Thread m_Self = Thread.CurrentThread;
            try
            {
                List<LuData> m_Files = m_GetFiles();

                int m_Shown = 0;
                for (int i = 0; i < m_Files.Count; i += m_ListviewReadBlockSize)
                {
                    List<LuData> m_Block = m_Files.GetRange(i, Math.Min(m_ListviewReadBlockSize, m_Files.Count - i));
                    List<Image> m_Images = m_Block.ConvertAll(ListviewThumbnail);
                    Invoke(new Action(delegate ()
                    {
                        if (listviewThread != m_Self)
                        {
                            return;
                        }
                        // DrawItem takes an item's picture by its index, so pictures and items
                        // are added together.
                        m_ImageList.Images.AddRange(m_Images.ToArray());
                        foreach (LuData luData in m_Block)
                        {
                            ListViewItem item = new ListViewItem(Path.GetFileName(luData.FilePath));
                            item.Tag = luData;
                            item.ToolTipText = luData.FilePath;
                            listView1.Items.Add(item);
                        }
                    }));
                    m_Shown += m_Block.Count;
                    if (m_Shown >= m_ListviewThreadBufferSize && i + m_ListviewReadBlockSize < m_Files.Count)
                    {
                        m_Shown = 0;
#pragma warning disable 618
                        m_Self.Suspend();
#pragma warning restore 618
                    }
                }
            }
            catch (Exception ex)
            {
                // Stopped for another folder, or the window closed.
                LibMyType.LogWriter.LogWrite($"ListviewThread: {ex.Message}");
            }
        }

        /// <summary>
        /// The file's saved thumbnail (Config.ScanDataThumbnail\RandomCode) where there is one,
        /// else one made from the file (or its format's icon).
        /// </summary>
        private Image ListviewThumbnail(LuData m_LuData)
        {
            int w = JsonData.Setting.LvThumbnailWidth, h = JsonData.Setting.LvThumbnailHeight;
            try
            {
                string m_Thumbnail = Path.Combine(JsonData.Config.ScanDataThumbnail, m_LuData.RandomCode);
                if (File.Exists(m_Thumbnail))
                {
                    return MyPublic.GetThumbnailFile(w, h, m_Thumbnail);
                }
                MyImgDescript m_MyImgDescript = new MyImgDescript();
                return MyPublic.GetFileImage(m_LuData.FilePath, m_LuData.RandomCode, ref m_MyImgDescript, m_MyFormatImageList, w, h) ?? new Bitmap(w, h);
            }
            catch (Exception)
            {
                return new Bitmap(w, h);
            }
        }

        private void StopListviewThread()
        {
            Thread thread = listviewThread;
            listviewThread = null;
            try
            {
                if (thread != null && thread.IsAlive)
                {
#pragma warning disable 618
                    if (thread.ThreadState.HasFlag(System.Threading.ThreadState.Suspended))
                    {
                        thread.Resume();
                    }
#pragma warning restore 618
                    thread.Abort();
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Opens the file with the program Setting.FileLink names for its type, else with the
        /// system's program for it.
        /// </summary>
        private void ApOpenFile(string m_FilePath)
        {
            string m_Program = null;
            switch (Path.GetExtension(m_FilePath).ToLower())
            {
                case ".jpg":
                    m_Program = JsonData.Setting.FileLink.JPG;
                    break;
                case ".pdf":
                    m_Program = JsonData.Setting.FileLink.PDF;
                    break;
                case ".docx":
                    m_Program = JsonData.Setting.FileLink.DOCX;
                    break;
                case ".xlsx":
                    m_Program = JsonData.Setting.FileLink.XLSX;
                    break;
                case ".pptx":
                    m_Program = JsonData.Setting.FileLink.PPTX;
                    break;
            }
            if (!string.IsNullOrEmpty(m_Program) && File.Exists(m_Program))
            {
                Process.Start(m_Program, string.Format("\"{0}\"", m_FilePath));
            }
            else
            {
                Process.Start(m_FilePath);
            }
        }

        /// <summary>
        /// The file menu of the selected files, at the pointer.
        /// </summary>
        private void PopMenu(List<LuData> m_LuDataList)
        {
            if (m_LuDataList.Count == 0)
            {
                return;
            }
            FileMenu(m_LuDataList).Show(listView1, listView1.PointToClient(Cursor.Position));
        }

        /// <summary>
        /// The entries of the file menu, one AddMenuItem each.
        /// </summary>
        private ContextMenu FileMenu(List<LuData> m_LuDataList)
        {
            ContextMenu contextMenu = new ContextMenu();
            AddMenuItem(contextMenu, "Open", delegate ()
            {
                foreach (LuData luData in m_LuDataList)
                {
                    ApOpenFile(luData.FilePath);
                }
            });
            AddMenuItem(contextMenu, "Show Storage Path", delegate ()
            {
                MyPublic.ExploreFile(m_LuDataList[0].FilePath);
            });
            if (m_LuDataList.TrueForAll(x => Array.IndexOf(new string[] { ".jpg", ".pdf" }, Path.GetExtension(x.FilePath).ToLower()) >= 0))
            {
                if (m_LuDataList.Count == 1)
                {
                    AddMenuItem(contextMenu, "Edit", () => OpenImageEditor(m_LuDataList[0]));
                }
                AddMenuItem(contextMenu, "OCR Language", () => OpenOcrLanguage(m_LuDataList));
            }
            AddMenuItem(contextMenu, "Delete", delegate ()
            {
                if (MessageBox.Show(MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Delete Files?"), JsonData.Config.ApName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    PopMenu_Delete(m_LuDataList);
                }
            });
            return contextMenu;
        }

        private void AddMenuItem(ContextMenu m_Menu, string m_Key, Action m_Click)
        {
            MenuItem menuItem = new MenuItem(MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, m_Key));
            menuItem.Click += delegate (object s, EventArgs e)
            {
                try
                {
                    m_Click();
                }
                catch (Exception ex)
                {
                    LibMyType.LogWriter.LogWrite($"{m_Key}: {ex.Message}");
                }
            };
            m_Menu.MenuItems.Add(menuItem);
        }

        /// <summary>
        /// Deletes the files, their index rows and their thumbnails, and takes them off the list.
        /// </summary>
        private void PopMenu_Delete(List<LuData> m_LuDataList)
        {
            LibMyType.LogWriter.LogWrite($"<= {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
            Cursor = Cursors.WaitCursor;
            List<LuData> m_Deleted = new List<LuData>();
            foreach (LuData luData in m_LuDataList)
            {
                try
                {
                    List<LuData> m_Rows = MyKernel.SearchData(new List<string> { string.Format("FilePath[{0}]", luData.FilePath), "BindFile[0]" }, JsonData.Config.dbPath, true);
                    File.Delete(luData.FilePath);
                    MyKernel.Delete(new List<string> { string.Format("0::FilePath::{0}", luData.FilePath) }, JsonData.Config.dbPath);
                    m_Deleted.Add(luData);
                    foreach (LuData row in m_Rows)
                    {
                        if (row.FilePath == luData.FilePath)
                        {
                            File.Delete(Path.Combine(JsonData.Config.ScanDataThumbnail, row.RandomCode));
                        }
                    }
                }
                catch (Exception ex)
                {
                    LibMyType.LogWriter.LogWrite($"PopMenu_Delete {luData.FilePath}: {ex.Message}");
                }
            }
            // Items and pictures share their indexes (DrawItem), so both go.
            for (int i = listView1.Items.Count - 1; i >= 0; i--)
            {
                if (m_Deleted.Contains((LuData)listView1.Items[i].Tag))
                {
                    listView1.Items.RemoveAt(i);
                    listView1.LargeImageList.Images.RemoveAt(i);
                }
            }
            LoadInformation(null);
            SetStatusBarText("");
            UpdateFolderCounts();
            Cursor = Cursors.Default;
            LibMyType.LogWriter.LogWrite($"=> {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
        }
    }
}
