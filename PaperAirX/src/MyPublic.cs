using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LibMyType;
using Nuance.OmniPage.CSDK.ArgTypes;

namespace PaperAirX
{
    /// <summary>
    /// Helpers shared by the main window, its dialogs and its controls.
    /// </summary>
    public static partial class MyPublic
    {
        /// <summary>
        /// A language file lists its texts in the order of the English file: the text for a key
        /// stands in lang at the index the key has in org. A key that org lacks, or that lang has
        /// no text for, is returned as it is.
        /// </summary>
        public static string GetLangString(JsonLanguageItem org, JsonLanguageItem lang, string key)
        {
            if (org == null || org.Items == null || lang == null || lang.Items == null)
            {
                return key;
            }
            int i = org.Items.IndexOf(key);
            if (i < 0 || i >= lang.Items.Count || string.IsNullOrEmpty(lang.Items[i]))
            {
                return key;
            }
            return lang.Items[i];
        }

        /// <summary>
        /// The text of a profile setting value (category "PaperSize", "ImageMode" or "ScanSide");
        /// the values themselves are the keys of the language file.
        /// </summary>
        public static string ConvertLanguage(string category, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "";
            }
            return GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, value);
        }

        /// <summary>
        /// "#RRGGBB" or "#AARRGGBB".
        /// </summary>
        public static Color HexToColor(string hex)
        {
            uint v = uint.Parse(hex.TrimStart('#'), NumberStyles.HexNumber);
            if (hex.TrimStart('#').Length <= 6)
            {
                v |= 0xFF000000;
            }
            return Color.FromArgb((int)v);
        }

        public static void SetDoubleBuffered(Control c)
        {
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, true, null);
        }

        /// <summary>
        /// The size the control's font gives the text.
        /// </summary>
        public static SizeF CalcFontSize(Control c, string text)
        {
            using (Graphics g = c.CreateGraphics())
            {
                return g.MeasureString(text, c.Font);
            }
        }

        /// <summary>
        /// The picture in file scaled to fit w x h, keeping its proportions, centred on a
        /// transparent w x h image.
        /// </summary>
        public static Image GetThumbnailFile(int w, int h, string file)
        {
            using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(file)))
            using (Bitmap src = new Bitmap(ms))
            {
                return GetThumbnail(new Size(w, h), src);
            }
        }

        /// <summary>
        /// Reads the plug-ins in Config.PluginDllPath into JsonData.Plugins, their texts in the
        /// language of Setting.LanguageID; a DLL that does not load as a plug-in is left out.
        /// </summary>
        public static void ReLoadPlugins()
        {
            JsonPlugins plugins = new JsonPlugins();
            foreach (string file in Directory.GetFiles(JsonData.Config.PluginDllPath, "*.dll"))
            {
                MyPlugin plugin = new MyPlugin();
                try
                {
                    if (plugin.Init(file))
                    {
                        plugin.LCID = (uint)new CultureInfo(JsonData.Setting.LanguageID).LCID;
                        plugins.Items.Add(new JsonPluginItem { File = file, Group = Path.GetFileNameWithoutExtension(file), RandomCode = Path.GetRandomFileName(), PluginInfo = plugin.PluginInfo });
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.LogWrite($"Plugin {file}: {ex.Message}");
                }
                finally
                {
                    plugin.Free();
                }
            }
            JsonData.Plugins = plugins;
        }

        /// <summary>
        /// Ends every running OCR worker (Config.PaperAirXOCR). Under Mono the worker runs as
        /// "mono PaperAirXOCR.exe", so there it is known by its command line, not its name.
        /// </summary>
        public static void KillPaperAirXOCR()
        {
            string name = Path.GetFileNameWithoutExtension(JsonData.Config.PaperAirXOCR);
            foreach (Process p in Process.GetProcesses())
            {
                try
                {
                    string cmdline = Path.Combine("/proc", p.Id.ToString(), "cmdline");
                    if (p.ProcessName == name || (File.Exists(cmdline) && Array.Exists(File.ReadAllText(cmdline).Split('\0'), a => Path.GetFileName(a) == name + ".exe")))
                    {
                        p.Kill();
                        p.WaitForExit(3000);
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.LogWrite($"KillPaperAirXOCR: {ex.Message}");
                }
            }
        }
    }
}
