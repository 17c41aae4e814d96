/*
 * Keeps a dictionary of scanners, built by a fixed chain of CPublic calls, and refreshes it when
 * Windows reports a device configuration change. The constructor makes sure the Winmgmt service is
 * running and starts a WMI watcher whose events run HandleEvent; Free stops and detaches that
 * watcher. GetScannerList and HandleEvent both rewrite m_ScannerList under the same two locks,
 * taken in the same order. Once IsReadyClose is set, neither of them finishes its work. The two
 * delegates carry debug text and change notices back to the caller.
 */
namespace LibScanner
{
    using System;
    using System.Threading;
    using LibMyType;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using System.ServiceProcess;
    using System.Management;



    // 處理USB外接設備掛入與退出管理
    public class Scanner : ScannerBase
    {
        /// <summary>
        /// Static, so it serializes list work across every Scanner instance, not just this one; in
        /// both uses it is taken before m_LockWork.
        /// </summary>
        private static object _GetScannerListLock = new object();

        /// <summary>
        /// 委派函數宣告 - 讓GUI也可以通知
        /// </summary>
        /// <param name="m_MsgStr"></param>
        public delegate void ScannerDebugEvent(
            string m_MsgStr);

        /// <summary>
        /// 委派函數宣告 - 讓GUI也可以通知
        /// </summary>
        /// <param name="m_MsgStr"></param>
        public delegate void UsbDeviceChangeEvent(
            string m_MsgStr,
            string m_DeviceChangeKeyStr);


        //--------------------------------------------
        // USB 偵側
        //--------------------------------------------
        public uint APID = 7890;                        // 固定應用程式ID
        /// <summary>
        /// When true, GetScannerList and HandleEvent send text through ScannerDebugCallback.
        /// </summary>
        public bool m_LogMode = false;
        private object m_LockWork = new Object();

        /// <summary>
        /// Public and reassigned to a new dictionary by GetScannerList, so a reference read earlier
        /// keeps pointing at the old one.
        /// </summary>
        public Dictionary<string, ScannerInfo> m_ScannerList =
            new Dictionary<string, ScannerInfo>();

        /// <summary>
        /// True from the start of GetScannerList until it returns, including its early return on
        /// close.
        /// </summary>
        public bool IsBusy = false;
        /// <summary>
        /// Checked inside the locks: once set, GetScannerList returns without rebuilding, and
        /// HandleEvent skips the boot-status update and the notification.
        /// </summary>
        public bool IsReadyClose = false;

        /// <summary>
        /// Invoked only after CheckDevIsChangeAndReLoad reports a change, and it receives the
        /// change key string.
        /// </summary>
        public UsbDeviceChangeEvent ScannerCallback;         // 建立委派函數元件
        public ScannerDebugEvent ScannerDebugCallback;       // 建立委派函數元件


        //------------- mscoree Winmgmt  20190326 Widows service
        public ManagementEventWatcher watcher;
        public WqlEventQuery query;       // 掃描器運作中，若有增減線則一律觸發

        //----------------------------------------------------------------

        /// <summary>
        /// 建構子
        /// </summary>
        public Scanner()
        {
            // The subscription starts here, so HandleEvent can run before the caller has assigned
            // either delegate.
            Init();
        }

        /// <summary>
        /// 解構子
        /// </summary>
        ~Scanner()
        {
        }


        /// <summary>
        /// 釋放
        /// </summary>
        public void Free()
        {
            // Stops delivery first, then detaches the handler. A delegate newly built for
            // HandleEvent compares equal to the attached one, so the removal takes effect.
            if (watcher != null)
            {
                watcher.Stop();
                watcher.EventArrived -= new EventArrivedEventHandler(HandleEvent);
                watcher.Dispose();
            }
        }

        /// <summary>
        /// 取得最新的USB掃描器清單
        /// </summary>
        public void GetScannerList()
        {
            LogWriter.LogWrite(
                string.Format("<= {0}.{1}",
                System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName,
                System.Reflection.MethodInfo.GetCurrentMethod().Name));

            // Set before waiting on the locks, so a caller can see that a rebuild is pending or
            // running.
            IsBusy = true;

            lock (_GetScannerListLock)
            {
                lock (m_LockWork)
                {
                    // Close has been requested, so the method leaves without touching the list.
                    if (IsReadyClose)
                    {
                        IsBusy = false;
                        return;
                    }

                    // Each rebuild starts from a new, empty dictionary rather than the previous
                    // contents.
                    m_ScannerList = new Dictionary<string, ScannerInfo>();

                    //--------------------------
                    // 取得掃描器清單基本資料
                    //--------------------------
                    LogWriter.LogWrite("<- GetRegScannerList()");
                    // The steps run in this order: registry list, instance info, boot status, then
                    // JSON data, all writing into the same dictionary passed by ref.
                    CPublic.GetRegScannerList(
                        ref m_ScannerList);
                    LogWriter.LogWrite("-> GetRegScannerList()");


                    //--------------------------
                    // 取得優先權資訊
                    //--------------------------
                    LogWriter.LogWrite("<- GetInstInfo()");
                    CPublic.GetInstInfo(
                        ref m_ScannerList);
                    LogWriter.LogWrite("-> GetInstInfo()");


                    //------------------------------------------------
                    // 處理主副權狀態
                    //------------------------------------------------
                    LogWriter.LogWrite("<- UpdateDeviceBootStatus()");
                    // Passes an empty change key here, whereas HandleEvent passes the key reported
                    // for the changed device.
                    CPublic.UpdateDeviceBootStatus(
                        ref m_ScannerList,
                        "");
                    LogWriter.LogWrite("-> UpdateDeviceBootStatus()");


                    //-------------------------
                    // 到JSON中取出其他屬性
                    //-------------------------
                    LogWriter.LogWrite("<- ReadScannerData()");
                    CPublic.ReadScannerData(
                        ref m_ScannerList);
                    LogWriter.LogWrite("-> ReadScannerData()");




                    // Sends one debug callback for each scanner key.
                    if (m_LogMode == true)
                    {
                        foreach (KeyValuePair<string, ScannerInfo> item in m_ScannerList)
                        {
                            ScannerDebugCallback(item.Key);
                        }
                    }
                }
            }

            IsBusy = false;

            LogWriter.LogWrite(
                   string.Format("=> {0}.{1}",
                       System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.FullName,
                       System.Reflection.MethodInfo.GetCurrentMethod().Name));
        }


        private void Init()
        {
            //---------- Win32_DeviceChangeEvent mscoree Winmgmt  20190326 Widows service

            ServiceController sc = new ServiceController("Winmgmt");

            // If Winmgmt is not running, start it and block for up to 30 seconds; WaitForStatus
            // throws a timeout exception if the service still is not running by then.
            if (sc.Status != ServiceControllerStatus.Running)
            {

                TimeSpan timeout =
                TimeSpan.FromMilliseconds(30000);
                sc.Start();
                sc.WaitForStatus(ServiceControllerStatus.Running, timeout);

            }
            sc.Dispose();

            // Matches every Win32_DeviceChangeEvent, whatever the device.
            query = new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent");
            watcher = new ManagementEventWatcher();
            watcher.EventArrived += new EventArrivedEventHandler(HandleEvent);
            watcher.Query = query;
            watcher.Start();
        }

        private void HandleEvent(object sender, EventArrivedEventArgs e)
        {
            string m_DeviceChangeKeyStr = "";
            // The code below maps these values as 1 configuration changed, 2 arrival, 3 removal
            // and 4 docking.
            int EventType = int.Parse(e.NewEvent.GetPropertyValue("EventType").ToString());


            if (m_LogMode == true)
            {
                string m_Str;
                m_Str = "Win32_DeviceChangeEvent: ";
                switch (EventType)
                {
                    case 1:
                        m_Str += "Configuration Changed";
                        break;
                    case 2:
                        m_Str += "Device Arrival";
                        break;
                    case 3:
                        m_Str += "Device Removal";
                        break;
                    case 4:
                        m_Str += "Docking";
                        break;
                    default:
                        m_Str += "Unknown event type!";
                        break;
                }
                this.ScannerDebugCallback(m_Str);
            }

            // Only type 1 goes on to the reload; arrival, removal, docking and unknown types end
            // here.
            switch (EventType)
            {
                case 1:
                    break;
                case 2:
                    return;
                case 3:
                    return;
                case 4:
                    return;
                default:
                    // unknown event type
                    return;
            }

            // With no listener assigned, the whole reload is skipped.
            if (this.ScannerCallback != null)
            {
                // Waits one second on the event thread before reading device state.
                Thread.Sleep(1000);

                // The same locks as GetScannerList, so the list is never changed by both at once.
                lock (_GetScannerListLock)
                {
                    lock (m_LockWork)
                    {
                        // 是否變更..
                        CPublic.GetRegScannerList(ref m_ScannerList);
                        // Before the change check, only the registry list and instance info are
                        // refreshed, not the JSON data read by GetScannerList.
                        CPublic.GetInstInfo(ref m_ScannerList);


                        // The key string, passed by ref, is what later goes to
                        // UpdateDeviceBootStatus and to ScannerCallback.
                        if (CPublic.CheckDevIsChangeAndReLoad(m_ScannerList, ref m_DeviceChangeKeyStr))
                        {
                            // 判斷是否為正常結束
                            if (IsReadyClose == true)
                            {
                                // Returning from inside the lock blocks still releases both locks.
                                return;
                            }

                            //---------------------
                            // 處理主副權狀態
                            //---------------------
                            CPublic.UpdateDeviceBootStatus(
                                ref m_ScannerList,
                                m_DeviceChangeKeyStr);

                            // 通知掃描器資訊已變更
                            ScannerCallback("Update Scanner Information.", m_DeviceChangeKeyStr);
                        }
                    }
                }
            }
        }
    }
}
