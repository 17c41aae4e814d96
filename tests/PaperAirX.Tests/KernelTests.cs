extern alias ocr;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using LibCSDK;
using LibFileFormat;
using LibLucene;
using LibMyType;
using Nuance.OmniPage.CSDK.ArgTypes;
using Xunit;
using MyKernel = ocr::PaperAirX.MyKernel;

namespace PaperAirX.Tests
{
    /// <summary>
    /// The kernel calls that no screen makes, on an index in a folder whose name has capitals.
    /// </summary>
    [Collection("JsonData")]
    public class KernelTests
    {
        /// <summary>
        /// Each test gets its own random folder, so each starts with an empty index; the last
        /// segment "Scans" has a capital letter on purpose.
        /// </summary>
        private readonly string m_Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Scans")).FullName;
        private readonly string m_Db;

        public KernelTests()
        {
            m_Db = Path.Combine(m_Dir, "db");
            // JsonData is process-wide, so the collection attribute keeps other JsonData tests
            // from running at the same time.
            JsonData.Config = new JsonConfig { dbPath = m_Db };
            JsonData.Setting = new JsonSetting { OcrLanguage = new List<string> { "LANG_ENG" } };
        }

        /// <summary>
        /// A container with one page per word (RandomCode "rc" + the word), each of the given type and tag Q1.
        /// </summary>
        private string Container(string name, string type, params string[] words)
        {
            string path = Path.Combine(m_Dir, name + MyFileFormat.FileExt);
            FileListInfo head = new FileListInfo { RealFilePath = path };
            List<byte[]> pages = new List<byte[]>();
            foreach (string word in words)
            {
                // RandomCode is the word in lower case, e.g. "ALPHA" gives "rcalpha".
                head.Items.Add(new MyFileInfo { RandomCode = "rc" + word.ToLower(), Type = type, Tag = "Q1" });
                using (Bitmap bm = LibCSDKTests.Words(word))
                using (MemoryStream ms = new MemoryStream())
                {
                    bm.Save(ms, ImageFormat.Png);
                    pages.Add(ms.ToArray());
                }
            }
            new MyFileFormat().Write(path, head, pages);
            return path;
        }

        private string Order(string path)
        {
            return string.Join(",", new MyFileFormat().GetHeadInfo(path).Items.Select(x => x.RandomCode));
        }

        /// <summary>
        /// The index rows of a file as "RandomCode=Page", by page.
        /// </summary>
        private string Rows(string path)
        {
            // Pages are compared as text, so this ordering works only while a file has fewer than
            // ten pages.
            return string.Join(",", MyKernel.SearchData(new List<string> { "FilePath[" + path + "]", "BindFile[0]" }, m_Db, true).OrderBy(x => x.Page).Select(x => x.RandomCode + "=" + x.Page));
        }

        [Fact]
        public void AddData_OneLanguage_IndexesThePages_AndSwapAndMovePageReorderFileAndIndex()
        {
            string path = Container("Scan", "Invoice", "ALPHA", "BRAVO", "CHARLIE");
            Assert.True(MyKernel.AddData(path, LANGUAGES.LANG_ENG, "", "", m_Db));
            LuData row = Assert.Single(MyKernel.SearchData(new List<string> { "bravo" }, m_Db));
            // Index pages are 1-based: BRAVO, the second page, is "2".
            Assert.Equal(("2", "Invoice", "Q1", "LANG_ENG", "ocr"), (row.Page, row.DocumentType, row.Tag, row.OcrLang, row.Status));

            // Swapping the first and third pages must reorder the container head and renumber the
            // index rows together.
            Assert.True(MyKernel.SwapPage(path, "rcalpha", "rccharlie"));
            Assert.Equal("rccharlie,rcbravo,rcalpha", Order(path));
            Assert.Equal("rccharlie=1,rcbravo=2,rcalpha=3", Rows(path));

            // MovePage puts the first page just before the second: rcalpha goes from 3 to 1, and
            // the others shift down.
            Assert.True(MyKernel.MovePage(path, "rcalpha", "rccharlie"));
            Assert.Equal("rcalpha,rccharlie,rcbravo", Order(path));
            Assert.Equal("rcalpha=1,rccharlie=2,rcbravo=3", Rows(path));
        }

        [Fact]
        public void ExportFile_WritesAndIndexesANewContainer_AndAvisioFileOutputWritesEveryPage()
        {
            string path = Container("Scan", "Invoice", "ALPHA", "BRAVO");
            Assert.True(MyKernel.AddData(path, new List<string> { "LANG_ENG" }, "", "", m_Db, false));

            MyType.FileOutputJson json = new MyType.FileOutputJson { OutFilePath = m_Dir, OutFileName = "Part", OutFileFormat = "melrovik" };
            json.Items.Add(new MyType.FileOutputItems { InFilePath = path, RandomCode = "rcbravo" });
            Assert.True(MyKernel.ExportFile(json));
            string part = Path.Combine(m_Dir, "Part" + MyFileFormat.FileExt);
            // The word search finds only the exported copy, as page 1 of the new file, while the
            // source still has both its rows.
            LuData row = Assert.Single(MyKernel.SearchData(new List<string> { "bravo" }, m_Db));
            Assert.Equal((part, "1"), (row.FilePath, row.Page));
            Assert.Equal(2, MyKernel.SearchData(new List<string> { "FilePath[" + path + "]", "BindFile[0]" }, m_Db).Count);

            // One file per page, named with a 1-based suffix: Out_1, Out_2.
            List<string> bmps = MyKernel.AvisioFileOutput(JsonData.Setting, null, path, m_Dir, "Out", FileFormat.FILE_FORMAT_BMP);
            Assert.Equal(new[] { "Out_1.bmp", "Out_2.bmp" }, bmps.Select(Path.GetFileName));
            // Checks that the bytes are really BMP, not just that the name ends in .bmp.
            Assert.Equal(ImageFormat.Bmp.Guid, Image.FromStream(new MemoryStream(File.ReadAllBytes(bmps[1]))).RawFormat.Guid);
        }

        [Fact]
        public void UpdateTag_RewritesTheTagOfAFileOrAPage_AndFilterSearchDataKeepsOneFolder()
        {
            string path = Container("Report", "Invoice", "ALPHA", "BRAVO");
            Assert.True(MyKernel.AddData(path, new List<string> { "LANG_ENG" }, "", "", m_Db, false));

            // Mode 0 takes a file path and retags every page; mode 1 takes a RandomCode and retags
            // only that page, so it overrides Q2 for BRAVO.
            Assert.True(MyKernel.UpdateTag(0, path, "Q2"));
            Assert.True(MyKernel.UpdateTag(1, "rcbravo", "Q3"));
            List<LuData> rows = MyKernel.SearchData(new List<string> { "FilePath[" + path + "]", "BindFile[0]" }, m_Db).OrderBy(x => x.Page).ToList();
            Assert.Equal(new[] { "Invoice Q2", "Invoice Q3" }, rows.Select(x => x.DocumentType + " " + x.Tag));

            // This row's folder is outside m_Dir, so the filter must drop it.
            rows.Add(new LuData { FilePath = Path.Combine(Path.GetTempPath(), "Report" + MyFileFormat.FileExt) });
            // The folder is given in upper case, so the match must ignore case; only the two rows
            // from m_Dir remain.
            Assert.Equal(2, MyKernel.FilterSearchData(rows, new FilterSearchData { FilePath = m_Dir.ToUpper() }).Count);
        }

        [Fact]
        public void AddOrgData_RedoOCR_OneLanguage_AndCheckHasPassword_AndALockedFileKeepsItsTextInABatch()
        {
            string image = Path.Combine(m_Dir, "Memo.png");
            using (Bitmap bm = LibCSDKTests.Words("ALPHA"))
            {
                bm.Save(image, ImageFormat.Png);
            }
            Assert.True(MyKernel.AddOrgData(image, "", LANGUAGES.LANG_ENG, "Memo", "Q1", m_Db));
            List<LuData> rows = MyKernel.SearchData(new List<string> { "alpha" }, m_Db);
            Assert.Equal(("Memo", "Q1", "LANG_ENG"), (rows.Single().DocumentType, rows[0].Tag, rows[0].OcrLang));

            // Overwrites the indexed image so RedoOCR reads new text; the type stays Memo and the
            // tag becomes Q2.
            using (Bitmap bm = LibCSDKTests.Words("BRAVO"))
            {
                bm.Save(image, ImageFormat.Png);
            }
            Assert.True(MyKernel.RedoOCR(m_Db, rows, LANGUAGES.LANG_ENG, null, "Q2"));
            Assert.Empty(MyKernel.SearchData(new List<string> { "alpha" }, m_Db));
            LuData row = Assert.Single(MyKernel.SearchData(new List<string> { "bravo" }, m_Db));
            Assert.Equal(("Memo", "Q2"), (row.DocumentType, row.Tag));

            string pdf = Path.Combine(m_Dir, "memo.pdf"), locked = Path.Combine(m_Dir, "locked.pdf");
            new MyCSDK("", "").MelrovikPDF(image, pdf);
            // Needs qpdf on the PATH; it writes an AES-256 copy with "secret" as both user and
            // owner password.
            Process.Start("qpdf", string.Format("--encrypt secret secret 256 -- \"{0}\" \"{1}\"", pdf, locked)).WaitForExit();
            Assert.Equal(ENCRYPT_LEVEL.ENCRYPT_NONE, MyKernel.CheckHasPassword(pdf));
            Assert.Equal(ENCRYPT_LEVEL.ENCRYPTED, MyKernel.CheckHasPassword(locked));

            // A batch in a list of languages: the PDF, locked since it was indexed, keeps its text; the image its type.
            Assert.True(MyKernel.AddOrgData(pdf, "", new List<string> { "LANG_ENG" }, "Letter", "", m_Db));
            // The indexed PDF is replaced by the encrypted copy, so a new OCR pass cannot read it.
            File.Copy(locked, pdf, true);
            Assert.True(MyKernel.RedoOCR(m_Db, MyKernel.SearchData(new List<string> { "FilePath[" + m_Dir + "]" }, m_Db), new List<string> { "LANG_ENG" }));
            // Both rows still contain "bravo": the PDF kept its old text and the image kept its
            // type.
            Assert.Equal(new[] { "Letter", "Memo" }, MyKernel.SearchData(new List<string> { "bravo" }, m_Db).Select(x => x.DocumentType).OrderBy(x => x));
        }
    }
}
