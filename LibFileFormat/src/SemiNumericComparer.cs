/*
 * Orders strings so that those parsing as unsigned 64-bit integers compare by value and sort ahead
 * of all others, which compare case-insensitively. It also holds a matched pair of static helpers:
 * Zip turns text into Base64 of a length prefix plus GZip data, and UnZip needs that exact layout.
 */
using System;
using System.Collections.Generic;

namespace LibFileFormat
{
    public class SemiNumericComparer : IComparer<string>
    {
        public int Compare(string s1, string s2)
        {

            // Numeric text compares by value, so "9" sorts before "10", unlike plain string order.
            if (IsNumeric(s1) && IsNumeric(s2))
            {
                if (Convert.ToUInt64(s1) > Convert.ToUInt64(s2)) return 1;
                if (Convert.ToUInt64(s1) < Convert.ToUInt64(s2)) return -1;
                if (Convert.ToUInt64(s1) == Convert.ToUInt64(s2)) return 0;
            }

            // A numeric string sorts before any non-numeric one, e.g. "10" before "abc".
            if (IsNumeric(s1) && !IsNumeric(s2))
                return -1;

            if (!IsNumeric(s1) && IsNumeric(s2))
                return 1;

            // Case is ignored, so "ABC" and "abc" compare equal.
            return string.Compare(s1, s2, true);
        }

        /// <summary>
        /// True when the text parses as an unsigned 64-bit integer; negatives like "-1" and values
        /// above UInt64.MaxValue overflow and count as text.
        /// </summary>
        public static bool IsNumeric(object value)
        {
            try
            {
                Convert.ToUInt64(value.ToString());
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }




        /// <summary>
        /// Lossless Unicode compression using GZip
        /// </summary>
        ///
        public static string Zip(string text)
        {
            byte[] buffer = System.Text.Encoding.Unicode.GetBytes(text);
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            // The stream is left open so the compressed bytes can be read back after disposal
            // flushes the GZip trailer.
            using (System.IO.Compression.GZipStream zip = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Compress, true))
            {
                zip.Write(buffer, 0, buffer.Length);
            }

            ms.Position = 0;

            byte[] compressed = new byte[ms.Length];
            ms.Read(compressed, 0, compressed.Length);

            // Four bytes are prepended holding the uncompressed UTF-16 byte count, e.g. "ab" gives
            // 4.
            byte[] gzBuffer = new byte[compressed.Length + 4];
            System.Buffer.BlockCopy(compressed, 0, gzBuffer, 4, compressed.Length);
            System.Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, gzBuffer, 0, 4);
            return Convert.ToBase64String(gzBuffer);
        }

        /// <summary>
        /// Submethod to help uncompress zipped data
        /// </summary>
        public static string UnZip(string compressedText)
        {
            byte[] gzBuffer = Convert.FromBase64String(compressedText);
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                // The prefix sizes the output buffer.
                int msgLength = BitConverter.ToInt32(gzBuffer, 0);
                ms.Write(gzBuffer, 4, gzBuffer.Length - 4);

                byte[] buffer = new byte[msgLength];

                ms.Position = 0;
                using (System.IO.Compression.GZipStream zip = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Decompress))
                {
                    // One Read may return fewer bytes than asked for, so read until all are in.
                    for (int read = 0, n = 1; read < buffer.Length && n > 0; read += n)
                        n = zip.Read(buffer, read, buffer.Length - read);
                }

                return System.Text.Encoding.Unicode.GetString(buffer, 0, buffer.Length);
            }
        }

    }
}
