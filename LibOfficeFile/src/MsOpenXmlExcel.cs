/*
 * Reads an .xlsx workbook read-only and turns each worksheet into one page of text named after the
 * sheet. Cell values are written row by row, with a tab after each cell and a newline after each
 * row. Shared-string indexes are resolved through the workbook's shared string table, and booleans
 * are shown as TRUE or FALSE. Text inside drawing shapes on the sheet is appended after the cells.
 * Any exception while reading is logged and turned into a null result, and a forced garbage
 * collection runs on every exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml;
using openXml = DocumentFormat.OpenXml;
using openXmlDrawing = DocumentFormat.OpenXml.Drawing;
using openXmlDrawingSpreadsheet = DocumentFormat.OpenXml.Drawing.Spreadsheet;

namespace LibOfficeFile
{
    class MsOpenXmlExcel
    {
        /// <summary>
        /// Open a workbook and extract the text of every sheet, including text in drawing shapes
        /// </summary>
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
                // FileShare.ReadWrite lets the file be opened even while another process holds it
                // open for writing. The package is opened with isEditable false, so nothing is
                // written back.
                using (Stream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (SpreadsheetDocument document = SpreadsheetDocument.Open(stream, false))
                    {
                        if (document.WorkbookPart == null)
                        {
                            MyDebug.Write("document.WorkbookPart == null");
                            return null;
                        }

                        FileContent text = new FileContent();
                        text.File = file;
                        text.Pages = new List<PageContent>();

                        // The shared string table is optional in a package. When it is absent,
                        // shared-string cells fall to the last branch below and their raw index is
                        // written.
                        SharedStringTable sharedString = document.WorkbookPart.SharedStringTablePart != null ? document.WorkbookPart.SharedStringTablePart.SharedStringTable : null;

                        string cellValue = null;
                        StringBuilder newText = new StringBuilder();

                        #region
                        foreach (OpenXmlElement sheet_element in document.WorkbookPart.Workbook.Sheets)
                        {
                            Sheet sheet_item = (Sheet)sheet_element;
                            // newText is reused across sheets and cleared here, so it only ever
                            // holds the current sheet's text.
                            newText.Clear();

                            // The sheet's Id is a relationship id, resolved through the workbook
                            // part to the part holding the sheet's data. A null part skips the
                            // sheet.
                            WorksheetPart worksheetPart = (WorksheetPart)document.WorkbookPart.GetPartById(sheet_item.Id);
                            if (worksheetPart == null)
                            {
                                continue;
                            }

                            foreach (SheetData sheetData in worksheetPart.Worksheet.Elements<SheetData>())
                            {
                                if (!sheetData.HasChildren)
                                {
                                    continue;
                                }

                                foreach (Row r in sheetData.Elements<Row>())
                                {
                                    foreach (Cell cell in r.Elements<Cell>())
                                    {
                                        // For shared-string cells the stored value is a zero-based
                                        // index into the shared string table, e.g. "3" selects the
                                        // fourth string item.
                                        cellValue = cell.InnerText;

                                        if (cell.DataType != null && cell.DataType == CellValues.SharedString && sharedString != null)
                                        {
                                            // Int32.Parse throws on a non-numeric value, and
                                            // ChildElements indexing throws when the index is past
                                            // the table. Either one ends in the catch below, and
                                            // the whole workbook returns null.
                                            newText.Append((sharedString.ChildElements[Int32.Parse(cellValue)].InnerText) + "\t");
                                        }
                                        else if (cell.DataType != null && cell.DataType == CellValues.Boolean)
                                        {
                                            // Boolean cells store "1" or "0". Any value other than
                                            // "0" is shown as TRUE.
                                            newText.Append((cellValue == "0" ? "FALSE" : "TRUE") + "\t");
                                        }
                                        else
                                        {
                                            // Numbers, dates, inline strings and untyped cells are
                                            // written as stored, so a date appears as its serial
                                            // number.
                                            newText.Append(cellValue + "\t");
                                        }
                                    }

                                    // Each row ends with a newline after the tab that followed its
                                    // last cell. Empty rows present in the XML still add a
                                    // newline.
                                    newText.Append(Environment.NewLine);
                                }
                            }

                            #region 读取图片/图表中文本
                            if (worksheetPart.DrawingsPart != null)
                            {
                                openXmlDrawingSpreadsheet.WorksheetDrawing wsDraw = worksheetPart.DrawingsPart.WorksheetDrawing;
                                // The InnerText test skips drawings with no text at all before
                                // walking their shapes.
                                if (wsDraw != null && !string.IsNullOrEmpty(wsDraw.InnerText))
                                {
                                    var shapes = wsDraw.Descendants<openXmlDrawingSpreadsheet.Shape>();
                                    if (shapes != null)
                                    {
                                        foreach (openXmlDrawingSpreadsheet.Shape shape in shapes)
                                        {
                                            StringBuilder sb = new StringBuilder();

                                            // Each paragraph of a shape becomes one line, made of
                                            // its text runs joined without separators. The text of
                                            // successive shapes follows on with no extra
                                            // separator.
                                            IEnumerable<openXmlDrawing.Paragraph> paras = shape.Descendants<openXmlDrawing.Paragraph>();
                                            foreach (openXmlDrawing.Paragraph p in paras)
                                            {
                                                IEnumerable<openXmlDrawing.Text> texts = p.Descendants<openXmlDrawing.Text>();
                                                foreach (openXmlDrawing.Text item in texts)
                                                {
                                                    sb.Append(item.Text);
                                                }

                                                sb.Append(Environment.NewLine);
                                            }

                                            if (sb.Length > 0 && !string.IsNullOrEmpty(sb.ToString()))
                                            {
                                                newText.Append(sb.ToString());
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion

                            // Sheets that produced no text add no page, so the page count can be
                            // below the sheet count. A workbook with no text anywhere returns
                            // null.
                            if (!string.IsNullOrEmpty(newText.ToString()))
                            {
                                text.Pages.Add(new PageContent() { Page = sheet_item.Name, Text = newText.ToString() });
                            }
                        }
                        #endregion

                        // Writes the rendered result to a per-file record when logging is on.
                        // text.ToString() is evaluated either way.
                        MyDebug.WriteRecord(file, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MyDebug.GetCurrentMethod(), text.ToString());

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
                // The finally block runs after returns and exceptions alike. It forces two full
                // collections and waits for pending finalizers after each.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
    }
}
