using System.Collections.Generic;
using Newtonsoft.Json;

namespace LibMyType
{
    /// <summary>
    /// One group of system-information values; Properties starts empty, never null.
    /// </summary>
    public class JsonWmiItem
    {
        [JsonProperty(PropertyName = "GroupName")]
        public string GroupName { set; get; }

        [JsonProperty(PropertyName = "Properties")]
        public List<string> Properties = new List<string>();
    }
}
