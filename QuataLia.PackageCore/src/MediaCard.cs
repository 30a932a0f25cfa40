using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuataLia.PackageCore
{
    /// <summary>
    /// Create circle card and load card, examine circle card content
    /// 创建循环卡，读取循环卡，及判断循环卡内容
    /// </summary>
    public sealed class MediaCard
    {
        #region member variable
        
        internal static long MAX_FILE_SIGNATURE_SIZE = 0x2000000;
        internal static int PASSWORD_ARRAY_LENGTH = 16384; //0x4000

        private string m_BufferFolder;
        private int m_MaxProgressValue;
        private string m_SchedulePackage;
        private bool m_IsAdvancedSchedule;
        private List<ScheduleItem> m_ScheduleItems;

        #endregion

        #region properties
        /// <summary>
        /// 获取或设置磁卡节目包文件名
        /// </summary>
        internal string SchedulePackage
        {
            get { return m_SchedulePackage; }
            set { m_SchedulePackage = value; }
        }

        /// <summary>
        /// 获取或设置磁卡是否存放复杂节目单
        /// </summary>
        internal bool IsAdvancedSchedule
        {
            get { return m_IsAdvancedSchedule; }
            set { m_IsAdvancedSchedule = value; }
        }

        /// <summary>
        /// 获取或设置节目单项目
        /// </summary>
        internal List<ScheduleItem> ScheduleItems
        {
            get { return m_ScheduleItems; }
            set { m_ScheduleItems = value; }
        }
        #endregion

        #region constructor
        /// <summary>
        /// 创建新的循环卡
        /// </summary>
        /// <param name="items">节目单项目列表</param>
        /// <param name="advancedSchedule">是否复杂节目单</param>
        public MediaCard(List<ScheduleItem> items, bool advancedSchedule): 
          this(null, items, advancedSchedule)
        {     
        }

        /// <summary>
        /// 创建新的循环卡
        /// </summary>
        /// <param name="schedulePackage">节目包路径及文件名，如果路径及文件名为空时按照默认路径及文件名</param>
        /// <param name="items">节目单项目列表</param>
        /// <param name="advancedSchedule">是否复杂节目单</param>
        public MediaCard(string schedulePackage, List<ScheduleItem> items, bool advancedSchedule)
        {
            //判断并建立缓冲目录   
            m_BufferFolder = Application.StartupPath + "\\buffer\\";
            if (!Directory.Exists(m_BufferFolder))
            {
                DirectoryInfo dir = new DirectoryInfo(m_BufferFolder);
                dir.Create();
                dir.Attributes |= FileAttributes.Hidden;
            }

            m_SchedulePackage = schedulePackage;
            m_IsAdvancedSchedule = advancedSchedule;
            m_ScheduleItems = items;  

            //未调用属性但采用构造方法装置变量的情况
            if (string.IsNullOrEmpty(schedulePackage))
            {
                m_SchedulePackage = m_BufferFolder + "iPoster.SCH"; 
            }
            if (m_ScheduleItems == null)
            {
                m_ScheduleItems = new List<ScheduleItem>();
            }
        }
        #endregion

        #region public method
        /// <summary>
        /// 返回进度条设置的最大值
        /// </summary>
        /// <param name="diskCount">循环架盘位数量</param>
        /// <returns>进度条最大值</returns>
        public int GetMaxProgressValue(int diskCount)
        {
            m_MaxProgressValue = 0;
            foreach (ScheduleItem item in m_ScheduleItems)
            {
                m_MaxProgressValue += item.MediaCollection.Count;
            }

            //每个磁盘执行数量会相同，所以需乘以磁盘数量，再加上一个构造节目的任务
            m_MaxProgressValue = (m_MaxProgressValue + 1) * diskCount + 1;

            return m_MaxProgressValue;
        }

        /// <summary>
        /// 创建磁卡文件并复制到磁卡
        /// </summary> 
        /// <param name="worker">进度条监测器</param>
        /// <param name="e">线程参数类</param>
        /// <returns>完成结果日志列表</returns>
        public List<string> CreateCard(BackgroundWorker worker, DoWorkEventArgs e)
        {
            int iProgress = 0;        
            CreateCardParameter para = (CreateCardParameter)e.Argument;
            if (para == null || !para.IsValidParamenter)
            {
                return null;
            }

            //计算总共需要的存储空间
            long fileSize = 0;
            int rate;
            if (para.IsGroupImport) rate = para.Groups.Count;
            else rate = 1;
            FileInfo fi;
            foreach (string f in para.SystemFiles)
            {
                if (File.Exists(f))
                {
                    fi = new FileInfo(f);
                    fileSize += fi.Length * rate;
                }
            }
            foreach (string f in para.MediaFiles)
            {
                if (File.Exists(f))
                {
                    fi = new FileInfo(f);
                    if (fi.Extension.ToUpper() == ".SCH")
                    {
                        fileSize += fi.Length * rate;
                    }
                    else
                    {
                        fileSize += fi.Length;
                    }
                }
            }
            fileSize = (long)(fileSize * 1.05); // Reserved 5% extra space

            worker.ReportProgress(++iProgress);

            List<string> logs = new List<string>();
            string okDisk = string.Empty;
            string noFreeDisk = string.Empty;
            string notFountDisk = string.Empty;
            string errDisk = string.Empty;

            //处理每个磁盘
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            {
                foreach (string driver in para.Disks)
                {
                    DriveInfo info = new DriveInfo(driver);
                    if (!info.IsReady)
                    {
                        notFountDisk += info.Name + ", ";
                        worker.ReportProgress(iProgress + 1 + para.SystemFiles.Count + para.MediaFiles.Count);                       
                        continue;
                    }

                    if (info.AvailableFreeSpace < fileSize)
                    {
                        noFreeDisk += info.Name + ", ";
                        worker.ReportProgress(iProgress + 1 + para.SystemFiles.Count + para.MediaFiles.Count);
                        continue;
                    }

                    bool result;

                    try
                    {
                        result = PrepareRemovableDisk(info, para);
                        worker.ReportProgress(++iProgress);
                    }
                    catch
                    {
                        result = false;
                        errDisk += info.Name + ", ";
                        worker.ReportProgress(iProgress + 1 + para.SystemFiles.Count + para.MediaFiles.Count);
                    }

                    if (result)
                    {
                        string sysPath = info.Name + "iSystem\\";
                        string mediaPath = info.Name + "iMedia\\";

                        List<string> repeatFiles = para.GetRepeatFiles();

                        string outputFile = string.Empty;
                        try
                        {
                            #region 复制系统文件
                            foreach (string f in para.SystemFiles)
                            {
                                if (File.Exists(f))
                                {
                                    if (para.IsGroupImport)
                                    {
                                        if (para.Groups.Count > 0)
                                        {
                                            if (repeatFiles.Contains(f))
                                            {
                                                foreach (string g in para.Groups)
                                                {
                                                    outputFile = GetGroupFileName(sysPath, f, g);
                                                    if (!string.IsNullOrEmpty(outputFile))
                                                    {
                                                        File.Copy(f, outputFile, true);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (!f.StartsWith(sysPath))
                                                {
                                                    File.Copy(f, sysPath + Utilities.GetFileName(f), true);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (!f.StartsWith(sysPath))
                                        {
                                            File.Copy(f, sysPath + Utilities.GetFileName(f), true);
                                        }
                                    }
                                }
                                worker.ReportProgress(++iProgress);
                            }
                            #endregion

                            #region 复制媒体文件
                            foreach (string f in para.MediaFiles)
                            {
                                if (File.Exists(f))
                                {
                                    if (para.IsGroupImport)
                                    {
                                        if (repeatFiles.Contains(f))
                                        {
                                            if (para.Groups.Count > 0)
                                            {
                                                foreach (string g in para.Groups)
                                                {
                                                    outputFile = GetGroupFileName(mediaPath, f, g);
                                                    if (!string.IsNullOrEmpty(outputFile))
                                                    {
                                                        File.Copy(f, outputFile, true);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (!f.StartsWith(mediaPath))
                                            {
                                                File.Copy(f, mediaPath + Utilities.GetFileName(f), true);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (!f.StartsWith(mediaPath))
                                        {
                                            File.Copy(f, mediaPath + Utilities.GetFileName(f), true);
                                        }
                                    }
                                }
                                worker.ReportProgress(++iProgress);
                            }
                            #endregion

                            okDisk += info.Name + ", ";
                        }
                        catch
                        {
                            errDisk += info.Name + ", ";
                        }
                    }
                }

                //Check result of create card
                if (okDisk.EndsWith(", "))
                {
                    okDisk = okDisk.Substring(0, okDisk.Length - 2);
                }
                if (noFreeDisk.EndsWith(", "))
                {
                    noFreeDisk = noFreeDisk.Substring(0, noFreeDisk.Length - 2);
                }
                if (errDisk.EndsWith(", "))
                {
                    errDisk = errDisk.Substring(0, errDisk.Length - 2);
                }
                if (notFountDisk.EndsWith(", "))
                {
                    notFountDisk = notFountDisk.Substring(0, notFountDisk.Length - 2);
                }
            }

            logs.Add(okDisk);
            logs.Add(notFountDisk);
            logs.Add(noFreeDisk);
            logs.Add(errDisk);

            worker.ReportProgress(m_MaxProgressValue);
            return logs;
        }

        //群多版节目添加文件名结尾标志
        /// <summary>
        /// Add postfix on filename according to group's name.
        /// </summary>
        /// <param name="folder">文件夹名</param>
        /// <param name="fullFileName">原文件名</param>
        /// <param name="group">群名</param>
        /// <returns>New file name.</returns>
        private string GetGroupFileName(string folder, string fullFileName, string group)
        {
            string newName = folder;
            FileInfo fi = new FileInfo(fullFileName);
            string shortName = fi.Name;
            int index = shortName.LastIndexOf('.');
            if (index >= 0)
            {
                newName = folder + shortName.Substring(0, index) + "_" + group + fi.Extension;
            }
            else
            {
                newName = string.Empty;
            }

            return newName;
        }
        /// <summary>
        /// Prepare folders on removable disk.
        /// </summary>
        /// <param name="driver">Removable disk.</param>
        /// <param name="para">Parameter of creating card. </param>
        /// <returns>True – success; False - failed.</returns>
        private bool PrepareRemovableDisk(DriveInfo driver, CreateCardParameter para)
        {
            //在磁盘首目录下新建主目录

            bool isReady = driver.IsReady;
            string sysPath = driver.Name + "iSystem\\";
            string mediaPath = driver.Name + "iMedia\\";

            if (isReady)
            {
                if (Directory.Exists(sysPath))
                {
                    if (!para.IsConfigSystem)
                    {
                        string strGroups = string.Empty;
                        foreach (string item in para.Groups)
                        {
                            strGroups += item + ",";
                        }
                        DirectoryInfo directoryInfo = new DirectoryInfo(sysPath);
                        string strName = string.Empty;
                        foreach (FileInfo file in directoryInfo.GetFiles())
                        {                            
                            strName = file.Name.ToUpper();
                            if (strName.StartsWith("IPOSTERSYSSET"))
                            {
                                if (para.IsGroupImport)
                                {//群多版时删除本次生成软件的配置文件
                                    strName = strName.Replace("IPOSTERSYSSET_", string.Empty).Replace(".CFG", string.Empty);
                                    if (strGroups.Contains(strName))
                                    {
                                        file.Delete();
                                    }
                                }
                                else
                                { //删除群多版文件，以确保软件正常刷新  
                                    file.Delete();
                                }
                            }
                        }
                    }
                }
                else
                {
                    Directory.CreateDirectory(sysPath);
                }

                if (!Directory.Exists(mediaPath))
                {
                    Directory.CreateDirectory(mediaPath);
                }
            }

            return isReady;
        }
 
        /// <summary>
        /// 保存当前节目为自由格式文件
        /// </summary>
        /// <returns>成功返回true，否则返回false</returns>
        public bool SaveSchedule()
        {
            if (m_ScheduleItems.Count == 0)
            {
                return false;
            }

            List<string> xmlFiles = CreateXmlFile();
            if (xmlFiles == null || xmlFiles.Count == 0)
            {
                return false;
            }

            return SaveSingleFile(xmlFiles[0], m_SchedulePackage);
        }

        /// <summary>
        /// 加载自由格式文件要新节目
        /// </summary>
        /// <returns>加载成功返回true，否则返回false</returns>
        public bool LoadSchedule()
        {
            if (!File.Exists(m_SchedulePackage))
            {
                return false;
            }

            return LoadSingleFile(m_SchedulePackage);
        }

        /// <summary>
        /// 保存配置单文件
        /// </summary>
        /// <param name="xmlFile">配置信息文件名</param>
        /// <param name="configFile">配置单文件名</param>
        /// <returns></returns>
        public bool SaveSystemConfig(string xmlFile, string configFile)
        {
            if (!File.Exists(xmlFile))
            {
                return false;
            }

            return SaveSingleFile(xmlFile, configFile);
        }

        /// <summary>
        /// 加载配置单文件
        /// </summary>
        /// <param name="configFile">自由格式文件名</param>
        /// <returns></returns>
        public bool LoadSystemConfig(string configFile)
        {
            if (!File.Exists(configFile))
            {
                return false;
            }

            return LoadSingleFile(configFile);
        }

        #endregion

        #region internal method
        /// <summary>
        /// 创建自由格式文件
        /// </summary>
        /// <param name="xmlFile">配置信息xml文件名</param>
        /// <param name="configFile">自由格式文件名</param>
        /// <returns>保存成功返回true，否则返回false</returns>
        private bool SaveSingleFile(string xmlFile, string configFile)
        {   
            //config file extension
            string strExt = Utilities.GetFileExtension(configFile);

            // structure of config file is:
            // file table + file1 + file2 + ... + xmlFile(if it exists)
            List<string> fileList = new List<string>();
            fileList.Add(xmlFile);

            using(BinaryWriter binWriter = 
                new BinaryWriter(File.Open(configFile, FileMode.Create), System.Text.Encoding.Default))
            {
                //创建文件头， 并写入文件
                FileHeader fileHeader = new FileHeader(strExt, (ushort)fileList.Count);

                //创建文件表， 并写入文件
                FileTable fileTable = new FileTable(fileList);
                fileHeader.FileSize = fileTable.TotalFileSize;
                fileHeader.DataOffset = fileTable.BaseDataOffset;
                binWriter.Write(fileHeader.GetByteArray());
                binWriter.Write(fileTable.GetByteArray());

                int index = 0; //序号
                FileInfo fi;
                byte[] arrayData;
                int iMediaSize;
                int iXmlSize = 0;
                int iBlockSize = 8192;
                int fileLength = 0;
                List<byte> signature;
                byte[] bufferFile;
                byte[] sign;

                List<byte> fileHeaderSign = new List<byte>();

                //写文件
                foreach (string file in fileList)
                {
                    if (File.Exists(file))
                    {
                        fi = new FileInfo(file);
                        iMediaSize = (int) fi.Length;
                        if (file.EndsWith(".xml"))
                        {
                            iXmlSize = (iMediaSize + 3) / 4 * 4;
                        }
                        fileLength = iMediaSize;

                        if (iMediaSize > MAX_FILE_SIGNATURE_SIZE)
                        {
                            iBlockSize = (int)Math.Ceiling((double)iMediaSize / 4096);
                        }

                        using (BinaryReader reader = new BinaryReader(fi.OpenRead(), System.Text.Encoding.Default))
                        {
                            signature = new List<byte>();
                            while (fileLength > 0)
                            {
                                if (fileLength >= iBlockSize)
                                {
                                    arrayData = new byte[iBlockSize];
                                }
                                else
                                {
                                    arrayData = new byte[fileLength];
                                }
                                reader.Read(arrayData, 0, arrayData.Length);
                                fileLength -= arrayData.Length;

                                binWriter.Write(arrayData);

                                bufferFile = GetFileSignature(arrayData);
                                foreach (byte b in bufferFile)
                                {
                                    signature.Add(b);
                                }
                            }

                            #region 加入文件大小
                            signature.Add((byte)(iMediaSize >> 24 & 0xff));
                            signature.Add((byte)(iMediaSize >> 16 & 0xff));
                            signature.Add((byte)(iMediaSize >> 8 & 0xff));
                            signature.Add((byte)(iMediaSize & 0xff));

                            // 加入'Why?'
                            signature.Add((byte)'W');
                            signature.Add((byte)'h');
                            signature.Add((byte)'y');
                            signature.Add((byte)'?');
                            #endregion

                            bufferFile = new byte[signature.Count];
                            for (int i = 0; i < signature.Count; i++)
                            {
                                bufferFile[i] = signature[i];
                            }
                            sign = GetFileSignature(bufferFile);
                            binWriter.Seek(FileHeader.SIZE + index * FileItem.SIZE + 16, SeekOrigin.Begin);
                            binWriter.Write(sign);
                            binWriter.Seek(0, SeekOrigin.End);

                            #region Generate file header signature bytes
                            foreach (byte b in sign)
                            {
                                fileHeaderSign.Add(b);
                            }
                            #endregion
                        }

                        #region 4 byte align

                        int appendSize = 4 - iMediaSize % 4;
                        if (appendSize != 4)
                        {
                            arrayData = new byte[appendSize];
                            for (int i = 0; i < appendSize; i++)
                            {
                                arrayData[i] = 0xff;
                            }
                            binWriter.Write(arrayData);
                        }

                        #endregion
                    }
                    index++;
                }
   
                #region 保存文件表签名
                fileHeaderSign.Add((byte)((fileHeader.FileSize >> 24) & 0xff));
                fileHeaderSign.Add((byte)((fileHeader.FileSize >> 16) & 0xff));
                fileHeaderSign.Add((byte)((fileHeader.FileSize >> 8) & 0xff));
                fileHeaderSign.Add((byte)((fileHeader.FileSize) & 0xff));

                // 加入'ISee'
                fileHeaderSign.Add((byte)'I');
                fileHeaderSign.Add((byte)'S');
                fileHeaderSign.Add((byte)'e');
                fileHeaderSign.Add((byte)'e');

                bufferFile = new byte[fileHeaderSign.Count];
                for (int i = 0; i < fileHeaderSign.Count; i++)
                {
                    bufferFile[i] = fileHeaderSign[i];
                }
                sign = GetFileSignature(bufferFile);
                binWriter.Seek(64, SeekOrigin.Begin);
                binWriter.Write(sign);
                binWriter.Seek(0, SeekOrigin.End);
                #endregion

                binWriter.Close();

                #region 文件加密
                uint sum = 0, newSum;
                byte[] passwordArray = GetPasswordArray(fileHeader.RandomNumber);
                using (FileStream fs = new FileStream(configFile, FileMode.Open))
                {
                    // 将整个文件进行加密
                    int blockLength = (int)(fileHeader.DataOffset - FileHeader.SIZE);
                    byte[] buffTemp = new byte[blockLength];
                    fs.Seek(FileHeader.SIZE, SeekOrigin.Begin);
                    fs.Read(buffTemp, 0, blockLength);
                    int k = 0;
                    int keyIndex;
                    for (int i = 0; i < buffTemp.Length; i++)
                    {
                        keyIndex = k++;
                        buffTemp[i] = (byte)(buffTemp[i] ^ passwordArray[keyIndex]);
                        sum += buffTemp[i];

                        if (k >= CompressImpPackage.PASSWORD_ARRAY_LENGTH)
                        {
                            k = 0;
                        }
                    }
                    sum ^= 0x6B3AC685;
                    fs.Seek(FileHeader.SIZE, SeekOrigin.Begin);
                    fs.Write(buffTemp, 0, blockLength);

                    //XML文件数据
                    buffTemp = new byte[iXmlSize];
                    fs.Seek((int)fileHeader.DataOffset, SeekOrigin.Begin);
                    fs.Read(buffTemp, 0, iXmlSize);
                    k = 0;
                    for (int i = 0; i < buffTemp.Length; i++)
                    {
                        keyIndex = k++;
                        buffTemp[i] = (byte)(buffTemp[i] ^ passwordArray[keyIndex]);

                        if (k >= CompressImpPackage.PASSWORD_ARRAY_LENGTH)
                        {
                            k = 0;
                        }
                    }
                    fs.Seek((int)fileHeader.DataOffset, SeekOrigin.Begin);
                    fs.Write(buffTemp, 0, iXmlSize);

                    //头文件 
                    buffTemp = new byte[FileHeader.SIZE];
                    fs.Seek(0, SeekOrigin.Begin);
                    fs.Read(buffTemp, 0, FileHeader.SIZE);

                    for (int i = 88; i < 92; ++i)
                    {
                        buffTemp[i] = (byte)(sum >> ((91 - i) * 8));
                    }

                    newSum = 0;
                    for (int i = 0; i < 92; ++i)
                    {
                        newSum += buffTemp[i];
                    }

                    newSum ^= 0x7EF63352;
                    for (int i = 92; i < 96; ++i)
                    {
                        buffTemp[i] = (byte)(newSum >> ((95 - i) * 8));
                    }
                    fs.Seek(0, SeekOrigin.Begin);
                    fs.Write(buffTemp, 0, FileHeader.SIZE);

                    fs.Close();
                }

                #endregion
            }
           
            return true;
        }
        
        /// <summary>
        /// 加载自由格式文件
        /// </summary>
        /// <param name="configFile">自由格式文件名</param> 
        /// <returns>加载成功返回true，否则返回false</returns>
        private bool LoadSingleFile(string configFile)
        {
            byte[] buffer;
            int passwordIndex;

            using (FileStream fs = File.Open(configFile, FileMode.Open))
            {
                buffer = new byte[FileHeader.SIZE];
                fs.Seek(0, SeekOrigin.Begin);
                fs.Read(buffer, 0, FileHeader.SIZE);

                //读取文件头
                FileHeader header = FileHeader.FromByteArray(buffer);
                if (header == null)
                {
                    fs.Close();
                    return false;
                }

                //生成密码
                byte[] passwordArray = GetPasswordArray(header.RandomNumber);

                buffer = new byte[header.DataOffset - FileHeader.SIZE];
                fs.Seek(FileHeader.SIZE, SeekOrigin.Begin);
                fs.Read(buffer, 0, buffer.Length);

                //解密文件表
                passwordIndex = 0;
                for (int i = 0; i < buffer.Length; i++)
                {
                    buffer[i] = (byte)(buffer[i] ^ passwordArray[passwordIndex++]);
                    if (passwordIndex >= ExtractPackage.PASSWORD_ARRAY_LENGTH)
                    {
                        passwordIndex = 0;
                    }
                }

                //读取文件表
                FileTable fileTable = FileTable.FromByteArray(buffer, header.FileCount);
                if (fileTable == null)
                {
                    fs.Close();
                    return false;
                }                

                string fileName;
                string outputPath;
                int cacheSize, fileSize, cacheOffset;

                foreach (FileItem item in fileTable.FileList)
                {
                    fileName = item.Name;
                    outputPath = GetBufferFilePath(fileName);
                    if (outputPath == null)
                    {
                        fs.Close();
                        return false;
                    }
                    cacheOffset = (int)(header.DataOffset + item.FileOffset);

                    if (fileName.EndsWith(".xml"))
                    {
                        cacheSize = (int)item.FileSize;

                        using (StreamWriter writer = new StreamWriter(outputPath, 
                            false, Encoding.Default))
                        {
                            buffer = new byte[cacheSize];
                            fs.Seek(cacheOffset, SeekOrigin.Begin);
                            fs.Read(buffer, 0, cacheSize);

                            //基于文件命令可以判断文件是否是加密的
                            passwordIndex = 0;
                            for (int i = 0; i < buffer.Length; i++)
                            {
                                buffer[i] = (byte)(buffer[i] ^ passwordArray[passwordIndex++]);
                                if (passwordIndex >= ExtractPackage.PASSWORD_ARRAY_LENGTH)
                                {
                                    passwordIndex = 0;
                                }
                            }
                            writer.Write(new StreamReader(new MemoryStream(buffer), Encoding.Default).ReadToEnd());
                            cacheOffset += cacheSize;
                            writer.Close();
                        }

                        continue;
                    }

                    cacheSize = 8192;
                    fileSize = (int)item.FileSize;

                    using (FileStream outputStream = File.Create(outputPath))
                    {
                        while (fileSize != 0)
                        {
                            if (fileSize < cacheSize)
                            {
                                cacheSize = fileSize;
                            }
                            buffer = new byte[cacheSize];
                            fs.Seek(cacheOffset, SeekOrigin.Begin);
                            fs.Read(buffer, 0, cacheSize);
                            outputStream.Write(buffer, 0, cacheSize);

                            cacheOffset += cacheSize;
                            fileSize -= cacheSize;
                        }
                        outputStream.Close();
                    }
                }
                fs.Close();
            }

            return true;
        }        

        /// <summary>
        /// 返回缓冲目录中的文件完整路径，不在缓冲目录内时返回null
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns>完整路径</returns>
        private string GetBufferFilePath(string fileName)
        {
            string baseFolder = Path.GetFullPath(m_BufferFolder);
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFolder += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(Path.Combine(baseFolder, fileName));
            if (!fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return fullPath;
        }

        /// <summary>
        /// 获取文件密码
        /// </summary>
        /// <param name="random">文件密钥</param>
        /// <returns>密码</returns>
        private byte[] GetPasswordArray(uint random)
        {
            List<byte> list = new List<byte>();

            byte[] password = new byte[12];
            uint add = random;
            password[4] = (byte)'X';
            password[5] = (byte)'X';
            password[6] = (byte)'X';
            password[7] = (byte)'X';
            password[8] = (byte)'X';
            password[9] = (byte)'X';
            password[10] = (byte)'X';
            password[11] = (byte)'X';

            byte[] arrTemp;
            MD5CryptoServiceProvider md5CryptoServiceProvider =
                new MD5CryptoServiceProvider() ;

            for (int i = 0; i < 1024; i++)
            {
                arrTemp = BitConverter.GetBytes(add);
                for (int j = 3; j >= 0; j--)
                {
                    password[3 - j] = arrTemp[j];
                }

                arrTemp = md5CryptoServiceProvider.ComputeHash(password);

                foreach (byte b in arrTemp)
                {
                    if (b == 0)
                    {
                        list.Add(0x9b);
                    }
                    else if (b == 0xff)
                    {
                        list.Add(0xa6);
                    }
                    else
                    {
                        list.Add(b);
                    }
                }
                add += 675;
            }

            byte[] pass = new byte[CompressImpPackage.PASSWORD_ARRAY_LENGTH];
            for (int i = 0; i < CompressImpPackage.PASSWORD_ARRAY_LENGTH; i++)
            {
                pass[i] = list[i];
            }

            return pass;
        }

        /// <summary>
        /// 取文件特征值
        /// </summary>
        /// <param name="buffer">文件内容</param>
        /// <returns>特征值</returns>
        private byte[] GetFileSignature(byte[] buffer)
        {
            //文件大小
            int iFileSize = buffer.Length;
            byte[] arrayTemp;
            if (iFileSize > 8192)
            {
                arrayTemp = new byte[8192];
            }
            else
            {
                arrayTemp = new byte[iFileSize];
            }
            for (int i = 0; i < 8192 && i < iFileSize; i++)
            {
                arrayTemp[i] = buffer[i];
            }
            //MD5加密
            MD5CryptoServiceProvider md5CryptoServiceProvider = 
                new MD5CryptoServiceProvider();
            return md5CryptoServiceProvider.ComputeHash(arrayTemp);
        }

        /// <summary>
        /// 创建配置信息xml文件
        /// </summary>
        /// <returns>新建成功返回配置信息xml文件名，否则返回null</returns>
        private List<string> CreateXmlFile()
        {
            if (m_ScheduleItems == null || m_ScheduleItems.Count == 0) return null;

            List<string> fileNames = new List<string>();            
            string fileName = m_BufferFolder + "iSchedule.xml";

            string strGroup = "<group name=\"{0}\" begin_date=\"{1}\" end_date=\"{2}\" begin_time=\"{3}\" end_time=\"{4}\">";
            string strItem = "<pi name=\"{0}\" file=\"{1}\" path=\"{2}\" size=\"{3}\" signature=\"{4}\"/>";

            using (StreamWriter sw = new StreamWriter(fileName, false, Encoding.Default))
            {
                sw.WriteLine("<?xml version=\"1.0\" encoding=\"" + Encoding.Default.BodyName + "\"?>");
                sw.WriteLine("<programe>");
                fileNames.Add(fileName);

                string path;
                int count;

                if (m_IsAdvancedSchedule)
                {
                    //添加排序算法，保证群组按照从先到后的顺序排列
                    m_ScheduleItems.Sort();

                    for (int i = 1; i <= m_ScheduleItems.Count; i++)
                    {
                        sw.WriteLine(string.Format(strGroup, i, m_ScheduleItems[i - 1].BeginDateString,
                            m_ScheduleItems[i - 1].EndDateString, m_ScheduleItems[i - 1].BeginTimeString.Replace(" ", ""),
                            m_ScheduleItems[i - 1].EndTimeString.Replace(" ", "")));
                        count = 1;
                        foreach (MediaItem item in m_ScheduleItems[i - 1].MediaCollection)
                        {
                            if (item.LocalHas)
                            {
                                path = item.LocalPath.Substring(0, 
                                    item.LocalPath.Length - item.FileName.Length);
                                if (item.Signature.StartsWith(MediaItem.DUMMY_MEDIASIGNATURE))
                                {
                                    sw.WriteLine(string.Format(strItem, count, item.FileName,
                                        path, item.Size, ""));
                                }
                                else
                                {
                                    sw.WriteLine(string.Format(strItem, count, item.FileName,
                                        path, item.Size, item.Signature));
                                }
                            }
                            else if(item.ServerHas)
                            {
                                if (item.Signature.StartsWith(MediaItem.DUMMY_MEDIASIGNATURE))
                                {
                                    sw.WriteLine(string.Format(strItem, count, item.FileName,
                                        item.ServerPath, item.Size, ""));
                                }
                                else
                                {
                                    sw.WriteLine(string.Format(strItem, count, item.FileName,
                                        item.ServerPath, item.Size, item.Signature));
                                }
                            }

                            count++;
                        }
                        sw.WriteLine("</group>");
                    }
                    sw.WriteLine("</programe>");
                }
                else
                {
                    sw.WriteLine("<group name=\"1\" begin_date=\"\" end_date=\"\" begin_time=\"\" end_time=\"\">");
                    count = 1;
                    foreach (MediaItem item in m_ScheduleItems[0].MediaCollection)
                    {
                        if (item.LocalHas)
                        {
                            path = item.LocalPath.Substring(0, item.LocalPath.Length - item.FileName.Length);
                            if (item.Signature.StartsWith(MediaItem.DUMMY_MEDIASIGNATURE))
                            {
                                sw.WriteLine(string.Format(strItem, count, item.FileName, path, item.Size, ""));
                            }
                            else
                            {
                                sw.WriteLine(string.Format(strItem, count, item.FileName, path, item.Size, item.Signature));
                            }
                        }
                        else if (item.ServerHas)
                        {
                            if (item.Signature.StartsWith(MediaItem.DUMMY_MEDIASIGNATURE))
                            {
                                sw.WriteLine(string.Format(strItem, count, item.FileName,
                                    item.ServerPath, item.Size, ""));
                            }
                            else
                            {
                                sw.WriteLine(string.Format(strItem, count, item.FileName,
                                    item.ServerPath, item.Size, item.Signature));
                            }
                        }

                        count++;
                    }
                    sw.WriteLine("</group>");
                    sw.WriteLine("</programe>");
                }

                sw.Close();
            }

            return fileNames;
        }
        #endregion        
    }
}
