/*
 * Count and pointer that together describe a native array of numOfFields field entries.
 */
using System;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models.OutlookSync
{
    public struct SyncItemFieldsWrapper
    {
        [MarshalAs(UnmanagedType.I4)]
        public int numOfFields;
        public IntPtr arrStrField;
    }
}
