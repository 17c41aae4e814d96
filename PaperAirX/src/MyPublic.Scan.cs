using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LibFileFormat;
using LibMyType;
using LibScanner;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PaperAirX
{
    /// <summary>
    /// Scanning: the devices of the still-image class, the profiles, and the scan itself.
    /// </summary>
    public static partial class MyPublic
    {
        private const string STILL_IMAGE_CLASS_KEY = @"SYSTEM\CurrentControlSet\Control\Class\{6bdd1fc6-810f-11d0-bec7-08002be2092f}";

        /// <summary>
        /// True while StartScan2 runs; the progress window closes when it turns false.
        /// </summary>
        public static volatile bool m_Scanning = false;

        /// <summary>
        /// Starts the program anew and ends this one.
        /// </summary>
        public static void RestartAP()
        {
            StartExe(JsonData.Config.AppExePath, "");
            Application.Exit();
        }

        /// <summary>
        /// A device id is the number of the device's still-image class key ("0000" is 0), as the
        /// button manager names the device; its model is the key's DriverDesc (the scanner list's
        /// key).
        /// </summary>
        public static string GetModelName(int m_DeviceID)
        {
            return GetDeviceValue(m_DeviceID, "DriverDesc");
        }

        /// <summary>
        /// The serial number: the last part of the device's instance id (USB\VID_&amp;PID_\serial).
        /// </summary>
        public static string GetDeviceSnEx2(int m_DeviceID)
        {
            string m_DeviceInstance = GetDeviceValue(m_DeviceID, "DeviceID");
            return m_DeviceInstance.Substring(m_DeviceInstance.LastIndexOf('\\') + 1);
        }

        private static string GetDeviceValue(int m_DeviceID, string m_Name)
        {
            using (RegistryKey m_Key = Registry.LocalMachine.OpenSubKey(STILL_IMAGE_CLASS_KEY + "\\" + m_DeviceID.ToString("D4")))
            {
                return m_Key == null ? "" : (m_Key.GetValue(m_Name) ?? "").ToString();
            }
        }

        /// <summary>
        /// The driver of the device whose DriverDesc is m_ModelName.
        /// </summary>
        private static string GetDriverPath(string m_ModelName)
        {
            using (RegistryKey m_ClassKey = Registry.LocalMachine.OpenSubKey(STILL_IMAGE_CLASS_KEY))
            {
                foreach (string m_Name in m_ClassKey.GetSubKeyNames())
                {
                    using (RegistryKey m_Key = m_ClassKey.OpenSubKey(m_Name))
                    {
                        if ((m_Key.GetValue("DriverDesc") ?? "").ToString() == m_ModelName)
                        {
                            return (m_Key.GetValue("DRIVERPATH") ?? "").ToString();
                        }
                    }
                }
            }
            return "";
        }

        public static T CloneJson<T>(T m_Source)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(m_Source));
        }

        /// <summary>
        /// Copies every property of the source onto the target; the nested settings are shared,
        /// not copied.
        /// </summary>
        public static void DuckCopyShallow(JsonProfileItem m_Target, JsonProfileItem m_Source)
        {
            foreach (PropertyInfo m_Property in typeof(JsonProfileItem).GetProperties())
            {
                if (m_Property.CanWrite)
                {
                    m_Property.SetValue(m_Target, m_Property.GetValue(m_Source));
                }
            }
        }

        public static string GetTimestampString()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmssfff");
        }

        /// <summary>
        /// Writes a w x h PNG of the picture m_SrcImage to m_DestFile; without a picture nothing is
        /// written.
        /// </summary>
        public static void GetThumbnailFile2(int w, int h, string m_SrcImage, string m_DestFile)
        {
            if (!File.Exists(m_SrcImage))
            {
                return;
            }
            using (Image m_Thumbnail = GetThumbnailFile(w, h, m_SrcImage))
            {
                m_Thumbnail.Save(m_DestFile, ImageFormat.Png);
            }
        }

        public static JsonProfileItem GetProfile(JsonModelProfile m_JsonModelProfile, string m_RandomCode)
        {
            return m_JsonModelProfile.Items.Find(x => x.RandomCode == m_RandomCode);
        }

        /// <summary>
        /// Scans the feeder with the profile m_RandomCode of the model profile (its device is the
        /// one whose DriverDesc is the model's name) and writes the pages as one document of the
        /// profile's file type (MELROVIK, PDF or JPG) into the profile's folder, with its
        /// thumbnail, then indexes it: a .melrovik with its pages marked for recognition, queued in
        /// the scan pool for the OCR worker, which is started; a PDF or JPG recognised at once. The
        /// profile's scan-to plug-ins get the files. The outcome goes into m_JsonEndScanReport,
        /// the plug-ins' messages into m_ScanReportJson.
        /// </summary>
        public static void StartScan2(ref JsonMyScanProfile m_JsonMyScanProfile)
        {
            LogWriter.LogWrite($"<= {typeof(MyPublic).FullName}.StartScan2");
            m_Scanning = true;
            JsonMyScanProfile p = m_JsonMyScanProfile;
            JsonProfileItem m_Item = GetProfile(p.m_JsonModelProfile, p.m_RandomCode);
            p.m_ScanReportJson = new MyType.ScanReportJson { ProfileName = m_Item.Name, PluginItems = new List<MyType.ScanReportPluginItem>() };
            p.m_JsonEndScanReport = p.m_JsonEndScanReport ?? new JsonEndScanReport();
            MyType.JsonScanProfile m_ScanProfile = new MyType.JsonScanProfile
            {
                APID = p.m_APID,
                DriverFilePath = GetDriverPath(p.m_JsonModelProfile.ModelName),
                ScanPoolPath = Path.Combine(JsonData.Config.RawDataPath, Path.GetRandomFileName()),
                Config = JsonData.Config,
                Setting = p.m_JsonSetting,
                JsonModelProfile = p.m_JsonModelProfile,
                JsonUserDocument = p.m_JsonUserDocument,
                ExInformation = p.m_ExInformationJson,
                JsonProfileItem = m_Item
            };
            try
            {
                List<string> m_Pages = new ScannerEx().Scan(ref m_ScanProfile);
                p.m_JsonEndScanReport.outLastError = m_ScanProfile.LastStatus;
                if (m_Pages.Count > 0)
                {
                    List<string> m_Files = WriteScanDocument(p, m_Item, m_Pages);
                    p.m_JsonEndScanReport.outFileCount = m_Files.Count;
                    foreach (string m_ID in m_Item.ScanToSetting.PluginID)
                    {
                        JsonUserPluginItem m_Plugin = p.m_JsonUserPlugin.Items.Find(x => x.ID == m_ID);
                        if (m_Plugin == null)
                        {
                            continue;
                        }
                        string m_PluginName, m_Message;
                        MyKernel.DoPlugin(m_Files, m_Plugin, new CultureInfo(p.m_JsonSetting.LanguageID).LCID.ToString(), out m_PluginName, out m_Message);
                        p.m_ScanReportJson.PluginItems.Add(new MyType.ScanReportPluginItem { Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), Name = m_PluginName, Message = m_Message });
                    }
                    if (Path.GetExtension(m_Files[0]) == MyFileFormat.FileExt)
                    {
                        File.Copy(m_Files[0], Path.Combine(JsonData.Config.ScanDataPoolPath, Path.GetRandomFileName() + MyFileFormat.FileExt));
                        StartExe(JsonData.Config.PaperAirXOCR, string.Format("-config:\"{0}\"", JsonData.Config.ConfigFile));
                    }
                }
            }
            catch (Exception ex)
            {
                p.m_JsonEndScanReport.outLastError = ex.Message;
                LogWriter.LogWrite($"StartScan2: {ex.Message}");
            }
            finally
            {
                if (Directory.Exists(m_ScanProfile.ScanPoolPath))
                {
                    Directory.Delete(m_ScanProfile.ScanPoolPath, true);
                }
                m_Scanning = false;
            }
            LogWriter.LogWrite($"=> {typeof(MyPublic).FullName}.StartScan2");
        }

        /// <summary>
        /// The pages go into a .melrovik (in the folder, or beside the pages to be converted to PDF
        /// or JPG); returns the document's files, each indexed and given its thumbnail.
        /// </summary>
        private static List<string> WriteScanDocument(JsonMyScanProfile p, JsonProfileItem m_Item, List<string> m_Pages)
        {
            JsonBasicSetting s = m_Item.BaseSetting;
            string m_Folder = s.OutputPath;
            if (string.IsNullOrEmpty(m_Folder))
            {
                m_Folder = JObject.FromObject(p.m_JsonUserDocument).SelectToken(s.OutputPathJsonItem)["Path"].ToString();
            }
            Directory.CreateDirectory(m_Folder);
            string m_Format = (s.FileFormat ?? "").ToUpper();
            string m_Name = string.Format("{0}_{1}", s.FileName, DateTime.Now.ToString("yyyyMMddHHmmssfff"));

            FileListInfo m_Head = new FileListInfo();
            List<byte[]> m_Data = new List<byte[]>();
            string m_Languages = string.Concat(s.OcrLanguage.Select(x => "[" + x + "]"));
            foreach (string m_Page in m_Pages)
            {
                byte[] m_Bytes = File.ReadAllBytes(m_Page);
                using (Bitmap m_Bitmap = new Bitmap(new MemoryStream(m_Bytes)))
                {
                    m_Head.Items.Add(new MyFileInfo
                    {
                        RandomCode = Path.GetRandomFileName(),
                        Format = "JPG",
                        Width = m_Bitmap.Width.ToString(),
                        Height = m_Bitmap.Height.ToString(),
                        BitsPerPixel = Image.GetPixelFormatSize(m_Bitmap.PixelFormat).ToString(),
                        XRes = ((int)m_Bitmap.HorizontalResolution).ToString(),
                        YRes = ((int)m_Bitmap.VerticalResolution).ToString(),
                        Type = m_Item.TagSetting.Type,
                        Tag = m_Item.TagSetting.Tag,
                        OcrLanguages = m_Languages,
                        ModelName = p.m_JsonModelProfile.ModelName,
                        ProfileRandomCode = m_Item.RandomCode,
                        OutputPaperSize = s.PaperSize,
                        OutputImageMode = s.OutputImageMode,
                        OutputResolution = s.ImageResolution
                    });
                }
                m_Data.Add(m_Bytes);
            }
            string m_Melrovik = Path.Combine(m_Format == "PDF" || m_Format == "JPG" ? Path.GetDirectoryName(m_Pages[0]) : m_Folder, m_Name + MyFileFormat.FileExt);
            m_Head.RealFilePath = m_Melrovik;
            new MyFileFormat().Write(m_Melrovik, m_Head, m_Data);

            List<string> m_Files = new List<string>();
            if (m_Format == "PDF" || m_Format == "JPG")
            {
                m_Files = MyKernel.AvisioFileOutput(p.m_JsonSetting, m_Item, m_Melrovik, m_Folder, m_Name, m_Format == "PDF" ? FileFormat.FILE_FORMAT_MPDF : FileFormat.FILE_FORMAT_JPG);
                for (int i = 0; i < m_Files.Count; i++)
                {
                    string m_RandomCode = Path.GetRandomFileName();
                    SaveScanThumbnail(p, m_Pages[m_Format == "JPG" ? i : 0], m_Files[i], m_RandomCode);
                    MyKernel.AddOrgData(m_Files[i], m_RandomCode, s.OcrLanguage, m_Item.TagSetting.Type, m_Item.TagSetting.Tag, JsonData.Config.dbPath);
                }
            }
            else
            {
                SaveScanThumbnail(p, m_Pages[0], m_Melrovik, m_Head.Items[0].RandomCode);
                MyKernel.AddData(m_Melrovik, s.OcrLanguage, m_Item.TagSetting.Type, m_Item.TagSetting.Tag, JsonData.Config.dbPath, false);
                m_Files.Add(m_Melrovik);
            }
            return m_Files;
        }

        /// <summary>
        /// The list's thumbnail of a document (ScanDataThumbnail\RandomCode), with the icon of its
        /// file type in the corner when the scan's image list has one.
        /// </summary>
        private static void SaveScanThumbnail(JsonMyScanProfile p, string m_Page, string m_File, string m_RandomCode)
        {
            using (Image m_Thumbnail = GetThumbnailFile(p.m_ExInformationJson.ThumbnailWidth, p.m_ExInformationJson.ThumbnailHeight, m_Page))
            {
                string m_Ext = Path.GetExtension(m_File).ToLower();
                if (p.m_ImageList != null && p.m_ImageList.Images.ContainsKey(m_Ext))
                {
                    using (Graphics g = Graphics.FromImage(m_Thumbnail))
                    {
                        Image m_Icon = p.m_ImageList.Images[m_Ext];
                        g.DrawImage(m_Icon, m_Thumbnail.Width - m_Icon.Width, m_Thumbnail.Height - m_Icon.Height);
                    }
                }
                m_Thumbnail.Save(Path.Combine(JsonData.Config.ScanDataThumbnail, m_RandomCode), ImageFormat.Png);
            }
        }

        /// <summary>
        /// Under Mono an .exe is run by mono.
        /// </summary>
        private static void StartExe(string m_Exe, string m_Arguments)
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                Process.Start("mono", string.Format("\"{0}\" {1}", m_Exe, m_Arguments));
            }
            else
            {
                Process.Start(m_Exe, m_Arguments);
            }
        }
    }
}
