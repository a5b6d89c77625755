/*
 * Round-trips files through ZipUtil. Entry names are relative to the source folder, subfolders
 * included, and a listed name with no file behind it does not make Zip fail.
 */
using SmartSwitchApp.Core.Utils;
using Xunit;

namespace SmartSwitchAppCore.Tests;

public class ZipTests
{
    [Fact]
    public void ZipThenUnzipGivesBackTheFiles()
    {
        var root = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(root, "src", "sub"));
        File.WriteAllText(Path.Combine(root, "src", "a.txt"), "alpha");
        File.WriteAllText(Path.Combine(root, "src", "sub", "b.txt"), "beta");
        var zip = Path.Combine(root, "out.zip");

        // missing.txt is listed but never written, yet Zip still returns true.
        Assert.True(ZipUtil.Zip(new List<string> { "a.txt", "sub/b.txt", "missing.txt" }, zip, Path.Combine(root, "src")));
        Assert.True(ZipUtil.Unzip(zip, Path.Combine(root, "dst")));

        Assert.Equal("alpha", File.ReadAllText(Path.Combine(root, "dst", "a.txt")));
        Assert.Equal("beta", File.ReadAllText(Path.Combine(root, "dst", "sub", "b.txt")));
        // The missing name produces no extracted file.
        Assert.False(File.Exists(Path.Combine(root, "dst", "missing.txt")));
    }
}
