using System;
using System.Security.Cryptography;
using System.Text;

namespace QuataLia.PackageCore
{
    /// <summary>
    /// 包文件头（96字节，整数为大端序）：
    /// 0..3 '%'+扩展名，4..7 版本，8..39 版权字符串，40..43 文件总大小，44..47 数据区偏移量，
    /// 48..51 随机数（密码种子），52..53 文件数，64..79 包签名，88..95 校验和（后两者由写入者填写）
    /// </summary>
    public class FileHeader
    {
        public const int SIZE = 96;

        private const uint DEFAULT_VERSION = 0x00010000;
        private const int COPYRIGHT_LENGTH = 32;

        private string m_Extension;
        private uint m_Version;
        private string m_Copyright;
        private uint m_FileSize;
        private uint m_DataOffset;
        private uint m_RandomNumber;
        private ushort m_FileCount;

        public uint FileSize
        {
            get { return m_FileSize; }
            set { m_FileSize = value; }
        }

        public uint DataOffset
        {
            get { return m_DataOffset; }
            set { m_DataOffset = value; }
        }

        public uint RandomNumber
        {
            get { return m_RandomNumber; }
        }

        public ushort FileCount
        {
            get { return m_FileCount; }
        }

        public FileHeader(string ext, ushort count)
            : this(ext, count, DEFAULT_VERSION, string.Empty)
        {
        }

        public FileHeader(string ext, ushort count, uint version, string copyright)
        {
            m_Extension = (ext ?? string.Empty).ToUpper();
            m_FileCount = count;
            m_Version = version;
            m_Copyright = copyright ?? string.Empty;
            byte[] random = new byte[4];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(random);
            }
            m_RandomNumber = BitConverter.ToUInt32(random, 0);
        }

        private FileHeader()
        {
        }

        /// <summary>
        /// 获取文件头的字节数组，签名和校验和区域保留为0
        /// </summary>
        public byte[] GetByteArray()
        {
            byte[] buffer = new byte[SIZE];
            buffer[0] = (byte)'%';
            byte[] ext = Encoding.ASCII.GetBytes(m_Extension);
            for (int i = 0; i < 3 && i < ext.Length; i++)
            {
                buffer[1 + i] = ext[i];
            }
            WriteUInt32(buffer, 4, m_Version);
            byte[] copyright = Encoding.ASCII.GetBytes(m_Copyright);
            Array.Copy(copyright, 0, buffer, 8, Math.Min(copyright.Length, COPYRIGHT_LENGTH));
            WriteUInt32(buffer, 40, m_FileSize);
            WriteUInt32(buffer, 44, m_DataOffset);
            WriteUInt32(buffer, 48, m_RandomNumber);
            buffer[52] = (byte)(m_FileCount >> 8);
            buffer[53] = (byte)m_FileCount;
            return buffer;
        }

        /// <summary>
        /// 从字节数组解析文件头，不是文件头时返回null
        /// </summary>
        public static FileHeader FromByteArray(byte[] source)
        {
            if (source == null || source.Length < SIZE || source[0] != (byte)'%')
            {
                return null;
            }
            FileHeader header = new FileHeader();
            header.m_Extension = Encoding.ASCII.GetString(source, 1, 3).TrimEnd('\0');
            header.m_Version = ReadUInt32(source, 4);
            header.m_Copyright = Encoding.ASCII.GetString(source, 8, COPYRIGHT_LENGTH).TrimEnd('\0');
            header.m_FileSize = ReadUInt32(source, 40);
            header.m_DataOffset = ReadUInt32(source, 44);
            header.m_RandomNumber = ReadUInt32(source, 48);
            header.m_FileCount = (ushort)((source[52] << 8) | source[53]);
            if (header.m_FileCount == 0 || header.m_DataOffset < SIZE || header.m_DataOffset > header.m_FileSize)
            {
                return null;
            }
            return header;
        }

        internal static void WriteUInt32(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        internal static uint ReadUInt32(byte[] buffer, int offset)
        {
            return (uint)((buffer[offset] << 24) | (buffer[offset + 1] << 16)
                | (buffer[offset + 2] << 8) | buffer[offset + 3]);
        }
    }
}
