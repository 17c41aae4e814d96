extern alias ocr;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using LibMyType;
using Microsoft.Win32;
using Newtonsoft.Json;
using PaperAirX.V2;
using Xunit;
using static PaperAirX.Tests.PaperAirXStartTests;
using MyKernel = ocr::PaperAirX.MyKernel;

namespace PaperAirX.Tests
{
    /// <summary>
    /// Scanning from the main window with the stand-in scanner (stubs/native/avscanner.c).
    /// </summary>
    [Collection("PaperAirX start")]
    public class ScanTests
    {
        private Exception m_Error;

        /// <summary>
        /// An empty data folder, the stand-in scanner, and a page with these words in its feeder.
        /// </summary>
        private static void Start(string words)
        {
            // The driver is registered before the data folder is set up.
            ScannerSetup.Program.Install(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libavscanner.so"));
            string home = StartOnEmptyDataFolder();
            string feeder = Directory.CreateDirectory(Path.Combine(home, "feeder")).FullName;
            using (Bitmap page = LibCSDKTests.Words(words))
            {
                page.Save(Path.Combine(feeder, "page1.jpg"), ImageFormat.Jpeg);
            }
            // The driver reads the page from this folder.
            Environment.SetEnvironmentVariable("AVSCANNER_FEEDER", feeder);
        }

        /// <summary>
        /// Runs act on the window's thread once a form of that type name shows.
        /// </summary>
        private void When(string typeName, Action<Form> act)
        {
            // A WinForms timer ticks on the thread that runs the message loop, so act runs on the
            // window's thread. It polls every 100 ms.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only visible forms count, so act does not run on a form that is still being
                // built.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible);
                if (form == null)
                {
                    return;
                }
                // Stopped before act, so the nested loop of a dialog opened by act cannot run it
                // again.
                timer.Stop();
                try
                {
                    act(form);
                }
                catch (Exception ex)
                {
                    // Only the first failure is kept. Closing the form lets the modal call return
                    // instead of hanging the test.
                    m_Error = m_Error ?? ex;
                    form.Close();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Raises the control's event through its On... method, then passes on what failed in the
        /// dialogs it opened.
        /// </summary>
        private void Raise(Control control, string handler, EventArgs e)
        {
            // The protected On... method runs synchronously; any modal dialog it opens has closed
            // when it returns.
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
            if (m_Error != null)
            {
                // The failure is rethrown on the calling thread, with the original as inner
                // exception.
                throw new Exception(m_Error.Message, m_Error);
            }
        }

        /// <summary>
        /// One left click at 0,0.
        /// </summary>
        private static MouseEventArgs Left => new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);

        private static PictureBox Tile(FormV2_FileManager form, string name) => Field<MyControlLib.pictureBoxControl>(form, name).pictureBox;

        private static List<JsonProfileItem> SavedProfiles() => JsonConvert.DeserializeObject<JsonUserProfile>(File.ReadAllText(JsonData.Config.UserProfilesFile)).ModelProfile[0].Items;

        /// <summary>
        /// The profile manager's tile (a MyPanel) of that profile.
        /// </summary>
        private static Control ProfileTile(Form manager, string name)
        {
            FlowLayoutPanel tiles = Field<FlowLayoutPanel>(manager, "flowLayoutPanel1");
            // Tiles may appear after the form shows, so wait for this one.
            WaitFor(() => tiles.Controls.Cast<Control>().Any(p => ((JsonProfileItem)p.Tag).Name == name));
            return tiles.Controls.Cast<Control>().Single(p => ((JsonProfileItem)p.Tag).Name == name);
        }

        /// <summary>
        /// What a tile reports to the manager: a press or drop (AddProfileEventCallback, with the
        /// button) or its delete (1) and edit (2) buttons (BtMenuEventCallback).
        /// </summary>
        private static void TileEvent(Control tile, string callback, object arg)
        {
            ((Delegate)tile.GetType().GetField(callback).GetValue(tile)).DynamicInvoke(tile.Tag, arg);
        }

        private void Edit(Action<Form> fill)
        {
            When("FormV2_Profile", editor =>
            {
                fill(editor);
                // button1 confirms the editor.
                Field<Button>(editor, "button1").PerformClick();
            });
        }

        [Fact]
        public void ScanButton_ProfileManagerAddsEditsAndScansWithAProfile_IntoItsFolder_TheWorkerMakesItsWordsFindable()
        {
            Start("INVOICE");
            // The scan starts the OCR worker from this path.
            JsonData.Config.PaperAirXOCR = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PaperAirXOCR.exe");
            string scans = JsonData.UserDocument.Items[1].Path;
            RunWindow(form =>
            {
                // lb0 has text once the window has loaded.
                WaitFor(() => Field<Label>(form, "lb0").Text != "");
                // Set up before the mouse-up below, which opens the manager modally and only
                // returns once it closes.
                When("FormV2_ProfileManager", manager =>
                {
                    Control add = ProfileTile(manager, "Add");
                    Edit(editor =>
                    {
                        Field<TextBox>(editor, "textBox1").Text = "Invoices";
                        Field<ComboBox>(editor, "comboBox1").SelectedItem = "MELROVIK";
                        Field<ComboBox>(editor, "comboBox2").SelectedIndex = 1;
                    });
                    // A left press on the Add tile opens the editor set up just above.
                    TileEvent(add, "AddProfileEventCallback", MouseButtons.Left);
                    JsonProfileItem added = SavedProfiles().Single(p => p.Name == "Invoices");
                    // The new profile writes to Items[1], the folder checked below, and has no
                    // type.
                    Assert.Equal(("MELROVIK", "Items[1]", scans, ""), (added.BaseSetting.FileFormat, added.BaseSetting.OutputPathJsonItem, added.BaseSetting.OutputPath, added.Type));

                    Control tile = ProfileTile(manager, "Invoices");
                    Edit(editor => Field<TextBox>(editor, "textBox3").Text = "Receipt");
                    TileEvent(tile, "BtMenuEventCallback", 2);
                    Assert.Equal("Receipt", SavedProfiles().Single(p => p.Name == "Invoices").TagSetting.Type);

                    // Answers the question the drop asks.
                    When("MessageBoxForm", ask => ask.DialogResult = DialogResult.Yes);
                    // A click on a tile drops it on itself; Mono gives that drop no data.
                    ((MyPanel)tile).MyDragDrop(tile, new DragEventArgs(null, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
                });
                // Returns only after the manager and the scan it started are done.
                Raise(Tile(form, "pictureBoxControl1"), "OnMouseUp", Left);

                string document = Assert.Single(Directory.GetFiles(scans, "*.melrovik"));
                // After the scan the tree selects the node of the output folder.
                Assert.Equal("Items[1]", Field<TreeView>(form, "treeView1").SelectedNode.Tag);
                LibLucene.LuData page = Assert.Single(MyKernel.SearchData(new List<string> { "FilePath[" + scans + "]" }, JsonData.Config.dbPath));
                // Status "ocr" marks a page the worker has not recognised yet.
                Assert.Equal(("ocr", "Receipt"), (page.Status, page.DocumentType));
                Assert.True(File.Exists(Path.Combine(JsonData.Config.ScanDataThumbnail, page.RandomCode)));
                // The OCR worker, started by the scan, recognises the queued copy.
                for (int i = 0; i < 6 && MyKernel.SearchData(new List<string> { "invoice" }, JsonData.Config.dbPath).Count == 0; i++)
                {
                    WaitFor(() => MyKernel.SearchData(new List<string> { "invoice" }, JsonData.Config.dbPath).Count > 0);
                }
                Assert.Equal(document, Assert.Single(MyKernel.SearchData(new List<string> { "invoice" }, JsonData.Config.dbPath)).FilePath);
            });
        }

        [Fact]
        public void ProfileManager_BindsAButton_DeletesAProfile_TheButtonsWindowMessageScansWithTheBoundProfile()
        {
            Start("RECEIPT");
            string documents = JsonData.UserDocument.Items[0].Path;
            RunWindow(form =>
            {
                WaitFor(() => Field<Label>(form, "lb0").Text != "");
                List<JsonProfileItem> profiles = JsonData.UserProfile.ModelProfile[0].Items;
                foreach (string name in new[] { "Receipts", "Old" })
                {
                    // Copies of the first profile, with JPG output.
                    JsonProfileItem item = MyPublic.CloneJson(profiles[0]);
                    (item.Type, item.Name, item.RandomCode, item.Thumbnail, item.BaseSetting.FileFormat) = ("", name, name, Path.Combine(JsonData.Config.UserProfilesThumbnail, name), "JPG");
                    profiles.Add(item);
                }
                When("FormV2_ProfileManager", manager =>
                {
                    Control receipts = ProfileTile(manager, "Receipts");
                    using (MyPanel bare = new MyPanel())
                    {
                        // A panel built only from the profile data must show its name first.
                        bare.SetExternData((JsonProfileItem)receipts.Tag);
                        Assert.StartsWith("Receipts", Field<RichTextBox>(bare, "richTextBox").Text);
                    }
                    // A right press opens the manager's context menu.
                    TileEvent(receipts, "AddProfileEventCallback", MouseButtons.Right);
                    ContextMenuStrip menu = Field<ContextMenuStrip>(manager, "contextMenuStrip1");
                    // The submenu with four items lists the buttons; its second item binds button
                    // 2.
                    menu.Items.OfType<ToolStripMenuItem>().Single(i => i.DropDownItems.Count == 4).DropDownItems[1].PerformClick();
                    menu.Close();
                    Assert.Equal("2", SavedProfiles().Single(p => p.Name == "Receipts").ButtonNumber);

                    // Confirms the delete.
                    When("MessageBoxForm", ask => ask.DialogResult = DialogResult.Yes);
                    Control old = ProfileTile(manager, "Old");
                    TileEvent(old, "BtMenuEventCallback", 1);
                    Assert.DoesNotContain(SavedProfiles(), p => p.Name == "Old");
                    // button1 closes the manager.
                    Field<Button>(manager, "button1").PerformClick();
                });
                Raise(Tile(form, "pictureBoxControl1"), "OnMouseUp", Left);

                // Scanner 0 ("...\0000" in the still-image class), button 2.
                Message message = Message.Create(form.Handle, (int)JsonData.Event.RWID, (IntPtr)0, (IntPtr)2);
                // WndProc is protected, so the message is passed in by reflection.
                typeof(FormV2_FileManager).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { message });

                // The file name starts with Scan_ and takes the profile's JPG format.
                string document = Assert.Single(Directory.GetFiles(documents, "Scan_*.jpg"));
                Assert.Equal(document, Assert.Single(MyKernel.SearchData(new List<string> { "receipt" }, JsonData.Config.dbPath)).FilePath);
            });
        }

        [Fact]
        public void QuickScan_CtrlPressPicksTheDevice_APressScansWithItsDefaultProfile()
        {
            // A second device in the same class, at index 0001.
            const string second = @"SYSTEM\CurrentControlSet\Control\Class\{6bdd1fc6-810f-11d0-bec7-08002be2092f}\0001";
            Start("MEMO");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(second))
            {
                key.SetValue("DriverDesc", "Second Scanner");
                key.SetValue("DeviceID", @"USB\VID_1234&PID_5678\AVS0001234");
                key.SetValue("DRIVERPATH", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libavscanner.so"));
            }
            // 0x11 is the Ctrl key; 0x80 in its state byte marks it as pressed.
            byte[] keys = KeyStateTable();
            try
            {
                RunWindow(form =>
                {
                    WaitFor(() => Field<Label>(form, "lb0").Text != "");
                    When("FormV2_SelectDevice", select =>
                    {
                        ListBox devices = Field<ListBox>(select, "listBox1");
                        devices.SelectedIndex = devices.Items.Cast<string>().ToList().FindIndex(d => d.StartsWith("Second Scanner"));
                        Field<Button>(select, "button1").PerformClick();
                    });
                    keys[0x11] = 0x80;
                    Raise(Tile(form, "pictureBoxControl3"), "OnMouseDown", Left);
                    // Ctrl is released before the second press, which must scan rather than pick a
                    // device.
                    keys[0x11] = 0;
                    Assert.Equal("Second Scanner", JsonData.UIData.SelectModelName);

                    Raise(Tile(form, "pictureBoxControl3"), "OnMouseDown", Left);
                    Assert.Equal("Second Scanner", JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].ModelName);
                    Assert.Single(Directory.GetFiles(JsonData.UserDocument.Items[0].Path, "Scan_*.pdf"));
                });
            }
            finally
            {
                // Released again even on failure.
                keys[0x11] = 0;
                Registry.LocalMachine.DeleteSubKeyTree(second);
            }
            // Dialog failures caught by When also fail the test here.
            Assert.Null(m_Error);
        }

        [Fact]
        public void StartScan2_RunsTheScanToPlugins_AndWithoutPaperWritesNothing()
        {
            Start("RECEIPT");
            string folder = Directory.CreateDirectory(Path.Combine(JsonData.Setting.WorkFolder, "Out")).FullName;
            // The setting file is kept outside "Out", so that folder holds only scan output.
            JsonUserPluginItem plugin = new JsonUserPluginItem { ID = "p1", DllPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libplugin.so"), SettingFilePath = Path.Combine(folder, "..", "plugin.dat") };
            File.WriteAllText(plugin.SettingFilePath, "");
            JsonModelProfile model = new JsonModelProfile { ModelName = ScannerSetup.Program.DriverDesc };
            model.Items.Add(new JsonProfileItem { RandomCode = "r1", Name = "Receipts" });
            (model.Items[0].BaseSetting.FileFormat, model.Items[0].BaseSetting.FileName, model.Items[0].BaseSetting.OutputPath) = ("JPG", "Scan", folder);
            model.Items[0].BaseSetting.OcrLanguage.Add("LANG_ENG");
            model.Items[0].ScanToSetting.PluginID.Add("p1");
            JsonUserPlugin userPlugin = new JsonUserPlugin();
            userPlugin.Items.Add(plugin);
            JsonMyScanProfile scan = new JsonMyScanProfile { m_JsonSetting = JsonData.Setting, m_JsonModelProfile = model, m_JsonUserDocument = JsonData.UserDocument, m_RandomCode = "r1", m_APID = "5566", m_JsonUserPlugin = userPlugin, m_ExInformationJson = new MyType.JsonExInformation { ThumbnailWidth = 64, ThumbnailHeight = 64 } };

            // ref passes back the reports read below.
            MyPublic.StartScan2(ref scan);

            Assert.Equal((1, "S_SUCCESS"), (scan.m_JsonEndScanReport.outFileCount, scan.m_JsonEndScanReport.outLastError));
            string document = Assert.Single(Directory.GetFiles(folder));
            MyType.ScanReportPluginItem report = Assert.Single(scan.m_ScanReportJson.PluginItems);
            Assert.Equal(("File List Plug-in", ""), (report.Name, report.Message));
            Assert.Equal(new[] { "ProcessFiles " + document }, File.ReadAllLines(plugin.SettingFilePath));
            Assert.True(File.Exists(Path.Combine(JsonData.Config.ScanDataThumbnail, Assert.Single(MyKernel.SearchData(new List<string> { "receipt" }, JsonData.Config.dbPath)).RandomCode)));

            Environment.SetEnvironmentVariable("AVSCANNER_FEEDER", Directory.CreateDirectory(Path.Combine(folder, "..", "empty")).FullName);
            // A fresh report, so the counts below come from the second run only.
            scan.m_JsonEndScanReport = new JsonEndScanReport();
            MyPublic.StartScan2(ref scan);
            // An empty feeder gives no pages and no plug-in calls.
            Assert.Equal((0, "S_NO_PAPER_IN_ADF"), (scan.m_JsonEndScanReport.outFileCount, scan.m_JsonEndScanReport.outLastError));
            Assert.Empty(scan.m_ScanReportJson.PluginItems);
            // Only the first scan's file is there.
            Assert.Single(Directory.GetFiles(folder));
        }
    }
}
