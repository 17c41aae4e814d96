/*
 * Holds a flat record of string properties that Newtonsoft.Json writes and reads under keys equal
 * to the property names. No property checks, trims or converts its value, so numeric-looking data
 * such as Width and Height travels as text and any parsing is left to callers.
 */
namespace LibFileFormat {
    
    public class MyFileInfo {
        /// <summary>
        /// Every backing field is a plain string with no initializer, so a new instance holds null
        /// in each until it is set or filled by deserialization.
        /// </summary>
        private string _Address;
        private string _RandomCode;
        private string _Format;
        private string _Width;
        private string _Height;
        private string _BitsPerPixel;
        private string _XRes;
        private string _YRes;
        private string _Size;
        private string _Info;
        private string _Tag;
        private string _Type;
        private string _OcrLang;
        private string _OcrLanguages;
        private string _ModelName;
        private string _ProfileRandomCode;
        private string _OverScanSize;
        private string _ScanMethod;
        private string _OutputIccProfileMode;
        private string _OutputPaperSize;
        private string _OutputImageMode;
        private string _OutputResolution;
        /// <summary>
        /// The attribute pins the JSON key, so renaming the C# property keeps the serialized form
        /// unchanged; changing PropertyName instead would leave values under the old key unread and
        /// the property null.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Address")]
        public string Address {
            get {
                return _Address;
            }
            set {
                _Address = value;
            }
        }
        /// <summary>
        /// RandomCode is stored as given; nothing here generates it or checks that it is unique
        /// across a list.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "RandomCode")]
        public string RandomCode {
            get {
                return _RandomCode;
            }
            set {
                _RandomCode = value;
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Format")]
        public string Format {
            get {
                return _Format;
            }
            set {
                _Format = value;
            }
        }
        /// <summary>
        /// Width is kept as text, so a value like "abc" or an empty string is accepted as readily
        /// as "1024".
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Width")]
        public string Width {
            get {
                return _Width;
            }
            set {
                _Width = value;
            }
        }
        /// <summary>
        /// Height is independent of Width; no setter checks that the two are both present or both
        /// numeric.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Height")]
        public string Height {
            get {
                return _Height;
            }
            set {
                _Height = value;
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "BitsPerPixel")]
        public string BitsPerPixel {
            get {
                return _BitsPerPixel;
            }
            set {
                _BitsPerPixel = value;
            }
        }
        /// <summary>
        /// XRes and YRes are separate strings; nothing forces them to match or to be numeric.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "XRes")]
        public string XRes {
            get {
                return _XRes;
            }
            set {
                _XRes = value;
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "YRes")]
        public string YRes {
            get {
                return _YRes;
            }
            set {
                _YRes = value;
            }
        }
        /// <summary>
        /// Being text, Size would sort by characters; SemiNumericComparer in this library compares
        /// all-digit strings by value instead, putting "900" before "1000".
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Size")]
        public string Size {
            get {
                return _Size;
            }
            set {
                _Size = value;
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Info")]
        public string Info {
            get {
                return _Info;
            }
            set {
                _Info = value;
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Tag")]
        public string Tag {
            get {
                return _Tag;
            }
            set {
                _Tag = value;
            }
        }
        /// <summary>
        /// This member shares its name with System.Type; inside this class the simple name resolves
        /// to the property, so the framework type would need qualifying here.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "Type")]
        public string Type {
            get {
                return _Type;
            }
            set {
                _Type = value;
            }
        }
        /// <summary>
        /// OcrLang and OcrLanguages are separate fields; setting one leaves the other untouched.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "OcrLang")]
        public string OcrLang {
            get {
                return _OcrLang;
            }
            set {
                _OcrLang = value;
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "OcrLanguages")]
        public string OcrLanguages {
            get {
                return _OcrLanguages;
            }
            set {
                _OcrLanguages = value;
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "ModelName")]
        public string ModelName {
            get {
                return _ModelName;
            }
            set {
                _ModelName = value;
            }
        }
        /// <summary>
        /// ProfileRandomCode has no enforced link to RandomCode; both are free strings.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "ProfileRandomCode")]
        public string ProfileRandomCode {
            get {
                return _ProfileRandomCode;
            }
            set {
                _ProfileRandomCode = value;
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "OverScanSize")]
        public string OverScanSize {
            get {
                return _OverScanSize;
            }
            set {
                _OverScanSize = value;
            }
        }
        /// <summary>
        /// Like every setter here, this one stores the value as given, with no change notification
        /// or other side effect.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "ScanMethod")]
        public string ScanMethod {
            get {
                return _ScanMethod;
            }
            set {
                _ScanMethod = value;
            }
        }
        /// <summary>
        /// The four Output values are stored independently; no setter compares them or rejects a
        /// combination.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "OutputIccProfileMode")]
        public string OutputIccProfileMode {
            get {
                return _OutputIccProfileMode;
            }
            set {
                _OutputIccProfileMode = value;
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "OutputPaperSize")]
        public string OutputPaperSize {
            get {
                return _OutputPaperSize;
            }
            set {
                _OutputPaperSize = value;
            }
        }
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "OutputImageMode")]
        public string OutputImageMode {
            get {
                return _OutputImageMode;
            }
            set {
                _OutputImageMode = value;
            }
        }
        /// <summary>
        /// OutputResolution, like XRes and YRes, is text, and no conversion between these values
        /// takes place.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "OutputResolution")]
        public string OutputResolution {
            get {
                return _OutputResolution;
            }
            set {
                _OutputResolution = value;
            }
        }
    }
}
