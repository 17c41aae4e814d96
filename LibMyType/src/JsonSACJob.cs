/*
 * Newtonsoft.Json model of one scan job, flattened into a single object with sections for the
 * host, the current job, user-interface settings (UI_), image-processing settings (SI_), device
 * counters (DI_) and an error result (EX_). Every member is a public field, and each JSON key
 * equals its field name except MyJobImageMode, which is written as UI_ImageMode and holds a list
 * of JsonSACJob_ImageMode entries. Neither class has constructors or logic, so every value comes
 * from whoever fills the object. Unset strings and the list stay null, and unset ints stay 0.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LibMyType
{
    /// <summary>
    /// The PropertyName strings form the JSON contract. Renaming a field leaves the output
    /// unchanged, but editing a PropertyName changes the key that readers look for.
    /// </summary>
    public class JsonSACJob
    {
        /// <summary>
        /// Stored as plain text with no format imposed here, so the output carries exactly the
        /// string the caller assigned.
        /// </summary>
        [JsonProperty(PropertyName = "TimeStamp")]
        public string TimeStamp;                        //JSON輸出時間

        //System
        [JsonProperty(PropertyName = "HostName")]
        public string HostName;                         //主機號碼

        /// <summary>
        /// The identity fields are unvalidated strings, and nothing in this class rejects an empty
        /// or null value.
        /// </summary>
        [JsonProperty(PropertyName = "Model")]
        public string Model;                            //MOdel Name

        [JsonProperty(PropertyName = "SN")]
        public string SN;                               //機組序號

        //Current JOB
        [JsonProperty(PropertyName = "JobID")]
        public string JobID;                            //Job ID (YYMMDDTH)

        /// <summary>
        /// Like JobID above, this is free text; the pattern noted for JobID is not enforced
        /// anywhere in this class.
        /// </summary>
        [JsonProperty(PropertyName = "UserName")]
        public string UserName;                         //使用者AD 帳號

        //UI(User Interface) 組態
        [JsonProperty(PropertyName = "UI_ApName")]
        public string UI_ApName;                        //應用程式名稱

        /// <summary>
        /// Versions are kept as strings, so comparing them needs parsing by the reader; an ordinal
        /// comparison would sort 1.10 before 1.9.
        /// </summary>
        [JsonProperty(PropertyName = "UI_ApVersion")]
        public string UI_ApVersion;                     //應用程式版本

        [JsonProperty(PropertyName = "UI_DriverVersion")]
        public string UI_DriverVersion;                 //驅動版本

        [JsonProperty(PropertyName = "UI_TWAINVersion")]
        public string UI_TWAINVersion;                  //TWAIN Source Manager版本

        [JsonProperty(PropertyName = "UI_ISISVersion")]
        public string UI_ISISVersion;                   //ISIS Driver版本

        /// <summary>
        /// The interfaces named in its note are not an enum, so any other text is accepted here as
        /// well.
        /// </summary>
        [JsonProperty(PropertyName = "UI_DriverSource")]
        public string UI_DriverSource;                  //驅動介面 (ISIS or TWAIN)

        /// <summary>
        /// The C# name differs from the JSON key UI_ImageMode. The list is null until assigned,
        /// which is not the same as an empty list with no modes.
        /// </summary>
        [JsonProperty(PropertyName = "UI_ImageMode")]
        public List<JsonSACJob_ImageMode> MyJobImageMode;               //影像格式

        [JsonProperty(PropertyName = "UI_ScanSource")]
        public string UI_ScanSource;                    //進紙模式 (Feeder or Platen)

        [JsonProperty(PropertyName = "UI_PaperSize")]
        public string UI_PaperSize;                     //紙張尺寸

        /// <summary>
        /// The path and the naming rule are opaque strings to this class, and no path validation
        /// happens here.
        /// </summary>
        [JsonProperty(PropertyName = "UI_SavePath")]
        public string UI_SavePath;                      //存檔路徑

        [JsonProperty(PropertyName = "UI_FileNaming")]
        public string UI_FileNaming;                    //檔名規則

        [JsonProperty(PropertyName = "UI_FileFormat")]
        public string UI_FileFormat;                    //檔案格式

        [JsonProperty(PropertyName = "UI_PluginName")]
        public string UI_PluginName;                    //影像辨識插件名稱

        [JsonProperty(PropertyName = "UI_Description")]
        public string UI_Description;                   //遠端註記

        [JsonProperty(PropertyName = "UI_FileSeparation")]
        public string UI_FileSeparation;                //影像檔案分割選項

        /// <summary>
        /// Most options from here on are ints. An option never assigned reads 0 and cannot be told
        /// apart from one explicitly set to 0.
        /// </summary>
        [JsonProperty(PropertyName = "UI_CarrierSheet")]
        public int UI_CarrierSheet;                     //Carrier sheet

        [JsonProperty(PropertyName = "UI_TransportTimeout")]
        public int UI_TransportTimeout;                 //紙盤時間

        [JsonProperty(PropertyName = "UI_LengthDetection")]
        public int UI_LengthDetection;                  //長度檢測

        [JsonProperty(PropertyName = "UI_Ultrasonic")]
        public int UI_Ultrasonic;                       //Ultrasonic Doubles Detection

        /// <summary>
        /// Orientation sits among the int options but is a string, so readers must handle it as
        /// text.
        /// </summary>
        [JsonProperty(PropertyName = "UI_Orientation")]
        public string UI_Orientation;                   //紙張方向

        [JsonProperty(PropertyName = "UI_SplitImage")]
        public int UI_SplitImage;                       //裁切分割方式

        [JsonProperty(PropertyName = "UI_Mirror")]
        public int UI_Mirror;                           //水平鏡像

        [JsonProperty(PropertyName = "UI_Batchscan")]
        public int UI_Batchscan;                        //分批掃描模式

        [JsonProperty(PropertyName = "UI_InsertScan")]
        public int UI_InsertScan;                       //插入掃瞄

        [JsonProperty(PropertyName = "UI_ReScan")]
        public int UI_ReScan;                           //重新掃瞄

        [JsonProperty(PropertyName = "UI_Undo")]
        public int UI_Undo;                             //復原

        [JsonProperty(PropertyName = "UI_Redo")]
        public int UI_Redo;                             //重做

        [JsonProperty(PropertyName = "UI_SaveSelectedArea")]
        public int UI_SaveSelectedArea;                 //儲存選取範圍

        [JsonProperty(PropertyName = "UI_CropSelectedArea")]
        public int UI_CropSelectedArea;                 //裁切選取範圍

        [JsonProperty(PropertyName = "UI_EraseSelectedArea")]
        public int UI_EraseSelectedArea;                //清除選取範圍

        [JsonProperty(PropertyName = "UI_ManualDeskew")]
        public int UI_ManualDeskew;                     //手動扭正

        [JsonProperty(PropertyName = "UI_MergeImage")]
        public int UI_MergeImage;                       //合併影像

        [JsonProperty(PropertyName = "UI_ColorReplacement")]
        public int UI_ColorReplacement;                 //色彩取代

        [JsonProperty(PropertyName = "UI_Sharpen")]
        public int UI_Sharpen;                          //銳化

        [JsonProperty(PropertyName = "UI_EditImage")]
        public int UI_EditImage;                        //清單功能-編輯影像

        [JsonProperty(PropertyName = "UI_Stamp")]
        public int UI_Stamp;                            //清單功能-戳章

        [JsonProperty(PropertyName = "UI_LivePreview")]
        public int UI_LivePreview;                      //預覽視窗 (Enable & Disable)

        /// <summary>
        /// A string, unlike the int options around it.
        /// </summary>
        [JsonProperty(PropertyName = "UI_TempFileFormat")]
        public string UI_TempFileFormat;                //已掃描影像暫存格式 ( Bitmap or JPEG

        /// <summary>
        /// This field and UI_AutoExportMode are separate, and nothing here keeps them consistent,
        /// so a mode value can be present while this field is 0.
        /// </summary>
        [JsonProperty(PropertyName = "UI_AutoExportAfterScan")]
        public int UI_AutoExportAfterScan;              //Single & Batch Scanned 掃瞄後自動儲存 (Enable & Disable)

        [JsonProperty(PropertyName = "UI_AutoExportMode")]
        public int UI_AutoExportMode;                   //Single & Batch Scanned 影像掃瞄後自動儲存

        [JsonProperty(PropertyName = "UI_ClearArea")]
        public int UI_ClearArea;                        //清單功能-刪除影像

        //ImageProcessing 組態
        [JsonProperty(PropertyName = "SI_GrayQuality")]
        public int SI_GrayQuality;                      //灰階處理之影像品質

        /// <summary>
        /// This is one of three image-processing options kept as strings, along with
        /// SI_BarcodeDetection and SI_FormRemoval; the rest of this section is int.
        /// </summary>
        [JsonProperty(PropertyName = "SI_DeskewCrop")]
        public string SI_DeskewCrop;                    //自動偏移

        [JsonProperty(PropertyName = "SI_MultiStream")]
        public int SI_MultiStream;                      //Dual Stream

        /// <summary>
        /// This option has no note and is serialized as an int like its neighbours.
        /// </summary>
        [JsonProperty(PropertyName = "SI_AdvColorDrop")]
        public int SI_AdvColorDrop;

        [JsonProperty(PropertyName = "SI_EdgeCleanup")]
        public int SI_EdgeCleanup;                      //複合原稿清除

        [JsonProperty(PropertyName = "SI_AutoColorDetection")]
        public int SI_AutoColorDetection;               //自動色彩辨別

        [JsonProperty(PropertyName = "SI_BlankPageDetection")]
        public int SI_BlankPageDetection;              //空白頁偵測

        [JsonProperty(PropertyName = "SI_AutoOrientation")]
        public int SI_AutoOrientation;

        [JsonProperty(PropertyName = "SI_PunchHoleRemoval")]
        public int SI_PunchHoleRemoval;                 //裝訂孔去除

        [JsonProperty(PropertyName = "SI_DoDespeckle")]
        public int SI_DoDespeckle;                      //Background despeckle

        [JsonProperty(PropertyName = "SI_BackgroundProcess")]
        public int SI_BackgroundProcess;                //背景消除

        [JsonProperty(PropertyName = "SI_SwitchBackground")]
        public int SI_SwitchBackground;                 //Switch Background

        [JsonProperty(PropertyName = "SI_Merge2Side")]
        public int SI_Merge2Side;                       //雙面原稿的正反面影像合併為單一影像

        [JsonProperty(PropertyName = "SI_DoFilter")]
        public int SI_DoFilter;                         //雜訊波形

        /// <summary>
        /// Held as an int with no range check, so any 32-bit value passes through.
        /// </summary>
        [JsonProperty(PropertyName = "SI_LThreshold")]
        public int SI_LThreshold;                       //Threshold

        [JsonProperty(PropertyName = "SI_JpegCrop")]
        public int SI_JpegCrop;                         //Crop by Jpeg

        [JsonProperty(PropertyName = "SI_PatchCode")]
        public int SI_PatchCode;

        [JsonProperty(PropertyName = "SI_AutoResolution")]
        public int SI_AutoResolution;                   //Auto Resolution

        [JsonProperty(PropertyName = "SI_BarcodeDetection")]
        public string SI_BarcodeDetection;              //Barode Detection

        [JsonProperty(PropertyName = "SI_BookScanCorrection")]
        public int SI_BookScanCorrection;               //書本頁面偏歪修正

        [JsonProperty(PropertyName = "SI_FormRemoval")]
        public string SI_FormRemoval;                   //表格移除

        //Device 組態
        [JsonProperty(PropertyName = "DI_PadScanCount")]
        public int DI_PadScanCount;                     //玻璃板頁面影像計數器

        /// <summary>
        /// Device counters are 32-bit signed ints, so a JSON number above 2147483647 cannot be read
        /// into these fields.
        /// </summary>
        [JsonProperty(PropertyName = "DI_ADFSingleModeScanCount")]
        public int DI_ADFSingleModeScanCount;           //單面進紙器影像計數

        [JsonProperty(PropertyName = "DI_ADFDuplexModeScanCount")]
        public int DI_ADFDuplexModeScanCount;           //雙面進紙器影像計數

        [JsonProperty(PropertyName = "DI_FlatbedScanCount")]
        public int DI_FlatbedScanCount;                 //Flatbed pages影像計數

        [JsonProperty(PropertyName = "DI_RollerCount")]
        public int DI_RollerCount;                      //說明：Roller 更換週期說明

        [JsonProperty(PropertyName = "DI_MultifeedCount")]
        public int DI_MultifeedCount;                   //Multifeeds & jams_Multifeed_Count 檢視紙張被拉扯之情形

        [JsonProperty(PropertyName = "DI_JamCount")]
        public int DI_JamCount;                         //Multifeeds & jams_Jams_Count 檢視卡紙之情形

        /// <summary>
        /// Each counter is an independent field, and no total across them is computed here.
        /// </summary>
        [JsonProperty(PropertyName = "DI_ReverseRollerCount")]
        public int DI_ReverseRollerCount;               //ㄧ次回紙搓帶導緊錯誤計數器

        [JsonProperty(PropertyName = "DI_PickupRollerCount")]
        public int DI_PickupRollerCount;                //超過20 次連續進紙錯誤計數器

        [JsonProperty(PropertyName = "DI_FrictionRollerCount")]
        public int DI_FrictionRollerCount;              //超過10 次卡紙週期計數器

        //Error Code
        [JsonProperty(PropertyName = "EX_ErrorCode")]
        public int EX_ErrorCode;                        //回復錯誤代碼

        /// <summary>
        /// Paired with EX_ErrorCode. An unset pair reads 0 and null, the same as a report whose
        /// error fields were never filled.
        /// </summary>
        [JsonProperty(PropertyName = "EX_ErrorMessage")]
        public string EX_ErrorMessage;                  //回復錯誤訊息
    }

    /// <summary>
    /// One entry of UI_ImageMode. A job can list several entries, each with its own threshold,
    /// brightness, contrast, invert, resolution and colour-drop values.
    /// </summary>
    public class JsonSACJob_ImageMode
    {
        /// <summary>
        /// Mode and Type are free strings; only the six fields after them are numeric.
        /// </summary>
        [JsonProperty(PropertyName = "Mode")]
        public string Mode;                             //掃描影像格式選項

        [JsonProperty(PropertyName = "Type")]
        public string Type;                             //掃描影像格式選項

        [JsonProperty(PropertyName = "Threshold")]
        public int Threshold;                           //掃描影像格式選項

        /// <summary>
        /// No range is enforced on these ints, so negative or large values pass through unchanged.
        /// </summary>
        [JsonProperty(PropertyName = "Brightness")]
        public int Brightness;                          //掃描影像格式選項

        [JsonProperty(PropertyName = "Contrast")]
        public int Contrast;                            //掃描影像格式選項

        [JsonProperty(PropertyName = "Invert")]
        public int Invert;                              //掃描影像格式選項

        /// <summary>
        /// An int, so a fractional resolution cannot be represented.
        /// </summary>
        [JsonProperty(PropertyName = "Resolution")]
        public int Resolution;                          //掃描影像格式選項

        [JsonProperty(PropertyName = "ColorDrop")]
        public int ColorDrop;                           //掃描影像格式選項
    }
}
