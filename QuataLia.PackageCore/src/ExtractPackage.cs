using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.ComponentModel;

namespace QuataLia.PackageCore
{
    public class ExtractPackage
    {
        internal static int PASSWORD_ARRAY_LENGTH = 16 * 1024;

        public ExtractPackage()
        {
        }

        /// <summary>
        /// 执行IMP文件解压过程
        /// </summary>
        /// <param name="worker">返回BackgroundWorker</param>
        /// <param name="e">返回DoWorkEventArgs，参数为“IMP文件路径|解压存储路径”</param>
        public bool DoExtract(BackgroundWorker worker, DoWorkEventArgs e)
        {
            int progressValue = 0;
            String s = e.Argument.ToString();
            String[] c = s.Split('|');
            if (c == null || c.Length != 2)
            {
                return false;
            }
            string packageFile = c[0];
            string extractPath = c[1];
            if (!File.Exists(packageFile))
            {
                return false;
            }
            if (!Directory.Exists(extractPath))
            {
                Directory.CreateDirectory(extractPath);
            }

            //开始执行文件解压过程
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }else
            {
                using (FileStream fs = File.Open(packageFile, FileMode.Open))
                {
                    byte[] buffBytes = new byte[FileHeader.SIZE];
                    fs.Seek(0, SeekOrigin.Begin);
                    fs.Read(buffBytes, 0, FileHeader.SIZE);
                    worker.ReportProgress(++progressValue);
                    FileHeader fileHeader = FileHeader.FromByteArray(buffBytes);
                    worker.ReportProgress(++progressValue);
                    if (fileHeader == null)
                    {
                        fs.Close();
                        return false;
                    }
                    byte[] passwordByteArray = GetPasswordArray(fileHeader.RandomNumber);
                    worker.ReportProgress(++progressValue);
                    buffBytes = new byte[(int)(fileHeader.DataOffset - FileHeader.SIZE)];
                    fs.Seek(FileHeader.SIZE, SeekOrigin.Begin);
                    fs.Read(buffBytes, 0, buffBytes.Length);
                    int algorithmV1KeyCounter = 0;
                    for (int i = 0; i < buffBytes.Length; i++)
                    {
                        buffBytes[i] ^= passwordByteArray[algorithmV1KeyCounter++];
                        if (algorithmV1KeyCounter >= ExtractPackage.PASSWORD_ARRAY_LENGTH)
                        {
                            algorithmV1KeyCounter = 0;
                        }
                    }
                    worker.ReportProgress(++progressValue);
                    FileTable fileTable = FileTable.FromByteArray(buffBytes, fileHeader.FileCount);
                    if (fileTable == null)
                    {
                        fs.Close();
                        return false;
                    }
                    worker.ReportProgress(++progressValue);
                    string f;
                    int size;
                    foreach (FileItem file in fileTable.FileList)
                    {
                        f = file.Name;
                        if (!IsPlainFileName(f))
                        {
                            worker.ReportProgress(++progressValue);
                            continue;
                        }
                        int offset = (int)(fileHeader.DataOffset + file.FileOffset);
                        if (Utilities.GetFileExtension(f).ToUpper() == "SCH"
                            || Utilities.GetFileExtension(f).ToUpper() == "PLS")
                        {
                            size = (int)file.FileSize;
                            using (StreamWriter sw = new StreamWriter(extractPath + f, false, Encoding.UTF8))
                            {
                                buffBytes = new byte[size];
                                fs.Seek(offset, SeekOrigin.Begin);
                                fs.Read(buffBytes, 0, size);
                                //解密数据 start
                                algorithmV1KeyCounter = 0;
                                for (int i = 0; i < buffBytes.Length; i++)
                                {
                                    buffBytes[i] ^= passwordByteArray[algorithmV1KeyCounter++];
                                    if (algorithmV1KeyCounter >= ExtractPackage.PASSWORD_ARRAY_LENGTH)
                                    {
                                        algorithmV1KeyCounter = 0;
                                    }
                                }
                                //解密数据 end
                                sw.WriteLine(Encoding.UTF8.GetString(buffBytes, 3, buffBytes.Length - 3));
                                offset += size;
                                sw.Close();
                            }
                            worker.ReportProgress(++progressValue);
                            continue;
                        }
                        int bufferSize = 8 * 1024;
                        size = (int)file.FileSize;
                        using (FileStream fs2 = File.Create(extractPath + f))
                        {
                            while (size != 0)
                            {
                                if (size < bufferSize)
                                {
                                    bufferSize = size;
                                }
                                buffBytes = new byte[bufferSize];
                                fs.Seek(offset, SeekOrigin.Begin);
                                fs.Read(buffBytes, 0, bufferSize);
                                fs2.Write(buffBytes, 0, bufferSize);
                                offset += bufferSize;
                                size -= bufferSize;
                            }
                            fs2.Close();
                        }
                        worker.ReportProgress(++progressValue);
                    }
                    fs.Close();
                }
                worker.ReportProgress(++progressValue);
            }
            return true;
        }

        /// <summary>
        /// 判断文件名是否为不含路径成分的单一文件名
        /// </summary>
        /// <param name="name">文件名</param>
        /// <returns>是否为单一文件名</returns>
        private static bool IsPlainFileName(string name)
        {
            if (string.IsNullOrEmpty(name) || name == "." || name == "..")
            {
                return false;
            }
            return name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// 通过IMP文件获取解压过程中ProgressBar.Maximum的最大值
        /// </summary>
        /// <param name="packageFile"></param>
        /// <returns></returns>
        public int GetMaxProgressValue(string packageFile)
        {
            int maxProgressValue = 6;
            if (File.Exists(packageFile))
            {
                using (FileStream fs = File.Open(packageFile, FileMode.Open))
                {
                    byte[] bufferBytes = new byte[2];
                    fs.Seek(52, SeekOrigin.Begin);
                    for (int i = 1; i >= 0; i--)
                    {
                        bufferBytes[i] = (byte)fs.ReadByte();
                    }
                    maxProgressValue += BitConverter.ToUInt16(bufferBytes, 0);
                    fs.Close();
                }
            }
            return maxProgressValue;
        }

        /// <summary>
        /// 获取指定随机数的密码数组
        /// </summary>
        /// <param name="random">种子随机数</param>
        /// <returns>密码数组</returns>
        internal byte[] GetPasswordArray(uint random)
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
                foreach(byte sb in buffBytes)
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
                        else if(sb == 0xFF)
                        {
                            byteList.Add(0xA6);
                        }
                    }
                }
                tempRandom += 675;
            }

            sourceBytes = new byte[ExtractPackage.PASSWORD_ARRAY_LENGTH];
            for (int i = 0; i < ExtractPackage.PASSWORD_ARRAY_LENGTH; i++)
            {
                sourceBytes[i] = byteList[i];
            }
            return sourceBytes;
        }
    }
}
