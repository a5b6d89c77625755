/*
 * Folder with image, name and path strings; _vtFile is a raw address whose contents the marshaller
 * does not read, and IsHidden is a one-byte I1 bool.
 */
using System;
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Models
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SFolderWrapper
    {
        [MarshalAs(UnmanagedType.LPTStr)]
        public string _strFolderImgPath;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string _strFolderName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string _strFolderPath;
        public IntPtr _vtFile;
        public int countOfFiles;
        [MarshalAs(UnmanagedType.I1)]
        public bool IsHidden;
    }
}
