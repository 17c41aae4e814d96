using System;
using System.Runtime.InteropServices;

namespace LibScanner
{
    /// <summary>
    /// static helper class to determine OS type
    /// </summary>
    public static class EnvironmentHelper
    {
        #region [define]
        /// <summary>
        /// These imports are private so the 64-bit check does not depend on CPublicBase's ANSI
        /// imports.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetModuleHandle(string moduleName);

        [DllImport("kernel32")]
        private static extern IntPtr GetProcAddress(IntPtr hModule,
            string procName);

        [DllImport("kernel32.dll")]
        private static extern bool IsWow64Process(IntPtr hProcess,
            out bool wow64Process);
        #endregion

        #region [public method]
        /// <summary>
        /// Determines whether the current operating system is 32-bit or 64-bit.
        /// </summary>
        /// <returns><c>true</c> if the current operating system is 64-bit; otherwise, <c>false</c>.</returns>
        public static bool Is64BitOperatingSystem()
        {
            // Check if this process is natively an x64 process. If it is, it will only run on x64 environments, thus the OS must be 64 bit.
            if (IntPtr.Size == 8)
                return true;

            // Check if this process is an x86 process running on an x64 environment.
            IntPtr moduleHandle = GetModuleHandle("kernel32");
            // The handle is only borrowed from the loaded module, so it is never freed here.
            if (moduleHandle != IntPtr.Zero)
            {
                // IsWow64Process is looked up first because calling an export that the running
                // kernel32 lacks would throw EntryPointNotFoundException.
                IntPtr processAddress = GetProcAddress(moduleHandle, "IsWow64Process");
                if (processAddress != IntPtr.Zero)
                {
                    bool result;
                    // Both the call's success and the out flag must be true; a failed call is
                    // treated as a 32-bit OS.
                    if (IsWow64Process(GetCurrentProcess(), out result) && result)
                        return true;
                }
            }

            // The environment is 32-bit.
            return false;
        }
        #endregion
    }
}
