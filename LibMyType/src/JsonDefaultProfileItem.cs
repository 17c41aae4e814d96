/*
 * Newtonsoft.Json model tying a button number, plug-in file names, an icon name and a custom value
 * to a nested JsonProfileItem.
 */
using System.Collections.Generic;

using Newtonsoft.Json;
using System.Resources;


namespace LibMyType
{
    public class JsonDefaultProfileItem
    {
        [JsonProperty(PropertyName = "ButtonNumber")]
        public string ButtonNumber { get; set; }

        /// <summary>
        /// This list has no initializer, so it is null until a caller assigns one.
        /// </summary>
        [JsonProperty(PropertyName = "PluginFileName")]
        public List<string> PluginFileName { get; set; }

        [JsonProperty(PropertyName = "IconName")]
        public string IconName { get; set; }

        [JsonProperty(PropertyName = "Custom")]
        public string Custom { get; set; }

        /// <summary>
        /// The property name keeps an m_ prefix that its JSON key JsonProfileItem lacks.
        /// </summary>
        [JsonProperty(PropertyName = "JsonProfileItem")]
        public JsonProfileItem m_JsonProfileItem { set; get; }
    }


}
