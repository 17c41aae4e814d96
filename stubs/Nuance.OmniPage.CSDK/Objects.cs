// Stand-in for the document objects of the Nuance OmniPage CSDK (namespace Nuance.OmniPage.CSDK.Objects):
// SettingCollection, ImageFile, Page and a page's image. Recognition runs tesseract on the page image,
// PDF pages are rendered by pdftoppm and counted by pdfinfo, searchable PDF pages come from tesseract.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Nuance.OmniPage.CSDK.ArgTypes;

namespace Nuance.OmniPage.CSDK.Objects
{
    public class Setting
    {
        public int IntValue { get; set; }
        public object EnumValue { get; set; }
        public string StringValue { get; set; }
    }

    public class CurrentSetting<T>
    {
        public T Current { get; set; }
    }

    public class OutputFormatSetting : CurrentSetting<string>
    {
        public OUTPUTLEVEL OutputLevel { get; set; }
    }

    public class SettingCollection : IDisposable
    {
        private readonly Dictionary<string, Setting> m_Settings = new Dictionary<string, Setting>();

        public Setting this[string name]
        {
            get
            {
                Setting s;
                if (!m_Settings.TryGetValue(name, out s))
                {
                    m_Settings[name] = s = new Setting();
                }
                return s;
            }
        }

        public CurrentSetting<string> CodePages { get; } = new CurrentSetting<string>();
        public OutputFormatSetting OutputFormats { get; } = new OutputFormatSetting();
        public CurrentSetting<LANGUAGES[]> Languages { get; } = new CurrentSetting<LANGUAGES[]>();
        public DTXTOUTPUTFORMATS DTXTOutputformat { get; set; }
        public IMG_ROTATE ImageRotation { get; set; }
        public CHR_FILTER DefaultFilter { get; set; }

        /// <summary>
        /// Recognises every page of the inputs and writes their text to outFile in the format that
        /// OutputFormats.Current names.
        /// </summary>
        public void ProcessPages(string outFile, string[] inFiles)
        {
            outFile = Tools.P(outFile);
            File.Delete(outFile);
            List<string> texts = new List<string>();
            foreach (string inFile in inFiles)
            {
                using (ImageFile file = new ImageFile(inFile, FILEOPENMODE.READED, IMF_FORMAT.FIO_AUTODETECT, this))
                {
                    for (int i = 0; i < file.PageCount; i++)
                    {
                        using (Page page = new Page(file, i, this, false))
                        {
                            page.Recognize();
                            texts.Add(page.Text);
                            if (OutputFormats.Current == "Converters.Text.PDF")
                            {
                                page.Convert2DTXT(outFile);
                            }
                        }
                    }
                }
            }
            if (OutputFormats.Current != "Converters.Text.PDF")
            {
                OfficeOutput.Write(OutputFormats.Current, outFile, texts);
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// An image file (a page per frame) or a PDF (a page per PDF page).
    /// </summary>
    public class ImageFile : IDisposable
    {
        private readonly string m_Path;
        private readonly bool m_IsPdf;
        private Image m_Image;
        private string m_Password;
        private int m_PageCount;
        private bool m_Locked;

        public ImageFile(string path, FILEOPENMODE mode, IMF_FORMAT format, SettingCollection settings)
        {
            m_Path = Tools.P(path);
            try
            {
                byte[] bytes = File.ReadAllBytes(m_Path);
                m_IsPdf = bytes.Length > 4 && Encoding.ASCII.GetString(bytes, 0, 4) == "%PDF";
                if (m_IsPdf)
                {
                    ReadPdfInfo();
                }
                else
                {
                    m_Image = Image.FromStream(new MemoryStream(bytes));
                    m_PageCount = m_Image.GetFrameCount(FrameDimension.Page);
                }
            }
            catch (Exception ex) when (!(ex is CSDKException))
            {
                throw new CSDKException("cannot open " + path + ": " + ex.Message);
            }
        }

        public string PDFPassword
        {
            set
            {
                m_Password = value;
                ReadPdfInfo();
            }
        }

        public int PageCount
        {
            get
            {
                if (m_Locked)
                {
                    throw new CSDKException("the PDF is encrypted: " + m_Path);
                }
                return m_PageCount;
            }
        }

        public ENCRYPT_LEVEL PDFEncryptionLevel { get; private set; }

        private void ReadPdfInfo()
        {
            try
            {
                string info = Tools.PdfInfo(m_Path, m_Password);
                m_PageCount = Tools.PdfPageCount(info);
                m_Locked = false;
                PDFEncryptionLevel = Regex.IsMatch(info, @"^Encrypted:\s+yes", RegexOptions.Multiline) ? ENCRYPT_LEVEL.ENCRYPTED : ENCRYPT_LEVEL.ENCRYPT_NONE;
            }
            catch (CSDKException ex) when (ex.Message.Contains("password"))
            {
                m_Locked = true;
                PDFEncryptionLevel = ENCRYPT_LEVEL.ENCRYPTED;
            }
        }

        /// <summary>
        /// The bitmap of page index (0-based) and its resolution; PDF pages are rendered at 300 dpi.
        /// </summary>
        internal Bitmap GetPage(int index, out int dpi)
        {
            if (index < 0 || index >= PageCount)
            {
                throw new CSDKException("no page " + index + " in " + m_Path);
            }
            if (!m_IsPdf)
            {
                m_Image.SelectActiveFrame(FrameDimension.Page, index);
                dpi = m_Image.HorizontalResolution >= 1 ? (int)m_Image.HorizontalResolution : 96;
                Bitmap page = new Bitmap(m_Image);
                page.SetResolution(dpi, dpi);
                return page;
            }
            dpi = 300;
            string outBase = Tools.TempPath("");
            List<string> args = new List<string> { "-r", "300", "-f", (index + 1).ToString(), "-l", (index + 1).ToString(), "-png", "-singlefile" };
            if (!string.IsNullOrEmpty(m_Password))
            {
                args.AddRange(new[] { "-upw", m_Password });
            }
            args.AddRange(new[] { m_Path, outBase });
            Tools.Run("pdftoppm", args.ToArray());
            byte[] png = File.ReadAllBytes(outBase + ".png");
            File.Delete(outBase + ".png");
            return new Bitmap(new MemoryStream(png));
        }

        public void Dispose()
        {
            m_Image?.Dispose();
        }
    }

    public class Page : IDisposable
    {
        private static readonly Dictionary<IntPtr, Page> s_Pages = new Dictionary<IntPtr, Page>();
        private static int s_LastHandle;

        private readonly SettingCollection m_Settings;
        private readonly Bitmap m_Image;
        private readonly int m_Dpi;
        private string m_TextPdf;
        private string m_ImagePdf;

        public Page(ImageFile file, int index, SettingCollection settings, bool reserved)
        {
            m_Image = file.GetPage(index, out m_Dpi);
            m_Settings = settings ?? new SettingCollection();
            Handle = Register(this);
        }

        public Page(string file, int index, SettingCollection settings, bool reserved)
        {
            using (ImageFile f = new ImageFile(file, FILEOPENMODE.READED, IMF_FORMAT.FIO_AUTODETECT, settings))
            {
                m_Image = f.GetPage(index, out m_Dpi);
            }
            m_Settings = settings ?? new SettingCollection();
            Handle = Register(this);
        }

        public Page(Bitmap bitmap, IMG_INFO info, SettingCollection settings)
        {
            m_Image = new Bitmap(bitmap);
            m_Dpi = info.DPI.cx > 0 ? info.DPI.cx : 96;
            m_Settings = settings ?? new SettingCollection();
            Handle = Register(this);
        }

        protected IntPtr Handle { get; }

        internal string Text { get; private set; }

        internal Bitmap Image { get { return m_Image; } }

        internal int Dpi { get { return m_Dpi; } }

        public PageImage this[IMAGEINDEX index]
        {
            get { return new PageImage(this); }
        }

        private static IntPtr Register(Page page)
        {
            lock (s_Pages)
            {
                IntPtr h = new IntPtr(++s_LastHandle);
                s_Pages[h] = page;
                return h;
            }
        }

        internal static Page FromHandle(IntPtr handle)
        {
            lock (s_Pages)
            {
                return s_Pages[handle];
            }
        }

        public void Preprocess()
        {
        }

        /// <summary>
        /// Runs tesseract once on the page: its text, and a searchable PDF of the page kept for
        /// Convert2DTXT and RecPDF.
        /// </summary>
        public void Recognize()
        {
            FreeRecognitionData();
            string img = SaveImage();
            string outBase = Tools.TempPath("");
            try
            {
                Tools.Run("tesseract", img, outBase, "--dpi", m_Dpi.ToString(), "-l", Tools.TesseractLanguages(m_Settings.Languages.Current),
                    "-c", "page_separator=", "txt", "pdf");
                Text = File.ReadAllText(outBase + ".txt", Encoding.UTF8);
                m_TextPdf = outBase + ".pdf";
            }
            finally
            {
                File.Delete(img);
                File.Delete(outBase + ".txt");
            }
        }

        /// <summary>
        /// Recognises the page and writes its text as UTF-16.
        /// </summary>
        public void Recognize(string outTxtFile)
        {
            Recognize();
            File.WriteAllText(Tools.P(outTxtFile), Text, Encoding.Unicode);
        }

        /// <summary>
        /// Appends the page to the PDF outFile (made when missing): searchable once recognised,
        /// the image alone otherwise; encrypted (AES-128) when the settings ask for it.
        /// </summary>
        public void Convert2DTXT(string outFile)
        {
            outFile = Tools.P(outFile);
            bool encrypt = IMF_PDFENCRYPTION.PDF_AES_128.Equals(m_Settings["Kernel.Imf.PDF.PDFSecurity.Type"].EnumValue);
            string password = encrypt ? m_Settings["Kernel.Imf.PDF.PDFSecurity.UserPassword"].StringValue : null;
            if (File.Exists(outFile))
            {
                Tools.JoinPdf(outFile, password, encrypt, outFile, "1-z", PagePdf(true), "1-z");
            }
            else
            {
                Tools.JoinPdf(outFile, password, encrypt, PagePdf(true), "1-z");
            }
        }

        /// <summary>
        /// A one-page PDF of the page: with its text layer when asked for and recognised.
        /// </summary>
        internal string PagePdf(bool withText)
        {
            if (withText && m_TextPdf != null)
            {
                return m_TextPdf;
            }
            if (m_ImagePdf == null)
            {
                string img = SaveImage();
                m_ImagePdf = Tools.TempPath(".pdf");
                Tools.Run("img2pdf", img, "-o", m_ImagePdf, "-s", m_Dpi + "dpi");
                File.Delete(img);
            }
            return m_ImagePdf;
        }

        public void FreeRecognitionData()
        {
            Text = null;
            if (m_TextPdf != null)
            {
                File.Delete(m_TextPdf);
                m_TextPdf = null;
            }
        }

        /// <summary>
        /// The page as an RGB PNG (no alpha, which img2pdf refuses).
        /// </summary>
        private string SaveImage()
        {
            string path = Tools.TempPath(".png");
            using (Bitmap rgb = new Bitmap(m_Image.Width, m_Image.Height, PixelFormat.Format24bppRgb))
            {
                rgb.SetResolution(m_Dpi, m_Dpi);
                using (Graphics g = Graphics.FromImage(rgb))
                {
                    g.Clear(Color.White);
                    g.DrawImage(m_Image, 0, 0, m_Image.Width, m_Image.Height);
                }
                rgb.Save(path, ImageFormat.Png);
            }
            return path;
        }

        public void Dispose()
        {
            FreeRecognitionData();
            if (m_ImagePdf != null)
            {
                File.Delete(m_ImagePdf);
            }
            m_Image.Dispose();
            lock (s_Pages)
            {
                s_Pages.Remove(Handle);
            }
        }
    }

    /// <summary>
    /// The image of a page, as the page indexer hands it out.
    /// </summary>
    public class PageImage
    {
        private readonly Page m_Page;

        internal PageImage(Page page)
        {
            m_Page = page;
        }

        public IMG_INFO ImageInfo
        {
            get
            {
                return new IMG_INFO
                {
                    BitsPerPixel = (ushort)System.Drawing.Image.GetPixelFormatSize(m_Page.Image.PixelFormat),
                    Size = new SIZE(m_Page.Image.Width, m_Page.Image.Height),
                    DPI = new SIZE(m_Page.Dpi, m_Page.Dpi),
                };
            }
        }

        public Bitmap GetImageArea(out IMG_INFO info)
        {
            info = ImageInfo;
            Bitmap bm = new Bitmap(m_Page.Image);
            bm.SetResolution(m_Page.Dpi, m_Page.Dpi);
            return bm;
        }

        /// <summary>
        /// The recognised text, a letter per character.
        /// </summary>
        public LETTER[] GetLetters()
        {
            return (m_Page.Text ?? "").Select(c => new LETTER { code = c }).ToArray();
        }
    }
}
