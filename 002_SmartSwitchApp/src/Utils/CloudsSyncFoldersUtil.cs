/*
 * Finds the local folders of cloud storage clients and checks whether the current user may write
 * to a folder. GetListFolder asks each provider in turn, OneDrive, then Dropbox, then Google
 * Drive, and adds every path it finds. The Google Drive check always reports nothing, so the list
 * holds at most two entries. HasPermission works on its own and does not use the lookup.
 */
using Microsoft.UI.Xaml;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SmartSwitchApp.Core;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using Windows.System;

namespace SmartSwitchApp.Utils
{
    internal class CloudsSyncFoldersUtil
    {
        public static List<string> GetListFolder()
        {
            var list = new List<string>();
            if (IsOneDriveExist(out var path))
            {
                list.Add(path);
            }
            if (IsDropBoxExist(out path))
            {
                list.Add(path); 
            }
            if (IsGoogleDriveExist(out path))
            {
                list.Add(path); 
            }
            return list;
        }

        #region OneDrive
        /// <summary>
        /// Tries four registry locations in order, and moves to the next one whenever the value is
        /// missing or names a folder that does not exist.
        /// </summary>
        private static bool IsOneDriveExist(out string path)
        {
            // Win 10
            path = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\OneDrive", "UserFolder", null) as string;
            // Win 8 set
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                path = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\SkyDrive", "UserFolder", null) as string;
            }
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path)) // Win 10 business
            {
                path = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\CurrentVersion\\OneDrive", "UserFolder", null) as string;
            }
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                path = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\CurrentVersion\\SkyDrive", "UserFolder", null) as string;
            }
            // Clears a last path that points nowhere, so a false result always comes with an empty
            // path.
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                path = string.Empty;
            }
            return !string.IsNullOrEmpty(path);
        }
        #endregion

        #region DropBoxInfo
        private static bool IsDropBoxExist(out string path)
        {
            path = string.Empty;
            // Dropbox's info.json is looked for under the local application data folder first,
            // then under the roaming one.
            string localInfo = Path.Combine(System.Environment.GetEnvironmentVariable("LocalAppData"), @"Dropbox\info.json");
            if (!File.Exists(localInfo))
            {
                localInfo = Path.Combine(System.Environment.GetEnvironmentVariable("AppData"), @"Dropbox\info.json");
            }

            if (File.Exists(localInfo))
            {
                // Unreadable or malformed JSON is swallowed and leaves path empty. Only
                // personal.path is read, so {"personal":{"path":"D:\\Dropbox"}} yields D:\Dropbox.
                // Unlike the OneDrive check, this one does not test whether the folder exists.
                try
                {
                    var jsonObj = JObject.Parse(File.ReadAllText(localInfo));
                    if (jsonObj != null && jsonObj.ContainsKey("personal"))
                    {
                        var info = jsonObj["personal"] as JObject;
                        if (info != null && info.ContainsKey("path"))
                        {
                            path = info["path"]?.ToString() ?? string.Empty;
                        }
                    }
                }
                catch { }
            }
            return !string.IsNullOrEmpty(path);
        }
        #endregion

        #region GoogleDrive
        private static bool IsGoogleDriveExist(out string path)
        {
            path = string.Empty;
            return false;
        }
        #endregion

        /// <summary>
        /// Walks both explicit and inherited ACL rules and returns true at the first Allow rule
        /// that targets the current user or one of their groups and carries every Write bit. Modify
        /// or FullControl qualify, while a rule with only WriteData does not. Any exception, such
        /// as a missing folder, yields false.
        /// </summary>
        public static bool HasPermission(string folderPath)
        {
            try
            {
                var directoryInfo = new DirectoryInfo(folderPath);
                DirectorySecurity security = directoryInfo.GetAccessControl();
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);

                foreach (FileSystemAccessRule rule in security.GetAccessRules(true, true, typeof(SecurityIdentifier)))
                {

                    // The cast holds because the rules were requested with SecurityIdentifier
                    // references.
                    if (identity.User.Equals(rule.IdentityReference) || principal.IsInRole((SecurityIdentifier)rule.IdentityReference))
                    {
                        if ((rule.FileSystemRights & FileSystemRights.Write) == FileSystemRights.Write)
                        {
                            if (rule.AccessControlType == AccessControlType.Allow)
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            catch {
                return false;
            }
        }
    }
}
