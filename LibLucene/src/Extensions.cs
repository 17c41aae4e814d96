using System;
using System.IO;
using System.Linq;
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

        /// <summary>
        /// The index keeps paths lower-cased, as a Windows file system ignores case. Where the file
        /// system does not, this finds the path as it is written on disk; a path that is not there
        /// comes back unchanged.
        /// </summary>
        public static string RealPath(string path)
        {
            try
            {
                if (string.IsNullOrEmpty(path) || File.Exists(path))
                {
                    return path;
                }
                string full = Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar));
                string real = Path.GetPathRoot(full);
                foreach (string part in full.Substring(real.Length).Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries))
                {
                    real = Directory.EnumerateFileSystemEntries(real).FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase));
                    if (real == null)
                    {
                        return path;
                    }
                }
                return real;
            }
            catch (Exception)
            {
                return path;
            }
        }
    }
}
