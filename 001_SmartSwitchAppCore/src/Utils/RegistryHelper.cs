/*
 * Extension and helper methods over Microsoft.Win32.RegistryKey for listing subkey names, opening
 * subkeys, reading and writing values, and copying values into an object's matching properties.
 * Most methods accept a null key and then return null or do nothing, and the value readers return
 * null when reading fails. The class also declares RegNotifyChangeKeyValue for watching a key for
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Microsoft.Win32;

namespace SmartSwitchApp.Core.Utils;

[SupportedOSPlatform("windows")]
public static class RegistryHelper
{
    [Flags]
    public enum REG_NOTIFY_CHANGE : uint
    {
        NAME = 0x1,
        ATTRIBUTES = 0x2,
        LAST_SET = 0x4,
        SECURITY = 0x8
    }

    /// <summary>
    /// The notifyFilter flags can be combined, for example NAME | LAST_SET.
    /// </summary>
    [DllImport("Advapi32.dll")]
    public static extern int RegNotifyChangeKeyValue(IntPtr hKey, bool watchSubtree, REG_NOTIFY_CHANGE notifyFilter, IntPtr hEvent, bool asynchronous);

    public static IEnumerable<string> EnumRegKey(this RegistryKey root, string keyName, bool writable = false)
    {
        // Returns null when the subkey does not exist or root is null.
        using var regKey = root?.OpenSubKey(keyName, writable);
        var result = regKey?.GetSubKeyNames();
        regKey?.Close();
        return result;
    }

    public static IEnumerable<RegistryKey> EnumSubKeys(this RegistryKey rootKey, string nodeName)
    {
        // Runs lazily. The intermediate key is disposed when the enumeration finishes or is
        // disposed, and the caller owns and must dispose each yielded subkey.
        using var midKey = rootKey?.OpenSubKey(nodeName);
        if (midKey == null)
            yield break;
        foreach (var nodeKey in midKey.GetSubKeyNames())
            yield return midKey.OpenSubKey(nodeKey);
    }

    public static object GetValue(RegistryKey sk, string name)
    {
        try
        {
            // Any exception while reading is swallowed and gives null.
            return sk?.GetValue(name);
        }
        catch
        {
            return default;
        }
    }

    public static void SetValue(RegistryKey sk, string name, object value)
    {
        sk?.SetValue(name, value);
    }

    public static T GetValue<T>(RegistryKey sk, string name) where T : class
    {
        try
        {
            // Gives null as well when the stored value is not of type T.
            return sk?.GetValue(name) as T;
        }
        catch
        {
            return default;
        }
    }

    public static T Pluck<T>(this RegistryKey sk, string propertyName) where T : class
    {
        return GetValue<T>(sk, propertyName);
    }

    public static T GetPropertiesFrom<T, TData>(this T obj, RegistryKey sk, RegistryValueKind valueKind, bool ignoreLoadingException = true)
    {
        var skvn = sk?.GetValueNames();
        // Only properties with a getter are chosen, and only those whose name is a value name of
        // sk stored with the requested valueKind.
        foreach (var name in obj.GetType().GetProperties().Where(pi => pi.GetGetMethod() != null && skvn.Contains(pi.Name) && sk?.GetValueKind(pi.Name) == valueKind).Select(pi => pi.Name))
            try
            {
                var prop = obj.GetType().GetProperty(name);

                // The property is set only when its type's full name equals TData's. A cast
                // failure is swallowed unless ignoreLoadingException is false.
                if (prop != null && prop.PropertyType.FullName == typeof(TData).FullName) prop.SetValue(obj, (TData)sk?.GetValue(name));
            }
            catch (Exception)
            {
                if (!ignoreLoadingException) throw;
            }

        return obj;
    }
}
