namespace SmartSwitchApp.Core.Models;

using System.Runtime.InteropServices;

/// <summary>
/// The one-byte bool comes first, and Percent is passed as text rather than a number.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct FileNameListingChangedInfo
{
    /// <summary>
    /// BnRControl에서 표시되는 loading Progress Bar 표시용
    /// </summary>
    [MarshalAs(UnmanagedType.I1)]
    public bool bLoadingProgress;

    /// <summary>
    /// 표시되는 TextBox 의 TooltipMessage
    /// </summary>
    [MarshalAs(UnmanagedType.LPTStr)]
    public string FileName;

    /// <summary>
    /// 현재 파일명이 길어서 FileNameListingControl에 UI로 표시시해야되는데 파일명의 중간 부분이 표시재 되야 팔요하기때문에 Ellipsis으로 변경
    /// </summary>
    [MarshalAs(UnmanagedType.LPTStr)]
    public string DisplayText;

    /// <summary>
    /// 전체 중에서 진행상태에 대한 퍼센트
    /// </summary>
    [MarshalAs(UnmanagedType.LPTStr)]
    public string Percent;
}
