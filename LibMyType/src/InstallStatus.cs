/*
 * Newtonsoft.Json model holding one boolean, written under the key CSDK.
 */
using Newtonsoft.Json;

namespace LibMyType
{
    public class InstallStatus
    {
        [JsonProperty(PropertyName = "CSDK")]
        public bool CSDK { set; get; }
    }


}
