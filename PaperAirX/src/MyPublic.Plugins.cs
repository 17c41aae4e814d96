using System.Globalization;
using LibMyType;

namespace PaperAirX
{
    public static partial class MyPublic
    {
        /// <summary>
        /// Gives the user's plug-ins the information of the plug-ins found again (in the language
        /// now set), matched by their DLL; a user plug-in still named after its plug-in takes the
        /// plug-in's name in that language.
        /// </summary>
        public static void ChangeUserPluginLanguage(JsonPlugins m_JsonPlugins, ref JsonUserPlugin m_JsonUserPlugin)
        {
            foreach (JsonUserPluginItem item in m_JsonUserPlugin.Items)
            {
                JsonPluginItem plugin = m_JsonPlugins.Items.Find(p => p.File == item.DllPath);
                if (plugin == null)
                {
                    continue;
                }
                if (item.Name == item.PluginInfo.Name)
                {
                    item.Name = plugin.PluginInfo.Name;
                }
                item.PluginInfo = plugin.PluginInfo;
            }
        }

        /// <summary>
        /// Opens the plug-in's own setup dialog on the user plug-in's setting file, in the language
        /// m_LanguageID (a culture name such as "en-US").
        /// </summary>
        public static void PluginSetting(JsonUserPluginItem m_JsonUserPluginItem, string m_LanguageID)
        {
            LogWriter.LogWrite($"<= {typeof(MyPublic).FullName}.PluginSetting");
            MyPlugin plugin = new MyPlugin();
            if (plugin.Init(m_JsonUserPluginItem.DllPath))
            {
                plugin.LCID = (uint)new CultureInfo(m_LanguageID).LCID;
                plugin.OpenSetupDialog(m_JsonUserPluginItem.SettingFilePath);
            }
            plugin.Free();
            LogWriter.LogWrite($"=> {typeof(MyPublic).FullName}.PluginSetting");
        }
    }
}
