/*
 * Serves as a JSON-serializable container that pairs one path string with a list of MyFileInfo
 * entries. The list starts empty, not null, though the Items setter accepts any list, including
 * null.
 */
namespace LibFileFormat {
    
    public class FileListInfo {
        private string _RealFilePath;
        private System.Collections.Generic.List<MyFileInfo> _Items = new System.Collections.Generic.List<MyFileInfo>();
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "RealFilePath")]
        public string RealFilePath {
            get {
                return _RealFilePath;
            }
            set {
                _RealFilePath = value;
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Items")]
        public System.Collections.Generic.List<MyFileInfo> Items {
            get {
                return _Items;
            }
            set {
                _Items = value;
            }
        }
    }
}
