/*
 * JsonEndScanReport carries an output file count and the last error text. JsonMyScanProfile groups
 * the parts of a scan profile for Newtonsoft.Json: a setting, a model profile, a user document, a
 * user plug-in, an image list, an end-of-scan report, two MyType objects, and two strings under
 * RandomCode and APID. Each C# property name carries an m_ prefix that its JSON key drops, so keys
 * and member names differ.
 */
using Newtonsoft.Json;
using System.Windows.Forms;

namespace LibMyType
{
    public class JsonEndScanReport
    {
        [JsonProperty(PropertyName = "outFileCount")]
        public int outFileCount { set; get; }

        [JsonProperty(PropertyName = "outLastError")]
        public string outLastError { set; get; }
    }

    public class JsonMyScanProfile
    {
        [JsonProperty(PropertyName = "JsonSetting")]
        public JsonSetting m_JsonSetting { set; get; }

        [JsonProperty(PropertyName = "JsonModelProfile")]
        public JsonModelProfile m_JsonModelProfile { set; get; }

        [JsonProperty(PropertyName = "JsonUserDocument")]
        public JsonUserDocument m_JsonUserDocument { set; get; }

        [JsonProperty(PropertyName = "RandomCode")]
        public string m_RandomCode { set; get; }

        [JsonProperty(PropertyName = "APID")]
        public string m_APID { set; get; }

        [JsonProperty(PropertyName = "JsonUserPlugin")]
        public JsonUserPlugin m_JsonUserPlugin { set; get; }

        /// <summary>
        /// This is the only member typed from System.Windows.Forms. The rest are plain models or
        /// strings.
        /// </summary>
        [JsonProperty(PropertyName = "ImageList")]
        public ImageList m_ImageList { set; get; }

        [JsonProperty(PropertyName = "JsonEndScanReport")]
        public JsonEndScanReport m_JsonEndScanReport { set; get; }
        
        [JsonProperty(PropertyName = "ScanReportJson")]
        public MyType.ScanReportJson m_ScanReportJson { set; get; }

        [JsonProperty(PropertyName = "ExInformationJson")]
        public MyType.JsonExInformation m_ExInformationJson { set; get; }
    }
}
