/*
 * Manages the scan profiles of the selected model: it lists them as panels, binds them to the
 * scanner's numbered function buttons, edits, deletes and prints them as QR sheets, and starts
 * scans. The constructor builds and sizes the form, but everything that reads
 * m_Scanner.m_ScannerList[m_SelectKeyString] runs from Load onwards, so a caller must set
 * m_SelectKeyString and the scanner list before showing the form. Profile data live in the shared
 * JsonData.UserProfile, indexed by JsonData.UserProfile.Select; changes edit it in memory, rewrite
 * the whole profile file and then rebuild the profile panels (UpdateflowLayoutPanel) and/or the
 * button strip (LoadButtonData). A function button's Tag holds its bound JsonProfileItem or null,
 * and that Tag drives drag, hotkey and edit handling. A confirmed scan closes the form with OK and
 * leaves the scanned profile in m_ScanJsonProfileItem.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LibMyType;
using Newtonsoft.Json;
using PaperAirX.Properties;
using LibScanner;

namespace PaperAirX.V2
{
    public partial class FormV2_ProfileManager : Form
    {
        #region 公用變數
        /// <summary>
        /// Maps both the top-row digit keys and the keypad digits to the same value, so
        /// ProcessDialogKey can turn either key into a button name such as "BT3". Only plain digit
        /// presses match, because a held modifier changes keyData and the lookup then fails.
        /// </summary>
        static readonly IDictionary<Keys, int> NumericKeys = new Dictionary<Keys, int>
    {
        { Keys.D0, 0 }, { Keys.D1, 1 }, { Keys.D2, 2 }, { Keys.D3, 3 }, { Keys.D4, 4 }, { Keys.D5, 5 }, { Keys.D6, 6 }, { Keys.D7, 7 }, { Keys.D8, 8 }, { Keys.D9, 9 },
        { Keys.NumPad0, 0 }, { Keys.NumPad1, 1 }, { Keys.NumPad2, 2 }, { Keys.NumPad3, 3 }, { Keys.NumPad4, 4 }, { Keys.NumPad5, 5 }, { Keys.NumPad6, 6 }, { Keys.NumPad7, 7 }, { Keys.NumPad8, 8 }, { Keys.NumPad9, 9 },
    };

        #region 狀態參數
        /// <summary>
        /// Set to true as the last step of the Load handler, after the button strip and context
        /// menu are built.
        /// </summary>
        private bool m_LoadFormFinish = false;
        /// <summary>
        /// Key into m_Scanner.m_ScannerList for the scanner this form works on. It is read from
        /// Load onwards, not in the constructor, so it must be assigned between construction and
        /// showing; ProcessProfile and the Shift+right-click path copy it into their child dialogs.
        /// </summary>
        public string m_SelectKeyString = "";
        /// <summary>
        /// Filled by Init with the first item of the selected model whose Type is "default" in any
        /// letter case; left null when no such item exists or Select is not above 0.
        /// </summary>
        public JsonProfileItem m_DefaultJsonProfileItem = null;
        /// <summary>
        /// StartScan sets it to 1 just before closing the form after a confirmed scan.
        /// </summary>
        public int m_UpdateSearchData = 0;  //值越大, 優先權越高, 左鍵=>1, 右鍵=>2
        /// <summary>
        /// Raised by ProcessProfile after an edited or new profile has been saved, so a caller can
        /// tell after the dialog closes that profile data changed. It is never reset to false here.
        /// </summary>
        public bool m_UpdateFileManagerUI = false;
        #endregion

        #region 回傳數值
        /// <summary>
        /// Set by StartScan to the scanned profile just before it closes the form with OK; stays
        /// null when the form closes any other way.
        /// </summary>
        public JsonProfileItem m_ScanJsonProfileItem = null;
        #endregion

        #region 掃描器物件
        /// <summary>
        /// Every scanner query in this form indexes m_ScannerList with m_SelectKeyString; the list
        /// reference is handed by assignment to the profile and button-number dialogs, so they see
        /// the same scanner entries.
        /// </summary>
        public Scanner m_Scanner = new Scanner();
        #endregion

        #region 介面參數
        /// <summary>
        /// Width in pixels of each profile panel; UpdateflowLayoutPanel derives the height as width
        /// × 1.618, so 120 gives 194.
        /// </summary>
        public int m_MyPanelWidth = 120;
        /// <summary>
        /// Handed to the scan through JsonMyScanProfile.m_ImageList in StartScan.
        /// </summary>
        public System.Windows.Forms.ImageList m_MySmallFormatImageList;
        /// <summary>
        /// Passed to the constructor of every MyPanel built in UpdateflowLayoutPanel.
        /// </summary>
        public System.Windows.Forms.ImageList m_My24ImageList;
        #endregion

        #region 表單參數
        /// <summary>
        /// Shared by all function buttons; LoadButtonData sets one tip per button.
        /// </summary>
        private ToolTip toolTip = new ToolTip();
        #endregion

        #endregion

        #region 自訂函式
        #region 表單
        /// <summary>
        /// Order matters: the controls must exist before MyDelegateEvent wires handlers to them,
        /// and LoadLanguage runs after InitializeComponent so the translated texts replace the
        /// designer's placeholders.
        /// </summary>
        public FormV2_ProfileManager()
        {
            InitializeComponent();
            MyDelegateEvent();
            Init();     //初始化
            LoadLanguage();     //取得語言介面
        }
        /// <summary>
        /// Runs before the focused control sees the key. After any shortcut below,
        /// base.ProcessDialogKey still runs with the same key.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)      //鍵盤按下
        {
            #region 視窗快捷鍵
            // Ctrl+W and Escape close without setting DialogResult, so a modal caller gets Cancel
            // unless Back or a scan set OK first.
            if (keyData == (Keys.Control | Keys.W))
                Close();
            else if (keyData == Keys.Escape)
                Close();
            else if (keyData == (Keys.Control | Keys.Q))        //快速開啟Profile資料內容
            {
                // Process.Start on a folder path lets the shell open that folder, giving quick
                // access to the stored profile data.
                System.Diagnostics.Process.Start(JsonData.Config.AppDataPath);
            }
            else if (keyData == (Keys.Control | Keys.E))        //快速開啟App路徑
            {
                System.Diagnostics.Process.Start(Application.StartupPath);
            }
            else if (NumericKeys.ContainsKey(keyData))      //按鈕快速鍵
            {
                // For example NumPad4 and D4 both give "BT4". The loop then looks in
                // flowLayoutPanel2 for the button with that name, and only a bound button, whose
                // Tag LoadButtonData set to a profile, starts a scan.
                string m_Name = string.Format("BT{0}", NumericKeys[keyData].ToString());
                foreach (Control item in flowLayoutPanel2.Controls)
                {
                    if ((item.GetType() == typeof(Button)) && (item.Name == m_Name))
                    {
                        if (item.Tag != null)
                        {
                            bool m_Key = false;
                            try
                            {
                                // Both the cast and StartScan sit inside the try, so a Tag of
                                // another type or an exception during the scan is swallowed and
                                // the key then goes on to the base handler.
                                JsonProfileItem m_JsonProfileItem = ((JsonProfileItem)item.Tag);
                                // StartScan asks for confirmation and, on a confirmed scan, closes
                                // the form itself with DialogResult OK.
                                StartScan(JsonData.Setting, JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select], m_JsonProfileItem.RandomCode, JsonData.Config.APID, JsonData.UserPlugin);
                            }
                            catch (Exception) { }
                            finally { if (m_Key) Close(); }
                        }
                    }
                }
            }
            #endregion
            return base.ProcessDialogKey(keyData);
        }
        /// <summary>
        /// Wires the drag targets, the Back button and the deferred panel fill; the per-button
        /// handlers of the function strip are attached later in LoadData.
        /// </summary>
        private void MyDelegateEvent()      //事件初始化
        {
            flowLayoutPanel2.DragEnter += (s, e) =>     //處理拖放進入
            {
                // Accepts any drag as a move over the strip's background; the drop itself is
                // handled by the individual buttons.
                e.Effect = DragDropEffects.Move;
            };
            // Dropping a function button back onto the profile list unbinds its profile:
            // SetProfileBtNum with -1 clears its ButtonNumber, saves, and rebuilds the button
            // strip through its last argument. Data that is not a Button, or a Tag holding no
            // profile, ends in the catch and changes nothing.
            flowLayoutPanel1.DragDrop += (s, e) =>      //解除按鈕
            {
                try
                {
                    if (e.Data.GetDataPresent(typeof(Button)))      //判斷拖曳類型
                    {
                        JsonProfileItem m_JsonProfileItem = (JsonProfileItem)(((Button)e.Data.GetData(typeof(Button))).Tag);
                        SetProfileBtNum(m_JsonProfileItem.RandomCode, -1, false, true);
                    }
                }
                catch (Exception) { }
            };

            #region flowLayoutPanel1
            flowLayoutPanel1.DragEnter += (s, e) =>
            {
                e.Effect = DragDropEffects.Move;
            };
            flowLayoutPanel1.MouseEnter += (s, e) =>
            {
                // Gives the list focus when the pointer enters it, so mouse-wheel input scrolls
                // this panel rather than the last focused control.
                flowLayoutPanel1.Focus();
            };
            #endregion

            button1.Click += (s, e) =>
            {
                // Back also closes with OK, so OK alone does not mean a scan took place; only
                // StartScan fills m_ScanJsonProfileItem.
                DialogResult = DialogResult.OK;
                Close();
            };
            // The panels are filled after the form is shown. The panel work in
            // UpdateflowLayoutPanel is marshalled back to the UI thread through Invoke.
            Shown += (s, e) =>
            {
                // This thread only sleeps about 10 ms and is joined at once, so the UI thread
                // itself waits that long after the form first appears before the fill starts.
                Thread m_DelayThread = new Thread(new ThreadStart(() =>
                {
                    System.Threading.Thread.Sleep(10);
                }));
                m_DelayThread.Start();
                m_DelayThread.Join();

                // Not joined: the Shown handler returns at once, and the worker's Invoke call runs
                // the rebuild on the UI thread once the message loop processes it.
                Thread m_UpdateThread = new Thread(new ThreadStart(() =>
                {
                    UpdateflowLayoutPanel();
                }));
                m_UpdateThread.Start();
            };
        }
        /// <summary>
        /// Runs in the constructor, before m_SelectKeyString is set, so it uses only JsonData and
        /// never the scanner list.
        /// </summary>
        private void Init()     //初始化
        {
            #region 參數初始化
            // The form is sized by the golden ratio: 1000 × 0.618 gives a height of 618, and on
            // screens at least 1920 wide 1100 × 0.618 = 679.8 is truncated to 679.
            int m_MaxWidth = 1000;
            if (JsonData.SystemInfo.PrimaryScreenWidth >= 1920) m_MaxWidth = 1100;
            // These assignments override the designer's Font scaling, and the CenterScreen below
            // overrides its CenterParent start position.
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ImeMode = ImeMode.Off;
            Size = new Size(m_MaxWidth, (int)(m_MaxWidth * 0.618));      //計算預設大小

            #region 設置視窗位置
            StartPosition = FormStartPosition.CenterScreen;
            #endregion

            //介面初始化
            this.BackColor = SystemColors.Control;

            ShowInTaskbar = false;      //不顯示在taskbar

            Icon = Resources.PaperAirXc;       //設置圖示

            // The default profile is looked up only when Select is above 0. Otherwise
            // m_DefaultJsonProfileItem stays null.
            if (JsonData.UserProfile.Select > 0)
            {
                // Only the selected model is searched, and break keeps the first match when
                // several items are marked default.
                foreach (JsonProfileItem item in JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items)
                {
                    if (item.Type.ToLower() == "default")
                    {
                        m_DefaultJsonProfileItem = item;
                        break;
                    }
                }
            }
            #endregion

            // The profile list accepts drops so that a function button can be dragged back onto it
            // and unbound.
            flowLayoutPanel1.AllowDrop = true;  //允許拖放
            // Zeroing the horizontal maximum and switching AutoScroll off and back on, with
            // WrapContents false, keeps the nine buttons in one row that scrolls sideways when
            // they don't fit.
            flowLayoutPanel2.HorizontalScroll.Maximum = 0;
            flowLayoutPanel2.AutoScroll = false;
            flowLayoutPanel2.WrapContents = false;
            flowLayoutPanel2.AutoScroll = true;
            flowLayoutPanel2.FlowDirection = FlowDirection.LeftToRight;
            flowLayoutPanel2.BackColor = Color.WhiteSmoke;
            // Tips on the function buttons appear after half a second and stay for three seconds.
            toolTip.AutoPopDelay = 3000;
            toolTip.InitialDelay = 500;

            MyPublic.SetDoubleBuffered(panel1);
            MyPublic.SetDoubleBuffered(panel2);
            MyPublic.SetDoubleBuffered(flowLayoutPanel1);
            MyPublic.SetDoubleBuffered(flowLayoutPanel2);
        }
        /// <summary>
        /// Each text is fetched by its English key from the original and current language tables,
        /// so the designer texts "FormV2_ProfileManager" and "groupBox1" are replaced before the
        /// form is shown.
        /// </summary>
        private void LoadLanguage()     //讀取語系
        {
            Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Profile Manager");
            button1.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Back");
            groupBox1.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Button Function");
        }
        /// <summary>
        /// Called both from a worker thread (Shown) and from the UI thread. Invoke runs the panel
        /// work synchronously in either case. Items with a null or "default" Type are not shown.
        /// </summary>
        private void UpdateflowLayoutPanel()
        {
            #region flowLayoutPanel1
            this.Invoke(new Action(() =>
            {
                // Clearing first lets every save rebuild the list from JsonData instead of
                // patching panels, so repeated calls don't duplicate entries.
                flowLayoutPanel1.Controls.Clear();
                flowLayoutPanel1.BackColor = Color.FromArgb(244, 244, 244);
                // Items with Type "add" pass the filters below and get a panel too;
                // AddProfileEvent treats a click on such an item as a request to create a new
                // profile.
                foreach (JsonProfileItem item in JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items)
                {
                    flowLayoutPanel1.Invalidate(true);
                    if (item.Type == null) continue;
                    if (item.Type.ToLower() == "default") continue;
                    MyPanel m_MyPanel = new MyPanel(m_My24ImageList);
                    m_MyPanel.Width = m_MyPanelWidth;
                    // With the default width of 120 this gives 194 pixels, a paper-like portrait
                    // shape.
                    m_MyPanel.Height = (int)(m_MyPanel.Width * 1.618);      //以做紙的大小
                    m_MyPanel.BackColor = Color.FromArgb(252, 252, 252);
                    // Clicks on a panel come back through AddProfileEvent and its menu actions
                    // through BtMenuEvent, so edits, deletes and scans started from a panel run on
                    // this form.
                    m_MyPanel.AddProfileEventCallback = AddProfileEvent;
                    m_MyPanel.BtMenuEventCallback = BtMenuEvent;
                    m_MyPanel.SetExternData(item);
                    m_MyPanel.Margin = new Padding(4);
                    flowLayoutPanel1.Controls.Add(m_MyPanel);
                    flowLayoutPanel1.Invalidate(false);
                }
            }));
            #endregion
        }
        #endregion

        #region 舊代碼
        /// <summary>
        /// Returns true when a left or right click on a profile was handled, false for an unbind or
        /// any other input. The order of tests matters: Ctrl wins over Shift, and Shift wins over
        /// the "add" type.
        /// </summary>
        private bool AddProfileEvent(object m_Object, MouseButtons m_MouseButtons)      //處理滑鼠事件
        {
            if (m_Object.GetType() == typeof(Button))    //解除按鈕
            {
                // A Button here is a bound function button; -1 unbinds it, and the last argument
                // rebuilds the strip after the save.
                JsonProfileItem m_JsonProfileItem = (JsonProfileItem)(((Button)m_Object).Tag);
                SetProfileBtNum(m_JsonProfileItem.RandomCode, -1, false, true);
            }
            else if (m_Object.GetType() == typeof(JsonProfileItem))     //Profile面板
            {
                JsonProfileItem m_JsonProfileItem = (JsonProfileItem)m_Object;
                // An "add" item cannot be scanned, so a left click on it is rerouted to the
                // right-click path, where it opens the profile editor unless Shift is held.
                if (m_JsonProfileItem.Type.ToLower() == "add") m_MouseButtons = MouseButtons.Right;

                if (m_MouseButtons == MouseButtons.Left)
                {
                    bool m_Key = false;
                    try
                    {
                        // StartScan returns true once the scan was confirmed; an exception leaves
                        // m_Key false and is swallowed.
                        m_Key = StartScan(JsonData.Setting, JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select], m_JsonProfileItem.RandomCode, JsonData.Config.APID, JsonData.UserPlugin);
                    }
                    catch (Exception) { }
                    finally { if (m_Key) Close(); }
                    return true;
                }
                else if (m_MouseButtons == MouseButtons.Right)
                {
                    if (ModifierKeys.HasFlag(Keys.Control))     //ctlr+右鍵=>set
                    {
                        ProcessProfile(m_JsonProfileItem);
                    }
                    else if (ModifierKeys.HasFlag(Keys.Shift))
                    {
                        // Shift+right-click lets the user pick a button number in a dialog;
                        // SetProfileBtNum then clears any other holder of that number, binds this
                        // profile, and the strip is rebuilt.
                        FormV2_SetButtonNum m_SetButtonNum = new FormV2_SetButtonNum();
                        m_SetButtonNum.m_SelectKeyString = m_SelectKeyString;
                        m_SetButtonNum.m_ScannerList = m_Scanner.m_ScannerList;
                        if (m_SetButtonNum.ShowDialog() == DialogResult.OK)
                        {
                            SetProfileBtNum(m_JsonProfileItem.RandomCode, m_SetButtonNum.m_SelButtonNum, false);
                            LoadButtonData();
                        }
                    }
                    else if (m_JsonProfileItem.Type.ToLower() == "add")     //add=>set
                    {
                        ProcessProfile(m_JsonProfileItem);
                    }
                    else      //處理其它右鍵事件
                    {
                        // The context menu built by AddPopMenu reads its target from this Tag in
                        // every handler, so the Tag must be set before Show.
                        contextMenuStrip1.Tag = m_JsonProfileItem;
                        contextMenuStrip1.Show(Cursor.Position.X, Cursor.Position.Y);
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// m_Type selects the action: 0 opens the context menu, 1 deletes after confirmation, 2
        /// opens the editor; other values do nothing. It returns false in every case.
        /// </summary>
        private bool BtMenuEvent(JsonProfileItem m_JsonProfileItem, int m_Type = 0)        //Profile右鍵
        {
            if (m_Type == 0)    //捷徑選單
            {
                contextMenuStrip1.Tag = m_JsonProfileItem;
                contextMenuStrip1.Show(Cursor.Position.X, Cursor.Position.Y);
            }
            else if (m_Type == 1)   //刪除
            {
                DeleteProfile(m_JsonProfileItem);
            }
            if (m_Type == 2)    //編輯
            {
                ProcessProfile(m_JsonProfileItem);
            }

            return false;
        }
        /// <summary>
        /// With a null item, clears the first profile holding m_ButtonNumber. Otherwise it sets the
        /// number on the profile with the same RandomCode. Unlike SetProfileBtNum, it does not
        /// clear other holders of the number. It always writes the profile file, and any exception
        /// is swallowed.
        /// </summary>
        private void SetButtonNum(JsonProfileItem m_JsonProfileItem, string m_ButtonNum)
        {
            try
            {
                // A null item comes from a swap onto an empty button, whose Tag is null; break
                // ends the loop, so only the first holder of the number is cleared.
                if (m_JsonProfileItem == null)
                {
                    for (int i = 0; i < JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items.Count; i++)
                    {
                        if (JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items[i].ButtonNumber == m_ButtonNum)
                        {
                            JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items[i].ButtonNumber = "";
                            break;
                        }
                    }
                }
                else
                {
                    // Items are matched by RandomCode, so a profile object taken from a button Tag
                    // finds its stored entry even if it is not the same reference.
                    for (int i = 0; i < JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items.Count; i++)
                    {
                        if (JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items[i].RandomCode == m_JsonProfileItem.RandomCode)
                        {
                            JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items[i].ButtonNumber = m_ButtonNum;
                            break;
                        }
                    }
                }
                // Every save in this form writes the whole UserProfile as indented JSON in UTF-16
                // (Encoding.Unicode), so the file is rewritten in full rather than patched.
                System.IO.File.WriteAllText(JsonData.Config.UserProfilesFile, JsonConvert.SerializeObject(JsonData.UserProfile, Newtonsoft.Json.Formatting.Indented), System.Text.Encoding.Unicode);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Binds the profile with m_RandomCode to m_ButtonNum, or unbinds it with -1, keeping each
        /// number on at most one profile. Example: with profile A holding "3",
        /// SetProfileBtNum(B.RandomCode, 3) first blanks A, then gives B "3" and saves. The two
        /// flags choose which views to rebuild; callers that pass neither call LoadButtonData
        /// themselves.
        /// </summary>
        private void SetProfileBtNum(string m_RandomCode, int m_ButtonNum, bool m_UpdateflowLayoutPanel1 = false, bool m_UpdateflowLayoutPanel2 = false)
        {
            #region 刪除相同的
            for (int i = 0; i < JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items.Count; i++)
            {
                // With -1 this compares against "-1", which no code here writes, so unbinding
                // clears nothing in this loop.
                if (JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items[i].ButtonNumber == m_ButtonNum.ToString())
                {
                    JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items[i].ButtonNumber = "";
                }
            }
            #endregion

            // If no item has m_RandomCode, the clearing above stays in memory only: the file is
            // written and the views rebuilt only inside the match.
            for (int i = 0; i < JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items.Count; i++)
            {
                if (JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items[i].RandomCode == m_RandomCode)
                {
                    // -1 is stored as an empty string, which matches no button name in
                    // LoadButtonData.
                    if (m_ButtonNum == -1) JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items[i].ButtonNumber = "";
                    else JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items[i].ButtonNumber = m_ButtonNum.ToString();

                    System.IO.File.WriteAllText(JsonData.Config.UserProfilesFile, JsonConvert.SerializeObject(JsonData.UserProfile, Newtonsoft.Json.Formatting.Indented), System.Text.Encoding.Unicode);
                    if (m_UpdateflowLayoutPanel1) UpdateflowLayoutPanel();
                    if (m_UpdateflowLayoutPanel2) LoadButtonData();
                    break;
                }
            }
        }
        /// <summary>
        /// Asks for confirmation, then removes the profile, its linked plugin entries and its
        /// thumbnail file, saves both files and rebuilds both views. IndexOf finds the item in the
        /// selected model's list; an item not in that list gives -1 and nothing happens. It returns
        /// true in every case.
        /// </summary>
        private bool DeleteProfile(JsonProfileItem m_JsonProfileItem)
        {
            int m_Index = JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items.IndexOf(m_JsonProfileItem);
            if (m_Index != -1)
            {
                if (MessageBox.Show(string.Format("{0} {1}?", MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Delete"), JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items[m_Index].Name), JsonData.Config.ApName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
                {
                    #region 同步修改plugin file
                    // For each plugin ID of the profile, the first plugin entry with that ID is
                    // removed from JsonData.UserPlugin; the break ends the inner loop right after
                    // RemoveAt shifts the list.
                    for (int i = 0; i < JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items[m_Index].ScanToSetting.PluginID.Count; i++)
                    {
                        for (int y = 0; y < JsonData.UserPlugin.Items.Count; y++)
                        {
                            if (JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items[m_Index].ScanToSetting.PluginID[i] == JsonData.UserPlugin.Items[y].ID)
                            {
                                JsonData.UserPlugin.Items.RemoveAt(y);
                                break;
                            }
                        }
                    }
                    #endregion

                    // If deleting the thumbnail throws, the item stays in the list, neither file
                    // is written and the error is shown. The plugin removals above remain in
                    // memory. Both panels are still rebuilt in finally.
                    try
                    {
                        // The thumbnail is deleted before the item is removed because its path is
                        // read from the item; File.Delete does not throw for a missing file in an
                        // existing folder.
                        System.IO.File.Delete(JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items[m_Index].Thumbnail);
                        JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items.RemoveAt(m_Index);
                        //檔案重新存檔

                        System.IO.File.WriteAllText(JsonData.Config.UserProfilesFile, JsonConvert.SerializeObject(JsonData.UserProfile, Newtonsoft.Json.Formatting.Indented), System.Text.Encoding.Unicode);
                        // The plugin file is saved as well, so the plugin entries removed above
                        // are persisted along with the profile list.
                        System.IO.File.WriteAllText(JsonData.Config.UserPlugFile, JsonConvert.SerializeObject(JsonData.UserPlugin, Newtonsoft.Json.Formatting.Indented), System.Text.Encoding.Unicode);
                    }
                    catch (Exception ex) { MessageBox.Show(ex.Message, JsonData.Config.ApName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); }
                    finally
                    {
                        UpdateflowLayoutPanel();
                        LoadButtonData();
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Edits a clone so that cancelling the dialog leaves the stored item untouched. Returns
        /// true only after an OK that was saved. A null item or any exception returns false; an
        /// exception is shown.
        /// </summary>
        private bool ProcessProfile(JsonProfileItem m_OrgJsonProfileItem)
        {
            try
            {
                if (m_OrgJsonProfileItem == null) return false;

                JsonProfileItem m_JsonProfileItem = MyPublic.CloneJson(m_OrgJsonProfileItem);

                // The editor gets the clone and the scanner selection, and its own m_Scanner is
                // given the same scanner list reference.
                FormV2_Profile m_FormV2_Profile = new FormV2_Profile(m_JsonProfileItem);
                m_FormV2_Profile.m_SelectKeyString = m_SelectKeyString;
                m_FormV2_Profile.m_Scanner.m_ScannerList = m_Scanner.m_ScannerList;
                if (m_FormV2_Profile.ShowDialog(this) == DialogResult.OK)
                {
                    #region 修改(對物件不能懶惰，會有同步問題)
                    // A confirmed "add" item becomes a real profile: Type is cleared so it no
                    // longer counts as the add item, it gets a timestamp, a new RandomCode from
                    // Path.GetRandomFileName and a thumbnail path named after that code, then it
                    // is appended to the selected model and a 270 × 80 thumbnail is built from its
                    // image. The original "add" item is not touched, so it stays for the next
                    // profile.
                    if (m_JsonProfileItem.Type.ToLower() == "add")
                    {
                        m_JsonProfileItem.Type = "";
                        m_JsonProfileItem.Timestamp = MyPublic.GetTimestampString();
                        m_JsonProfileItem.RandomCode = System.IO.Path.GetRandomFileName();
                        m_JsonProfileItem.Thumbnail = System.IO.Path.Combine(JsonData.Config.UserProfilesThumbnail, m_JsonProfileItem.RandomCode);
                        JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items.Add(m_JsonProfileItem);
                        MyPublic.GetThumbnailFile2(270, 80, m_JsonProfileItem.BaseSetting.ImageFile, m_JsonProfileItem.Thumbnail);
                    }
                    else
                    {
                        // For an existing profile the stored item and the dialog's edited item go
                        // to MyPublic.DuckCopyShallow; the stored object is not replaced in the
                        // list, so panels and button Tags that hold it keep pointing at the list
                        // entry.
                        MyPublic.DuckCopyShallow(m_OrgJsonProfileItem, m_FormV2_Profile.m_JsonProfileItem);
                    }

                    if (m_JsonProfileItem.Type.ToLower() == "default") setRichTextBox1Data(JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items[0]);     //刷新主表單
                    #endregion

                    //存檔
                    System.IO.File.WriteAllText(JsonData.Config.UserProfilesFile, JsonConvert.SerializeObject(JsonData.UserProfile, Newtonsoft.Json.Formatting.Indented), System.Text.Encoding.Unicode);
                    System.IO.File.WriteAllText(JsonData.Config.UserPlugFile, JsonConvert.SerializeObject(JsonData.UserPlugin, Newtonsoft.Json.Formatting.Indented), System.Text.Encoding.Unicode);

                    m_UpdateFileManagerUI = true;
                    // Both views are rebuilt because a name, image or button number may have
                    // changed.
                    UpdateflowLayoutPanel();
                    LoadButtonData();
                    return true;
                }
                // On cancel only a repaint of the list is forced; no data or file changes.
                flowLayoutPanel1.Update();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, JsonData.Config.ApName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); }
            return false;
        }    //編輯Profile
        private void setRichTextBox1Data(JsonProfileItem m_JsonProfileItem)
        {
        }
        /// <summary>
        /// Runs after the caller has set m_SelectKeyString and the scanner list, so this is the
        /// first place the scanner entry is read. LoadData must build the button strip before the
        /// menu and the finish flag are set.
        /// </summary>
        private void FormV2_ProfileManager_Load(object sender, EventArgs e)
        {
            // Shows "Scanner: " followed by the model reported in the selected scanner's status.
            label1.Text = string.Format("{0}: {1}", MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Scanner"), m_Scanner.m_ScannerList[m_SelectKeyString].m_STATUS.m_Model);

            LoadData();    //載入panel
            AddPopMenu();
            m_LoadFormFinish = true;
        }
        #endregion

        #region 掃描器資訊
        /// <summary>
        /// Styles the nine function buttons, hides those beyond the device's button count and
        /// attaches their drag and mouse handlers, then fills their texts through LoadButtonData.
        /// In the shown code it runs only from Load, so the handlers are attached once.
        /// </summary>
        private void LoadData()
        {
            // Buttons take the strip's height less 7 and a 1.618 aspect: with the designer height
            // of 68 they become 98 × 61 (61 × 1.618 = 98.7, truncated).
            int m_Width = (int)((flowLayoutPanel2.Height - 7) * 1.618);
            int m_Height = flowLayoutPanel2.Height - 7;

            // A device reporting 4 buttons keeps BT1 to BT4 and hides BT5 to BT9; a failed query
            // returns 0 and hides all nine.
            byte m_ButtonNumber = GetDeviceSupportButtonNumber();
            foreach (Control item in flowLayoutPanel2.Controls)
            {
                try
                {
                    if ((item.GetType() == typeof(Button)) && (item.Name.IndexOf("BT") != -1))
                    {
                        #region 宣告
                        // The number is parsed from the name, so "BT7" gives 7. The handlers below
                        // are attached even to hidden buttons.
                        if (int.Parse((item as Button).Name.Replace("BT", "")) <= m_ButtonNumber)
                        {
                            (item as Button).AllowDrop = true;
                            (item as Button).AutoSize = false;
                            (item as Button).TabStop = false;

                            (item as Button).ImageAlign = ContentAlignment.TopCenter;
                            (item as Button).TextAlign = ContentAlignment.BottomCenter;
                            (item as Button).Size = new Size(m_Width, m_Height);

                            (item as Button).Text = (item as Button).Name;
                        }
                        else
                        {
                            (item as Button).Hide();
                        }

                        (item as Button).DragEnter += (s, e) =>     //處理拖放進入
                        {
                            try
                            {
                                // Focus moves to the hovered button so the user can see the drop
                                // target. A dragged button is taken here too: Mono drops only
                                // what the last answer took, and a release right after entering
                                // meets DragEnter before any DragOver.
                                if (e.Data.GetDataPresent(typeof(JsonProfileItem)) || e.Data.GetDataPresent(typeof(Button)))     //若來源為profile
                                {
                                    (s as Button).Focus();
                                    e.Effect = DragDropEffects.Move;
                                }
                            }
                            catch (Exception) { }
                        };

                        (item as Button).DragDrop += (s, e) =>      //處理拖放離開
                        {
                            try
                            {
                                // A dragged JsonProfileItem is bound to this button's number;
                                // SetProfileBtNum clears any earlier holder of that number first.
                                if (e.Data.GetDataPresent(typeof(JsonProfileItem)))
                                {
                                    int m_DropButtonNumber = int.Parse((item as Button).Name.Replace("BT", ""));
                                    JsonProfileItem m_JsonProfileItem = (JsonProfileItem)e.Data.GetData(typeof(JsonProfileItem));
                                    SetProfileBtNum(m_JsonProfileItem.RandomCode, m_DropButtonNumber, false);
                                    LoadButtonData();

                                    // Moving ActiveControl to the strip takes focus off the button
                                    // once the drop is done.
                                    ActiveControl = (item as Button).Parent;
                                }
                                else if (e.Data.GetDataPresent(typeof(Button)))     //若來源為button
                                {
                                    // Dropping one function button on another swaps their numbers.
                                    // Example: dragging BT2 (profile A) onto BT5 (profile B) calls
                                    // SetButtonNum(A, "5") and SetButtonNum(B, "2"). If BT5 was
                                    // empty its Tag is null, so the second call clears the first
                                    // item still holding "2", which after the first call is
                                    // normally none, and A simply moves to 5.
                                    JsonProfileItem m_DraggedJsonProfileItem = (JsonProfileItem)(((Button)e.Data.GetData(typeof(Button))).Tag);
                                    JsonProfileItem m_TargetJsonProfileItem = (JsonProfileItem)(item as Button).Tag;
                                    string m_TargetButtonNumber = (item as Button).Name.Replace("BT", "");
                                    string m_DraggedButtonNumber = ((Button)e.Data.GetData(typeof(Button))).Name.Replace("BT", "");

                                    SetButtonNum(m_DraggedJsonProfileItem, m_TargetButtonNumber);
                                    SetButtonNum(m_TargetJsonProfileItem, m_DraggedButtonNumber);
                                    LoadButtonData();
                                    ActiveControl = (item as Button).Parent;
                                }
                            }
                            catch (Exception) { }
                        };

                        (item as Button).DragOver += (s, e) =>   //處理拖放過程
                        {
                            // DragOver keeps the effect at Move while the pointer moves over the
                            // button, whatever the data.
                            e.Effect = DragDropEffects.Move;
                        };

                        (item as Button).MouseDown += (s, e) =>     //處理滑鼠按下
                        {

                            // Only a bound button can be dragged; the button itself is the drag
                            // data, which the DragDrop handlers here and on flowLayoutPanel1
                            // recognise by the type Button.
                            if (e.Button == MouseButtons.Left)
                            {
                                if ((item as Button).Tag != null)
                                {
                                    (item as Button).DoDragDrop((item as Button), DragDropEffects.Move);
                                }
                            }
                            else if (e.Button == MouseButtons.Right)
                            {
                                // Right-click opens the editor for the bound profile; on an
                                // unbound button the Tag is null and ProcessProfile returns false
                                // at once.
                                ProcessProfile((JsonProfileItem)(item as Button).Tag);
                            }
                        };
                        (item as Button).Click += (s, e) =>
                        {
                            // A click only moves focus to the strip; scans from the strip are
                            // started by the digit keys in ProcessDialogKey.
                            ActiveControl = (item as Button).Parent;
                        };
                        #endregion
                    }
                }
                catch (Exception) { }
            }
            LoadButtonData();
        }
        /// <summary>
        /// Returns the largest scan area for the kind from ScannerType: flatbed sizes for 0, ADF
        /// sizes for 1, and for 2 the larger width and the larger length, each taken separately. An
        /// unknown protocol version or kind -1 leaves an empty 0 × 0 Size. Units are those of the
        /// driver's ability record.
        /// </summary>
        private Size ScannerMaxSize()   //取得最大尺寸
        {
            Size m_Size = new Size();
            int m_ScannerType = ScannerType();
            if (m_Scanner.m_ScannerList[m_SelectKeyString].m_STATUS.m_DriverProtocolVer == 100)
            {

                if (m_ScannerType == 0)
                {
                    m_Size.Width = (int)m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER100.m_SCANNERABILITYEX.FlatbedMaxWidth;
                    m_Size.Height = (int)m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER100.m_SCANNERABILITYEX.FlatbedMaxLength;
                }
                else if (m_ScannerType == 1)
                {
                    m_Size.Width = (int)m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER100.m_SCANNERABILITYEX.ADFMaxWidth;
                    m_Size.Height = (int)m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER100.m_SCANNERABILITYEX.ADFMaxLength;
                }
                else if (m_ScannerType == 2)
                {
                    m_Size.Width = (int)Math.Max(m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER100.m_SCANNERABILITYEX.ADFMaxWidth, m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER100.m_SCANNERABILITYEX.FlatbedMaxWidth);
                    m_Size.Height = (int)Math.Max(m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER100.m_SCANNERABILITYEX.ADFMaxLength, m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER100.m_SCANNERABILITYEX.FlatbedMaxLength);
                }
            }
            else if (m_Scanner.m_ScannerList[m_SelectKeyString].m_STATUS.m_DriverProtocolVer == 200)
            {
                if (m_ScannerType == 0)
                {
                    m_Size.Width = (int)m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER200.m_DEVICEABILITY_VER200.FlatbedMaxWidth;
                    m_Size.Height = (int)m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER200.m_DEVICEABILITY_VER200.FlatbedMaxLength;
                }
                else if (m_ScannerType == 1)
                {
                    m_Size.Width = (int)m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER200.m_DEVICEABILITY_VER200.ADFMaxWidth;
                    m_Size.Height = (int)m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER200.m_DEVICEABILITY_VER200.ADFMaxLength;
                }
                else if (m_ScannerType == 2)
                {
                    m_Size.Width = (int)Math.Max(m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER200.m_DEVICEABILITY_VER200.ADFMaxWidth, m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER200.m_DEVICEABILITY_VER200.FlatbedMaxWidth);
                    m_Size.Height = (int)Math.Max(m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER200.m_DEVICEABILITY_VER200.ADFMaxLength, m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER200.m_DEVICEABILITY_VER200.FlatbedMaxLength);
                }
            }
            return m_Size;
        }
        /// <summary>
        /// Reads the kind from bit flags: bit 5 set gives 2, else bit 7 set gives 0, else 1; an
        /// unknown protocol gives -1. Example: 160 (bits 7 and 5) gives 2, 128 gives 0, 4 gives 1.
        /// Protocol 100 reads ScanMethod, protocol 200 reads DeviceType.
        /// </summary>
        private int ScannerType()   //取得面板類型
        {
            if (m_Scanner.m_ScannerList[m_SelectKeyString].m_STATUS.m_DriverProtocolVer == 100)
            {
                ushort m_ScanMethod = m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER100.m_SCANNERABILITYEX.ScanMethod;    //面板類型
                if (((m_ScanMethod >> 5) & 1) == 1) return 2;   //纖薄型以面板優先
                else if (((m_ScanMethod >> 7) & 1) == 1) return 0;
                else return 1;
            }
            else if (m_Scanner.m_ScannerList[m_SelectKeyString].m_STATUS.m_DriverProtocolVer == 200)
            {
                uint m_ScanMethod = m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER200.m_DEVICEABILITY_VER200.DeviceType;    //面板類型

                if (((m_ScanMethod >> 5) & 1) == 1) return 2;   //纖薄型以面板優先
                else if (((m_ScanMethod >> 7) & 1) == 1) return 0;
                else return 1;
            }
            return -1;
        }
        /// <summary>
        /// Duplex support is bit 2 of ScanMethod for protocol 100 and bit 6 of ScanMethod for
        /// protocol 200; any other protocol gives false.
        /// </summary>
        private bool ScannerSupportDuplex() //是否支援雙面
        {
            bool m_Rel = false;
            if (m_Scanner.m_ScannerList[m_SelectKeyString].m_STATUS.m_DriverProtocolVer == 100)
            {
                if (((m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER100.m_SCANNERABILITYEX.ScanMethod >> 2) & 1) == 1) return true;
            }
            else if (m_Scanner.m_ScannerList[m_SelectKeyString].m_STATUS.m_DriverProtocolVer == 200)
            {
                if (((m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER200.m_DEVICEABILITY_VER200.ScanMethod >> 6) & 1) == 1) return true;
            }
            return m_Rel;
        }
        /// <summary>
        /// Builds the profile context menu from Load. Each handler reads its target profile from
        /// contextMenuStrip1.Tag, which AddProfileEvent and BtMenuEvent set before showing the
        /// menu.
        /// </summary>
        private void AddPopMenu()   //新增右鍵選單
        {
            EventHandler m_EditProfileClick = (s, e) =>
            {
                ProcessProfile((JsonProfileItem)contextMenuStrip1.Tag);
            };
            contextMenuStrip1.Items.Add(MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Edit Profile"), null, m_EditProfileClick);
            EventHandler m_DeleteProfileClick = (s, e) =>
            {
                DeleteProfile((JsonProfileItem)contextMenuStrip1.Tag);
            };
            contextMenuStrip1.Items.Add(MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Delete Profile"), null, m_DeleteProfileClick);

            // The "Button Number" submenu is added only when the device reports at least one
            // button; it lists 1 to N, so a device reporting 3 gets items 1, 2 and 3.
            uint m_MaxButton = ScannerMaxButton();
            if (m_MaxButton > 0)
            {
                EventHandler m_ButtonNumberClick = (s, e) =>
                {
                    // Each item's Tag holds its number as a boxed int, matching the cast to int
                    // below. Only BT1 to BT9 exist on the strip, so a number above 9 is saved but
                    // appears on no button.
                    ToolStripMenuItem m_Item = s as ToolStripMenuItem;
                    SetProfileBtNum(((JsonProfileItem)contextMenuStrip1.Tag).RandomCode, (int)m_Item.Tag);
                    LoadButtonData();
                };
                ToolStripMenuItem m_ButtonNumber = new ToolStripMenuItem();
                m_ButtonNumber.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Button Number");
                ToolStripMenuItem[] m_Buttons = new ToolStripMenuItem[m_MaxButton];
                for (int i = 0; i < m_Buttons.Length; i++)
                {
                    m_Buttons[i] = new ToolStripMenuItem();
                    m_Buttons[i].Tag = (i + 1);
                    m_Buttons[i].Text = (i + 1).ToString();
                    m_Buttons[i].Click += m_ButtonNumberClick;
                }
                m_ButtonNumber.DropDownItems.AddRange(m_Buttons);

                contextMenuStrip1.Items.Add(new ToolStripSeparator());
                contextMenuStrip1.Items.Add(m_ButtonNumber);
            }
        }

        /// <summary>
        /// Same lookup as GetDeviceSupportButtonNumber but returned as uint and without a try; an
        /// unknown protocol version gives 0.
        /// </summary>
        private uint ScannerMaxButton()
        {
            uint m_MaxButton = 0;
            if (m_Scanner.m_ScannerList[m_SelectKeyString].m_STATUS.m_DriverProtocolVer == 100)
            {
                m_MaxButton = m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER100.m_SCANNERABILITYEX.ButtonNumber;
            }
            else if (m_Scanner.m_ScannerList[m_SelectKeyString].m_STATUS.m_DriverProtocolVer == 200)
            {
                m_MaxButton = m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER200.m_DEVICEABILITY_VER200.ButtonFunctionNumber;
            }
            return m_MaxButton;
        }
        #endregion

        #region 函數
        /// <summary>
        /// Confirms with the user, runs the scan on a worker thread while a modal FormV2_ScanInfo
        /// dialog is shown, then shows a plugin report if the scan report lists plugin items.
        /// Returns false without scanning when this scanner is already scanning, when m_RandomCode
        /// is not in m_JsonModelProfile, or when the user declines; otherwise it closes the form
        /// with OK and returns true.
        /// </summary>
        private bool StartScan(JsonSetting m_JsonSetting, JsonModelProfile m_JsonModelProfile, string m_RandomCode, string m_APID, JsonUserPlugin m_JsonUserPlugin = null)
        {
            // The worker below sets this flag for the duration of StartScan2, so a request made
            // while this scanner is busy returns false.
            if (m_Scanner.m_ScannerList[m_SelectKeyString].m_STATUS.m_Scanning) return false;

            #region 找尋setting
            JsonProfileItem m_JsonProfileItem = null;
            foreach (JsonProfileItem item in m_JsonModelProfile.Items)
            {
                if (item.RandomCode == m_RandomCode)
                {
                    m_JsonProfileItem = item;
                    break;
                }
            }
            if (m_JsonProfileItem == null) return false;
            #endregion

            // The translated prompt carries a "#0" placeholder that is replaced by the quoted
            // profile name, giving for example Start scan "Receipts"?.
            string m_Msg = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Start scan #0?").Replace("#0", string.Format("\"{0}\"", m_JsonProfileItem.Name));
            if (MessageBox.Show(m_Msg, JsonData.Config.ApName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                string m_Error = "";
                JsonMyScanProfile m_JsonMyScanProfile = new JsonMyScanProfile();
                // The worker fills the scan profile from JsonData directly; of the parameters only
                // m_JsonModelProfile and m_RandomCode are used, to find the item above. The lambda
                // captures m_JsonMyScanProfile itself, so if StartScan2 replaces it through ref,
                // the code after Join sees the new object.
                Thread m_ScanThread = new Thread(new ThreadStart(() =>
                {
                    m_JsonMyScanProfile.m_JsonSetting = JsonData.Setting;
                    m_JsonMyScanProfile.m_JsonModelProfile = JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select];
                    m_JsonMyScanProfile.m_JsonUserDocument = JsonData.UserDocument;
                    m_JsonMyScanProfile.m_RandomCode = m_JsonProfileItem.RandomCode;
                    m_JsonMyScanProfile.m_APID = JsonData.Config.APID;
                    m_JsonMyScanProfile.m_JsonUserPlugin = JsonData.UserPlugin;
                    m_JsonMyScanProfile.m_ImageList = m_MySmallFormatImageList;
                    m_JsonMyScanProfile.m_JsonEndScanReport = new JsonEndScanReport();
                    m_JsonMyScanProfile.m_ExInformationJson = new LibMyType.MyType.JsonExInformation();
                    m_JsonMyScanProfile.m_ExInformationJson.ThumbnailWidth = JsonData.Setting.LvThumbnailWidth;
                    m_JsonMyScanProfile.m_ExInformationJson.ThumbnailHeight = JsonData.Setting.LvThumbnailHeight;
                    try
                    {
                        // Version and device details are optional: if a lookup throws, the fields
                        // not yet set keep their defaults and the scan still runs.
                        m_JsonMyScanProfile.m_ExInformationJson.TWAINVersion = m_Scanner.m_ScannerList[m_SelectKeyString].m_STATUS.m_TwainVer;
                        m_JsonMyScanProfile.m_ExInformationJson.DriverVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(m_Scanner.m_ScannerList[m_SelectKeyString].m_REG.DRIVERPATH).FileVersion;
                        m_JsonMyScanProfile.m_ExInformationJson.REG_DeviceID = m_Scanner.m_ScannerList[m_SelectKeyString].m_REG.DeviceID;
                    }
                    catch (Exception) { }

                    m_Scanner.m_ScannerList[m_SelectKeyString].m_STATUS.m_Scanning = true;
                    MyPublic.StartScan2(ref m_JsonMyScanProfile);
                    m_Scanner.m_ScannerList[m_SelectKeyString].m_STATUS.m_Scanning = false;
                    // After the scan the document list is read back from its file, replacing
                    // JsonData.UserDocument with the file's current contents.
                    JsonData.UserDocument = JsonConvert.DeserializeObject<JsonUserDocument>(System.IO.File.ReadAllText(JsonData.Config.UserDocumentFile));
                }));
                m_ScanThread.Start();

                // ShowDialog blocks the UI thread while the worker runs; Join then waits for the
                // worker in case the dialog closes first, so the report below reads finished
                // results.
                FormV2_ScanInfo m_FormV2_ScanInfo = new FormV2_ScanInfo();
                m_FormV2_ScanInfo.m_JsonProfileItem = MyPublic.GetProfile(JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select], m_JsonProfileItem.RandomCode);
                m_FormV2_ScanInfo.ShowDialog();
                m_ScanThread.Join();

                if (m_JsonMyScanProfile.m_ScanReportJson.PluginItems.Count > 0)
                {
                    FormV2_PluginReport m_FormV2_PluginReport = new FormV2_PluginReport();
                    m_FormV2_PluginReport.m_ScanReportJson = m_JsonMyScanProfile.m_ScanReportJson;
                    m_FormV2_PluginReport.ShowDialog(this);
                }

                // m_Error is not assigned above, so a confirmed scan ends here. The form closes
                // with OK, and the caller receives m_ScanJsonProfileItem and m_UpdateSearchData =
                // 1.
                if (string.IsNullOrEmpty(m_Error))
                {
                    m_UpdateSearchData = 1;
                    m_ScanJsonProfileItem = m_JsonProfileItem;

                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the whole profile set in the same indented UTF-16 form as the other saves.
        /// </summary>
        private void UpdateDefaultSetting()     // 更新預設參數
        {
            //存檔
            System.IO.File.WriteAllText(JsonData.Config.UserProfilesFile, JsonConvert.SerializeObject(JsonData.UserProfile, Newtonsoft.Json.Formatting.Indented), System.Text.Encoding.Unicode);
        }
        /// <summary>
        /// Returns the function button count of the selected scanner; an unknown protocol or any
        /// exception gives 0, which hides every function button in LoadData.
        /// </summary>
        private byte GetDeviceSupportButtonNumber()     //取得支援最大按鍵的數量
        {
            byte m_Rel = 0;
            try
            {
                if (m_Scanner.m_ScannerList[m_SelectKeyString].m_STATUS.m_DriverProtocolVer == 100)
                {
                    m_Rel = m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER100.m_SCANNERABILITYEX.ButtonNumber;
                }
                else if (m_Scanner.m_ScannerList[m_SelectKeyString].m_STATUS.m_DriverProtocolVer == 200)
                {
                    m_Rel = m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER200.m_DEVICEABILITY_VER200.ButtonFunctionNumber;
                }
                else
                {
                    m_Rel = 0;
                }
            }
            catch (Exception) { }
            return m_Rel;
        }
        /// <summary>
        /// Refreshes every BT button from the selected model: a bound profile fills text, image,
        /// Tag and tooltip, and an unbound button is reset. The hotkeys, drag and right-click edit
        /// all test the Tag set here, so it must run after every change of button numbers.
        /// </summary>
        private void LoadButtonData()   //取得按鈕資料
        {
            foreach (Control item in flowLayoutPanel2.Controls)
            {
                try
                {
                    if ((item.GetType() == typeof(Button)) && (item.Name.IndexOf("BT") != -1))
                    {
                        #region 自訂物件
                        // "BT3" gives "3", which is compared as a string with each profile's
                        // ButtonNumber.
                        string m_ButtonNumber = (item as Button).Name.Replace("BT", "");
                        bool m_Key = false;
                        if (!string.IsNullOrEmpty(m_ButtonNumber))
                        {
                            foreach (JsonProfileItem profile in JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items)
                            {
                                // The first profile with that number wins; for example a profile
                                // named Receipts with ButtonNumber "3" turns BT3's text into "3.
                                // Receipts".
                                if (profile.ButtonNumber == m_ButtonNumber)
                                {
                                    (item as Button).Text = string.Format("{0}. {1}", profile.ButtonNumber, profile.Name);
                                    MyImgDescript m_ImgDescript = new MyImgDescript();
                                    // The icon is scaled to BT1's size less 25 pixels each way, 73
                                    // × 36 for the 98 × 61 buttons from LoadData. A missing image
                                    // file leaves the button's previous image in place.
                                    if (System.IO.File.Exists(profile.BaseSetting.ImageFile)) (item as Button).Image = MyPublic.GetFileImage(profile.BaseSetting.ImageFile, "", ref m_ImgDescript, null, BT1.Width - 25, BT1.Height - 25);
                                    (item as Button).Tag = profile;
                                    m_Key = true;

                                    // The tooltip lists the name, a blank line, then image mode,
                                    // resolution, paper size, scan side and output path, one per
                                    // line, with the coded values passed through
                                    // MyPublic.ConvertLanguage.
                                    StringBuilder m_StringBuilder = new StringBuilder();
                                    m_StringBuilder.Append(profile.Name);
                                    m_StringBuilder.Append(Environment.NewLine);
                                    m_StringBuilder.Append(Environment.NewLine);
                                    m_StringBuilder.Append(MyPublic.ConvertLanguage("ImageMode", profile.BaseSetting.OutputImageMode));
                                    m_StringBuilder.Append(Environment.NewLine);
                                    m_StringBuilder.Append(profile.BaseSetting.ImageResolution);
                                    m_StringBuilder.Append(Environment.NewLine);
                                    m_StringBuilder.Append(MyPublic.ConvertLanguage("PaperSize", profile.BaseSetting.PaperSize));
                                    m_StringBuilder.Append(Environment.NewLine);
                                    m_StringBuilder.Append(MyPublic.ConvertLanguage("ScanSide", profile.BaseSetting.ScanSide));
                                    m_StringBuilder.Append(Environment.NewLine);
                                    m_StringBuilder.Append(profile.BaseSetting.OutputPath);

                                    toolTip.SetToolTip(item, m_StringBuilder.ToString());
                                    break;
                                }
                            }
                        }
                        // Unbound buttons show the translated word for Function, a period and the
                        // number with no space, and lose their image and Tag, so they can no
                        // longer be dragged, edited or started by a digit key.
                        if (!m_Key)
                        {
                            (item as Button).Text = string.Format("{0}.{1}", MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Function"), m_ButtonNumber);
                            (item as Button).Image = null;
                            (item as Button).Tag = null;
                            toolTip.SetToolTip(item, (item as Button).Text);
                        }
                        #endregion
                    }
                }
                catch (Exception) { }
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Draws a 150 x 150 QR code of the profile's RandomCode at (200, 200) on the A4.tif
        /// template. The profile name goes in a 150 x 300 box below it, starting at y = 350. If the
        /// template is missing nothing is saved and no message is shown; if drawing or saving
        /// fails, the error is shown.
        /// </summary>
        private void CreateA4PatchCode_Click(object sender, EventArgs e)
        {

            // Only a menu item whose Tag is the string "A4" does anything here.
            if ((sender as ToolStripMenuItem).Tag.ToString() == "A4")
            {
                try
                {
                    Size m_PatchCodeSize = new Size(150, 150);
                    Point m_PatchCodePosition = new Point(200, 200);
                    System.Windows.Forms.SaveFileDialog m_SaveDlg = new SaveFileDialog();
                    m_SaveDlg.Filter = "BMP File|*.bmp";
                    m_SaveDlg.Title = JsonData.Config.ApName;
                    m_SaveDlg.FileName = "A4_Print";
                    if (m_SaveDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        LibImageProcess.MyImageProcess myimageprocess = new LibImageProcess.MyImageProcess();
                        // The QR code encodes the profile's RandomCode, the same code StartScan
                        // and the button bindings use to find the profile.
                        using (System.Drawing.Bitmap m_PatchCode = myimageprocess.QRcodeCreate(m_PatchCodeSize.Width, m_PatchCodeSize.Height, ((JsonProfileItem)contextMenuStrip1.Tag).RandomCode))
                        {
                            string m_A4 = System.IO.Path.Combine(JsonData.Config.DefaultPatchCodePath, "A4.tif");
                            if (System.IO.File.Exists(m_A4))
                            {
                                try
                                {
                                    using (System.Drawing.Bitmap m_PaperImage = new System.Drawing.Bitmap(m_A4))
                                    {
                                        // GDI+ cannot create a Graphics object on an indexed pixel
                                        // format. An indexed template (1-bit, 4-bit or 8-bit) is
                                        // therefore drawn onto a 32-bit copy first.
                                        if ((m_PaperImage.PixelFormat & System.Drawing.Imaging.PixelFormat.Indexed) != 0)
                                        {
                                            // The copy has the template's pixel size; the template
                                            // is drawn onto it at 1:1 first, then the code and the
                                            // name on top, and the copy is what gets saved.
                                            using (System.Drawing.Bitmap m_PaperCopy = new System.Drawing.Bitmap(m_PaperImage.Width, m_PaperImage.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb))
                                            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(m_PaperCopy))
                                            {
                                                graphics.DrawImage(m_PaperImage, new Rectangle(0, 0, m_PaperImage.Width, m_PaperImage.Height), 0, 0, m_PaperImage.Width, m_PaperImage.Height, GraphicsUnit.Pixel);
                                                graphics.DrawImage(m_PatchCode, new System.Drawing.RectangleF(m_PatchCodePosition.X, m_PatchCodePosition.Y, m_PatchCodeSize.Width, m_PatchCodeSize.Height));

                                                System.Drawing.Font m_TextFont = new System.Drawing.Font(SystemFonts.DefaultFont.Name, 14, System.Drawing.FontStyle.Regular);
                                                SizeF m_MessageStringSize = graphics.MeasureString(((JsonProfileItem)contextMenuStrip1.Tag).Name, m_TextFont);
                                                // The name box is 150 wide and 300 tall starting at
                                                // (200, 350); long names wrap, and text that still
                                                // overflows ends in an ellipsis.
                                                TextRenderer.DrawText(graphics, ((JsonProfileItem)contextMenuStrip1.Tag).Name, m_TextFont, new System.Drawing.Rectangle(m_PatchCodePosition.X, m_PatchCodePosition.Y + m_PatchCodeSize.Height, m_PatchCodeSize.Width, m_PatchCodeSize.Height * 2), Color.Black, TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                                                m_TextFont.Dispose();
                                                // Output is BMP under the chosen name, whatever the
                                                // template's own format.
                                                m_PaperCopy.Save(m_SaveDlg.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                                            }
                                        }
                                        else
                                        {
                                            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(m_PaperImage))
                                            {
                                                graphics.DrawImage(m_PatchCode, new System.Drawing.RectangleF(m_PatchCodePosition.X, m_PatchCodePosition.Y, m_PatchCodeSize.Width, m_PatchCodeSize.Height));
                                                System.Drawing.Font m_TextFont = new System.Drawing.Font(SystemFonts.DefaultFont.Name, 14, System.Drawing.FontStyle.Regular);
                                                SizeF m_MessageStringSize = graphics.MeasureString(((JsonProfileItem)contextMenuStrip1.Tag).Name, m_TextFont);
                                                TextRenderer.DrawText(graphics, ((JsonProfileItem)contextMenuStrip1.Tag).Name, m_TextFont, new System.Drawing.Rectangle(m_PatchCodePosition.X, m_PatchCodePosition.Y + m_PatchCodeSize.Height, m_PatchCodeSize.Width, m_PatchCodeSize.Height * 2), Color.Black, TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                                                m_TextFont.Dispose();
                                            }
                                            // The template file is only read; the drawing lives in
                                            // the in-memory bitmap, which is saved under the
                                            // chosen name.
                                            m_PaperImage.Save(m_SaveDlg.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                                        }
                                    }

                                }
                                catch (Exception ex) { MessageBox.Show(ex.Message, JsonData.Config.ApName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); }
                            }

                        }
                    }
                }
                catch (Exception) { }
            }
            
        }

    }
}
