// Setup step of the stand-in scanner (stubs/native/avscanner.c, built to libavscanner.so): writes the
// registry entries that installing a scanner leaves on Windows, which LibScanner reads: the device's
// still-image class key (naming its driver in DRIVERPATH) and the Uninstall entry of the driver.
// By hand:  mono ScannerSetup.exe [driver path]   (default: libavscanner.so beside ScannerSetup.exe)
using System;
using System.IO;
using Microsoft.Win32;

namespace ScannerSetup
{
    public static class Program
    {
        public const string DriverDesc = "AV Stand-in Scanner";
        private const string ClassKey = @"SYSTEM\CurrentControlSet\Control\Class\{6bdd1fc6-810f-11d0-bec7-08002be2092f}\0000";
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\AVStandInScanner";

        public static void Main(string[] args)
        {
            string driverPath = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libavscanner.so"));
            Install(driverPath);
            Console.WriteLine("Stand-in scanner \"" + DriverDesc + "\" installed, driver " + driverPath);
        }

        public static void Install(string driverPath)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ClassKey))
            {
                key.SetValue("DriverDesc", DriverDesc);
                key.SetValue("FriendlyName", DriverDesc);
                key.SetValue("DeviceID", @"USB\VID_1234&PID_5678\AVS0001234");
                key.SetValue("DRIVERPATH", driverPath);
                key.SetValue("Vendor", "Stand-in");
                key.SetValue("SubClass", "StillImage");
                key.SetValue("DriverVersion", "1.0.0.0");
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(UninstallKey))
            {
                key.SetValue("DisplayName", DriverDesc + " Driver");
                key.SetValue("DisplayVersion", "1.0.0");
                key.SetValue("Publisher", "Stand-in");
                key.SetValue("InstallLocation", Path.GetDirectoryName(driverPath));
            }
        }
    }
}
