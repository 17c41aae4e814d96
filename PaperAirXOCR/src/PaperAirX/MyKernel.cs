/*
 * Builds and maintains a MyLucene keyword index of document pages, running recognition through
 * MyCSDK on melrovik files, image files and PDFs. Each row built here (LuData) carries one text:
 * the quoted file name, type and tag, then the recognised text, separated by blank lines. That
 * text is stored compressed with its original case in MetaData2 and lower-cased in MetaData. Most
 * updates search for the rows, rebuild the text, delete the old rows by a "0::Field::value" token
 * and add the rebuilt rows back. SearchData turns bracketed tokens such as RandomCode[x] and
 * BindFile[0] into those field tokens, and the static m_CancelEvent flag, read after each progress
 * callback, stops re-recognition early.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;

using LibMyType;
using LibFileFormat;
using LibLucene;
using LibCSDK;

namespace PaperAirX
{
    /// <summary>
    /// Holds no state except m_CancelEvent. Each method that touches the index creates its own
    /// MyLucene and calls Init on the given path before use, so no index handle is shared between
    /// calls.
    /// </summary>
    internal static class MyKernel
    {
        #region Define
        /// <summary>
        /// Read only by the RedoOCR variants that take a callback, and only right after they call
        /// it, so with no callback it is never checked. Nothing in this class resets it, so a
        /// caller that sets it must clear it before the next run.
        /// </summary>
        public static bool m_CancelEvent = false;           // 取消OCR
        #endregion

        /// <summary>KEYWORD建置(一般檔案) </summary>
        public static bool AddData(string melrovikFilePath, List<string> ocrLangs, string docTypeStr, string tagStr, string dbPath, bool ocrFlag = true)
        {
            // A missing file returns false before any index or engine object is created.
            if (File.Exists(melrovikFilePath) == false) { return false; }
            MyLucene myLucene = new MyLucene();
            List<LuData> data = new List<LuData>();
            // The pages gathered in data are written with one Add after the loop, so if anything
            // in the loop throws, none of this file's pages are added.
            myLucene.Init(dbPath);
            // One MyCSDK is built from the configured engine path, key path, company name and
            // application name, and is reused for every page.
            MyCSDK myCSDK = new MyCSDK(JsonData.Setting.CSDKPath, JsonData.Setting.CSDKKeyPath, JsonData.Config.CompanyName, JsonData.Config.ApName);
            MyFileFormat fileFormat = new MyFileFormat();
            // The header lists one item per page; each item supplies the RandomCode, size,
            // resolution, model name, type and tag copied below. A null header returns false.
            FileListInfo fileListInfo = fileFormat.GetHeadInfo(melrovikFilePath);
            if (fileListInfo == null) { return false; }
            for (int index = 0; index < fileListInfo.Items.Count; ++index)
            {
                List<string> tokenQueryString = new List<string>();
                // Both tokens end up in one query: RandomCode[code] and BindFile[0].
                tokenQueryString.Add(string.Format("RandomCode[{0}]", fileListInfo.Items[index].RandomCode));
                tokenQueryString.Add("BindFile[0]");
                // A page whose RandomCode already has a row is skipped, so running AddData again
                // on the same file adds only pages not yet indexed. SearchData turns the code into
                // a *code* contains-match.
                if (SearchData(tokenQueryString, dbPath, true).Count <= 0)
                {
                    Bitmap img = null;
                    MemoryStream pageRawData = null;
                    // A page that cannot be read or decoded leaves img null; it is still indexed,
                    // with an empty text in place of the recognised one.
                    try
                    {
                        // index is the same 0-based position as the header item, so the page data
                        // and its header entry stay paired.
                        pageRawData = fileFormat.GetPageRawData(melrovikFilePath, index);
                        img = new Bitmap(pageRawData);
                    }
                    catch (Exception ex)
                    {
                    }
                    List<string> items = new List<string>();
                    // items[0] is used as the page text below, so mOCR must return at least one
                    // entry. With ocrFlag false the bitmap is still decoded, but the text stays
                    // empty.
                    if (img != null && ocrFlag)
                        items = myCSDK.mOCR(img, ocrLangs);
                    else
                        items.Add("");
                    // The bitmap may read its stream until it is disposed, so the stream goes last.
                    if (img != null)
                        img.Dispose();
                    if (pageRawData != null)
                        pageRawData.Dispose();
                    LuData luData = new LuData();
                    // The ID is the local time as yyyyMMddHHmmssfff, 17 digits, so IDs sort by
                    // creation time when compared as plain strings. MovePage relies on this when
                    // it orders rows by ID.
                    luData.ID = string.Format("{0:yyyyMMddHHmmssfff}", DateTime.Now);
                    // The path and name come from the header's RealFilePath, not from
                    // melrovikFilePath, so the rows point at the path the header records.
                    luData.FilePath = fileListInfo.RealFilePath;
                    luData.FileName = Path.GetFileName(fileListInfo.RealFilePath);
                    // Page numbers are 1-based strings: header item 0 becomes "1".
                    luData.Page = (index + 1).ToString();
                    luData.PageWidth = fileListInfo.Items[index].Width;
                    luData.PageHeight = fileListInfo.Items[index].Height;
                    luData.PageResolution = fileListInfo.Items[index].XRes;
                    luData.PageSize = fileListInfo.Items[index].Size;
                    luData.ModelName = fileListInfo.Items[index].ModelName;
                    // LastWrite is the melrovik file's modification time, so it is the same on
                    // every page of the file.
                    luData.LastWrite = File.GetLastWriteTime(melrovikFilePath).ToString("yyyy-MM-dd HH:mm:ss");
                    luData.ProfileRandomCode = fileListInfo.Items[index].ProfileRandomCode;
                    // Every indexed text uses this layout: "name", blank line, "type", blank line,
                    // "tag", blank line, then the recognised text. UpdateTag splits on these
                    // blank lines, so keep the separator as two NewLines. For example, a.gv with
                    // type Invoice, tag Q1 and text "abc" gives
                    // "\"a.gv\"\r\n\r\n\"Invoice\"\r\n\r\n\"Q1\"\r\n\r\nabc".
                    string strInput = string.Format("\"{0}\"{1}{2}\"{3}\"{4}{5}\"{6}\"{7}{8}{9}", luData.FileName, Environment.NewLine, Environment.NewLine, fileListInfo.Items[index].Type, Environment.NewLine, Environment.NewLine, fileListInfo.Items[index].Tag, Environment.NewLine, Environment.NewLine, items[0]);
                    // MetaData2 keeps the original case for UpdateTag and UpdateOrgData, which
                    // decompress and split it. MetaData is the lower-cased copy; SearchData
                    // lower-cases its MetaData filters to match it.
                    luData.MetaData2 = Extensions.Compress(strInput);
                    luData.MetaData = strInput.ToLower();
                    StringBuilder stringBuilder = new StringBuilder();
                    // Each language is wrapped in brackets and joined without a separator: a list
                    // of A and B gives "[A][B]", and an empty list gives an empty string.
                    // UpdateOrgData splits this form back apart.
                    foreach (string ocrLang in ocrLangs)
                      stringBuilder.Append(string.Format("[{0}]", ocrLang));
                    luData.OcrLang = stringBuilder.ToString();
                    luData.RandomCode = fileListInfo.Items[index].RandomCode;
                    // Rows added here are marked "ocr". The RedoOCR and RedoOCR2SPDF variants that
                    // take a language list set Status to an empty string.
                    luData.Status = "ocr";
                    data.Add(luData);
                }
                tokenQueryString.Clear();
            }
            // Add is called even when every page was already indexed and data is empty. The method
            // returns true whenever the header could be read.
            myLucene.Add(data);
            return true;
        }

        /// <summary>KEYWORD建置(一般檔案) </summary>
        public static bool AddData(string melrovikFilePath, Nuance.OmniPage.CSDK.ArgTypes.LANGUAGES ocrLang, string docTypeStr, string tagStr, string dbPath, bool ocrFlag = true)
        {
            if (File.Exists(melrovikFilePath) == false) { return false; }
            MyLucene myLucene = new MyLucene();
            List<LuData> data = new List<LuData>();
            myLucene.Init(dbPath);
            MyCSDK myCSDK = new MyCSDK(JsonData.Setting.CSDKPath, JsonData.Setting.CSDKKeyPath, JsonData.Config.CompanyName, JsonData.Config.ApName);
            MyFileFormat fileFormat = new MyFileFormat();
            FileListInfo fileListInfo = fileFormat.GetHeadInfo(melrovikFilePath);
            if (fileListInfo == null) { return false; }
            for (int index = 0; index < fileListInfo.Items.Count; ++index)
            {
                List<string> tokenQueryString = new List<string>();
                tokenQueryString.Add(string.Format("RandomCode[{0}]", fileListInfo.Items[index].RandomCode));
                tokenQueryString.Add("BindFile[0]");
                if (SearchData(tokenQueryString, dbPath, true).Count <= 0)
                {
                    // Page loading and recognition are not wrapped in a try block in this
                    // overload. A page that cannot be decoded throws out of the method, and none
                    // of the file's pages are added.
                    MemoryStream pageRawData = fileFormat.GetPageRawData(melrovikFilePath, index);
                    Bitmap img = new Bitmap(pageRawData);
                    List<string> items = new List<string>();
                    // The bitmap is decoded even when ocrFlag is false. The text is then empty.
                    if (ocrFlag)
                        items = myCSDK.mOCR(img, ocrLang);
                    else
                        items.Add("");
                    // The bitmap may read its stream until it is disposed, so the stream goes last.
                    img.Dispose();
                    pageRawData.Dispose();
                    LuData luData = new LuData();
                    luData.ID = string.Format("{0:yyyyMMddHHmmssfff}", DateTime.Now);
                    luData.FilePath = fileListInfo.RealFilePath;
                    luData.FileName = Path.GetFileName(fileListInfo.RealFilePath);
                    luData.Page = (index + 1).ToString();
                    luData.PageWidth = fileListInfo.Items[index].Width;
                    luData.PageHeight = fileListInfo.Items[index].Height;
                    luData.PageResolution = fileListInfo.Items[index].XRes;
                    luData.PageSize = fileListInfo.Items[index].Size;
                    luData.ModelName = fileListInfo.Items[index].ModelName;
                    luData.LastWrite = File.GetLastWriteTime(melrovikFilePath).ToString("yyyy-MM-dd HH:mm:ss");
                    string strInput = string.Format("\"{0}\"{1}{2}\"{3}\"{4}{5}\"{6}\"{7}{8}{9}", luData.FileName, Environment.NewLine, Environment.NewLine, fileListInfo.Items[index].Type, Environment.NewLine, Environment.NewLine, fileListInfo.Items[index].Tag, Environment.NewLine, Environment.NewLine, items[0]);
                    luData.MetaData2 = Extensions.Compress(strInput);
                    luData.MetaData = strInput.ToLower();
                    // OcrLang holds the bare enum name without brackets, which is the single-name
                    // form that UpdateOrgData also accepts.
                    luData.OcrLang = ocrLang.ToString();
                    luData.RandomCode = fileListInfo.Items[index].RandomCode;
                    luData.Status = "ocr";
                    data.Add(luData);
                }
                tokenQueryString.Clear();
            }
            myLucene.Add(data);
            return true;
        }

        /// <summary>KEYWORD建置(一般檔案)(影像格式) </summary>
        public static bool AddOrgData(string FilePath, string randomCode, Nuance.OmniPage.CSDK.ArgTypes.LANGUAGES ocrLang, string docTypeStr, string tagStr, string dbPath)
        {
            // Indexes one image file as a single row with page "1". Nothing checks whether the
            // file already has a row, so calling this twice adds two rows.
            MyLucene myLucene = new MyLucene();
            List<LuData> data = new List<LuData>();
            myLucene.Init(dbPath);
            // Recognition runs on the file path directly, before the file is opened as a bitmap to
            // read its size.
            List<string> items = new MyCSDK(JsonData.Setting.CSDKPath, JsonData.Setting.CSDKKeyPath, JsonData.Config.CompanyName, JsonData.Config.ApName).OCR(FilePath, ocrLang);
            LuData luData = new LuData();
            luData.ID = string.Format("{0:yyyyMMddHHmmssfff}", DateTime.Now);
            luData.FilePath = FilePath;
            luData.FileName = Path.GetFileName(FilePath);
            luData.Tag = "";
            luData.Page = "1";
            // A file that cannot be opened as a Bitmap leaves the size, resolution and model
            // fields unset, and the row is still added.
            try
            {
                using (Bitmap bitmap = new Bitmap(FilePath))
                {
                    // Width and height are scaled to 300 dpi and truncated: a 1000-pixel-wide
                    // image at 200 dpi gives 1000*300/200 = 1500, and at 96 dpi gives 3125.
                    luData.PageWidth = ((int)(bitmap.Width * 300 / bitmap.HorizontalResolution)).ToString();
                    luData.PageHeight = ((int)(bitmap.Height * 300 / bitmap.VerticalResolution)).ToString();
                    // Only the horizontal resolution is stored. PageSize is the file length in
                    // bytes.
                    luData.PageResolution = bitmap.HorizontalResolution.ToString();
                    luData.PageSize = new FileInfo(FilePath).Length.ToString();
                    luData.ModelName = "";
                }
            }
            catch (Exception ex)
            {
            }
            luData.LastWrite = File.GetLastWriteTime(FilePath).ToString("yyyy-MM-dd HH:mm:ss");
            // Type and tag come from the arguments here, while AddData takes them from the page
            // header.
            string strInput = string.Format("\"{0}\"{1}{2}\"{3}\"{4}{5}\"{6}\"{7}{8}{9}", luData.FileName, Environment.NewLine, Environment.NewLine, docTypeStr, Environment.NewLine, Environment.NewLine, tagStr, Environment.NewLine, Environment.NewLine, items[0]);
            luData.MetaData2 = Extensions.Compress(strInput);
            luData.MetaData = strInput.ToLower();
            luData.OcrLang = ocrLang.ToString();
            // An empty or null randomCode is replaced by Path.GetRandomFileName, a random 8.3
            // name. The row still gets a code that SearchData's RandomCode[...] token can find.
            luData.RandomCode = !string.IsNullOrEmpty(randomCode) ? randomCode : Path.GetRandomFileName();
            data.Add(luData);
            myLucene.Add(data);
            return true;
        }

        /// <summary> KEYWORD建置(原始檔案) </summary>
        public static bool AddOrgData(string FilePath, string randomCode, List<string> m_OcrLangs, string docTypeStr, string tagStr, string dbPath)
        {
            MyLucene myLucene = new MyLucene();
            List<LuData> data = new List<LuData>();
            myLucene.Init(dbPath);
            int code = 0;
            // An empty string fills the password argument, the slot that RedoOCR fills with
            // m_PasswordStr.
            List<string> items = new MyCSDK(JsonData.Setting.CSDKPath, JsonData.Setting.CSDKKeyPath, JsonData.Config.CompanyName, JsonData.Config.ApName).OCR(ref code, FilePath, m_OcrLangs, "");
            LuData luData = new LuData();
            luData.ID = string.Format("{0:yyyyMMddHHmmssfff}", DateTime.Now);
            luData.FilePath = FilePath;
            luData.FileName = Path.GetFileName(FilePath);
            luData.Tag = "";
            luData.Page = "1";
            try
            {
                using (Bitmap bitmap = new Bitmap(FilePath))
                {
                    luData.PageWidth = ((int)(bitmap.Width * 300 / bitmap.HorizontalResolution)).ToString();
                    luData.PageHeight = ((int)(bitmap.Height * 300 / bitmap.VerticalResolution)).ToString();
                    luData.PageResolution = bitmap.HorizontalResolution.ToString();
                    luData.PageSize = new FileInfo(FilePath).Length.ToString();
                    luData.ModelName = "";
                }
            }
            catch (Exception ex)
            {
            }
            luData.LastWrite = File.GetLastWriteTime(FilePath).ToString("yyyy-MM-dd HH:mm:ss");
            string strInput = string.Format("\"{0}\"{1}{2}\"{3}\"{4}{5}\"{6}\"{7}{8}{9}", luData.FileName, Environment.NewLine, Environment.NewLine, docTypeStr, Environment.NewLine, Environment.NewLine, tagStr, Environment.NewLine, Environment.NewLine, items[0]);
            luData.MetaData2 = Extensions.Compress(strInput);
            luData.MetaData = strInput.ToLower();
            // Same bracketed list form as AddData: "[A][B]" for the languages A and B.
            StringBuilder stringBuilder = new StringBuilder();
            foreach (string ocrLang in m_OcrLangs)
              stringBuilder.Append(string.Format("[{0}]", ocrLang));
            luData.OcrLang = stringBuilder.ToString();
            // As in the other overload, an empty code is replaced by a random 8.3 name.
            luData.RandomCode = !string.IsNullOrEmpty(randomCode) ? randomCode : Path.GetRandomFileName();
            data.Add(luData);
            myLucene.Add(data);
            return true;
        }

        /// <summary>重新KEYWORD(原始檔案)新Language</summary>
        public static int RedoOCR(string m_DbPath, LuData m_LuData, string m_PasswordStr, List<string> m_OcrLangs, string m_NewTypeStr = null, string m_NewTagStr = null, Action<int, string> callbackFunc = null)
        {
            MyLucene myLucene = new MyLucene();
            myLucene.Init(m_DbPath);
            MyCSDK myCSDK = new MyCSDK(JsonData.Setting.CSDKPath, JsonData.Setting.CSDKKeyPath, JsonData.Config.CompanyName, JsonData.Config.ApName);
            // LANG_NO anywhere in the list replaces the whole list with LANG_ENG, so [LANG_NO,
            // LANG_X] becomes [LANG_ENG]. The caller's list object is changed in place.
            if (m_OcrLangs.Contains("LANG_NO"))
            {
                m_OcrLangs.Clear();
                m_OcrLangs.Add("LANG_ENG");
            }
            // index is always 0 and count always 1. The callback sees 0 before recognition and 1
            // after, and 1 is also the success return value.
            int index = 0;
            if (callbackFunc != null)
            {
                callbackFunc(index, m_LuData.FileName);
                // Cancelling at this first callback returns 0 before any recognition runs.
                if (m_CancelEvent)
                    return 0;
            }
            int count = index + 1;
            int code = 0;
            List<string> items = myCSDK.OCR(ref code, m_LuData.FilePath, m_OcrLangs, m_PasswordStr);
            // A negative engine code is returned as is, so callers can tell success (1), cancel
            // (0) and failure (below 0) apart by sign.
            if (code < 0)
                return code;
            List<LuData> data = new List<LuData>();
            // A null type or tag keeps the row's DocumentType or Tag. An empty string replaces it,
            // unlike in UpdatePageData, where an empty string keeps the stored value.
            string strInput = string.Format("\"{0}\"{1}{2}\"{3}\"{4}{5}\"{6}\"{7}{8}{9}", m_LuData.FileName, Environment.NewLine, Environment.NewLine, m_NewTypeStr != null ? m_NewTypeStr : m_LuData.DocumentType, Environment.NewLine, Environment.NewLine, m_NewTagStr != null ? m_NewTagStr : m_LuData.Tag, Environment.NewLine, Environment.NewLine, items[0]);
            // m_LuData itself is changed and re-added, so the caller's object holds the new text,
            // languages and cleared Status afterwards.
            m_LuData.MetaData2 = Extensions.Compress(strInput);
            m_LuData.MetaData = strInput.ToLower();
            StringBuilder stringBuilder = new StringBuilder();
            foreach (string ocrLang in m_OcrLangs)
              stringBuilder.Append(string.Format("[{0}]", ocrLang));
            m_LuData.OcrLang = stringBuilder.ToString();
            m_LuData.Status = "";
            data.Add(m_LuData);
            List<string> tokenQueryString = new List<string>();
            // The delete matches this file's path and this page number exactly, so only this one
            // page's row is replaced by the Add that follows.
            tokenQueryString.Add(string.Format("0::FilePath::{0}", m_LuData.FilePath));
            tokenQueryString.Add(string.Format("0::Page::{0}", m_LuData.Page));
            myLucene.Delete(tokenQueryString);
            myLucene.Add(data);
            if (callbackFunc != null)
            {
                callbackFunc(count, m_LuData.FileName);
                // Cancelling here still returns 0, although the row has already been rewritten.
                if (m_CancelEvent)
                    return 0;
            }
            return count;
        }

        /// <summary>重新KEYWORD2SPDF(原始檔案)新Language</summary>
        public static int RedoOCR2SPDF(string m_DbPath, LuData m_LuData, string m_PasswordStr, List<string> m_OcrLangs, string m_NewTypeStr = null, string m_NewTagStr = null, Action<int, string> callbackFunc = null, bool m_ConvertSPDF = false)
        {
            MyLucene myLucene = new MyLucene();
            myLucene.Init(m_DbPath);
            MyCSDK myCSDK = new MyCSDK(JsonData.Setting.CSDKPath, JsonData.Setting.CSDKKeyPath, JsonData.Config.CompanyName, JsonData.Config.ApName);
            if (m_OcrLangs.Contains("LANG_NO"))
            {
                m_OcrLangs.Clear();
                m_OcrLangs.Add("LANG_ENG");
            }
            int index = 0;
            if (callbackFunc != null)
            {
                callbackFunc(index, m_LuData.FileName);
                if (m_CancelEvent)
                    return 0;
            }
            int count = index + 1;
            int code = 0;
            string strOutputFilePath = "";
            // With m_ConvertSPDF false the output path stays empty and PDF2sPDF is still called,
            // because the per-page texts come from its return value.
            if (m_ConvertSPDF)
                strOutputFilePath = Path.GetTempFileName();
            List<string> pageTexts = myCSDK.PDF2sPDF(ref code, m_LuData.FilePath, strOutputFilePath, m_OcrLangs, m_PasswordStr);
            // A negative code returns before the file or the index is touched.
            if (code < 0)
                return code;
            // The converted file replaces the original only when both files exist: the original is
            // deleted first, then the temp file is moved onto its path.
            if (File.Exists(m_LuData.FilePath) && File.Exists(strOutputFilePath))
            {
                File.Delete(m_LuData.FilePath);
                File.Move(strOutputFilePath, m_LuData.FilePath);
            }
            List<LuData> data = new List<LuData>();
            // Builds one row per returned page text, with pages renumbered from "1". Fields not
            // set in the loop come from m_LuData.DeepCopy(), so every page shares its RandomCode,
            // path and sizes.
            for (int pageIndex = 0; pageIndex < pageTexts.Count; ++pageIndex)
            {
                LuData luData = m_LuData.DeepCopy();
                // The type and tag rule matches RedoOCR: a null argument keeps the stored value,
                // and an empty string replaces it.
                string strInput = string.Format("\"{0}\"{1}{2}\"{3}\"{4}{5}\"{6}\"{7}{8}{9}", m_LuData.FileName, Environment.NewLine, Environment.NewLine, m_NewTypeStr != null ? m_NewTypeStr : m_LuData.DocumentType, Environment.NewLine, Environment.NewLine, m_NewTagStr != null ? m_NewTagStr : m_LuData.Tag, Environment.NewLine, Environment.NewLine, pageTexts[pageIndex]);
                luData.MetaData2 = Extensions.Compress(strInput);
                luData.MetaData = strInput.ToLower();
                StringBuilder stringBuilder = new StringBuilder();
                foreach (string ocrLang in m_OcrLangs)
                  stringBuilder.Append(string.Format("[{0}]", ocrLang));
                luData.OcrLang = stringBuilder.ToString();
                luData.Status = "";
                luData.Page = (pageIndex + 1).ToString();
                luData.ID = string.Format("{0:yyyyMMddHHmmssfff}", DateTime.Now);
                // LastWrite takes the current time rather than the file's timestamp, because the
                // file on disk may just have been replaced above.
                luData.LastWrite = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                data.Add(luData);
            }
            List<string> tokenQueryString = new List<string>();
            // The delete matches FilePath only, so every old page row of the file is removed and
            // the page count becomes pageTexts.Count. An empty pageTexts leaves the file with no
            // rows.
            tokenQueryString.Add(string.Format("0::FilePath::{0}", m_LuData.FilePath));
            myLucene.Delete(tokenQueryString);
            myLucene.Add(data);
            if (callbackFunc != null)
            {
                callbackFunc(count, m_LuData.FileName);
                if (m_CancelEvent)
                    return 0;
            }
            return count;
        }

        /// <summary>重新KEYWORD(原始檔案)新Language</summary>
        public static bool RedoOCR(string m_DbPath, List<LuData> m_LuData, List<string> m_OcrLangs, string m_NewTypeStr = null, string m_NewTagStr = null, Action<int, string> callbackFunc = null)
        {
            MyLucene myLucene = new MyLucene();
            myLucene.Init(m_DbPath);
            MyCSDK myCSDK = new MyCSDK(JsonData.Setting.CSDKPath, JsonData.Setting.CSDKKeyPath, JsonData.Config.CompanyName, JsonData.Config.ApName);
            if (m_OcrLangs.Contains("LANG_NO"))
            {
                m_OcrLangs.Clear();
                m_OcrLangs.Add("LANG_ENG");
            }
            // count tracks the files started. The first file gets callbacks 0 and 1, the second
            // gets 1 and 2, and a file that is skipped gets only its first callback.
            int count = 0;
            foreach (LuData luData in m_LuData)
            {
                if (callbackFunc != null)
                {
                    callbackFunc(count, luData.FileName);
                    // break stops the whole batch. Files already rewritten keep their new rows.
                    if (m_CancelEvent)
                        break;
                }
                ++count;
                int code = 0;
                // Every file is recognised with an empty password argument.
                List<string> items = myCSDK.OCR(ref code, luData.FilePath, m_OcrLangs, "");
                // A file that recognition fails on (a negative code, or no result at all) keeps
                // its row as it was, and the batch goes on with the next file.
                if (code < 0 || items.Count == 0)
                    continue;
                List<LuData> data = new List<LuData>();
                string strInput = string.Format("\"{0}\"{1}{2}\"{3}\"{4}{5}\"{6}\"{7}{8}{9}", luData.FileName, Environment.NewLine, Environment.NewLine, m_NewTypeStr != null ? m_NewTypeStr : luData.DocumentType, Environment.NewLine, Environment.NewLine, m_NewTagStr != null ? m_NewTagStr : luData.Tag, Environment.NewLine, Environment.NewLine, items[0]);
                luData.MetaData2 = Extensions.Compress(strInput);
                luData.MetaData = strInput.ToLower();
                StringBuilder stringBuilder = new StringBuilder();
                foreach (string ocrLang in m_OcrLangs)
                  stringBuilder.Append(string.Format("[{0}]", ocrLang));
                luData.OcrLang = stringBuilder.ToString();
                luData.Status = "";
                // Each file is deleted and added on its own, so a cancel or an exception keeps
                // every file finished before it.
                data.Add(luData);
                List<string> tokenQueryString = new List<string>();
                tokenQueryString.Add(string.Format("0::FilePath::{0}", luData.FilePath));
                tokenQueryString.Add(string.Format("0::Page::{0}", luData.Page));
                myLucene.Delete(tokenQueryString);
                myLucene.Add(data);
                if (callbackFunc != null)
                {
                    callbackFunc(count, luData.FileName);
                    if (m_CancelEvent)
                        break;
                }
            }
            // Returns true even when the batch was cancelled or every file failed.
            return true;
        }

        /// <summary>重新KEYWORD(原始檔案)新Language</summary>
        public static bool RedoOCR(string m_DbPath, List<LuData> m_LuData, Nuance.OmniPage.CSDK.ArgTypes.LANGUAGES LANGUAGES, string m_NewTypeStr = null, string m_NewTagStr = null)
        {
            MyLucene myLucene = new MyLucene();
            myLucene.Init(m_DbPath);
            MyCSDK myCSDK = new MyCSDK(JsonData.Setting.CSDKPath, JsonData.Setting.CSDKKeyPath, JsonData.Config.CompanyName, JsonData.Config.ApName);
            // This overload takes no callback and never checks m_CancelEvent. Status is left as it
            // was, and OcrLang becomes the bare enum name.
            foreach (LuData luData in m_LuData)
            {
                List<string> items = myCSDK.OCR(luData.FilePath, LANGUAGES);
                List<LuData> data = new List<LuData>();
                // As in the other RedoOCR variants, a null type or tag keeps the stored value.
                string strInput = string.Format("\"{0}\"{1}{2}\"{3}\"{4}{5}\"{6}\"{7}{8}{9}", luData.FileName, Environment.NewLine, Environment.NewLine, m_NewTypeStr != null ? m_NewTypeStr : luData.DocumentType, Environment.NewLine, Environment.NewLine, m_NewTagStr != null ? m_NewTagStr : luData.Tag, Environment.NewLine, Environment.NewLine, items[0]);
                luData.MetaData2 = Extensions.Compress(strInput);
                luData.MetaData = strInput.ToLower();
                luData.OcrLang = LANGUAGES.ToString();
                data.Add(luData);
                List<string> tokenQueryString = new List<string>();
                tokenQueryString.Add(string.Format("0::FilePath::{0}", luData.FilePath));
                tokenQueryString.Add(string.Format("0::Page::{0}", luData.Page));
                myLucene.Delete(tokenQueryString);
                myLucene.Add(data);
            }
            return true;
        }

        /// <summary> 重新OCR(參考Delete Add方式)</summary>
        public static bool UpdatePageDataEx(string m_DbPath, LuData m_LuData, string m_NewTypeStr = null, string m_NewTagStr = null, string m_NewOcrStr = null)
        {
            bool flag = false;
            int totalDocs = 0;
            MyLucene myLucene = new MyLucene();
            myLucene.Init(m_DbPath);
            // A null row returns false, but only after the index has been opened.
            if (m_LuData == null)
                return flag;
            List<string> tokenQueryString = new List<string>();
            tokenQueryString.Clear();
            tokenQueryString.Add(string.Format("0::FilePath::{0}", m_LuData.FilePath));
            tokenQueryString.Add(string.Format("0::Page::{0}", m_LuData.Page.ToString()));
            // Looks up the row by exact FilePath and Page. Only a single hit is updated; zero or
            // several matches return false.
            List<LuData> search = myLucene.Search(out totalDocs, tokenQueryString, 1, 1);
            if (search.Count == 1)
            {
                object type;
                // A null or empty new type, tag or text keeps the stored value.
                if (!string.IsNullOrEmpty(m_NewTypeStr))
                    type = m_NewTypeStr;
                else
                    type = search[0].DocumentType;
                object tag;
                if (!string.IsNullOrEmpty(m_NewTagStr))
                    tag = m_NewTagStr;
                else
                    tag = search[0].Tag;
                object text;
                if (!string.IsNullOrEmpty(m_NewOcrStr))
                {
                    text = m_NewOcrStr;
                }
                else
                {
                    // Without a new text the page keeps its own (the search asked for the full text).
                    text = search[0].MetaData;
                }
                string strInput = string.Format("\"{0}\"{1}{2}\"{3}\"{4}{5}\"{6}\"{7}{8}{9}", search[0].FileName, Environment.NewLine, Environment.NewLine, type, Environment.NewLine, Environment.NewLine, tag, Environment.NewLine, Environment.NewLine, text);
                // A compressed text longer than 16383 returns false and leaves the row as it was.
                search[0].MetaData2 = Extensions.Compress(strInput);
                if (search[0].MetaData2.Length > 16383)
                    return false;
                myLucene.Delete(tokenQueryString);
                search[0].MetaData = strInput.ToLower();
                // The stored Tag field follows, so the old tag no longer finds the page.
                search[0].Tag = tag as string;
                // search holds only the one row, so Add writes back just this page with its other
                // fields as found.
                myLucene.Add(search);
                flag = true;
            }
            else
                flag = false;
            return flag;
        }

        /// <summary> 重新OCR(參考Delete Add方式)</summary>
        public static bool UpdatePageData(string m_DbPath, LuData m_LuData, int m_PageNum, string m_NewOcrStr = "", string m_NewTypeStr = "", string m_NewTagStr = "")
        {
            int totalDocs = 0;
            MyLucene myLucene = new MyLucene();
            myLucene.Init(m_DbPath);
            List<string> tokenQueryString = new List<string>();
            tokenQueryString.Clear();
            tokenQueryString.Add(string.Format("0::FilePath::{0}", m_LuData.FilePath));
            tokenQueryString.Add(string.Format("0::Page::{0}", m_PageNum.ToString()));
            // The row is found by m_LuData's path and the m_PageNum argument, not m_LuData.Page,
            // so m_LuData supplies only the path.
            List<LuData> search = myLucene.Search(out totalDocs, tokenQueryString, 1, 0);
            if (search.Count == 1)
            {
                // An empty m_NewTypeStr or m_NewTagStr keeps the stored type or tag; the text is
                // replaced with m_NewOcrStr, which defaults to an empty string.
                string strInput = string.Format("\"{0}\"{1}{2}\"{3}\"{4}{5}\"{6}\"{7}{8}{9}", search[0].FileName, Environment.NewLine, Environment.NewLine, string.IsNullOrEmpty(m_NewTypeStr) ? search[0].DocumentType : m_NewTypeStr, Environment.NewLine, Environment.NewLine, string.IsNullOrEmpty(m_NewTagStr) ? search[0].Tag : m_NewTagStr, Environment.NewLine, Environment.NewLine, m_NewOcrStr);
                // Type and tag follow the empty-keeps-stored rule. The old row is deleted and then
                // re-added with its other fields as found.
                myLucene.Delete(tokenQueryString);
                search[0].MetaData2 = Extensions.Compress(strInput);
                search[0].MetaData = strInput.ToLower();
                myLucene.Add(search);
            }
            // Returns true even when nothing matched and nothing was changed.
            return true;
        }

        /// <summary>
        /// Works like the page-number overload, but the caller's tokens both find and delete the
        /// row. They go to MyLucene unchanged, so they must be field tokens such as
        /// "0::FilePath::path", not SearchData's bracketed forms. Status is overwritten with
        /// m_StatusStr, which defaults to an empty string.
        /// </summary>
        public static bool UpdatePageData(string m_DbPath, List<string> m_QueryString, int m_PageNum, string m_NewOcrStr = "", string m_NewTypeStr = "", string m_NewTagStr = "", string m_StatusStr = "")
        {
            int totalDocs = 0;
            MyLucene myLucene = new MyLucene();
            myLucene.Init(m_DbPath);
            List<LuData> search = myLucene.Search(out totalDocs, m_QueryString, 1, 0);
            if (search.Count == 1)
            {
                string strInput = string.Format("\"{0}\"{1}{2}\"{3}\"{4}{5}\"{6}\"{7}{8}{9}", search[0].FileName, Environment.NewLine, Environment.NewLine, string.IsNullOrEmpty(m_NewTypeStr) ? search[0].DocumentType : m_NewTypeStr, Environment.NewLine, Environment.NewLine, string.IsNullOrEmpty(m_NewTagStr) ? search[0].Tag : m_NewTagStr, Environment.NewLine, Environment.NewLine, m_NewOcrStr);
                myLucene.Delete(m_QueryString);
                search[0].MetaData2 = Extensions.Compress(strInput);
                search[0].MetaData = strInput.ToLower();
                search[0].Status = m_StatusStr;
                myLucene.Add(search);
            }
            return true;
        }

        /// <summary> 重新OCR(參考Delete Add方式)</summary>
        public static bool UpdateOrgData(LuData m_LuData, string dbPath)
        {
            // Finds the file's rows through SearchData, where FilePath[...] becomes a lower-cased
            // *path* contains-match.
            List<string> tokenQueryString = new List<string>();
            tokenQueryString.Clear();
            tokenQueryString.Add(string.Format("FilePath[{0}]", m_LuData.FilePath));
            tokenQueryString.Add("BindFile[0]");
            List<LuData> source = SearchData(tokenQueryString, JsonData.Config.dbPath, true);
            // A file with no rows returns false before any recognition runs.
            if (source.Count < 1)
                return false;
            MyCSDK myCSDK = new MyCSDK(JsonData.Setting.CSDKPath, JsonData.Setting.CSDKKeyPath, JsonData.Config.CompanyName, JsonData.Config.ApName);
            // The whole file is decoded into one bitmap, with its resolution rounded to whole dpi,
            // and mOCR's results are then paired with the rows by position.
            Bitmap bitmap = GetImageFromByteArray(File.ReadAllBytes(m_LuData.FilePath));
            // OcrLang is one LANGUAGES name or the list form "[LANG_X][LANG_Y]".
            List<string> items = myCSDK.mOCR(bitmap, m_LuData.OcrLang.Trim('[', ']').Split(new string[] { "][" }, StringSplitOptions.RemoveEmptyEntries).ToList());
            // All rows for the path are deleted, with the path lower-cased for this delete, before
            // the rewritten rows are added.
            Delete(new List<string>() { string.Format("0::FilePath::{0}", m_LuData.FilePath.ToLower()) }, JsonData.Config.dbPath);
            MyLucene myLucene = new MyLucene();
            // The rewritten rows are added to the index at dbPath.
            myLucene.Init(dbPath);
            // Pairs source[index] with items[index]; a row without a result keeps its text. The
            // rows are added once, after the loop.
            for (int index = 0; index < items.Count && index < source.Count; ++index)
            {
                // The type and the tag are read from the stored original-case text (name, type,
                // tag, text), as the raw rows carry neither.
                string[] fields = Extensions.Decompress(source[index].MetaData2).Split(new string[1] { string.Format("{0}{1}", Environment.NewLine, Environment.NewLine) }, 4, StringSplitOptions.None);
                // fields[1] and fields[2] are the quoted type and tag as stored. Trim removes the
                // quotes so the layout quotes them exactly once: "\"Invoice\"" becomes Invoice and
                // is then written as "\"Invoice\"" again.
                string strInput = string.Format("\"{0}\"{1}{2}\"{3}\"{4}{5}\"{6}\"{7}{8}{9}", source[index].FileName, Environment.NewLine, Environment.NewLine, fields[1].Trim('"'), Environment.NewLine, Environment.NewLine, fields[2].Trim('"'), Environment.NewLine, Environment.NewLine, items[index]);
                source[index].MetaData2 = Extensions.Compress(strInput);
                source[index].MetaData = strInput.ToLower();
            }
            // source is added in full, including rows beyond items.Count, which keep their old
            // text.
            myLucene.Add(source);
            return true;
        }

        /// <summary>
        /// Decodes image bytes through ImageConverter, then rounds a fractional resolution to the
        /// nearest whole dpi: 299.7 becomes 300 and 72.4 becomes 72.
        /// </summary>
        private static Bitmap GetImageFromByteArray(byte[] byteArray)
        {
            Bitmap bitmap = (Bitmap)new ImageConverter().ConvertFrom(byteArray);
            // If either axis has a fraction, both axes are rounded. For example, 300 and 199.5
            // become 300 and 200. Whole resolutions are left unchanged.
            if (bitmap != null && (bitmap.HorizontalResolution != (int)bitmap.HorizontalResolution || bitmap.VerticalResolution != (int)bitmap.VerticalResolution))
            {
                float x = (int)(bitmap.HorizontalResolution + 0.5);
                float y = (int)(bitmap.VerticalResolution + 0.5);
                bitmap.SetResolution(x, y);
            }
            return bitmap;
        }

        /// <summary>
        /// Writes prepared rows exactly as given, with no duplicate check. UpdateTag, SwapPage and
        /// MovePage call this after deleting the old rows.
        /// </summary>
        public static bool AddData(List<LuData> m_LuData, string dbPath)
        {
            MyLucene myLucene = new MyLucene();
            myLucene.Init(dbPath);
            myLucene.Add(m_LuData);
            return true;
        }

        /// <summary>
        /// Sorts each token into a metadata filter or a keyword and reads the BindFile number. It
        /// then runs one MyLucene search with fullData 0 and keepRaw passed through. For rows that
        /// MyLucene reports as lost, the thumbnail files are deleted before the result is returned.
        /// </summary>
        public static List<LuData> SearchData(List<string> tokenQueryString, string dbPath, bool keepRaw = false)
        {
            List<LuData> tokenData = null;
            // bind starts at 1, and only a BindFile[n] token changes it. SwapPage passes no such
            // token, so its lookups use 1.
            int bind = 1;
            int fullData = 0;
            List<string> inputMetaData = new List<string>();
            List<string> inputKeyWord = new List<string>();

            #region 搜尋條件分類
            // Checks run in order: search command, leading '-', the bracketed prefixes, and
            // finally a plain word, which becomes "keyword::word".
            foreach (string singleQueryToken in tokenQueryString)
            {
                // A token that MyLucene recognises as a search command goes to the keywords
                // unchanged, before any prefix is checked.
                if (MyLucene.IsSearchingCommand(singleQueryToken))
                    inputKeyWord.Add(singleQueryToken);
                else if (singleQueryToken[0] == '-')
                    inputMetaData.Add(string.Format("2::MetaData::*{0}*", singleQueryToken.TrimStart('-').ToLower()));
                else if (singleQueryToken.IndexOf("RandomCode[", 0) == 0)
                {
                    try
                    {
                        // RandomCode[AbC] gives 0::RandomCode::"*abc*". Replace removes every
                        // "RandomCode[" and TrimEnd removes every trailing ']'.
                        inputMetaData.Add(string.Format("0::RandomCode::\"*{0}*\"", singleQueryToken.Replace("RandomCode[", "").TrimEnd(']').ToLower()));
                    }
                    catch (Exception ex)
                    {
                    }
                }
                else if (singleQueryToken.IndexOf("FilePath[", 0) == 0)
                {
                    try
                    {
                        // FilePath[C:\Docs\a.gv] gives 0::FilePath::"*c:\docs\a.gv*", a
                        // lower-cased contains-match.
                        inputMetaData.Add(string.Format("0::FilePath::\"*{0}*\"", singleQueryToken.Replace("FilePath[", "").TrimEnd(']').ToLower()));
                    }
                    catch (Exception ex)
                    {
                    }
                }
                else if (singleQueryToken.IndexOf("FileFormat[", 0) == 0)
                {
                    try
                    {
                        // FileFormat[PDF] also targets FilePath, with the 1:: prefix:
                        // 1::FilePath::"*pdf*".
                        inputMetaData.Add(string.Format("1::FilePath::\"*{0}*\"", singleQueryToken.Replace("FileFormat[", "").TrimEnd(']').ToLower()));
                    }
                    catch (Exception ex)
                    {
                    }
                }
                else if (singleQueryToken.IndexOf("FileType[", 0) == 0)
                {
                    try
                    {
                        // FileType[Invoice] targets MetaData with the 1:: prefix:
                        // 1::MetaData::"*invoice*".
                        inputMetaData.Add(string.Format("1::MetaData::\"*{0}*\"", singleQueryToken.Replace("FileType[", "").TrimEnd(']').ToLower()));
                    }
                    catch (Exception ex)
                    {
                    }
                }
                else if (singleQueryToken.IndexOf("Page[", 0) == 0)
                {
                    try
                    {
                        // Page[3] gives 0::Page::"3", with no wildcards, so only page 3 matches
                        // and not 13.
                        inputMetaData.Add(string.Format("0::Page::\"{0}\"", singleQueryToken.Replace("Page[", "").TrimEnd(']').ToLower()));
                    }
                    catch (Exception ex)
                    {
                    }
                }
                else if (singleQueryToken.IndexOf("BindFile[", 0) == 0)
                {
                    try
                    {
                        // A value that is not an integer is caught, and bind keeps its previous
                        // value.
                        bind = int.Parse(singleQueryToken.Replace("BindFile[", "").TrimEnd(']'));
                    }
                    catch (Exception ex)
                    {
                    }
                }
                else
                    inputKeyWord.Add("keyword::" + singleQueryToken);
            }
            #endregion

            MyLucene myLucene = new MyLucene();
            int totalDocs = 0;
            List<LuData> lostLuDataList = null;
            myLucene.Init(dbPath);
            // Returns the matching rows and, separately, lostLuDataList.
            tokenData = myLucene.Search(out totalDocs, out lostLuDataList, inputMetaData, inputKeyWord, bind, fullData, keepRaw);
            if (lostLuDataList != null && lostLuDataList.Count > 0)
            {
                for (int index = 0; index < lostLuDataList.Count; ++index)
                {
                    try
                    {
                        // The thumbnail path is ScanDataThumbnail\RandomCode with no extension. A
                        // failure on one file is ignored, and the loop goes on to the next.
                        string path = string.Format("{0}\\{1}", JsonData.Config.ScanDataThumbnail, lostLuDataList[index].RandomCode);
                        if (File.Exists(path))
                            File.Delete(path);
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            return tokenData;
        }

        /// <summary>
        /// Deletes by field tokens passed to MyLucene unchanged, such as "0::FilePath::path";
        /// unlike SearchData, it does not convert bracketed tokens. Always returns true.
        /// </summary>
        public static bool Delete(List<string> delStr, string dbPath)
        {
            MyLucene myLucene = new MyLucene();
            myLucene.Init(dbPath);
            myLucene.Delete(delStr);
            return true;
        }

        /// <summary>修改TYPE、TAG </summary>
        public static bool UpdateTag(int dataType, string inData, string tagStr)
        {
            List<string> tokenQueryString = new List<string>();
            tokenQueryString.Clear();
            // dataType 0 selects rows by file path; any other value selects them by RandomCode.
            // Both lookups add BindFile[0].
            if (dataType == 0)
            {
                tokenQueryString.Add(string.Format("FilePath[{0}]", inData));
                tokenQueryString.Add("BindFile[0]");
            }
            else
            {
                tokenQueryString.Add(string.Format("RandomCode[{0}]", inData));
                tokenQueryString.Add("BindFile[0]");
            }
            // Reads from JsonData.Config.dbPath, the same index the rows are written back to
            // below.
            List<LuData> data = SearchData(tokenQueryString, JsonData.Config.dbPath, true);
            for (int index = 0; index < data.Count; ++index)
            {
                // Splits the original-case text (MetaData2) into name, type, tag and the rest, which
                // keeps any further blank lines.
                string[] fields = Extensions.Decompress(data[index].MetaData2).Split(new string[1] { string.Format("{0}{1}", Environment.NewLine, Environment.NewLine) }, 4, StringSplitOptions.None);
                // The third field, the tag, is replaced by tagStr. A text with fewer than three
                // blank lines gives a shorter array and throws here.
                string strInput = string.Format("{0}{4}{4}{1}{4}{4}\"{2}\"{4}{4}{3}", fields[0], fields[1], tagStr, fields[3], Environment.NewLine);
                // For example, the AddData sample text with tagStr Q2 becomes
                // "\"a.gv\"\r\n\r\n\"Invoice\"\r\n\r\n\"Q2\"\r\n\r\nabc". Name and type keep the
                // quotes they were stored with.
                data[index].MetaData2 = Extensions.Compress(strInput);
                data[index].MetaData = strInput.ToLower();
            }
            tokenQueryString.Clear();
            foreach (LuData luData in data)
            {
                string deleteToken = "";
                // One delete token is made per distinct path or code. It is an exact 0:: match,
                // while the search used a contains-match.
                if (dataType == 0)
                    deleteToken = string.Format("0::FilePath::{0}", luData.FilePath);
                else
                    deleteToken = string.Format("0::RandomCode::{0}", luData.RandomCode);
                if (!tokenQueryString.Contains(deleteToken))
                    tokenQueryString.Add(deleteToken);
            }
            // All found rows are deleted before any rewritten row is added back.
            Delete(tokenQueryString, JsonData.Config.dbPath);
            AddData(data, JsonData.Config.dbPath);
            // Returns true even when nothing matched; the delete and the add then get empty lists.
            return true;
        }

        /// <summary>AB Page不一致，交換角色設定</summary>
        public static bool SwapPage(string filePath, string aRC, string bRC)
        {
            // Two codes that are equal, ignoring case, return true without changing anything.
            if (aRC.Equals(bRC, StringComparison.OrdinalIgnoreCase))
                return true;
            MyFileFormat myFileFormat = new MyFileFormat();
            // The page infos are read from the file by code, and their RandomCode values drive the
            // index lookups.
            MyFileInfo pageInfoA = myFileFormat.GetPageInfo(filePath, aRC);
            MyFileInfo pageInfoB = myFileFormat.GetPageInfo(filePath, bRC);
            List<string> tokenQueryStringA = new List<string>();
            List<string> tokenQueryStringB = new List<string>();
            tokenQueryStringA.Clear();
            tokenQueryStringA.Add(string.Format("RandomCode[{0}]", pageInfoA.RandomCode));
            List<LuData> dataA = SearchData(tokenQueryStringA, JsonData.Config.dbPath, true);
            tokenQueryStringB.Clear();
            tokenQueryStringB.Add(string.Format("RandomCode[{0}]", pageInfoB.RandomCode));
            List<LuData> dataB = SearchData(tokenQueryStringB, JsonData.Config.dbPath, true);
            // Both rows are removed before the exchange. The exchange reads dataA[0] and dataB[0],
            // so each code must already have an indexed row.
            Delete(new List<string>() { string.Format("0::RandomCode::{0}", pageInfoA.RandomCode) }, JsonData.Config.dbPath);
            Delete(new List<string>() { string.Format("0::RandomCode::{0}", pageInfoB.RandomCode) }, JsonData.Config.dbPath);
            // Only ID and Page are exchanged; the text and all other fields stay with their row. A
            // page-2 row with ID X and a page-5 row with ID Y become page 5 with Y and page 2 with
            // X.
            string id = dataA[0].ID;
            dataA[0].ID = dataB[0].ID;
            dataB[0].ID = id;
            string page = dataA[0].Page;
            dataA[0].Page = dataB[0].Page;
            dataB[0].Page = page;
            AddData(dataA, JsonData.Config.dbPath);
            AddData(dataB, JsonData.Config.dbPath);
            // The file's own page order is switched last, after the index has been updated.
            myFileFormat.SwitchPage(filePath, pageInfoA.RandomCode, pageInfoB.RandomCode);
            return true;
        }

        /// <summary>移動PAGE</summary>
        public static bool MovePage(string filePath, string aRC, string bRC)
        {
            if (aRC.Equals(bRC, StringComparison.OrdinalIgnoreCase))
                return true;
            MyFileFormat myFileFormat = new MyFileFormat();
            FileListInfo oldHeadInfo = myFileFormat.GetHeadInfo(filePath);
            // The file is changed first, and its new header then sets the order in which the rows
            // are renumbered.
            myFileFormat.MovePage(filePath, aRC, bRC);
            FileListInfo newHeadInfo = myFileFormat.GetHeadInfo(filePath);
            List<string> tokenQueryString = new List<string>();
            tokenQueryString.Clear();
            tokenQueryString.Add(string.Format("FilePath[{0}]", filePath));
            tokenQueryString.Add("BindFile[0]");
            List<LuData> data = SearchData(tokenQueryString, JsonData.Config.dbPath, true);
            // IDs are 17-digit time strings, so ordering by ID gives the rows in creation order.
            List<LuData> sortedData = data.OrderBy(c => c.ID).ThenBy(c => c.ID, new SemiNumericComparer()).ToList();
            List<LuData> newData = new List<LuData>();
            // For each position i in the new header, the row with that item's RandomCode gets page
            // i+1 and the i-th smallest ID. With IDs 100, 200 and 300 on pages 1 to 3, moving page
            // 3 to the front gives it page 1 and ID 100.
            for (int i = 0; i < newHeadInfo.Items.Count; i++)
            {
                foreach (LuData luData in sortedData)
                {
                    if (newHeadInfo.Items[i].RandomCode == luData.RandomCode)
                    {
                        // A copy is changed rather than luData, because sortedData[i].ID is read
                        // again for later positions.
                        LuData newLuData = luData.ShallowCopy();
                        newLuData.Page = (i + 1).ToString();
                        newLuData.ID = sortedData[i].ID;
                        newData.Add(newLuData);
                        break;
                    }
                }
            }
            // After this delete, only rows whose RandomCode appears in the new header are added
            // back.
            Delete(new List<string>() { string.Format("0::FilePath::{0}", filePath) }, JsonData.Config.dbPath);
            AddData(newData, JsonData.Config.dbPath);
            return true;
        }

        /// <summary> 輸出檔案及相關功能 </summary>
        public static bool ExportFile(MyType.FileOutputJson m_FileOutputJson)
        {
            // Writes the output the JSON describes. A melrovik output is re-indexed from
            // OutFilePath combined with OutFileName plus ".melrovik"; for example, folder D:\out
            // and name a give D:\out\a.melrovik.
            new MyFileFormat().FileOutput(m_FileOutputJson);
            // Only output written back as a melrovik file is indexed again, using the configured
            // recognition language.
            if (m_FileOutputJson.OutFileFormat.ToLower() == "melrovik")
                AddData(string.Format("{0}.{1}", Path.Combine(m_FileOutputJson.OutFilePath, m_FileOutputJson.OutFileName), m_FileOutputJson.OutFileFormat.ToLower()), JsonData.Setting.OcrLanguage, "", "", JsonData.Config.dbPath);
            return true;
        }

        /// <summary> 輸出影像檔 </summary>
        public static List<string> AvisioFileOutput(JsonSetting m_JsonSetting, JsonProfileItem m_JsonProfileItem, string m_MelrovikFile, string m_OutFolderPath, string m_FileName, FileFormat m_FileFormat)
        {
            MyType.FileOutputJson fileOutputJson = new MyType.FileOutputJson();
            MyFileFormat myFileFormat = new MyFileFormat();
            // Every page of the melrovik file is listed by RandomCode in header order, so the
            // output holds all pages.
            List<MyFileInfo> items = myFileFormat.GetHeadInfo(m_MelrovikFile).Items;
            for (int index = 0; index < items.Count; ++index)
            {
                MyType.FileOutputItems fileOutputItems = new MyType.FileOutputItems();
                fileOutputItems.InFilePath = m_MelrovikFile;
                fileOutputItems.RandomCode = items[index].RandomCode;
                fileOutputJson.Items.Add(fileOutputItems);
            }
            // JPEG quality is fixed at "50", given as a string.
            fileOutputJson.JpegProperty.Quality = "50";
            fileOutputJson.CSDKProperty.CSDKPath = m_JsonSetting.CSDKPath;
            fileOutputJson.CSDKProperty.CSDKKey = m_JsonSetting.CSDKKeyPath;
            fileOutputJson.CSDKProperty.CompanyName = JsonData.Config.CompanyName;
            fileOutputJson.CSDKProperty.ProductName = JsonData.Config.ApName;
            fileOutputJson.OutFilePath = m_OutFolderPath;
            fileOutputJson.OutFileName = m_FileName;
            // Any format not listed falls back to jpg.
            switch (m_FileFormat)
            {
                case FileFormat.FILE_FORMAT_BMP:
                    fileOutputJson.OutFileFormat = "bmp";
                    break;
                case FileFormat.FILE_FORMAT_JPG:
                    fileOutputJson.OutFileFormat = "jpg";
                    break;
                case FileFormat.FILE_FORMAT_MPDF:
                    fileOutputJson.OutFileFormat = "pdf";
                    break;
                case FileFormat.FILE_FORMAT_MDOCX:
                    fileOutputJson.OutFileFormat = "docx";
                    break;
                case FileFormat.FILE_FORMAT_MXLSX:
                    fileOutputJson.OutFileFormat = "xlsx";
                    break;
                case FileFormat.FILE_FORMAT_MPPTX:
                    fileOutputJson.OutFileFormat = "pptx";
                    break;
                default:
                    fileOutputJson.OutFileFormat = "jpg";
                    break;
            }
            // Returns FileOutput's list of strings unchanged.
            return myFileFormat.FileOutput(fileOutputJson);
        }

        /// <summary> 輸出檔案及相關功能(PlugIn) </summary>
        public static bool DoPlugin(List<string> m_FileList, JsonUserPluginItem m_JsonUserPluginItem, string m_LanguageID, out string m_PluginName, out string m_OutMsg)
        {
            bool result = true;
            m_PluginName = "";
            m_OutMsg = "";
            string mySettingFilePath = m_JsonUserPluginItem.SettingFilePath;
            string failMsg;
            MyPlugin myPlugin = new MyPlugin();
            // The plugin is loaded from DllPath. m_LanguageID must parse as an unsigned integer,
            // or uint.Parse throws before any file is processed.
            myPlugin.Init(m_JsonUserPluginItem.DllPath);
            myPlugin.LCID = uint.Parse(m_LanguageID);
            m_PluginName = myPlugin.PluginInfo.Name;
            // Both branches lead to the same ProcessFiles call, so only the PCF_FILE_PROCESSFILE
            // bit decides whether files are processed. Setting PCF_PROPERTYUI changes nothing
            // here.
            if ((myPlugin.PluginInfo.CapabilityFlag & MyPluginBase.PCF_PROPERTYUI) > 0)
            {
                if ((myPlugin.PluginInfo.CapabilityFlag & MyPluginBase.PCF_FILE_PROCESSFILE) > 0)
                {
                    myPlugin.ProcessFiles(mySettingFilePath, m_FileList, out failMsg);
                    // A non-empty failMsg marks failure and is passed out in m_OutMsg.
                    // m_PluginName is set even then.
                    if (!string.IsNullOrEmpty(failMsg))
                    {
                        result = false;
                        m_OutMsg = failMsg;
                    }
                }
            }
            else if ((myPlugin.PluginInfo.CapabilityFlag & MyPluginBase.PCF_FILE_PROCESSFILE) > 0)
            {
                myPlugin.ProcessFiles(mySettingFilePath, m_FileList, out failMsg);
                if (!string.IsNullOrEmpty(failMsg))
                {
                    result = false;
                    m_OutMsg = failMsg;
                }
            }
            myPlugin.Free();
            return result;
        }

        /// <summary> 過濾不同目錄下的相同檔名</summary>
        public static List<LuData> FilterSearchData(List<LuData> m_LuData, FilterSearchData m_FilterSearchData = null)
        {
            // With no filter or an empty FilePath, the list is returned untouched. Otherwise a row
            // is kept only when its directory equals the filter path, compared after lower-casing
            // both.
            if (m_FilterSearchData != null && !string.IsNullOrEmpty(m_FilterSearchData.FilePath))
            {
                string lower = m_FilterSearchData.FilePath.ToLower();
                // Walks backwards so that RemoveAt does not shift rows not yet checked. The
                // caller's list is changed in place and also returned.
                for (int index = m_LuData.Count - 1; index >= 0; --index)
                {
                    // Filter C:\Docs keeps C:\Docs\a.pdf and drops C:\Docs\Sub\a.pdf. A filter
                    // with a trailing backslash matches nothing, because GetDirectoryName returns
                    // the directory without one.
                    if (Path.GetDirectoryName(m_LuData[index].FilePath).ToLower() != lower)
                        m_LuData.RemoveAt(index);
                }
            }
            return m_LuData;
        }

        /// <summary>
        /// Gets the file's encryption level from a new MyCSDK built from the configured paths and
        /// names for this one call.
        /// </summary>
        public static Nuance.OmniPage.CSDK.ArgTypes.ENCRYPT_LEVEL CheckHasPassword(string m_File)
        {
            return new MyCSDK(JsonData.Setting.CSDKPath, JsonData.Setting.CSDKKeyPath, JsonData.Config.CompanyName, JsonData.Config.ApName).GetPDFHasPassword(m_File);
        }
    }
}
