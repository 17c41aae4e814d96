using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using LibLucene;
using LibMyType;

namespace PaperAirX.V2
{
    public partial class FormV2_FileManager : Form
    {
        /// <summary>
        /// "Edit" in the file menu: the image editor on the row's page of a JPG or a PDF; closing
        /// it with a change saves the page back into the file and re-indexes it.
        /// </summary>
        private void OpenImageEditor(LuData m_LuData)
        {
            LibMyType.LogWriter.LogWrite($"<= {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
            using (FormV2_ImageEditor m_Editor = new FormV2_ImageEditor())
            {
                m_Editor.m_LuData = m_LuData;
                m_Editor.m_ImageNumber = int.Parse(m_LuData.Page);
                m_Editor.ShowDialog(this);
            }
            RefreshLuData(new List<LuData> { m_LuData });
            LibMyType.LogWriter.LogWrite($"=> {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
        }

        /// <summary>
        /// "OCR language" in the file menu: the languages of the first selected row, and for PDFs
        /// the searchable-PDF option; OK recognises the selected files again in the chosen
        /// languages (PDFs made searchable when the option is on) and re-indexes them.
        /// </summary>
        private void OpenOcrLanguage(List<LuData> m_LuDataList)
        {
            LibMyType.LogWriter.LogWrite($"<= {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
            using (FormV2_OcrLanguage m_Dialog = new FormV2_OcrLanguage())
            {
                m_Dialog.m_LanguagesIn = (m_LuDataList[0].OcrLang ?? "").Trim('[', ']').Split(new string[] { "][" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                m_Dialog.m_ShowSPDF = m_LuDataList.Exists(x => Path.GetExtension(x.FilePath).ToLower() == ".pdf");
                m_Dialog.m_EnableSPDF = JsonData.UIData.ConvertSearchablePDF;
                if (m_Dialog.ShowDialog(this) == DialogResult.OK)
                {
                    JsonData.UIData.ConvertSearchablePDF = m_Dialog.m_EnableSPDF;
                    Cursor = Cursors.WaitCursor;
                    foreach (LuData m_LuData in m_LuDataList)
                    {
                        if (m_Dialog.m_EnableSPDF && Path.GetExtension(m_LuData.FilePath).ToLower() == ".pdf")
                        {
                            MyKernel.RedoOCR2SPDF(JsonData.Config.dbPath, m_LuData, "", new List<string>(m_Dialog.m_LanguagesOut), null, null, null, true);
                        }
                        else
                        {
                            MyKernel.RedoOCR(JsonData.Config.dbPath, m_LuData, "", new List<string>(m_Dialog.m_LanguagesOut));
                        }
                    }
                    Cursor = Cursors.Default;
                    RefreshLuData(m_LuDataList);
                }
            }
            LibMyType.LogWriter.LogWrite($"=> {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
        }

        /// <summary>
        /// Reads the rows and thumbnails of the changed files again into their list items, then
        /// the details.
        /// </summary>
        private void RefreshLuData(List<LuData> m_LuDataList)
        {
            foreach (ListViewItem item in listView1.Items)
            {
                LuData m_Old = item.Tag as LuData;
                if (m_Old != null && m_LuDataList.Exists(x => x.RandomCode == m_Old.RandomCode))
                {
                    // A PDF has a row per page, all with the file's RandomCode: the item takes its page's.
                    List<LuData> m_Rows = MyKernel.SearchData(new List<string> { string.Format("RandomCode[{0}]", m_Old.RandomCode), "BindFile[0]" }, JsonData.Config.dbPath, false);
                    LuData m_Row = m_Rows.Count == 1 ? m_Rows[0] : m_Rows.Find(x => x.Page == m_Old.Page);
                    if (m_Row != null)
                    {
                        item.Tag = m_Row;
                        listView1.LargeImageList.Images[item.Index] = ListviewThumbnail(m_Row);
                    }
                }
            }
            listView1.Invalidate();
            if (listView1.SelectedItems.Count == 1)
            {
                UpdateListViewInfo((LuData)listView1.SelectedItems[0].Tag);
            }
        }
    }
}
