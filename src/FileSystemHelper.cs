/*
 * Small path and directory utilities: recursive deletion, clearing a folder's files, separator
 * normalization and stripping a base path from a file name.
 */
using System;
using System.IO;

internal sealed class FileSystemHelper
{
    /// <summary>
    /// Deletes depth-first: files, then subdirectories, then the directory itself, since
    /// DirectoryInfo.Delete() fails on a non-empty directory; a missing directory is ignored.
    /// </summary>
    public static void DeleteDirectoryTree(string dirName)
    {
        if (Directory.Exists(dirName) == false) return;

        DirectoryInfo directory = new DirectoryInfo(dirName);
        FileInfo[] files = directory.GetFiles();

        foreach (FileInfo file in files)
        {
            file.Delete();
        }

        DirectoryInfo[] DiList = directory.GetDirectories();
        foreach (DirectoryInfo Sub in DiList)
        {
            DeleteDirectoryTree(Sub.FullName);
        }

        directory.Delete();
    }

    public static string NormalizeSeparators(string Path)
    {
        Path = Path.Replace(@"\", @"/");
        Path = Path.Replace('\\', '/');
        return Path;
    }

    public static string GetRelativePath(string oriPath, string fileName)
    {
        // Removes every occurrence of oriPath, then one leading separator; for example "C:/a" and
        // "C:/a/b/c.txt" give "b/c.txt".
        fileName = fileName.Replace(oriPath, string.Empty).Trim();
        if (fileName.IndexOf('/') == 0) fileName = fileName.Substring(1);
        if (fileName.IndexOf('\\') == 0) fileName = fileName.Substring(1);
        return fileName;
    }
    /// <summary>
    /// Deletes only top-level files; subdirectories and their contents stay.
    /// </summary>
    public static void ClearDirectory(string Dir)
    {
        string[] fileList = Directory.GetFiles(Dir);
        foreach (string file in fileList)
        {
            File.Delete(file);
        }
    }
}
