/*
 * Starts the program in one of two modes. With no arguments it opens the Windows Forms window.
 * With arguments it parses them into ArgsDictionary, and when -config is given it loads the config
 * and settings JSON, then runs one OCR pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace PaperAirXOCR
{
    internal static class Program
    {
        public static readonly string CMD_CONFIG = "-config";

        /// <summary>
        /// Keys are matched without regard to case, so "-CONFIG" also finds the config entry.
        /// </summary>
        public static Dictionary<string, string> ArgsDictionary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                ParseArguments(args, ArgsDictionary);
                ProcessArguments(args);
            }
            else
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Form1());
            }
        }

        /// <summary>
        /// Splits only on the first colon, so "-config:C:\a.json" gives key "-config" and value
        /// "C:\a.json". Spaces and quotes are trimmed from both parts. The first occurrence of a
        /// key wins. An argument without a colon, or ending in one, is stored with an empty value.
        /// </summary>
        static void ParseArguments(string[] args, Dictionary<string, string> argsDictionary)
        {
            for (int i = 0; i < args.Length; ++i)
            {
                if (args[i].Contains(":"))
                {
                    string[] values = args[i].Split(":".ToCharArray(), 2, StringSplitOptions.RemoveEmptyEntries);
                    if (values.Length >= 1)
                    {
                        string key = values[0].Trim().Trim("\"'".ToCharArray());
                        if (!argsDictionary.ContainsKey(key))
                        {
                            if (values.Length == 2)
                            {
                                argsDictionary.Add(key, values[1].Trim().Trim("\"'".ToCharArray()));
                            }
                            else if (values.Length == 1)
                            {
                                argsDictionary.Add(key, "");
                            }
                        }
                    }
                }
                else
                {
                    string key = args[i].Trim();
                    if (!argsDictionary.ContainsKey(key))
                    {
                        argsDictionary.Add(key, "");
                    }
                }
            }
        }

        static bool ProcessArguments(string[] args)
        {
            if (ArgsDictionary.ContainsKey(CMD_CONFIG))
            {
                try
                {
                    // The config path comes from -config, and the settings path is read from
                    // inside the config.
                    LibMyType.JsonData.Config = Newtonsoft.Json.JsonConvert.DeserializeObject<LibMyType.JsonConfig>(File.ReadAllText(ArgsDictionary[CMD_CONFIG]));
                    LibMyType.JsonData.Setting = Newtonsoft.Json.JsonConvert.DeserializeObject<LibMyType.JsonSetting>(File.ReadAllText(LibMyType.JsonData.Config.SettingFile));
                    // Appends the CSDK folder to this process's PATH, which Windows searches when
                    // loading DLLs.
                    Environment.SetEnvironmentVariable("PATH", Environment.GetEnvironmentVariable("PATH") + ";" + LibMyType.JsonData.Setting.CSDKPath);
                    MyPublic.Run();
                }
                // A config or settings file that can't be read, or a failed pass, ends with exit code 1.
                catch (Exception) { Environment.ExitCode = 1; }
            }
            // Main ignores this value, and it is false on every path.
            return false;
        }
    }
}
