/*
 * Starts the application: Main sets up Windows Forms rendering, runs Setup and then blocks in the
 * message loop of the file-manager window. Setup fills the shared JsonData.Config with paths
 * beside the executable and under the user's application-data folder, and creates the folders. It
 * copies in shipped JSON files that are missing, then loads each data file into a JsonData static.
 * The order matters: Setting is read before the log and the language, which depend on it, and the
 * color template after it. Config is written to disk last, so the file holds every path assigned
 * here.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LibMyType;
using Newtonsoft.Json;

namespace PaperAirX
{
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created; Windows Forms throws if a window already
            // exists.
            Application.SetCompatibleTextRenderingDefault(false);
            // Setup runs before the form is built, so every JsonData static is filled when the
            // form reads it.
            Setup();
            Application.Run(new V2.FormV2_FileManager());
        }

        /// <summary>
        /// Everything the main window needs before it opens: the paths in JsonData.Config, the
        /// data folder under the user's application-data folder (CompanyName\ApName) with its
        /// folders and, where missing, the default files, then the settings, texts, profiles,
        /// plug-ins, folder tree, UI data and colours; the log, the registered window message, and
        /// the config file the OCR worker reads.
        /// </summary>
        public static void Setup()
        {
            JsonConfig c = JsonData.Config;
            string exeDir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            c.AppExePath = typeof(Program).Assembly.Location;
            c.PaperAirXOCR = Path.Combine(exeDir, "PaperAirXOCR.exe");
            c.DefaultDataPath = Path.Combine(exeDir, "Defaults");
            c.ImagePath = Path.Combine(c.DefaultDataPath, "Image");
            c.LanguageFilePath = Path.Combine(c.DefaultDataPath, "Language");
            c.DefaultProfileDataPath = Path.Combine(c.DefaultDataPath, "Profile");
            c.DefaultPatchCodePath = Path.Combine(c.DefaultDataPath, "PatchCode");

            // CompanyName and ApName are read from Config as it stands; Setup never assigns them.
            c.AppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), c.CompanyName, c.ApName);
            c.ConfigFile = Path.Combine(c.AppDataPath, "Config.json");
            c.SettingFile = Path.Combine(c.AppDataPath, "Setting.json");
            c.UserProfilesFile = Path.Combine(c.AppDataPath, "UserProfile.json");
            c.UserPlugFile = Path.Combine(c.AppDataPath, "UserPlugin.json");
            c.UserDocumentFile = Path.Combine(c.AppDataPath, "UserDocument.json");
            c.UIDataFile = Path.Combine(c.AppDataPath, "UIData.json");
            c.ColorTemplateFile = Path.Combine(c.AppDataPath, "ColorTemplate.json");
            c.LogPath = Path.Combine(c.AppDataPath, "Log");
            c.BugPath = Path.Combine(c.AppDataPath, "Bug");
            c.dbPath = Path.Combine(c.AppDataPath, "DB");
            c.AppBackupDB = Path.Combine(c.AppDataPath, "DBBackup");
            c.UserProfilesThumbnail = Path.Combine(c.AppDataPath, "ProfileThumbnail");
            c.ScanDataThumbnail = Path.Combine(c.AppDataPath, "Thumbnail");
            c.PluginDllPath = Path.Combine(c.AppDataPath, "Plugin");
            c.PluginSettingFilePath = Path.Combine(c.AppDataPath, "PluginSetting");
            c.TempFolderPath = Path.Combine(c.AppDataPath, "Temp");
            c.TempImageEditor = Path.Combine(c.AppDataPath, "TempImageEditor");
            c.RawDataPath = Path.Combine(c.AppDataPath, "RawData");
            c.ScanDataPoolPath = Path.Combine(c.AppDataPath, "ScanDataPool");
            c.OcrJobPoolPath = Path.Combine(c.AppDataPath, "OcrJobPool");
            c.ImportFiles = Path.Combine(c.AppDataPath, "ImportFiles");
            // CreateDirectory also creates missing parents and does nothing for a folder that
            // already exists, so this is harmless on every start.
            foreach (string dir in new string[] { c.AppDataPath, c.LogPath, c.BugPath, c.dbPath, c.AppBackupDB, c.UserProfilesThumbnail, c.ScanDataThumbnail, c.PluginDllPath, c.PluginSettingFilePath, c.TempFolderPath, c.TempImageEditor, c.RawDataPath, c.ScanDataPoolPath, c.OcrJobPoolPath, c.ImportFiles })
            {
                Directory.CreateDirectory(dir);
            }

            // The shipped data files go into the data folder under their own names; they name that
            // folder %AppDataPath%.
            string appDataJson = JsonConvert.ToString(c.AppDataPath).Trim('"');
            // appDataJson is the path as a JSON string body without quotes, so backslashes are
            // doubled. For example, C:\A becomes C:\\A, which keeps the replaced placeholder valid
            // inside a JSON string.
            foreach (string file in Directory.GetFiles(Path.Combine(c.DefaultDataPath, "Data"), "*.json"))
            {
                string target = Path.Combine(c.AppDataPath, Path.GetFileName(file));
                if (!File.Exists(target))
                {
                    // A file is copied only while absent, so later user edits survive restarts.
                    // Copies are written as UTF-16.
                    File.WriteAllText(target, File.ReadAllText(file).Replace("%AppDataPath%", appDataJson), Encoding.Unicode);
                }
            }

            JsonData.Setting = Read<JsonSetting>(c.SettingFile);
            Directory.CreateDirectory(JsonData.Setting.WorkFolder);
            // An empty LogFilePath setting falls back to PaperAirX.log in the Log folder.
            LogWriter.m_LogFilePath = string.IsNullOrEmpty(JsonData.Setting.LogFilePath) ? Path.Combine(c.LogPath, "PaperAirX.log") : JsonData.Setting.LogFilePath;
            // A Debug value of 0 turns logging off before the first log line below.
            LogWriter.m_Enable = JsonData.Setting.Debug != 0;
            LogWriter.LogWrite($"<= {typeof(Program).FullName}.Setup");

            // en-US is always loaded as the base text set.
            JsonData.OrgLangStrings = Read<JsonLanguageItem>(Path.Combine(c.LanguageFilePath, "en-US.json"));
            JsonData.Setting.CurrentLanguageFile = Path.Combine(c.LanguageFilePath, JsonData.Setting.LanguageID + ".json");
            // When no file exists for LanguageID, LangStrings is the same object as
            // OrgLangStrings.
            JsonData.LangStrings = File.Exists(JsonData.Setting.CurrentLanguageFile) ? Read<JsonLanguageItem>(JsonData.Setting.CurrentLanguageFile) : JsonData.OrgLangStrings;

            JsonData.UserProfile = Read<JsonUserProfile>(c.UserProfilesFile);
            JsonData.UserPlugin = Read<JsonUserPlugin>(c.UserPlugFile);
            MyPublic.ReLoadPlugins();
            JsonData.UserDocument = Read<JsonUserDocument>(c.UserDocumentFile);
            JsonData.UIData = Read<UIDataJson>(c.UIDataFile);
            JsonData.ColorTemplate = Read<JsonColorTemplate>(c.ColorTemplateFile);
            // When no template has the saved name, the first one is used; an empty Items list
            // throws here.
            JsonData.ActiveColorTemplate = JsonData.ColorTemplate.Items.Find(t => t.Name == JsonData.Setting.ColorTemplateName) ?? JsonData.ColorTemplate.Items[0];

            // Windows returns the same message number to every process that registers the same
            // string.
            JsonData.Event.RWID = LibWin32.MyWin32API.RegisterWindowMessage(string.Format("{0}.{1}", c.CompanyName, c.ApName));

            // The file is overwritten on every start, as indented UTF-16 JSON.
            File.WriteAllText(c.ConfigFile, JsonConvert.SerializeObject(c, Formatting.Indented), Encoding.Unicode);
            LogWriter.LogWrite($"=> {typeof(Program).FullName}.Setup");
        }

        private static T Read<T>(string file)
        {
            // No default is substituted: a missing file throws from File.ReadAllText, and the
            // exception ends Setup.
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(file));
        }
    }
}
