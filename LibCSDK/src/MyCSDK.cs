/*
 * Wraps a recognition engine for text OCR of files and bitmaps, conversion of images and PDFs to
 * PDF, Word, Excel, PowerPoint or XPS, PDF page reading and encryption and text checks, and PDF
 * page delete, append and insert. Every public method runs the same cycle: set the license key,
 * call Engine.Init with the shared company and product names, build a fresh SettingCollection, do
 * its work, then in finally call ForceQuit and kill every NuanceLS process. Only the key path, the
 * serial and the two static names last between calls. Most failures are swallowed, so callers
 * learn of them through placeholder results such as a list holding one empty string, false, 0, -1
 * or ENCRYPT_NONE, or through the ref error code of OCR and PDF2sPDF. Engine is reached through
 * static calls, so calls that overlap in time share one engine, and the finally of whichever ends
 * first quits it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Diagnostics;

using Nuance.OmniPage.CSDK;
using Nuance.OmniPage.CSDK.ArgTypes;
using Nuance.OmniPage.CSDK.Objects;

using LibMyType;
using static LibMyType.MyType;

namespace LibCSDK
{
    /// <summary>
    /// An instance keeps no engine objects between calls, so creating it only stores paths and
    /// names, and each method can be called on its own in any order.
    /// </summary>
    public class MyCSDK
    {
        /// <summary>
        /// CSDK环境文件路径
        /// </summary>
        private string m_EnvironmentPath;
        /// <summary>
        /// Path of the license key file, passed with m_SN to Engine.SetLicenseKey at the start of
        /// every method before Init.
        /// </summary>
        private string m_keyFilePath;
        /// <summary>
        /// These are static, so every instance shares them, and the last constructor to run sets
        /// the company and product names that all later Init calls pass.
        /// </summary>
        public static string RS_CompanyName = "";
        public static string RS_ProductName = "";

        /// <summary>
        /// Readonly, so it can be assigned only here and in the constructor; the constructor sets
        /// it and may add the version suffix, and every later SetLicenseKey call passes it
        /// unchanged.
        /// </summary>
        private readonly string m_SN = "";

        /// <summary>
        /// Builds nothing in the engine; each public method below runs the whole engine cycle
        /// itself: set the key, Init, work, then ForceQuit and kill NuanceLS in finally. No engine
        /// state lasts from one call to the next.
        /// </summary>
        public MyCSDK(string m_CSDKPath, string m_CSDKKey, string CompanyName = "", string ProductName = "")
        {
            // The paths and names are stored before Engine.Version is read, so they are kept even
            // when that read throws and only the suffix step is lost.
            try
            {
                this.m_EnvironmentPath = m_CSDKPath;
                this.m_keyFilePath = m_CSDKKey;
                RS_CompanyName = CompanyName;
                RS_ProductName = ProductName;
                m_SN = "YOUR_LICENSE_SN";
                // The serial gets a "C" suffix on engine versions at or above 1920; reading
                // Engine.Version can throw, and the catch below then leaves the serial without the
                // suffix.
                if (Engine.Version >= 1920) m_SN += "C";

            }
            catch (Exception)
            {

            }
        }

        ~MyCSDK()
        {

        }

        /// <summary>
        /// Recognizes every page of an image or PDF file and returns one text per page in page
        /// order. The language list is checked and parsed before any license or engine step, and
        /// m_ErrorCode is written only on failure, with -2 or -1, so the caller should reset it
        /// before the call.
        /// </summary>
        public List<String> OCR(ref int m_ErrorCode, string imgPath, List<string> ocrLangs, string m_PasswordStr = "")
        {
            // Entry log line built from the declaring type and method name, for example "<=
            // LibCSDK.MyCSDK.OCR"; every public method writes this pair with "<=" on entry and
            // "=>" on exit.
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            // Stays null until the checks below pass; it is filled only inside the first try and
            // read only in the second.
            List<LANGUAGES> lstOCRLangs = null;

            // Collects one string per recognized page; every early return hands back whatever it
            // holds at that moment.
            List<string> listTxt = new List<string>();

            try
            {
                // An empty list, or any entry "unset", returns a single empty string without
                // starting the engine. A null list throws here, and the catch below reports it
                // as -2.
                if (ocrLangs.Contains(LANGUAGES.unset.ToString()) || ocrLangs.Count == 0)
                {
                    listTxt.Add("");
                    return listTxt;
                }

                lstOCRLangs = new List<LANGUAGES>();
                // English is always listed first, ahead of the requested languages; if the caller
                // also passes English it appears twice.
                lstOCRLangs.Add(LANGUAGES.English);
                foreach (string ocrlang in ocrLangs)
                {
                    // Enum.Parse is case-sensitive and throws on an unknown name; the catch then
                    // returns a single empty string with -2, without starting the engine.
                    lstOCRLangs.Add((LANGUAGES)Enum.Parse(typeof(LANGUAGES), ocrlang));
                }
            }
            catch (Exception)
            {
                // This -2 marks a language-list failure found before the engine starts; the engine
                // catch below also uses -2, so the code alone does not tell the two apart.
                m_ErrorCode = -2;
                listTxt.Add("");
                return listTxt;
            }

            try
            {
                // The key and serial are set before Init on every call, because each call starts
                // after the previous call's finally has quit the engine; this key, Init, check
                // order repeats in every method.
                Engine.SetLicenseKey(m_keyFilePath,m_SN);

                Engine.Init(RS_CompanyName, RS_ProductName, true, null);

                // Init's outcome is read from Engine.RECERR; any value other than REC_SUCCESS
                // quits the engine and leaves without recognizing anything.
                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    // This return skips the "" padding below, so a failed Init gives an empty list
                    // rather than a list holding one empty string.
                    return listTxt;
                }

                // A new SettingCollection holds every option for this call; the using disposes it,
                // and the ImageFile and Page inside it, before the finally quits the engine.
                using (SettingCollection opts = new SettingCollection())
                {
                    // 识别图像支持最大尺寸
                    opts["Kernel.Img.Max.Pix.X"].IntValue = 32000;
                    opts["Kernel.Img.Max.Pix.Y"].IntValue = 32000;

                    // The output code page is Unicode; the text read below depends on it matching
                    // the encoding passed to File.ReadAllText.
                    opts.CodePages.Current = "Unicode";
                    // Output level, DTXT version and rotation are set the same way in OCR, mOCR,
                    // OCRLETTER and PDFInsertPage, so these paths share one recognition setup.
                    opts.OutputFormats.OutputLevel = OUTPUTLEVEL.olWord;
                    opts.DTXTOutputformat = DTXTOUTPUTFORMATS.DTXT_DOCVERSION_2011;
                    opts.ImageRotation = IMG_ROTATE.CLOCK_WISE;
                    // English first, then the caller's languages in order: ["German", "French"]
                    // gives English, German, French.
                    opts.Languages.Current = lstOCRLangs.ToArray();

                    // The file is opened for reading with its format detected by the engine, so
                    // the same call handles images and PDFs.
                    using (ImageFile srcImage = new ImageFile(imgPath, FILEOPENMODE.READED, IMF_FORMAT.FIO_AUTODETECT, opts))
                    {
                        // The password is set on the opened file before PageCount is read, so the
                        // page count and pages of an encrypted PDF can be read.
                        if (!string.IsNullOrEmpty(m_PasswordStr))
                        {
                            srcImage.PDFPassword = m_PasswordStr;
                        }
                        // nPages is read once and fixes the loop bound; pages are then opened by
                        // 0-based index.
                        int nPages = srcImage.PageCount;
                        // A file that opens with zero pages skips the loop, and the padding after
                        // the finally turns the empty list into one empty string.
                        if (srcImage.PageCount > 0)
                        {
                            // i runs from 0 to nPages - 1, so a 3-page file is read as pages 0, 1
                            // and 2, and the texts are added in that order.
                            for (int i = 0; i < nPages; i++)
                            {
                                // Each Page is disposed at the end of its iteration, so only one
                                // page is loaded at a time however long the document is.
                                using (Page page = new Page(srcImage, i, opts, false))
                                {
                                    // GetTempFileName creates a zero-byte file; it is deleted at
                                    // once so that only the unique name is used and Recognize
                                    // writes the file itself.
                                    string tempFile = Path.GetTempFileName();
                                    File.Delete(tempFile);

                                    // Recognize writes the page's text to tempFile, using the code
                                    // page and output settings held in opts.
                                    page.Recognize(tempFile);

                                    // Encoding.Unicode (UTF-16 little-endian) matches the
                                    // "Unicode" code page set in opts; the two must change
                                    // together.
                                    listTxt.Add(File.ReadAllText(tempFile, Encoding.Unicode));

                                    // Each page creates, reads and removes its own temp file, so
                                    // no name is reused between pages.
                                    File.Delete(tempFile);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception counts as -2 when a password was supplied, whatever its type;
                // without a password, only CSDKException gives -2 and every other exception gives
                // -1. On success m_ErrorCode is left as the caller set it.
                if (ex.GetType().Name == "CSDKException" || !String.IsNullOrEmpty(m_PasswordStr))
                {
                    m_ErrorCode = -2;
                }
                else
                {
                    //无可用LICENSE数量
                    m_ErrorCode = -1;
                }
            }
            finally
            {
                // Runs on every exit from the try, including the early return after a failed Init,
                // so ForceQuit is then called a second time. Every process named NuanceLS that
                // this account can see is killed, not only one started by this call.
                Engine.ForceQuit();
                // The process list is taken once, after ForceQuit has returned, and Kill is called
                // on each entry found.
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }

            // Callers always get at least one entry once the engine has started, so an empty
            // result reads as one empty string rather than an empty list.
            if (listTxt.Count == 0)
            {
                listTxt.Add("");
            }

            // Early returns skip this exit log line, so a missing "=>" entry means the method left
            // early.
            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
            return listTxt;
        }
        /// <summary>
        /// OCR识别
        /// </summary>
        /// <param name="imgPath">图片路径</param>
        /// <param name="ocrLang">识别语言</param>
        /// <returns>识别后文本列表</returns>
        public List<String> OCR(string imgPath, LANGUAGES ocrLang)
        {
            // Single-language file OCR with no password and no error code; English plus ocrLang
            // are used, and any exception ends in the padded result of one empty string.
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            List<LANGUAGES> lstOCRLangs = null;

            List<string> listTxt = new List<string>();

            try
            {
                // unset returns one empty string before the license is set or the engine is
                // started.
                if (ocrLang == LANGUAGES.unset)
                {
                    listTxt.Add("");
                    return listTxt;
                }

                lstOCRLangs = new List<LANGUAGES>();
                // The list is always exactly two entries, English then ocrLang; passing English
                // gives English twice.
                lstOCRLangs.Add(LANGUAGES.English);
                lstOCRLangs.Add(ocrLang);
            }
            catch (Exception)
            {

            }

            try
            {
                // Same start-up as every method: key and serial, then Init, then the RECERR check.
                Engine.SetLicenseKey(m_keyFilePath, m_SN);

                Engine.Init(RS_CompanyName, RS_ProductName, true, null);

                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    return listTxt;
                }

                using (SettingCollection opts = new SettingCollection())
                {
                    // 识别图像支持最大尺寸
                    opts["Kernel.Img.Max.Pix.X"].IntValue = 32000;
                    opts["Kernel.Img.Max.Pix.Y"].IntValue = 32000;

                    opts.CodePages.Current = "Unicode";
                    opts.OutputFormats.OutputLevel = OUTPUTLEVEL.olWord;
                    opts.DTXTOutputformat = DTXTOUTPUTFORMATS.DTXT_DOCVERSION_2011;
                    opts.ImageRotation = IMG_ROTATE.CLOCK_WISE;
                    // Languages are set from the two-entry list built before the engine started.
                    opts.Languages.Current = lstOCRLangs.ToArray();

                    using (ImageFile srcImage = new ImageFile(imgPath, FILEOPENMODE.READED, IMF_FORMAT.FIO_AUTODETECT, opts))
                    {
                        // The count is read before the encryption check, so an encrypted file is
                        // still opened and counted but never recognized.
                        int nPages = srcImage.PageCount;

                        // This overload has no password, so an encrypted PDF yields no pages and
                        // the result is one empty string.
                        if (srcImage.PDFEncryptionLevel == ENCRYPT_LEVEL.ENCRYPT_NONE)
                        {
                            // The loop runs only for files whose PDF encryption level is
                            // ENCRYPT_NONE.
                            for (int i = 0; i < nPages; i++)
                            {
                                using (Page page = new Page(srcImage, i, opts, false))
                                {
                                    string tempFile = Path.GetTempFileName();
                                    File.Delete(tempFile);

                                    page.Recognize(tempFile);

                                    // The text is read as UTF-16 to match the Unicode code page
                                    // set in opts above.
                                    listTxt.Add(File.ReadAllText(tempFile, Encoding.Unicode));

                                    File.Delete(tempFile);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs after success, after a swallowed exception and after the early return on a
                // failed Init alike.
                Engine.ForceQuit();
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }

            // After any failure or zero pages, the caller still gets one empty string, so the list
            // is never empty on this path.
            if (listTxt.Count == 0)
            {
                listTxt.Add("");
            }

            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
            return listTxt;
        }

        /// <summary>
        /// Recognizes an in-memory Bitmap with a list of language names and returns its text as one
        /// entry; no error code is reported, and any exception from the engine steps ends in one
        /// empty string.
        /// </summary>
        public List<String> mOCR(Bitmap bm, List<string> ocrLangs)
        {
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            List<LANGUAGES> lstOCRLangs = null;

            List<string> listTxt = new List<string>();

            try
            {
                // Same rule as the file OCR: an empty list or an "unset" entry returns one empty
                // string before the engine starts.
                if (ocrLangs.Contains(LANGUAGES.unset.ToString()) || ocrLangs.Count == 0)
                {
                    listTxt.Add("");
                    return listTxt;
                }

                lstOCRLangs = new List<LANGUAGES>();
                // English is added first here too, ahead of the parsed names.
                lstOCRLangs.Add(LANGUAGES.English);
                foreach (string ocrlang in ocrLangs)
                {
                    lstOCRLangs.Add((LANGUAGES)Enum.Parse(typeof(LANGUAGES), ocrlang));
                }
            }
            catch (Exception)
            {

            }

            try
            {
                // The engine is started only after the language list has been built.
                Engine.SetLicenseKey(m_keyFilePath, m_SN);

                Engine.Init(RS_CompanyName, RS_ProductName, true, null);

                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    return listTxt;
                }

                using (SettingCollection opts = new SettingCollection())
                {
                    // 识别图像支持最大尺寸
                    opts["Kernel.Img.Max.Pix.X"].IntValue = 32000;
                    opts["Kernel.Img.Max.Pix.Y"].IntValue = 32000;

                    opts.CodePages.Current = "Unicode";
                    opts.OutputFormats.OutputLevel = OUTPUTLEVEL.olWord;
                    opts.DTXTOutputformat = DTXTOUTPUTFORMATS.DTXT_DOCVERSION_2011;
                    opts.ImageRotation = IMG_ROTATE.CLOCK_WISE;
                    opts.Languages.Current = lstOCRLangs.ToArray();

                    // IMG_INFO tells the engine how to read the Bitmap's pixels; bit depth, size
                    // and resolution are all taken from the Bitmap itself.
                    IMG_INFO imgInfo = new IMG_INFO();
                    // The bitmap's format gives the bit depth: Format24bppRgb gives 24,
                    // Format1bppIndexed gives 1.
                    imgInfo.BitsPerPixel = (ushort)Image.GetPixelFormatSize(bm.PixelFormat);
                    // Size is width then height in pixels, so a 2480 by 3508 bitmap gives
                    // SIZE(2480, 3508).
                    imgInfo.Size = new SIZE(bm.Width, bm.Height);
                    // Resolutions are truncated to whole numbers: 96.0 gives 96, and 299.9 gives
                    // 299.
                    imgInfo.DPI = new SIZE((int)bm.HorizontalResolution, (int)bm.VerticalResolution);

                    // A bitmap is a single page, so on success the list holds exactly one text.
                    using (Page page = new Page(bm, imgInfo, opts))
                    {
                        // A unique temp name receives the recognized text of the single bitmap
                        // page.
                        string tempFile = Path.GetTempFileName();
                        File.Delete(tempFile);

                        page.Recognize(tempFile);

                        // The text is read as UTF-16 to match the Unicode code page set above.
                        listTxt.Add(File.ReadAllText(tempFile, Encoding.Unicode));

                        File.Delete(tempFile);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The bitmap belongs to the caller; only the engine objects made here are
                // disposed.
                Engine.ForceQuit();
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }

            if (listTxt.Count == 0)
            {
                listTxt.Add("");
            }

            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
            return listTxt;
        }
        /// <summary>
        /// OCR识别
        /// </summary>
        /// <param name="bm">图片</param>
        /// <param name="ocrLang">识别语言</param>
        /// <returns>识别后文本列表</returns>
        public List<String> mOCR(Bitmap bm, LANGUAGES ocrLang)
        {
            // Single-language bitmap OCR: English plus ocrLang, one page, one text; unset returns
            // one empty string before the engine starts.
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            List<LANGUAGES> lstOCRLangs = null;

            List<string> listTxt = new List<string>();

            try
            {
                if (ocrLang == LANGUAGES.unset)
                {
                    listTxt.Add("");
                    return listTxt;
                }

                lstOCRLangs = new List<LANGUAGES>();
                lstOCRLangs.Add(LANGUAGES.English);
                // Two entries, English then ocrLang, as in the file overload.
                lstOCRLangs.Add(ocrLang);
            }
            catch (Exception)
            {

            }

            try
            {
                Engine.SetLicenseKey(m_keyFilePath, m_SN);

                Engine.Init(RS_CompanyName, RS_ProductName, true, null);

                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    return listTxt;
                }

                using (SettingCollection opts = new SettingCollection())
                {
                    // 识别图像支持最大尺寸
                    opts["Kernel.Img.Max.Pix.X"].IntValue = 32000;
                    opts["Kernel.Img.Max.Pix.Y"].IntValue = 32000;

                    opts.CodePages.Current = "Unicode";
                    opts.OutputFormats.OutputLevel = OUTPUTLEVEL.olWord;
                    opts.DTXTOutputformat = DTXTOUTPUTFORMATS.DTXT_DOCVERSION_2011;
                    opts.ImageRotation = IMG_ROTATE.CLOCK_WISE;
                    opts.Languages.Current = lstOCRLangs.ToArray();

                    IMG_INFO imgInfo = new IMG_INFO();
                    // GetPixelFormatSize gives bits per pixel for the bitmap's format, for example
                    // 32 for Format32bppArgb.
                    imgInfo.BitsPerPixel = (ushort)Image.GetPixelFormatSize(bm.PixelFormat);
                    imgInfo.Size = new SIZE(bm.Width, bm.Height);
                    // Resolutions are cast to int, so fractional DPI values lose their fraction.
                    imgInfo.DPI = new SIZE((int)bm.HorizontalResolution, (int)bm.VerticalResolution);

                    // The page is built straight from the Bitmap and IMG_INFO, so no file is
                    // opened for input.
                    using (Page page = new Page(bm, imgInfo, opts))
                    {

                        string tempFile = Path.GetTempFileName();
                        File.Delete(tempFile);

                        page.Recognize(tempFile);

                        listTxt.Add(File.ReadAllText(tempFile, Encoding.Unicode));

                        File.Delete(tempFile);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Same shutdown as the other methods once the single page is done or has failed.
                Engine.ForceQuit();
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }

            if (listTxt.Count == 0)
            {
                listTxt.Add("");
            }

            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
            return listTxt;
        }

        /// <summary>
        /// 识图片翻译成PDF文件
        /// </summary>
        /// <param name="inputFile">输入文件列表</param>
        /// <param name="outputFile">输出文件</param>
        /// <param name="ocrLang">识别语言</param>
        public void Convert2PDF(List<string> inputFile, string outputFile, LANGUAGES ocrLang, string passwordStr)
        {
            // Writes a PDF from the first page of each input file, recognized with English plus
            // ocrLang and encrypted only when passwordStr is non-empty. Nothing is returned, so a
            // failure shows only in the output file.
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            try
            {
                Engine.SetLicenseKey(m_keyFilePath, m_SN);

                // Init uses the static names, as every method does.
                Engine.Init(RS_CompanyName, RS_ProductName, true, null);

                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    return;
                }

                // Filled inside the settings block with English then ocrLang.
                List<LANGUAGES> lstOCRLangs = new List<LANGUAGES>();

                using (SettingCollection opts = new SettingCollection())
                {
                    // 识别图像支持最大尺寸
                    opts["Kernel.Img.Max.Pix.X"].IntValue = 32000;
                    opts["Kernel.Img.Max.Pix.Y"].IntValue = 32000;

                    opts.CodePages.Current = "Unicode";
                    // olOmniPage is the output level for file conversions, while the text OCR
                    // methods use olWord.
                    opts.OutputFormats.OutputLevel = OUTPUTLEVEL.olOmniPage;

                    lstOCRLangs.Add(LANGUAGES.English);
                    lstOCRLangs.Add(ocrLang);

                    // The two-entry list is set even when ocrLang is unset; only the list overload
                    // checks for unset.
                    opts.Languages.Current = lstOCRLangs.ToArray();

                    // Regions: 检测布局类型
                    opts.ImageRotation = IMG_ROTATE.CLOCK_WISE;

                    // 请求Unicode格式的DTXT输出
                    opts.DTXTOutputformat = DTXTOUTPUTFORMATS.DTXT_DOCVERSION_2011;

                    // PDF输出兼容性
                    opts["Kernel.Imf.PDF.Compatibility"].EnumValue = IMF_PDFCOMPATIBILITY.PDF_V15_ACROBAT_6;

                    // 是否加密
                    if (!string.IsNullOrEmpty(passwordStr))
                    {
                        // A non-empty password sets both owner and user passwords to the same
                        // string with AES-128; an empty or null one writes an unencrypted PDF.
                        opts["Kernel.Imf.PDF.PDFSecurity.Type"].EnumValue = IMF_PDFENCRYPTION.PDF_AES_128;
                        opts["Kernel.Imf.PDF.PDFSecurity.OwnerPassword"].StringValue = passwordStr;
                        opts["Kernel.Imf.PDF.PDFSecurity.UserPassword"].StringValue = passwordStr;
                    }
                    else
                    {
                        opts["Kernel.Imf.PDF.PDFSecurity.Type"].EnumValue = IMF_PDFENCRYPTION.PDF_ENCRYPT_NONE;
                    }

                    // 打开图像文件（获取第一页）
                    foreach (string item in inputFile)
                    {
                        // IMGF_FIRSTPAGE takes only the first page of each input file; later pages
                        // of a multi-page input never reach the output.
                        using (Page page = new Page(item, RecAPIConstants.IMGF_FIRSTPAGE, opts, false))
                        {
                            // Preprocess is called before Recognize on every input page; PDF2sPDF
                            // keeps the same order.
                            page.Preprocess();

                            // 并开始识别图片上的文本
                            page.Recognize();

                            // 将识别后的页面另存为DTXT文件
                            opts.DTXTOutputformat = DTXTOUTPUTFORMATS.XPS_OPCFORMAT;
                            // Every input page is written to the same outputFile path, in the
                            // order of inputFile.
                            page.Convert2DTXT(outputFile);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                Engine.ForceQuit();
                // Runs whether the loop finished all inputs or stopped at the first exception.
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }
            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Language-name variant of Convert2PDF. An empty list, or a list holding "unset", leaves
        /// the engine's default languages and skips Recognize, so pages are written without
        /// recognition; a name that does not parse throws and ends the call.
        /// </summary>
        public void Convert2PDF(List<string> inputFile, string outputFile, List<string> ocrLangs, string passwordStr)
        {
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            try
            {
                Engine.SetLicenseKey(m_keyFilePath, m_SN);

                Engine.Init(RS_CompanyName, RS_ProductName, true, null);

                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    return;
                }

                List<LANGUAGES> lstOCRLangs = new List<LANGUAGES>();

                using (SettingCollection opts = new SettingCollection())
                {
                    // 识别图像支持最大尺寸
                    opts["Kernel.Img.Max.Pix.X"].IntValue = 32000;
                    opts["Kernel.Img.Max.Pix.Y"].IntValue = 32000;

                    opts.CodePages.Current = "Unicode";
                    opts.OutputFormats.OutputLevel = OUTPUTLEVEL.olOmniPage;

                    // The languages are set only when the list is non-empty and no entry parses to
                    // unset.
                    if (ocrLangs.Count > 0)
                    {
                        lstOCRLangs.Add(LANGUAGES.English);
                        foreach (string ocrlang in ocrLangs)
                        {
                            lstOCRLangs.Add((LANGUAGES)Enum.Parse(typeof(LANGUAGES), ocrlang));
                        }

                        // English plus the parsed names; for example ["unset"] gives English,
                        // unset, and this test then fails.
                        if (!lstOCRLangs.Contains(LANGUAGES.unset))
                        {
                            opts.Languages.Current = lstOCRLangs.ToArray();
                        }
                    }

                    // Regions: 检测布局类型
                    opts.ImageRotation = IMG_ROTATE.CLOCK_WISE;

                    // 请求Unicode格式的DTXT输出
                    opts.DTXTOutputformat = DTXTOUTPUTFORMATS.DTXT_DOCVERSION_2011;

                    // PDF输出兼容性
                    opts["Kernel.Imf.PDF.Compatibility"].EnumValue = IMF_PDFCOMPATIBILITY.PDF_V15_ACROBAT_6;

                    // 是否加密
                    if (!string.IsNullOrEmpty(passwordStr))
                    {
                        opts["Kernel.Imf.PDF.PDFSecurity.Type"].EnumValue = IMF_PDFENCRYPTION.PDF_AES_128;
                        opts["Kernel.Imf.PDF.PDFSecurity.OwnerPassword"].StringValue = passwordStr;
                        opts["Kernel.Imf.PDF.PDFSecurity.UserPassword"].StringValue = passwordStr;
                    }
                    else
                    {
                        opts["Kernel.Imf.PDF.PDFSecurity.Type"].EnumValue = IMF_PDFENCRYPTION.PDF_ENCRYPT_NONE;
                    }

                    // 打开图像文件（获取第一页）
                    foreach (string item in inputFile)
                    {
                        // IMGF_FIRSTPAGE takes only the first page of each input, as in the other
                        // Convert2PDF.
                        using (Page page = new Page(item, RecAPIConstants.IMGF_FIRSTPAGE, opts, false))
                        {
                            page.Preprocess();

                            // 并开始识别图片上的文本
                            if (ocrLangs.Count > 0)
                            {
                                // The same two tests as above decide recognition, so setting the
                                // languages and calling Recognize always happen together.
                                if (!lstOCRLangs.Contains(LANGUAGES.unset))
                                {
                                    page.Recognize();
                                }
                            }

                            // 将识别后的页面另存为DTXT文件
                            opts.DTXTOutputformat = DTXTOUTPUTFORMATS.XPS_OPCFORMAT;
                            page.Convert2DTXT(outputFile);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                Engine.ForceQuit();
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }
            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// 格式转化(Word,Excel,PowerPoint)
        /// </summary>
        /// <param name="inputFile"></param>
        /// <param name="outputFile"></param>
        /// <param name="ocrLang"></param>
        /// <param name="pdfPassword"></param>
        public void ConvertFileFormat(List<string> inputFile, string outputFile, LANGUAGES ocrLang, string pdfPassword)
        {
            // Converts input files to the format named by outputFile's extension through one
            // ProcessPages call, or passes .pdf to Convert2PDF; it returns nothing and swallows
            // failures.
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            try
            {
                // Only the .pdf route uses pdfPassword; the Word, Excel and PowerPoint outputs
                // below are never encrypted.
                if (Path.GetExtension(outputFile).ToLower() == ".pdf")
                {
                    Convert2PDF(inputFile, outputFile, ocrLang, pdfPassword);
                    return;
                }
            }
            catch (Exception)
            {
                // Any throw while choosing the route, such as on a null outputFile, returns before
                // the engine starts and skips the exit log line.
                return;
            }


            try
            {
                Engine.SetLicenseKey(m_keyFilePath, m_SN);

                Engine.Init(RS_CompanyName, RS_ProductName, true, null);

                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    return;
                }

                // Filled below with English then ocrLang, and always set, even for unset;
                // Img2Office skips unset instead.
                List<LANGUAGES> lstOCRLangs = new List<LANGUAGES>();

                using (SettingCollection opts = new SettingCollection())
                {
                    // 识别图像支持最大尺寸
                    opts["Kernel.Img.Max.Pix.X"].IntValue = 32000;
                    opts["Kernel.Img.Max.Pix.Y"].IntValue = 32000;

                    // The extension is lower-cased, so ".DOCX" matches; an unlisted extension or
                    // no extension leaves the converter's default output format in place.
                    string outputExt = Path.GetExtension(outputFile).ToLower();

                    //输出文件格式
                    if (outputExt == ".doc")
                    {
                        // Extensions map by exact lower-case match: .doc to RTF2000, .docx to
                        // DOCX, .xls to Excel2000, .xlsx to XLSX, .ppt to PowerPoint97, .pptx to
                        // PPTX and .xps to xps.
                        opts.OutputFormats.Current = "Converters.Text.RTF2000";
                    }
                    else if (outputExt == ".docx")
                    {
                        opts.OutputFormats.Current = "Converters.Text.DOCX";
                    }
                    else if (outputExt == ".xls")
                    {
                        opts.OutputFormats.Current = "Converters.Text.Excel2000";
                    }
                    else if (outputExt == ".xlsx")
                    {
                        opts.OutputFormats.Current = "Converters.Text.XLSX";
                    }
                    else if (outputExt == ".ppt")
                    {
                        opts.OutputFormats.Current = "Converters.Text.PowerPoint97";
                    }
                    else if (outputExt == ".pptx")
                    {
                        opts.OutputFormats.Current = "Converters.Text.PPTX";
                    }
                    else if (outputExt == ".pdf")
                    {
                        // This branch cannot be reached from this method, since .pdf returned
                        // through Convert2PDF above.
                        opts.OutputFormats.Current = "Converters.Text.PDF";
                    }
                    else if (outputExt == ".xps")
                    {
                        opts.OutputFormats.Current = "Converters.Text.xps";
                    }

                    // The Unicode code page and olOmniPage level are set after the output format,
                    // as in the other conversion methods.
                    opts.CodePages.Current = "Unicode";
                    opts.OutputFormats.OutputLevel = OUTPUTLEVEL.olOmniPage;

                    lstOCRLangs.Add(LANGUAGES.English);
                    lstOCRLangs.Add(ocrLang);
                    // The languages are set right before the conversion, using the same
                    // English-first list as Convert2PDF.
                    opts.Languages.Current = lstOCRLangs.ToArray();

                    // Regions: 检测布局类型
                    opts.ImageRotation = IMG_ROTATE.CLOCK_WISE;

                    // 执行文件格式转换
                    opts.ProcessPages(Path.GetFullPath(outputFile), inputFile.ToArray());
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Engine.ForceQuit();
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }

            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
        }

        public void ConvertFileFormat(List<string> inputFile, string outputFile, List<string> ocrLangs, string pdfPassword)
        {
            // Language-name variant: .pdf goes to the list form of Convert2PDF, and any other
            // extension goes through ProcessPages with the parsed languages.
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            try
            {
                // The route is chosen from the lower-cased extension, so "OUT.PDF" also takes the
                // PDF path.
                if (Path.GetExtension(outputFile).ToLower() == ".pdf")
                {
                    Convert2PDF(inputFile, outputFile, ocrLangs, pdfPassword);
                    return;
                }
            }
            catch (Exception)
            {
                // A throw here ends the call before the engine starts.
                return;
            }

            try
            {
                Engine.SetLicenseKey(m_keyFilePath, m_SN);

                Engine.Init(RS_CompanyName, RS_ProductName, true, null);

                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    return;
                }

                using (SettingCollection opts = new SettingCollection())
                {
                    // 识别图像支持最大尺寸
                    opts["Kernel.Img.Max.Pix.X"].IntValue = 32000;
                    opts["Kernel.Img.Max.Pix.Y"].IntValue = 32000;

                    // The same extension table as the other ConvertFileFormat; an unmatched
                    // extension leaves the default format.
                    string outputExt = Path.GetExtension(outputFile).ToLower();

                    //输出文件格式
                    if (outputExt == ".doc")
                    {
                        opts.OutputFormats.Current = "Converters.Text.RTF2000";
                    }
                    else if (outputExt == ".docx")
                    {
                        opts.OutputFormats.Current = "Converters.Text.DOCX";
                    }
                    else if (outputExt == ".xls")
                    {
                        opts.OutputFormats.Current = "Converters.Text.Excel2000";
                    }
                    else if (outputExt == ".xlsx")
                    {
                        opts.OutputFormats.Current = "Converters.Text.XLSX";
                    }
                    else if (outputExt == ".ppt")
                    {
                        opts.OutputFormats.Current = "Converters.Text.PowerPoint97";
                    }
                    else if (outputExt == ".pptx")
                    {
                        opts.OutputFormats.Current = "Converters.Text.PPTX";
                    }
                    else if (outputExt == ".pdf")
                    {
                        opts.OutputFormats.Current = "Converters.Text.PDF";
                    }
                    else if (outputExt == ".xps")
                    {
                        opts.OutputFormats.Current = "Converters.Text.xps";
                    }

                    opts.CodePages.Current = "Unicode";
                    opts.OutputFormats.OutputLevel = OUTPUTLEVEL.olOmniPage;

                    // The languages are parsed only when names were given; a name that does not
                    // parse throws and ends the whole call without converting.
                    if (ocrLangs.Count > 0)
                    {
                        List<LANGUAGES> lstOCRLangs = new List<LANGUAGES>();

                        lstOCRLangs.Add(LANGUAGES.English);
                        foreach (string ocrlang in ocrLangs)
                        {
                            lstOCRLangs.Add((LANGUAGES)Enum.Parse(typeof(LANGUAGES), ocrlang));
                        }

                        // When ocrLangs is empty or any entry is unset, opts.Languages keeps its
                        // default, and ProcessPages still runs.
                        if (!lstOCRLangs.Contains(LANGUAGES.unset))
                        {
                            opts.Languages.Current = lstOCRLangs.ToArray();
                        }
                    }

                    // Regions: 检测布局类型
                    opts.ImageRotation = IMG_ROTATE.CLOCK_WISE;

                    // 执行文件格式转换
                    opts.ProcessPages(Path.GetFullPath(outputFile), inputFile.ToArray());
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                Engine.ForceQuit();
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }

            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// 格式转化(输入文件,输出文件格式)
        /// </summary>
        /// <param name="m_FileOutputJson">输入输出文件及识别设置</param>
        public bool ConvertFileFormat2(FileOutputJson m_FileOutputJson)
        {
            // Runs a FileOutputJson job: with MultipleFormat, all items' inputs go into one output
            // named by the top-level fields; without it, each item becomes its own output. The
            // result is false when no format is named, the engine fails or any step throws; the
            // PDF route returns true once its Convert2PDF calls return.
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            // Starts true and is only ever set to false, so one failed item makes the whole result
            // false.
            bool bResult = true;
            // Reused for every target path the job builds, first to pick the route and then once
            // per item.
            string outputFile = "";

            try
            {
                // A top-level OutFileFormat takes priority over Items[0]; with neither set,
                // nothing is converted and the result is false. Example: path C:\out, name scan,
                // format DOCX gives C:\out\scan.docx.
                if (!String.IsNullOrEmpty(m_FileOutputJson.OutFileFormat))
                {
                    outputFile = string.Format("{0}\\{1}.{2}", m_FileOutputJson.OutFilePath, m_FileOutputJson.OutFileName,
                        m_FileOutputJson.OutFileFormat.ToLower());
                }
                else if (m_FileOutputJson.Items.Count > 0 && !String.IsNullOrEmpty(m_FileOutputJson.Items[0].OutFileFormat))
                {
                    outputFile = string.Format("{0}\\{1}.{2}", m_FileOutputJson.Items[0].OutFilePath, m_FileOutputJson.Items[0].OutFileName,
                        m_FileOutputJson.Items[0].OutFileFormat.ToLower());
                }
                else
                {
                    return false;
                }

                // The PDF route is chosen from the top-level or first item's format only; when it
                // is taken, every item goes through Convert2PDF even if its own OutFileFormat
                // differs.
                if (Path.GetExtension(outputFile).ToLower() == ".pdf")
                {
                    // Input paths gathered for the single combined PDF when MultipleFormat is set.
                    List<string> inputFiles = new List<string>();
                    foreach (var item in m_FileOutputJson.Items)
                    {
                        // MultipleFormat only collects paths here; without it, each item is
                        // converted at once to its own output path.
                        if (m_FileOutputJson.MultipleFormat)
                        {
                            inputFiles.Add(item.InFilePath);
                        }
                        else
                        {
                            outputFile = string.Format("{0}\\{1}.{2}", item.OutFilePath, item.OutFileName,
                                item.OutFileFormat.ToLower());

                            // No password is passed, so PDFs made here are never encrypted. Each
                            // Convert2PDF call starts and stops the engine itself, one run per
                            // item.
                            Convert2PDF(new List<string>() { item.InFilePath }, outputFile, m_FileOutputJson.CSDKProperty.OCRLanguages, "");
                        }
                    }

                    // The combined PDF is named from the top-level path, name and format, and it
                    // holds the first page of every item's input, in item order.
                    if (m_FileOutputJson.MultipleFormat)
                    {
                        outputFile = string.Format("{0}\\{1}.{2}", m_FileOutputJson.OutFilePath, m_FileOutputJson.OutFileName,
                            m_FileOutputJson.OutFileFormat.ToLower());

                        Convert2PDF(inputFiles, outputFile, m_FileOutputJson.CSDKProperty.OCRLanguages, "");
                    }

                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            try
            {
                // The non-PDF route starts the engine once for all items, unlike the PDF route,
                // where each Convert2PDF call starts and stops it.
                Engine.SetLicenseKey(m_keyFilePath, m_SN);

                Engine.Init(RS_CompanyName, RS_ProductName, true, null);

                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    return false;
                }

                // Items are converted in list order; the engine started above serves all of them
                // and is quit once in finally.
                foreach (var item in m_FileOutputJson.Items)
                {
                    // Each item has its own try, so a failure on one item (a bad language name, a
                    // failed conversion) skips only that item, and the result is false.
                    try
                    {
                        // A fresh SettingCollection per item keeps one item's format and languages
                        // from carrying over to the next.
                        using (SettingCollection opts = new SettingCollection())
                        {
                            // 识别图像支持最大尺寸
                            opts["Kernel.Img.Max.Pix.X"].IntValue = 32000;
                            opts["Kernel.Img.Max.Pix.Y"].IntValue = 32000;

                            // With MultipleFormat the target comes from the top-level fields;
                            // otherwise from the item's own path, name and format, for example
                            // C:\out, page1 and XLSX giving C:\out\page1.xlsx.
                            if (m_FileOutputJson.MultipleFormat)
                            {
                                outputFile = string.Format("{0}\\{1}.{2}", m_FileOutputJson.OutFilePath, m_FileOutputJson.OutFileName,
                                    m_FileOutputJson.OutFileFormat.ToLower());
                            }
                            else
                            {
                                outputFile = string.Format("{0}\\{1}.{2}", item.OutFilePath, item.OutFileName,
                                    item.OutFileFormat.ToLower());
                            }

                            // The same extension table as ConvertFileFormat, here applied per
                            // item.
                            string outputExt = Path.GetExtension(outputFile).ToLower();

                            //输出文件格式
                            if (outputExt == ".doc")
                            {
                                opts.OutputFormats.Current = "Converters.Text.RTF2000";
                            }
                            else if (outputExt == ".docx")
                            {
                                opts.OutputFormats.Current = "Converters.Text.DOCX";
                            }
                            else if (outputExt == ".xls")
                            {
                                opts.OutputFormats.Current = "Converters.Text.Excel2000";
                            }
                            else if (outputExt == ".xlsx")
                            {
                                opts.OutputFormats.Current = "Converters.Text.XLSX";
                            }
                            else if (outputExt == ".ppt")
                            {
                                opts.OutputFormats.Current = "Converters.Text.PowerPoint97";
                            }
                            else if (outputExt == ".pptx")
                            {
                                opts.OutputFormats.Current = "Converters.Text.PPTX";
                            }
                            else if (outputExt == ".pdf")
                            {
                                opts.OutputFormats.Current = "Converters.Text.PDF";
                            }
                            else if (outputExt == ".xps")
                            {
                                opts.OutputFormats.Current = "Converters.Text.xps";
                            }

                            opts.CodePages.Current = "Unicode";
                            opts.OutputFormats.OutputLevel = OUTPUTLEVEL.olOmniPage;

                            List<LANGUAGES> lstOCRLangs = new List<LANGUAGES>();

                            lstOCRLangs.Add(LANGUAGES.English);
                            // The languages come from the job-wide CSDKProperty.OCRLanguages, so
                            // every item uses the same list.
                            foreach (string ocrlang in m_FileOutputJson.CSDKProperty.OCRLanguages)
                            {
                                lstOCRLangs.Add((LANGUAGES)Enum.Parse(typeof(LANGUAGES), ocrlang));
                            }

                            // A language name that does not parse throws before this point and
                            // skips the whole item through the per-item catch.
                            if (m_FileOutputJson.CSDKProperty.OCRLanguages.Count > 0 && !lstOCRLangs.Contains(LANGUAGES.unset))
                            {
                                // The languages are set only when the job names at least one
                                // language and none parses to unset.
                                opts.Languages.Current = lstOCRLangs.ToArray();
                            }

                            // Regions: 检测布局类型
                            opts.ImageRotation = IMG_ROTATE.CLOCK_WISE;

                            // 执行文件格式转换
                            List<string> inputFiles = new List<string>();
                            if (m_FileOutputJson.MultipleFormat)
                            {
                                foreach (var inputItem in m_FileOutputJson.Items)
                                {
                                    inputFiles.Add(inputItem.InFilePath);
                                }

                                // The combined output receives every item's input in item order.
                                opts.ProcessPages(Path.GetFullPath(outputFile), inputFiles.ToArray());
                                // With MultipleFormat, every item's input goes into one
                                // ProcessPages call on the first pass, and the loop stops there;
                                // the items after the first add nothing more.
                                break;
                            }
                            else
                            {
                                // Without MultipleFormat, each item converts only its own input
                                // into its own output.
                                inputFiles.Add(item.InFilePath);
                                opts.ProcessPages(Path.GetFullPath(outputFile), inputFiles.ToArray());
                            }
                        }
                    }
                    catch (Exception)
                    {
                        bResult = false;
                    }
                }
            }
            catch (Exception)
            {
                // Reached when the license, Init or setup throws outside the per-item catch.
                bResult = false;
            }
            finally
            {
                // The engine is quit once for the whole job, after the last item.
                Engine.ForceQuit();
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }

            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
            return bResult;
        }

        public void GetPDFImage(ref Bitmap outBitmap, string filePath, int pageNum, string pdfPassword = "")
        {
            // Renders one page of an image or PDF file into a Bitmap passed back through
            // outBitmap; any failure leaves outBitmap with the value the caller passed in.
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            try
            {
                Engine.SetLicenseKey(m_keyFilePath, m_SN);

                Engine.Init(RS_CompanyName, RS_ProductName, true, null);

                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    return;
                }

                using (SettingCollection opts = new SettingCollection())
                {
                    // 识别图像支持最大尺寸
                    opts["Kernel.Img.Max.Pix.X"].IntValue = 32000;
                    opts["Kernel.Img.Max.Pix.Y"].IntValue = 32000;

                    // The file is opened with the 32000-pixel limits set just above.
                    using (ImageFile ifImage = new ImageFile(
                        filePath,
                        FILEOPENMODE.READED,
                        IMF_FORMAT.FIO_AUTODETECT,
                        opts))
                    {
                        // pageNum is 1-based; a value above PageCount returns with outBitmap
                        // unchanged, and values below 1 pass this check and make a negative page
                        // index.
                        if (pageNum > ifImage.PageCount)
                        {
                            // This return still runs the finally, so the engine is quit, but the
                            // exit log line is skipped.
                            return;
                        }

                        // The ImageFile index is 0-based, so pageNum 1 opens index 0.
                        using (Page page = new Page(ifImage, pageNum - 1, opts, false))
                        {
                            // GetImageArea fills imginfo through its out parameter; the Bitmap it
                            // returns is what reaches the caller.
                            IMG_INFO imginfo = page[IMAGEINDEX.IMGI_CURRENT].ImageInfo; //当前页面图像
                            outBitmap = page[IMAGEINDEX.IMGI_CURRENT].GetImageArea(out imginfo);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Engine.ForceQuit();
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }

            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
        }

        public ENCRYPT_LEVEL GetPDFHasPassword(string filePath)
        {
            // Opens a file and returns its PDF encryption level as the engine reports it.
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            // Any failure returns ENCRYPT_NONE, so a file that could not be opened looks the same
            // as an unencrypted one.
            ENCRYPT_LEVEL pdfLevel = Nuance.OmniPage.CSDK.ArgTypes.ENCRYPT_LEVEL.ENCRYPT_NONE;

            try
            {
                Engine.SetLicenseKey(m_keyFilePath, m_SN);
                Engine.Init(RS_CompanyName, RS_ProductName, true, null);

                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    return pdfLevel;
                }

                using (SettingCollection opts = new SettingCollection())
                {
                    // 识别图像支持最大尺寸
                    opts["Kernel.Img.Max.Pix.X"].IntValue = 32000;
                    opts["Kernel.Img.Max.Pix.Y"].IntValue = 32000;

                    // The file is opened without a password; OCR likewise opens first and only
                    // then sets a password.
                    using (ImageFile ifImage = new ImageFile(
                        filePath,
                        FILEOPENMODE.READED,
                        IMF_FORMAT.FIO_AUTODETECT,
                        opts))
                    {
                        // The level is copied out before the ImageFile is disposed and the engine
                        // is quit.
                        pdfLevel = ifImage.PDFEncryptionLevel;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Engine.ForceQuit();
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }

            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
            return pdfLevel;
        }

        public int GetPDFPageCount(string filePath, string pdfPassword = "")
        {
            // Returns the number of pages in an image or PDF file, or 0 when the engine does not
            // start or the file cannot be opened or read.
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            // 0 is also the result for a file that opens but has no pages.
            int iPageCount = 0;

            try
            {
                Engine.SetLicenseKey(m_keyFilePath, m_SN);
                Engine.Init(RS_CompanyName, RS_ProductName, true, null);

                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    return 0;
                }

                using (SettingCollection opts = new SettingCollection())
                {
                    // 识别图像支持最大尺寸
                    opts["Kernel.Img.Max.Pix.X"].IntValue = 32000;
                    opts["Kernel.Img.Max.Pix.Y"].IntValue = 32000;

                    using (ImageFile opimage = new ImageFile(
                        filePath,
                        FILEOPENMODE.READED,
                        IMF_FORMAT.FIO_AUTODETECT,
                        opts))
                    {
                        // The password has to be set before PageCount is read for an encrypted PDF
                        // to report its pages; a failure returns 0.
                        if (!string.IsNullOrEmpty(pdfPassword))
                        {
                            opimage.PDFPassword = pdfPassword;
                        }
                        // Read after the optional password, so for a PDF the count depends on the
                        // password being accepted.
                        iPageCount = opimage.PageCount;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Engine.ForceQuit();
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }

            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
            return iPageCount;
        }

        public int IsSearchPDF(string filePath)
        {
            // Opens a PDF through the RecPDF manager and reports whether it contains text.
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            // The result has three values: 1 means the PDF has text, 0 means it has none, and -1
            // means the engine or the document could not be opened.
            int iSearchable = -1;

            try
            {
                Engine.SetLicenseKey(m_keyFilePath, m_SN);
                Engine.Init(RS_CompanyName, RS_ProductName, true, null);
                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    iSearchable = -1;
                    return iSearchable;
                }

                // The RecPDF manager is created only after Init succeeds and is disposed before
                // the finally quits the engine.
                using (Nuance.OmniPage.CSDK.RecPDF.Manager pdfManager = Nuance.OmniPage.CSDK.RecPDF.RecPDF.Initialize())
                {
                    using (Nuance.OmniPage.CSDK.RecPDF.Document doc = pdfManager.OpenDocument(filePath))
                    {
                        // HasText decides between 1 and 0; a throw while opening leaves the
                        // starting -1.
                        if (doc.HasText)
                        {
                            iSearchable = 1; //true
                        }
                        else
                        {
                            iSearchable = 0;  //false
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Engine.ForceQuit();
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }

            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
            return iSearchable;
        }

        //识别文字
        public List<LETTER[]> OCRLETTER(
            string imgPath,
            LANGUAGES ocrLang,
            CHR_FILTER chrFilter = CHR_FILTER.CHRF_ALL)
        {
            // Returns one LETTER array per page instead of text, so callers can read each
            // recognized character; chrFilter limits the characters allowed, and encrypted PDFs
            // give no pages.
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            List<LANGUAGES> lstOCRLangs = null;
            List<LETTER[]> listLetters = new List<Nuance.OmniPage.CSDK.ArgTypes.LETTER[]>();

            try
            {
                // unset returns the empty list before the engine starts; no padding is added.
                if (ocrLang == LANGUAGES.unset)
                {
                    return listLetters;
                }

                lstOCRLangs = new List<LANGUAGES>();
                lstOCRLangs.Add(LANGUAGES.English);
                // Two entries, English then ocrLang, as in the other single-language methods.
                lstOCRLangs.Add(ocrLang);
                if (lstOCRLangs.Contains(LANGUAGES.unset))
                {
                    return listLetters;
                }
            }
            catch (Exception)
            {
            }

            try
            {
                Engine.SetLicenseKey(m_keyFilePath, m_SN);
                Engine.Init(RS_CompanyName, RS_ProductName, true, null);
                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    return listLetters;
                }

                using (SettingCollection opts = new SettingCollection())
                {
                    // 识别图像支持最大尺寸
                    opts["Kernel.Img.Max.Pix.X"].IntValue = 32000;
                    opts["Kernel.Img.Max.Pix.Y"].IntValue = 32000;

                    // Same recognition settings as OCR, plus the character filter below.
                    opts.CodePages.Current = "Unicode";
                    opts.OutputFormats.OutputLevel = OUTPUTLEVEL.olWord;
                    opts.DTXTOutputformat = DTXTOUTPUTFORMATS.DTXT_DOCVERSION_2011;
                    opts.ImageRotation = IMG_ROTATE.CLOCK_WISE;
                    // chrFilter limits which characters recognition may return; the default
                    // CHRF_ALL applies no limit.
                    opts.DefaultFilter = chrFilter;
                    opts.Languages.Current = lstOCRLangs.ToArray();

                    using (ImageFile opimage = new ImageFile(
                        imgPath,
                        FILEOPENMODE.READED,
                        IMF_FORMAT.FIO_AUTODETECT,
                        opts))
                    {
                        // The count is read before the encryption check, as in the single-language
                        // OCR.
                        int nPages = opimage.PageCount;
                        // Encrypted PDFs are skipped, and unlike OCR this method does not pad the
                        // result, so callers may receive an empty list.
                        if (opimage.PDFEncryptionLevel == ENCRYPT_LEVEL.ENCRYPT_NONE)
                        {
                            for (int i = 0; i < nPages; i++)
                            {
                                using (Page page = new Page(opimage, i, opts, false))
                                {
                                    string tempFile = Path.GetTempFileName();
                                    File.Delete(tempFile);

                                    page.Recognize(tempFile);

                                    // The temp file is deleted right after recognition; the
                                    // letters come from the page's recognition data, not from the
                                    // file.
                                    File.Delete(tempFile);

                                    // GetLetters is called after Recognize while the page is still
                                    // open; each page adds one array, in page order.
                                    listLetters.Add(page[IMAGEINDEX.IMGI_CURRENT].GetLetters());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Engine.ForceQuit();
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }

            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
            return listLetters;
        }

        /// <summary>
        /// 识图片翻译成office文件
        /// </summary>
        /// <param name="inputFile">输入文件列表</param>
        /// <param name="outputFile">输出文件</param>
        /// <param name="ocrLang">识别语言</param>
        public void Img2Office(List<string> inputFile, string outputFile, LANGUAGES ocrLang)
        {
            // Converts input images straight to an Office file named by outputFile's extension,
            // through one ProcessPages call with English plus ocrLang; it returns nothing and
            // swallows failures.
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            // Built outside the try and filled only after Init succeeds.
            List<LANGUAGES> lstOCRLangs = new List<LANGUAGES>();

            try
            {
                Engine.SetLicenseKey(m_keyFilePath, m_SN);

                Engine.Init(RS_CompanyName, RS_ProductName, true, null);

                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    return;
                }

                // Two entries, English then ocrLang; the unset test below decides whether they are
                // applied.
                lstOCRLangs.Add(LANGUAGES.English);
                lstOCRLangs.Add(ocrLang);

                using (SettingCollection opts = new SettingCollection())
                {
                    // 识别图像支持最大尺寸
                    opts["Kernel.Img.Max.Pix.X"].IntValue = 32000;
                    // The same 32000-pixel limits as every other method.
                    opts["Kernel.Img.Max.Pix.Y"].IntValue = 32000;

                    // Only the Office extensions are mapped here; .pdf, .xps and any other
                    // extension leave the default output format.
                    string outputExt = Path.GetExtension(outputFile).ToLower();

                    //输出文件格式
                    if (outputExt == ".doc")
                    {
                        opts.OutputFormats.Current = "Converters.Text.RTF2000";
                    }
                    else if (outputExt == ".docx")
                    {
                        opts.OutputFormats.Current = "Converters.Text.DOCX";
                    }
                    else if (outputExt == ".xls")
                    {
                        opts.OutputFormats.Current = "Converters.Text.Excel2000";
                    }
                    else if (outputExt == ".xlsx")
                    {
                        opts.OutputFormats.Current = "Converters.Text.XLSX";
                    }
                    else if (outputExt == ".ppt")
                    {
                        opts.OutputFormats.Current = "Converters.Text.PowerPoint97";
                    }
                    else if (outputExt == ".pptx")
                    {
                        opts.OutputFormats.Current = "Converters.Text.PPTX";
                    }

                    opts.CodePages.Current = "Unicode";
                    // Unicode code page and olOmniPage level, as in the other conversion methods.
                    opts.OutputFormats.OutputLevel = OUTPUTLEVEL.olOmniPage;

                    // Setting languages is skipped when ocrLang is unset, so the converter's
                    // default languages apply.
                    if (!lstOCRLangs.Contains(LANGUAGES.unset))
                        opts.Languages.Current = lstOCRLangs.ToArray();

                    // Regions: 检测布局类型
                    opts.ImageRotation = IMG_ROTATE.CLOCK_WISE;

                    // 执行文件格式转换
                    opts.ProcessPages(Path.GetFullPath(outputFile), inputFile.ToArray());
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                Engine.ForceQuit();
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }

            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// 删除指定页面
        /// </summary>
        /// <param name="inputFile"></param>
        /// <param name="pageNumber"></param>
        public void PDFRemovePage(string inputFile, uint pageNumber)
        {
            // Deletes one page, counted from 1, from a PDF in place; a one-page PDF or a page
            // number past the end is refused, and every failure ends silently.
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            try
            {
                Engine.SetLicenseKey(m_keyFilePath, m_SN);
                Engine.Init(RS_CompanyName, RS_ProductName, true, null);

                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    return;
                }

                //PDF文档的操作对象，用于对PDF文档的页面进行移动、插入、删除操作
                using (Nuance.OmniPage.CSDK.RecPDF.Manager pdfManager = Nuance.OmniPage.CSDK.RecPDF.RecPDF.Initialize())
                {
                    //从指定路径导入PDF文档
                    using (Nuance.OmniPage.CSDK.RecPDF.Document doc = pdfManager.OpenDocument(inputFile))
                    {
                        //将待操作的PDF文档提供给操作器
                        using (Nuance.OmniPage.CSDK.RecPDF.Operation oper = pdfManager.CreateOperation(new[] { doc }))
                        {
                            // A one-page document is refused, so this method never leaves a PDF
                            // with zero pages; both throws end in the empty catch, and the caller
                            // sees no error.
                            if (doc.PageCount == 1)
                            {
                                throw new Exception("page exception.");
                            }
                            else if (pageNumber > doc.PageCount)
                            {
                                throw new Exception("page number exception.");
                            }

                            // Example: pageNumber 3 on a 5-page PDF selects pageIndexes[2], which
                            // is 2, the third page. pageNumber 0 passes both checks, but 0 - 1 as
                            // uint wraps to 4294967295, which cast to int is -1, so the array
                            // access throws and the empty catch ends the call.
                            int pageCount = (int)doc.PageCount;
                            nuint[] pageIndexes = new nuint[pageCount];
                            // Each index is its own page number minus one, so the list is 0, 1,
                            // ... PageCount - 1.
                            for (int i = 0; i < pageCount; i++)
                            {
                                pageIndexes[i] = (nuint)i;
                            }
                            //在PDF文档doc中删除页面
                            oper.DeletePage(doc, new[] { pageIndexes[(int)(pageNumber - 1)] });
                            //执行页面删除操作
                            oper.Execute();
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                // Runs after the operation or after a refusal thrown above.
                Engine.ForceQuit();
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }

            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// PDF文档合并
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="destinationFile"></param>
        public void PDFAppendPage(string sourceFile, string destinationFile)
        {
            // Appends every page of sourceFile after the last page of destinationFile by queuing
            // one AppendPage and running it with Execute; nothing is returned and failures are
            // swallowed.
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            try
            {
                Engine.SetLicenseKey(m_keyFilePath, m_SN);
                // The RecPDF manager is created only after Init succeeds, as in the other page
                // methods.
                Engine.Init(RS_CompanyName, RS_ProductName, true, null);

                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    return;
                }

                //PDF文档的操作对象，用于对PDF文档的页面进行移动、插入、删除操作
                using (Nuance.OmniPage.CSDK.RecPDF.Manager pdfManager = Nuance.OmniPage.CSDK.RecPDF.RecPDF.Initialize())
                {
                    //从指定路径导入PDF文档
                    using (Nuance.OmniPage.CSDK.RecPDF.Document sourceDoc = pdfManager.OpenDocument(sourceFile))
                    using (Nuance.OmniPage.CSDK.RecPDF.Document destinationDoc = pdfManager.OpenDocument(destinationFile))
                    {
                        //将待操作的PDF文档提供给操作器
                        using (Nuance.OmniPage.CSDK.RecPDF.Operation oper = pdfManager.CreateOperation(new[] { sourceDoc, destinationDoc }))
                        {
                            // The page list covers every page of sourceFile in order: 3 pages give
                            // {0, 1, 2}. An empty source gives an empty list.
                            int pageCount = (int)sourceDoc.PageCount;
                            // One index per source page, built the same way as in PDFRemovePage.
                            nuint[] pageIndexes = new nuint[pageCount];
                            for (int i = 0; i < pageCount; i++)
                            {
                                pageIndexes[i] = (nuint)i;
                            }
                            //将sourceDoc中的全部页面追加到destinationDoc的文档结尾
                            oper.AppendPage(destinationDoc, sourceDoc, pageIndexes);
                            //执行页面复制操作
                            oper.Execute();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Both documents and the operation are disposed before this quit.
                Engine.ForceQuit();
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }

            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// PDF插入图片
        /// </summary>
        /// <param name="inputImageFile">图片或者PDF文件</param>
        /// <param name="ocrLang">图片识别语言</param>
        /// <param name="outputFile">插入到指定的PDF文件</param>
        /// <param name="insertPageNumber">插入页面位置</param>
        public void PDFInsertPage(string inputImageFile, LANGUAGES ocrLang, string outputFile, uint insertPageNumber)
        {
            // Recognizes the first page of an image or PDF and inserts it, with its recognized
            // text, into an existing PDF at a position counted from 1.
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            // insertPageNumber is unsigned, so this only rejects 0, and it returns before the
            // engine or any file is touched.
            if (insertPageNumber < 1)
            {
                return;
            }

            try
            {
                // The engine starts only after the page number has passed the check above.
                Engine.SetLicenseKey(m_keyFilePath, m_SN);
                Engine.Init(RS_CompanyName, RS_ProductName, true, null);

                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    return;
                }

                //PDF文档的操作对象，用于对PDF文档的页面进行移动、插入、删除操作
                using (Nuance.OmniPage.CSDK.RecPDF.Manager pdfManager = Nuance.OmniPage.CSDK.RecPDF.RecPDF.Initialize())
                {
                    //从指定路径导入PDF文档
                    using (Nuance.OmniPage.CSDK.RecPDF.Document doc = pdfManager.OpenDocument(outputFile))
                    {
                        //将待操作的PDF文档提供给操作器
                        using (Nuance.OmniPage.CSDK.RecPDF.Operation oper = pdfManager.CreateOperation(new[] { doc }))
                        {
                            // The settings serve only the PageWithHandle below; the RecPDF
                            // operation does not read them.
                            using (SettingCollection opts = new SettingCollection())
                            {
                                // 识别图像支持最大尺寸
                                opts["Kernel.Img.Max.Pix.X"].IntValue = 32000;
                                opts["Kernel.Img.Max.Pix.Y"].IntValue = 32000;

                                // The same recognition setup as OCR, so the inserted text layer
                                // uses the olWord level.
                                opts.CodePages.Current = "Unicode";
                                opts.OutputFormats.OutputLevel = OUTPUTLEVEL.olWord;
                                opts.DTXTOutputformat = DTXTOUTPUTFORMATS.DTXT_DOCVERSION_2011;
                                opts.ImageRotation = IMG_ROTATE.CLOCK_WISE;

                                List<LANGUAGES> lstOCRLangs = new List<LANGUAGES>();
                                lstOCRLangs.Add(LANGUAGES.English);
                                lstOCRLangs.Add(ocrLang);

                                // English then ocrLang; insertPageNumber 1 later gives index 0 for
                                // both InsertImage and MergeText.
                                opts.Languages.Current = lstOCRLangs.ToArray();

                                // PageWithHandle is used here because InsertImage and MergeText
                                // take the raw page handle; index 0 means only the first page of
                                // inputImageFile is inserted.
                                using (PageWithHandle page = new PageWithHandle(inputImageFile, 0, opts))
                                {
                                    // 并开始识别图片上的文本
                                    page.Recognize();

                                    // 在PDF文档doc中插入图片页面

                                    //获取插入页索引
                                    oper.InsertImage(doc, insertPageNumber - 1, false, new nint[] { page.HPAGE });

                                    // The recognized text of the same page handle is merged at the
                                    // same index as the image, so the inserted page carries a text
                                    // layer over its image.
                                    oper.MergeText(doc, insertPageNumber - 1, new nint[] { page.HPAGE });

                                    // 执行页面插入操作
                                    oper.Execute();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs after Execute or after any failure in opening, recognizing or inserting.
                Engine.ForceQuit();
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }

            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// 生成PDF文件并设置文档属性
        /// </summary>
        /// <param name="inputFile"></param>
        /// <param name="outputFile"></param>
        public void MelrovikPDF(string inputFile, string outputFile,
            string m_Title = "",
            string m_Author = "",
            string m_Subject = "",
            string m_Keywords = "",
            string m_Creator = "",
            string m_Producer = "")
        {
            // Passes the input and output paths and the six property strings, each defaulting to
            // empty, unchanged to MyMelrovikPDF.PDF; any exception is swallowed and the exit line
            // is still logged.
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            try
            {
                // PDF is called on the class; this method never starts the CSDK
                // engine, so there is no ForceQuit or process kill here.
                MyMelrovikPDF.PDF(inputFile, outputFile, m_Title, m_Author, m_Subject, m_Keywords, m_Creator, m_Producer);
            }
            catch (Exception)
            {

            }

            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
        }

        public List<String> PDF2sPDF(ref int m_ErrorCode, string inputFile, string outputFile, List<string> ocrLangs, string pdfPassword)
        {
            // Recognizes every page of an input file, returns each page's text built from its
            // letter codes, and, when outputFile is given, writes every page to it through
            // Convert2DTXT. m_ErrorCode gets -1 or -2 on an exception and -2 when the input has no
            // pages; a failed Init returns null.
            LogWriter.LogWrite("<= " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);

            // One string per page once recognition starts; it is not padded, so a zero-page input
            // returns an empty list.
            List<String> listTxt = new List<string>();

            try
            {
                Engine.SetLicenseKey(m_keyFilePath, m_SN);

                Engine.Init(RS_CompanyName, RS_ProductName, true, null);

                if (Engine.RECERR != RECERR.REC_SUCCESS)
                {
                    Engine.ForceQuit();
                    // This path returns null, not an empty list, so callers must check for null as
                    // well as for an empty list.
                    return null;
                }

                // Created here and created again inside the settings block, where it is filled.
                List<LANGUAGES> lstOCRLangs = new List<LANGUAGES>();

                using (SettingCollection opts = new SettingCollection())
                {
                    // 识别图像支持最大尺寸
                    opts["Kernel.Img.Max.Pix.X"].IntValue = 32000;
                    opts["Kernel.Img.Max.Pix.Y"].IntValue = 32000;

                    opts.CodePages.Current = "Unicode";
                    opts.OutputFormats.OutputLevel = OUTPUTLEVEL.olOmniPage;

                    lstOCRLangs = new List<LANGUAGES>();

                    // English first, then the parsed names in the caller's order.
                    lstOCRLangs.Add(LANGUAGES.English);
                    // Unlike the other methods, this one does not reject "unset" or an empty list;
                    // with an empty list only English is set.
                    foreach (string ocrlang in ocrLangs)
                    {
                        lstOCRLangs.Add((LANGUAGES)Enum.Parse(typeof(LANGUAGES), ocrlang));
                    }
                    // A name that does not parse throws before this line and reaches the catch
                    // below, which sets m_ErrorCode.
                    opts.Languages.Current = lstOCRLangs.ToArray();

                    // Regions: 检测布局类型
                    opts.ImageRotation = IMG_ROTATE.CLOCK_WISE;

                    // 请求Unicode格式的DTXT输出
                    opts.DTXTOutputformat = DTXTOUTPUTFORMATS.DTXT_DOCVERSION_2011;

                    // PDF输出兼容性
                    opts["Kernel.Imf.PDF.Compatibility"].EnumValue = IMF_PDFCOMPATIBILITY.PDF_V15_ACROBAT_6;

                    // 是否加密
                    if (!string.IsNullOrEmpty(pdfPassword))
                    {
                        opts["Kernel.Imf.PDF.PDFSecurity.Type"].EnumValue = IMF_PDFENCRYPTION.PDF_ENCRYPT_NONE;
                    }
                    else
                    {
                        opts["Kernel.Imf.PDF.PDFSecurity.Type"].EnumValue = IMF_PDFENCRYPTION.PDF_ENCRYPT_NONE;
                    }

                    // The output is deleted before any page is written, so the pages of this run
                    // start a fresh file and are not added to an older one.
                    if (!string.IsNullOrEmpty(outputFile))
                    {
                        // File.Delete does nothing when the file is missing, so a first run needs
                        // no existence check.
                        File.Delete(outputFile);
                    }

                    // The input is opened with the same settings that will write the output.
                    using (ImageFile srcImage = new ImageFile(inputFile, FILEOPENMODE.READED, IMF_FORMAT.FIO_AUTODETECT, opts))
                    {
                        // The password only opens the input; the output's security type is set to
                        // none above.
                        if (!string.IsNullOrEmpty(pdfPassword))
                        {
                            srcImage.PDFPassword = pdfPassword;
                        }

                        // As in OCR, the count is read after the password has been set.
                        int nPages = srcImage.PageCount;
                        if (srcImage.PageCount > 0)
                        {
                            for (int i = 0; i < nPages; i++)
                            {
                                using (Page page = new Page(srcImage, i, opts, false))
                                {
                                    // Preprocess, then Recognize, then the letters, for every page
                                    // in turn.
                                    page.Preprocess();

                                    // 并开始识别图片上的文本
                                    page.Recognize();

                                    // 将识别后的页面另存为DTXT文件
                                    Nuance.OmniPage.CSDK.ArgTypes.LETTER[] letters = page[IMAGEINDEX.IMGI_CURRENT].GetLetters();
                                    // One StringBuilder per page, so each page's text is kept
                                    // apart in the result list.
                                    StringBuilder strTxt = new StringBuilder();
                                    for (int k = 0; k < letters.Length; k++)
                                    {
                                        // Each page's text is built from its letter codes in the
                                        // order GetLetters returns them.
                                        strTxt.Append(letters[k].code);
                                    }

                                    // The page's text is added before the output is written, so it
                                    // is kept even if writing this page throws.
                                    listTxt.Add(strTxt.ToString());

                                    if (!string.IsNullOrEmpty(outputFile))
                                    {
                                        // From the first page on, the output format stays
                                        // XPS_OPCFORMAT for the rest of the loop, and every page
                                        // goes to the same outputFile.
                                        opts.DTXTOutputformat = DTXTOUTPUTFORMATS.XPS_OPCFORMAT;
                                        page.Convert2DTXT(outputFile);
                                    }

                                    // Recognition data is released after each page, once its
                                    // letters and output are written, so it does not build up over
                                    // long documents.
                                    page.FreeRecognitionData();
                                }
                            }
                        }
                        else
                        {
                            // An input that opens but reports no pages is flagged with -2 and
                            // returns an empty list.
                            m_ErrorCode = -2;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // The same code mapping as OCR: -2 for a CSDKException or whenever a password was
                // given, otherwise -1.
                if (ex.GetType().Name == "CSDKException" || !String.IsNullOrEmpty(pdfPassword))
                {
                    m_ErrorCode = -2;
                }
                else
                {
                    //无可用LICENSE数量
                    m_ErrorCode = -1;
                }
            }
            finally
            {
                Engine.ForceQuit();
                Process[] killOCR = Process.GetProcessesByName("NuanceLS");
                foreach (Process p in killOCR)
                {
                    p.Kill();
                }
            }

            LogWriter.LogWrite("=> " + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name);
            // On success the list holds one string per page in page order, and m_ErrorCode is left
            // as the caller set it.
            return listTxt;
        }
    }
}
