extern alias ocr;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LibMyType;
using Xunit;
using MyKernel = ocr::PaperAirX.MyKernel;

namespace PaperAirX.Tests
{
    /// <summary>
    /// MyPlugin and MyKernel.DoPlugin with the plug-in stand-in (stubs/native/plugin.c), which logs its calls in its setting file.
    /// </summary>
    public class PluginTests
    {
        private static readonly string m_Dll = Path.Combine(Path.GetDirectoryName(typeof(PluginTests).Assembly.Location), "libplugin.so");
        private readonly string m_Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly string m_Setting;
        private readonly JsonUserPluginItem m_Item;

        public PluginTests()
        {
            m_Setting = Path.Combine(m_Dir, "setting.dat");
            // The library appends one line per call to this file, so its lines show which calls
            // were made.
            File.WriteAllText(m_Setting, "");
            m_Item = new JsonUserPluginItem { DllPath = m_Dll, SettingFilePath = m_Setting };
        }

        private string Touch(string name)
        {
            string path = Path.Combine(m_Dir, name);
            File.WriteAllText(path, name);
            return path;
        }

        [Fact]
        public void OpenSetupDialog_CallsThePropertyDialog()
        {
            MyPlugin plugin = new MyPlugin();
            Assert.True(plugin.Init(m_Dll));
            plugin.LCID = 1028;
            // The LCID set above reaches the dialog and is logged as "PropertyDialog 1028".
            Assert.Equal(MyPluginBase.PR_DIALOG_OK, plugin.OpenSetupDialog(m_Setting));
            plugin.Free();
            Assert.Equal(new[] { "PropertyDialog 1028" }, File.ReadAllLines(m_Setting));
        }

        [Fact]
        public void PreProcess_CallsThePreProcessExport()
        {
            MyPlugin plugin = new MyPlugin();
            Assert.True(plugin.Init(m_Dll));
            Assert.True(plugin.PreProcess(m_Setting));
            plugin.Free();
            // No LCID was set, so 1033 is passed.
            Assert.Equal(new[] { "PreProcess 1033" }, File.ReadAllLines(m_Setting));
        }

        [Fact]
        public void TwoPlugins_EachCallsItsOwnLibrary()
        {
            string a = Path.Combine(m_Dir, "a.dll"), b = Path.Combine(m_Dir, "b.dll");
            // Two copies of the same library under different names. The icon path follows the file
            // name (a.dll gives a.png), which shows each instance calls its own copy.
            File.Copy(m_Dll, a);
            File.Copy(m_Dll, b);
            MyPlugin first = new MyPlugin(), second = new MyPlugin();
            Assert.True(first.Init(a));
            Assert.True(second.Init(b));
            first.LCID = 1033;
            // Read before Free.
            string icon = first.PluginInfo.IconFile;
            first.Free();
            second.Free();
            Assert.Equal(Path.Combine(m_Dir, "a.png"), icon);
        }

        [Fact]
        public void Init_ALibraryWithoutInitializeOrRelease_IsRefused()
        {
            // A library without these exports is refused at Init.
            Assert.False(new MyPlugin().Init(Path.Combine(Path.GetDirectoryName(m_Dll), "libdwmapi.so")));
        }

        [Fact]
        public void DoPlugin_HandsTheFilesOver_InTheLanguageAsked_AndReportsTheFailure()
        {
            string a = Touch("a.jpg"), b = Touch("b.pdf");
            // The language argument picks the plug-in name: "1028" here, "1033" below.
            Assert.True(MyKernel.DoPlugin(new List<string> { a, b }, m_Item, "1028", out string name, out string msg));
            Assert.Equal(("檔案清單外掛", ""), (name, msg));
            // Each file is handed over in list order.
            Assert.Equal(new[] { "ProcessFiles " + a, "ProcessFiles " + b }, File.ReadAllLines(m_Setting));

            string gone = Path.Combine(m_Dir, "gone.jpg");
            // A missing file makes the call fail, with the path in the message.
            Assert.False(MyKernel.DoPlugin(new List<string> { gone }, m_Item, "1033", out name, out msg));
            Assert.Equal(("File List Plug-in", "File not found: " + gone), (name, msg));
        }

        [Fact]
        public void DoPlugin_Vid0638_GetsTheFirstFileNameEncryptedAfterTheSettingFile()
        {
            string a = Touch("a.jpg"), b = Touch("b.jpg");
            // Cleared in finally so that other tests do not run with this VID.
            Environment.SetEnvironmentVariable("PLUGIN_VID", "0638");
            try
            {
                Assert.True(MyKernel.DoPlugin(new List<string> { a, b }, m_Item, "1033", out string name, out string msg));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PLUGIN_VID", null);
            }
            // true lets Activator use a non-public constructor.
            object edc = Activator.CreateInstance(typeof(MyPlugin).Assembly.GetType("LibMyType.EDC"), true);
            string key = (string)edc.GetType().GetMethod("Encrypt").Invoke(edc, new object[] { a });
            Assert.NotEqual(a, key);
            // The key is logged first, each character as four hex digits, e.g. 'A' (65) gives
            // "0041". The files follow in order.
            Assert.Equal(new[] { "Key " + string.Concat(key.Select(c => ((int)c).ToString("x4"))), "ProcessFiles " + a, "ProcessFiles " + b }, File.ReadAllLines(m_Setting));
        }
    }
}
