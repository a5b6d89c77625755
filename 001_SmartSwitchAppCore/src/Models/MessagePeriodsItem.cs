/*
 * Counts and sizes for one period, using default field marshalling; on 64-bit Period sits at 0,
 * CalcTime at 8, the six ints at 16 to 39 and the two sizes at 40 and 48.
 */
namespace SmartSwitchApp.Core.Models;

using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct MessagePeriodsItem
{
    [MarshalAs(UnmanagedType.LPTStr)]
    public string Period;
    public double CalcTime;
    public int Count;
    public int CountSms;
    public int CountMms;
    public int CountRcs;
    public int CountRcsFt;
    public int CountRcsIm;
    public ulong Size;
    public ulong SizeRcsFt;
}
