using System.Runtime.InteropServices;
using Xunit;

// The native stand-in keeps one set of callbacks for the process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SmartSwitchAppCore.Tests;

/// <summary>
/// A fresh folder for the native stand-in (SMARTSWITCH_STUB_DIR, README) holding a phone.
/// </summary>
public sealed class Stub
{
    // The library reads the variable with getenv, which Environment.SetEnvironmentVariable does not
    // reach on Linux.
    [DllImport("libc")]
    private static extern int setenv(string name, string value, int overwrite);

    public string Root { get; }

    public Stub(string deviceText = "ModelName=SM-T100\nMarketingName=Galaxy T\nUserFriendlyDisplayName=SM-T100\nVersion=14\nProductCode=T100XXU\n")
    {
        Root = Directory.CreateTempSubdirectory("smartswitch").FullName;
        setenv("SMARTSWITCH_STUB_DIR", Root, 1);
        Environment.SetEnvironmentVariable("PROCESSOR_IDENTIFIER", "Intel64 Family 6");
        if (deviceText != null)
            Write("phone/device.txt", deviceText);
    }

    public string Path(string relative) => System.IO.Path.Combine(Root, relative);

    public string Write(string relative, string text, DateTime? time = null)
    {
        var path = Path(relative);
        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        if (time != null)
            File.SetLastWriteTime(path, time.Value);
        return path;
    }

    /// <summary>Waits for a callback the library makes from its own thread.</summary>
    public static T Wait<T>(TaskCompletionSource<T> result)
    {
        Assert.True(result.Task.Wait(TimeSpan.FromSeconds(20)), "the library did not call back");
        return result.Task.Result;
    }
}
