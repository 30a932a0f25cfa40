using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuataLia.PackageCore
{
    public class Utilities
    {
        /// <summary>
        /// 获取文件名
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        public static string GetFileName(string fullPath)
        {
            int tmpIdx = -1;

            if (string.IsNullOrEmpty(fullPath))
            {
                return string.Empty;
            }

            tmpIdx = fullPath.LastIndexOfAny(new char[] { '\\', '/' });
            if (tmpIdx < 0 || tmpIdx + 1 > fullPath.Length)
            {
                return string.Empty;
            }

            return fullPath.Substring(tmpIdx + 1);
        }

        /// <summary>
        /// 获取文件扩展名，不包括.
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        public static string GetFileExtension(string fullPath)
        {
            int tmpIdx = -1;
            string tmpExt = string.Empty;

            if (!string.IsNullOrEmpty(fullPath))
            {
                tmpIdx = fullPath.LastIndexOf(".");
                if (tmpIdx >= 0 && tmpIdx + 1 < fullPath.Length)
                {
                    tmpExt = fullPath.Substring(tmpIdx + 1);
                }
            }
            return tmpExt;
        }

        /// <summary>
        /// 对结点名称进行预处理
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string PreProcessFileName4Xml(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }
            return fileName.Replace("&", "&amp;").Replace("'", "&apos;");
        }

        /// <summary>
        /// 获取路径名
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        internal static string GetFilePath(string fullPath)
        {
            string filePath = string.Empty;

            if (File.Exists(fullPath))
            {
                FileInfo tmpInfo = new FileInfo(fullPath);
                filePath = tmpInfo.DirectoryName;
            }
            return filePath;
        }

        /// <summary>
        /// 获取文件大小
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        internal static long GetFileSize(string fullPath)
        {
            long fileSize = 0;

            if (File.Exists(fullPath))
            {
                FileInfo tmpInfo = new FileInfo(fullPath);
                fileSize = tmpInfo.Length;
            }
            return fileSize;
        }

        /// <summary>
        /// 获取节目单签名
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string GetPackageSignature(string file)
        {
            if (!File.Exists(file))
            {
                return string.Empty;
            }

            string sign = string.Empty;
            try
            {
                using (FileStream tmpStream = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    byte[] tmpArray = new byte[16];
                    tmpStream.Seek(64, SeekOrigin.Begin);
                    tmpStream.Read(tmpArray, 0, tmpArray.Length);
                    tmpStream.Close();

                    foreach (byte b in tmpArray)
                    {
                        sign += b.ToString("x2");
                    }
                }
            }
            catch
            {
                sign = string.Empty;
            }
            return sign;
        }

        /// <summary>
        /// 验证节目单包
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static PackageType ValidatePackage(string file)
        {
            PackageType type = PackageType.Unknown;

            try
            {
                using (FileStream tmpStream = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    byte[] tmpArray = new byte[4];
                    tmpStream.Seek(0, SeekOrigin.Begin);
                    tmpStream.Read(tmpArray, 0, tmpArray.Length);
                    tmpStream.Close();

                    string tmpStr = System.Text.UnicodeEncoding.Default.GetString(tmpArray);
                    switch (tmpStr)
                    {
                        case "%IMP":
                            type = PackageType.IMP;
                            break;
                        case "%ISS":
                            type = PackageType.ISS;
                            break;
                        case "%IIS":
                            type = PackageType.IIS;
                            break;
                        case "%SCH":
                            type = PackageType.SCH;
                            break;
                        case "%CFG":
                            type = PackageType.CFG;
                            break;
                        case "%GPL":
                            type = PackageType.GPL;
                            break;
                        default:
                            type = PackageType.Unknown;
                            break;
                    }
                }
            }
            catch
            {
                type = PackageType.Unknown;
            }
            return type;
        }
    }

    public class MediaEncrypt
    {
        public static string encrypt(string file)
        {
            if (file == null || !File.Exists(file))
                return null;

            byte[] hashVal = null;
            FileInfo fileInfo = new FileInfo(file);

            if (fileInfo.Length <= 2 * 1024 * 1024)
            {
                hashVal = encryptLess2M(file);
            }
            else if (fileInfo.Length <= 8 * 1024 * 1024)
            {
                hashVal = encryptBetween2MAnd8M(file);
            }
            else
            {
                hashVal = encryptGt8M(file);
            }

            if (hashVal != null && hashVal.Length == 16)
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hashVal.Length; i++)
                {
                    if (hashVal[i] < 16)
                        sb.Append("0");

                    sb.Append(string.Format("{0:x}", hashVal[i]));
                }
                return sb.ToString(0, sb.Length);
            }

            return null;
        }

        private static byte[] encryptLess2M(string file)
        {
            int fileTotal = 0;

            byte[] hashVal = null;
            FileStream fileStream = null;
            byte[] bytes = new byte[1];

            fileStream = File.OpenRead(file);
            while ((fileStream.Read(bytes, 0, 1)) != 0)
            {
                fileTotal += bytes[0] & 0xff;
            }
            fileStream.Close();

            byte[] md5Array = new byte[32];
            byte[] header2048 = getHeader2048ByMD5(file);
            byte[] total = new byte[4];
            total[0] = (byte)(fileTotal >> 24);
            total[1] = (byte)(fileTotal >> 16);
            total[2] = (byte)(fileTotal >> 8);
            total[3] = (byte)fileTotal;

            byte[] fileSize = getFileSize(file);
            byte[] flag = Encoding.Default.GetBytes("00009999");
            Array.Copy(header2048, 0, md5Array, 0, 16);
            Array.Copy(total, 0, md5Array, 16, 4);
            Array.Copy(fileSize, 0, md5Array, 20, 4);
            Array.Copy(flag, 0, md5Array, 24, 8);

            MD5 md5 = new MD5CryptoServiceProvider();
            hashVal = md5.ComputeHash(md5Array);
            md5.Clear();
            return hashVal;
        }

        private static byte[] encryptBetween2MAnd8M(string file)
        {
            byte[] hashVal = null;
            int dwSsNum = 0;
            FileInfo fileInfo = new FileInfo(file);
            int sampleCount = 64;
            int Sample_Len = (int)(fileInfo.Length / 64);
            byte[] sampleArray, bigArray = new byte[sampleCount + 12];
            byte[] header2048 = getHeader2048ByMD5(file);
            MD5 md5 = new MD5CryptoServiceProvider();

            for (int i = 0; i < sampleCount; i++)
            {
                dwSsNum = (header2048[12] & 0xff) << 24 |
                          (header2048[13] & 0xff) << 16 |
                          (header2048[14] & 0xff) << 8 |
                          (header2048[15] & 0xff);
                dwSsNum &= 0x1FFFF;
                dwSsNum = getOffsetDss(dwSsNum, Sample_Len);
                sampleArray = getBytesOfFile(file, i, dwSsNum, Sample_Len, 4);
                header2048 = md5.ComputeHash(sampleArray);
                bigArray[i] = sampleArray[0];
            }

            byte[] fileSize = getFileSize(file);
            byte[] flag = Encoding.Default.GetBytes("00009999");
            Array.Copy(fileSize, 0, bigArray, sampleCount, 4);
            Array.Copy(flag, 0, bigArray, sampleCount + 4, 8);
            hashVal = md5.ComputeHash(bigArray);
            md5.Clear();
            return hashVal;
        }

        private static byte[] encryptGt8M(string file)
        {
            byte[] hashVal = null;
            FileInfo fileInfo = new FileInfo(file);
            int dwSsNum = 0, Sample_Len = 4 * 1024 * 1024;
            int sampleCount = (int)(fileInfo.Length / Sample_Len);
            byte[] sampleArray, bigArray = new byte[sampleCount + 4 + 8];
            byte[] header2048 = getHeader2048ByMD5(file);
            MD5 md5 = new MD5CryptoServiceProvider();

            for (int i = 0; i < sampleCount; i++)
            {
                dwSsNum = (header2048[12] & 0xff) << 24 |
                          (header2048[13] & 0xff) << 16 |
                          (header2048[14] & 0xff) << 8 |
                          (header2048[15] & 0xff);
                dwSsNum &= 0x3FFFF;
                dwSsNum = getOffsetDss(dwSsNum, Sample_Len);
                sampleArray = getBytesOfFile(file, i, dwSsNum, Sample_Len, 4);
                header2048 = md5.ComputeHash(sampleArray);
                bigArray[i] = sampleArray[0];
            }

            byte[] fileSize = getFileSize(file);
            byte[] flag = Encoding.Default.GetBytes("00009999");
            Array.Copy(fileSize, 0, bigArray, sampleCount, 4);
            Array.Copy(flag, 0, bigArray, sampleCount + 4, 8);
            hashVal = md5.ComputeHash(bigArray);
            md5.Clear();
            return hashVal;
        }

        private static byte[] getHeader2048ByMD5(string file)
        {
            FileStream fileStream = null;
            FileInfo fileInfo = new FileInfo(file);
            int readCount = fileInfo.Length < 2048 ? (int)fileInfo.Length : 2048;
            byte[] bytes = new byte[readCount];
            fileStream = File.OpenRead(file);
            fileStream.Read(bytes, 0, bytes.Length);
            fileStream.Close();

            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] hashVal = md5.ComputeHash(bytes, 0, bytes.Length);
            md5.Clear();
            return hashVal;
        }

        private static byte[] getFileSize(string file)
        {
            byte[] result = new byte[4];
            FileInfo fileInfo = new FileInfo(file);
            result[0] = (byte)((int)fileInfo.Length >> 24);
            result[1] = (byte)((int)fileInfo.Length >> 16);
            result[2] = (byte)((int)fileInfo.Length >> 8);
            result[3] = (byte)(int)fileInfo.Length;
            return result;
        }

        private static int getOffsetDss(int offsetDss, int Sample_Len)
        {
            if (offsetDss > Sample_Len)
            {
                offsetDss %= Sample_Len;
            }

            if (offsetDss > (Sample_Len - 4))
            {
                offsetDss -= 4;
            }
            return offsetDss;
        }

        private static byte[] getBytesOfFile(string file, int count,
                                int offsetDss, int Sample_Len, int byteCounts)
        {
            FileStream fileStream = null;

            int pos = count * Sample_Len + offsetDss;
            fileStream = File.OpenRead(file);
            byte[] bytes = new byte[byteCounts];

            if (fileStream.Seek(pos, System.IO.SeekOrigin.Begin) != pos)
            {
                fileStream.Close();
                return null;
            }

            if (fileStream.Read(bytes, 0, byteCounts) != byteCounts)
            {
                fileStream.Close();
                return null;
            }
            fileStream.Close();
            return bytes;
        }
    }

    /// <summary>
    /// iss包压缩文件
    /// </summary>
    public class CompressIssPackage
    {
        internal static long MAX_FILE_SIGNATURE_SIZE = 0x2000000;
        internal static int PASSWORD_ARRAY_LENGTH = 16384;
        private string m_BufferFolder;
        private string m_PackageFile;
        private List<DataRow> m_SourceItems;
        private Dictionary<string, string> m_AudioFiles;
        private ScrollingText m_ScrollingText;
        private int m_Mode;

        public int MaxProgressValue
        {
            get
            {
                int progress = 0;
                if (m_SourceItems != null && m_SourceItems.Count > 0)
                {
                    progress = 15 + 4 * m_SourceItems.Count;
                }
                return progress;
            }
        }

        internal string PackageFile
        {
            get { return m_PackageFile; }
            set { m_PackageFile = value; }
        }
        internal List<DataRow> SourceItems
        {
            get { return m_SourceItems; }
            set { m_SourceItems = value; }
        }
        internal Dictionary<string, string> AudioFiles
        {
            get { return m_AudioFiles; }
            set { m_AudioFiles = value; }
        }
        internal ScrollingText ScrollingText
        {
            get { return m_ScrollingText; }
            set { m_ScrollingText = value; }
        }
        internal int Mode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        public CompressIssPackage(string packageFile, List<DataRow> sourceItems,
                                  Dictionary<string, string> audioFiles,int mode)
        {
            m_PackageFile = packageFile;
            m_SourceItems = sourceItems;
            m_AudioFiles = audioFiles;
            m_ScrollingText = null;
            m_Mode = mode;

            m_BufferFolder = Application.StartupPath + "\\buffer\\";
            if (!Directory.Exists(m_BufferFolder))
            {
                DirectoryInfo tmpDir = new DirectoryInfo(m_BufferFolder);
                tmpDir.Create();
                tmpDir.Attributes = tmpDir.Attributes | FileAttributes.Hidden;
            }
        }

        public CompressIssPackage(string packageFile,List<DataRow> sourceItems,
                                  Dictionary<string, string> audioFiles, int mode,ScrollingText scrollingText)
        {
            m_PackageFile = packageFile;
            m_SourceItems = sourceItems;
            m_AudioFiles = audioFiles;
            m_ScrollingText = scrollingText;
            m_Mode = mode;

            m_BufferFolder = Application.StartupPath + "\\buffer\\";
            if (!Directory.Exists(m_BufferFolder))
            {
                DirectoryInfo tmpDir = new DirectoryInfo(m_BufferFolder);
                tmpDir.Create();
                tmpDir.Attributes = tmpDir.Attributes | FileAttributes.Hidden;
            }
        }

        /// <summary>
        /// 压缩打包
        /// </summary>
        /// <param name="worker"></param>
        /// <param name="e"></param>
        public bool DoCompress(BackgroundWorker worker, DoWorkEventArgs e)
        {
            int progress = 0;
            string fExt = Utilities.GetFileExtension(m_PackageFile);

            if (m_SourceItems.Count == 0)
            {
                return false;
            }

            List<string> allFiles = CreateXmlFile();
            if (allFiles == null || allFiles.Count == 0)
            {
                return false;
            }

            worker.ReportProgress(++progress);
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            {
                using (BinaryWriter fniss = new BinaryWriter(File.Open(m_PackageFile, FileMode.Create)))
                {
                    //文件头信息
                    FileHeader fileHeader = new FileHeader(fExt, (ushort)allFiles.Count);
                    worker.ReportProgress(++progress);

                    //文件描述(计算DataOffset)
                    FileTable fileTable = new FileTable(allFiles);
                    worker.ReportProgress(++progress);
                    fileHeader.FileSize = fileTable.TotalFileSize;
                    fileHeader.DataOffset = fileTable.BaseDataOffset;
                    fniss.Write(fileHeader.GetByteArray());
                    worker.ReportProgress(++progress);
                    fniss.Write(fileTable.GetByteArray());
                    worker.ReportProgress(++progress);

                    //文件数据
                    int idx = 0;
                    FileInfo finfo;
                    byte[] buffer;
                    int fileLen, fileRest, padding = 0;
                    int bufferSize = 8 << 10;   //缓冲区,默认8KB
                    int bufferLeft = 0;
                    List<byte> sigList;
                    byte[] sigInfo, sigStream, sigArr, sigTail;
                    List<byte> allFileSigList = new List<byte>();
                    foreach (string file in allFiles)
                    {
                        if (File.Exists(file))
                        {
                            finfo = new FileInfo(file);
                            fileLen = (int)finfo.Length;
                            if (file.EndsWith(".xml"))  //xml文件存在补齐
                            {
                                padding = (fileLen + 3) / 4 * 4;
                            }

                            //剩余字节数
                            bufferLeft = fileLen;
                            if (fileLen > MAX_FILE_SIGNATURE_SIZE)
                            {
                                bufferSize = (int)Math.Ceiling((double)fileLen / 4096);
                            }
                            worker.ReportProgress(++progress);

                            using (BinaryReader fnimp = new BinaryReader(finfo.OpenRead(), System.Text.Encoding.Default))
                            {
                                sigList = new List<byte>();     //创建新的签名列表
                                while (bufferLeft > 0)
                                {
                                    if (bufferLeft >= bufferSize)
                                    {
                                        buffer = new byte[bufferSize];
                                    }
                                    else
                                    {
                                        buffer = new byte[bufferLeft];
                                    }
                                    fnimp.Read(buffer, 0, buffer.Length);
                                    bufferLeft -= buffer.Length;
                                    fniss.Write(buffer);
                                    sigStream = GetFileSignature(buffer, false);
                                    foreach (byte b in sigStream)
                                    {
                                        sigList.Add(b);
                                    }
                                }
                                worker.ReportProgress(++progress);

                                //转成byte[]
                                sigList.Add((byte)(fileLen >> 24 & 0xFF));
                                sigList.Add((byte)(fileLen >> 16 & 0xFF));
                                sigList.Add((byte)(fileLen >> 8 & 0xFF));
                                sigList.Add((byte)(fileLen >> 0 & 0xFF));
                                sigList.Add(0x57);  //W
                                sigList.Add(0x68);  //h
                                sigList.Add(0x79);  //y
                                sigList.Add(0x3F);  //?
                                sigArr = new byte[sigList.Count];
                                for (int i = 0; i < sigList.Count; i++)
                                {
                                    sigArr[i] = sigList[i];
                                }

                                //写入MD5签名信息
                                sigInfo = GetFileSignature(sigArr, true);
                                fniss.Seek(FileHeader.SIZE + idx * FileItem.SIZE + 16, SeekOrigin.Begin);
                                fniss.Write(sigInfo);
                                fniss.Seek(0, SeekOrigin.End);
                                foreach (byte b in sigInfo)
                                {
                                    allFileSigList.Add(b);
                                }
                            }
                            worker.ReportProgress(++progress);

                            //写入填充数据
                            fileRest = 4 - fileLen % 4;
                            if (fileRest != 4)
                            {
                                buffer = new byte[fileRest];
                                for (int i = 0; i < fileRest; i++)
                                {
                                    buffer[i] = 0xFF;
                                }
                                fniss.Write(buffer);
                            }
                        }
                        idx++;
                        worker.ReportProgress(++progress);
                    }

                    //计算文件签名
                    allFileSigList.Add((byte)(fileHeader.FileSize >> 24 & 0xFF));
                    allFileSigList.Add((byte)(fileHeader.FileSize >> 16 & 0xFF));
                    allFileSigList.Add((byte)(fileHeader.FileSize >> 8 & 0xFF));
                    allFileSigList.Add((byte)(fileHeader.FileSize >> 0 & 0xFF));
                    allFileSigList.Add(0x49); //I
                    allFileSigList.Add(0x53); //S
                    allFileSigList.Add(0x65); //e
                    allFileSigList.Add(0x65); //e

                    sigTail = new byte[allFileSigList.Count];
                    for (int i = 0; i < allFileSigList.Count; i++)
                    {
                        sigTail[i] = allFileSigList[i];
                    }
                    sigTail = GetFileSignature(sigTail, true);
                    worker.ReportProgress(++progress);

                    //写入文件尾部签名
                    fniss.Seek(64, System.IO.SeekOrigin.Begin);
                    fniss.Write(sigTail);
                    fniss.Seek(0, SeekOrigin.End);
                    fniss.Close();
                    worker.ReportProgress(++progress);

                    //异或操作
                    uint total = 0;
                    int pwdCnt = 0;
                    byte[] pwdArray = GetPasswordArray(fileHeader.RandomNumber);
                    worker.ReportProgress(++progress);

                    using (FileStream fs = new FileStream(m_PackageFile, FileMode.Open))
                    {
                        //文件表数据
                        bufferSize = (int)(fileHeader.DataOffset - FileHeader.SIZE);
                        buffer = new byte[bufferSize];
                        fs.Seek(FileHeader.SIZE, SeekOrigin.Begin);
                        fs.Read(buffer, 0, bufferSize);
                        worker.ReportProgress(++progress);
                        pwdCnt = 0;
                        for (int i = 0; i < buffer.Length; i++)
                        {
                            buffer[i] ^= pwdArray[pwdCnt++];
                            total += buffer[i];
                            if (pwdCnt >= CompressImpPackage.PASSWORD_ARRAY_LENGTH)
                            {
                                pwdCnt = 0;
                            }
                        }

                        //最后计算异或校验值
                        total ^= 0x6B5376C5;

                        //写入数据
                        fs.Seek(FileHeader.SIZE, SeekOrigin.Begin);
                        fs.Write(buffer, 0, bufferSize);
                        worker.ReportProgress(++progress);

                        //XML数据
                        buffer = new byte[padding];
                        fs.Seek((int)fileHeader.DataOffset, SeekOrigin.Begin);
                        fs.Read(buffer, 0, padding);
                        worker.ReportProgress(++progress);
                        pwdCnt = 0;
                        for (int i = 0; i < buffer.Length; i++)
                        {
                            buffer[i] ^= pwdArray[pwdCnt++];
                            if (pwdCnt >= CompressImpPackage.PASSWORD_ARRAY_LENGTH)
                            {
                                pwdCnt = 0;
                            }
                        }
                        fs.Seek((int)fileHeader.DataOffset, SeekOrigin.Begin);
                        fs.Write(buffer, 0, padding);
                        worker.ReportProgress(++progress);

                        //写入校检和
                        buffer = new byte[FileHeader.SIZE];
                        fs.Seek(0, SeekOrigin.Begin);
                        fs.Read(buffer, 0, FileHeader.SIZE);
                        worker.ReportProgress(++progress);
                        //校验和
                        for (int i = 88; i < 92; i++)
                        {
                            buffer[i] = (byte)((total >> (0x5B - i) * 8) & 0xFF);
                        }
                        //计算头信息校验和
                        total = 0;
                        for (int i = 0; i < 92; i++)
                        {
                            total += buffer[i];
                        }
                        total ^= 0x7EE653F2;
                        for (int i = 92; i < 96; i++)
                        {
                            buffer[i] = (byte)((total >> (0x5F - i) * 8) & 0xFF);
                        }

                        //写入头部信息
                        fs.Seek(0, SeekOrigin.Begin);
                        fs.Write(buffer, 0, FileHeader.SIZE);
                        worker.ReportProgress(++progress);
                        fs.Close();
                    }
                }
                worker.ReportProgress(++progress);
            }
            return true;
        }

        /// <summary>
        /// 生成密码数组
        /// </summary>
        /// <param name="random"></param>
        /// <returns></returns>
        private byte[] GetPasswordArray(uint random)
        {
            List<byte> tmpList = new List<byte>();
            byte[] inData = new byte[12];
            uint cntRan = random;
            inData[4] = 0x00;
            inData[5] = 0x00;
            inData[6] = 0x00;
            inData[7] = 0x00;
            inData[8] = 0x00;
            inData[9] = 0x00;
            inData[10] = 0x00;
            inData[11] = 0x00;
            byte[] keyValue;
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

            for (int i = 0; i < 1024; i++)
            {
                keyValue = BitConverter.GetBytes(cntRan);
                for (int j = 3; j >= 0; j--)
                {
                    inData[3 - j] = keyValue[j];
                }
                keyValue = md5.ComputeHash(inData);

                foreach (byte b in keyValue)
                {
                    if (b == 0x00)
                    {
                        tmpList.Add(155);
                    }
                    else if (b == 0xFF)
                    {
                        tmpList.Add(166);
                    }
                    else
                    {
                        tmpList.Add(b);
                    }
                }
                cntRan += 675;
            }

            byte[] result = new byte[CompressImpPackage.PASSWORD_ARRAY_LENGTH];
            for (int i = 0; i < CompressImpPackage.PASSWORD_ARRAY_LENGTH; i++)
            {
                result[i] = tmpList[i];
            }
            return result;
        }

        /// <summary>
        /// 获取MD5签名
        /// </summary>
        /// <param name="isFull">是否对整个文件求MD5</param>
        /// <returns></returns>
        private byte[] GetFileSignature(byte[] buffer, bool isFull)
        {
            byte[] dataArr;
            int totalLen = buffer.Length;
            if (totalLen > 0x2000)
            {
                dataArr = new byte[0x2000];
            }
            else
            {
                dataArr = new byte[totalLen];
            }
            for (int i = 0; i < 0x2000 && i < totalLen; i++)
            {
                dataArr[i] = buffer[i];
            }

            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            if (isFull)
            {
                return md5.ComputeHash(buffer);
            }
            return md5.ComputeHash(dataArr);
        }

        /// <summary>
        /// 写临时XML文件
        /// </summary>
        /// <returns></returns>
        private List<string> CreateXmlFile()
        {
            if (m_SourceItems == null || m_SourceItems.Count == 0)
            {
                return null;
            }

            List<string> sFiles = new List<string>();
            string sXmlFile = m_BufferFolder + "iPoster.xml";

            using (StreamWriter fnXml = new StreamWriter(sXmlFile, false, System.Text.Encoding.Default))
            {
                fnXml.WriteLine("<?xml version=\"1.0\" encoding=\""
                    + System.Text.Encoding.Default.BodyName + "\"?>");
                fnXml.WriteLine("<programe>");
                fnXml.WriteLine("<group name=\"ISS\" syncmode=\"" + m_Mode.ToString() + "\" audiolist=\"audio\">");
                sFiles.Add(sXmlFile);

                string pattern = "<pi name=\"{0}\" video=\"{1}\" mode=\"{2}\" interval=\"{3}\"/>";
                string sAllName;
                foreach (DataRow row in m_SourceItems)
                {
                    fnXml.WriteLine(string.Format(pattern, row["sequenceNumber"],
                                Utilities.PreProcessFileName4Xml(row["imageFile"].ToString()),
                                row["transferMode"], row["intervalTime"]));

                    sAllName = row["imageFileFull"].ToString();
                    if (!string.IsNullOrEmpty(sAllName) && File.Exists(sAllName)
                        && !sFiles.Contains(sAllName))
                    {
                        sFiles.Add(sAllName);
                    }
                }
                fnXml.WriteLine("</group>");

                fnXml.WriteLine("<group name=\"audio\">");
                int idx = 0;
                pattern = "<pi name=\"{0}\" audio=\"{1}\" interval=\"{2}\"/>";
                foreach (KeyValuePair<string, string> kvp in m_AudioFiles)
                {
                    idx++;
                    sAllName = Utilities.GetFileName(kvp.Key);
                    fnXml.WriteLine(string.Format(pattern, idx, sAllName, kvp.Value));
                    if (!string.IsNullOrEmpty(kvp.Key) && File.Exists(kvp.Key)
                        && !sFiles.Contains(kvp.Key))
                    {
                        sFiles.Add(kvp.Key);
                    }
                }
                fnXml.WriteLine("</group>");

                if (m_ScrollingText != null && m_ScrollingText.Enabled)
                {
                    string strXmlInfo = m_ScrollingText.ToString();
                    if (!string.IsNullOrEmpty(strXmlInfo))
                    {
                        fnXml.WriteLine("<group name=\"scrolltext\" encode=\""
                            + System.Text.Encoding.Default.BodyName + "\">");
                        fnXml.WriteLine(strXmlInfo);
                        fnXml.WriteLine("</group>");

                        sFiles.Add(m_ScrollingText.TextFilePath);
                    }
                }

                fnXml.WriteLine("</programe>");
                fnXml.Close();
            }
            return sFiles;
        }
    }

    /// <summary>
    /// 滚动文本
    /// </summary>
    public class ScrollingText
    {
        private const string PATTERN = "<pi name=\"1\" text=\"{0}\" fg_color=\"\" bg_color=\"\" style=\"\" speed=\"1\"/>";

        private bool m_Enabled;
        private string m_Name;
        private string m_TextFilePath;
        private Color m_ForeColor;
        private Color m_BackColor;
        private int m_Style;
        private int m_Speed;

        private int m_FontSize;
        private string m_Transparency;
        private string m_Position;
        private string m_textstring;

        public string TextString
        {
            get { return m_textstring; }
            set { m_textstring = value; }
        }

        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        public string TextFilePath
        {
            get { return m_TextFilePath; }
            set { m_TextFilePath = value; }
        }
        public Color ForeColor
        {
            get { return m_ForeColor; }
            set { m_ForeColor = value; }
        }
        public Color BackColor
        {
            get { return m_BackColor; }
            set { m_BackColor = value; }
        }
        public int FontSize
        {
            get { return m_FontSize; }
            set
            {
                if (value == 20)
                {
                    m_FontSize = 24;
                }
                else if (value == 24)
                {
                    m_FontSize = 20;
                }
                else
                {
                    m_FontSize = value;
                }
            }
        }
        public string Transparency
        {
            get { return m_Transparency; }
            set { m_Transparency = value; }
        }
        public int Style
        {
            get { return m_Style; }
            set { m_Style = value; }
        }
        public int Speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }
        public string Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public ScrollingText()
            : this(null)
        {
        }

        public ScrollingText(string textPath)
        {
            m_Enabled = true;
            m_Name = "1";
            m_TextFilePath = textPath;
            m_ForeColor = Color.Black;
            m_BackColor = Color.Transparent;
            m_Style = 1;
            m_Speed = 1;
            m_Position = null;

            if (string.IsNullOrEmpty(m_TextFilePath) || !File.Exists(m_TextFilePath))
            {
                m_Enabled = false;
                m_TextFilePath = string.Empty;
            }
        }

        /// <summary>
        /// 输出ISS中的滚动字幕字符串
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (!m_Enabled)
            {
                return string.Empty;
            }

            if (!File.Exists(m_TextFilePath))
            {
                return string.Empty;
            }
            return string.Format(PATTERN, Utilities.GetFileName(m_TextFilePath));
        }
    }
}
