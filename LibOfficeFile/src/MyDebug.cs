/*
 * Optional logging. Write appends timestamped lines to a per-user, per-program log file, and
 * WriteRecord saves a full text result next to the processed file. Both do nothing until Flag_Log
 * is set to true, and each guards its file access with its own lock object.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace LibOfficeFile
{
    class MyDebug
    {
        #region 方法一
        /// <summary>
        /// 是否需要打印日志
        /// </summary>
        public static bool Flag_Log = false;

        public static String LogFile = "";
        /// <summary>
        /// Runs once before first use and sets LogFile to CommonApplicationData\OfficeFile\&lt;user
        /// name&gt;\&lt;program name&gt;Log.txt. A failure to create the folder is ignored.
        /// </summary>
        static MyDebug()
        {
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string root = string.Format("{0}\\{1}\\{2}", dir, "OfficeFile", Environment.UserName);
            if (!Directory.Exists(root))
            {
                try
                {
                    Directory.CreateDirectory(root);
                }
                catch { }
            }

            LogFile = string.Format("{0}\\{1}Log.txt", root, GetExeName());
        }

        private static string GetExeName()
        {
            // GetEntryAssembly returns null when hosted from unmanaged code or a test host.
            return Path.GetFileNameWithoutExtension((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location);
        }

        static object x = new object(); //x锁
        public static void Write(string message)
        {
            if (!Flag_Log)
            {
                return;
            }

            lock (x)
            {
                string date = string.Format("{0:yyyy/MM/dd HH:mm:ss}", DateTime.Now);
                String prefix = ">> ";
                string indent = new string(' ', date.Length + prefix.Length);

                // Trailing newline characters are trimmed, and each inner line break is followed
                // by spaces as wide as the 19-character timestamp plus ">> ", so continuation
                // lines line up under the message text.
                message = date + prefix + message.TrimEnd(Environment.NewLine.ToCharArray()).Replace(Environment.NewLine, Environment.NewLine + indent) + Environment.NewLine;

                try
                {
                    // IO errors while writing are caught and dropped.
                    if (!File.Exists(LogFile))
                    {
                        File.WriteAllText(LogFile, message);
                    }
                    else if (File.Exists(LogFile))
                    {
                        File.AppendAllText(LogFile, message);
                    }
                }
                catch (Exception e)
                {
                    string str = e.Message;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetCurrentMethod()
        {
            StackTrace st = new StackTrace();
            // Frame 0 is this method and frame 1 is its caller. NoInlining keeps this method's own
            // frame on the stack so that index stays right.
            StackFrame sf = st.GetFrame(1);

            return sf.GetMethod().Name;
        }

        static object y = new object(); //y锁
        public static void WriteRecord(string file, string functionName, string text)
        {
            if (!Flag_Log)
            {
                return;
            }

            lock (y)
            {
                var txt = Path.GetFileName(file) + ".txt";
                // Records go to a folder named after functionName, beside the source file or under
                // the current directory when the file no longer exists. For example, report.xlsx
                // with "MsOpenXmlExcel.GetText" writes MsOpenXmlExcel.GetText/report.xlsx.txt,
                // replacing any earlier record.
                var dir = Path.Combine(File.Exists(file) ? Path.GetDirectoryName(file) : ".", functionName);

                try
                {
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }

                    File.WriteAllText(Path.Combine(dir, txt), text);
                }
                catch (Exception ex)
                {
                    // Errors are reported through Write while lock y is held, and Write takes lock
                    // x, so the locks are taken in the order y then x.
                    Write("WriteRecord() error");
                    Write("  file: " + file);
                    Write("  functionName: " + functionName);
                    Write("  text: " + text);
                    Write("  message: " + ex.Message);
                }
            }
        }
        #endregion
    }
}
