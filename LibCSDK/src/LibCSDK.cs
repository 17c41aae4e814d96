/*
 * Converts an image file to a PDF through a native AV2PDF.dll export, and exposes the native
 * handle of an OmniPage CSDK page. The two classes are independent: PageWithHandle only widens
 * access to Page, while MyMelrovikPDF forwards its arguments to the native call.
 */
using System;
using System.Runtime.InteropServices;
using Nuance.OmniPage.CSDK.ArgTypes;
using Nuance.OmniPage.CSDK.Objects;

namespace LibCSDK
{
    public class PageWithHandle : Page
    {
        public PageWithHandle(string filename, int index, SettingCollection settings = null) : base(filename, index, settings, false) { }

        /// <summary>
        /// Returns the base Page's Handle property so native CSDK calls can use it.
        /// </summary>
        public IntPtr HPAGE { get { return this.Handle; } }
    }
    public class MyMelrovikPDF
    {
        /// <summary>
        /// SetLastError lets callers read Marshal.GetLastWin32Error after a false result.
        /// </summary>
        [DllImport("AV2PDF.dll", EntryPoint = "Image2PDF", SetLastError = true)]
        private static extern bool Image2PDF([MarshalAs(UnmanagedType.LPWStr)] string m_InputFile, [MarshalAs(UnmanagedType.LPWStr)] string m_OutputFile, [MarshalAs(UnmanagedType.LPWStr)] string m_Title, [MarshalAs(UnmanagedType.LPWStr)] string m_Author, [MarshalAs(UnmanagedType.LPWStr)] string m_Subject, [MarshalAs(UnmanagedType.LPWStr)] string m_Keywords, [MarshalAs(UnmanagedType.LPWStr)] string m_Creator, [MarshalAs(UnmanagedType.LPWStr)] string m_Producer);
        
        public static bool PDF(string inputFile, string outputFile, string m_Title = "", string m_Author = "", string m_Subject = "", string m_Keywords = "", string m_Creator = "", string m_Producer = "")
        {
            // Metadata that is left out is passed as empty wide strings.
            return Image2PDF(inputFile, outputFile, m_Title, m_Author, m_Subject, m_Keywords, m_Creator, m_Producer);
        }
   
 
    }

}
