/*
 * Writes tagged log lines to the shared Logger only when a per-user registry setting allows
 * plain-text output. The first call that finds a subkey under the app's registry path reads its
 * "encrypt" value and caches the decision in a static field for the whole process. If no subkey
 * exists, the state stays undecided, the lookup runs again on every call, and nothing is logged.
 * Every exception inside is swallowed, so logging never throws into the caller.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

using SmartSwitchApp.Core.Utils;
using SmartSwitchApp.Core.Utils.Logger;

#pragma warning disable CS0414
#pragma warning disable CS0169
#pragma warning disable CS0649
namespace SmartSwitchApp.Core.FUS
{
    [SupportedOSPlatform("windows")]
    internal class FUSBase
    {
        public FUSBase()
        {

        }

        ~FUSBase()
        {
        }

        public void FUSLoger(string message = "", [CallerMemberName] string function = "", [CallerLineNumber] int linenumber = 0)
        {
            try
            {
                string strLog = $"NativeFUS(Kies3) [{function} - ({linenumber})] {message}";
                if (m_nEncryptStatus == ENCRYT_STATE.NONE_STATE)
                {
                    IEnumerable<Microsoft.Win32.RegistryKey>? subKeys = RegistryHelper.EnumSubKeys(Microsoft.Win32.Registry.CurrentUser, @"Software\Quavilor\SmartSwitchPCApp");
                    if (subKeys != null && subKeys.Count() > 0)
                    {
                        // Only the first enumerated subkey is consulted, even when several exist.
                        string encryptMode = (string)RegistryHelper.GetValue(subKeys.ElementAt(0), "encrypt");
                        if (encryptMode?.Length > 0)
                        {
                            // The comparison ignores case, so "false" or "False" also enable plain
                            // logging; any other non-empty value counts as encrypted.
                            if (encryptMode.ToUpper() == "FALSE")
                            {
                                m_nEncryptStatus = ENCRYT_STATE.PRINT_DECRYPTED_LOG;
                            }
                            else
                            {
                                m_nEncryptStatus = ENCRYT_STATE.PRINT_ENCRYPTED_LOG;
                            }

                        }
                        else
                        {
                            // An empty or missing value also counts as encrypted, which means
                            // logging stays off.
                            m_nEncryptStatus = ENCRYT_STATE.PRINT_ENCRYPTED_LOG;
                        }
                    }

                }

                // Only the plain-text state writes anything; the encrypted and undecided states
                // drop the line.
                if (m_nEncryptStatus == ENCRYT_STATE.PRINT_DECRYPTED_LOG)
                    Logger.Instance.LogMessage(strLog);
            }
            catch { }
        }

        /// <summary>
        /// Static, so the cached decision is shared by all instances and is never re-read once it
        /// is set.
        /// </summary>
        private static ENCRYT_STATE m_nEncryptStatus = ENCRYT_STATE.NONE_STATE;

    }
}
