using System.IO;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using LibOfficeFile;
using Xunit;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;
using S = DocumentFormat.OpenXml.Spreadsheet;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace PaperAirX.Tests
{
    public class LibOfficeFileTests
    {
        [Fact]
        public void GetText_ReadsWordExcelAndPowerPoint()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

            string docx = Path.Combine(dir, "a.docx");
            using (WordprocessingDocument doc = WordprocessingDocument.Create(docx, WordprocessingDocumentType.Document))
            {
                doc.AddMainDocumentPart().Document = new W.Document(new W.Body(new W.Paragraph(new W.Run(new W.Text("invoice alpha")))));
            }

            // The upper-case extension must still be recognised as a workbook.
            string xlsx = Path.Combine(dir, "b.XLSX");
            using (SpreadsheetDocument doc = SpreadsheetDocument.Create(xlsx, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart wb = doc.AddWorkbookPart();
                WorksheetPart ws = wb.AddNewPart<WorksheetPart>();
                // One inline-string cell and one numeric cell; both values must reach the sheet
                // text.
                ws.Worksheet = new S.Worksheet(new S.SheetData(new S.Row(
                    new S.Cell { DataType = S.CellValues.InlineString, InlineString = new S.InlineString(new S.Text("beta")) },
                    new S.Cell { CellValue = new S.CellValue("42") })));
                // A spreadsheet page is named after its sheet, here "Sheet1".
                wb.Workbook = new S.Workbook(new S.Sheets(new S.Sheet { Name = "Sheet1", SheetId = 1, Id = wb.GetIdOfPart(ws) }));
            }

            string pptx = Path.Combine(dir, "c.pptx");
            using (PresentationDocument doc = PresentationDocument.Create(pptx, PresentationDocumentType.Presentation))
            {
                PresentationPart pp = doc.AddPresentationPart();
                SlidePart sp = pp.AddNewPart<SlidePart>();
                sp.Slide = new P.Slide(new P.CommonSlideData(new P.ShapeTree(new P.Shape(
                    new P.NonVisualShapeProperties(new P.NonVisualDrawingProperties { Id = 2, Name = "t" }, new P.NonVisualShapeDrawingProperties(), new P.ApplicationNonVisualDrawingProperties()),
                    new P.ShapeProperties(),
                    new P.TextBody(new A.BodyProperties(), new A.Paragraph(new A.Run(new A.Text("gamma"))), new A.Paragraph(new A.Run(new A.Text("delta ")), new A.Run(new A.Text("epsilon"))))))));
                // Slide ids start at 256 in PresentationML. Presentation pages are numbered from
                // "1".
                pp.Presentation = new P.Presentation(new P.SlideIdList(new P.SlideId { Id = 256, RelationshipId = pp.GetIdOfPart(sp) }));
            }

            Assert.Contains("invoice alpha", Extractor.GetText(docx).ToString());
            FileContent sheet = Extractor.GetText(xlsx);
            Assert.Equal("Sheet1", sheet.Pages[0].Page);
            Assert.Contains("beta", sheet.Pages[0].Text);
            Assert.Contains("42", sheet.Pages[0].Text);
            FileContent slides = Extractor.GetText(pptx);
            Assert.Equal("1", slides.Pages[0].Page);
            Assert.Contains("gamma", slides.Pages[0].Text);
            // Runs of one paragraph are joined as they are: "delta " + "epsilon" gives "delta
            // epsilon".
            Assert.Contains("delta epsilon", slides.Pages[0].Text);
            // An extension it does not handle gives null; the file need not exist.
            Assert.Null(Extractor.GetText(Path.Combine(dir, "d.doc")));
        }
    }
}
