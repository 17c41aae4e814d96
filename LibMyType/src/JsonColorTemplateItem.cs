/*
 * Newtonsoft.Json model of twelve string properties, each written under a key identical to its own
 * name. There are no defaults, checks or conversions, so colours, paths, content and tags keep
 * exactly the text the JSON or a caller supplies. Any key missing from the JSON leaves its
 * property null.
 */
using System;
using Newtonsoft.Json;

namespace LibMyType
{
    public class JsonColorTemplateItem
    {
        [JsonProperty(PropertyName = "Name")]
        public string Name { set; get; }

        [JsonProperty(PropertyName = "Background")]
        public string Background { set; get; }

        [JsonProperty(PropertyName = "FileName")]
        public string FileName { set; get; }

        [JsonProperty(PropertyName = "FilePath")]
        public string FilePath { set; get; }

        [JsonProperty(PropertyName = "Content")]
        public string Content { set; get; }

        /// <summary>
        /// TimeStamp is kept as text rather than a date type, so its format is whatever the writer
        /// used and nothing here parses it.
        /// </summary>
        [JsonProperty(PropertyName = "TimeStamp")]
        public string TimeStamp { set; get; }

        [JsonProperty(PropertyName = "Tag")]
        public string Tag { set; get; }

        [JsonProperty(PropertyName = "Type")]
        public string Type { set; get; }

        [JsonProperty(PropertyName = "SelectBackground")]
        public string SelectBackground { set; get; }

        [JsonProperty(PropertyName = "DatePanel")]
        public string DatePanel { set; get; }

        [JsonProperty(PropertyName = "KeywordBackground")]
        public string KeywordBackground { set; get; }

        [JsonProperty(PropertyName = "Keyword")]
        public string Keyword { set; get; }
    }
}
