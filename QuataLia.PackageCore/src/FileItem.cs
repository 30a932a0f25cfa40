using System;
using System.IO;
using System.Text;

namespace QuataLia.PackageCore
{
    /// <summary>
    /// 文件表项（32字节，大端序）：0..1 序号，2..3 文件名长度，4..7 文件名偏移量，
    /// 8..11 文件数据偏移量（相对数据区），12..15 文件大小，16..31 文件签名（由写入者填写）
    /// </summary>
    internal class FileItem
    {
        internal const int SIZE = 32;

        private ushort m_Index;
        private ushort m_NameLength;
        private uint m_NameOffset;
        private uint m_FileOffset;
        private uint m_FileSize;
        private byte[] m_NameByteArray;

        internal uint FileSize
        {
            get { return m_FileSize; }
        }

        internal uint FileOffset
        {
            get { return m_FileOffset; }
            set { m_FileOffset = value; }
        }

        internal uint NameOffset
        {
            get { return m_NameOffset; }
            set { m_NameOffset = value; }
        }

        internal ushort NameLength
        {
            get { return m_NameLength; }
        }

        internal byte[] NameByteArray
        {
            get { return m_NameByteArray; }
            set { m_NameByteArray = value; }
        }

        internal string Name
        {
            get { return m_NameByteArray == null ? string.Empty : Encoding.UTF8.GetString(m_NameByteArray); }
        }

        internal FileItem(ushort index, string path)
        {
            m_Index = index;
            m_FileSize = File.Exists(path) ? (uint)new FileInfo(path).Length : 0;
            m_NameByteArray = Encoding.UTF8.GetBytes(Utilities.GetFileName(path));
            m_NameLength = (ushort)m_NameByteArray.Length;
        }

        private FileItem()
        {
        }

        internal byte[] GetByteArray()
        {
            byte[] buffer = new byte[SIZE];
            buffer[0] = (byte)(m_Index >> 8);
            buffer[1] = (byte)m_Index;
            buffer[2] = (byte)(m_NameLength >> 8);
            buffer[3] = (byte)m_NameLength;
            FileHeader.WriteUInt32(buffer, 4, m_NameOffset);
            FileHeader.WriteUInt32(buffer, 8, m_FileOffset);
            FileHeader.WriteUInt32(buffer, 12, m_FileSize);
            return buffer;
        }

        internal static FileItem FromByteArray(byte[] source)
        {
            if (source == null || source.Length < SIZE)
            {
                return null;
            }
            FileItem item = new FileItem();
            item.m_Index = (ushort)((source[0] << 8) | source[1]);
            item.m_NameLength = (ushort)((source[2] << 8) | source[3]);
            item.m_NameOffset = FileHeader.ReadUInt32(source, 4);
            item.m_FileOffset = FileHeader.ReadUInt32(source, 8);
            item.m_FileSize = FileHeader.ReadUInt32(source, 12);
            return item;
        }
    }
}
