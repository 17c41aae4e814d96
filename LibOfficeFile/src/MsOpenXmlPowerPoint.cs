/*
 * Reads a .pptx presentation read-only and produces one page per slide, numbered from 1, holding
 * that slide's text. GetText counts slide parts, then asks the index-based GetAllTextInSlide for
 * each position. That overload maps the index through the presentation's slide id list to a slide
 * part and hands it to the SlidePart overload, which gathers DrawingML paragraph and shape text.
 * Errors in the per-slide methods are logged and give null for that slide only, while an error in
 * GetText gives null for the whole file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using DocumentFormat.OpenXml;
using drawing = DocumentFormat.OpenXml.Drawing;

namespace LibOfficeFile
{
    /// <summary>
    /// Extract the text of a presentation
    /// </summary>
    class MsOpenXmlPowerPoint
    {
        /// <summary>
        /// 获取PPT里所有幻灯片中的文本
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
                using (Stream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (PresentationDocument document = PresentationDocument.Open(stream, false))
                    {
                        //获取幻灯片的数量
                        PresentationPart presentationPart = document.PresentationPart;
                        if (presentationPart == null)
                        {
                            MyDebug.Write("presentationPart == null");
                            return null;
                        }
                        // The loop bound comes from the number of slide parts, but slides are
                        // looked up by position in SlideIdList, which gives presentation order. A
                        // position with no slide id yields an empty page.
                        int slidesCount = presentationPart.SlideParts.Count();
                        if (slidesCount <= 0)
                        {
                            MyDebug.Write("slidesCount<=0");
                            return null;
                        }

                        FileContent text = new FileContent();
                        text.File = file;
                        text.Pages = new List<PageContent>();

                        for (int i = 0; i < slidesCount; i++)
                        {
                            // string.Join treats a null element as empty, so a slide whose text
                            // could not be read still gets a page with Text set to "" rather than
                            // null. The page label is the 1-based position, e.g. i = 0 gives "1".
                            text.Pages.Add(new PageContent() { Page = (i + 1).ToString(), Text = string.Join("", new string[] { GetAllTextInSlide(document, i) }) });
                        }

                        MyDebug.WriteRecord(file, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MyDebug.GetCurrentMethod(), text.ToString());

                        // At least one slide exists at this point and each one adds a page, so
                        // this always returns the FileContent. A presentation whose slides hold no
                        // text still returns pages with empty text.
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
        /// 获取 PPT（2007）里指定Slide（幻灯片）的文本内容
        /// </summary>
        /// <param name="presentationDocument">PresentationDocument对象（表示当前PPT）</param>
        /// <param name="slideIndex">Slide（幻灯片）的索引序号</param>
        public static string GetAllTextInSlide(PresentationDocument presentationDocument, int slideIndex)
        {
            #region log
            MyDebug.Write("");
            MyDebug.Write("*** " + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MyDebug.GetCurrentMethod());
            #endregion
            // Both guards, and every lookup that comes up empty below, return null instead of
            // throwing, which the caller turns into an empty page.
            if (presentationDocument == null)
            {
                MyDebug.Write("presentationDocument == null");
                return null;
            }
            if (slideIndex < 0)
            {
                MyDebug.Write("slideIndex < 0");
                return null;
            }

            try
            {
                // Get the presentation part of the document.
                PresentationPart presentationPart = presentationDocument.PresentationPart;
                if (presentationPart != null && presentationPart.Presentation != null)
                {
                    //Get the Presentation object from the presentation part.
                    Presentation presentation = presentationPart.Presentation;

                    // Verify that the presentation has slides.
                    if (presentation.SlideIdList != null)
                    {
                        // Get the collection of slide IDs from the slide ID list.
                        DocumentFormat.OpenXml.OpenXmlElementList slideIds = presentation.SlideIdList.ChildElements;

                        // Get the relationship ID of the specified slide.
                        if (slideIndex < slideIds.Count)
                        {
                            // Index 2 selects the third SlideId in presentation order. Its
                            // relationship id is resolved to the slide part, and if the as cast
                            // yields null, the SlidePart overload's null guard returns null.
                            string relId = (slideIds[slideIndex] as SlideId).RelationshipId;
                            // Get the specified slide part from the relationship ID.
                            return (GetAllTextInSlide(presentationPart.GetPartById(relId) as SlidePart));
                        }
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                MyDebug.Write("Error: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// 获取 PPT（2007）里指定Slide（幻灯片）的文本内容
        /// </summary>
        /// <param name="slidePart">SlidePart对象（表示Slide）</param>
        public static string GetAllTextInSlide(SlidePart slidePart)
        {
            #region log
            MyDebug.Write("");
            MyDebug.Write("*** " + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name + "." + MyDebug.GetCurrentMethod());
            #endregion

            if (slidePart == null)
            {
                MyDebug.Write("slidePart == null");
                return null;
            }

            try
            {
                if (slidePart.Slide == null)
                {
                    MyDebug.Write("(slidePart.Slide == null");
                    return null;
                }

                // sbTotal collects one line per non-empty paragraph or shape. paraText is
                // recreated for each one, so nothing carries over.
                StringBuilder sbTotal = new StringBuilder();
                StringBuilder paraText = null;

                // The first pass takes every DrawingML paragraph anywhere in the slide tree, in
                // document order, joining its runs without separators. Paragraphs with no text add
                // no line.
                foreach (drawing.Paragraph p in slidePart.Slide.Descendants<drawing.Paragraph>())
                {
                    paraText = new StringBuilder();
                    foreach (drawing.Text t in p.Descendants<drawing.Text>())
                    {
                        paraText.Append(t.Text);
                    }

                    if (paraText.Length > 0)
                    {
                        sbTotal.Append(paraText.ToString() + Environment.NewLine);
                    }
                }

                // The second pass visits DrawingML shape elements and adds each one's whole text
                // as a single line after all paragraph lines. Text in a paragraph inside such a
                // shape is therefore collected by both passes.
                foreach (drawing.Shape shape in slidePart.Slide.Descendants<drawing.Shape>())
                {
                    paraText = new StringBuilder();
                    foreach (drawing.Text t in shape.Descendants<drawing.Text>())
                    {
                        paraText.Append(t.Text);
                    }

                    if (paraText.Length > 0)
                    {
                        sbTotal.Append(paraText.ToString() + Environment.NewLine);
                    }
                }

                // A slide with no text gives "", not null.
                return sbTotal.ToString();
            }
            catch (Exception e)
            {
                MyDebug.Write("Error: " + e.Message);
                return null;
            }
        }
    }
}
