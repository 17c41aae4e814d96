/*
 * Reads a .docx document read-only and splits the text of its body into pages of roughly a
 * thousand characters or more. GetText walks the body's top-level elements in order and turns each
 * into text using the same rules GetPlainText applies recursively below that level. Text elements
 * are copied as they are, paragraphs are trimmed and ended with a newline, table rows become their
 * cells' text plus a newline, and anything else is opened up by recursing into its children. Each
 * page is labeled with the 1-based range of top-level elements it covers. Read errors are logged
 * and give null, and a forced garbage collection runs on every exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace LibOfficeFile
{
    class MsOpenXmlWord
    {
        public static FileContent GetText(string file)
        {
            #region log
            MyDebug.Write("");
            MyDebug.Write("*** " + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MyDebug.GetCurrentMethod() + "(" + file + ")");
            #endregion

            if (!File.Exists(file))
            {
                MyDebug.Write(string.Format("File {0} doesn't exist.", file));
                return null;
            }

            try
            {
                using (Stream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (WordprocessingDocument document = WordprocessingDocument.Open(stream, false))
                    {
                        if (document.MainDocumentPart == null)
                        {
                            MyDebug.Write("document.MainDocumentPart == null");
                            return null;
                        }

                        // A document without a body returns null. The loop below only sees the
                        // body's direct children and leaves deeper elements to GetPlainText.
                        OpenXmlElement element = document.MainDocumentPart.Document.Body;
                        if (element == null)
                        {
                            MyDebug.Write("element == null");
                            return null;
                        }

                        FileContent text = new FileContent();
                        text.File = file;
                        text.Pages = new List<PageContent>();

                        // count is the 1-based position of the current top-level element, raised
                        // before the element is handled. start is the first position of the page
                        // being filled. Both feed the page labels.
                        int count = 0;
                        int start = 1;
                        StringBuilder newText = new StringBuilder();

                        foreach (OpenXmlElement item in element.Elements())
                        {
                            count++;
                            switch (item.LocalName)
                            {
                                case "t":
                                    newText.Append(item.InnerText);
                                    break;
                                // A carriage return adds a newline only when text is pending and
                                // does not already end in one, so repeated breaks never make blank
                                // lines.
                                case "cr":                // Carriage return
                                    if (newText.Length > 0 && !newText.ToString().EndsWith(Environment.NewLine))
                                    {
                                        newText.Append(Environment.NewLine);
                                    }
                                    break;
                                // A break element's own text is appended only when it has any. It
                                // does not start a new page.
                                case "br":                // Page break
                                    if (!string.IsNullOrEmpty(item.InnerText))
                                    {
                                        newText.Append(item.InnerText);
                                    }
                                    break;
                                // Any text inside section properties is copied into the output.
                                case "sectPr":                 // Section properties
                                    if (!string.IsNullOrEmpty(item.InnerText))
                                    {
                                        newText.Append(item.InnerText);
                                    }
                                    break;
                                // tab falls through to the table handling, which reads only
                                // TableRow children, so an element without them adds nothing. The
                                // cells of a row are joined without a separator, and each row ends
                                // with a newline.
                                case "tab":                // Tab
                                case "tbl":
                                    foreach (TableRow tRow in item.Elements<TableRow>())
                                    {
                                        foreach (TableCell tCell in tRow.Elements<TableCell>())
                                        {
                                            newText.Append(GetPlainText(tCell));
                                        }
                                        newText.Append(Environment.NewLine);
                                    }
                                    break;
                                case "p":
                                    {
                                        // The paragraph's text is gathered recursively and trimmed
                                        // of surrounding whitespace, which removes any trailing
                                        // newline. It therefore always gets exactly one newline
                                        // appended. An empty paragraph adds nothing.
                                        string paraText = GetPlainText(item);
                                        if (!string.IsNullOrEmpty(paraText))
                                        {
                                            paraText = paraText.Trim();
                                            newText.Append(paraText);
                                            if (!paraText.EndsWith(Environment.NewLine))
                                            {
                                                newText.Append(Environment.NewLine);
                                            }
                                        }
                                    }
                                    break;
                                default:
                                    {
                                        // Other elements, such as structured document tags, are
                                        // flattened by recursing into their children.
                                        newText.Append(GetPlainText(item));
                                    }
                                    break;
                            }

                            if (!string.IsNullOrEmpty(newText.ToString()))
                            {
                                // A page is closed as soon as the buffer passes 1000 characters
                                // after a whole element has been added, so pages can run well past
                                // 1000. Example: elements 1 to 4 bring the buffer to 1050
                                // characters, giving page "Section 1~4" and start 5.
                                if (newText.ToString().Length> 1000)
                                {
                                    text.Pages.Add(new PageContent() { Page = string.Format("Section {0}~{1}",start,count), Text = newText.ToString() });
                                    start = count+1;
                                    newText.Clear();
                                }
                            }
                        }

                        // The remainder becomes the last page, with the range start~count. If the
                        // final element closed a page, the buffer is empty and no extra page is
                        // added.
                        if (!string.IsNullOrEmpty(newText.ToString()))
                        {
                            text.Pages.Add(new PageContent() { Page = string.Format("Section {0}~{1}", start, count), Text = newText.ToString() });
                            newText.Clear();
                        }

                        MyDebug.WriteRecord(file, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MyDebug.GetCurrentMethod(), text.ToString());

                        // A body that produced no text at all returns null rather than an empty
                        // FileContent.
                        return text.Pages.Count > 0 ? text : null;
                    }
                }
            }
            catch (Exception e)
            {
                MyDebug.Write("Error: " + e.Message);
                return null;
            }
            finally
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Recursively flattens an element's children with the same per-element rules as GetText.
        /// Runs, hyperlinks and other wrappers fall to the default case and are opened until their
        /// text elements are reached.
        /// </summary>
        public static String GetPlainText(OpenXmlElement element)
        {
            StringBuilder PlainTextInWord = new StringBuilder();
            foreach (OpenXmlElement item in element.Elements())
            {
                switch (item.LocalName)
                {
                    case "t":
                        PlainTextInWord.Append(item.InnerText);
                        break;
                    case "cr":                // Carriage return
                        if (PlainTextInWord.Length > 0 && !PlainTextInWord.ToString().EndsWith(Environment.NewLine))
                        {
                            PlainTextInWord.Append(Environment.NewLine);
                        }
                        break;
                    case "br":                // Page break
                        if (!string.IsNullOrEmpty(item.InnerText))
                        {
                            PlainTextInWord.Append(item.InnerText);
                        }
                        break;
                    case "sectPr":                 // Section properties
                        if (!string.IsNullOrEmpty(item.InnerText))
                        {
                            PlainTextInWord.Append(item.InnerText);
                        }
                        break;
                    case "tab":                // Tab
                    case "tbl":
                        foreach (TableRow tRow in item.Elements<TableRow>())
                        {
                            foreach (TableCell tCell in tRow.Elements<TableCell>())
                            {
                                PlainTextInWord.Append(GetPlainText(tCell));
                            }
                            PlainTextInWord.Append(Environment.NewLine);
                        }
                        break;
                    // Nested paragraphs, such as those inside table cells, are trimmed and
                    // newline-ended here too. So a cell with text ends with a newline before the
                    // next cell's text begins.
                    case "p":
                        {
                            string paraText = GetPlainText(item);
                            if (!string.IsNullOrEmpty(paraText))
                            {
                                paraText = paraText.Trim();
                                PlainTextInWord.Append(paraText);
                                if (!paraText.EndsWith(Environment.NewLine))
                                {
                                    PlainTextInWord.Append(Environment.NewLine);
                                }
                            }
                        }
                        break;
                    default:
                        PlainTextInWord.Append(GetPlainText(item));
                        break;
                }
            }

            return PlainTextInWord.ToString();
        }
    }
}
