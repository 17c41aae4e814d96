/*
 * A tree item with a value, a checked flag and child items, serialized by JSon under the lowercase
 * keys value, isChecked and children.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PaperAirX
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class node
    {
        public node()
        {
            children = new List<node>();
        }
        /// <summary>
        /// Unlike the parameterless constructor, this one leaves children null when none are given,
        /// and a null children list is then left out of the JSON: new node("a").JSon gives
        /// {"value":"a","isChecked":false}.
        /// </summary>
        public node(string _value, List<node> _children = null,bool _isChecked=false)
        {
            Value = _value;
            isChecked = _isChecked;
            if (_children != null)
            {
                children = _children;
            }
        }

        [JsonProperty("value")]
        public string Value { get; set; }
        [JsonProperty("isChecked")]
        public bool isChecked { get; set; }
        [JsonProperty("children", NullValueHandling = NullValueHandling.Ignore)]
        public List<node> children { get; set; }

        [JsonIgnore]
        public string JSon
        {
            get
            {
                return JsonConvert.SerializeObject(this); ;

            }
        }
    }
}
