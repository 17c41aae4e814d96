namespace LibLucene
{
    /// <summary>
    /// One indexed page. MyLucene.Add writes every public property by reflection, so each one is a
    /// writable string. Two entries are equal when their FilePath is, which gives the one row per
    /// file of a bound search.
    /// </summary>
    public class LuData
    {
        public string Index { get; set; }
        public string Type { get; set; }
        public string ID { get; set; }
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public string MD5 { get; set; }
        public string LastWrite { get; set; }
        public string Page { get; set; }
        public string PageWidth { get; set; }
        public string PageHeight { get; set; }
        public string PageResolution { get; set; }
        public string PageSize { get; set; }
        public string ModelName { get; set; }
        public string ProfileRandomCode { get; set; }
        public string MetaData { get; set; }
        public string MetaData2 { get; set; }
        public string DocumentType { get; set; }
        public string Tag { get; set; }
        public string OcrLang { get; set; }
        public string RandomCode { get; set; }
        public string Status { get; set; }

        public override bool Equals(object obj)
        {
            LuData other = obj as LuData;
            return other != null && FilePath == other.FilePath;
        }

        public override int GetHashCode()
        {
            return FilePath == null ? 0 : FilePath.GetHashCode();
        }

        public LuData ShallowCopy()
        {
            return (LuData)this.MemberwiseClone();
        }

        /// <summary>
        /// Every member is an immutable string, so a member-wise copy is already a deep one.
        /// </summary>
        public LuData DeepCopy()
        {
            return (LuData)this.MemberwiseClone();
        }
    }
}
