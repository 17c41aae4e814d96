// Stand-in for the CSDK's document converters: writes recognised page texts as DOCX, XLSX, PPTX
// (DocumentFormat.OpenXml) or RTF, in the plainest form that holds the text.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;
using S = DocumentFormat.OpenXml.Spreadsheet;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Nuance.OmniPage.CSDK.Objects
{
    internal static class OfficeOutput
    {
        /// <summary>
        /// Writes one text per page: DOCX paragraphs with a page break between pages, an XLSX sheet
        /// per page (a row per line), a PPTX slide per page, or RTF.
        /// </summary>
        public static void Write(string format, string outFile, List<string> pages)
        {
            List<string[]> lines = pages.Select(p => p.Replace("\r", "").TrimEnd('\n').Split('\n')).ToList();
            switch (format)
            {
                case "Converters.Text.DOCX":
                    using (WordprocessingDocument doc = WordprocessingDocument.Create(outFile, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
                    {
                        W.Body body = new W.Body();
                        for (int i = 0; i < lines.Count; i++)
                        {
                            if (i > 0)
                            {
                                body.Append(new W.Paragraph(new W.Run(new W.Break { Type = W.BreakValues.Page })));
                            }
                            body.Append(lines[i].Select(l => new W.Paragraph(new W.Run(new W.Text(l) { Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve }))));
                        }
                        doc.AddMainDocumentPart().Document = new W.Document(body);
                    }
                    break;
                case "Converters.Text.XLSX":
                    using (SpreadsheetDocument doc = SpreadsheetDocument.Create(outFile, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
                    {
                        WorkbookPart wb = doc.AddWorkbookPart();
                        S.Sheets sheets = new S.Sheets();
                        for (int i = 0; i < lines.Count; i++)
                        {
                            WorksheetPart ws = wb.AddNewPart<WorksheetPart>();
                            ws.Worksheet = new S.Worksheet(new S.SheetData(lines[i].Select(l => new S.Row(
                                new S.Cell { DataType = S.CellValues.InlineString, InlineString = new S.InlineString(new S.Text(l)) }))));
                            sheets.Append(new S.Sheet { Name = "Page " + (i + 1), SheetId = (uint)(i + 1), Id = wb.GetIdOfPart(ws) });
                        }
                        wb.Workbook = new S.Workbook(sheets);
                    }
                    break;
                case "Converters.Text.PPTX":
                    using (PresentationDocument doc = PresentationDocument.Create(outFile, DocumentFormat.OpenXml.PresentationDocumentType.Presentation))
                    {
                        PresentationPart pp = doc.AddPresentationPart();
                        P.SlideIdList ids = new P.SlideIdList();
                        for (int i = 0; i < lines.Count; i++)
                        {
                            SlidePart sp = pp.AddNewPart<SlidePart>();
                            sp.Slide = new P.Slide(new P.CommonSlideData(new P.ShapeTree(
                                new P.NonVisualGroupShapeProperties(new P.NonVisualDrawingProperties { Id = 1, Name = "" }, new P.NonVisualGroupShapeDrawingProperties(), new P.ApplicationNonVisualDrawingProperties()),
                                new P.GroupShapeProperties(),
                                new P.Shape(
                                    new P.NonVisualShapeProperties(new P.NonVisualDrawingProperties { Id = 2, Name = "Text" }, new P.NonVisualShapeDrawingProperties(), new P.ApplicationNonVisualDrawingProperties()),
                                    new P.ShapeProperties(),
                                    new P.TextBody(lines[i].Select(l => (DocumentFormat.OpenXml.OpenXmlElement)new A.Paragraph(new A.Run(new A.Text(l)))).Prepend(new A.BodyProperties()))))));
                            ids.Append(new P.SlideId { Id = (uint)(256 + i), RelationshipId = pp.GetIdOfPart(sp) });
                        }
                        pp.Presentation = new P.Presentation(ids);
                    }
                    break;
                case "Converters.Text.RTF2000":
                    StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}");
                    for (int i = 0; i < lines.Count; i++)
                    {
                        rtf.Append(i > 0 ? @"\page " : "");
                        foreach (string l in lines[i])
                        {
                            foreach (char c in l)
                            {
                                rtf.Append(c == '\\' || c == '{' || c == '}' ? "\\" + c : c < 128 ? c.ToString() : @"\u" + (short)c + "?");
                            }
                            rtf.Append(@"\par ");
                        }
                    }
                    File.WriteAllText(outFile, rtf.Append("}").ToString(), Encoding.ASCII);
                    break;
                default:
                    throw new CSDKException("output format not served by the stand-in: " + format);
            }
        }
    }
}
