/*
 * Defines the data model that Newtonsoft.Json maps to and from the program's JSON text, with each
 * member tied to a fixed key by JsonProperty. A static class holds one shared instance of each
 * top-level section, so all code in the process reads and changes the same objects. Sections nest:
 * settings carry install status and file links, and a profile item bundles basic, advanced,
 * scan-to and tag settings. Settings and profile items can be copied two ways: shallow, which
 * shares nested objects with the original, or deep, through a serialize-then-deserialize round
 * trip.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace LibMyType
{
    /// <summary>
    /// Holds one instance of each section in static fields, so every caller shares the same objects
    /// for the life of the process. Assigning a new object to a field replaces it for later
    /// readers, while code that kept the old reference still sees the old object.
    /// </summary>
    public static class JsonData
    {
		/// <summary>
		/// ColorTemplate and ActiveColorTemplate have no initializer, unlike the other fields here,
		/// so both are null until assigned; read them only after that or check for null.
		/// </summary>
		[JsonProperty(PropertyName = "ColorTemplate")]
		public static JsonColorTemplate ColorTemplate;
        [JsonProperty(PropertyName = "ActiveColorTemplate")]
        public static JsonColorTemplateItem ActiveColorTemplate;
        [JsonProperty(PropertyName = "SystemInfo")]
        public static JsonSystemInfo SystemInfo = new JsonSystemInfo();
        [JsonProperty(PropertyName = "Event")]
        public static JsonEvent Event = new JsonEvent();
        [JsonProperty(PropertyName = "Config")]
        public static JsonConfig Config = new JsonConfig();
        [JsonProperty(PropertyName = "Setting")]
        public static JsonSetting Setting = new JsonSetting();
        [JsonProperty(PropertyName = "Device")]
        public static JsonDevice Device = new JsonDevice();
        [JsonProperty(PropertyName = "Plugins")]
        public static JsonPlugins Plugins = new JsonPlugins();
        /// <summary>
        /// UserProfile starts with Select at 0 and an empty ModelProfile list.
        /// </summary>
        [JsonProperty(PropertyName = "UserProfile")]
        public static JsonUserProfile UserProfile = new JsonUserProfile() { };
        [JsonProperty(PropertyName = "UserPlugin")]
        public static JsonUserPlugin UserPlugin = new JsonUserPlugin() { };
        [JsonProperty(PropertyName = "UserDocument")]
        public static JsonUserDocument UserDocument = new JsonUserDocument();
        /// <summary>
        /// OrgLangStrings and LangStrings are two separate instances of the same type, so changing
        /// one leaves the other as it was. Their Items list has no initializer, so it is null in
        /// both until assigned.
        /// </summary>
        [JsonProperty(PropertyName = "OrgLangStrings")]
        public static JsonLanguageItem OrgLangStrings = new JsonLanguageItem() { };
        [JsonProperty(PropertyName = "LangStrings")]
        public static JsonLanguageItem LangStrings = new JsonLanguageItem() { };
        /// <summary>
        /// The JSON key is UIDataJson while the field is UIData; anything that reads the JSON must
        /// use the key.
        /// </summary>
        [JsonProperty(PropertyName = "UIDataJson")]
        public static UIDataJson UIData = new UIDataJson() { };
    }
    /// <summary>
    /// RWID defaults to 0 and FactoryDefaults to false when nothing sets them.
    /// </summary>
    public class JsonEvent
    {
        [JsonProperty(PropertyName = "RWID")]
        public uint RWID;
        [JsonProperty(PropertyName = "FactoryDefaults")]
        public bool FactoryDefaults = false;
    }
    /// <summary>
    /// Holds names and file-system paths. The path fields mostly have no initializer and stay null
    /// until set, while the name and identifier fields start with fixed literals.
    /// </summary>
    public class JsonConfig
	{
        [JsonProperty(PropertyName = "CompanyName")]
        public string CompanyName = "Melrovik";
        [JsonProperty(PropertyName = "ApName")]
        public string ApName = "PaperAir";
        [JsonProperty(PropertyName = "AppExePath")]
        public string AppExePath;
        [JsonProperty(PropertyName = "AppCExePath")]
        public string AppCExePath;
        [JsonProperty(PropertyName = "AppDataPath")]
        public string AppDataPath;
        [JsonProperty(PropertyName = "LanguageFilePath")]
        public string LanguageFilePath;
        [JsonProperty(PropertyName = "ImagePath")]
        public string ImagePath;
        [JsonProperty(PropertyName = "LogPath")]
        public string LogPath;
        [JsonProperty(PropertyName = "BugPath")]
        public string BugPath;
        [JsonProperty(PropertyName = "ScannerIcon")]
        public string ScannerIcon;
        [JsonProperty(PropertyName = "ConfigFile")]
        public string ConfigFile;
        [JsonProperty(PropertyName = "SettingFile")]
        public string SettingFile;
        [JsonProperty(PropertyName = "UserProfilesFile")]
        public string UserProfilesFile;
        [JsonProperty(PropertyName = "UserProfilesThumbnail")]
        public string UserProfilesThumbnail;
        [JsonProperty(PropertyName = "ScanDataThumbnail")]
        public string ScanDataThumbnail;
        [JsonProperty(PropertyName = "UserDocumentFile")]
        public string UserDocumentFile;
        [JsonProperty(PropertyName = "UserPlugFile")]
        public string UserPlugFile;
        [JsonProperty(PropertyName = "ColorTemplateFile")]
        public string ColorTemplateFile;
        [JsonProperty(PropertyName = "UIDataFile")]
        public string UIDataFile;
        [JsonProperty(PropertyName = "APID")]
        public string APID = "5566";
        [JsonProperty(PropertyName = "StiName")]
        public string StiName = "Scanner Button Manager";
        /// <summary>
        /// VersionNum, Version, DebugVersion and, further down, PluginDllPath start as the literal
        /// text of their own names, so reading them before assignment gives that text rather than
        /// null.
        /// </summary>
        [JsonProperty(PropertyName = "VersionNum")]
        public string VersionNum = "VersionNum";
        [JsonProperty(PropertyName = "Version")]
        public string Version = "Version";
        [JsonProperty(PropertyName = "DebugVersion")]
        public string DebugVersion = "DebugVersion";
        [JsonProperty(PropertyName = "dbPath")]
        public string dbPath;
        /// <summary>
        /// The JSON key here differs from the field name AppBackupDB; the same holds for
        /// PluginSettingFilePath, TempFolderPath, SampleImagePath and UserSampleImagePath below, so
        /// search the JSON by key, not by field name.
        /// </summary>
        [JsonProperty(PropertyName = "PaperAirDB")]
        public string AppBackupDB;
        [JsonProperty(PropertyName = "PluginDllPath")]
        public string PluginDllPath = "PluginDllPath";
        [JsonProperty(PropertyName = "PluginSettingPath")]
        public string PluginSettingFilePath;
        [JsonProperty(PropertyName = "TempPath")]
        public string TempFolderPath;
        [JsonProperty(PropertyName = "RawDataPath")]
        public string RawDataPath;
        [JsonProperty(PropertyName = "ScanDataPoolPath")]
        public string ScanDataPoolPath;
        [JsonProperty(PropertyName = "OcrJobPoolPath")]
        public string OcrJobPoolPath;
        [JsonProperty(PropertyName = "DefaultDataPath")]
        public string DefaultDataPath;
        [JsonProperty(PropertyName = "DefaultProfileDataPath")]
        public string DefaultProfileDataPath;
        [JsonProperty(PropertyName = "DefaultPatchCodePath")]
        public string DefaultPatchCodePath;
        [JsonProperty(PropertyName = "InstallStatusFile")]
        public string InstallStatusFile;
        [JsonProperty(PropertyName = "TempImageEditor")]
        public string TempImageEditor;
        [JsonProperty(PropertyName = "ImportFiles")]
        public string ImportFiles;
        [JsonProperty(PropertyName = "PaperAirXOCR")]
        public string PaperAirXOCR;
        [JsonProperty(PropertyName = "SevenZipFile")]
        public string SevenZipFile;
        [JsonProperty(PropertyName = "SampleImage")]
        public string SampleImagePath;
        [JsonProperty(PropertyName = "UserSampleImage")]
        public string UserSampleImagePath;
        [JsonProperty(PropertyName = "DesktopShortcutLink")]
        public string DesktopShortcutLink;
        [JsonProperty(PropertyName = "SACFile")]
        public string SACFile;
    }
    /// <summary>
    /// The screen fields are ints that start at 0; the encoder list and the registry and WMI
    /// entries start null until filled.
    /// </summary>
    public class JsonSystemInfo
    {
        [JsonProperty(PropertyName = "MonitorDPI")] 
        public int MonitorDPI;
        [JsonProperty(PropertyName = "PrimaryScreenWidth")] 
        public int PrimaryScreenWidth;
        [JsonProperty(PropertyName = "PrimaryScreenHeight")] 
        public int PrimaryScreenHeight;
        /// <summary>
        /// ImageEncoders has no initializer, so it is null rather than empty until assigned.
        /// </summary>
        [JsonProperty(PropertyName = "ImageEncoders")] 
        public List<ImageCodecInfo> ImageEncoders;
        [JsonProperty(PropertyName = "NETFrameworkSetup")] 
        public JsonReg NetFrameworkSetup;
        [JsonProperty(PropertyName = "VisualStudio")] 
        public JsonReg VisualStudio;
        [JsonProperty(PropertyName = "StillImage")] 
        public JsonReg StillImage;
        [JsonProperty(PropertyName = "Win32_Processor")] 
        public JsonWMI Win32_Processor;
        [JsonProperty(PropertyName = "Win32_OperatingSystem")] 
        public JsonWMI Win32_OperatingSystem;  
    }
    /// <summary>
    /// The lists start empty and the nested InstallStatus and FileLink objects start as fresh
    /// instances, so code can add to or read them without a null check. Strings stay null and ints
    /// stay 0 until set or loaded.
    /// </summary>
    public class JsonSetting
    {
        [JsonProperty(PropertyName = "OcrLanguage")] 
        public List<string> OcrLanguage = new List<string>();
        [JsonProperty(PropertyName = "FilterFormat")] 
        public List<string> FilterFormat = new List<string>();
        [JsonProperty(PropertyName = "FilterType")] 
        public List<string> FilterType = new List<string>();
        [JsonProperty(PropertyName = "FilterVID")] 
        public string FilterVID;
        [JsonProperty(PropertyName = "LanguageID")] 
        public string LanguageID;
        [JsonProperty(PropertyName = "CurrentLanguageFile")] 
        public string CurrentLanguageFile;
        [JsonProperty(PropertyName = "WorkFolder")] 
        public string WorkFolder;
        [JsonProperty(PropertyName = "PluginWorkFolder")] 
        public string PluginWorkFolder;
        [JsonProperty(PropertyName = "CSDKPath")] 
        public string CSDKPath;
        [JsonProperty(PropertyName = "CSDKKeyPath")] 
        public string CSDKKeyPath;
        [JsonProperty(PropertyName = "ColorTemplateName")] 
        public string ColorTemplateName;
        /// <summary>
        /// OcrThreadCount, Debug and the size fields below are 0 when the JSON omits them, since
        /// they have no initializer.
        /// </summary>
        [JsonProperty(PropertyName = "OcrThreadCount")] 
        public int OcrThreadCount;
        [JsonProperty(PropertyName = "Debug")] 
        public int Debug;
        [JsonProperty(PropertyName = "LogFilePath")] 
        public string LogFilePath;
        [JsonProperty(PropertyName = "PluginSupportFormat")] 
        public List<string> PluginSupportFormat = new List<string>();
        [JsonProperty(PropertyName = "MaxPageCharSize")] 
        public int MaxPageCharSize;
        [JsonProperty(PropertyName = "LvThumbnailWidth")] 
        public int LvThumbnailWidth;
        [JsonProperty(PropertyName = "LvThumbnailHeight")] 
        public int LvThumbnailHeight;
        [JsonProperty(PropertyName = "InstallStatus")] 
        public InstallStatus InstallStatus = new InstallStatus();
        [JsonProperty(PropertyName = "FileLink")] 
        public FileLinkJson FileLink = new FileLinkJson();
        /// <summary>
        /// MemberwiseClone copies field values only, so the copy shares all four lists,
        /// InstallStatus and FileLink with this object: adding a language to the copy's OcrLanguage
        /// adds it to the original too. Strings and ints are independent after the copy.
        /// </summary>
        public JsonSetting ShallowCopy()
        {
            return (JsonSetting)this.MemberwiseClone();
        }
        /// <summary>
        /// A JSON round trip, so the copy has lists, InstallStatus and FileLink of its own.
        /// </summary>
        public JsonSetting DeepCopy()
        {
            return JsonConvert.DeserializeObject<JsonSetting>(JsonConvert.SerializeObject(this));
        }
    }
    /// <summary>
    /// Unlike JsonSetting, OcrLanguage here is a single string, not a list.
    /// </summary>
    public class ImportSettingJson
    {
        [JsonProperty(PropertyName = "OcrLanguage")] 
        public string OcrLanguage;
    }
    public class ExportSettingJson
    {
        [JsonProperty(PropertyName = "FileFormat")] 
        public string FileFormat;
        [JsonProperty(PropertyName = "OcrLanguage")] 
        public string OcrLanguage;
    }
    /// <summary>
    /// One string per output format, each under a key equal to its field name; all five start null.
    /// </summary>
    public class FileLinkJson
    {
        [JsonProperty(PropertyName = "JPG")] public string JPG;
        [JsonProperty(PropertyName = "PDF")] public string PDF;
        [JsonProperty(PropertyName = "DOCX")] public string DOCX;
        [JsonProperty(PropertyName = "XLSX")] public string XLSX;
        [JsonProperty(PropertyName = "PPTX")] public string PPTX;
    }
    /// <summary>
    /// ConvertSearchablePDF starts false and SelectModelName starts null.
    /// </summary>
    public class UIDataJson
    {
        [JsonProperty(PropertyName = "SelectModelName")]
        public string SelectModelName;
        [JsonProperty(PropertyName = "ConvertSearchablePDF")]
        public bool ConvertSearchablePDF = false;
    }
    /// <summary>
    /// All nine fields are strings with no initializer, so each is null until filled; the JSON keys
    /// match the field names, DRIVERPATH included in capitals.
    /// </summary>
    public class JsonDeviceInfo
    {
        [JsonProperty(PropertyName = "DeviceID")]
        public string DeviceID;
        [JsonProperty(PropertyName = "PNPDeviceID")]
        public string PNPDeviceID;
        [JsonProperty(PropertyName = "Description")]
        public string Description;
        [JsonProperty(PropertyName = "Name")]
        public string Name;
        [JsonProperty(PropertyName = "ClassGuid")]
        public string ClassGuid;
        [JsonProperty(PropertyName = "DriverDesc")]
        public string DriverDesc;
        [JsonProperty(PropertyName = "DRIVERPATH")]
        public string DRIVERPATH;
        [JsonProperty(PropertyName = "DriverVersion")]
        public string DriverVersion;
        [JsonProperty(PropertyName = "Vendor")]
        public string Vendor;
    }
    /// <summary>
    /// Select is an int that starts at 0 and ModelProfile starts as an empty list; nothing here
    /// ties one to the other.
    /// </summary>
    public class JsonUserProfile
    {
        [JsonProperty(PropertyName = "Select")] 
        public int Select;
        [JsonProperty(PropertyName = "ModelProfile")] 
        public List<JsonModelProfile> ModelProfile = new List<JsonModelProfile>() { };
    }
    /// <summary>
    /// The four nested settings objects start as fresh instances, so a new item can be filled in
    /// without null checks; the string properties start null.
    /// </summary>
    public class JsonProfileItem
    {
        [JsonProperty(PropertyName = "Timestamp")] 
        public string Timestamp { get; set; }
        [JsonProperty(PropertyName = "RandomCode")] 
        public string RandomCode { get; set; }
        [JsonProperty(PropertyName = "Thumbnail")] 
        public string Thumbnail { get; set; }
        [JsonProperty(PropertyName = "Type")] 
        public string Type { get; set; }
        [JsonProperty(PropertyName = "Name")] 
        public string Name { get; set; }
        [JsonProperty(PropertyName = "ButtonNumber")] 
        public string ButtonNumber { get; set; }
        [JsonProperty(PropertyName = "BaseSetting")] 
        public JsonBasicSetting BaseSetting { get; set; } = new JsonBasicSetting();
        [JsonProperty(PropertyName = "AdvanceSetting")] 
        public JsonAdvanceSetting AdvanceSetting { get; set; } = new JsonAdvanceSetting();
        [JsonProperty(PropertyName = "ScanToSetting")] 
        public JsonScanToSetting ScanToSetting { get; set; } = new JsonScanToSetting();
        [JsonProperty(PropertyName = "TagSetting")] 
        public JsonTagSetting TagSetting { get; set; } = new JsonTagSetting();
        
        /// <summary>
        /// The copy shares BaseSetting, AdvanceSetting, ScanToSetting and TagSetting with the
        /// original, so setting the copy's BaseSetting.FileFormat changes the original too; use
        /// DeepCopy for an independent item.
        /// </summary>
        public JsonProfileItem ShallowCopy()
        {
            return (JsonProfileItem)this.MemberwiseClone();
        }
        /// <summary>
        /// A JSON round trip, so the copy has nested settings of its own; editing them leaves the
        /// original profile as it was.
        /// </summary>
        public JsonProfileItem DeepCopy()
        {
            return JsonConvert.DeserializeObject<JsonProfileItem>(JsonConvert.SerializeObject(this));
        }
    }
    /// <summary>
    /// Most members are auto-properties, but OcrLanguage is a public field; Newtonsoft maps both
    /// kinds, so both appear in the JSON.
    /// </summary>
    public class JsonBasicSetting
    {
        [JsonProperty(PropertyName = "ImageFile")] 
        public string ImageFile { get; set; }
        [JsonProperty(PropertyName = "FileName")] 
        public string FileName { get; set; }
        [JsonProperty(PropertyName = "FileNameRule")] 
        public string FileNameRule { get; set; }
        [JsonProperty(PropertyName = "FileFormat")] 
        public string FileFormat { get; set; }
        [JsonProperty(PropertyName = "MultipleFormat")] 
        public string MultipleFormat { get; set; }
        /// <summary>
        /// The key keeps the spelling "ImageResulotion". Changing it breaks loading of existing
        /// profiles.
        /// </summary>
        [JsonProperty(PropertyName = "ImageResulotion")] 
        public string ImageResolution { get; set; }
        [JsonProperty(PropertyName = "OutputImageMode")] 
        public string OutputImageMode { get; set; }
        [JsonProperty(PropertyName = "PaperSize")] 
        public string PaperSize { get; set; }
        [JsonProperty(PropertyName = "ScanSide")] 
        public string ScanSide { get; set; }
        [JsonProperty(PropertyName = "DuplexScan")] 
        public string DuplexScan { get; set; }
        [JsonProperty(PropertyName = "Tag")] 
        public string Tag { get; set; }
        /// <summary>
        /// RemoveBlankPage and AutoRotate also exist in JsonAdvanceSetting under the same keys; the
        /// two objects are separate, and nothing in this file keeps their values equal.
        /// </summary>
        [JsonProperty(PropertyName = "RemoveBlankPage")] 
        public string RemoveBlankPage { get; set; }
        [JsonProperty(PropertyName = "AutoRotate")] 
        public string AutoRotate { get; set; }
        /// <summary>
        /// The key is ScanMultiFeedDetection while the property is MultiFeedDetection;
        /// JsonAdvanceSetting uses the same key with a matching property name.
        /// </summary>
        [JsonProperty(PropertyName = "ScanMultiFeedDetection")] 
        public string MultiFeedDetection { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new setting has no OCR languages rather than null.
        /// </summary>
        [JsonProperty(PropertyName = "OcrLanguage")] 
        public List<string> OcrLanguage = new List<string>();
        [JsonProperty(PropertyName = "OutputPathJsonItem")] 
        public string OutputPathJsonItem { get; set; }
        [JsonProperty(PropertyName = "OutputPath")] 
        public string OutputPath { get; set; }
        [JsonProperty(PropertyName = "IccProfileMode")] 
        public string IccProfileMode { get; set; }
        [JsonProperty(PropertyName = "EjectPaperOpposite")] 
        public string EjectPaperOpposite { get; set; }
    }
    /// <summary>
    /// Every member is a string property with no initializer, so each is null until set, including
    /// values whose names suggest numbers or switches.
    /// </summary>
    public class JsonAdvanceSetting
    {
        [JsonProperty(PropertyName = "CustomImageResolution")] 
        public string CustomImageResolution { get; set; }
        [JsonProperty(PropertyName = "RemoveBlankPage")] 
        public string RemoveBlankPage { get; set; }
        [JsonProperty(PropertyName = "AutoRotate")] 
        public string AutoRotate { get; set; }
        [JsonProperty(PropertyName = "ScanMultiFeedDetection")] 
        public string ScanMultiFeedDetection { get; set; }
        [JsonProperty(PropertyName = "AutoArchiving")] 
        public string AutoArchiving { get; set; }
        [JsonProperty(PropertyName = "Separation")] 
        public string Separation { get; set; }
        [JsonProperty(PropertyName = "SeparationByPageNumber")] 
        public string SeparationByPageNumber { get; set; }
        [JsonProperty(PropertyName = "ReserveBarcodePage")] 
        public string ReserveBarcodePage { get; set; }
    }
    /// <summary>
    /// PluginID starts as an empty list, so a new scan-to setting lists no plugins.
    /// </summary>
    public class JsonScanToSetting
    {
        [JsonProperty(PropertyName = "PluginID")] 
        public List<string> PluginID = new List<string>();
    }
    /// <summary>
    /// All three strings start null.
    /// </summary>
    public class JsonTagSetting
    {
        [JsonProperty(PropertyName = "Tag")] 
        public string Tag { get; set; }
        [JsonProperty(PropertyName = "Type")] 
        public string Type { get; set; }
        [JsonProperty(PropertyName = "TypeString")] 
        public string TypeString { get; set; }
    }
    /// <summary>
    /// PluginInfo has no initializer and is null until assigned; it is stored under the key
    /// PLUGIN_INFO, the same key JsonUserPluginItem uses.
    /// </summary>
    public class JsonPluginItem
    {
        [JsonProperty(PropertyName = "File")] 
        public string File { get; set; }
        [JsonProperty(PropertyName = "Group")] 
        public string Group { get; set; }
        [JsonProperty(PropertyName = "RandomCode")] 
        public string RandomCode { get; set; }
        [JsonProperty(PropertyName = "PLUGIN_INFO")] 
        public PLUGIN_INFO PluginInfo { get; set; }
    }
    /// <summary>
    /// Every property starts null, PluginInfo included.
    /// </summary>
    public class JsonUserPluginItem 
    {
        [JsonProperty(PropertyName = "ID")] 
        public string ID { get; set; }
        [JsonProperty(PropertyName = "Name")] 
        public string Name { get; set; }
        [JsonProperty(PropertyName = "Type")] 
        public string Type { get; set; }
        [JsonProperty(PropertyName = "PluginGroup")] 
        public string PluginGroup { get; set; }
        [JsonProperty(PropertyName = "DllPath")] 
        public string DllPath { get; set; }
        [JsonProperty(PropertyName = "SettingFilePath")] 
        public string SettingFilePath { get; set; }
        [JsonProperty(PropertyName = "FileFormat")] 
        public string FileFormat { get; set; }
        [JsonProperty(PropertyName = "PLUGIN_INFO")] 
        public PLUGIN_INFO PluginInfo { get; set; }
    } 
    /// <summary>
    /// Width and Height are ints and the resolutions are floats; all four start at 0.
    /// </summary>
    public class MyImgDescript
    {
        [JsonProperty(PropertyName = "Width")] 
        public int Width;
        [JsonProperty(PropertyName = "Height")] 
        public int Height;
        [JsonProperty(PropertyName = "XResolution")] 
        public float XResolution;
        [JsonProperty(PropertyName = "YResolution")] 
        public float YResolution; 
    }
    /// <summary>
    /// Items starts as an empty list, and the four string properties start null.
    /// </summary>
    public class UserFileSelect
    {
        [JsonProperty(PropertyName = "PDF_Password")] 
        public string PDF_Password { get; set; }
        [JsonProperty(PropertyName = "OcrLanguage")] 
        public string OcrLanguage { get; set; }
        [JsonProperty(PropertyName = "OutputFile")] 
        public string OutputFile { get; set; }
        [JsonProperty(PropertyName = "SNRule")] 
        public string SNRule { get; set; }
        [JsonProperty(PropertyName = "Items")] 
        public List<JsonUserSelectItem> Items { get; set; } = new List<JsonUserSelectItem>();
    }
    /// <summary>
    /// Page is kept as a string, so any page number in it must be parsed by the code that reads it.
    /// </summary>
    public class JsonUserSelectItem
    {
        [JsonProperty(PropertyName = "FilePath")] 
        public string FilePath { get; set; }
        [JsonProperty(PropertyName = "RandomCode")] 
        public string RandomCode { get; set; }
        [JsonProperty(PropertyName = "Page")] 
        public string Page { get; set; }
    }
    /// <summary>
    /// Items has no initializer, unlike most lists in this file, so it is null until assigned;
    /// check it before iterating.
    /// </summary>
    public class JsonLanguageItem
    {
        [JsonProperty(PropertyName = "ID")] 
        public string ID { get; set; }
        [JsonProperty(PropertyName = "Name")] 
        public string Name { get; set; }
        [JsonProperty(PropertyName = "Description")] 
        public string Description { get; set; }
        [JsonProperty(PropertyName = "Items")] 
        public List<string> Items { get; set; }
    }
}
