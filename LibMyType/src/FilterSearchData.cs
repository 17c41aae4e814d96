/*
 * Newtonsoft.Json model holding a single file path under the key FilePath.
 */
using Newtonsoft.Json;

namespace LibMyType
{
    public class FilterSearchData
    {
        [JsonProperty(PropertyName = "FilePath")]
        public string FilePath { set; get; }
    }
}
