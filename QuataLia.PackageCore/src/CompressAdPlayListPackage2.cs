using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace QuataLia.PackageCore
{
    /// <summary>
    /// 把播放表打包为GPL文件：PlayList.SCH（节目单）和每个节目一个“签名.pls”（各区域的媒体列表），
    /// 两者都以带BOM的UTF-8保存，并从密码数组的第0位开始加密，与ExtractPackage的解包对应
    /// </summary>
    public class CompressAdPlayListPackage2
    {
        internal static long MAX_FILE_SIGNATURE_SIZE = 32 * 1024 * 1024;

        /// <summary>
        /// 媒体表名后缀与pls中区域名的对应关系
        /// </summary>
        private static readonly string[,] AREAS = new string[,]
        {
            { "_vidGridControl", "Video" },
            { "_img1GridControl", "Image1" },
            { "_img2GridControl", "Image2" },
            { "_img3GridControl", "Image3" }
        };

        private string m_PackageFile;
        private List<ScheduleItem> m_ScheduleItems;
        private DataSet m_MediaDataSet;
        private string m_BufferFolder;

        /// <summary>
        /// GPL文件打包过程中Progress的最大值
        /// </summary>
        public int MaxProgressValue
        {
            get
            {
                int count = m_ScheduleItems == null ? 0 : m_ScheduleItems.Count;
                return 2 * (count + 1) + 4;
            }
        }

        public CompressAdPlayListPackage2(string packageFile, List<ScheduleItem> items, DataSet media)
        {
            m_PackageFile = packageFile;
            m_ScheduleItems = items;
            m_MediaDataSet = media;

            m_BufferFolder = Application.StartupPath + "\\buffer\\";
            if (!Directory.Exists(m_BufferFolder))
            {
                DirectoryInfo dir = new DirectoryInfo(m_BufferFolder);
                dir.Create();
                dir.Attributes |= FileAttributes.Hidden;
            }
        }

        /// <summary>
        /// 执行打包操作，成功返回true
        /// </summary>
        public bool DoCompress(BackgroundWorker worker, DoWorkEventArgs e)
        {
            int progressValue = 0;
            if (m_ScheduleItems == null || m_ScheduleItems.Count == 0)
            {
                return false;
            }
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return false;
            }

            //先生成节目单和各节目的媒体列表
            List<string> fileList = new List<string>();
            List<string> signatures = new List<string>();
            foreach (ScheduleItem item in m_ScheduleItems)
            {
                string plsFile = m_BufferFolder + "PlayList.pls";
                WriteXml(plsFile, delegate(XmlWriter w) { WritePlayList(w, item); });
                string signature = GetSignatureString(File.ReadAllBytes(plsFile));
                string signedFile = m_BufferFolder + signature + ".pls";
                File.Copy(plsFile, signedFile, true);
                File.Delete(plsFile);
                signatures.Add(signature);
                fileList.Add(signedFile);
                worker.ReportProgress(++progressValue);
            }
            string schFile = m_BufferFolder + "PlayList.SCH";
            WriteXml(schFile, delegate(XmlWriter w) { WriteSchedule(w, signatures); });
            fileList.Insert(0, schFile);
            worker.ReportProgress(++progressValue);

            FileHeader fileHeader = new FileHeader(Utilities.GetFileExtension(m_PackageFile), (ushort)fileList.Count);
            FileTable fileTable = new FileTable(fileList);
            fileHeader.FileSize = fileTable.TotalFileSize;
            fileHeader.DataOffset = fileTable.BaseDataOffset;
            byte[] passwordArray = new ExtractPackage().GetPasswordArray(fileHeader.RandomNumber);
            worker.ReportProgress(++progressValue);

            using (BinaryWriter bw = new BinaryWriter(File.Open(m_PackageFile, FileMode.Create)))
            {
                bw.Write(fileHeader.GetByteArray());
                bw.Write(fileTable.GetByteArray());

                //写入各文件的数据（4字节对齐），并计算文件签名
                List<byte> totalSignature = new List<byte>();
                for (int index = 0; index < fileList.Count; index++)
                {
                    byte[] data = File.ReadAllBytes(fileList[index]);
                    byte[] signature = GetFileSignature(data);
                    Encrypt(data, passwordArray);
                    bw.Write(data);
                    for (int i = data.Length; i % 4 != 0; i++)
                    {
                        bw.Write((byte)0xFF);
                    }
                    bw.Seek(FileHeader.SIZE + index * FileItem.SIZE + 16, SeekOrigin.Begin);
                    bw.Write(signature);
                    bw.Seek(0, SeekOrigin.End);
                    totalSignature.AddRange(signature);
                    worker.ReportProgress(++progressValue);
                }

                //包签名
                totalSignature.Add((byte)(fileHeader.FileSize >> 24));
                totalSignature.Add((byte)(fileHeader.FileSize >> 16));
                totalSignature.Add((byte)(fileHeader.FileSize >> 8));
                totalSignature.Add((byte)fileHeader.FileSize);
                totalSignature.AddRange(Encoding.ASCII.GetBytes("ISee"));
                bw.Seek(64, SeekOrigin.Begin);
                bw.Write(MD5(totalSignature.ToArray()));
                bw.Close();
            }
            worker.ReportProgress(++progressValue);

            //加密文件表，并写入校验和
            using (FileStream fs = new FileStream(m_PackageFile, FileMode.Open))
            {
                byte[] buffer = new byte[fileHeader.DataOffset];
                fs.Read(buffer, 0, buffer.Length);
                uint sum = 0;
                int k = 0;
                for (int i = FileHeader.SIZE; i < buffer.Length; i++)
                {
                    buffer[i] ^= passwordArray[k++];
                    sum += buffer[i];
                    if (k >= ExtractPackage.PASSWORD_ARRAY_LENGTH)
                    {
                        k = 0;
                    }
                }
                sum ^= 0x6B3AC685;
                FileHeader.WriteUInt32(buffer, 88, sum);
                sum = 0;
                for (int i = 0; i < 92; i++)
                {
                    sum += buffer[i];
                }
                FileHeader.WriteUInt32(buffer, 92, sum ^ 0x7EF63352);
                fs.Seek(0, SeekOrigin.Begin);
                fs.Write(buffer, 0, buffer.Length);
            }
            worker.ReportProgress(++progressValue);
            return true;
        }

        private void WriteSchedule(XmlWriter w, List<string> signatures)
        {
            w.WriteStartElement("Schedule");
            for (int i = 0; i < m_ScheduleItems.Count; i++)
            {
                ScheduleItem item = m_ScheduleItems[i];
                w.WriteStartElement("Programme");
                w.WriteAttributeString("id", (i + 1).ToString());
                w.WriteAttributeString("name", signatures[i] + ".pls");
                w.WriteAttributeString("fid", item.Id);
                w.WriteElementString("Signature", signatures[i]);
                w.WriteStartElement("Dates");
                w.WriteStartElement("Date");
                w.WriteElementString("StartDate", item.BeginDateString);
                w.WriteElementString("EndDate", item.EndDateString);
                w.WriteElementString("StartTime", item.BeginTimeString);
                w.WriteElementString("EndTime", item.EndTimeString);
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        private void WritePlayList(XmlWriter w, ScheduleItem item)
        {
            w.WriteStartElement("SignwayPoster");
            w.WriteStartElement("Programme");
            w.WriteStartElement("ScreenType");
            w.WriteAttributeString("smode", item.ScreenMode);
            w.WriteAttributeString("apsect", item.ScreenScale);
            w.WriteAttributeString("zones", item.Zones);
            w.WriteEndElement();

            for (int a = 0; a < AREAS.GetLength(0); a++)
            {
                string tableName = item.Id + AREAS[a, 0];
                if (m_MediaDataSet == null || !m_MediaDataSet.Tables.Contains(tableName))
                {
                    continue;
                }
                w.WriteStartElement("AreaList");
                w.WriteAttributeString("name", AREAS[a, 1]);
                foreach (DataRow row in m_MediaDataSet.Tables[tableName].Rows)
                {
                    string path = row["imageFileFull"].ToString();
                    string name = Utilities.GetFileName(path);
                    string signature = MediaEncrypt.encrypt(path) ?? string.Empty;
                    w.WriteStartElement("Resource");
                    w.WriteAttributeString("name", name);
                    w.WriteAttributeString("duration", row["intervalTime"].ToString());
                    w.WriteAttributeString("transmode", row["transferMode"].ToString());
                    w.WriteAttributeString("signature", signature);
                    w.WriteAttributeString("sw110Signature", signature);
                    w.WriteElementString("URL", path.Substring(0, Math.Max(0, path.Length - name.Length - 1)));
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }

            ScrollingText text = item.ScrollingText;
            if (text != null && text.Enabled)
            {
                string textFile = text.TextFilePath ?? string.Empty;
                string textName = Utilities.GetFileName(textFile);
                string textFolder = textFile.Substring(0, Math.Max(0, textFile.Length - textName.Length - 1));
                //FontSize的读取和设置会互换20与24，这里写出设置前的值，以便读回后相同
                int fontSize = text.FontSize == 20 ? 24 : (text.FontSize == 24 ? 20 : text.FontSize);
                w.WriteStartElement("AreaList");
                w.WriteAttributeString("name", "scrolltext");
                //写卡时与其它媒体一样读取name、signature和URL，输入的文字没有文件，name为空，不复制文件；编辑器读取第一个子节点Text
                w.WriteStartElement("Resource");
                w.WriteAttributeString("name", textName);
                w.WriteAttributeString("signature", MediaEncrypt.encrypt(textFile) ?? string.Empty);
                w.WriteStartElement("Text");
                w.WriteAttributeString("path", textFolder);
                w.WriteAttributeString("file", textName);
                w.WriteAttributeString("encoding", item.Encoding ?? string.Empty);
                w.WriteAttributeString("size", fontSize.ToString());
                w.WriteAttributeString("speed", text.Speed.ToString());
                w.WriteAttributeString("bgmix", text.Transparency ?? string.Empty);
                w.WriteAttributeString("color", ColorTranslator.ToHtml(text.ForeColor));
                w.WriteAttributeString("bgcolor", ColorTranslator.ToHtml(text.BackColor));
                w.WriteString(text.TextString ?? string.Empty);
                w.WriteEndElement();
                w.WriteElementString("URL", textFolder);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            w.WriteEndElement();
            w.WriteEndElement();
        }

        private delegate void XmlContent(XmlWriter writer);

        private static void WriteXml(string file, XmlContent content)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(true);
            settings.Indent = true;
            using (XmlWriter w = XmlWriter.Create(file, settings))
            {
                w.WriteStartDocument();
                content(w);
                w.WriteEndDocument();
            }
        }

        private static void Encrypt(byte[] data, byte[] passwordArray)
        {
            int k = 0;
            for (int i = 0; i < data.Length; i++)
            {
                data[i] ^= passwordArray[k++];
                if (k >= ExtractPackage.PASSWORD_ARRAY_LENGTH)
                {
                    k = 0;
                }
            }
        }

        private static byte[] MD5(byte[] data)
        {
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                return md5.ComputeHash(data);
            }
        }

        private static string GetSignatureString(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in MD5(data))
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 文件签名：每8K数据块的MD5，加上文件长度和“Why?”后再做一次MD5
        /// </summary>
        private static byte[] GetFileSignature(byte[] data)
        {
            int blockSize = 8 * 1024;
            if (data.Length > MAX_FILE_SIGNATURE_SIZE)
            {
                blockSize = (int)Math.Ceiling((double)data.Length / (4 * 1024));
            }
            List<byte> list = new List<byte>();
            for (int offset = 0; offset < data.Length; offset += blockSize)
            {
                byte[] block = new byte[Math.Min(blockSize, data.Length - offset)];
                Array.Copy(data, offset, block, 0, block.Length);
                byte[] head = new byte[Math.Min(block.Length, 8 * 1024)];
                Array.Copy(block, head, head.Length);
                list.AddRange(MD5(head));
            }
            list.Add((byte)(data.Length >> 24));
            list.Add((byte)(data.Length >> 16));
            list.Add((byte)(data.Length >> 8));
            list.Add((byte)data.Length);
            list.AddRange(Encoding.ASCII.GetBytes("Why?"));
            return MD5(list.ToArray());
        }
    }
}
