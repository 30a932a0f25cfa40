using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuataLia.PackageCore;

namespace QuataLia.AdPlayListEditor
{
    /// <summary>
    /// 编辑器的通用方法：文件对话框（记住最后使用的文件夹）、缩略图和文件名
    /// </summary>
    internal class Utilities
    {
        /// <summary>
        /// 外部加载器的启动画面窗口句柄，0表示使用自己的启动画面
        /// </summary>
        internal static int m_hSplashWnd = 0;

        /// <summary>
        /// 打开文件对话框，返回选中的文件，取消时返回null
        /// </summary>
        internal static string[] OpenFileDialog(string filter, bool multiSelect, string lastFolderKey)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = filter;
                dialog.Multiselect = multiSelect;
                dialog.InitialDirectory = GetLastFolder(lastFolderKey);
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                SetLastFolder(lastFolderKey, dialog.FileName);
                return dialog.FileNames;
            }
        }

        /// <summary>
        /// 保存文件对话框，返回选中的路径，取消时返回空串
        /// </summary>
        internal static string SaveFileDialog(string filter, string lastFolderKey, string fileName)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = filter;
                dialog.InitialDirectory = GetLastFolder(lastFolderKey);
                dialog.FileName = GetFileName(fileName);
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return string.Empty;
                }
                SetLastFolder(lastFolderKey, dialog.FileName);
                return dialog.FileName;
            }
        }

        /// <summary>
        /// 图片的缩略图（保持比例缩放到width×height以内），其他文件返回null
        /// </summary>
        internal static Image GetPreviewImage(string path, int width, int height, RotateFlipType rotate)
        {
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                using (Image image = Image.FromStream(stream))
                {
                    double scale = Math.Min((double)width / image.Width, (double)height / image.Height);
                    Bitmap preview = new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
                    preview.RotateFlip(rotate);
                    return preview;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 去掉路径，只保留文件名
        /// </summary>
        internal static string RemovePath(string path)
        {
            return GetFileName(path);
        }

        internal static string GetFileName(string path)
        {
            return QuataLia.PackageCore.Utilities.GetFileName(path);
        }

        internal static string GetFileExtension(string path)
        {
            return QuataLia.PackageCore.Utilities.GetFileExtension(path);
        }

        private static string GetLastFolder(string key)
        {
            SerializableStringDictionary folders = Properties.Settings.Default.LastFolders;
            return folders != null && folders.ContainsKey(key) ? folders[key] : string.Empty;
        }

        private static void SetLastFolder(string key, string file)
        {
            if (Properties.Settings.Default.LastFolders == null)
            {
                Properties.Settings.Default.LastFolders = new SerializableStringDictionary();
            }
            Properties.Settings.Default.LastFolders[key] = Path.GetDirectoryName(file);
            Properties.Settings.Default.Save();
        }
    }
}
