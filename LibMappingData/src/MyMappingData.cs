/*
 * Wraps two Win32 memory mappings: a named 4096-byte block backed by the paging file that holds
 * one of three object types as UTF-16 JSON, and a read-only view of an existing file whose bytes
 * can be copied out as a stream. InitShareMemory must succeed before GetShareMemory or
 * SetShareMemory do anything, and both copy through fixed buffers to and from MyvHead.
 * InitMappingFile fills vMappingHandle, vSize and vHead, which GetMappingFileStream reads. Dispose
 * releases both mappings, and the free methods zero each handle so that later calls skip it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using Newtonsoft.Json;
using static LibMyType.MyType;
using LibWin32;

namespace LibMappingData
{
    public class MyMappingData : IDisposable
    {
        /// <summary>
        /// Used as the mapping size, the view size and the copy length, so bufGet and bufSet must
        /// stay at least this long for the Marshal.Copy calls.
        /// </summary>
        private uint blockSize = 4096;

        private byte[] bufGet = new byte[4096];
        private byte[] bufSet = new byte[4096];

        /// <summary>
        /// A zero value here or in MyvHead makes GetShareMemory return null and SetShareMemory
        /// return false.
        /// </summary>
        public IntPtr MyvMappingHandle = IntPtr.Zero;
        public IntPtr MyvHead = IntPtr.Zero;

        public IntPtr vMappingHandle = IntPtr.Zero;
        public IntPtr vFileHandle = IntPtr.Zero;
        public uint vSize = 0;
        public IntPtr vHead = IntPtr.Zero;

        private bool _disposed = false;

        #region 清除资源
        public void Dispose()
        {
            bufGet = null;
            bufSet = null;

            FreeShareMemory();
            FreeMappingFile();
            GC.SuppressFinalize(this);
        }
        #endregion


        // 初始化对象
        public MyMappingData()
        {
        }

        #region 静态共享内存
        /// <summary>
        /// Static, so writes from every instance in the process are serialized, while reads take no
        /// lock.
        /// </summary>
        static object _LockSetShareMemory = new object();

        /// <summary>初始化共享内存
        /// 先创建一个可写可读取的共享内存资源
        /// </summary>
        /// <param name="m_IdentifierName">内存资源标志名称</param>
        /// <returns></returns>
        public bool InitShareMemory(string m_IdentifierName)
        {
            // With no file handle the mapping lives in the paging file, and if a mapping of this
            // name already exists Windows opens it, so processes using the same name share the
            // block.
            MyvMappingHandle = MyWin32API.CreateFileMapping(IntPtr.Zero, IntPtr.Zero, (uint)MyWin32API.enumPageProtection.ReadWrite, 0, blockSize, m_IdentifierName);
            if (MyvMappingHandle != IntPtr.Zero)
            {
                // The view result is not checked, so true can be returned with MyvHead still zero.
                MyvHead = MyWin32API.MapViewOfFile(MyvMappingHandle, 7u, 0, 0, (IntPtr)blockSize);
            }
            else
                return false;
            return true;
        }


        /// <summary>取共享内存资源
        /// 返回对象
        /// </summary>
        /// <param name="objType">objType:PaperAirSMD,PaperAirScanInfo,PaperAirDebugInfo</param>
        public object GetShareMemory(Type objType)
        {
            object retVal = null;
            if (MyvMappingHandle == IntPtr.Zero || MyvHead == IntPtr.Zero)
            {

                return null;
            }
            try
            {
                // Decodes the whole block, including the zero bytes that SetShareMemory leaves
                // after the JSON.
                Marshal.Copy(MyvHead, bufGet, 0, (int)blockSize);
                string sData = Encoding.Unicode.GetString(bufGet);
                if (objType == typeof(PaperAirSMD))
                {
                    try
                    {
                        // A parse failure yields a default-constructed instance rather than null.
                        retVal = JsonConvert.DeserializeObject<PaperAirSMD>(sData);
                        return retVal;
                    }
                    catch (Exception)
                    {
                        retVal = new PaperAirSMD() { };
                    }
                    return retVal;
                }
                //大车主机共享内存数据
                if (objType == typeof(PaperAirScanInfo))
                {
                    try
                    {
                        retVal = JsonConvert.DeserializeObject<PaperAirScanInfo>(sData);
                        return retVal;
                    }
                    catch (Exception)
                    {
                        retVal = new PaperAirScanInfo() { };
                    }
                    return retVal;
                }
                //大车DEBUG共享数据
                if (objType == typeof(PaperAirDebugInfo))
                {
                    try
                    {
                        retVal = JsonConvert.DeserializeObject<PaperAirDebugInfo>(sData);
                    }
                    catch (Exception)
                    {
                        retVal = new PaperAirDebugInfo() { };
                    }
                    return retVal;
                }
            }
            catch (Exception)
            {
                return null;
            }

            // Reached only for a type other than the three handled ones, and returns null.
            return retVal;
        }
        /// <summary>设置共享内存资源
        /// objType:PaperAirSMD,PaperAirScanInfo,PaperAirDebugInfo
        /// </summary>
        /// <param name="obj">objType:PaperAirSMD,PaperAirScanInfo,PaperAirDebugInfo</param>
        public bool SetShareMemory(object obj)
        {
            lock (_LockSetShareMemory)
            {
                if (MyvMappingHandle == IntPtr.Zero || MyvHead == IntPtr.Zero)
                {

                    return false;
                }
                try
                {
                    string sData = "";
                    // Matches exact types only, so any other type leaves sData empty and the write
                    // clears the block; a null obj throws, and the exception is turned into false.
                    if (obj.GetType() == typeof(PaperAirSMD))
                        sData = JsonConvert.SerializeObject((PaperAirSMD)obj);
                    else if (obj.GetType() == typeof(PaperAirScanInfo))
                        sData = JsonConvert.SerializeObject((PaperAirScanInfo)obj);
                    else if (obj.GetType() == typeof(PaperAirDebugInfo))
                        sData = JsonConvert.SerializeObject((PaperAirDebugInfo)obj);
                    // Clearing first stops bytes from a longer earlier message from trailing the
                    // new JSON.
                    Array.Clear(bufSet, 0, bufSet.Length);
                    // Encoded text longer than the buffer throws before anything reaches shared
                    // memory; for example 2100 characters make 4200 bytes, more than 4096, so
                    // false is returned and the block keeps its old data.
                    Encoding.Unicode.GetBytes(sData).CopyTo(bufSet, 0);
                    Marshal.Copy(bufSet, 0, MyvHead, bufSet.Length);
                }
                catch (Exception)
                {
                    return false;
                }

            }
            return true;
        }

        //释放共享内存
        public void FreeShareMemory()
        {
            if (MyvHead != IntPtr.Zero)
            {
                // The view is unmapped before its mapping handle is closed.
                MyWin32API.UnmapViewOfFile(MyvHead);
                MyvHead = IntPtr.Zero;
            }

            if (MyvMappingHandle != IntPtr.Zero)
            {
                MyWin32API.CloseHandle(MyvMappingHandle);
                MyvMappingHandle = IntPtr.Zero;
            }
        }
        #endregion


        #region 映射文件操作

        /// <summary>初始化映射文件
        /// 只读方式打开外部文件指定创建映像文件
        /// </summary>
        /// <param name="m_FilePath">文件全名包含路径名称</param>
        /// <returns></returns>
        public bool InitMappingFile(string m_FilePath)
        {
            vFileHandle = MyWin32API.CreateFile(m_FilePath
                , (int)MyWin32API.enum_dwDesiredAccess.GENERIC_READ
                , FileShare.ReadWrite
                , IntPtr.Zero, FileMode.Open
                , 0x08000000 | 0x00000080
                , IntPtr.Zero);
            // An invalid handle value is compared as -1.
            if (-1 == (int)vFileHandle)
            {
                return false;
            }

            // A maximum size of 0,0 makes the mapping cover the whole file, and the null name
            // leaves it unnamed.
            vMappingHandle = MyWin32API.CreateFileMapping(vFileHandle, IntPtr.Zero, (uint)MyWin32API.enumPageProtection.ReadOnly, 0, 0, null);
            if (vMappingHandle == IntPtr.Zero)
            {
                //CloseHandle 函数用于关闭一个内核对象。其中包括文件、文件映射、进程、线程、安全和同步对象等。
                // 关闭本次快照
                MyWin32API.CloseHandle(vFileHandle);
                vMappingHandle = IntPtr.Zero;
                return false;
            }

            // Only the low 32 bits of the size are read because no high-word pointer is passed.
            // The file handle can then be closed, since an open mapping keeps the file referenced.
            vSize = MyWin32API.GetFileSize(vFileHandle, IntPtr.Zero);
            //CloseHandle 函数用于关闭一个内核对象。其中包括文件、文件映射、进程、线程、安全和同步对象等。
            MyWin32API.CloseHandle(vFileHandle);
            // An empty file cannot be viewed, so the mapping is closed and false returned.
            if (vSize == 0)
            {
                //CloseHandle函数用于关闭一个内核对象。其中包括文件、文件映射、进程、线程、安全和同步对象等。
                MyWin32API.CloseHandle(vMappingHandle);
                vMappingHandle = IntPtr.Zero;
                return false;
            }
            //将文件数据映像到进程的地址空间。  
            vHead = MyWin32API.MapViewOfFile(vMappingHandle, 5u, 0, 0, IntPtr.Zero);
            if (vHead == IntPtr.Zero)
            {
                //CloseHandle函数用于关闭一个内核对象。其中包括文件、文件映射、进程、线程、安全和同步对象等。
                MyWin32API.CloseHandle(vMappingHandle);
                vMappingHandle = IntPtr.Zero;
                return false;
            }
            return true;
        }

        /// <summary>获取映射文件数据
        /// 需要先初始化映射数据文件
        /// </summary>
        /// <returns></returns>
        public Stream GetMappingFileStream()
        {
            if (vMappingHandle == IntPtr.Zero)
            {
                return null;
            }
            if (vHead == IntPtr.Zero)
            {
                return null;
            }
            // The bytes are copied out, so the returned stream stays valid after FreeMappingFile
            // unmaps the view.
            byte[] vbytes = new byte[vSize];
            Marshal.Copy(vHead, vbytes, 0, (int)vSize);
            return new MemoryStream(vbytes);
        }

        /// <summary>释放映射文件
        /// </summary>
        public void FreeMappingFile()
        {
            // Same order as FreeShareMemory: unmap the view, then close the mapping.
            if (vHead != IntPtr.Zero)
            {
                MyWin32API.UnmapViewOfFile(vHead);
                vHead = IntPtr.Zero;
            }

            if (vMappingHandle != IntPtr.Zero)
            {
                //CloseHandle函数用于关闭一个内核对象。其中包括文件、文件映射、进程、线程、安全和同步对象等。
                MyWin32API.CloseHandle(vMappingHandle);
                vMappingHandle = IntPtr.Zero;
            }
        }
        #endregion
    }
}
