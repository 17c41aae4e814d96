/*
 * Declares the native interop surface for plugin DLLs: kernel32 imports to load a library, look up
 * an exported function and unload it, bit-flag and result constants, and slots for six plugin
 * entry points. Each entry point has an IntPtr field for its raw address, plus a matching delegate
 * type and delegate field through which it can be called. PLUGIN_INFO is a value type that holds
 * descriptive plugin data behind property wrappers.
 */
using System;
using System.Runtime.InteropServices;
namespace LibMyType {
    public class MyPluginBase {
        // "kernel32", not "kernel32.dll": Mono sends every kernel32.dll import to its own small map, where these are missing.
        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "LoadLibrary", CharSet = CharSet.Ansi)]
        public static extern IntPtr LoadLibrary(string strLibName);
        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi)]
        public static extern IntPtr GetProcAddress(IntPtr ipDllFile, string strProcName);
        [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "FreeLibrary", CharSet = CharSet.Ansi)]
        public static extern bool FreeLibrary(IntPtr ipDllFile);
        /// <summary>
        /// These are static readonly rather than const, so other assemblies read the values at run
        /// time instead of compiling in copies. Each one is a single distinct bit, so flags combine
        /// with OR and are tested with AND.
        /// </summary>
        public static readonly uint PRIVATE_PRINTER = 0x10000000;
        public static readonly uint PCF_ISCAN = 0x20000000;
        public static readonly uint PCF_PROPERTYUI = 0x00000001;
        public static readonly uint PCF_PREPROCESS = 0x00000002;
        public static readonly uint PCF_NOSCAN = 0x00000004;
        public static readonly uint PCF_FILE_PROCESSFILE = 0x00000008;
        public static readonly uint PCF_FILE_IMMEDIATELY = 0x00001000;
        public static readonly uint PCF_FILE_POSTPROCESS = 0x00002000;
        public static readonly uint PCF_FILE_BATCHPROCESS = 0x00004000;
        public static readonly uint PCF_FILE_BPPROCESS = 0x00008000;
        /// <summary>
        /// PR_FALSE is zero and the others are the distinct bits 0x1 through 0x10, so results can
        /// be combined, and a zero value has none of them set.
        /// </summary>
        public static readonly uint PR_FALSE = 0x00000;
        public static readonly uint PR_TRUE = 0x00001;
        public static readonly uint PR_STOP = 0x00002;
        public static readonly uint PR_CHANGED = 0x00004;
        public static readonly uint PR_DIALOG_OK = 0x00008;
        public static readonly uint PR_DIALOG_CANCEL = 0x00010;

        /// <summary>
        /// IntPtr.Zero, which GetProcAddress also returns when an export is not found, marks an
        /// entry point that has no address yet.
        /// </summary>
        public IntPtr p_Initialize = IntPtr.Zero;
        public IntPtr p_GetInformation = IntPtr.Zero;
        public IntPtr p_PropertyDialog = IntPtr.Zero;
        public IntPtr p_PreProcess = IntPtr.Zero;
        public IntPtr p_ProcessFiles = IntPtr.Zero;
        public IntPtr p_Release = IntPtr.Zero;
        /// <summary>
        /// None of these delegates carries an UnmanagedFunctionPointer attribute, so when bound to
        /// native addresses they use the platform default calling convention, which is stdcall on
        /// 32-bit Windows.
        /// </summary>
        public delegate uint InitializeProc();
        /// <summary>
        /// Structs passed by ref are marshalled as pointers; message is a ref IntPtr so the callee
        /// can write a pointer back, and messageLen is pointer-sized.
        /// </summary>
        public delegate uint GetInformationProc(ref PLUGIN_PROCESS_DATA  pData, ref PLUGIN_SPEC pluginSpec,
            ref IntPtr pluginInfo, ref IntPtr message, IntPtr messageLen);
        public delegate uint PropertyDialogProc(ref PLUGIN_PROCESS_DATA  pData, ref IntPtr message, IntPtr messageLen);
        public delegate uint PreProcessProc(ref PLUGIN_PROCESS_DATA  pData, ref IntPtr message, IntPtr messageLen);
        public delegate uint ProcessFilesProc(ref PLUGIN_PROCESS_DATA  pData, ref IntPtr message, IntPtr messageLen);
        public delegate uint ReleaseProc();
        /// <summary>
        /// Each delegate field is null until bound, and invoking one while it is null throws
        /// NullReferenceException.
        /// </summary>
        public InitializeProc f_Initialize = null;
        public GetInformationProc f_GetInformation = null;
        public PropertyDialogProc f_PropertyDialog = null;
        public PreProcessProc f_PreProcess = null;
        public ProcessFilesProc f_ProcessFiles = null;
        public ReleaseProc f_Release = null;
    }
    /// <summary>
    /// Because this is a struct, assigning it copies every field, so setting a property on a copy
    /// leaves the original unchanged; fields start as null or zero.
    /// </summary>
    public struct PLUGIN_INFO {
        private string           m_VID; // (8) VID
        private string       m_Supplier; // supplier name
        private string             m_Name; // (16) Name of this plugin
        private string          m_Version;
        private string      m_Description; // Description of this plugin
        /// <summary>
        /// The ulong type gives 64 flag bits, twice the width of the uint capability and PCF
        /// values.
        /// </summary>
        private ulong       m_SupportedFormat; // Bitwise flags(only plug's bits are valid)
        private ulong           m_DefaultFormat; // Bitwise flags(only plug's bits are valid)
        private string         m_IconFile;
        private uint        m_CapabilityFlag; // WinNT, ScanAPI
        private uint        m_DotNetFramework; // dotnet framework version
        private uint              m_Size; // It should be sizeof(PLUGIN_INFO).
        public string VID { get { return m_VID; } set { m_VID = value; } }
        public string Supplier { get { return m_Supplier; } set { m_Supplier = value; } }
        public string Name { get { return m_Name; } set { m_Name = value; } }
        public string Version { get { return m_Version; } set { m_Version = value; } }
        public string Description { get { return m_Description; } set { m_Description = value; } }
        public ulong SupportedFormat { get { return m_SupportedFormat; } set { m_SupportedFormat = value; } }
        public ulong DefaultFormat { get { return m_DefaultFormat; } set { m_DefaultFormat = value; } }
        public string IconFile { get { return m_IconFile; } set { m_IconFile = value; } }
        public uint CapabilityFlag { get { return m_CapabilityFlag; } set { m_CapabilityFlag = value; } }
        public uint DotNetFramework { get { return m_DotNetFramework; } set { m_DotNetFramework = value; } }
        public uint Size { get { return m_Size; } set { m_Size = value; } }
    }
}
