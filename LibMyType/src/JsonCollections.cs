using System.Collections.Generic;
using Newtonsoft.Json;

namespace LibMyType
{
    /// <summary>
    /// The scan profiles of one scanner model.
    /// </summary>
    public class JsonModelProfile
    {
        [JsonProperty(PropertyName = "ModelName")]
        public string ModelName;
        [JsonProperty(PropertyName = "Items")]
        public List<JsonProfileItem> Items = new List<JsonProfileItem>();
    }
    /// <summary>
    /// The plug-ins the user has set up (Config.UserPlugFile).
    /// </summary>
    public class JsonUserPlugin
    {
        [JsonProperty(PropertyName = "Items")]
        public List<JsonUserPluginItem> Items = new List<JsonUserPluginItem>();
    }
    /// <summary>
    /// The plug-ins found on this machine.
    /// </summary>
    public class JsonPlugins
    {
        [JsonProperty(PropertyName = "Items")]
        public List<JsonPluginItem> Items = new List<JsonPluginItem>();
    }
    /// <summary>
    /// The user's folder tree (Config.UserDocumentFile). TreeActive is the JSON path of the
    /// selected node, for example "Items[0]"; empty is the home level.
    /// </summary>
    public class JsonUserDocument
    {
        [JsonProperty(PropertyName = "TreeActive")]
        public string TreeActive;
        [JsonProperty(PropertyName = "Items")]
        public List<JsonUserDocumentItem> Items = new List<JsonUserDocumentItem>();
    }
    /// <summary>
    /// One folder of the tree; a Type containing "lock" cannot be deleted.
    /// </summary>
    public class JsonUserDocumentItem
    {
        [JsonProperty(PropertyName = "Name")]
        public string Name;
        [JsonProperty(PropertyName = "Path")]
        public string Path;
        [JsonProperty(PropertyName = "Type")]
        public string Type;
        [JsonProperty(PropertyName = "FileCount")]
        public int FileCount;
        [JsonProperty(PropertyName = "Items")]
        public List<JsonUserDocumentItem> Items = new List<JsonUserDocumentItem>();
    }
    public class JsonWMI
    {
    }
    /// <summary>
    /// The colour templates (Config.ColorTemplateFile); Setting.ColorTemplateName picks one by Name.
    /// </summary>
    public class JsonColorTemplate
    {
        [JsonProperty(PropertyName = "Items")]
        public List<JsonColorTemplateItem> Items = new List<JsonColorTemplateItem>();
    }
    public class JsonDevice
    {
    }
    /// <summary>
    /// Plug-in output formats; ppmFRG (no format given) stands for the default, Jpeg.
    /// </summary>
    public enum FileFormats : ulong
    {
        ppmFRG = 0,
        Jpeg = FileFormat.FILE_FORMAT_JPG,
    }
}
