/*
 * Reads the installed USB driver version from the local-machine registry and decides whether the
 * driver needs installing. It must be installed when no version is found or when the found version
 * is below 1.9.0. IsNeedInstallUSBDriver resets IsFirstUSBDriverInstall and then sets it to true
 * in both of those cases, so the flag reflects only the latest check.
 */
using System;
using Microsoft.Win32;

namespace SmartSwitchApp.Core.Utils
{
    public static class USBDriverHelper
    {
        public static bool IsFirstUSBDriverInstall = false;

        private static bool CheckInstalledUSBDriver(out string version)
        {
            // The value "0" means not installed, and it is also what the method returns on
            // non-Windows systems.
            version = "0";

            if (OperatingSystem.IsWindows() == false)
                return false;

            // Opens the 64-bit registry view on a 64-bit OS and the 32-bit view otherwise.
            using (var localMachineSK = Environment.Is64BitOperatingSystem ? RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64) : RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                var installDriverSK = localMachineSK.OpenSubKey(@"SOFTWARE\Quavilor\USB_DRIVER\{D0795B21-0CDA-4a92-AB9E-6E92D8111E44}");
                if (installDriverSK != null)
                {
                    object verObj = RegistryHelper.GetValue(installDriverSK, "Version");
                    if (verObj != null)
                    {
                        version = verObj.ToString();
                    }
                    installDriverSK.Dispose();
                }
            }

            // A stored Version of exactly "0" is treated the same as a missing key.
            return version != "0";
        }

        public static bool IsNeedInstallUSBDriver()
        {
            IsFirstUSBDriverInstall = false;

            string curVerStr = "0";
            if (CheckInstalledUSBDriver(out curVerStr) == false)
            {
                IsFirstUSBDriverInstall = true;
                return true;
            }

            // The version string is expected to have at least three dot-separated integers. Fewer
            // parts, or a non-numeric part, make indexing or int.Parse throw.
            var verStr = curVerStr.Split('.');
            var v1 = int.Parse(verStr[0]);
            var v2 = int.Parse(verStr[1]);
            var v3 = int.Parse(verStr[2]);

            // 1.9.0
            var rv1 = 1;
            var rv2 = 9;
            var rv3 = 0;

            // Compares part by part. Version 1.8.12 stops at 8 < 9 and returns true, while 2.0.0
            // and 1.9.0 both return false.
            if (v1 < rv1 || (v1 == rv1 && v2 < rv2) || (v1 == rv1 && v2 == rv2 && v3 < rv3))
            {
                IsFirstUSBDriverInstall = true;
                return true;
            }

            return false;
        }
    }
}
