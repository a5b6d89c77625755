/*
 * Calls the Windows SetThreadExecutionState function to keep the system and display awake, or to
 * return to normal sleep behavior. The flags are combined into one value. ES_CONTINUOUS makes the
 * setting last until the next call on the same thread.
 */
using System.Runtime.InteropServices;

namespace SmartSwitchApp.Core.Utils;

public class OSEnvironmentUtil
{
    [DllImport("kernel32", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern ExecutionState SetThreadExecutionState(ExecutionState state);

    /// <summary>
    /// Sleep 모드로 변환되지 않도록 설정
    /// </summary>
    public static void PreventSleepMode()
    {
        SetThreadExecutionState(ExecutionState.ES_CONTINUOUS | ExecutionState.ES_DISPLAY_REQUIRED | ExecutionState.ES_SYSTEM_REQUIRED | ExecutionState.ES_AWAYMODE_REQUIRED);
    }

    /// <summary>
    /// Sleep 모드로 변환되도록 설정
    /// </summary>
    public static void AllowSleepMode()
    {
        // Passing ES_CONTINUOUS alone clears the display, system and away-mode requirements set by
        // PreventSleepMode.
        SetThreadExecutionState(ExecutionState.ES_CONTINUOUS);
    }

    private enum ExecutionState : uint
    {
        ES_DISPLAY_REQUIRED = 0x02,
        ES_SYSTEM_REQUIRED = 0x01,
        ES_AWAYMODE_REQUIRED = 0x00000040,
        ES_CONTINUOUS = 0x80000000,
    }
}
