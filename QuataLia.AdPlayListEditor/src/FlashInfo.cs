using System;
using System.IO;
using System.IO.Compression;

/// <summary>
/// SWF文件头中的帧率和帧数（FWS未压缩，CWS为zlib压缩）
/// </summary>
internal class FlashInfo
{
    private double m_FrameRate;
    private int m_FrameCount;

    internal FlashInfo(string filePath)
    {
        using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
        {
            byte[] signature = new byte[8];
            if (file.Read(signature, 0, 8) != 8 || signature[1] != 'W' || signature[2] != 'S')
            {
                throw new InvalidDataException("Not a SWF file: " + filePath);
            }
            Stream body = file;
            if (signature[0] == 'C')
            {
                file.Seek(2, SeekOrigin.Current);
                body = new DeflateStream(file, CompressionMode.Decompress);
            }
            else if (signature[0] != 'F')
            {
                throw new InvalidDataException("Unsupported SWF compression: " + filePath);
            }
            // 舞台大小RECT：5位的位数n，然后4个n位的值，按字节对齐
            int first = body.ReadByte();
            int bits = first >> 3;
            int rectBytes = (5 + 4 * bits + 7) / 8;
            byte[] header = new byte[rectBytes - 1 + 4];
            int read = 0;
            while (read < header.Length)
            {
                int n = body.Read(header, read, header.Length - read);
                if (n <= 0)
                {
                    throw new InvalidDataException("Truncated SWF header: " + filePath);
                }
                read += n;
            }
            int offset = rectBytes - 1;
            m_FrameRate = header[offset + 1] + header[offset] / 256.0;
            m_FrameCount = header[offset + 2] | (header[offset + 3] << 8);
        }
    }

    internal double FrameRate
    {
        get { return m_FrameRate; }
    }

    internal int FrameCount
    {
        get { return m_FrameCount; }
    }
}
