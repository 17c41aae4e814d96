/*
 * Picks a text extractor from the file's extension and returns its result as a FileContent, or
 * null. A missing file, an unsupported extension, a failed extraction and an extraction with no
 * pages all end in null, so callers need to test only for null.
 */
using System.Linq;
using System.IO;

namespace LibOfficeFile
{
    /// <summary>
    /// Extract complete text from office file.
    /// </summary>
    public class Extractor
    {
        public static FileContent GetText(string file)
        {
            // Logs a blank separator line, then the declaring class name, the calling method name
            // and the path. Both calls do nothing while MyDebug.Flag_Log is false.
            MyDebug.Write("");
            MyDebug.Write("*** " + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MyDebug.GetCurrentMethod() + "(" + file + ")");

            if (!File.Exists(file))
            {
                MyDebug.Write(string.Format("File {0} doesn't exist.", file));
                return null;
            }

            string Ext = Path.GetExtension(file);
            FileContent text = null;

            // Extensions are compared ignoring case, so "Report.DOCX" takes this branch. A .doc,
            // .xls or .ppt file enters its branch, but no extractor runs for it and control falls
            // through to the final null.
            if (string.Compare(Ext, ".doc", true) == 0 || string.Compare(Ext, ".docx", true) == 0)
            {
                if (string.Compare(Ext, ".docx", true) == 0)
                {
                    text = MsOpenXmlWord.GetText(file);
                    if (text != null)
                    {
                        // A result whose Pages list is null or empty is treated like a failure.
                        if (text.Pages != null && text.Pages.Count > 0)
                        {
                            return text;
                        }
                    }
                }
            }
            else if (string.Compare(Ext, ".xls", true) == 0 || string.Compare(Ext, ".xlsx", true) == 0)
            {
                if (string.Compare(Ext, ".xlsx", true) == 0)
                {
                    text = MsOpenXmlExcel.GetText(file);
                    if (text != null)
                    {
                        if (text.Pages != null && text.Pages.Count > 0)
                        {
                            return text;
                        }
                    }
                }
            }
            else if (string.Compare(Ext, ".ppt", true) == 0 || string.Compare(Ext, ".pptx", true) == 0)
            {
                if (string.Compare(Ext, ".pptx", true) == 0)
                {
                    text = MsOpenXmlPowerPoint.GetText(file);
                    if (text != null)
                    {
                        if (text.Pages != null && text.Pages.Count > 0)
                        {
                            return text;
                        }
                    }
                }
            }

            return null;
        }
    }
}
