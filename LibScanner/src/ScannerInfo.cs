using System.Collections.Generic;

namespace LibScanner
{
    #region [自定義結構]
    public class ScannerInfo
    {
        /// <summary>
        /// 狀態訊息
        /// </summary>
        public STATUS m_STATUS;
        /// <summary>
        /// 登錄檔訊息
        /// </summary>
        public REG m_REG;
        /// <summary>
        /// LLD訊息
        /// </summary>
        public LLD m_LLD;
        /// <summary>
        /// 安裝訊息
        /// </summary>
        public INSTINFO m_InstInfo;
        /// <summary>
        /// 掃描器的安裝資訊
        /// </summary>
        public ScannerInfo()
        {
            // Every part is created up front so callers can read nested fields without null
            // checks.
            m_STATUS = new STATUS();
            m_REG = new REG();
            m_LLD = new LLD();
            m_InstInfo = new INSTINFO();
        }
    }
    /// <summary>
    /// 狀態訊息
    /// </summary>
    public class STATUS
    {
        /// <summary>
        /// 啟動時間
        /// </summary>
        public long m_Boot;
        /// <summary>
        /// Strings start empty rather than null so they can be shown or serialized directly.
        /// </summary>
        public string m_VID = "";
        public string m_PID = "";
        /// <summary>
        /// 型號
        /// </summary>
        public string m_Model = "";
        /// <summary>
        /// 序號
        /// </summary>
        public string m_SN = "";
        /// <summary>
        /// 錯誤
        /// </summary>
        public long m_ErrorCode;
        public string m_ErrorMessage = "";
        /// <summary>
        /// Version of the driver API the scanner was read through: 100 (API 1.0) or 200 (API 2.0).
        /// </summary>
        public uint m_DriverProtocolVer;
        /// <summary>
        /// 正在掃描
        /// </summary>
        public bool m_Scanning;
        public string m_TwainVer = "";
    }
    /// <summary>
    /// 登錄檔 REG
    /// </summary>
    public class REG
    {
        /// <summary>
        /// 功能
        /// </summary>
        public string Capabilities = "";
        /// <summary>
        /// Every registry value is kept as a string whatever its stored type, and is empty when
        /// missing.
        /// </summary>
        public string CreateFileName = "";
        /// <summary>
        /// 裝置ID
        /// </summary>
        public string DeviceID = "";
        public string DeviceSubType = "";
        /// <summary>
        /// 裝置類型
        /// </summary>
        public string DeviceType = "";
        public string DevLoader = "";
        /// <summary>
        /// 驅動版本時間
        /// </summary>
        public string DriverDate = "";
        /// <summary>
        /// 驅動版本時間資料
        /// </summary>
        public string DriverDateData = "";
        /// <summary>
        /// 驅動說明
        /// </summary>
        public string DriverDesc = "";
        /// <summary>
        /// 驅動路徑
        /// </summary>
        public string DRIVERPATH = "";
        /// <summary>
        /// 驅動版本
        /// </summary>
        public string DriverVersion = "";
        /// <summary>
        /// 附加資訊
        /// </summary>
        public string FriendlyName = "";
        public string HardwareConfig = "";
        public string ICMProfiles = "";
        public string IncludedInfs = "";
        public string InfPath = "";
        public string InfSection = "";
        public string InfSectionExt = "";
        public string IsPnP = "";
        public string MatchingDeviceId = "";
        public string NTMPDriver = "";
        /// <summary>
        /// 裝置描述
        /// </summary>
        public string ProviderName = "";
        public string SubClass = "";
        public string USDClass = "";
        /// <summary>
        /// 裝置原廠
        /// </summary>
        public string Vendor = "";
        /// <summary>
        /// ICM檔案
        /// </summary>
        public string Ex_IccProfile = "";
        /// <summary>
        /// CPL檔案
        /// </summary>
        public string Ex_CplFile = "";
    }
    /// <summary>
    /// 詳細資訊
    /// </summary>
    public class LLD
    {
        /// <summary>
        /// VER100
        /// </summary>
        public VER100 m_VER100;
        /// <summary>
        /// VER200
        /// </summary>
        public VER200 m_VER200;
        /// <summary>
        /// 裝置已連線
        /// </summary>
        public bool m_Ready;
    }
    /// <summary>
    /// LLD VER100
    /// </summary>
    public class VER100
    {
        /// <summary>
        /// Structs, so a new VER100 already holds zeroed copies; the assignments below only make
        /// that explicit.
        /// </summary>
        public SCANNERABILITY m_SCANNERABILITY;
        public SCANNERABILITYEX m_SCANNERABILITYEX;
        /// <summary>
        /// 機台序號
        /// </summary>
        public NVMDATA m_NVMDATA;
        /// <summary>
        /// 錯誤碼 0:成功 其他值:失敗
        /// </summary>
        public int m_LastErrorCode;
        /// <summary>
        /// 初始化中
        /// </summary>
        public bool m_IsLoading;
        /// <summary>
        /// 掃描器能力
        /// </summary>
        public ScannerCapability m_ScannerCapability = new ScannerCapability();
        /// <summary>
        /// m_IsLoading starts false and m_LastErrorCode starts at 0, which counts as success.
        /// </summary>
        public VER100()
        {
            m_SCANNERABILITY = new SCANNERABILITY();
            m_SCANNERABILITYEX = new SCANNERABILITYEX();
            m_NVMDATA = new NVMDATA();
            m_LastErrorCode = 0;
        }
    }
    /// <summary>
    /// 掃描器能力
    /// </summary>
    public class ScannerCapability
    {
        /// <summary>
        /// 掃描器能力
        /// </summary>
        public List<string> ScannerCapability0 = new List<string>();
        /// <summary>
        /// 掃描器能力
        /// </summary>
        public List<string> ScannerCapability1 = new List<string>();
        /// <summary>
        /// 掃描器能力
        /// </summary>
        public List<string> ScannerCapability2 = new List<string>();
        /// <summary>
        /// 掃描器能力
        /// </summary>
        public List<string> ScannerCapability3 = new List<string>();
        /// <summary>
        /// 掃描器能力
        /// </summary>
        public List<string> ScannerCapability4 = new List<string>();
    }
    /// <summary>
    /// LLD VER200
    /// </summary>
    public class VER200
    {
        /// <summary>
        /// m_NVMDATA_VER100 is not set here, so it stays at its default; Version and Size are 0
        /// until filled in.
        /// </summary>
        public DEVICEABILITY_VER200 m_DEVICEABILITY_VER200;
        public DEVICEABILITY_VER200_EX m_DEVICEABILITY_VER200_EX;
        public NVMDATA_VER100 m_NVMDATA_VER100;
        public NVMDATA_VER200 m_NVMDATA_VER200;
        public byte m_NVMDATA_Version;
        public short m_NVMDATA_Size;
        /// <summary>
        /// 錯誤碼 0:成功 其他值:失敗
        /// </summary>
        public int m_LastErrorCode;
        /// <summary>
        /// 初始化中
        /// </summary>
        public bool m_IsLoading;
        /// <summary>
        /// 掃描器能力
        /// </summary>
        public ScannerCapability m_ScannerCapability = new ScannerCapability();
        /// <summary>
        /// Array fields inside the new structs stay null until marshalled from native memory.
        /// </summary>
        public VER200()
        {
            m_DEVICEABILITY_VER200 = new DEVICEABILITY_VER200();
            m_DEVICEABILITY_VER200_EX = new DEVICEABILITY_VER200_EX();
            m_NVMDATA_VER200 = new NVMDATA_VER200();
            m_LastErrorCode = 0;
        }
    }
    /// <summary>
    /// 安裝訊息
    /// </summary>
    public class INSTINFO
    {
        /// <summary>
        /// Kept as strings, as read, even for numeric values such as VersionMajor.
        /// </summary>
        public string DisplayName = "";
        public string DisplayVersion = "";
        public string DriverType = "";
        public string InstallDate = "";
        public string InstallLocation = "";
        public string InstallSource = "";
        public string Language = "";
        public string LogFile = "";
        public string LogMode = "";
        public string ModifyPath = "";
        public string NoRepair = "";
        public string ProductGuid = "";
        public string Publisher = "";
        public string RegOwner = "";
        public string UninstallString = "";
        public string URLInfoAbout = "";
        public string Version = "";
        public string VersionMajor = "";
        public string VersionMinor = "";
        /// <summary>
        /// 路徑
        /// </summary>
        public string RegPath = "";
    }
    #endregion
}
