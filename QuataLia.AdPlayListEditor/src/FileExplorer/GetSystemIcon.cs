using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace QuataLia.AdPlayListEditor.FileExplorer
{
    /// <summary>
    /// Provides the method to get system icon.
    /// </summary>
    public class GetSystemIcon
    {
        /// <summary>
        /// 根据文件名称获取文件分配的图标
        /// </summary>
        public static Icon GetIconByFileName(string fileName)
        {
            if (fileName == null || fileName.Equals(string.Empty))
            {
                return null;
            }

            // Missing paths, including folders, get null before any shell call, so only existing
            // files reach SHGetFileInfo.
            if (!System.IO.File.Exists(fileName))
            {
                return null;
            }

            Icon sysIcon = null;
            SHFILEINFO sfi = new SHFILEINFO();
            try
            {
                Win32.SHGetFileInfo(fileName,
                    0,
                    ref sfi,
                    (uint)Marshal.SizeOf(sfi),
                    Win32.SHGFI_ICON);
                // The icon copies the shell handle in sfi.hIcon, which is then destroyed; when the
                // call fails that handle stays zero, and FromHandle then throws, landing in the
                // catch.
                sysIcon = (Icon)System.Drawing.Icon.FromHandle(sfi.hIcon).Clone();
                Win32.DestroyIcon(sfi.hIcon);
            }
            catch
            {
                // Failures are logged and swallowed, so callers only ever see null, never an
                // exception.
                AppLogger.Log(AppLogger.LoggerLevel.Warning, "Can not get the file icon of \"" + fileName + "\".");
            }

            return sysIcon;
        }

        /// <summary>
        /// 获取文件夹图标
        /// </summary>
        public static bool GetFolderIcon(string folder, out string key, out Icon icon)
        {
            key = string.Empty;
            icon = null;

            // Unlike files, folders are not checked for existence before the shell call.
            if (folder == null || folder.Equals(string.Empty))
            {
                return false;
            }

            SHFILEINFO sfi = new SHFILEINFO();
            bool success = false;

            try
            {
                Win32.SHGetFileInfo(folder,
                    0,
                    ref sfi,
                    (uint)Marshal.SizeOf(sfi),
                    Win32.SHGFI_ICON);
                icon = (Icon)Icon.FromHandle(sfi.hIcon).Clone();
                Win32.DestroyIcon(sfi.hIcon);
                // The shell's icon index doubles as the cache key, so folders sharing one icon
                // share one key.
                key = sfi.iIcon.ToString();
                success = true;
            }
            catch
            {
                // Outputs are reset because an exception can arrive after icon was already
                // assigned.
                key = string.Empty;
                icon = null;
                AppLogger.Log(AppLogger.LoggerLevel.Warning, "Can not get the folder icon of \"" + folder + "\".");
            }

            return success;
        }

        /// <summary>
        /// Placeholder for getting the icon of a file type; always returns null.
        /// </summary>
        /// <param name="fileType">The type of the file.</param>
        /// <param name="isLarge">Whether return the large icon.</param>
        /// <returns>Always null.</returns>
        public static System.Drawing.Icon GetIconByFileType(string fileType, bool isLarge)
        {
            System.Drawing.Icon icon = null;

            return icon;
        }
    }
}
