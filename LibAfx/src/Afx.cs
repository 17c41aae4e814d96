/*
 * Static helpers that wrap Win32 calls made through MyWin32API: INI read and write, raw memory
 * copy, mouse capture, 64-bit OS detection, and memory sizes from GetPerformanceInfo. Each method
 * is independent and shares no state; the memory queries return -1 on failure.
 */
using System;
using System.Text;
using LibWin32;
using System.Runtime.InteropServices;

namespace LibAfx
{
	public class Afx
	{
		/// <summary>
		/// 读INI项
		/// </summary>
		public static string AfxReadIni(String m_Section, String m_Key, String m_DefaultValue, String m_IniFile)
		{
			// The buffer holds 256 characters including the terminating null, so longer values
			// come back cut off.
			StringBuilder Value = new StringBuilder(256);
			MyWin32API.GetPrivateProfileString(m_Section, m_Key, m_DefaultValue, Value, 256, m_IniFile);
			return Value.ToString();
		}
		/// <summary>
		/// 写INI项
		/// </summary>
		public static void AfxWriteIni(String m_Section, String m_Key, String m_Value, String m_IniFile)
		{
			MyWin32API.WritePrivateProfileString(m_Section, m_Key, m_Value, m_IniFile);
		}
		/// <summary>
		/// 块拷贝函数
		/// </summary>
		public static void AfxCopyMemory(IntPtr destination, IntPtr source, uint length)
		{
			try
			{
				// A zero destination makes the copy a silent no-op; source is not checked, and any
				// exception is swallowed.
				if (destination != IntPtr.Zero)
				{
					MyWin32API.CopyMemory(destination, source, length);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// 设置缺省消息的接受窗口
		/// </summary>
		public static void AfxSetCapture(int hwnd)
		{
			MyWin32API.SetCapture(hwnd);
		}
		/// <summary>
		/// 调用该函数释放一个鼠标以捕获和恢复
		/// 通常的鼠标事件处理
		/// </summary>
		public static void AfxReleaseCapture()
		{
			MyWin32API.ReleaseCapture();
		}

		public static bool Is64BitOperatingSystem()
		{
			// A process with 8-byte pointers can only be running on a 64-bit OS.
			if (8 == IntPtr.Size)
			{
				return true;
			}
			bool is64BitOperatingSystem = false;
			IntPtr ptr = MyWin32API.GetModuleHandle("kernel32");
			// A 32-bit process first checks that IsWow64Process exists before calling it; WOW64
			// means 32-bit code on a 64-bit OS.
			if ((ptr != IntPtr.Zero) && (MyWin32API.GetProcAddress(ptr, "IsWow64Process") != IntPtr.Zero))
			{
				if (MyWin32API.IsWow64Process(MyWin32API.GetCurrentProcess(), ref is64BitOperatingSystem) && is64BitOperatingSystem)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// 获取可使用物理内存大小（进程可分配内存）
		/// </summary>
		public static long GetPhysicalAvailableMemoryInMiB()
		{
			PerformanceInformation pi = new PerformanceInformation();
			if (MyWin32API.GetPerformanceInfo(ref pi, Marshal.SizeOf(pi)))
			{
				// Pages times page size gives bytes, then MiB: 262144 pages × 4096 / 1048576 =
				// 1024.
				return pi.PhysicalAvailable.ToInt64() * pi.PageSize.ToInt64() / 1048576;
			}
			else
			{
				// -1 marks a failed query, so callers must check it before treating the result as
				// a size.
				return -1;
			}
		}
		/// <summary>
		/// 获取物理内存大小
		/// </summary>
		public static long GetTotalMemoryInMiB()
		{
			PerformanceInformation pi = new PerformanceInformation();
			if (MyWin32API.GetPerformanceInfo(ref pi, Marshal.SizeOf(pi)))
			{
				return pi.PhysicalTotal.ToInt64() * pi.PageSize.ToInt64() / 1048576;
			}
			else
			{
				return -1;
			}
		}
	}

}
