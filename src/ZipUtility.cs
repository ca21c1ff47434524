using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;

/// <summary>
/// Unpacks downloaded update packages into a folder.
/// </summary>
public static class ZipUtility
{
    /// <summary>
    /// Extracts every entry of the zip held in fileBytes under outputPath, overwriting files, and
    /// reports the result to the callback. System.IO.Compression reads no encrypted entries, so a
    /// package that needs the password fails here and is logged.
    /// </summary>
    public static bool UnzipFile(byte[] fileBytes, string outputPath, string password, Action<bool> callback)
    {
        bool result = false;
        try
        {
            using (var stream = new MemoryStream(fileBytes))
            using (var archive = new ZipArchive(stream, ZipArchiveMode.Read))
            {
                archive.ExtractToDirectory(outputPath, true);
            }
            result = true;
        }
        catch (Exception ex)
        {
            Debug.LogError("ZipUtility::UnzipFile: " + ex.ToString());
        }
        if (null != callback)
        {
            callback(result);
        }
        return result;
    }
}
