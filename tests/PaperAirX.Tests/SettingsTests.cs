using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LibLucene;
using LibMyType;
using Newtonsoft.Json;
using PaperAirX.V2;
using Xunit;
using static PaperAirX.Tests.PaperAirXStartTests;

namespace PaperAirX.Tests
{
    /// <summary>
    /// The settings dialog, the plug-in buttons and chooser (with the plug-in stand-in, which logs
    /// its calls in its setting file), and the dialogs and renderer that nothing opens.
    /// </summary>
    [Collection("PaperAirX start")]
    public class SettingsTests
    {
        [Fact]
        public void Settings_ANewLanguage_ReloadsTheWindowsTextsTheTreeAndThePlugins()
        {
            StartOnEmptyDataFolder();
            InstallPlugin();
            RunWindow(form =>
            {
                // Set up before the click, because the click opens the dialog with ShowDialog,
                // which blocks until it closes.
                OnDialog("FormV2_Options", d =>
                {
                    Field<ComboBox>(d, "comboBox1").SelectedValue = "zh-TW";
                    Field<Button>(d, "button1").PerformClick();
                });
                Raise(Field<PictureBox>(form, "pictureBox4"), "OnClick");
                Assert.Equal("搜尋", Field<Button>(form, "button3").Text);
                Assert.StartsWith("首頁", Field<TreeView>(form, "treeView1").Nodes[0].Text);
                Assert.Equal("檔案清單外掛", Field<FlowLayoutPanel>(form, "flowLayoutPanel1").Controls.Cast<Control>().Single().Text);
            });
            // Read from the file rather than memory, so the test proves the language was saved.
            Assert.Equal("zh-TW", JsonConvert.DeserializeObject<JsonSetting>(File.ReadAllText(JsonData.Config.SettingFile)).LanguageID);
        }

        [Fact]
        public void Settings_AnEmptyWorkFolderIsSaid_TheDialogStaysAndNothingIsSaved()
        {
            StartOnEmptyDataFolder();
            string saved = File.ReadAllText(JsonData.Config.SettingFile);
            string message = null;
            bool open = false;
            RunWindow(form =>
            {
                OnDialog("FormV2_Options", d =>
                {
                    Field<ComboBox>(d, "comboBox1").SelectedValue = "zh-TW";
                    Field<TextBox>(d, "textBox1").Text = "";
                    // Registered inside the dialog, because the message box only opens when
                    // button1 rejects the empty folder.
                    OnDialog("MessageBoxForm", box =>
                    {
                        message = Field<string>(box, "msgbox_text");
                        box.Close();
                    });
                    Field<Button>(d, "button1").PerformClick();
                    // Read after PerformClick returns, which is after the message box has closed.
                    open = d.Visible;
                    Field<Button>(d, "button2").PerformClick();
                });
                Raise(Field<PictureBox>(form, "pictureBox4"), "OnClick");
            });
            Assert.Equal("Invalid folder name.", message);
            Assert.True(open);
            // Compared with the file's text from before the window ran: any save would change it.
            Assert.Equal(saved, File.ReadAllText(JsonData.Config.SettingFile));
            Assert.Equal("en-US", JsonData.Setting.LanguageID);
        }

        [Fact]
        public void PluginButton_RunsThePluginOnTheSelectedFiles_AndShowsItsAnswer()
        {
            StartOnEmptyDataFolder();
            JsonUserPluginItem item = InstallPlugin();
            string a = Path.Combine(JsonData.Setting.WorkFolder, "a.jpg"), b = Path.Combine(JsonData.Setting.WorkFolder, "b.pdf");
            File.WriteAllText(a, "a");
            File.WriteAllText(b, "b");
            string caption = null;
            RunWindow(form =>
            {
                ListView list = Field<ListView>(form, "listView1");
                // The list draws item i with thumbnail i.
                list.LargeImageList = new ImageList { ImageSize = new Size(64, 64) };
                // The third item stays unselected, so its path must never reach the plug-in.
                foreach (string f in new[] { a, b, "not selected" })
                {
                    list.LargeImageList.Images.Add(new Bitmap(64, 64));
                    list.Items.Add(new ListViewItem(Path.GetFileName(f)) { Tag = new LuData { FilePath = f } });
                }
                list.Items[0].Selected = list.Items[1].Selected = true;
                OnDialog("MessageBoxForm", d =>
                {
                    caption = d.Text;
                    d.Close();
                });
                ((Button)Field<FlowLayoutPanel>(form, "flowLayoutPanel1").Controls[0]).PerformClick();
            });
            Assert.Equal("File List Plug-in", caption);
            Assert.Equal(new[] { "ProcessFiles " + a, "ProcessFiles " + b }, File.ReadAllLines(item.SettingFilePath));
        }

        [Fact]
        public void PluginChooser_TheProfileEditorsPluginListSetsUpThePluginInTheSettingsLanguage_AndSavesItsTick()
        {
            StartOnEmptyDataFolder();
            InstallPlugin();
            // Set only in memory; the chooser must read the language from here.
            JsonData.Setting.LanguageID = "zh-TW";
            JsonProfileItem profile = new JsonProfileItem { Name = "Receipts" };
            string text = null;
            OnUiThread(() =>
            {
                OnDialog("FormV2_Profile", editor =>
                {
                    Control row = Field<TableLayoutPanel>(editor, "tableLayoutPanel1").Controls.Cast<Control>().Single();
                    text = row.Controls.OfType<Label>().Single().Text;
                    row.Controls.OfType<Button>().Single().PerformClick();
                    // A left mouse-down on the row's label ticks the plug-in.
                    Raise(row.Controls.OfType<Label>().Single(), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    Field<Button>(editor, "button1").PerformClick();
                });
                // ShowDialog blocks, so the editor is driven by the OnDialog handler set up above.
                new FormV2_Profile(profile).ShowDialog();
            });
            Assert.Equal("File List Plug-in  (File List Plug-in)", text);
            // Single fails unless PluginID holds exactly the ticked plug-in's ID.
            JsonUserPluginItem ticked = JsonData.UserPlugin.Items.Single(i => profile.ScanToSetting.PluginID.SequenceEqual(new[] { i.ID }));
            Assert.Equal(new[] { "PropertyDialog 1028" }, File.ReadAllLines(ticked.SettingFilePath));
        }

        [Fact]
        public void DeepCopy_OfASettingOrAProfile_IsEditedWithoutTheOriginal()
        {
            JsonSetting setting = new JsonSetting();
            setting.OcrLanguage.Add("ENG");
            JsonSetting settingCopy = setting.DeepCopy();
            settingCopy.OcrLanguage.Add("DEU");
            // FileLink is a nested object, so it has to be copied as well.
            settingCopy.FileLink.PDF = "/usr/bin/xdg-open";
            Assert.Equal(new[] { "ENG" }, setting.OcrLanguage);
            Assert.Null(setting.FileLink.PDF);

            JsonProfileItem profile = new JsonProfileItem { Name = "A4" };
            profile.BaseSetting.FileFormat = "PDF";
            JsonProfileItem profileCopy = profile.DeepCopy();
            profileCopy.BaseSetting.FileFormat = "JPG";
            profileCopy.ScanToSetting.PluginID.Add("p1");
            Assert.Equal(("A4", "PDF", 0), (profileCopy.Name, profile.BaseSetting.FileFormat, profile.ScanToSetting.PluginID.Count));
        }

        [Fact]
        public void SelectOcrLanguage_ReturnsTheLanguageChosen()
        {
            StartOnEmptyDataFolder();
            OnUiThread(() =>
            {
                FormV2_SelectOcrLanguage d = new FormV2_SelectOcrLanguage();
                // Hooked to Shown because ShowDialog blocks until button1 closes the dialog.
                d.Shown += (s, e) =>
                {
                    Field<ComboBox>(d, "comboBox1").SelectedValue = "GERMAN";
                    Field<Button>(d, "button1").PerformClick();
                };
                Assert.Equal(DialogResult.OK, d.ShowDialog());
                Assert.Equal("GERMAN", d.m_SelectLanguage);
            });
        }

        [Fact]
        public void Areo_GrowsToItsSizeAtItsPlace_WithoutComposition()
        {
            OnUiThread(() =>
            {
                // It starts at 100x60, so reaching m_Size shows that it grew.
                FormV2_Areo a = new FormV2_Areo { m_Size = new Size(300, 200), m_Location = new Point(40, 30), Size = new Size(100, 60), StartPosition = FormStartPosition.Manual };
                a.Show();
                WaitFor(() => a.Size == a.m_Size);
                Assert.Equal((new Size(300, 200), new Point(40, 30)), (a.Size, a.Location));
                int painted = 0;
                a.Paint += (s, e) => painted++;
                using (Bitmap b = new Bitmap(a.Width, a.Height))
                {
                    a.DrawToBitmap(b, new Rectangle(Point.Empty, b.Size));
                    // The only Paint comes from DrawToBitmap, and the centre pixel is the plain
                    // back colour.
                    Assert.Equal((1, a.BackColor.ToArgb()), (painted, b.GetPixel(150, 100).ToArgb()));
                }
                a.Close();
            });
        }

        [Fact]
        public void TableRenderer_LaysOutDateFolderAndDocumentRows_AndSelectsTheFocusedOne()
        {
            StartOnEmptyDataFolder();
            LuData doc = new LuData { FilePath = "/data/Scans/report.pdf", FileName = "report.pdf", MetaData = "the yearly report", Tag = "tax", DocumentType = "invoice", LastWrite = "2024-01-02", RandomCode = "r1" };
            OnUiThread(() =>
            {
                using (Form f = new Form { Size = new Size(800, 600) })
                {
                    TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill };
                    f.Controls.Add(table);
                    f.Show();
                    MyTableLayoutPanelRenderer renderer = new MyTableLayoutPanelRenderer(null, table) { SelectItemEventCallback = delegate { } };
                    // A date header, a folder row and the document, in that order. "yearly" is a
                    // keyword to match, and "r1" is the RandomCode of the focused row.
                    renderer.DisplayTableLayout(new List<LuData> { new LuData { Type = "split", MetaData = "2024-01" }, new LuData { Type = "DocumentName", FileName = "Scans" }, doc }, new List<string> { "yearly" }, new List<string> { "r1" }, 2);
                    // Each kind of row has its own height: 25 for the date, 30 for the folder, 90
                    // for the document.
                    Assert.Equal(new[] { 25f, 30f, 90f }, table.RowStyles.Cast<RowStyle>().Select(r => r.Height));
                    Assert.Equal("2024-01", table.Controls[0].Controls[0].Text);
                    Assert.Equal("Scans", table.Controls[1].Controls.OfType<Label>().Single().Text);
                    Control row = table.Controls[2];
                    // The directory is FilePath without its file name, and tags and the document
                    // type get a leading "#".
                    Assert.Equal(new[] { "report.pdf", "/data/Scans", "#tax", "#invoice", "2024-01-02" }, row.Controls.OfType<Label>().Select(l => l.Text));
                    Assert.Equal("the yearly report", row.Controls.OfType<RichTextBox>().Single().Text);
                    Assert.Same(doc, table.Tag);
                    // The document is painted selected because its RandomCode "r1" was passed as
                    // focused.
                    Assert.Equal(MyPublic.HexToColor(JsonData.ActiveColorTemplate.SelectBackground), row.BackColor);

                    // Up selects the date header, Down the document again: the header is no longer
                    // painted selected.
                    renderer.DetectKeyDown(new KeyEventArgs(Keys.Up));
                    renderer.DetectKeyDown(new KeyEventArgs(Keys.Down));
                    Assert.Equal(MyPublic.HexToColor(JsonData.ActiveColorTemplate.DatePanel), table.Controls[0].BackColor);
                }
            });
        }

        [Fact]
        public void TableRenderer_AScanShowsItsThumbnail_ADoubleClickOpensItsFile_TheWheelStopsAtTheEnd()
        {
            string home = StartOnEmptyDataFolder();
            string scan = Path.Combine(home, "scan.jpg"), program = Path.Combine(home, "open.sh"), opened = Path.Combine(home, "opened");
            // An A4 page at 600 dpi: decoding it takes longer than building its row.
            using (Bitmap page = new Bitmap(4960, 7016))
            {
                page.Save(scan, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            // Running the script leaves a marker file, so the test can see that the file was
            // opened.
            File.WriteAllText(program, "#!/bin/sh\ntouch " + opened + "\n");
            // Without the execute bit the script cannot be run as a program.
            System.Diagnostics.Process.Start("chmod", "+x " + program).WaitForExit();
            List<LuData> rows = new List<LuData> { new LuData { FilePath = scan, FileName = "scan.jpg", MetaData = "", RandomCode = "r0" } };
            // Six more rows make the table taller than the 300-pixel form, so the last row needs
            // scrolling to reach. "r6" is the last of them.
            for (int i = 1; i < 7; i++)
            {
                rows.Add(new LuData { FilePath = program, FileName = "open.sh", MetaData = "", RandomCode = "r" + i });
            }
            OnUiThread(() =>
            {
                using (Form f = new Form { Size = new Size(800, 300) })
                {
                    TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill };
                    f.Controls.Add(table);
                    f.Show();
                    // As Windows Forms checks under a debugger: a window's control changed from
                    // another thread throws.
                    Control.CheckForIllegalCrossThreadCalls = true;
                    try
                    {
                        new MyTableLayoutPanelRenderer(null, table).DisplayTableLayout(rows, new List<string>(), new List<string> { "r6" }, 2);
                        PictureBox thumbnail = table.Controls[0].Controls.OfType<PictureBox>().Single();
                        // The thumbnail is decoded in the background and appears later. A
                        // cross-thread update would throw while the check is on.
                        WaitFor(() => thumbnail.AccessibleDescription != null);
                        Assert.Equal((new Size(4960, 7016), 4960), (thumbnail.Image?.Size, JsonConvert.DeserializeObject<MyImgDescript>(thumbnail.AccessibleDescription ?? "{}").Width));
                    }
                    finally
                    {
                        // The check is a static setting, so it is turned off again even when an
                        // assertion fails.
                        Control.CheckForIllegalCrossThreadCalls = false;
                    }

                    // Scrolling down on the last row, already at the end.
                    Raise(table.Controls[6].Controls.OfType<RichTextBox>().Single(), "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, -120));
                    Raise(table.Controls[6].Controls.OfType<PictureBox>().Single(), "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    // The program runs as a separate process, so the marker shows up some time
                    // after the double-click.
                    WaitFor(() => File.Exists(opened));
                    Assert.True(File.Exists(opened));
                }
            });
        }

        [Fact]
        public void PluginChooser_ARowTakenOutLeavesNoGap_ARowAddedGoesBelowTheOthers()
        {
            StartOnEmptyDataFolder();
            string icon = Path.Combine(JsonData.Config.ImagePath, "Logo.png");
            List<JsonUserPluginItem> items = new[] { "1", "2", "3", "4" }.Select(id => new JsonUserPluginItem { ID = id, Name = id, FileFormat = "4", PluginInfo = new PLUGIN_INFO { IconFile = icon, Name = id, SupportedFormat = 6 } }).ToList();
            OnUiThread(() =>
            {
                using (Form f = new Form { Size = new Size(800, 400) })
                {
                    // As the profile editor's plug-in list.
                    TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 1, Size = new Size(740, 300) };
                    table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
                    f.Controls.Add(table);
                    f.Show();
                    MyTableLayoutPanelRenderer2 renderer = new MyTableLayoutPanelRenderer2(null, table);
                    renderer.DisplayTableLayout(items.Take(3).ToList());
                    renderer.DeleteItem(items[1]);
                    renderer.AddItem(items[3]);
                    // Rows are 55 pixels apart: after "2" is deleted, "3" moves up to 55, and "4"
                    // is added below it at 110.
                    Assert.Equal(new[] { ("1", 0), ("3", 55), ("4", 110) }, table.Controls.Cast<Control>().OrderBy(c => c.Top).Select(c => (((JsonUserPluginItem)c.Tag).ID, c.Top)));
                }
            });
        }

        /// <summary>
        /// The plug-in stand-in installed in the plug-in folder as FileList.dll with its icon, found
        /// again, and set up as the user's plug-in under its own name.
        /// </summary>
        private static JsonUserPluginItem InstallPlugin()
        {
            string dll = Path.Combine(JsonData.Config.PluginDllPath, "FileList.dll");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libplugin.so"), dll);
            // The icon sits next to the library with the same name and a .png extension.
            File.Copy(Path.Combine(JsonData.Config.ImagePath, "Logo.png"), Path.ChangeExtension(dll, ".png"));
            MyPublic.ReLoadPlugins();
            // Single holds because the data folder starts empty, so this is the only plug-in.
            PLUGIN_INFO info = JsonData.Plugins.Items.Single().PluginInfo;
            JsonUserPluginItem item = new JsonUserPluginItem { ID = "1", Name = info.Name, DllPath = dll, SettingFilePath = Path.Combine(JsonData.Config.PluginSettingFilePath, "FileList.dat"), FileFormat = "4", PluginInfo = info };
            File.WriteAllText(item.SettingFilePath, "");
            JsonData.UserPlugin.Items.Add(item);
            return item;
        }

        /// <summary>
        /// Runs act, from the message loop, on the first form of that type name to show.
        /// </summary>
        private static void OnDialog(string typeName, Action<Form> act)
        {
            // A Windows Forms timer ticks only on the UI thread while a message loop runs, so it
            // still fires while the dialog's ShowDialog is blocking.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only a shown form counts, so a form that has been created but not yet shown, or
                // is already hidden, is passed over.
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.GetType().Name == typeName && o.Visible);
                if (f != null)
                {
                    // Stop before act: act may open a modal dialog whose message loop would tick
                    // this timer again and run act a second time.
                    timer.Stop();
                    act(f);
                }
            };
            timer.Start();
        }

        private static void Raise(Control c, string onEvent, EventArgs e = null)
        {
            // Only methods declared on Control are looked up, but Invoke still calls a subclass's
            // override. A null e becomes EventArgs.Empty, so mouse handlers need their
            // MouseEventArgs passed in.
            typeof(Control).GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e ?? EventArgs.Empty });
        }
    }
}
