using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using LibMyType;
using static LibMyType.MyType;

namespace LibScanner
{
    /// <summary>
    /// The device logic behind Scanner and ScannerEx: the installed scanners come from the
    /// still-image class keys of the registry, their data from each scanner's driver (API 1.0 or
    /// the AV* API 2.0) through CPublicBase's entry points; scans and LCD writes use API 2.0.
    /// </summary>
    internal class CPublic : CPublicBase
    {
        /// <summary>
        /// The still-image device setup class; each of its subkeys is one installed device.
        /// </summary>
        private const string STILL_IMAGE_CLASS_KEY = @"SYSTEM\CurrentControlSet\Control\Class\{6bdd1fc6-810f-11d0-bec7-08002be2092f}";
        private const string UNINSTALL_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        /// <summary>
        /// ReadVer200 reads with this APID; scans and LCD writes take the APID of their profile.
        /// </summary>
        private const uint APID = 7890;                         // 固定應用程式ID, as Scanner.APID
        private const int SCAN_BLOCK_SIZE = 65536;              // 每次回傳的影像區塊大小
        private const ushort SCANPARAMETER_VERSION = 0xFF01;
        private const ushort COMPRESSION_JPEG = 1;
        private const byte GO_WRITE = 1;                        // AVGeneralOperation: write
        private const uint GO_TAG_LCD_IMAGE = 0x30;             // AVGeneralOperation: one LCD button image

        /// <summary>
        /// The entry points are process-wide statics, so one driver is loaded and used at a time.
        /// </summary>
        private static readonly object m_DriverLock = new object();

        #region 掃描器清單
        /// <summary>
        /// Adds a scanner (keyed by DriverDesc) for each still-image class key that names a driver,
        /// and refreshes the registry data of the scanners already listed.
        /// </summary>
        public static void GetRegScannerList(ref Dictionary<string, ScannerInfo> m_ScannerList)
        {
            using (RegistryKey m_ClassKey = Registry.LocalMachine.OpenSubKey(STILL_IMAGE_CLASS_KEY))
            {
                if (m_ClassKey == null)
                {
                    return;
                }
                foreach (string m_Name in m_ClassKey.GetSubKeyNames())
                {
                    REG m_REG = new REG();
                    using (RegistryKey m_Key = m_ClassKey.OpenSubKey(m_Name))
                    {
                        ReadValues(m_Key, m_REG);
                    }
                    // A subkey without a DRIVERPATH value names no driver and gets no entry.
                    if (string.IsNullOrEmpty(m_REG.DRIVERPATH))
                    {
                        continue;
                    }
                    // Devices that share a DriverDesc share one entry, and the key read last
                    // supplies its m_REG.
                    if (!m_ScannerList.ContainsKey(m_REG.DriverDesc))
                    {
                        m_ScannerList.Add(m_REG.DriverDesc, new ScannerInfo());
                    }
                    // An entry already listed keeps its status and boot number; only its registry
                    // data is replaced.
                    m_ScannerList[m_REG.DriverDesc].m_REG = m_REG;
                }
            }
        }

        /// <summary>
        /// Takes each scanner's installation data from the Uninstall entry whose InstallLocation
        /// holds its driver.
        /// </summary>
        public static void GetInstInfo(ref Dictionary<string, ScannerInfo> m_ScannerList)
        {
            using (RegistryKey m_UninstallKey = Registry.LocalMachine.OpenSubKey(UNINSTALL_KEY))
            {
                if (m_UninstallKey == null)
                {
                    return;
                }
                foreach (string m_Name in m_UninstallKey.GetSubKeyNames())
                {
                    INSTINFO m_InstInfo = new INSTINFO();
                    using (RegistryKey m_Key = m_UninstallKey.OpenSubKey(m_Name))
                    {
                        ReadValues(m_Key, m_InstInfo);
                        // The full key name, e.g.
                        // HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\<subkey>.
                        m_InstInfo.RegPath = m_Key.Name;
                    }
                    // Every path starts with "", so an empty InstallLocation would match every
                    // driver.
                    if (m_InstInfo.InstallLocation == "")
                    {
                        continue;
                    }
                    foreach (ScannerInfo m_Info in m_ScannerList.Values)
                    {
                        // This is a plain case-insensitive prefix test. When several entries
                        // match, the one enumerated last wins.
                        if (m_Info.m_REG.DRIVERPATH.StartsWith(m_InstInfo.InstallLocation, StringComparison.OrdinalIgnoreCase))
                        {
                            m_Info.m_InstInfo = m_InstInfo;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Numbers the scanners 1, 2, ... (m_Boot 1 is the primary scanner), keeping their present
        /// order, new ones last. A changed scanner that is now ready becomes the primary one; one
        /// that went away goes last.
        /// </summary>
        public static void UpdateDeviceBootStatus(ref Dictionary<string, ScannerInfo> m_ScannerList, string m_DeviceChangeKeyStr)
        {
            // A lambda cannot capture a ref parameter, so the dictionary is copied to a local.
            Dictionary<string, ScannerInfo> m_List = m_ScannerList;
            // Scanners never numbered (m_Boot 0) sort last. OrderBy is stable, so ties keep
            // dictionary order. Example: A=2, B=0, C=1 gives C, A, B, renumbered 1, 2, 3.
            List<string> m_Order = m_List.Keys.OrderBy(k => m_List[k].m_STATUS.m_Boot == 0 ? long.MaxValue : m_List[k].m_STATUS.m_Boot).ToList();
            // A key that is not in the list leaves the sorted order as it is.
            if (m_List.ContainsKey(m_DeviceChangeKeyStr))
            {
                m_Order.Remove(m_DeviceChangeKeyStr);
                // A ready scanner goes to the front and one that is not ready goes to the back.
                // From C, A, B with A now ready, the order becomes A, C, B.
                m_Order.Insert(m_List[m_DeviceChangeKeyStr].m_LLD.m_Ready ? 0 : m_Order.Count, m_DeviceChangeKeyStr);
            }
            for (int i = 0; i < m_Order.Count; i++)
            {
                m_List[m_Order[i]].m_STATUS.m_Boot = i + 1;
            }
        }

        /// <summary>
        /// Reads every scanner's model, serial number and abilities from its driver.
        /// </summary>
        public static void ReadScannerData(ref Dictionary<string, ScannerInfo> m_ScannerList)
        {
            foreach (ScannerInfo m_Info in m_ScannerList.Values)
            {
                ReadDevice(m_Info);
            }
        }

        /// <summary>
        /// Reads every scanner again and tells whether one became ready or stopped being ready (a
        /// scanner plugged in or out); m_DeviceChangeKeyStr gets the last such scanner's key.
        /// </summary>
        public static bool CheckDevIsChangeAndReLoad(Dictionary<string, ScannerInfo> m_ScannerList, ref string m_DeviceChangeKeyStr)
        {
            bool m_Changed = false;
            // Every scanner is re-read, even after a change has been found.
            foreach (KeyValuePair<string, ScannerInfo> m_Item in m_ScannerList)
            {
                bool m_WasReady = m_Item.Value.m_LLD.m_Ready;
                ReadDevice(m_Item.Value);
                if (m_Item.Value.m_LLD.m_Ready != m_WasReady)
                {
                    // With several changes, the key of the last one is kept. With none,
                    // m_DeviceChangeKeyStr stays as passed.
                    m_DeviceChangeKeyStr = m_Item.Key;
                    m_Changed = true;
                }
            }
            return m_Changed;
        }
        #endregion

        #region 掃描與LCD
        /// <summary>
        /// Scans the paper in the feeder with the profile's driver (API 2.0) and resolution. Each
        /// page arrives as a JPEG and is written to ScanPoolPath; the page files are returned and
        /// also kept in OutputFileList, the driver's result in LastErrorCode and LastStatus.
        /// </summary>
        public static List<string> MyScan(ref JsonScanProfile m_JsonScanProfile)
        {
            List<string> m_Files = new List<string>();
            uint m_APID;
            // An APID that does not parse becomes 0.
            uint.TryParse(m_JsonScanProfile.APID, out m_APID);
            ushort m_Resolution;
            // A resolution that does not parse falls back to 300.
            if (!ushort.TryParse(m_JsonScanProfile.JsonProfileItem.BaseSetting.ImageResolution, out m_Resolution))
            {
                m_Resolution = 300;
            }
            Directory.CreateDirectory(m_JsonScanProfile.ScanPoolPath);
            // Pages are named <prefix>_001.jpg, <prefix>_002.jpg, and so on. The millisecond
            // timestamp keeps the files of one scan apart from those of another.
            string m_FilePrefix = Path.Combine(m_JsonScanProfile.ScanPoolPath, DateTime.Now.ToString("yyyyMMddHHmmssfff"));
            // The callback captures this. It is non-null while a page is being written, so after
            // the scan it is non-null only if the last page never got S_EOP.
            FileStream m_Page = null;
            int m_Rel;

            lock (m_DriverLock)
            {
                IntPtr m_hDll = LoadDriver(m_JsonScanProfile.DriverFilePath);
                IntPtr m_hDevice;
                DEVNODE m_Node;
                // An empty serial number opens the first device the driver lists.
                m_Rel = OpenDevice(m_APID, "", out m_hDevice, out m_Node);
                if (m_Rel == 0)
                {
                    // Each step runs only when the one before returned 0, so m_Rel ends as the
                    // first failure's code.
                    m_Rel = f_AVStartJob(m_APID, m_hDevice);
                }
                if (m_Rel == 0)
                {
                    m_Rel = SetParameter(m_APID, m_hDevice, m_Resolution);
                }
                if (m_Rel == 0)
                {
                    // 影像區塊寫入目前頁面的檔案, S_EOP 結束該頁
                    f_ImageBack = (m_ID, m_Device, ptr, size, lines, pixels, pStatusList) =>
                    {
                        // A zero-size block only checks for the end of the page.
                        if (size > 0)
                        {
                            byte[] m_Block = new byte[size];
                            Marshal.Copy(ptr, m_Block, 0, (int)size);
                            if (m_Page == null)
                            {
                                // The file is created on a page's first data and numbered after
                                // the pages already finished.
                                m_Page = File.Create(string.Format("{0}_{1:D3}.jpg", m_FilePrefix, m_Files.Count + 1));
                            }
                            m_Page.Write(m_Block, 0, m_Block.Length);
                        }
                        // An S_EOP that arrives before any data of a page is ignored.
                        if (m_Page != null && Marshal.PtrToStructure<STATUSLIST>(pStatusList).Status[0] == (int)DeviceErrorCode.S_EOP)
                        {
                            m_Files.Add(m_Page.Name);
                            m_Page.Close();
                            m_Page = null;
                        }
                        return 0;
                    };
                    // f_ImageBack holds the callback delegate, which keeps it reachable while the
                    // driver calls it during AVStartScan.
                    m_Rel = f_AVStartScan(m_APID, m_hDevice, f_ImageBack, SCAN_BLOCK_SIZE);
                    // The job is stopped whatever the scan returned, and AVStopJob's own result is
                    // not kept.
                    f_AVStopJob(m_APID, m_hDevice);
                }
                // This runs even when OpenDevice failed. A zero handle skips AVTerminateDevice,
                // but the driver is still stopped.
                CloseDevice(m_APID, m_hDevice);
                FreeDriver(m_hDll);
            }
            // 中斷的頁面不列入
            if (m_Page != null)
            {
                m_Page.Close();
                File.Delete(m_Page.Name);
            }

            // This is set on failure too, holding the pages finished before it.
            m_JsonScanProfile.OutputFileList = m_Files;
            m_JsonScanProfile.LastErrorCode = m_Rel;
            // A code that DeviceErrorCode does not define shows as its number.
            m_JsonScanProfile.LastStatus = ((DeviceErrorCode)m_Rel).ToString();
            return m_Files;
        }

        /// <summary>
        /// Writes each item's image, scaled to the LCD's size, to the scanner with the serial number
        /// DeviceSN (API 2.0); the scaled image is kept in OutputImageFile when one is named.
        /// </summary>
        public static bool MyLCD(JsonLCDInfo m_JsonLCDInfo)
        {
            uint m_APID;
            uint.TryParse(m_JsonLCDInfo.APID, out m_APID);
            int m_Rel;

            lock (m_DriverLock)
            {
                IntPtr m_hDll = LoadDriver(m_JsonLCDInfo.DriverFilePath);
                IntPtr m_hDevice;
                DEVNODE m_Node;
                // DeviceSN picks the device; an empty one takes the first device listed.
                m_Rel = OpenDevice(m_APID, m_JsonLCDInfo.DeviceSN, out m_hDevice, out m_Node);
                foreach (JsonLCDInfoItem m_Item in m_JsonLCDInfo.Items)
                {
                    // The first failure, of opening or of a write, ends the loop and later items
                    // are not written. With no items, the result is that of OpenDevice.
                    if (m_Rel != 0)
                    {
                        break;
                    }
                    byte[] m_Pixels = LcdPixels(m_Item, (int)m_JsonLCDInfo.DeviceLCDInfo.Width, (int)m_JsonLCDInfo.DeviceLCDInfo.Length);
                    // One buffer holds the header, then the pixels. A 240×320 LCD gives 230,400
                    // pixel bytes after the header.
                    int m_HeaderSize = Marshal.SizeOf(typeof(LcdImageHeader));
                    IntPtr m_Buffer = Marshal.AllocHGlobal(m_HeaderSize + m_Pixels.Length);
                    // false because the block is fresh from AllocHGlobal, so there is no old
                    // content to free.
                    Marshal.StructureToPtr(new LcdImageHeader { wImageID = (ushort)m_Item.ButtonID, bImageCounts = 1 }, m_Buffer, false);
                    Marshal.Copy(m_Pixels, 0, m_Buffer + m_HeaderSize, m_Pixels.Length);
                    m_Rel = f_AVGeneralOperation(m_APID, m_hDevice, GO_WRITE, GO_TAG_LCD_IMAGE, m_JsonLCDInfo.DeviceLCDInfo.Mode, (uint)(m_HeaderSize + m_Pixels.Length), m_Buffer);
                    Marshal.FreeHGlobal(m_Buffer);
                }
                CloseDevice(m_APID, m_hDevice);
                FreeDriver(m_hDll);
            }
            return m_Rel == 0;
        }
        #endregion

        #region 驅動程式
        /// <summary>
        /// Reads one scanner from its driver; the driver's exports tell its protocol version.
        /// </summary>
        private static void ReadDevice(ScannerInfo m_Info)
        {
            lock (m_DriverLock)
            {
                IntPtr m_hDll = LoadDriver(m_Info.m_REG.DRIVERPATH);
                // A driver that exports both APIs is read through API 2.0.
                if (f_AVInitializeDriver != null)
                {
                    ReadVer200(m_Info);
                }
                else if (f_InitializeDriver != null)
                {
                    ReadVer100(m_Info);
                }
                else
                {
                    // This is also reached when the driver did not load, since every entry point
                    // is then null.
                    SetStatus(m_Info, (int)DeviceErrorCode.S_NOTFOUNDDEVICE);
                }
                FreeDriver(m_hDll);
            }
        }

        /// <summary>
        /// Reads a device through API 2.0. The new VER200 is stored before the reads, and
        /// m_IsLoading stays true until the result is set.
        /// </summary>
        private static void ReadVer200(ScannerInfo m_Info)
        {
            VER200 m_VER200 = new VER200();
            m_VER200.m_IsLoading = true;
            m_Info.m_LLD.m_VER200 = m_VER200;
            m_Info.m_STATUS.m_DriverProtocolVer = 200;

            IntPtr m_hDevice;
            DEVNODE m_Node;
            IntPtr m_Ability = IntPtr.Zero;
            IntPtr m_NVM = IntPtr.Zero;
            int m_Reserved = 0;
            // Uses APID and the first device the driver lists; no serial number is passed.
            int m_Rel = OpenDevice(APID, "", out m_hDevice, out m_Node);
            if (m_Rel == 0)
            {
                m_Rel = f_AVGetDeviceAbility(APID, m_hDevice, ref m_Ability);
            }
            if (m_Rel == 0)
            {
                m_Rel = f_AVReadNVMData(APID, m_hDevice, ref m_NVM, 0, ref m_Reserved);
            }
            if (m_Rel == 0)
            {
                // The strings are copied out while m_Ability is still allocated; it is freed
                // below.
                DEVICEABILITY_VER200 m_DA = Marshal.PtrToStructure<DEVICEABILITY_VER200>(m_Ability);
                m_VER200.m_DEVICEABILITY_VER200 = m_DA;
                m_VER200.m_DEVICEABILITY_VER200_EX = new DEVICEABILITY_VER200_EX
                {
                    VendorName = Marshal.PtrToStringAnsi(m_DA.pVendorName),
                    ModelName = Marshal.PtrToStringAnsi(m_DA.pModelName),
                    FWVersion = Marshal.PtrToStringAnsi(m_DA.pFWVersion),
                    PortType = Marshal.PtrToStringAnsi(m_DA.pPortType),
                    PortAddress = Marshal.PtrToStringAnsi(m_DA.pPortAddress)
                };
                AddCapabilities(m_VER200.m_ScannerCapability.ScannerCapability0, m_DA.ScannerCapability0, typeof(V2_ScannerAbility0));
                AddCapabilities(m_VER200.m_ScannerCapability.ScannerCapability1, m_DA.ScannerCapability1, typeof(V2_ScannerAbility1));
                AddCapabilities(m_VER200.m_ScannerCapability.ScannerCapability2, m_DA.ScannerCapability2, typeof(V2_ScannerAbility2));

                // NVM 版本 1 與 2 的結構不同
                m_VER200.m_NVMDATA_Version = Marshal.ReadByte(m_NVM, 2);
                // The version byte sits at offset 2. Any value other than 1 is read with the
                // version 2 layout.
                if (m_VER200.m_NVMDATA_Version == 1)
                {
                    m_VER200.m_NVMDATA_VER100 = Marshal.PtrToStructure<NVMDATA_VER100>(m_NVM);
                    m_VER200.m_NVMDATA_Size = m_VER200.m_NVMDATA_VER100.Size;
                    m_Info.m_STATUS.m_SN = CharsToString(m_VER200.m_NVMDATA_VER100.SN);
                }
                else
                {
                    m_VER200.m_NVMDATA_VER200 = Marshal.PtrToStructure<NVMDATA_VER200>(m_NVM);
                    m_VER200.m_NVMDATA_Size = (short)m_VER200.m_NVMDATA_VER200.Size;
                    m_Info.m_STATUS.m_SN = CharsToString(m_VER200.m_NVMDATA_VER200.SN);
                }
                m_Info.m_STATUS.m_Model = m_VER200.m_DEVICEABILITY_VER200_EX.ModelName;
                m_Info.m_STATUS.m_VID = m_Node.VID.ToString("X4");
                m_Info.m_STATUS.m_PID = m_Node.PID.ToString("X4");
            }
            // Driver memory goes back through AVMemFree, also when a later step failed.
            if (m_Ability != IntPtr.Zero)
            {
                f_AVMemFree(APID, m_Ability);
            }
            if (m_NVM != IntPtr.Zero)
            {
                f_AVMemFree(APID, m_NVM);
            }
            // The handle is zero when OpenDevice failed, and CloseDevice then only stops the
            // driver.
            CloseDevice(APID, m_hDevice);

            m_VER200.m_LastErrorCode = m_Rel;
            m_VER200.m_IsLoading = false;
            SetStatus(m_Info, m_Rel);
        }

        /// <summary>
        /// Reads a scanner through API 1.0.
        /// </summary>
        private static void ReadVer100(ScannerInfo m_Info)
        {
            VER100 m_VER100 = new VER100();
            m_VER100.m_IsLoading = true;
            m_Info.m_LLD.m_VER100 = m_VER100;
            m_Info.m_STATUS.m_DriverProtocolVer = 100;

            // && stops at the first call that fails; the structures after it keep their defaults.
            bool m_Ok = f_InitializeDriver()
                && f_InitializeScanner()
                && f_GetScannerAbility(ref m_VER100.m_SCANNERABILITY)
                && f_GetScannerAbilityEx(ref m_VER100.m_SCANNERABILITYEX)
                && f_ReadNvmData(ref m_VER100.m_NVMDATA);
            // The driver is terminated even when InitializeDriver itself failed.
            f_TerminateDriver();
            if (m_Ok)
            {
                m_Info.m_STATUS.m_Model = CharsToString(m_VER100.m_SCANNERABILITYEX.ModelName);
                m_Info.m_STATUS.m_SN = CharsToString(m_VER100.m_NVMDATA.SN);
                AddCapabilities(m_VER100.m_ScannerCapability.ScannerCapability1, m_VER100.m_SCANNERABILITYEX.ScannerCapability, typeof(V1_ScannerAbility1));
                AddCapabilities(m_VER100.m_ScannerCapability.ScannerCapability2, m_VER100.m_SCANNERABILITYEX.ScannerCapability2, typeof(V1_ScannerAbility2));
                AddCapabilities(m_VER100.m_ScannerCapability.ScannerCapability3, m_VER100.m_SCANNERABILITYEX.ScannerCapability3, typeof(V1_ScannerAbility3));
            }

            // Any failing call gives S_SCANNER_CONNECT_FAILED; which call failed is not kept.
            m_VER100.m_LastErrorCode = m_Ok ? 0 : (int)DeviceErrorCode.S_SCANNER_CONNECT_FAILED;
            m_VER100.m_IsLoading = false;
            SetStatus(m_Info, m_VER100.m_LastErrorCode);
        }

        /// <summary>
        /// Starts the loaded API 2.0 driver and opens its device with the serial number m_SN (the
        /// first device when m_SN is empty).
        /// </summary>
        private static int OpenDevice(uint m_APID, string m_SN, out IntPtr m_hDevice, out DEVNODE m_Node)
        {
            m_hDevice = IntPtr.Zero;
            m_Node = new DEVNODE();
            // Without API 2.0 entry points nothing is started and the handle stays zero.
            if (f_AVInitializeDriver == null)
            {
                return (int)DeviceErrorCode.S_NOTFOUNDDEVICE;
            }
            int m_Rel = f_AVInitializeDriver(m_APID);
            IntPtr m_DList = IntPtr.Zero;
            // AVGetDeviceList fills this, but the count is never read; the list is walked to its
            // null next instead.
            IntPtr m_Total = Marshal.AllocHGlobal(sizeof(int));
            // AVInitializeDevice writes the device handle here.
            IntPtr m_Handle = Marshal.AllocHGlobal(IntPtr.Size);
            if (m_Rel == 0)
            {
                m_Rel = f_AVGetDeviceList(m_APID, ref m_DList, m_Total);
            }
            if (m_Rel == 0)
            {
                // Preset so that an empty list, or no serial number match, returns
                // S_NOTFOUNDDEVICE.
                m_Rel = (int)DeviceErrorCode.S_NOTFOUNDDEVICE;
                for (IntPtr m_NodePtr = Marshal.PtrToStructure<DEVLIST>(m_DList).Device; m_NodePtr != IntPtr.Zero; m_NodePtr = m_Node.next)
                {
                    m_Node = Marshal.PtrToStructure<DEVNODE>(m_NodePtr);
                    if (string.IsNullOrEmpty(m_SN) || Marshal.PtrToStringAnsi(m_Node.SerialNumber) == m_SN)
                    {
                        m_Rel = f_AVInitializeDevice(m_APID, m_NodePtr, m_Handle);
                        if (m_Rel == 0)
                        {
                            m_hDevice = Marshal.ReadIntPtr(m_Handle);
                        }
                        // The first match ends the search, even if its AVInitializeDevice failed.
                        break;
                    }
                }
                // m_Node is a copy, but its pointer fields (SerialNumber, next) point into this
                // list and are invalid once it is freed. With no match, m_Node holds the last node
                // read.
                f_AVMemFree(m_APID, m_DList);
            }
            Marshal.FreeHGlobal(m_Total);
            Marshal.FreeHGlobal(m_Handle);
            return m_Rel;
        }

        /// <summary>
        /// Closes the device OpenDevice opened (if any) and stops the driver.
        /// </summary>
        private static void CloseDevice(uint m_APID, IntPtr m_hDevice)
        {
            if (m_hDevice != IntPtr.Zero)
            {
                f_AVTerminateDevice(m_APID, m_hDevice);
            }
            if (f_AVTerminateDriver != null)
            {
                f_AVTerminateDriver(m_APID);
            }
        }

        /// <summary>
        /// Sends the same resolution for both axes with JPEG output; the other fields stay zero.
        /// </summary>
        private static int SetParameter(uint m_APID, IntPtr m_hDevice, ushort m_Resolution)
        {
            SCANPARAMETER_VER200 m_Param = new SCANPARAMETER_VER200();
            m_Param.Version = SCANPARAMETER_VERSION;
            // Size is the marshaled size, which is also the size of the native buffer.
            m_Param.Size = (ushort)Marshal.SizeOf(typeof(SCANPARAMETER_VER200));
            // The reserved bytes are sent as zeros.
            m_Param.Reserved = new byte[2];
            m_Param.Reserved1 = new byte[12];
            m_Param.XRes = m_Resolution;
            m_Param.YRes = m_Resolution;
            m_Param.Compression = COMPRESSION_JPEG;
            IntPtr m_Ptr = Marshal.AllocHGlobal(m_Param.Size);
            Marshal.StructureToPtr(m_Param, m_Ptr, false);
            int m_Rel = f_AVSetParameter(m_APID, m_hDevice, m_Ptr);
            Marshal.FreeHGlobal(m_Ptr);
            return m_Rel;
        }

        /// <summary>
        /// Loads a driver and binds its entry points; those it lacks (or all, when it does not
        /// load) stay null.
        /// </summary>
        private static IntPtr LoadDriver(string m_DriverPath)
        {
            // An empty path loads nothing, so every entry point becomes null, as when LoadLibrary
            // fails.
            IntPtr m_hDll = string.IsNullOrEmpty(m_DriverPath) ? IntPtr.Zero : LoadLibrary(m_DriverPath);
            BindEntryPoints(m_hDll);
            return m_hDll;
        }

        /// <summary>
        /// Clears the entry points before the module is freed, so none points into an unloaded
        /// driver.
        /// </summary>
        private static void FreeDriver(IntPtr m_hDll)
        {
            BindEntryPoints(IntPtr.Zero);
            if (m_hDll != IntPtr.Zero)
            {
                FreeLibrary(m_hDll);
            }
        }

        /// <summary>
        /// Binds the exports of both APIs; a zero m_hDll clears them all.
        /// </summary>
        private static void BindEntryPoints(IntPtr m_hDll)
        {
            f_InitializeDriver = Bind<InitializeDriverProc>(m_hDll, "InitializeDriver", out p_InitializeDriver);
            f_InitializeScanner = Bind<InitializeScannerProc>(m_hDll, "InitializeScanner", out p_InitializeScanner);
            f_TerminateDriver = Bind<TerminateDriverProc>(m_hDll, "TerminateDriver", out p_TerminateDriver);
            f_GetScannerAbility = Bind<GetScannerAbilityProc>(m_hDll, "GetScannerAbility", out p_GetScannerAbility);
            f_GetScannerAbilityEx = Bind<GetScannerAbilityExProc>(m_hDll, "GetScannerAbilityEx", out p_GetScannerAbilityEx);
            f_ReadNvmData = Bind<ReadNvmDataProc>(m_hDll, "ReadNvmData", out p_ReadNvmData);

            f_AVInitializeDriver = Bind<AVInitializeDriverProc>(m_hDll, "AVInitializeDriver", out p_AVInitializeDriver);
            f_AVTerminateDriver = Bind<AVTerminateDriverProc>(m_hDll, "AVTerminateDriver", out p_AVTerminateDriver);
            f_AVGetDeviceList = Bind<AVGetDeviceListProc>(m_hDll, "AVGetDeviceList", out p_AVGetDeviceList);
            f_AVInitializeDevice = Bind<AVInitializeDeviceProc>(m_hDll, "AVInitializeDevice", out p_AVInitializeDevice);
            f_AVTerminateDevice = Bind<AVTerminateDeviceProc>(m_hDll, "AVTerminateDevice", out p_AVTerminateDevice);
            f_AVGetDeviceAbility = Bind<AVGetDeviceAbilityProc>(m_hDll, "AVGetDeviceAbility", out p_AVGetDeviceAbility);
            f_AVReadNVMData = Bind<AVReadNVMDataProc>(m_hDll, "AVReadNVMData", out p_AVReadNVMData);
            f_AVMemFree = Bind<AVMemFreeProc>(m_hDll, "AVMemFree", out p_AVMemFree);
            f_AVStartJob = Bind<AVStartJobProc>(m_hDll, "AVStartJob", out p_AVStartJob);
            f_AVStopJob = Bind<AVStopJobProc>(m_hDll, "AVStopJob", out p_AVStopJob);
            f_AVSetParameter = Bind<AVSetParameterProc>(m_hDll, "AVSetParameter", out p_AVSetParameter);
            f_AVStartScan = Bind<AVStartScanProc>(m_hDll, "AVStartScan", out p_AVStartScan);
            f_AVGeneralOperation = Bind<AVGeneralOperationProc>(m_hDll, "AVGeneralOperation", out p_AVGeneralOperation);
        }

        /// <summary>
        /// A zero module or a missing export gives null and a zero pointer.
        /// </summary>
        private static T Bind<T>(IntPtr m_hDll, string m_ProcName, out IntPtr m_Proc) where T : class
        {
            m_Proc = m_hDll == IntPtr.Zero ? IntPtr.Zero : GetProcAddress(m_hDll, m_ProcName);
            return m_Proc == IntPtr.Zero ? null : Marshal.GetDelegateForFunctionPointer<T>(m_Proc);
        }
        #endregion

        #region 工具
        /// <summary>
        /// Ready exactly when the code is 0. The message is the code's DeviceErrorCode name, or
        /// empty for 0.
        /// </summary>
        private static void SetStatus(ScannerInfo m_Info, int m_ErrorCode)
        {
            m_Info.m_LLD.m_Ready = m_ErrorCode == 0;
            m_Info.m_STATUS.m_ErrorCode = m_ErrorCode;
            m_Info.m_STATUS.m_ErrorMessage = m_ErrorCode == 0 ? "" : ((DeviceErrorCode)m_ErrorCode).ToString();
        }

        /// <summary>
        /// Copies the registry values named like the object's string fields into them.
        /// </summary>
        private static void ReadValues(RegistryKey m_Key, object m_Target)
        {
            // Only public fields are filled, and each must be a string or SetValue throws.
            foreach (FieldInfo m_Field in m_Target.GetType().GetFields())
            {
                // A value missing from the key leaves the field unchanged.
                object m_Value = m_Key.GetValue(m_Field.Name);
                if (m_Value != null)
                {
                    // REG_MULTI_SZ {"a","b"} becomes "a,b"; a DWORD 5 becomes "5".
                    m_Field.SetValue(m_Target, m_Value is string[] ? string.Join(",", (string[])m_Value) : m_Value.ToString());
                }
            }
        }

        /// <summary>
        /// Adds the names of the enum's flags that are set in m_Bits.
        /// </summary>
        private static void AddCapabilities(List<string> m_List, uint m_Bits, Type m_Enum)
        {
            // The enum's underlying type must be uint, or unboxing each value throws.
            foreach (uint m_Flag in Enum.GetValues(m_Enum))
            {
                // A multi-bit member needs all its bits set, and a zero member is always added.
                // Bits 0x5 over flags 1, 2, 4 add the names of 1 and 4.
                if ((m_Bits & m_Flag) == m_Flag)
                {
                    m_List.Add(Enum.GetName(m_Enum, m_Flag));
                }
            }
        }

        private static string CharsToString(char[] m_Chars)
        {
            // Text after the first NUL is dropped, then whitespace is trimmed: "AB12  \0xx" gives
            // "AB12".
            return m_Chars == null ? "" : new string(m_Chars).Split('\0')[0].Trim();
        }

        /// <summary>
        /// The image scaled to the LCD, as 24-bit RGB rows.
        /// </summary>
        private static byte[] LcdPixels(JsonLCDInfoItem m_Item, int m_Width, int m_Length)
        {
            // The bytes are read first, so the image does not keep the file open.
            using (Image m_Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(m_Item.ImageFile))))
            using (Bitmap m_Lcd = new Bitmap(m_Image, m_Width, m_Length))
            {
                // The scaled image is saved as BMP whatever OutputImageFile's extension is.
                if (!string.IsNullOrEmpty(m_Item.OutputImageFile))
                {
                    m_Lcd.Save(m_Item.OutputImageFile, ImageFormat.Bmp);
                }
                // Row-major R, G, B with no padding: at width 240, pixel (2, 1) starts at byte
                // (240 + 2) × 3 = 726.
                byte[] m_Pixels = new byte[m_Width * m_Length * 3];
                for (int y = 0; y < m_Length; y++)
                {
                    for (int x = 0; x < m_Width; x++)
                    {
                        Color m_Color = m_Lcd.GetPixel(x, y);
                        int i = (y * m_Width + x) * 3;
                        m_Pixels[i] = m_Color.R;
                        m_Pixels[i + 1] = m_Color.G;
                        m_Pixels[i + 2] = m_Color.B;
                    }
                }
                return m_Pixels;
            }
        }
        #endregion
    }
}
