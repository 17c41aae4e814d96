using System.Drawing;
using System.IO;

namespace PaperAirX.Properties
{
    /// <summary>
    /// The program's own resources, embedded from PaperAirX/Resources; each read gives a new
    /// object, as a designer-made resource class does.
    /// </summary>
    internal class Resources
    {
        internal static Icon PaperAirXc
        {
            get
            {
                using (Stream s = Open("PaperAirXc.ico"))
                {
                    return new Icon(s);
                }
            }
        }

        internal static byte[] cursor1
        {
            get { return ReadAll("cursor1.cur"); }
        }

        internal static byte[] cursor2
        {
            get { return ReadAll("cursor2.cur"); }
        }

        private static Stream Open(string name)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream("PaperAirX.Resources." + name);
        }

        private static byte[] ReadAll(string name)
        {
            using (Stream s = Open(name))
            using (MemoryStream ms = new MemoryStream())
            {
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
