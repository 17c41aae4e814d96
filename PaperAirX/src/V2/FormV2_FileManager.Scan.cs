/*
 * Starts scans and opens the profile manager for a connected scanner, then shows the folder the
 * results went to. Every path first calls SelectModelProfile, which finds or creates the device's
 * model profile and stores its index in JsonData.UserProfile.Select. ScanWithProfile reads the
 * profile at that index, so the selection must be made before it is called. During a scan,
 * StartScan2 runs on a worker thread while a modal progress window holds the UI thread, and the
 * device's m_Scanning flag stops a second scan of the same device from starting. Afterwards
 * ShowScannedFolder makes the profile's output folder the active tree node and rebuilds the tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using LibMyType;
using LibScanner;
using Newtonsoft.Json;

namespace PaperAirX.V2
{
    public partial class FormV2_FileManager : Form
    {
        /// <summary>
        /// Opens the profile manager for the quick-scan device, or the first ready one.
        /// </summary>
        private void RunScan()
        {
            List<string> m_KeyString = QuickSearchDevice();
            if (m_KeyString.Count == 0)
            {
                MessageBox.Show(MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Can not find the scanner."));
                return;
            }
            // A device chosen earlier in lb0 is used only while it is still in the ready list;
            // otherwise the first ready device is taken.
            if ((lb0.Tag != null) && m_KeyString.Contains(lb0.Tag.ToString()))
            {
                OpenProfileManager(lb0.Tag.ToString());
            }
            else
            {
                OpenProfileManager(m_KeyString[0]);
            }
        }

        private void SetupQuickScan(string m_KeyString)
        {
            OpenProfileManager(m_KeyString);
        }

        /// <summary>
        /// The profile manager of the device m_KeyString; after a scan the list shows the folder
        /// scanned into, after a profile change it is read again.
        /// </summary>
        private void OpenProfileManager(string m_KeyString)
        {
            LibMyType.LogWriter.LogWrite($"<= {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
            SelectModelProfile(m_KeyString);
            FormV2_ProfileManager m_FormV2_ProfileManager = new FormV2_ProfileManager();
            m_FormV2_ProfileManager.m_Scanner = m_Scanner;
            m_FormV2_ProfileManager.m_SelectKeyString = m_KeyString;
            m_FormV2_ProfileManager.m_My24ImageList = m_My24ImageList;
            m_FormV2_ProfileManager.m_MySmallFormatImageList = m_MySmallFormatImageList;
            m_FormV2_ProfileManager.ShowDialog(this);
            // A scan made from the profile manager takes precedence, because ShowScannedFolder
            // rebuilds the tree anyway; the plain refresh is needed only when no scan ran but the
            // profiles changed.
            if (m_FormV2_ProfileManager.m_UpdateSearchData > 0)
            {
                ShowScannedFolder(m_FormV2_ProfileManager.m_ScanJsonProfileItem);
            }
            else if (m_FormV2_ProfileManager.m_UpdateFileManagerUI)
            {
                UpdateTreeViewData();
            }
            LibMyType.LogWriter.LogWrite($"=> {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
        }

        /// <summary>
        /// Scans with the device's quick-scan profile, its "default" one.
        /// </summary>
        private void RunQuickScan(string m_KeyString)
        {
            int m_Select = SelectModelProfile(m_KeyString);
            // Type is compared in lower case, so "Default" or "DEFAULT" also match; Find returns
            // the first such item, or null when there is none.
            ScanWithProfile(m_KeyString, JsonData.UserProfile.ModelProfile[m_Select].Items.Find(x => x.Type.ToLower() == "default"));
        }

        /// <summary>
        /// A scanner button: scans with the profile of that device bound to the button.
        /// </summary>
        private void StartStiScan(string m_ModelName, string m_ModelSN, int m_ButtonNumber)
        {
            // The event is ignored unless the named device is listed and its serial number matches
            // the one in the event, so a press on another unit of the same model does not scan
            // with this entry.
            if (!m_Scanner.m_ScannerList.ContainsKey(m_ModelName) || m_Scanner.m_ScannerList[m_ModelName].m_STATUS.m_SN != m_ModelSN)
            {
                return;
            }
            int m_Select = SelectModelProfile(m_ModelName);
            // ButtonNumber is stored as text, so button 2 matches the string "2"; when no profile
            // is bound to the button, nothing happens.
            JsonProfileItem m_JsonProfileItem = JsonData.UserProfile.ModelProfile[m_Select].Items.Find(x => x.ButtonNumber == m_ButtonNumber.ToString());
            if (m_JsonProfileItem != null)
            {
                ScanWithProfile(m_ModelName, m_JsonProfileItem);
            }
        }

        /// <summary>
        /// Makes the device's model profile the selected one, giving a device seen for the first
        /// time its default profiles.
        /// </summary>
        private int SelectModelProfile(string m_KeyString)
        {
            ScannerInfo m_ScannerInfo = m_Scanner.m_ScannerList[m_KeyString];
            int m_Index = CheckUserProfileIndex(m_ScannerInfo, m_ScannerInfo.m_STATUS.m_Model, m_ScannerInfo.m_STATUS.m_SN);
            if (m_Index == -1)
            {
                LoadUserProfileData(m_ScannerInfo, m_ScannerInfo.m_STATUS.m_Model, m_ScannerInfo.m_STATUS.m_SN);
                // The new index is taken as the last entry of ModelProfile, so this relies on the
                // profile just loaded being appended at the end.
                m_Index = JsonData.UserProfile.ModelProfile.Count - 1;
            }
            // Select is shared state: ScanWithProfile reads the model profile through it, not
            // through the index returned here.
            JsonData.UserProfile.Select = m_Index;
            return m_Index;
        }

        /// <summary>
        /// The scan the profile manager starts, without asking: the progress window stays until
        /// the scan ends, then come the plug-ins' report and the folder scanned into.
        /// </summary>
        private void ScanWithProfile(string m_KeyString, JsonProfileItem m_JsonProfileItem)
        {
            ScannerInfo m_ScannerInfo = m_Scanner.m_ScannerList[m_KeyString];
            // The flag is set on this thread before the worker starts, so a second call for the
            // same device while the progress window is open returns here.
            if (m_ScannerInfo.m_STATUS.m_Scanning)
            {
                return;
            }
            JsonMyScanProfile m_JsonMyScanProfile = new JsonMyScanProfile();
            m_JsonMyScanProfile.m_JsonSetting = JsonData.Setting;
            m_JsonMyScanProfile.m_JsonModelProfile = JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select];
            m_JsonMyScanProfile.m_JsonUserDocument = JsonData.UserDocument;
            m_JsonMyScanProfile.m_RandomCode = m_JsonProfileItem.RandomCode;
            m_JsonMyScanProfile.m_APID = JsonData.Config.APID;
            m_JsonMyScanProfile.m_JsonUserPlugin = JsonData.UserPlugin;
            m_JsonMyScanProfile.m_ImageList = m_MySmallFormatImageList;
            m_JsonMyScanProfile.m_JsonEndScanReport = new JsonEndScanReport();
            m_JsonMyScanProfile.m_ExInformationJson = new LibMyType.MyType.JsonExInformation();
            m_JsonMyScanProfile.m_ExInformationJson.ThumbnailWidth = JsonData.Setting.LvThumbnailWidth;
            m_JsonMyScanProfile.m_ExInformationJson.ThumbnailHeight = JsonData.Setting.LvThumbnailHeight;
            m_JsonMyScanProfile.m_ExInformationJson.REG_DeviceID = m_ScannerInfo.m_REG.DeviceID;
            // Both flags are set before the thread starts; when StartScan2 returns, the worker
            // clears only the device flag.
            m_ScannerInfo.m_STATUS.m_Scanning = true;
            MyPublic.m_Scanning = true;
            Thread m_ScanThread = new Thread(() =>
            {
                MyPublic.StartScan2(ref m_JsonMyScanProfile);
                m_ScannerInfo.m_STATUS.m_Scanning = false;
            });
            m_ScanThread.Start();

            FormV2_ScanInfo m_FormV2_ScanInfo = new FormV2_ScanInfo();
            m_FormV2_ScanInfo.m_JsonProfileItem = m_JsonProfileItem;
            m_FormV2_ScanInfo.ShowDialog(this);
            // ShowDialog blocks until the progress window closes, and Join then waits for the
            // worker, so the report below is read only after the scan has ended.
            m_ScanThread.Join();
            if (m_JsonMyScanProfile.m_ScanReportJson.PluginItems.Count > 0)
            {
                FormV2_PluginReport m_FormV2_PluginReport = new FormV2_PluginReport();
                m_FormV2_PluginReport.m_ScanReportJson = m_JsonMyScanProfile.m_ScanReportJson;
                m_FormV2_PluginReport.ShowDialog(this);
            }
            ShowScannedFolder(m_JsonProfileItem);
        }

        /// <summary>
        /// Reads the folder tree again with the profile's folder active, which lists it.
        /// </summary>
        private void ShowScannedFolder(JsonProfileItem m_JsonProfileItem)
        {
            // TreeActive holds a JSON path into the user document; UpdateTreeViewData selects the
            // node at that path after it rebuilds the tree.
            JsonData.UserDocument.TreeActive = m_JsonProfileItem.BaseSetting.OutputPathJsonItem;
            UpdateTreeViewData();
        }
    }
}
