/*
 * Newtonsoft.Json model of an import request: folder name, file name, document type, tag, type and
 * OCR language as strings, plus a list of file paths.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LibMyType
{
    public class JsonImportFile
    {
        [JsonProperty(PropertyName = "FolderName")]
        public string FolderName { set; get; }

        [JsonProperty(PropertyName = "FileName")]
        public string FileName { set; get; }

        [JsonProperty(PropertyName = "DocumentType")]
        public string DocumentType { set; get; }

        [JsonProperty(PropertyName = "Tag")]
        public string Tag { set; get; }

        [JsonProperty(PropertyName = "Type")]
        public string Type { set; get; }

        [JsonProperty(PropertyName = "OCRLanguage")]
        public string OCRLanguage { set; get; }

        /// <summary>
        /// The field Items is written under the key Files. It starts as an empty list, so callers
        /// can add paths without a null check.
        /// </summary>
        [JsonProperty(PropertyName = "Files")]
        public List<string> Items = new List<string>();


    }
}
