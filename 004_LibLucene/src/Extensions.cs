using LibFileFormat;

namespace LibLucene
{
    /// <summary>
    /// Packs page text into short Base64 text for the untokenised MetaData2 field and back.
    /// </summary>
    public static class Extensions
    {
        public static string Compress(string text)
        {
            return SemiNumericComparer.Zip(text);
        }

        public static string Decompress(string compressedText)
        {
            return SemiNumericComparer.UnZip(compressedText);
        }
    }
}
