/*
 * Handles a quick-scan click on the form: it looks up the attached scanners, then acts by modifier
 * key and mouse button. Ctrl with more than one device opens a picker whose choice is saved to the
 * UI data file and kept in lb0.Tag. A left click scans and a right click opens setup, each using
 * the lb0.Tag device if ready, else the first found. ScannerMaxButton reads a device's button
 * count according to its driver protocol version.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MyControlLib;
using LibFileFormat;
using LibMyType;
using Newtonsoft.Json;
using LibScanner;
using LibFileConvert;
using System.IO;
using LibWin32;
using PaperAirX.Common;
using Nuance.OmniPage.CSDK.ArgTypes;
using LibAfx;

namespace PaperAirX.V2
{
    public partial class FormV2_FileManager : Form
    {
        /// <summary>
        /// The device used is the key stored in lb0.Tag, set by an earlier Ctrl selection.
        /// </summary>
        private void QuickScan(MouseEventArgs e)
        {
            List<string> m_DeviceKeys = QuickSearchDevice();
            if (m_DeviceKeys.Count >= 1)
            {
                if (ModifierKeys.HasFlag(Keys.Control) && (m_DeviceKeys.Count > 1))
                {
                    FormV2_SelectDevice m_SelectDeviceForm = new FormV2_SelectDevice();
                    // The JSON round trip gives the dialog its own copy of the scanner list, so
                    // its changes don't reach m_Scanner.m_ScannerList.
                    m_SelectDeviceForm.m_Scanner.m_ScannerList = JsonConvert.DeserializeObject<Dictionary<string, ScannerInfo>>(JsonConvert.SerializeObject(m_Scanner.m_ScannerList));
                    m_SelectDeviceForm.SelKeyString = JsonData.UIData.SelectModelName;
                    // The choice is applied only if the dialog returns OK and its key still exists
                    // in the main list.
                    if ((m_SelectDeviceForm.ShowDialog() == DialogResult.OK) && (m_Scanner.m_ScannerList.ContainsKey(m_SelectDeviceForm.SelKeyString)))
                    {
                        // The UI data file is rewritten, as indented Unicode JSON, only when the
                        // selection actually changes.
                        if (JsonData.UIData.SelectModelName != m_SelectDeviceForm.SelKeyString)
                        {
                            JsonData.UIData.SelectModelName = m_SelectDeviceForm.SelKeyString;
                            System.IO.File.WriteAllText(JsonData.Config.UIDataFile, JsonConvert.SerializeObject(JsonData.UIData, Formatting.Indented), Encoding.Unicode);
                        }
                        lb0.Text = m_Scanner.m_ScannerList[m_SelectDeviceForm.SelKeyString].m_STATUS.m_Model;
                        lb0.Tag = m_SelectDeviceForm.SelKeyString;
                    }
                    // This early return skips the icon reset at the end of the method.
                    return;
                }
                else
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        // A remembered device is used only while its low-level driver reports
                        // ready; otherwise the first found device is used.
                        if ((lb0.Tag != null) && (!string.IsNullOrEmpty(lb0.Tag.ToString())) && (m_Scanner.m_ScannerList[lb0.Tag.ToString()].m_LLD.m_Ready))
                        {
                            RunQuickScan(lb0.Tag.ToString());
                        }
                        else
                        {
                            RunQuickScan(m_DeviceKeys[0]);
                        }
                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        if ((lb0.Tag != null) && (!string.IsNullOrEmpty(lb0.Tag.ToString())) && (m_Scanner.m_ScannerList[lb0.Tag.ToString()].m_LLD.m_Ready))
                        {
                            SetupQuickScan(lb0.Tag.ToString());
                        }
                        else
                        {
                            SetupQuickScan(m_DeviceKeys[0]);
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Can not find the scanner."));
            }

            pictureBoxControl3.pictureBox.Image = m_MyQuickScanImageList.Images["quickscan_normal.png"];
        }
        private uint ScannerMaxButton(string m_SelectKeyString)
        {
            uint m_MaxButton = 0;
            // Protocol 100 and 200 store the button count in different structures; any other
            // version gives 0.
            if (m_Scanner.m_ScannerList[m_SelectKeyString].m_STATUS.m_DriverProtocolVer == 100)
            {
                m_MaxButton = m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER100.m_SCANNERABILITYEX.ButtonNumber;
            }
            else if (m_Scanner.m_ScannerList[m_SelectKeyString].m_STATUS.m_DriverProtocolVer == 200)
            {
                m_MaxButton = m_Scanner.m_ScannerList[m_SelectKeyString].m_LLD.m_VER200.m_DEVICEABILITY_VER200.ButtonFunctionNumber;
            }
            return m_MaxButton;
        }
        /// <summary>
        /// Releases the designer component container before the base Form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
