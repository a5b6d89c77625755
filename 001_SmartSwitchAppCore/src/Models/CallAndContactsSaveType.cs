/*
 * Three save choices, implicitly None 0, OnlySpbm 1 and SpbmAndCsv 2.
 */
namespace SmartSwitchApp.Core.Models;

public enum CallAndContactsSaveType
{
    None,
    OnlySpbm,
    SpbmAndCsv
}
