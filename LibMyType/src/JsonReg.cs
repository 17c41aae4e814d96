/*
 * Recursive Newtonsoft.Json tree: each JsonReg has a name, child nodes under the key Items, and a
 * list of property strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LibMyType
{
    public class JsonReg
    {
        [JsonProperty(PropertyName = "Name")]
        public string Name { set; get; }

        /// <summary>
        /// SubItems starts null, unlike Properties, so a leaf node may carry no child list at all.
        /// </summary>
        [JsonProperty(PropertyName = "Items")]
        public List<JsonReg> SubItems { get; set; }

        [JsonProperty(PropertyName = "Properties")]
        public List<string> Properties = new List<string>();
    }
}
