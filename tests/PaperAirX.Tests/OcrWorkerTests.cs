extern alias ocr;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LibFileFormat;
using LibMyType;
using Newtonsoft.Json;
using Xunit;
using MyKernel = ocr::PaperAirX.MyKernel;

namespace PaperAirX.Tests
{
    /// <summary>
    /// Tests in this collection share the static JsonData.Config and run one after another.
    /// </summary>
    [Collection("JsonData")]
    public class OcrWorkerTests
    {
        /// <summary>
        /// The worker's Main, called in this process with the arguments a start would pass.
        /// </summary>
        private static readonly MethodInfo m_Main = typeof(ocr::PaperAirXOCR.Form1).Assembly.EntryPoint;

        [Fact]
        public void ConfigStart_RecognisesQueuedPages_KeepsTypeAndTag_AndEmptiesThePool()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            JsonConfig config = new JsonConfig { dbPath = Path.Combine(dir, "db"), ScanDataPoolPath = Directory.CreateDirectory(Path.Combine(dir, "pool")).FullName, SettingFile = Path.Combine(dir, "setting.json") };
            File.WriteAllText(config.SettingFile, JsonConvert.SerializeObject(new JsonSetting()));
            string configFile = Path.Combine(dir, "config.json");
            File.WriteAllText(configFile, JsonConvert.SerializeObject(config));
            // Set here as well, for the MyKernel calls made in this process.
            JsonData.Config = config;

            string document = Path.Combine(dir, "scan" + MyFileFormat.FileExt);
            FileListInfo head = new FileListInfo { RealFilePath = document };
            head.Items.Add(new MyFileInfo { RandomCode = "page1code", Type = "Receipt", Tag = "Q3", OcrLanguages = "[LANG_ENG]" });
            using (Bitmap bm = LibCSDKTests.Words("INVOICE"))
            using (MemoryStream ms = new MemoryStream())
            {
                bm.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                new MyFileFormat().Write(document, head, new List<byte[]> { ms.ToArray() });
            }
            // The page is indexed first without recognised text; the worker must keep its type and
            // tag.
            Assert.True(MyKernel.AddData(document, new List<string> { "LANG_ENG" }, "", "", config.dbPath, false));
            File.Copy(document, Path.Combine(config.ScanDataPoolPath, "scan" + MyFileFormat.FileExt));
            // The pool also holds a file that is not a container. It must be removed too, and must
            // not stop the run.
            File.WriteAllText(Path.Combine(config.ScanDataPoolPath, "bad" + MyFileFormat.FileExt), "not a container");

            m_Main.Invoke(null, new object[] { new[] { "-config:" + configFile } });

            Assert.Empty(Directory.GetFiles(config.ScanDataPoolPath));
            LibLucene.LuData row = Assert.Single(MyKernel.SearchData(new List<string> { "invoice" }, config.dbPath));
            // After recognition the status is empty.
            Assert.Equal(("Receipt", "Q3", ""), (row.DocumentType, row.Tag, row.Status));
        }

        [Fact]
        public void StartWithoutArguments_OpensForm1()
        {
            // Without arguments Main runs Form1's message loop on this thread, which WinForms
            // needs to be STA.
            Thread ui = new Thread(() => m_Main.Invoke(null, new object[] { new string[0] }));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Waits at most 200 × 100 ms = 20 s for the form to open.
            for (int i = 0; i < 200 && Application.OpenForms.OfType<ocr::PaperAirXOCR.Form1>().Count() == 0; i++)
            {
                Thread.Sleep(100);
            }
            Form form = Application.OpenForms.OfType<ocr::PaperAirXOCR.Form1>().First();
            Assert.True(form.Visible);
            // Closed on its own thread, which ends the message loop so the thread can finish.
            form.Invoke(new MethodInvoker(form.Close));
            Assert.True(ui.Join(10000));
        }
    }
}
