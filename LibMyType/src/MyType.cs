/*
 * Declares data shapes for scanned pages, their processing settings and JSON job descriptions, as
 * nested types of MyType with no behaviour of their own. Classes with JsonProperty attributes map
 * JSON through Newtonsoft.Json: an LCD button list, a scan profile, file-output jobs and scan
 * reports. ScanDataInfo and ImageInfo carry a page as unmanaged pointers plus sizes, with decoded
 * barcodes attached. NIDATA and BARCODEINFO are packed sequential layouts for marshaling, where
 * field order and width fix every byte offset. The enums name integer codes for device status,
 * patch sheets, color spaces and rendering intents.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LibMyType
{
    /// <summary>
    /// MyType has no members besides nested types, so it acts as a container and callers write
    /// MyType.ScanDataInfo, MyType.NIDATA and so on.
    /// </summary>
    public class MyType
    {
        #region 結構
        /// <summary>
        /// Describes a device's LCD button set in JSON: identifying strings, display geometry in
        /// DeviceLCDInfo and one entry per button in Items. Each key is pinned by JsonProperty to
        /// the same text as the member, so renaming a C# property leaves the JSON key unchanged.
        /// </summary>
        public class JsonLCDInfo
        {
            [JsonProperty(PropertyName = "APID")]
            public string APID { get; set; }
            [JsonProperty(PropertyName = "DriverFilePath")]
            public string DriverFilePath { get; set; }
            [JsonProperty(PropertyName = "DeviceSN")]
            public string DeviceSN { get; set; }
            /// <summary>
            /// Created up front so the object is non-null right after construction; Newtonsoft's
            /// default object-creation handling fills this existing instance when the key is
            /// present, though an explicit JSON null replaces it with null.
            /// </summary>
            [JsonProperty(PropertyName = "DeviceLCDInfo")]
            public JsonDeviceLCDInfo DeviceLCDInfo = new JsonDeviceLCDInfo();
            /// <summary>
            /// Starts empty; when deserializing, Newtonsoft adds the JSON array's elements into
            /// this list rather than replacing it, and a missing key leaves it empty instead of
            /// null.
            /// </summary>
            [JsonProperty(PropertyName = "Items")]
            public List<JsonLCDInfoItem> Items = new List<JsonLCDInfoItem>();
        }
        /// <summary>
        /// Carries no JsonProperty attributes, so Newtonsoft uses the public field names Mode,
        /// Width and Length as keys and renaming a field changes the JSON. Mode is a byte, so only
        /// 0 to 255 fit; Width and Length are unsigned.
        /// </summary>
        public class JsonDeviceLCDInfo
        {
            public Byte Mode;
            public uint Width;
            public uint Length;
        }
        /// <summary>
        /// One LCD button: ButtonID is numeric while ButtonNumber is text, so a value such as "07"
        /// keeps its leading zero. ImageFile and OutputImageFile are two separate paths held side
        /// by side.
        /// </summary>
        public class JsonLCDInfoItem
        {
            [JsonProperty(PropertyName = "ButtonID")]
            public int ButtonID { get; set; }
            [JsonProperty(PropertyName = "ButtonNumber")]
            public string ButtonNumber { get; set; }
            [JsonProperty(PropertyName = "ButtonName")]
            public string ButtonName { get; set; }
            [JsonProperty(PropertyName = "ImageFile")]
            public string ImageFile { get; set; }
            [JsonProperty(PropertyName = "OutputImageFile")]
            public string OutputImageFile { get; set; }
        }
       
        /// <summary>
        /// Top-level scan profile in JSON. Config, Setting, JsonModelProfile, JsonUserDocument,
        /// ExInformation and OutputFileList are auto-properties with no initializer, so they stay
        /// null unless the JSON supplies them; only the JsonProfileItem field is created up front.
        /// </summary>
        public class JsonScanProfile
        {
            /// <summary>
            /// APID and DriverFilePath use the same keys here as in JsonLCDInfo, so those two
            /// values read the same way from either document.
            /// </summary>
            [JsonProperty(PropertyName = "APID")]
            public string APID { get; set; }
            [JsonProperty(PropertyName = "DriverFilePath")]
            public string DriverFilePath { get; set; }
            [JsonProperty(PropertyName = "FilePath")]
            public string FilePath { get; set; }
            [JsonProperty(PropertyName = "ScanPoolPath")]
            public string ScanPoolPath { get; set; }
            [JsonProperty(PropertyName = "IccProfile")]
            public string IccProfile { get; set; }
            [JsonProperty(PropertyName = "LastStatus")]
            public string LastStatus { get; set; }
            [JsonProperty(PropertyName = "LastErrorCode")]
            public int LastErrorCode { get; set; }
            [JsonProperty(PropertyName = "IntelligentScan")]
            public string IntelligentScan { get; set; }
            [JsonProperty(PropertyName = "Config")]
            public JsonConfig Config { get; set; }
            [JsonProperty(PropertyName = "Setting")]
            public JsonSetting Setting { get; set; }
            [JsonProperty(PropertyName = "JsonModelProfile")]
            public JsonModelProfile JsonModelProfile { get; set; }
            [JsonProperty(PropertyName = "JsonUserDocument")]
            public JsonUserDocument JsonUserDocument { get; set; }
            [JsonProperty(PropertyName = "ExInformation")]
            public JsonExInformation ExInformation { get; set; }
            /// <summary>
            /// Null rather than empty when the key is absent, so check before iterating.
            /// </summary>
            [JsonProperty(PropertyName = "OutputFileList")]
            public List<string> OutputFileList { get; set; }
            /// <summary>
            /// A public field serialized under the key JsonProfileItem; unlike the properties above
            /// it is pre-created, so it stays non-null unless the JSON sets it to null.
            /// </summary>
            [JsonProperty(PropertyName = "JsonProfileItem")]
            public JsonProfileItem JsonProfileItem = new JsonProfileItem();
        }
        /// <summary>
        /// One scanned page as handed over in unmanaged memory: the pointers reference buffers this
        /// class neither allocates nor frees, and the int sizes sit beside them. Being a class
        /// without StructLayout, it is a managed holder passed by reference between callers, so
        /// every holder sees the same field values.
        /// </summary>
        public class ScanDataInfo
        {
            public IntPtr OffsetPtr; //Offset資訊
            public IntPtr ImagePtr1; // Side1
            public IntPtr ImagePtr2; // Side2
            public int PageSize; // 紀錄一頁的資料大小
            public int BlockSize; // 紀錄一個掃描Block的大小
            public int ImageSize1;
            public int ImageSize2;

            public int ScanImageType;
            public int PageNumber; // 64bit 需從0開始
            /// <summary>
            /// A plain int; casting it to DeviceErrorCode gives the named status, for example -2022
            /// reads as S_EOP.
            /// </summary>
            public int ScannerErrorCode;
            /// <summary>
            /// EndPage and isBlankPage are independent flags; nothing here ties them to each other
            /// or to ScannerErrorCode, so whoever fills the object keeps them consistent.
            /// </summary>
            public bool EndPage;

            public int pMethod;
            public int pMode;
            public byte pBlankPage;

            public bool isBlankPage;
            public string ModelName;
            public string OverScanSize;
            public string ScanMethod;
            public int ImageAlignment; // 圖片對齊
            /// <summary>
            /// Null until assigned; because ImageInfo is a class, two ScanDataInfo objects given
            /// the same instance share its fields.
            /// </summary>
            public ImageInfo ImageInfo;
            /// <summary>
            /// Null until assigned; BARCODEDATA is a struct, so reading an element from the list
            /// yields a copy and changing that copy leaves the list untouched.
            /// </summary>
            public List<BARCODEDATA> BarcodeData;
        }
        /// <summary>
        /// Raw image buffer: pData points to unmanaged data owned elsewhere, and the unsigned
        /// fields give geometry and byte size. Every number is a uint, so subtracting a larger
        /// value from a smaller one wraps to a huge number instead of going negative.
        /// </summary>
        public class ImageInfo
        {
            public IntPtr pData; // 紀錄圖像資料
            
            public uint Mode; // 模式
            public uint Pixel; // 一個Scan Line(byte unit, for 2pixels 1byte)
            public uint Line; // 掃描總Line數
            public uint BytesPerLine; // 一個Scan Line(byte unit, for 2pixels 1byte)
            public uint Resolution; // 掃描解析度
            public uint Size; // 圖像資料大小
        }
        /// <summary>
        /// End-of-file record with Size as an unsigned count and Pixels and Lines as signed ints.
        /// It is a class, not a sequential struct, so it has no fixed native layout.
        /// </summary>
        public class EofInfo
        {
            public uint Size; // 結構大小
            public int Pixels; // 一排的Pixel數
            public int Lines; // 一Page的Line數
        }
        /// <summary>
        /// Output job in JSON: destination folder, base name and format at the top, OCR engine
        /// settings in CSDKProperty, JPEG settings in JpegProperty and per-input entries in Items.
        /// OutFileFormat is free text rather than the FileFormat flags enum, so any mapping between
        /// the two is up to the caller.
        /// </summary>
        public class FileOutputJson
        {
            [JsonProperty(PropertyName = "OutFilePath")]
            public string OutFilePath { get; set; }
            [JsonProperty(PropertyName = "OutFileName")]
            public string OutFileName { get; set; }
            [JsonProperty(PropertyName = "OutFileFormat")]
            public string OutFileFormat { get; set; }
            /// <summary>
            /// The C# name MultipleFormat differs from its JSON key MultiPage; search payloads for
            /// MultiPage and keep the attribute if the property is renamed.
            /// </summary>
            [JsonProperty(PropertyName = "MultiPage")]
            public bool MultipleFormat { get; set; }
            /// <summary>
            /// CSDKProperty, JpegProperty and Items are all pre-created, so a job deserialized
            /// without those keys still has empty objects and an empty list rather than nulls.
            /// </summary>
            [JsonProperty(PropertyName = "CSDKProperty")]
            public CSDKPropertyJson CSDKProperty = new CSDKPropertyJson();
            [JsonProperty(PropertyName = "JpegProperty")]
            public JpegPropertyJson JpegProperty = new JpegPropertyJson();
            [JsonProperty(PropertyName = "Items")]
            public List<FileOutputItems> Items = new List<FileOutputItems>();
        }
        /// <summary>
        /// One input-to-output mapping; each item carries its own output path, name and format, so
        /// an item can differ from the job-level values in FileOutputJson. RandomCode is carried as
        /// text only.
        /// </summary>
        public class FileOutputItems
        {
            [JsonProperty(PropertyName = "InFilePath")]
            public string InFilePath { get; set; }
            [JsonProperty(PropertyName = "OutFilePath")]
            public string OutFilePath { get; set; }
            [JsonProperty(PropertyName = "OutFileName")]
            public string OutFileName { get; set; }
            [JsonProperty(PropertyName = "OutFileFormat")]
            public string OutFileFormat { get; set; }
            [JsonProperty(PropertyName = "RandomCode")]
            public string RandomCode { get; set; }
        }
        /// <summary>
        /// OCR engine settings as plain strings; OCRLanguage holds a single value while
        /// OCRLanguages is a list that stays null when its key is missing.
        /// </summary>
        public class CSDKPropertyJson
        {
            [JsonProperty(PropertyName = "CSDKPath")]
            public string CSDKPath { get; set; }
            [JsonProperty(PropertyName = "CSDKKey")]
            public string CSDKKey { get; set; }
            [JsonProperty(PropertyName = "CompanyName")]
            public string CompanyName { get; set; }
            [JsonProperty(PropertyName = "ProductName")]
            public string ProductName { get; set; }
            [JsonProperty(PropertyName = "OCRLanguage")]
            public string OCRLanguage { get; set; }
            [JsonProperty(PropertyName = "OCRLanguages")]
            public List<string> OCRLanguages { get; set; }
        }
        /// <summary>
        /// The property is named Quality but reads and writes the JSON key Compression, and it is a
        /// string, so {"Compression":"85"} sets Quality to "85" with no numeric parsing.
        /// </summary>
        public class JpegPropertyJson
        {
            [JsonProperty(PropertyName = "Compression")]
            public string Quality { get; set; }
        }
    
        /// <summary>
        /// Report of plug-in activity for one profile; the property PluginItems is stored under the
        /// key ScanReportPluginItem and is null when that key is absent.
        /// </summary>
        public class ScanReportJson
        {
            [JsonProperty(PropertyName = "ProfileName")]
            public string ProfileName { get; set; }
            [JsonProperty(PropertyName = "ScanReportPluginItem")]
            public List<ScanReportPluginItem> PluginItems { get; set; }

        }

        /// <summary>
        /// One report line; Time is kept as text, so ordering entries by time needs parsing by the
        /// reader.
        /// </summary>
        public class ScanReportPluginItem
        {
            [JsonProperty(PropertyName = "Time")]
            public string Time { get; set; }
            [JsonProperty(PropertyName = "Name")]
            public string Name { get; set; }
            [JsonProperty(PropertyName = "Message")]
            public string Message { get; set; }
        }

        /// <summary>
        /// Extra device details: thumbnail size as ints, and version and device identifiers as
        /// strings, each under a key of the same name.
        /// </summary>
        public class JsonExInformation
        {
            [JsonProperty(PropertyName = "ThumbnailWidth")]
            public int ThumbnailWidth { get; set; }
            [JsonProperty(PropertyName = "ThumbnailHeight")]
            public int ThumbnailHeight { get; set; }
            [JsonProperty(PropertyName = "DriverVersion")]
            public string DriverVersion { get; set; }
            [JsonProperty(PropertyName = "TWAINVersion")]
            public string TWAINVersion { get; set; }
            [JsonProperty(PropertyName = "REG_DeviceID")]
            public string REG_DeviceID { get; set; }
        }

        /// <summary>
        /// StructLayout on a struct of auto-properties applies to their compiler-generated backing
        /// fields; with CharSet.Unicode both strings marshal as UTF-16. The same type also
        /// serializes to JSON under the keys shown.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
        public struct PaperAirSMD
        {
            [JsonProperty(PropertyName = "ModelName")]
            public string ModelName { get; set; }
            [JsonProperty(PropertyName = "Procressbar1")]
            public string Procressbar1 { get; set; }
        };

        /// <summary>
        /// Scan progress and status snapshot. Being a struct, it is copied on assignment and when
        /// passed by value, so setting CancelScanFlag on a copy does not change the instance held
        /// elsewhere.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
        public struct PaperAirScanInfo
        {
            [JsonProperty(PropertyName = "ProfileName")]
            public string ProfileName { get; set; }
            [JsonProperty(PropertyName = "ModelName")]
            public string ModelName { get; set; }
            [JsonProperty(PropertyName = "ScanCount")]
            public int ScanCount { get; set; }
            [JsonProperty(PropertyName = "CancelScanFlag")]
            public int CancelScanFlag { get; set; }
            [JsonProperty(PropertyName = "Status")]
            public int Status { get; set; } // 大於0表示錯誤
            [JsonProperty(PropertyName = "ScanStatus")]
            public int ScanStatus { get; set; } // 大於0表示錯誤
            [JsonProperty(PropertyName = "WaitDevice")]
            public bool WaitDevice { get; set; }
            [JsonProperty(PropertyName = "Restart")]
            public bool Restart { get; set; }
        };

        // 除錯訊息Log
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
        public struct PaperAirDebugInfo
        {
            /// <summary>
            /// Datetime is text, not DateTime, so the JSON keeps whatever format the writer chose.
            /// </summary>
            [JsonProperty(PropertyName = "Datetime")]
            public string Datetime { get; set; }
            [JsonProperty(PropertyName = "EventLog")]
            public string EventLog { get; set; }
        };
   

        /// <summary>
        /// 條碼資訊
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BARCODEDATA
        {
            /// <summary>
            /// Pairs a barcode format name with its decoded text. With Pack = 1 and no CharSet, the
            /// default Ansi character set applies to both strings whenever this struct is
            /// marshaled.
            /// </summary>
            public string BarcodeFormat;  
            public string Text;
        }

    /// <summary>
    /// 條碼資訊
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BARCODEINFO
        {
            /// <summary>
            /// The four ints plus the uint Type fill the first 20 bytes, so Extend starts at offset
            /// 20.
            /// </summary>
            public int X; // Barcode X座標
            public int Y; // Barcode Y座標
            public int Pixel; // Barcode寬度
            public int Line; // Barcode高度
            public uint Type; // Barcode型態，目前僅支援QRCode與PDF417
            public pExtend Extend;
            /// <summary>
            /// A union: Param and Info share offset 0, so writing either one overwrites the other's
            /// bytes and only one reading is meaningful at a time.
            /// </summary>
            [StructLayout(LayoutKind.Explicit, Size = 4)]
            public struct pExtend
            {
                [FieldOffset(0)]
                public UInt32 Param;
                [FieldOffset(0)]
                public IntPtr Info;
            }
        }


        /// <summary>
        /// 色彩空間
        /// </summary>
        public enum ColorSpaceSignature
        {
            /// <summary>
            /// RGB
            /// </summary>
            RGB,
            /// <summary>
            /// RGB_16
            /// </summary>
            RGB_16,
            /// <summary>
            /// Lab
            /// </summary>
            Lab,
            /// <summary>
            /// Lab_16
            /// </summary>
            Lab_16,
            /// <summary>
            /// CMYK
            /// </summary>
            CMYK,
            /// <summary>
            /// CMYK_16
            /// </summary>
            CMYK_16,
            /// <summary>
            /// XYZ
            /// </summary>
            XYZ,
            /// <summary>
            /// XYZ_16
            /// </summary>
            XYZ_16,
            /// <summary>
            /// sRGB220
            /// </summary>
            sRGB220,
            /// <summary>
            /// sRGB220_16
            /// </summary>
            sRGB220_16,
            /// <summary>
            /// sRGB100
            /// </summary>
            sRGB100,
            /// <summary>
            /// sRGB100_16
            /// </summary>
            sRGB100_16,
            /// <summary>
            /// sRGB
            /// </summary>
            sRGB,
            /// <summary>
            /// sRGB_16
            /// </summary>
            sRGB_16,
            /// <summary>
            /// CMY
            /// </summary>
            CMY,
            /// <summary>
            /// CMY_16
            /// </summary>
            CMY_16,
            /// <summary>
            /// CLR6
            /// </summary>
            CLR6,
            /// <summary>
            /// CLR6_16
            /// </summary>
            CLR6_16,
            /// <summary>
            /// CLR7
            /// </summary>
            CLR7,
            /// <summary>
            /// CLR7_16
            /// </summary>
            CLR7_16,
            /// <summary>
            /// Adobe100
            /// </summary>
            Adobe100,
            /// <summary>
            /// Adobe100_16
            /// </summary>
            Adobe100_16,
            /// <summary>
            /// Adobe
            /// </summary>
            Adobe,
            /// <summary>
            /// Adobe_16
            /// </summary>
            Adobe_16,
            /// <summary>
            /// Apple100
            /// </summary>
            Apple100,
            /// <summary>
            /// Apple100_16
            /// </summary>
            Apple100_16,
            /// <summary>
            /// Apple
            /// </summary>
            Apple,
            /// <summary>
            /// Apple_16
            /// </summary>
            Apple_16,
            /// <summary>
            /// ColorMatch100
            /// </summary>
            ColorMatch100,
            /// <summary>
            /// ColorMatch100_16
            /// </summary>
            ColorMatch100_16,
            /// <summary>
            /// ColroMatch
            /// </summary>
            ColroMatch,
            /// <summary>
            /// ColorMatch_16
            /// </summary>
            ColorMatch_16,
            /// <summary>
            /// Ycc
            /// </summary>
            Ycc,
            /// <summary>
            /// Ycc_16
            /// </summary>
            Ycc_16,
            /// <summary>
            /// sRGB_KodakPhoto
            /// </summary>
            sRGB_KodakPhoto,
            /// <summary>
            /// sRGB_KodakPhoto_16
            /// </summary>
            sRGB_KodakPhoto_16,
            /// <summary>
            /// sRGB_KodakMix
            /// </summary>
            sRGB_KodakMix,
            /// <summary>
            /// sRGB_KodakMix_16
            /// </summary>
            sRGB_KodakMix_16,
            /// <summary>
            /// sRGB_KodakText
            /// </summary>
            sRGB_KodakText,
            /// <summary>
            /// sRGB_KodakText_16
            /// </summary>
            sRGB_KodakText_16,
            /// <summary>
            /// MaxColorSpace
            /// </summary>
            MaxColorSpace,
            /// <summary>
            /// UnKnownColorSpace
            /// </summary>
            UnKnownColorSpace = 0xFFFF
        }
        /// <summary>
        /// Status codes with S_SUCCESS at 0 and everything else negative. Not every negative value
        /// is a failure: S_EOP and S_BACKHOME mark finished pages or scans, and S_WARMUP a
        /// transient state. S_UNKNOW (-90000) and S_UNKNOWN (-2999) are distinct values, and -90000
        /// to -90002 equal the PAXEC codes. Casting an unlisted int such as -2002 yields an unnamed
        /// value whose ToString() prints "-2002".
        /// </summary>
        public enum DeviceErrorCode
        {
            /// <summary>
            /// 未知錯誤
            /// </summary>
            S_UNKNOW = -90000,
            /// <summary>
            /// 記憶體要求錯誤
            /// </summary>
            S_ERR_MEMORY = -90001,
            /// <summary>
            /// 圖像處理錯誤
            /// </summary>
            S_ERR_IMAGE = -90002,
            /// <summary>
            /// 成功
            /// </summary>
            S_SUCCESS = 0,
            /// <summary>
            /// Driver is busy
            /// </summary>
            S_DRIVER_BUSY = -2000,
            /// <summary>
            /// Device is busy
            /// </summary>
            S_DEVICE_BUSY = -2001,
            /// <summary>
            /// Scan timeout
            /// </summary>
            S_TIMEOUT = -2003,
            /// <summary>
            /// Communication error
            /// </summary>
            S_SCANNER_CONNECT_FAILED = -2004,
            /// <summary>
            /// Parameter error
            /// </summary>
            S_PARAMETER_ERROR = -2005,
            /// <summary>
            /// No available memory
            /// </summary>
            S_NOMEMORY = -2006,
            /// <summary>
            /// Device is locked
            /// </summary>
            S_DEVICELOCKED = -2008,
            /// <summary>
            /// Warmup message
            /// </summary>
            S_WARMUP = -2009,
            /// <summary>
            /// User cancels scanning
            /// </summary>
            S_CANCEL = -2010,
            /// <summary>
            /// Scanner is jam
            /// </summary>
            S_JAM = -2013,
            /// <summary>
            /// Scanner cover open
            /// </summary>
            S_COVEROPEN = -2014,
            /// <summary>
            /// Scanner have no paper
            /// </summary>
            S_NO_PAPER_IN_ADF = -2015,
            /// <summary>
            /// WINAPSI not ready
            /// </summary>
            S_NOWINASPI = -2018,
            /// <summary>
            /// WINAPSI not found any device
            /// </summary>
            S_NOTFOUNDDEVICE = -2019,
            /// <summary>
            /// Flatbed done
            /// </summary>
            S_BACKHOME = -2021,
            /// <summary>
            /// ADF page done
            /// </summary>
            S_EOP = -2022,
            /// <summary>
            /// System error occurs
            /// </summary>
            S_SYSTEMERROR = -2023,
            /// <summary>
            /// Write NVM fail
            /// </summary>
            S_WRITENVM = -2024,
            /// <summary>
            /// FED multi-tray error
            /// </summary>
            S_FEDMULTITRAY = -2025,
            /// <summary>
            /// Front door open
            /// </summary>
            S_FRONTDOOROPEN = -2026,
            /// <summary>
            /// Scanner meets skew condition
            /// </summary>
            S_SKEW = -2033,
            /// <summary>
            /// Scanner meets ultrasonic error
            /// </summary>
            S_ULTRASONIC_ERROR = -2036,
            /// <summary>
            /// AFE read write test fail
            /// </summary>
            S_AFE_RW_TEST_ERROR = -2037,
            /// <summary>
            /// Meet EOF code
            /// </summary>
            S_EOF = -2038,
            /// <summary>
            /// Scanning pages with blank paper detected code
            /// </summary>
            S_BLANKPAPER = -2039,
            /// <summary>
            /// Scanner fan error
            /// </summary>
            S_FAN_ERROR = -2040,
            /// <summary>
            /// Scanner light off
            /// </summary>
            S_LIGHT_OFF = -2041,
            /// <summary>
            /// System warming up
            /// </summary>
            S_SYSTEM_WARMUP = -2042,
            /// <summary>
            /// ASIC driver error
            /// </summary>
            S_ASIC_ERR = -2043,
            /// <summary>
            /// Staple error
            /// </summary>
            S_STAPLE = -2044,
            /// <summary>
            /// 請返回掃描完成(使用單張送紙、請使用多張送紙模式)
            /// </summary>
            S_EOS = -2045,
            /// <summary>
            /// 未知錯誤
            /// </summary>
            S_UNKNOWN = -2999,
            /// <summary>
            /// Flatbed frame missing
            /// </summary>
            S_FB_FRAM_ERR = -3003,
            /// <summary>
            /// ADF frame missing
            /// </summary>
            S_ADF_FRAM_ERR = -3004,
            /// <summary>
            /// Flatbed lamp error
            /// </summary>
            S_FB_LAMP_ERR = -3005,
            /// <summary>
            /// ADF lamp error
            /// </summary>
            S_ADF_LAMP_ERR = -3006,
            /// <summary>
            /// Flatbed cover open
            /// </summary>
            S_FB_COVER_OPEN = -3007,
            /// <summary>
            /// ADF rear tray paper full
            /// </summary>
            S_ADF_REAR_LAMP_ERR = -3010,
            /// <summary>
            /// 多張進紙錯誤
            /// </summary>
            S_MULTIFEED = -3101,
            /// <summary>
            /// Manual Calibration fail
            /// </summary>
            S_MANUAL_CALIBRATION_FAIL = -3201,
            /// <summary>
            /// Manual Calibration fail Lead Edge scan fail
            /// </summary>
            S_MANUAL_CALIBRATION_FAIL_LEAD_EDGE_FAIL = -3202,
            /// <summary>
            /// Manual Calibration fail Side Edge scan fail
            /// </summary>
            S_MANUAL_CALIBRATION_FAIL_SIDE_EDGE_FAIL = -3203,
            /// <summary>
            /// Manual Calibration fail Shading Target scan fail
            /// </summary>
            S_MANUAL_CALIBRATION_FAIL_SHADING_TARGET_FAIL = -3204,
            /// <summary>
            /// Pick Up Roller error (Calibration fail)
            /// </summary>
            S_PICK_UP_ROLLER_ERR = -3208,
            /// <summary>
            /// 遺漏進紙錯誤
            /// </summary>
            S_MISSFEED = -3211,
        }
        /// <summary>
        /// Explicit values 0 to 3 let an int map directly, so (Intent)2 is Saturation; values
        /// outside that range cast without error but have no name.
        /// </summary>
        public enum Intent
        {
            Perceptual = 0,
            Relative = 1,
            Saturation = 2,
            Absolute = 3,
        }
        /// <summary>
        /// JPEG動態資訊
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct JPGEXIFIMAGEINFO
        {
            /// <summary>
            /// With CharSet.Ansi each char element marshals as one byte, so each field takes 256
            /// bytes and the struct 512; give each array exactly 256 elements, leaving unused slots
            /// as zero chars.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public char[] strSoftware;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public char[] strArtist;
        }
        /// <summary>
        /// Pack = 1 removes all padding and the Ansi chars are one byte each, so offsets are fixed:
        /// Size at 0, Model at 4 through 27, InImage from 28. Adding, removing or resizing any
        /// field shifts every later offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct NIDATA
        {
            /// <summary>
            /// NIData結構大小
            /// </summary>
            public uint Size;
            /// <summary>
            /// 現在使用的掃描器型態
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
            public char[] Model;
            /// <summary>
            /// Embedded inline rather than by reference, so the whole input block is copied
            /// whenever NIDATA is copied.
            /// </summary>
            public pInImage InImage;
            /// <summary>
            /// Starts right after InImage's 36 bytes, at offset 64. Its size depends on pointer
            /// width, so NIDATA totals 242 bytes in a 32-bit process and 270 in a 64-bit one.
            /// </summary>
            public pOutImage OutImage;
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct pInImage
            {
                /// <summary>
                /// a:flatbed,b:ADF,c:BATCH,d:photo,e:film
                /// </summary>
                public byte ScanType;
                /// <summary>
                /// 著色模式之適用範圍
                /// <para>a:NORMAL解析度，如100,150,200字元</para> 
                /// <para>b:HIGH解析度，如300,400,600字元</para>
                /// <para>c:ULTRA解析度，如1200,2400,4800字元</para> 
                /// </summary> 
                public byte ScanMode;
                public byte BitsPerPixel;
                public byte SamplePerPixel;
                /// <summary>
                /// 掃描面積的位置
                /// </summary>
                public ushort x;
                /// <summary>
                /// 掃描面積的位置
                /// </summary>
                public ushort y;
                /// <summary>
                /// 掃描面積pixel(Width)
                /// </summary>
                public uint Pixel;
                /// <summary>
                /// 掃描面積Line(Height)
                /// </summary>
                public uint Line;
                /// <summary>
                /// n th page no.
                /// </summary>
                public ushort CurPages;
                /// <summary>
                /// 紙張最大可掃描寬度
                /// </summary>
                public ushort ScanTypeMaxWidth;
                /// <summary>
                /// x解析度
                /// </summary>
                public ushort XRes;
                /// <summary>
                /// y解析度
                /// </summary>
                public ushort YRes;
                /// <summary>
                /// 資料輸出的Width(byte unit)
                /// </summary>
                public uint BytesPerLine;
                /// <summary>
                /// This ColorFilter is its own byte, separate from the ColorFilter fields inside
                /// pBW and pGray.
                /// </summary>
                public byte ColorFilter;
                public byte BackgroundColor;
                public ushort EOPGap;
                /// <summary>
                /// 文件歪斜的角度
                /// </summary>
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
                public byte[] RefSkewAngle;
                /// <summary>
                /// RefSkewAngle and Reserved1 are two-byte inline arrays; a default NIDATA leaves
                /// them null, so assign a byte[2] to each before marshaling.
                /// </summary>
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
                public byte[] Reserved1;
            }
            /// <summary>
            /// Pack = 1 puts Option at offset 3, right after the two-byte OutMode and one-byte
            /// ACThreshold, with no gap. The block holds 150 bytes of fixed fields plus seven
            /// pointers from pBW, pGray and pColor, so 178 bytes in a 32-bit process and 206 in a
            /// 64-bit one.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct pOutImage
            {
                /// <summary>
                /// 輸出資料模式(Gray, 黑白3, 黑白4, Color)
                /// </summary>
                public ushort OutMode;
                /// <summary>
                /// 去除White間隔的範圍(do not care - only for APS)
                /// </summary>
                public byte ACThreshold;
                /// <summary>
                /// 與輸出資料的設定有關
                /// </summary>
                public ushort Option;
                /// <summary>
                /// All three mode blocks, BW then Gray then Color, are laid out inline one after
                /// another whatever OutMode selects, so each always takes space in the native
                /// block.
                /// </summary>
                public pBW BW;
                public pGray Gray;
                public pColor Color;
                /// <summary>
                /// 二面掃描時,是否要將兩面資料結合
                /// </summary>
                public byte Merge2Side;
                public byte Despeckle;
                public byte AutoCrop;
                public byte Rotate;
                /// <summary>
                /// 掃描資料的Width(pixel unit)
                /// </summary>
                public uint ImageWidth;
                /// <summary>
                /// 掃描資料的Height(line unit)
                /// </summary>
                public uint ImageHeight;
                public uint RefBlankSize;
                public byte BlankPageDetect;
                public byte BlankThreshold;
                /// <summary>
                /// 對Line是否執行清除功能
                /// </summary>
                public byte HoleRemoval;
                public byte InternalUse;
                public byte BackgroundSmooth;
                public byte Filter;
                public pMask Mask;
                /// <summary>
                /// The one-byte EdgeCleanup is followed by Edge and AdjCrop, 8 bytes each.
                /// </summary>
                public byte EdgeCleanup;
                public pEdge Edge;
                public pAdjCrop AdjCrop;
                /// <summary>
                /// Noise, AO, Jpeg and FormLineRemoval add 3, 9, 4 and 3 bytes in that order before
                /// the trailing Reserved1.
                /// </summary>
                public pNoise Noise;
                public pAO AO;
                public pJpeg Jpeg;
                public pFormLineRemoval FormLineRemoval;
                /// <summary>
                /// Allocate byte[29] for this tail before marshaling; a null default leaves the
                /// array unset.
                /// </summary>
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 29)]
                public byte[] Reserved1;
                /// <summary>
                /// 輸出資料模式(輸出資料方式設定)
                /// <para>a:全部掃描區域,b:單張名片型態</para>
                /// </summary> 
                /// 
                [StructLayout(LayoutKind.Sequential, Pack = 1)]
                public struct pAO
                {
                    /// <summary>
                    /// The block is 9 bytes: AOMode at 0, then AreaLeft, AreaTop, AreaRight and
                    /// AreaBottom as ushorts at 1, 3, 5 and 7.
                    /// </summary>
                    public byte AOMode;
                    public ushort AreaLeft;
                    public ushort AreaTop;
                    public ushort AreaRight;
                    public ushort AreaBottom;
                }
                [StructLayout(LayoutKind.Sequential, Pack = 1)]
                public struct pAdjCrop
                {
                    /// <summary>
                    /// Signed shorts, from -32768 to 32767, unlike the unsigned ushort margins of
                    /// pEdge, so these values can be negative.
                    /// </summary>
                    public short Left;
                    public short Top;
                    public short Right;
                    public short Bottom;
                }
                /// <summary>
                /// Black-and-white settings: 13 bytes of fields precede HalftoneTable and TableM,
                /// and 8 single bytes follow, so the block is 21 bytes plus two pointers, 29 in a
                /// 32-bit process and 37 in a 64-bit one.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Pack = 1)]
                public struct pBW
                {
                    /// <summary>
                    /// 黑白2,黑白3,黑白4
                    /// </summary>
                    public byte Mode;
                    public byte AdvDrop;
                    /// <summary>
                    /// 色彩模式
                    /// <para>a:max,b:mid,c:min,d:R,e:G,f:B,g:drop color</para>
                    /// </summary> 
                    public byte ColorFilter;
                    public byte DropThreshold;
                    /// <summary>
                    /// pBW.HalftoneTable中,作為半調使用而設定的矩陣大小
                    /// </summary>
                    public ushort BytesPerLine;
                    public byte BackgroundColor;
                    public byte BWThreshold;
                    public byte DyThreshold;
                    /// <summary>
                    /// HalftoneSize needs a two-element array before marshaling.
                    /// </summary>
                    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
                    public byte[] HalftoneSize;
                    public byte BitsGTable;
                    /// <summary>
                    /// 用於半調處理的矩陣
                    /// </summary>
                    public IntPtr HalftoneTable;
                    /// <summary>
                    /// 變更灰階或色彩資料的矩陣
                    /// <para>a:若為Gray模式，為8bit。</para>
                    /// <para>b:若為Color模式，b1 = R, b2 = G, b3 = B</para>
                    /// </summary> 
                    public IntPtr TableM;
                    public byte Compression;
                    public byte RDropValue;
                    public byte GDropValue;
                    public byte BDropValue;
                    public byte DropTolerance;
                    public byte G4SizeHighByte;
                    public byte G4SizeMedianByte;
                    public byte G4SizeLowByte;
                }
                /// <summary>
                /// Color settings: 8 bytes before the four pointers TableM, TableR, TableG and
                /// TableB and 4 bytes after them, so 28 bytes in a 32-bit process and 44 in a
                /// 64-bit one. Reserved and Reserved1 each need a two-element array before
                /// marshaling.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Pack = 1)]
                public struct pColor
                {
                    public byte Mode;
                    public byte IccProfile;
                    public byte BackgroundColorR;
                    public byte BackgroundColorG;
                    public byte BackgroundColorB;
                    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
                    public byte[] Reserved;
                    public byte BitsGTable;
                    public IntPtr TableM;
                    /// <summary>
                    /// 用於輸出資料之R,G,B的值
                    /// </summary>
                    public IntPtr TableR;
                    /// <summary>
                    /// 用於輸出資料之R,G,B的值
                    /// </summary>
                    public IntPtr TableG;
                    /// <summary>
                    /// 用於輸出資料之R,G,B的值
                    /// </summary>
                    public IntPtr TableB;
                    public byte Compression;
                    public byte JPEGQuality;
                    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
                    public byte[] Reserved1;
                }
                /// <summary>
                /// Four unsigned margins in Left, Top, Right, Bottom order, 8 bytes in all.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Pack = 1)]
                public struct pEdge
                {
                    public ushort Left;
                    public ushort Top;
                    public ushort Right;
                    public ushort Bottom;
                }
                /// <summary>
                /// Three bytes: the line-type byte at offset 0 and the signed short length at
                /// offset 1, unaligned because of Pack = 1.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Pack = 1)]
                public struct pFormLineRemoval
                {
                    /// <summary>
                    /// 指定影像雜訊處理對象 FLR_HORIZONTAL = 1 表格雜訊， FLR_VERTICAL = 2表格列雜訊
                    /// </summary>
                    public byte byteLineTypeBeRemoved;
                    /// <summary>
                    /// 外框線條檢查過程中所允許最小線段長度
                    /// </summary>
                    public short sLinePixelLengthIn300Dpi;
                }
                /// <summary>
                /// Gray settings: 8 bytes before TableM and 16 after it, including the 11-byte
                /// Reserved1, so 28 bytes in a 32-bit process and 32 in a 64-bit one.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Pack = 1)]
                public struct pGray
                {
                    /// <summary>
                    /// 灰階
                    /// </summary> 
                    public byte Mode;
                    public byte AdvDrop;
                    /// <summary>
                    /// 色彩模式
                    /// <para>a:max,b:mid,c:min,d:R,e:G,f:B,g:drop color</para>
                    /// </summary> 
                    public byte ColorFilter;
                    public byte DropThreshold;
                    /// <summary>
                    /// 影像背景亮度
                    /// </summary>
                    public byte BackgroundLevel;
                    /// <summary>
                    /// 影像背景影像
                    /// </summary>
                    public byte BackgroundColor;
                    /// <summary>
                    /// 編碼方式
                    /// </summary>
                    public byte Compression;
                    public byte BitsGTable;
                    /// <summary>
                    /// 灰階紀錄表
                    /// </summary>
                    public IntPtr TableM;
                    /// <summary>
                    /// JPEG輸出影像品質
                    /// </summary>
                    public byte JPEGQuality;
                    /// <summary>
                    /// drop color的red/green/blue色彩組成值的位置
                    /// <para>掃描影像影像以非黑白2模式掃描的情況下，若Red（或Blue）足夠大且Blue（或Red）比較小，
                    /// 就認定是drop color而消除紅色或藍色。例，DropRed=180, DropBlue=30</para>
                    /// </summary> 
                    public byte RDropValue;
                    public byte GDropValue;
                    public byte BDropValue;
                    public byte DropTolerance;
                    /// <summary>
                    /// Allocate byte[11] for Reserved1 before marshaling.
                    /// </summary>
                    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
                    public byte[] Reserved1;
                }
                /// <summary>
                /// Two ushorts, 4 bytes, with no other fields.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Pack = 1)]
                public struct pJpeg
                {
                    public ushort JPEGDecodePosY;
                    public ushort JPEGDecodeLines;
                }
                /// <summary>
                /// One-byte union: BackgroundSensitivity, UnsharpMskSensitivity and FilterMaskSize
                /// all read and write the same byte, so setting one sets the others to the same
                /// value.
                /// </summary>
                [StructLayout(LayoutKind.Explicit, Size = 1)]
                public struct pMask
                {
                    /// <summary>
                    /// 決定Background濃度程度
                    /// </summary>
                    [FieldOffset(0)]
                    public byte BackgroundSensitivity;
                    /// <summary>
                    /// 0-不執行，1～100:執行
                    /// </summary>
                    [FieldOffset(0)]
                    public byte UnsharpMskSensitivity;
                    [FieldOffset(0)]
                    public byte FilterMaskSize;
                }
                /// <summary>
                /// isZeroBlack is a char, which under the default Ansi character set marshals as
                /// one byte, so the block is 3 bytes: isZeroBlack, ratio and dotsNumber.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Pack = 1)]
                public struct pNoise
                {
                    /// <summary>
                    /// 0:zero 為基礎，1:one為基礎
                    /// </summary> 
                    public char isZeroBlack;
                    /// <summary>
                    /// 雜訊數量指定值
                    /// </summary> 
                    public byte ratio;
                    /// <summary>
                    /// 作為指定雜訊範圍的指標。
                    /// </summary> 
                    public byte dotsNumber;
                }
            }
        }
        /// <summary>
        /// 掃描Jam狀態
        /// </summary>
        public enum PAXEC
        {
            /// <summary>
            /// 成功
            /// </summary>
            EC_ZERO = 0,
            /// <summary>
            /// 未知錯誤
            /// </summary>
            EC_UNKNOW = -90000,
            /// <summary>
            /// 記憶體要求錯誤
            /// </summary>
            EC_MEMORY = -90001,
            /// <summary>
            /// 圖像處理錯誤
            /// </summary>
            EC_IMAGEPROCESS = -90002
        }
        /// <summary>
        /// SS_NONE is 0 and the ten patch codes run downward one by one: SS_PATCH0n equals -1024 -
        /// n, so SS_PATCH04 is -1028 and SS_PATCH010 is -1034. No DeviceErrorCode or PAXEC value
        /// falls in -1025 to -1034, so a value there can be told apart from any of those codes.
        /// </summary>
        public enum PatchCode
        {
            /// <summary>
            ///  No Patch
            /// </summary>
            SS_NONE = 0,
            /// <summary>
            ///  Backhome error
            /// </summary>
            SS_PATCH01 = -1025,                
            /// <summary>
            /// Skip 面
            /// </summary>
            SS_PATCH02 = -1026,  
            /// <summary>
            /// Multifeed
            /// </summary>
            SS_PATCH03 = -1027,
            /// <summary>
            /// Blank Page
            /// </summary>
            SS_PATCH04 = -1028,
            /// <summary>
            /// Old Doc
            /// </summary>
            SS_PATCH05 = -1029,
            /// <summary>
            /// Edge Recover
            /// </summary>
            SS_PATCH06 = -1030,
            /// <summary>
            ///  Image Process error
            /// </summary>
            SS_PATCH07 = -1031,
            /// <summary>
            /// Barcode
            /// </summary>
            SS_PATCH08 = -1032,
            /// <summary>
            /// Overscan
            /// </summary>
            SS_PATCH09 = -1033,
            /// <summary>
            /// Blank Merge
            /// </summary>
            SS_PATCH010 = -1034,
            
        }
        #endregion

    }
}
