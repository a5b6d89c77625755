namespace SmartSwitchApp.Core.Models;

using System.Runtime.InteropServices;

/// <summary>
/// Both members are UTF-16 string pointers read in this order.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct FileNameJobChangedInfo
{
    /// <summary>
    /// file name
    /// </summary>
    [MarshalAs(UnmanagedType.LPTStr)]
    public string StrFileName;

    /// <summary>
    /// file job type
    /// </summary>
    [MarshalAs(UnmanagedType.LPTStr)]
    public string StrFileJobType;
}
