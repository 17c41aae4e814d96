/*
 * JSON model holding one Command string, visible only inside this assembly.
 */
using Newtonsoft.Json;

namespace LibMyType
{
    class JsonCommand
    {
        /// <summary>
        /// Starts as an empty string, so a fresh instance never carries null here.
        /// </summary>
        [JsonProperty(PropertyName = "Command")]
        public string Command = "";
    }
}
