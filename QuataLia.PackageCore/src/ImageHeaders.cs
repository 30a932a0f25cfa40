using System;

namespace QuataLia.PackageCore
{
    /// <summary>
    /// 位图文件头（BITMAPFILEHEADER + BITMAPINFOHEADER，54字节，小端序）
    /// </summary>
    internal class BmpHeader
    {
        internal const int SIZE = 54;

        internal int Identifier;
        internal int DataOffset;
        internal int Width;
        internal int Height;
        internal int Planes;
        internal int BitPerPixel;
        internal int Compression;

        internal static BmpHeader FromByteArray(byte[] source)
        {
            if (source == null || source.Length < SIZE || source[0] != (byte)'B' || source[1] != (byte)'M')
            {
                return null;
            }
            BmpHeader header = new BmpHeader();
            header.Identifier = BitConverter.ToUInt16(source, 0);
            header.DataOffset = BitConverter.ToInt32(source, 10);
            header.Width = BitConverter.ToInt32(source, 18);
            header.Height = BitConverter.ToInt32(source, 22);
            header.Planes = BitConverter.ToUInt16(source, 26);
            header.BitPerPixel = BitConverter.ToUInt16(source, 28);
            header.Compression = BitConverter.ToInt32(source, 30);
            return header;
        }
    }

    /// <summary>
    /// YUV文件头（8字节，大端序）：'Y' 'U' 'V' 格式(0x11=4:1:1)，宽度，高度
    /// </summary>
    internal class YuvHeader
    {
        internal const int SIZE = 8;

        internal ushort Width;
        internal ushort Height;

        internal YuvHeader()
        {
        }

        internal byte[] GetByteArray()
        {
            byte[] buffer = new byte[SIZE];
            buffer[0] = (byte)'Y';
            buffer[1] = (byte)'U';
            buffer[2] = (byte)'V';
            buffer[3] = 0x11;
            buffer[4] = (byte)(Width >> 8);
            buffer[5] = (byte)Width;
            buffer[6] = (byte)(Height >> 8);
            buffer[7] = (byte)Height;
            return buffer;
        }
    }
}
