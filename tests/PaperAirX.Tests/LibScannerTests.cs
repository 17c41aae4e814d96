using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Management;
using LibScanner;
using Xunit;
using static LibMyType.MyType;

namespace PaperAirX.Tests
{
    // The stand-in scanner (stubs/native/avscanner.c), registered by stubs/ScannerSetup.
    public class LibScannerTests : IDisposable
    {
        private const string Model = "AV Stand-in Scanner", Serial = "AVS0001234";
        /// <summary>
        /// The driver library is taken from beside the test assembly.
        /// </summary>
        private readonly string m_Driver = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libavscanner.so");
        private readonly string m_Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public LibScannerTests()
        {
            // Runs before every test, since xUnit builds a new instance for each.
            ScannerSetup.Program.Install(m_Driver);
        }

        public void Dispose()
        {
            Directory.Delete(m_Dir, true);
        }

        [Fact]
        public void GetScannerListListsTheInstalledScanner()
        {
            Scanner scanner = new Scanner();
            scanner.GetScannerList();
            // The list read before Free is still read after it.
            scanner.Free();

            // The list is keyed by the driver description.
            ScannerInfo info = scanner.m_ScannerList[ScannerSetup.Program.DriverDesc];
            Assert.Equal(Model, info.m_STATUS.m_Model);
            Assert.Equal(Serial, info.m_STATUS.m_SN);
            // Protocol 200 goes with the VER200 ability block checked next.
            Assert.Equal(200u, info.m_STATUS.m_DriverProtocolVer);
            Assert.Equal(4, info.m_LLD.m_VER200.m_DEVICEABILITY_VER200.ButtonFunctionNumber);
            Assert.True(info.m_LLD.m_Ready);
            Assert.Equal(1, info.m_STATUS.m_Boot);
            Assert.Equal(ScannerSetup.Program.DriverDesc + " Driver", info.m_InstInfo.DisplayName);
        }

        [Fact]
        public void ScanReturnsOneImageFilePerPageInTheFeeder()
        {
            string feeder = Directory.CreateDirectory(Path.Combine(m_Dir, "feeder")).FullName;
            for (int i = 1; i <= 2; i++)
            {
                // Pages 40 and 80 pixels wide, so the two files differ and their order can be
                // checked.
                using (Bitmap page = new Bitmap(40 * i, 60))
                {
                    page.Save(Path.Combine(feeder, "page" + i + ".jpg"), ImageFormat.Jpeg);
                }
            }
            // The driver reads its pages from this folder.
            Environment.SetEnvironmentVariable("AVSCANNER_FEEDER", feeder);
            JsonScanProfile profile = new JsonScanProfile { APID = "5566", DriverFilePath = m_Driver, ScanPoolPath = Path.Combine(m_Dir, "pool") };

            List<string> pages = new ScannerEx().Scan(ref profile);

            Assert.Equal(2, pages.Count);
            // Page 2 comes back byte for byte, in feeder order.
            Assert.Equal(File.ReadAllBytes(Path.Combine(feeder, "page2.jpg")), File.ReadAllBytes(pages[1]));
            Assert.Equal(0, profile.LastErrorCode);
        }

        [Fact]
        public void WriteLCDReachesTheDriverOfTheScannerWithThatSerial()
        {
            string image = Path.Combine(m_Dir, "button.png");
            using (Bitmap red = new Bitmap(16, 16))
            {
                using (Graphics g = Graphics.FromImage(red))
                {
                    g.Clear(Color.Red);
                }
                red.Save(image, ImageFormat.Png);
            }
            // The driver writes what it would show into this folder as button<ID>.raw.
            Environment.SetEnvironmentVariable("AVSCANNER_LCD", m_Dir);
            JsonLCDInfo lcd = new JsonLCDInfo { APID = "5566", DriverFilePath = m_Driver, DeviceSN = Serial };
            lcd.DeviceLCDInfo = new JsonDeviceLCDInfo { Mode = 1, Width = 4, Length = 2 };
            lcd.Items.Add(new JsonLCDInfoItem { ButtonID = 2, ImageFile = image });

            Assert.True(new ScannerEx().WriteLCD(lcd));
            byte[] shown = File.ReadAllBytes(Path.Combine(m_Dir, "button2.raw"));
            // A 3-byte header, then the 4 × 2 LCD pixels at 3 bytes each: 3 + 24 = 27 bytes.
            Assert.Equal(3 + 4 * 2 * 3, shown.Length);
            // The first pixel after the header is red, in R, G, B order.
            Assert.Equal(new byte[] { 255, 0, 0 }, new[] { shown[3], shown[4], shown[5] });

            lcd.DeviceSN = "OTHER";
            // No scanner has this serial, so nothing is written and the call fails.
            Assert.False(new ScannerEx().WriteLCD(lcd));
        }

        [Fact]
        public void DeviceChangeRereadsTheListAndCallsBackWithTheChangedKey()
        {
            // Starts unplugged, so the first read shows the scanner not ready.
            Environment.SetEnvironmentVariable("AVSCANNER_UNPLUGGED", "1");
            try
            {
                Scanner scanner = new Scanner();
                scanner.GetScannerList();
                Assert.False(scanner.m_ScannerList[ScannerSetup.Program.DriverDesc].m_LLD.m_Ready);
                string changedKey = null;
                scanner.ScannerCallback = (msg, key) => changedKey = key;

                // Cleared before the event is raised so that the reread finds the scanner ready.
                Environment.SetEnvironmentVariable("AVSCANNER_UNPLUGGED", null);
                scanner.watcher.RaiseEventArrived(new ManagementBaseObject(new Dictionary<string, object> { { "EventType", (ushort)1 } }));
                scanner.Free();

                Assert.Equal(ScannerSetup.Program.DriverDesc, changedKey);
                Assert.True(scanner.m_ScannerList[changedKey].m_LLD.m_Ready);
                Assert.Equal(Model, scanner.m_ScannerList[changedKey].m_STATUS.m_Model);
            }
            finally
            {
                // Cleared again even on failure, so later tests do not see an unplugged scanner.
                Environment.SetEnvironmentVariable("AVSCANNER_UNPLUGGED", null);
            }
        }
    }
}
