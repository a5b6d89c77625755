/*
 * Lists, creates and deletes directory trees, reporting IOException as false instead of throwing.
 */
using System.Collections.Generic;
using System.IO;

namespace SmartSwitchApp.Core.Utils
{
  public static class FileSystemUtil
  {
    public static List<string> GetFileListFromDir(List<string> fileList, string dirPath)
    {
      DirectoryInfo dirInfo = new DirectoryInfo(dirPath);

      // Subdirectories are walked first, so deeper files come before this directory's own; the
      // same list is filled and returned at every level.
      foreach (DirectoryInfo subDirInfo in dirInfo.GetDirectories()) {
        fileList = GetFileListFromDir(fileList, subDirInfo.FullName);
      }

      foreach (FileInfo fileInfo in dirInfo.GetFiles()) {
        fileList.Add(fileInfo.FullName);
      }

      return fileList;
    }

    public static bool CreateDirectoryRecursive(DirectoryInfo dirInfo)
    {
      if (!dirInfo.Exists)
      {
        // Missing ancestors are created from the top down, and a failure higher up stops the walk
        // with false.
        if (!CreateDirectoryRecursive(dirInfo.Parent))
        {
          return false;
        }

        try
        {
          Directory.CreateDirectory(dirInfo.FullName);
        }
        catch (IOException)
        {
          return false;
        }
      }

      return true;
    }

    public static bool RemoveDirectory(DirectoryInfo dirInfo)
    {
      if (dirInfo.Exists)
      {
        try
        {
          // Passing true also removes all contents; a directory that is already missing counts as
          // success.
          Directory.Delete(dirInfo.FullName, true);
        }
        catch (IOException)
        {
          return false;
        }
      }

      return true;
    }
  }
}
