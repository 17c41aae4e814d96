using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace LibWin32
{
	/// <summary>
	/// PERFORMANCE_INFORMATION of psapi GetPerformanceInfo; the page counts and sizes are SIZE_T.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct PerformanceInformation
	{
		/// <summary>
		/// GetPerformanceInfo wants this field and its Size argument set to the struct's size: 56
		/// bytes in a 32-bit process, 104 in a 64-bit one.
		/// </summary>
		public int Size;
		public IntPtr CommitTotal;
		public IntPtr CommitLimit;
		public IntPtr CommitPeak;
		public IntPtr PhysicalTotal;
		public IntPtr PhysicalAvailable;
		public IntPtr SystemCache;
		public IntPtr KernelTotal;
		public IntPtr KernelPaged;
		public IntPtr KernelNonPaged;
		/// <summary>
		/// The counts above are in pages; PhysicalTotal 2,097,152 with PageSize 4096 is 8 GiB.
		/// </summary>
		public IntPtr PageSize;
		public int HandlesCount;
		public int ProcessCount;
		public int ThreadCount;
	}

	/// <summary>
	/// The Win32 calls of LibAfx, LibMappingData and the main window.
	/// </summary>
	public static class MyWin32API
	{
		public enum enumPageProtection : uint
		{
			ReadOnly = 0x02,
			ReadWrite = 0x04,
		}

		public enum enum_dwDesiredAccess : int
		{
			/// <summary>
			/// unchecked because 0x80000000 is above int.MaxValue; CreateFile still gets the same
			/// bits.
			/// </summary>
			GENERIC_READ = unchecked((int)0x80000000),
			GENERIC_WRITE = 0x40000000,
		}

		[DllImport("kernel32")]
		public static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);
		[DllImport("kernel32")]
		public static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);
		// Mono maps kernel32.dll CopyMemory to its own copy routine.
		[DllImport("kernel32.dll", EntryPoint = "CopyMemory")]
		public static extern void CopyMemory(IntPtr Destination, IntPtr Source, uint Length);

		[DllImport("kernel32")]
		public static extern IntPtr GetModuleHandle(string lpModuleName);
		[DllImport("kernel32")]
		public static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);
		[DllImport("kernel32")]
		public static extern IntPtr GetCurrentProcess();
		[DllImport("kernel32")]
		public static extern bool IsWow64Process(IntPtr hProcess, ref bool Wow64Process);

		/// <summary>
		/// FileShare and FileMode carry Win32's own numbers, except FileMode.Append. Failure
		/// returns INVALID_HANDLE_VALUE (-1), not zero.
		/// </summary>
		[DllImport("kernel32", SetLastError = true)]
		public static extern IntPtr CreateFile(string lpFileName, int dwDesiredAccess, FileShare dwShareMode, IntPtr lpSecurityAttributes, FileMode dwCreationDisposition, int dwFlagsAndAttributes, IntPtr hTemplateFile);
		/// <summary>
		/// Failure returns zero here, unlike CreateFile. A size of zero maps the whole file, which
		/// fails for an empty file.
		/// </summary>
		[DllImport("kernel32", SetLastError = true)]
		public static extern IntPtr CreateFileMapping(IntPtr hFile, IntPtr lpAttributes, uint flProtect, uint dwMaximumSizeHigh, uint dwMaximumSizeLow, string lpName);
		[DllImport("kernel32", SetLastError = true)]
		public static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject, uint dwDesiredAccess, uint dwFileOffsetHigh, uint dwFileOffsetLow, IntPtr dwNumberOfBytesToMap);
		[DllImport("kernel32")]
		public static extern bool UnmapViewOfFile(IntPtr lpBaseAddress);
		[DllImport("kernel32")]
		public static extern bool CloseHandle(IntPtr hObject);
		/// <summary>
		/// With no high-part pointer only the low 32 bits come back, so a 5 GiB file reads as 1
		/// GiB.
		/// </summary>
		[DllImport("kernel32")]
		public static extern uint GetFileSize(IntPtr hFile, IntPtr lpFileSizeHigh);

		[DllImport("psapi", SetLastError = true)]
		public static extern bool GetPerformanceInfo(ref PerformanceInformation PerformanceInformation, int Size);

		[DllImport("user32")]
		public static extern int SetCapture(int hwnd);
		[DllImport("user32")]
		public static extern bool ReleaseCapture();
		[DllImport("user32")]
		public static extern bool AllowSetForegroundWindow(uint dwProcessId);
		[DllImport("user32")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);
		[DllImport("user32")]
		public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
		/// <summary>
		/// The same string yields the same message number in every process of the session.
		/// </summary>
		[DllImport("user32", CharSet = CharSet.Unicode, EntryPoint = "RegisterWindowMessageW")]
		public static extern uint RegisterWindowMessage(string lpString);
		/// <summary>
		/// The result is negative while the key is down.
		/// </summary>
		[DllImport("user32")]
		public static extern short GetAsyncKeyState(int vKey);
	}
}
