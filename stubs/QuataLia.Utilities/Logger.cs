// Stand-in for the maker's logging library QuataLia.Utilities: a file logger with levels,
// buffering and the format tokens that Program.cs's AppLogger uses. Written from its calls only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using QuataLia.Utilities.Logger.Loggers;

namespace QuataLia.Utilities.Logger
{
    public enum Level
    {
        Debug,
        Verbose,
        Config,
        Info,
        Warning,
        Exception
    }

    public static class Logger
    {
        /// <summary>
        /// A logger appending to path. Format tokens: {ts} local time, {z} its UTC offset,
        /// {ln} the level name ({ln:1w}: its first letter), {msg} the message.
        /// </summary>
        public static FileLogger CreateFileLogger(string path, string format)
        {
            return new FileLogger(path, format);
        }
    }
}

namespace QuataLia.Utilities.Logger.Loggers
{
    public class FileLogger
    {
        private readonly string m_Path;
        private readonly string m_Format;
        private readonly List<string> m_Buffer = new List<string>();
        private bool m_IsOpen;

        internal FileLogger(string path, string format)
        {
            m_Path = path;
            m_Format = format;
            Level = Level.Debug;
            BufferSize = 1;
        }

        /// <summary>Entries below this level are dropped.</summary>
        public Level Level { get; set; }

        public bool IsBufferingEnabled { get; set; }

        /// <summary>With buffering, entries are written once this many are held.</summary>
        public int BufferSize { get; set; }

        public void Open()
        {
            m_IsOpen = true;
        }

        public void Log(Level level, string message)
        {
            if (!m_IsOpen || level < Level)
            {
                return;
            }
            DateTime now = DateTime.Now;
            string line = m_Format
                .Replace("{ts}", now.ToString("yyyy-MM-dd HH:mm:ss.fff"))
                .Replace("{z}", now.ToString(" zzz"))
                .Replace("{ln:1w}", level.ToString().Substring(0, 1))
                .Replace("{ln}", level.ToString())
                .Replace("{msg}", message);
            lock (m_Buffer)
            {
                m_Buffer.Add(line);
                if (!IsBufferingEnabled || m_Buffer.Count >= BufferSize)
                {
                    Flush();
                }
            }
        }

        /// <summary>Writes what is buffered and stops logging.</summary>
        public void Close()
        {
            lock (m_Buffer)
            {
                Flush();
            }
            m_IsOpen = false;
        }

        private void Flush()
        {
            if (m_Buffer.Count == 0)
            {
                return;
            }
            File.AppendAllText(m_Path, string.Join(Environment.NewLine, m_Buffer) + Environment.NewLine, Encoding.UTF8);
            m_Buffer.Clear();
        }
    }
}
