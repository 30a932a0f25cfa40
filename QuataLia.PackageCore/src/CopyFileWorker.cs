using System.IO;

namespace QuataLia.PackageCore
{
    /// <summary>
    /// 分块复制大文件，并通过OnCopyFile事件报告进度
    /// </summary>
    internal class CopyFileWorker
    {
        internal delegate void CopyFileEventHandler(long copied, long total);

        internal event CopyFileEventHandler OnCopyFile;

        private const int BUFFER_SIZE = 1024 * 1024;

        private string m_SourceFile;
        private string m_AimFile;

        internal string SourceFile
        {
            get { return m_SourceFile; }
            set { m_SourceFile = value; }
        }

        internal string AimFile
        {
            get { return m_AimFile; }
            set { m_AimFile = value; }
        }

        internal void CopyFile()
        {
            using (FileStream source = new FileStream(m_SourceFile, FileMode.Open, FileAccess.Read))
            using (FileStream aim = new FileStream(m_AimFile, FileMode.Create, FileAccess.Write))
            {
                long total = source.Length;
                long copied = 0;
                byte[] buffer = new byte[BUFFER_SIZE];
                int read;
                while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    aim.Write(buffer, 0, read);
                    copied += read;
                    if (OnCopyFile != null && total > 0)
                    {
                        OnCopyFile(copied, total);
                    }
                }
            }
        }
    }
}
