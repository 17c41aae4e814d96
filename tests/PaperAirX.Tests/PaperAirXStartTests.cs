using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LibMyType;
using Newtonsoft.Json;
using PaperAirX.V2;
using Xunit;

namespace PaperAirX.Tests
{
    /// <summary>
    /// Program.Setup and the main window change the process-wide JsonData and LogWriter, so these
    /// tests run alone.
    /// </summary>
    [CollectionDefinition("PaperAirX start", DisableParallelization = true)]
    public class PaperAirXStartCollection
    {
    }

    [Collection("PaperAirX start")]
    public class PaperAirXStartTests
    {
        /// <summary>
        /// A new, empty application-data folder (Mono takes it from XDG_CONFIG_HOME), then the
        /// program's own setup.
        /// </summary>
        internal static string StartOnEmptyDataFolder()
        {
            string home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            Program.Setup();
            // Closing the window ends every process of the OCR worker's name; a name of its own
            // keeps that to this test's stand-in worker.
            JsonData.Config.PaperAirXOCR = Path.Combine(home, "ocr" + Path.GetRandomFileName().Substring(0, 8) + ".exe");
            return home;
        }

        [Fact]
        public void Setup_FirstStartCreatesTheDataFolder_LaterStartsKeepTheUsersFiles()
        {
            string home = StartOnEmptyDataFolder();

            JsonConfig c = JsonData.Config;
            Assert.Equal(Path.Combine(home, "Melrovik", "PaperAir"), c.AppDataPath);
            Assert.True(Directory.Exists(c.ImportFiles) && Directory.Exists(c.dbPath) && Directory.Exists(JsonData.Setting.WorkFolder));
            Assert.StartsWith(c.AppDataPath, JsonData.UserDocument.Items[0].Path);
            Assert.Equal(new[] { "My Documents", "Scans" }, JsonData.UserDocument.Items.Select(i => i.Name));
            Assert.Equal("Home", MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Home"));
            Assert.Equal("Default", JsonData.ActiveColorTemplate.Name);
            Assert.InRange(JsonData.Event.RWID, 0xC000u, 0xFFFFu);
            // The OCR worker reads the config file and, through it, the settings.
            JsonConfig written = JsonConvert.DeserializeObject<JsonConfig>(File.ReadAllText(c.ConfigFile));
            Assert.Equal(c.SettingFile, written.SettingFile);
            Assert.Equal(c.ScanDataPoolPath, written.ScanDataPoolPath);

            JsonData.UserDocument.Items.RemoveAt(1);
            File.WriteAllText(c.UserDocumentFile, JsonConvert.SerializeObject(JsonData.UserDocument), Encoding.Unicode);
            Program.Setup();
            Assert.Single(JsonData.UserDocument.Items);
        }

        [Fact]
        public void Window_ShowsHomeAndTheShippedFolders_TakesUpTheScanner_ClosingStopsTheOcrWorkerAndSavesTheUIData()
        {
            ScannerSetup.Program.Install(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libavscanner.so"));
            StartOnEmptyDataFolder();
            File.Delete(JsonData.Config.UIDataFile);
            // A worker that the command line names as PaperAirXOCR names it, as "mono PaperAirXOCR.exe" does.
            File.Copy("/bin/sleep", JsonData.Config.PaperAirXOCR);
            Process ocr = Process.Start(JsonData.Config.PaperAirXOCR, "60");

            RunWindow(form =>
            {
                TreeView tree = Field<TreeView>(form, "treeView1");
                Assert.Single(tree.Nodes);
                Assert.Equal("Home", tree.Nodes[0].Text);
                Assert.Same(tree.Nodes[0], tree.SelectedNode);
                Assert.Collection(tree.Nodes[0].Nodes.Cast<TreeNode>(), n => Assert.StartsWith("My Documents ", n.Text), n => Assert.StartsWith("Scans ", n.Text));
                Assert.True(Field<bool>(form, "m_LoadFormFinish"));
                // The scanner list is read in the background, then the quick-scan tile names the device.
                Label quickScanDevice = Field<Label>(form, "lb0");
                WaitFor(() => quickScanDevice.Text != "");
                Assert.Equal("AV Stand-in Scanner", quickScanDevice.Text);
            });

            // The scanner, new to this data folder, got the default profiles under its driver's name.
            Assert.Equal(ScannerSetup.Program.DriverDesc, JsonData.UserProfile.ModelProfile.Single().ModelName);
            Assert.True(ocr.WaitForExit(5000));
            Assert.True(File.Exists(JsonData.Config.UIDataFile));
        }

        [Fact]
        public void Window_CtrlHeldAtStart_DefersTheLoadUntilReleased()
        {
            StartOnEmptyDataFolder();
            // Ctrl held on the display's keyboard before the window exists, as a hand holds it. The
            // display forgets it when its last client leaves: this process stays one.
            _ = Screen.PrimaryScreen;
            Xdotool("keydown ctrl");
            try
            {
                RunWindow(form =>
                {
                    Assert.False(Field<bool>(form, "m_LoadFormFinish"));
                    Xdotool("keyup ctrl");
                    WaitFor(() => Field<bool>(form, "m_LoadFormFinish"));
                    Assert.True(Field<bool>(form, "m_LoadFormFinish"));
                });
            }
            finally
            {
                Xdotool("keyup ctrl");
            }
        }

        private static void Xdotool(string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
            {
                p.WaitForExit();
            }
        }

        /// <summary>
        /// Opens the main window on an STA thread with its own message loop, runs check 1.5 s
        /// after it is shown, then closes it.
        /// </summary>
        internal static void RunWindow(Action<FormV2_FileManager> check)
        {
            OnUiThread(() =>
            {
                Exception error = null;
                FormV2_FileManager form = new FormV2_FileManager();
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 1500 };
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    try
                    {
                        check(form);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                        // A failed step may leave the window disabled, which Mono does not close.
                        form.Enabled = true;
                    }
                    form.Close();
                };
                form.Shown += (s, e) => timer.Start();
                Application.Run(form);
                if (error != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
                }
            });
        }

        /// <summary>
        /// Runs act on an STA thread of its own and throws what it threw.
        /// </summary>
        internal static void OnUiThread(Action act)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    act();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
        }

        /// <summary>
        /// Lets the window's message loop run until done holds, for at most 5 s.
        /// </summary>
        internal static void WaitFor(Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        internal static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Mono's X11 driver answers Control.ModifierKeys from this table of key states.
        /// </summary>
        internal static byte[] KeyStateTable()
        {
            Keys initialisesTheDriver = Control.ModifierKeys;
            Type x11 = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            object keyboard = x11.GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            return (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keyboard);
        }
    }
}
