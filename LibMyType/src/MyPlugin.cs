/*
 * Wraps one native plug-in library loaded at run time. Init loads the DLL by path, binds its
 * optional exports to delegates and requires Initialize to return 1; it then calls GetInformation
 * to decode the plug-in's descriptor into PluginInfo. OpenSetupDialog, PreProcess and ProcessFiles
 * each return early unless a library is loaded and the matching PluginInfo.CapabilityFlag bit is
 * set; they then pass the locale and the setting file as unmanaged UTF-16 strings in a
 * PLUGIN_PROCESS_DATA. Free calls Release and unloads the library, and the finalizer calls Free as
 * a fallback. The locale is static, so every instance shares it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;

using System.IO;
using Newtonsoft.Json;
using System.Drawing;

namespace LibMyType
{
    public class MyPlugin : MyPluginBase
    {
        /// <summary>
        /// Static, so one value serves every instance. Each constructor call sets it back to 1033,
        /// which also changes the locale seen by instances created earlier.
        /// </summary>
        private static uint m_LCID;
        /// <summary>
        /// Raw descriptor copied from the plug-in's memory by the latest GetInformation. It is
        /// static, so the last plug-in queried overwrites it.
        /// </summary>
        private static PLUGIN_INFO_V1 m_PLUGIN_INFO_V1 { set; get; }
        /// <summary>
        /// Zero means no library is loaded. Every public call checks it first, and Free resets it.
        /// </summary>
        private IntPtr m_Handle = IntPtr.Zero;

        //Public
        public PLUGIN_INFO PluginInfo;
        /// <summary>
        /// Setting the locale calls GetInformation at once, so the PluginInfo strings are re-read
        /// for the new locale. With no library loaded, that call returns false and only the stored
        /// value changes.
        /// </summary>
        public uint LCID { 
            get
            {
                return m_LCID;
            }
            set
            {
                m_LCID = value;
                GetInformation();
            }
        }

        #region Constructor
        public MyPlugin()
        {
            m_LCID = 1033;
        }

        /// <summary>
        /// Runs Free during garbage collection, so an instance dropped without calling Free still
        /// calls Release and unloads its library, on the finalizer thread.
        /// </summary>
        ~MyPlugin()
        {
            Free();
        }
        #endregion Constructor

        #region Function

        public bool Init(string pluginPath)
        {
            // Calling Init again first unloads any library this instance already holds.
            Free();

            m_Handle = LoadLibrary(pluginPath);
            // A failed load leaves the handle zero, so later calls return early.
            if (m_Handle == IntPtr.Zero)
            {
                return false;
            }

            // Each export is optional at bind time; a missing one leaves its address zero and its
            // delegate unbound.
            p_Initialize = GetProcAddress(m_Handle, "Initialize");
            if (p_Initialize != IntPtr.Zero)
            {
                f_Initialize = (InitializeProc)Marshal.GetDelegateForFunctionPointer(p_Initialize, typeof(InitializeProc));
            }


            p_GetInformation = GetProcAddress(m_Handle, "GetInformation");
            if (p_GetInformation != IntPtr.Zero)
            {
                f_GetInformation = (GetInformationProc)Marshal.GetDelegateForFunctionPointer(p_GetInformation, typeof(GetInformationProc));
            }

            p_PropertyDialog = GetProcAddress(m_Handle, "PropertyDialog");
            if (p_PropertyDialog != IntPtr.Zero)
            {
                f_PropertyDialog = (PropertyDialogProc)Marshal.GetDelegateForFunctionPointer(p_PropertyDialog, typeof(PropertyDialogProc));
            }

            p_PreProcess = GetProcAddress(m_Handle, "PreProcess");
            if (p_PreProcess != IntPtr.Zero)
            {
                f_PreProcess = (PreProcessProc)Marshal.GetDelegateForFunctionPointer(p_PreProcess, typeof(PreProcessProc));
            }


            p_ProcessFiles = GetProcAddress(m_Handle, "ProcessFiles");
            if (p_ProcessFiles != IntPtr.Zero)
            {
                f_ProcessFiles = (ProcessFilesProc)Marshal.GetDelegateForFunctionPointer(p_ProcessFiles, typeof(ProcessFilesProc));
            }

            p_Release = GetProcAddress(m_Handle, "Release");
            if (p_Release != IntPtr.Zero)
            {
                f_Release = (ReleaseProc)Marshal.GetDelegateForFunctionPointer(p_Release, typeof(ReleaseProc));
            }

            // Initialize must exist and return 1. Otherwise the library is freed straight away.
            if (p_Initialize == IntPtr.Zero || f_Initialize() != 1)
            {
                // Free also runs Release when that export was bound, so a plug-in whose Initialize
                // fails still gets its Release call.
                Free();
                return false;
            }

            // Fills PluginInfo, whose CapabilityFlag the later calls test.
            if (!GetInformation())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Passes the current locale and the V1 spec to the plug-in, which returns a pointer to its
        /// descriptor in ptr_pPluginInfo. The struct is then copied out of that memory, and its
        /// fixed-size UTF-16 byte arrays are turned into strings.
        /// </summary>
        private bool GetInformation()
        {
            if (m_Handle == IntPtr.Zero)
            {
                return false;
            }

            PLUGIN_PROCESS_DATA m_PLUGIN_PROCESS_DATA = new PLUGIN_PROCESS_DATA
            {
                LocaleID = m_LCID
            };

            PLUGIN_SPEC m_PLUGIN_SPEC = PLUGIN_SPEC.PLUGIN_SPEC_V1;

            //一個非管理的記憶體集區指標，
            IntPtr ptr_pPluginInfo = IntPtr.Zero;
            // Two pointer-sized unmanaged slots for the message and its length: 4 bytes each in a
            // 32-bit process and 8 in a 64-bit one.
            IntPtr ptr_pMessage = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)));
            IntPtr ptr_pMessageLen = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)));
            // The plug-in may overwrite the slot it is handed by reference, so its buffer is kept to be freed.
            IntPtr ptr_pMessageBuffer = ptr_pMessage;
            //Call plugin dll.
            f_GetInformation(ref m_PLUGIN_PROCESS_DATA, ref m_PLUGIN_SPEC, ref ptr_pPluginInfo, ref ptr_pMessage, ptr_pMessageLen);
            Marshal.FreeHGlobal(ptr_pMessageBuffer);
            Marshal.FreeHGlobal(ptr_pMessageLen);

            //回復傳回至dll的值
            m_PLUGIN_INFO_V1 = (PLUGIN_INFO_V1)Marshal.PtrToStructure(ptr_pPluginInfo, typeof(PLUGIN_INFO_V1));

            //解碼　PLUGIN_INFO_V1
            PluginInfo.VID = Encoding.Unicode.GetString(m_PLUGIN_INFO_V1.VID).Trim('\0');
            // Each byte array is decoded as UTF-16 and then has NULs trimmed from both ends. For
            // example, bytes 41 00 42 00 00 00 decode to A, B and one NUL, and trimming leaves AB.
            // NULs between characters are kept.
            PluginInfo.Supplier = Encoding.Unicode.GetString(m_PLUGIN_INFO_V1.Supplier).Trim('\0');
            PluginInfo.Name = Encoding.Unicode.GetString(m_PLUGIN_INFO_V1.Name).Trim('\0');
            PluginInfo.Version = Encoding.Unicode.GetString(m_PLUGIN_INFO_V1.Version).Trim('\0');
            PluginInfo.Description = Encoding.Unicode.GetString(m_PLUGIN_INFO_V1.Description).Trim('\0');
            PluginInfo.SupportedFormat = m_PLUGIN_INFO_V1.SupportedFormat;
            PluginInfo.DefaultFormat = m_PLUGIN_INFO_V1.DefaultFormat;
            // A plug-in that reports ppmFRG as its default is shown as Jpeg instead, so
            // PluginInfo.DefaultFormat never holds ppmFRG, while SupportedFormat keeps the raw
            // value.
            if (PluginInfo.DefaultFormat == (ulong)FileFormats.ppmFRG)
            {
                PluginInfo.DefaultFormat = (ulong)FileFormats.Jpeg;
            }
            PluginInfo.IconFile = Encoding.Unicode.GetString(m_PLUGIN_INFO_V1.IconFile).Trim('\0');
            PluginInfo.CapabilityFlag = m_PLUGIN_INFO_V1.CapabilityFlag;
            PluginInfo.DotNetFramework = m_PLUGIN_INFO_V1.DotNetFramework;
            PluginInfo.Size = m_PLUGIN_INFO_V1.Size;

            return true;
        }

        /// <summary>
        /// Shows the plug-in's property dialog for a setting file and returns the plug-in's result
        /// code. It returns PR_DIALOG_CANCEL instead when no library is loaded or PCF_PROPERTYUI is
        /// not set.
        /// </summary>
        public UInt32 OpenSetupDialog(string settingFile)
        {

            if (m_Handle == IntPtr.Zero)
            {
                return PR_DIALOG_CANCEL;
            }

            // The masked value is zero when the bit is clear, so plug-ins without the flag are
            // turned away here.
            if ((PluginInfo.CapabilityFlag & PCF_PROPERTYUI) < 1)
            {
                return PR_DIALOG_CANCEL;
            }

            PLUGIN_PROCESS_DATA m_PLUGIN_PROCESS_DATA = new PLUGIN_PROCESS_DATA();


            IntPtr ptr_pMessage = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)));
            IntPtr ptr_pMessageLen = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)));
            IntPtr ptr_plugSettingFile = IntPtr.Zero;
            ptr_plugSettingFile = Marshal.StringToHGlobalUni(settingFile);

            m_PLUGIN_PROCESS_DATA.LocaleID = m_LCID;
            m_PLUGIN_PROCESS_DATA.SettingFile = ptr_plugSettingFile;
            // The size is the string's character count, not bytes and not counting the terminator;
            // for example, C:\a.ini gives 8.
            m_PLUGIN_PROCESS_DATA.SettingFileSize = (UInt32)settingFile.Length;
            UInt32 ui32Result = f_PropertyDialog(ref m_PLUGIN_PROCESS_DATA, ref ptr_pMessage, ptr_pMessageLen);

            // The setting string is freed as soon as the call returns, so the plug-in must not
            // keep that pointer.
            Marshal.FreeHGlobal(ptr_plugSettingFile);
            return ui32Result;
        }

        /// <summary>
        /// Requires the PCF_PREPROCESS flag; calls the plug-in's PreProcess export with the setting
        /// file.
        /// </summary>
        public bool PreProcess(string settingFile)
        {
            if (m_Handle == IntPtr.Zero)
            {
                return false;
            }

            if ((PluginInfo.CapabilityFlag & PCF_PREPROCESS) < 1)
            {
                return false;
            }

            // Even with the flag set, a plug-in without a PreProcess export is refused here,
            // before the delegate is called.
            if (p_PreProcess == IntPtr.Zero)
            {
                return false;
            }

            PLUGIN_PROCESS_DATA m_PLUGIN_PROCESS_DATA = new PLUGIN_PROCESS_DATA();


            IntPtr ptr_pMessage = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)));
            IntPtr ptr_pMessageLen = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)));
            IntPtr ptr_plugSettingFile = IntPtr.Zero;
            ptr_plugSettingFile = Marshal.StringToHGlobalUni(settingFile);

            m_PLUGIN_PROCESS_DATA.LocaleID = m_LCID;
            m_PLUGIN_PROCESS_DATA.SettingFile = ptr_plugSettingFile;
            m_PLUGIN_PROCESS_DATA.SettingFileSize = (UInt32)settingFile.Length;
            // The plug-in's return value is discarded, and once this call is reached the method
            // returns true.
            f_PreProcess(ref m_PLUGIN_PROCESS_DATA, ref ptr_pMessage, ptr_pMessageLen);

            Marshal.FreeHGlobal(ptr_plugSettingFile);

            return true;
        }

        /// <summary>
        /// Sends the file list and setting file to the plug-in's ProcessFiles and returns, through
        /// m_MsgStr, the text the plug-in leaves in the message slot. m_MsgStr stays empty when any
        /// check fails.
        /// </summary>
        public bool ProcessFiles(string settingFile, List<String> m_Files, out string m_MsgStr)
        {
            m_MsgStr = "";

            // The setting file must exist on disk before anything else is checked.
            if (!File.Exists(settingFile))
            {
                return false;
            }

            if (m_Handle == IntPtr.Zero)
        {
                return false;
            }

            if ((PluginInfo.CapabilityFlag & PCF_FILE_PROCESSFILE) < 1)
            {
                return false;
            }


            if (f_ProcessFiles == null)
            {
                return false;
            }

            PLUGIN_PROCESS_DATA m_PLUGIN_PROCESS_DATA = new PLUGIN_PROCESS_DATA();

            IntPtr ptr_pMessage = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)));
            IntPtr ptr_pMessageLen = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)));
            IntPtr ptr_plugSettingFile = IntPtr.Zero;
            IntPtr ptr_plugProcessFiles = IntPtr.Zero;

            //File List
            string sFilesName = "";
            // Joins the paths with a trailing comma: a.jpg and b.jpg give a.jpg,b.jpg, and an
            // empty list gives an empty string of size 0.
            foreach (string mFile in m_Files)
            {
                sFilesName += string.Format("{0},", mFile);
            }

            // Case-insensitive match on the plug-in's VID text. Only for that plug-in is the
            // setting string extended before marshalling.
            if (String.Compare(PluginInfo.VID, "0638", true) == 0)
            {
                EDC mEDC = new EDC();
                string editSettingFile = settingFile + ",";
                // The break stops after the first path, so only that path is passed through
                // mEDC.Encrypt and appended after the comma. An empty list leaves just the setting
                // path and a trailing comma.
                foreach (string mFile in m_Files)
                {
                    editSettingFile += mEDC.Encrypt(string.Format("{0}", mFile));
                    break;
                }
                // From here on, the edited string is what gets marshalled and measured for
                // SettingFileSize.
                settingFile = editSettingFile;
            }

            ptr_plugSettingFile = Marshal.StringToHGlobalUni(settingFile);
            ptr_plugProcessFiles = Marshal.StringToHGlobalUni(sFilesName);

            m_PLUGIN_PROCESS_DATA.LocaleID = m_LCID;
            m_PLUGIN_PROCESS_DATA.SettingFile = ptr_plugSettingFile;
            m_PLUGIN_PROCESS_DATA.SettingFileSize = (UInt32)settingFile.Length;
            m_PLUGIN_PROCESS_DATA.ProcessFiles = ptr_plugProcessFiles;
            m_PLUGIN_PROCESS_DATA.ProcessFilesSize = (UInt32)sFilesName.Length;

            f_ProcessFiles(ref m_PLUGIN_PROCESS_DATA, ref ptr_pMessage, ptr_pMessageLen);
            
            // The plug-in's result text is read from the pointer it wrote into the message slot.
            m_MsgStr = Marshal.PtrToStringUni(ptr_pMessage);

            Marshal.FreeHGlobal(ptr_plugSettingFile);
            Marshal.FreeHGlobal(ptr_plugProcessFiles);

            return true;
        }

        /// <summary>
        /// Calls the plug-in's Release, when it has one, before unloading and clears the handle, so
        /// repeated calls do nothing.
        /// </summary>
        public void Free()
        {
            if (m_Handle != IntPtr.Zero)
            {
                if (p_Release != IntPtr.Zero)
                {
                    f_Release();
                }
                FreeLibrary(m_Handle);
                // Clearing the handle makes later calls, including a second Free from the
                // finalizer, return early.
                m_Handle = IntPtr.Zero;
            }
        }        

        #endregion Function
    }

}
