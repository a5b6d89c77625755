/*
 * Creates a zip archive from a list of files and extracts an archive into a folder. Both methods
 * catch every exception, write it through Logger.WriteErrorLog and return false. Zip reads each
 * entry path relative to rootFolderPath and uses that path unchanged as the entry name. Unzip
 * opens the archive with the SharpCompress ReaderFactory and writes each file entry under the
 * target folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using SharpCompress.Common;
using SharpCompress.Readers;
using SmartSwitchApp.Core.Utils.Logger;

namespace SmartSwitchApp.Core.Utils;

public static class ZipUtil
{
    public static bool Zip(List<string> entryList, string destZipPath, string rootFolderPath = "")
    {
        if (entryList.Count == 0)
            return false;

        try
        {
            if (rootFolderPath.Length != 0)
                rootFolderPath = rootFolderPath.Replace("\\\\", "\\");

            // A destination path found in the list is removed from the caller's own list, and any
            // old file at that path is deleted before the new archive is created.
            if (entryList.Contains(destZipPath))
            {
                entryList.Remove(destZipPath);
                File.Delete(destZipPath);
            }

            using var fileStream = new FileStream(destZipPath, FileMode.Create);
            // The archive leaves fileStream open, and fileStream is closed by its own using.
            using var ziparchive = new ZipArchive(fileStream, ZipArchiveMode.Create, true);
            foreach (var file in entryList)
            {
                var relativePath = file;
                var path = Path.Combine(rootFolderPath, file);

                // Entries whose file does not exist are skipped without any error, and the result
                // is still true.
                if (File.Exists(path))
                {
                    using var entryStream = ziparchive.CreateEntry(relativePath).Open();
                    using var writer = new BinaryWriter(entryStream);
                    using Stream stream = File.OpenRead(path);
                    // Copies in 100 KiB chunks so that large files are never held fully in memory.
                    var buffer = new byte[1024 * 100];
                    int readSize;
                    while ((readSize = stream.Read(buffer, 0, buffer.Length)) > 0) writer.Write(buffer, 0, readSize);
                }
            }

            return true;
        }
        catch (Exception exception)
        {
            Logger.Logger.Instance.WriteErrorLog(exception);
        }

        return false;
    }

    public static bool Unzip(string srcPath, string dstPath)
    {
        // The folder is created before the try, so a failure here is not caught or logged by this
        // method.
        FileSystemUtil.CreateDirectoryRecursive(new DirectoryInfo(dstPath));
        try
        {
            var basePath = Path.GetFullPath(dstPath);
            // The trailing separator keeps the prefix check below from matching a sibling folder.
            // With base C:\out\, the path C:\out2\a does not pass.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar))
                basePath += Path.DirectorySeparatorChar;

            using var fileStream = File.OpenRead(srcPath);
            using var reader = ReaderFactory.Open(fileStream);
            while (reader.MoveToNextEntry())
                if (!reader.Entry.IsDirectory)
                {
                    var entryPath = reader.Entry.Key;
                    // A leading slash is removed so that Path.Combine does not treat the entry as
                    // rooted and drop basePath.
                    if (entryPath.StartsWith("/"))
                        entryPath = entryPath.Substring(1);

                    var filePath  = Path.GetFullPath(Path.Combine(basePath, entryPath));
                    // Entries that resolve outside basePath are skipped. For example, ../x under
                    // C:\out\ resolves to C:\x.
                    if (!filePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                        continue;
                    var directory = Path.GetDirectoryName(filePath);

                    if (!Directory.Exists(directory))
                        Directory.CreateDirectory(directory);

                    reader.WriteEntryTo(filePath);

                    var fileInfo = new FileInfo(filePath);
                    // Zero-length files are deleted after extraction, so empty entries do not
                    // remain on disk.
                    if (fileInfo.Exists && fileInfo.Length == 0)
                        fileInfo.Delete();
                }

            // Returns true even when some entries were skipped.
            return true;
        }
        catch (Exception exception)
        {
            Logger.Logger.Instance.WriteErrorLog(exception);
        }

        return false;
    }
}
