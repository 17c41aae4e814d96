namespace LibMyType
{
    /// <summary>
    /// 位置檔類型
    /// </summary>
    public enum FileFormat : ulong
    {
        /// <summary>
        /// BITMAP
        /// </summary>
        FILE_FORMAT_BMP = 0x0000000000000001,
        /// <summary>
        /// Graphics Interchange Format
        /// </summary>
        FILE_FORMAT_GIF = 0x0000000000000002,
        /// <summary>
        /// Joint Photographic Experts Group
        /// </summary>
        FILE_FORMAT_JPG = 0x0000000000000004,
        /// <summary>
        /// Portable Network Graphics
        /// </summary>
        FILE_FORMAT_PNG = 0x0000000000000008,
        /// <summary>
        /// Tagged Imager File Format
        /// </summary>
        FILE_FORMAT_TIF = 0x0000000000000010,
        /// <summary>
        /// Adobe Portable Document Format
        /// </summary>
        FILE_FORMAT_PDF = 0x0000000000000020,
        /// <summary>
        /// Text
        /// </summary>
        FILE_FORMAT_TXT = 0x0000000000000040,
        /// <summary>
        /// Rich Text Format
        /// </summary>
        FILE_FORMAT_RTF = 0x0000000000000080,
        /// <summary>
        /// OCR文字層資訊
        /// </summary>
        FILE_FORMAT_OCR = 0x0000000000000100,
        /// <summary>
        /// Publishing File Format
        /// </summary>
        FILE_FORMAT_XPS = 0x0000000000000200,
        /// <summary>
        /// Hypertext Markup Language
        /// </summary>
        FILE_FORMAT_HTML = 0x0000000000000400,
        /// <summary>
        /// Microsoft Word Format
        /// </summary>
        FILE_FORMAT_DOC = 0x0000000000000800,
        /// <summary>
        /// Microsoft Excel Format
        /// </summary>
        FILE_FORMAT_XLS = 0x0000000000001000,
        /// <summary>
        /// Microsoft PowerPoint Format
        /// </summary>
        FILE_FORMAT_PPT = 0x0000000000002000,
        /// <summary>
        /// Microsoft Word CPacket Format
        /// </summary>
        FILE_FORMAT_DOCX = 0x0000000000004000,
        /// <summary>
        /// Microsoft Excel CPacket Format
        /// </summary>
        FILE_FORMAT_XLSX = 0x0000000000008000,
        /// <summary>
        /// Microsoft PowerPoint CPacket Format
        /// </summary>
        FILE_FORMAT_PPTX = 0x00000000000010000,
        /// <summary>
        /// 可擴展置標語言
        /// </summary>        
        FILE_FORMAT_XML = 0x0000000000020000,
        /// <summary>
        /// Multi-Page Tagged Imager File Format
        /// </summary>
        FILE_FORMAT_MTIF = 0x00000000010000000,
        /// <summary>
        /// Multi-Page Adobe Portable Document Format
        /// </summary>
        FILE_FORMAT_MPDF = 0x0000000000020000000,
        /// <summary>
        /// Multi-Page Microsoft Word Format
        /// </summary>
        FILE_FORMAT_MDOC = 0x0000000000040000000,
        /// <summary>
        /// Multi-Page Rich Text Format
        /// </summary>
        FILE_FORMAT_MRTF = 0x0000000000080000000,
        /// <summary>
        /// Multi-Page Microsoft Excel Format
        /// </summary>
        FILE_FORMAT_MXLS = 0x0000000001000000,
        /// <summary>
        /// Multi-Page Microsoft PowerPoint Format
        /// </summary>
        FILE_FORMAT_MPPT = 0x0000000002000000,
        /// <summary>
        /// Multi-Page Microsoft Word CPacket Format
        /// </summary>
        FILE_FORMAT_MDOCX = 0x00000000004000000,
        /// <summary>
        /// Multi-Page Microsoft Word Excel CPacket Format
        /// </summary>
        FILE_FORMAT_MXLSX = 0x00000000008000000,
        /// <summary>
        /// Multi-Page Microsoft PowerPoint CPacket Format
        /// </summary>
        FILE_FORMAT_MPPTX = 0x00000000000100000,
    }
}
