using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;

namespace QuataLia.PackageCore
{
    public class CompressImpPackage
    {
        /// <summary>
        /// 文件签名校验算法支持的文件长度最大值。33,554,432 = 32*1024*1024，即32M
        /// </summary>
        internal static long MAX_FILE_SIGNATURE_SIZE = 32 * 1024 * 1024;

        /// <summary>
        /// 密码数组长度。必须是1024的整数，以保证加密的循环性
        /// </summary>
        internal static int PASSWORD_ARRAY_LENGTH = 16 * 1024;

        private string m_BufferFolder = null;

        #region "Properties..."
        /// <summary>
        /// IMP文件打包过程中Progress的最大值
        /// </summary>
        public int MaxProgressValue
        {
            get
            {
                int maxProgressValue = 0;
                if (m_SourceItems != null && m_SourceItems.Count > 0)
                {
                    maxProgressValue = 15 + 4 * m_SourceItems.Count;
                }

                return maxProgressValue;
            }
        }
        #region "IMP file..."
        private string m_PackageFile;
        /// <summary>
        /// IMP文件的路径
        /// </summary>
        internal string PackageFile
        {
            get { return m_PackageFile; }
            set { m_PackageFile = value; }
        }
        #endregion

        #region "Source..."
        private List<DataRow> m_SourceItems;
        /// <summary>
        /// 用于进行压缩操作的数据集
        /// </summary>
        internal List<DataRow> SourceItems
        {
            get { return m_SourceItems; }
            set { m_SourceItems = value; }
        }
        #endregion

        #region "Scrolling text..."
        private ScrollingText m_ScrollingText;
        /// <summary>
        /// 滚动字幕对象
        /// </summary>
        internal ScrollingText ScrollingText
        {
            get { return m_ScrollingText; }
            set { m_ScrollingText = value; }
        }
        #endregion
        #endregion

        #region "Constructor, Destructor..."
        /// <summary>
        /// IMP压缩类构造函数：使用packageFile指定IMP文件的存储路径；
        /// 使用sourceItems指定用于压缩打包的数据集
        /// </summary>
        /// <param name="packageFile">IMP文件路径</param>
        /// <param name="sourceItems">源数据集</param>
        public CompressImpPackage(string packageFile, List<DataRow> sourceItems)
        {
            this.m_PackageFile = packageFile;
            this.m_SourceItems = sourceItems;
            this.m_ScrollingText = null;

            //如果缓存目录不存在，则创建之
            this.m_BufferFolder = Application.StartupPath + @"\buffer\";
            if (!Directory.Exists(this.m_BufferFolder))
            {
                DirectoryInfo dir = new DirectoryInfo(this.m_BufferFolder);
                dir.Create();
                dir.Attributes |= FileAttributes.Hidden;
            }
        }

        /// <summary>
        /// IMP压缩类构造函数：使用packageFile指定IMP文件的存储路径；
        /// 使用sourceItems指定用于压缩打包的数据集；
        /// scrollingText用于压缩输出滚动字幕文本
        /// </summary>
        /// <param name="packageFile">IMP文件路径</param>
        /// <param name="sourceItems">源数据集</param>
        /// <param name="scrollingText">滚动字幕</param>
        public CompressImpPackage(string packageFile, List<DataRow> sourceItems, 
            ScrollingText scrollingText)
        {
            this.m_PackageFile = packageFile;
            this.m_SourceItems = sourceItems;
            this.m_ScrollingText = scrollingText;
            this.m_BufferFolder = Application.StartupPath + @"\buffer\";
            if (!Directory.Exists(this.m_BufferFolder))
            {
                DirectoryInfo dir = new DirectoryInfo(this.m_BufferFolder);
                dir.Create();
                dir.Attributes |= FileAttributes.Hidden;
            }
        }
        #endregion

        #region "Packaging IMP file..."
        /// <summary>
        /// 执行压缩操作，如果成功，返回true，否则，返回false
        /// </summary>
        /// <returns>压缩操作是否成功</returns>
        public bool DoCompress(BackgroundWorker worker, DoWorkEventArgs e)
        {
            int progressValue = 0;
            string fileExtName = Utilities.GetFileExtension(this.m_PackageFile);

            //如果源数据为空，则返回false
            if (this.m_SourceItems.Count == 0)
            {
                return false;
            }

            //创建用于打包压缩的xml文件
            List<string> fileList = CreateXmlFile();
            if (fileList == null || fileList.Count == 0)
            {
                return false;
            }else
            {
                worker.ReportProgress(++progressValue);
            }

            //开始写入数据
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }else
            {
                FileHeader fileHeader = null;
                int alignedXmlSize = 0;
                using (BinaryWriter bw = new BinaryWriter(File.Open(this.m_PackageFile, FileMode.Create)))
                {
                    fileHeader = new FileHeader(fileExtName, (ushort)fileList.Count);
                    worker.ReportProgress(++progressValue);
                    FileTable fileTable = new FileTable(fileList);
                    worker.ReportProgress(++progressValue);
                    fileHeader.FileSize = fileTable.TotalFileSize;
                    fileHeader.DataOffset = fileTable.BaseDataOffset;
                    bw.Write(fileHeader.GetByteArray());
                    worker.ReportProgress(++progressValue);
                    bw.Write(fileTable.GetByteArray());
                    worker.ReportProgress(++progressValue);
                    int dataOffset = 0;
                    int bufferSize = 8 * 1024;
                    byte[] bufferBytes4ReadFile;
                    List<byte> totalSignatureByteList = new List<byte>();
                    foreach (string file in fileList)
                    {
                        if (!File.Exists(file))
                        {
                            dataOffset++;
                            worker.ReportProgress(++progressValue);
                            continue;
                        }

                        //先计算文件签名
                        FileInfo fi = new FileInfo(file);
                        int fileSize = (int)fi.Length;
                        if (file.EndsWith(".xml"))
                        {
                            //保存内存填充后的大小，后面在进行6.2类算法处理的时候，需要使用
                            alignedXmlSize = (fileSize + 3) / 4 * 4;
                        }
                        int totalSize = fileSize;
                        if (fileSize > CompressImpPackage.MAX_FILE_SIGNATURE_SIZE)
                        {
                            bufferSize = (int)Math.Ceiling((double)fileSize / (4 * 1024));
                        }

                        worker.ReportProgress(++progressValue);

                        //读取文件, 并一边保存到文件里一边计算文件签名
                        using (BinaryReader br = new BinaryReader(fi.OpenRead(), Encoding.Default))
                        {
                            List<byte> byteList = new List<byte>();
                            while (totalSize > 0)
                            {
                                if (totalSize < bufferSize)
                                {
                                    bufferBytes4ReadFile = new byte[totalSize];
                                }
                                else
                                {
                                    bufferBytes4ReadFile = new byte[bufferSize];
                                }
                                br.Read(bufferBytes4ReadFile, 0, bufferBytes4ReadFile.Length);
                                totalSize -= bufferBytes4ReadFile.Length;
                                bw.Write(bufferBytes4ReadFile);
                                byte[] signature = GetFileSignature(bufferBytes4ReadFile, false);
                                foreach (byte singleByte in signature)
                                {
                                    byteList.Add(singleByte);
                                }
                            }

                            //附加文件长度
                            worker.ReportProgress(++progressValue);
                            byteList.Add((byte)((fileSize >> 24) & 0xFF));
                            byteList.Add((byte)((fileSize >> 16) & 0xFF));
                            byteList.Add((byte)((fileSize >> 8) & 0xFF));
                            byteList.Add((byte)(fileSize & 0xFF));
                            //附加特征字符串“Why?”
                            byteList.Add(87);
                            byteList.Add(104);
                            byteList.Add(121);
                            byteList.Add(63);

                            //对文件签名和文件长度再次进行签名处理
                            totalSize = 0;
                            bufferBytes4ReadFile = new byte[byteList.Count];
                            for (int i = 0; i < byteList.Count; i++)
                            {
                                bufferBytes4ReadFile[i] = byteList[i];
                            }
                            byte[] finalSignature = GetFileSignature(bufferBytes4ReadFile, true);

                            //把以保持到文件里的文件签名重新写文件签名
                            bw.Seek(FileHeader.SIZE 
                                + dataOffset * FileItem.SIZE + 16, SeekOrigin.Begin);
                            bw.Write(finalSignature);

                            //重新把光标置于文件末尾
                            bw.Seek(0, SeekOrigin.End);

                            //把最终的签名内容保持到列表里
                            foreach (byte b in finalSignature)
                            {
                                totalSignatureByteList.Add(b);
                            }
                        }

                        //文件需4字节对齐
                        worker.ReportProgress(++progressValue);
                        int remainder = 4 - fileSize % 4;
                        if (remainder != 4)
                        {
                            bufferBytes4ReadFile = new byte[remainder];
                            for (int i = 0; i < remainder; i++)
                            {
                                bufferBytes4ReadFile[i] = 0xFF;
                            }
                            bw.Write(bufferBytes4ReadFile);
                        }
                        dataOffset++;
                        worker.ReportProgress(++progressValue);
                    }
                    
                    //附加文件长度
                    totalSignatureByteList.Add((byte)((fileHeader.FileSize >> 24) & 0xFF));
                    totalSignatureByteList.Add((byte)((fileHeader.FileSize >> 16) & 0xFF));
                    totalSignatureByteList.Add((byte)((fileHeader.FileSize >> 8) & 0xFF));
                    totalSignatureByteList.Add((byte)(fileHeader.FileSize & 0xFF));
                    //附加特征字符串“ISee”
                    totalSignatureByteList.Add(73);
                    totalSignatureByteList.Add(83);
                    totalSignatureByteList.Add(101);
                    totalSignatureByteList.Add(101);

                    //计算最终的文件签名
                    bufferBytes4ReadFile = new byte[totalSignatureByteList.Count];
                    for (int i = 0; i < totalSignatureByteList.Count; i++)
                    {
                        bufferBytes4ReadFile[i] = totalSignatureByteList[i];
                    }
                    byte[] fileSignature = GetFileSignature(bufferBytes4ReadFile, true);
                    worker.ReportProgress(++progressValue);

                    //把文件签名写入IMP文件
                    bw.Seek(64, SeekOrigin.Begin);
                    bw.Write(fileSignature);
                    bw.Seek(0, SeekOrigin.End);
                    bw.Close();
                }
                worker.ReportProgress(++progressValue);

                #region "Password Algorithm"
                //密码计数器
                uint passwordAlgorithmCounter = 0;

                #region "Password Algorithm 7.3"
                //计算加密用的密码数组
                byte[] passwordByteArray = GetPasswordArray(fileHeader.RandomNumber);
                worker.ReportProgress(++progressValue);
                //使用密码数组进行加密
                using (FileStream fs = new FileStream(this.m_PackageFile, FileMode.Open))
                {
                    byte[] buffBytes = new byte[(int)(fileHeader.DataOffset - FileHeader.SIZE)];
                    fs.Seek(FileHeader.SIZE, SeekOrigin.Begin);
                    fs.Read(buffBytes, 0, buffBytes.Length);
                    worker.ReportProgress(++progressValue);
                    int loopCounter = 0;
                    for (int i = 0; i < buffBytes.Length; i++)
                    {
                        buffBytes[i] ^= passwordByteArray[loopCounter++];
                        passwordAlgorithmCounter += buffBytes[i];
                        if (loopCounter >= CompressImpPackage.PASSWORD_ARRAY_LENGTH)
                        {
                            loopCounter = 0;
                        }
                    }
                    passwordAlgorithmCounter ^= 0x6B3AC685;
                    
                    fs.Seek(FileHeader.SIZE, SeekOrigin.Begin);
                    fs.Write(buffBytes, 0, buffBytes.Length);
                    worker.ReportProgress(++progressValue);
                }

                //把文件数据区加密
                using (FileStream fs = new FileStream(this.m_PackageFile, FileMode.Open))
                {
                    byte[] buffBytes = new byte[alignedXmlSize];
                    fs.Seek((int)fileHeader.DataOffset, SeekOrigin.Begin);
                    fs.Read(buffBytes, 0, alignedXmlSize);
                    worker.ReportProgress(++progressValue);
                    int loopCounter = 0;
                    for (int i = 0; i < buffBytes.Length; i++)
                    {
                        buffBytes[i] ^= passwordByteArray[loopCounter++];
                        if (loopCounter >= CompressImpPackage.PASSWORD_ARRAY_LENGTH)
                        {
                            loopCounter = 0;
                        }
                    }
                    fs.Seek((int)fileHeader.DataOffset, SeekOrigin.Begin);
                    fs.Write(buffBytes, 0, alignedXmlSize);
                    worker.ReportProgress(++progressValue);
                }
                #endregion

                #region "Password Algorithm 7.4"
                using (FileStream fs = new FileStream(this.m_PackageFile, FileMode.Open))
                {
                    int bufferSize = FileHeader.SIZE;
                    byte[] bufferBytes = new byte[bufferSize];
                    fs.Seek(0, SeekOrigin.Begin);
                    fs.Read(bufferBytes, 0, bufferSize);
                    worker.ReportProgress(++progressValue);
                    for (int i = 88; i < 92; i++)
                    {
                        bufferBytes[i] = (byte)((passwordAlgorithmCounter >> ((91 - i) * 8)) & 0xFF);
                    }

                    //先初始化密码计数器
                    passwordAlgorithmCounter = 0;
                    //计算文件头的校验和
                    for (int i = 0; i < 92; i++)
                    {
                        passwordAlgorithmCounter += bufferBytes[i];
                    }
                    passwordAlgorithmCounter ^= 0x7EF63352;
                    for (int i = 92; i < 96; i++)
                    {
                        bufferBytes[i] = (byte)((passwordAlgorithmCounter >> ((95 - i) * 8)) & 0xFF);
                    }
                    fs.Seek(0, SeekOrigin.Begin);
                    fs.Write(bufferBytes, 0, bufferSize);
                    worker.ReportProgress(++progressValue);
                    fs.Close();
                }
                #endregion
                #endregion

                worker.ReportProgress(++progressValue);
            }
            return true;
        }

        /// <summary>
        /// 获取指定随机数的密码数组
        /// </summary>
        /// <param name="random">种子随机数</param>
        /// <returns>密码数组</returns>
        private byte[] GetPasswordArray(uint random)
        {
            List<byte> byteList = new List<byte>();
            byte[] passwordBytes = new byte[12];
            uint tempRandom = random;
            passwordBytes[4] = 0x00;
            passwordBytes[5] = 0x00;
            passwordBytes[6] = 0x00;
            passwordBytes[7] = 0x00;
            passwordBytes[8] = 0x00;
            passwordBytes[9] = 0x00;
            passwordBytes[10] = 0x00;
            passwordBytes[11] = 0x00;
            byte[] buffBytes;
            byte[] sourceBytes;
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            for (int j = 0; j < 1024; j++)
            {
                sourceBytes = BitConverter.GetBytes(tempRandom);
                for (int i = 3; i >= 0; i--)
                {
                    passwordBytes[3 - i] = sourceBytes[i];
                }
                buffBytes = md5.ComputeHash(passwordBytes);
                foreach (byte sb in buffBytes)
                {
                    if (sb != 0x00 && sb != 0xFF)
                    {
                        byteList.Add(sb);
                    }else
                    {
                        if (sb == 0x00)
                        {
                            byteList.Add(0x9B);
                        }
                        else if (sb == 0xFF)
                        {
                            byteList.Add(0xA6);
                        }
                    }
                }
                tempRandom += 675;
            }

            sourceBytes = new byte[CompressImpPackage.PASSWORD_ARRAY_LENGTH];
            for (int i = 0; i < CompressImpPackage.PASSWORD_ARRAY_LENGTH; i++)
            {
                sourceBytes[i] = byteList[i];
            }
            return sourceBytes;
        }

        /// <summary>
        /// 获取指定字节数组的文件签名，如果isFull为true时，计算的文件签名是基于全部字节
        /// </summary>
        /// <param name="buffer">字节数组</param>
        /// <param name="isFull">如果isFull为true时，计算的文件签名是基于全部字节</param>
        /// <returns>返回128位的签名数组</returns>
        private byte[] GetFileSignature(byte[] buffer, bool isFull)
        {
            byte[] buffBytes;
            int bufferLength = buffer.Length;
            if (bufferLength > 8 * 1024)
            {
                buffBytes = new byte[8 * 1024];
            }else
            {
                buffBytes = new byte[bufferLength];
            }
            for (int i = 0; i < 8 * 1024 && i < bufferLength; i++)
            {
                buffBytes[i] = buffer[i];
            }
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            if (isFull)
            {
                return md5.ComputeHash(buffer);
            }else
            {
                return md5.ComputeHash(buffBytes);
            }
        }

        /// <summary>
        /// 根据指定的数据集对象，创建用于压缩IMP文件的xml文件，并以List的形式返回
        /// </summary>
        /// <returns>List集合对象</returns>
        private List<string> CreateXmlFile()
        {
            if (this.m_SourceItems == null || this.m_SourceItems.Count == 0)
            {
                return null;
            }


            //先创建Xml文件到磁盘
            List<string> fileList = new List<string>();

            string xmlFilePath = m_BufferFolder + "iPoster.xml";
            string template = "<pi name=\"{0}\" video=\"{1}\" audio=\"{2}\" mode=\"{3}\" interval=\"{4}\"/>";
            using (StreamWriter sw = new StreamWriter(xmlFilePath, false, Encoding.Default))
            {
                sw.WriteLine("<?xml version=\"1.0\" encoding=\"" 
                    + Encoding.Default.BodyName + "\"?>");
                sw.WriteLine("<programe>");
                sw.WriteLine("<group name=\"IMP\" syncmode=\"0\">");
                fileList.Add(xmlFilePath);

                string file;
                
                //如果是中心下发的任务文件，file字段的值是null，需要跳过此步
                foreach (DataRow r in this.m_SourceItems)
                {
                    sw.WriteLine(string.Format(template,
                        r["sequenceNumber"],
                        Utilities.PreProcessFileName4Xml(r["imageFile"].ToString()),
                        Utilities.PreProcessFileName4Xml(r["audioFile"].ToString()),
                        r["transferMode"], r["intervalTime"]));
                    file = r["imageFileFull"].ToString();
                    if (!string.IsNullOrEmpty(file) && File.Exists(file) && !fileList.Contains(file))
                    {
                        fileList.Add(file);
                    }
                    file = r["audioFileFull"].ToString();
                    if (!string.IsNullOrEmpty(file) && File.Exists(file) && !fileList.Contains(file))
                    {
                        fileList.Add(file);
                    }
                }
                sw.WriteLine("</group>");

                if (this.m_ScrollingText != null && this.m_ScrollingText.Enabled)
                {
                    string scrollingDataSection = m_ScrollingText.ToString();
                    if (!string.IsNullOrEmpty(scrollingDataSection))
                    {
                        sw.WriteLine("<group name=\"scrolltext\" encode=\""
                            + Encoding.Default.BodyName + "\">");
                        sw.WriteLine(scrollingDataSection);
                        sw.WriteLine("</group>");

                        fileList.Add(this.m_ScrollingText.TextFilePath);
                    }
                }

                sw.WriteLine("</programe>");
                sw.Close();
            }
            return fileList;
        }
        #endregion
    }
}
