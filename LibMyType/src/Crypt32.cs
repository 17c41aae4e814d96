using System;
using System.Runtime.InteropServices;

namespace LibMyType
{
    /// <summary>
    /// The advapi32 CryptoAPI calls that EDC makes.
    /// </summary>
    internal static class Crypt32
    {
        /// <summary>
        /// The handle this fills must be released through CryptReleaseContext; CharSet.Unicode
        /// binds CryptAcquireContextW.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool CryptAcquireContext(ref IntPtr hProv, string pszContainer, string pszProvider, uint dwProvType, uint dwFlags);
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptReleaseContext(IntPtr hProv, uint dwFlags);
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptCreateHash(IntPtr hProv, uint algId, IntPtr hKey, uint dwFlags, ref IntPtr phHash);
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptHashData(IntPtr hHash, byte[] pbData, uint dataLen, uint flags);
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptDeriveKey(IntPtr hProv, int algId, IntPtr hBaseData, uint flags, ref IntPtr phKey);
        /// <summary>
        /// pdwDataLen goes in as the plaintext length and comes out as the ciphertext length.
        /// dwBufLen is pbData's capacity, which must leave room for final-block padding.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptEncrypt(IntPtr hKey, IntPtr hHash, int final, uint dwFlags, byte[] pbData, ref uint pdwDataLen, uint dwBufLen);
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptDecrypt(IntPtr hKey, IntPtr hHash, int final, uint dwFlags, byte[] pbData, ref uint pdwDataLen);
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptDestroyKey(IntPtr hKey);
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptDestroyHash(IntPtr hHash);
    }
}
