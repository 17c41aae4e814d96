using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using LibCSDK;
using LibFileFormat;
using LibMyType;
using LibOfficeFile;
using Nuance.OmniPage.CSDK.ArgTypes;
using Xunit;

namespace PaperAirX.Tests
{
    public class LibCSDKTests
    {
        private readonly MyCSDK m_CSDK = new MyCSDK("", "");
        private readonly string m_Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        /// <summary>
        /// A word drawn in 40px black letters on white.
        /// </summary>
        internal static Bitmap Words(string text)
        {
            // 40px of margin plus 32px per character, 80px high; "ALPHA" gives 200×80, wider than
            // it is tall.
            Bitmap bm = new Bitmap(40 + 32 * text.Length, 80, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(bm))
            using (Font font = new Font("DejaVu Sans", 40, GraphicsUnit.Pixel))
            {
                g.Clear(Color.White);
                g.DrawString(text, font, Brushes.Black, 20, 15);
            }
            return bm;
        }

        private string Save(string text, ImageFormat format, string ext)
        {
            string path = Path.Combine(m_Dir, text + ext);
            using (Bitmap bm = Words(text))
            {
                bm.Save(path, format);
            }
            return path;
        }

        [Fact]
        public void OCR_ReadsBitmapsAndImageFiles()
        {
            using (Bitmap bm = Words("HELLO WORLD"))
            {
                // German still reads plain Latin capitals.
                Assert.Contains("HELLO WORLD", m_CSDK.mOCR(bm, new List<string> { "LANG_GER" })[0]);
                Assert.Contains("HELLO WORLD", m_CSDK.mOCR(bm, LANGUAGES.LANG_ENG)[0]);
                // With no language set, the result is a single empty string rather than an empty
                // list.
                Assert.Equal(new List<string> { "" }, m_CSDK.mOCR(bm, LANGUAGES.unset));
            }
            int err = 0;
            Assert.Contains("INVOICE", m_CSDK.OCR(ref err, Save("INVOICE", ImageFormat.Png, ".png"), new List<string> { "LANG_ENG" })[0]);
            Assert.Equal(0, err);
            // OCRLETTER gives one entry per letter for each page; joining the codes rebuilds the
            // word.
            Assert.Contains("INVOICE", string.Concat(m_CSDK.OCRLETTER(Path.Combine(m_Dir, "INVOICE.png"), LANGUAGES.LANG_ENG)[0].Select(x => x.code)));
        }

        [Fact]
        public void PdfJobs_CountRenderEditAndMakeSearchable()
        {
            string a = Path.Combine(m_Dir, "a.pdf"), b = Path.Combine(m_Dir, "b.pdf"), c = Path.Combine(m_Dir, "c.pdf"), s = Path.Combine(m_Dir, "s.pdf");
            m_CSDK.MelrovikPDF(Save("ALPHA", ImageFormat.Jpeg, ".jpg"), a, "Report Title", "Author");
            m_CSDK.MelrovikPDF(Save("BRAVO", ImageFormat.Jpeg, ".jpg"), b);
            m_CSDK.MelrovikPDF(Save("CHARLIE", ImageFormat.Jpeg, ".jpg"), c);
            // The title must appear as plain ASCII in the PDF bytes.
            Assert.Contains("Report Title", Encoding.ASCII.GetString(File.ReadAllBytes(a)));

            // The page of b is appended to a, so a now has 2 pages.
            m_CSDK.PDFAppendPage(b, a);
            Assert.Equal(2, m_CSDK.GetPDFPageCount(a));
            // A PDF made from an image has no text layer (0) until PDF2sPDF adds one (1).
            Assert.Equal(0, m_CSDK.IsSearchPDF(a));
            Assert.Equal(ENCRYPT_LEVEL.ENCRYPT_NONE, m_CSDK.GetPDFHasPassword(a));

            int err = 0;
            List<string> texts = m_CSDK.PDF2sPDF(ref err, a, s, new List<string> { "LANG_ENG" }, "");
            Assert.Equal(0, err);
            Assert.Contains("ALPHA", texts[0]);
            Assert.Contains("BRAVO", texts[1]);
            Assert.Equal(1, m_CSDK.IsSearchPDF(s));

            Bitmap page = null;
            // PDF page numbers here are 1-based; page 2 is the wide BRAVO image.
            m_CSDK.GetPDFImage(ref page, s, 2);
            Assert.True(page.Width > page.Height);

            // The editor's page replacement: insert the new page 2, remove the old one after it.
            m_CSDK.PDFInsertPage(c, LANGUAGES.LANG_ENG, s, 2);
            Assert.Equal(3, m_CSDK.GetPDFPageCount(s));
            m_CSDK.PDFRemovePage(s, 3);
            List<string> after = m_CSDK.OCR(ref err, s, new List<string> { "LANG_ENG" });
            Assert.Equal(2, after.Count);
            Assert.Contains("CHARLIE", after[1]);
        }

        [Fact]
        public void ConvertFileFormat_WritesWordAndEncryptedPdf()
        {
            List<string> input = new List<string> { Save("CONTRACT", ImageFormat.Png, ".png") };
            string docx = Path.Combine(m_Dir, "out.docx"), pdf = Path.Combine(m_Dir, "out.pdf");
            m_CSDK.ConvertFileFormat(input, docx, LANGUAGES.LANG_ENG, "");
            Assert.Contains("CONTRACT", Extractor.GetText(docx).Pages[0].Text);

            m_CSDK.ConvertFileFormat(input, pdf, LANGUAGES.LANG_ENG, "secret");
            Assert.Equal(ENCRYPT_LEVEL.ENCRYPTED, m_CSDK.GetPDFHasPassword(pdf));
            // Counting the pages of the encrypted file needs its password.
            Assert.Equal(1, m_CSDK.GetPDFPageCount(pdf, "secret"));
            int err = 0;
            m_CSDK.OCR(ref err, pdf, new List<string> { "LANG_ENG" });
            // OCR without the password reports -2.
            Assert.Equal(-2, err);
        }

        [Fact]
        public void ImageToPdfAndConversion_ReportAFailure()
        {
            Assert.True(MyMelrovikPDF.PDF(Save("MEMO", ImageFormat.Jpeg, ".jpg"), Path.Combine(m_Dir, "memo.pdf")));
            // A missing input returns false instead of throwing.
            Assert.False(MyMelrovikPDF.PDF(Path.Combine(m_Dir, "missing.jpg"), Path.Combine(m_Dir, "missing.pdf")));

            MyType.FileOutputJson json = new MyType.FileOutputJson { OutFilePath = m_Dir, OutFileName = "memo", OutFileFormat = "docx", MultipleFormat = true };
            json.Items.Add(new MyType.FileOutputItems { InFilePath = Save("MEMO", ImageFormat.Png, ".png") });
            json.CSDKProperty.OCRLanguages = new List<string> { "LANG_ENG" };
            Assert.True(m_CSDK.ConvertFileFormat2(json));
            json.CSDKProperty.OCRLanguages = new List<string> { "lang_eng" };
            // Language names must be upper case; "lang_eng" fails.
            Assert.False(m_CSDK.ConvertFileFormat2(json));
        }

        [Fact]
        public void FileOutput_WritesChosenPagesAsJpgAndPdf()
        {
            string melrovik = LibFileFormatTests.WriteContainer(Path.Combine(m_Dir, "doc" + MyFileFormat.FileExt), "p1", "p2");
            MyType.FileOutputJson json = new MyType.FileOutputJson { OutFilePath = m_Dir, OutFileName = "export", OutFileFormat = "jpg" };
            json.JpegProperty.Quality = "50";
            json.Items.Add(new MyType.FileOutputItems { InFilePath = melrovik, RandomCode = "p2" });
            // Items are listed p2 first; outputs follow the item order, so export_1 is p2, which
            // is 11px wide.
            json.Items.Add(new MyType.FileOutputItems { InFilePath = melrovik, RandomCode = "p1" });

            List<string> jpgs = new MyFileFormat().FileOutput(json);
            Assert.Equal(new[] { "export_1.jpg", "export_2.jpg" }, jpgs.Select(Path.GetFileName));
            using (Bitmap first = new Bitmap(new MemoryStream(File.ReadAllBytes(jpgs[0]))))
            {
                Assert.Equal(11, first.Width);
            }

            // PDF output puts every item in one file with no number suffix.
            json.OutFileFormat = "pdf";
            List<string> pdf = new MyFileFormat().FileOutput(json);
            Assert.Equal(Path.Combine(m_Dir, "export.pdf"), pdf.Single());
            Assert.Equal(2, m_CSDK.GetPDFPageCount(pdf[0]));
        }
    }
}
