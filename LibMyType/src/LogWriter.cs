/*
 * Appends lines to one log file shared by the whole process, each prefixed with the process id and
 * the time of day. Set m_LogFilePath and m_Enable before logging; LogWrite checks both under one
 * lock, serializing concurrent callers, and does nothing when logging is off or the path is empty.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace LibMyType
{
    public static class LogWriter
    {
        public static string m_LogFilePath = string.Empty;
        public static bool m_Enable = false;
        private static object _LockLogWrite = new object();
        public static void LogWrite(string logMessage)
        {
            lock (_LockLogWrite)
            {
                if (m_Enable == false)
                    return;

                if (string.IsNullOrEmpty(m_LogFilePath))
                    return;

                try
                {
                    using (StreamWriter w = File.AppendText(m_LogFilePath))
                    {
                        AppendLog(logMessage, w);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }

        }

        private static void AppendLog(string logMessage, TextWriter txtWriter)
        {
            try
            {
                // A message logged by process 4312 at 14:05:09.321 becomes "4312_1405.09321:
                // message"; write errors are swallowed here, while errors opening the file reach
                // the console through LogWrite.
                txtWriter.WriteLine("{0}_{1}: {2}", Process.GetCurrentProcess().Id, DateTime.Now.ToString("HHmm.ssfff"), logMessage);
            }
            catch (Exception)
            { }
        }
    }
}
