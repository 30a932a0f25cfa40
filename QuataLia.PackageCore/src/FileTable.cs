using System;
using System.Collections.Generic;
using System.Text;

namespace QuataLia.PackageCore
{
    internal class FileTable
    {
        #region "Local variables..."
        /// <summary>
        /// 最大文件数
        /// </summary>
        internal static int MAX_FILE_COUNT = 255;

        /// <summary>
        /// 文件列表
        /// </summary>
        private List<FileItem> m_FileList;

        /// <summary>
        /// 文件名字节数组
        /// </summary>
        private List<byte> m_FileNameByteArray;

        /// <summary>
        /// 数据区基础偏移量
        /// </summary>
        private uint m_BaseDataOffset = 0;

        /// <summary>
        /// 以文件头开始到数据区结束，映像文件表结构的文件总大小
        /// </summary>
        private uint m_TotalFileSize = 0;
        #endregion

        #region "Properties..."
        /// <summary>
        /// 文件列表
        /// </summary>
        internal List<FileItem> FileList
        {
            get { return m_FileList; }
        }

        /// <summary>
        /// 文件名字节数组
        /// </summary>
        internal List<byte> FileNameByteArray
        {
            get { return m_FileNameByteArray; }
        }

        /// <summary>
        /// 以文件头开始到数据区结束，映像文件表结构的文件总大小
        /// </summary>
        internal uint TotalFileSize
        {
            get { return m_TotalFileSize; }
        }

        /// <summary>
        /// 数据区基础偏移量
        /// </summary>
        internal uint BaseDataOffset
        {
            get { return m_BaseDataOffset; }
        }
        #endregion

        #region "Constructor, Destructor..."
        /// <summary>
        /// 文件表构造函数
        /// </summary>
        /// <param name="fileList">文件列表</param>
        internal FileTable(List<string> fileList)
        {
            m_BaseDataOffset = 0;
            m_TotalFileSize = 0;
            m_FileList = new List<FileItem>();
            m_FileNameByteArray = new List<byte>();
            //添加到文件列表中
            foreach (string file in fileList)
            {
                AddFileTableItem(file);
            }

            m_BaseDataOffset = (uint)(FileHeader.SIZE 
                + fileList.Count * FileItem.SIZE + m_FileNameByteArray.Count);
            //写数据区之前，要求4字节对齐
            int remainder = 4 - (int)m_BaseDataOffset % 4;
            if (remainder != 4)
            {
                for (int i = 1; i <= remainder; i++)
                {
                    m_FileNameByteArray.Add(0x00);
                }
                m_BaseDataOffset += (uint)remainder;
            }
            m_TotalFileSize += m_BaseDataOffset;
        }

        private FileTable(byte[] source, ushort fileCount)
        {
            byte[] buffer;
            //先取出文件名列表的字节数组
            byte[] fileNameArray = new byte[source.Length - fileCount * FileItem.SIZE];
            m_FileList = new List<FileItem>();
            int startPosition = fileCount * FileItem.SIZE;
            for (int j = 0; j < fileNameArray.Length; j++)
            {
                fileNameArray[j] = source[startPosition++];
            }
            FileItem item;
            for (int k = 0; k < fileCount; k++)
            {
                //解析各文件表实体
                buffer = new byte[FileItem.SIZE];
                for (int i = 0; i < FileItem.SIZE; i++)
                {
                    buffer[i] = source[i + k * FileItem.SIZE];
                }
                item = FileItem.FromByteArray(buffer);
                //获取单个文件名长度
                if (item != null)
                {
                    ushort nameLength = item.NameLength;
                    uint nameOffset = item.NameOffset;
                    item.NameByteArray = new byte[nameLength];
                    for (int i = 0; i < nameLength; i++)
                    {
                        item.NameByteArray[i] = fileNameArray[nameOffset + i];
                    }
                    m_FileList.Add(item);
                }
            }
            
            //重新解析文件名列表
            m_FileNameByteArray = new List<byte>();
            foreach (byte singleByte in fileNameArray)
            {
                if (singleByte == 0x00)
                {
                    m_FileNameByteArray.Add(0x7C);    
                }
                else
                {
                    m_FileNameByteArray.Add(singleByte);
                }
            }
        }
        #endregion

        #region "Private functions..."
        /// <summary>
        /// 根据指定的文件路径串，创建并添加FileTableItem实体到FileList属性中
        /// </summary>
        /// <param name="file">文件路径串</param>
        private void AddFileTableItem(string file)
        {
            FileItem item = new FileItem((ushort)m_FileList.Count, file);
            item.NameOffset = (uint)m_FileNameByteArray.Count;
            m_TotalFileSize += ((item.FileSize + 3) / 4) * 4;
            m_FileList.Add(item);
            //对文件名进行编码，并存储在二维数组里
            byte[] buffer = Encoding.UTF8.GetBytes(Utilities.GetFileName(file)); 
            foreach (byte b in buffer)
            {
                m_FileNameByteArray.Add(b);
            }

            //文件名字符串以\0结尾
            m_FileNameByteArray.Add(0x00);
        }
        #endregion

        #region "Public functions..."
        /// <summary>
        /// 获取FileTable实体的字节数组
        /// </summary>
        /// <returns>返回映像文件表结构的字节数组</returns>
        internal byte[] GetByteArray()
        {
            List<byte> byteArray = new List<byte>();
            uint fileDataOffset = 0;
            byte[] byteFileTableItem;
            foreach (FileItem item in m_FileList)
            {
                item.FileOffset = fileDataOffset;
                fileDataOffset += ((item.FileSize + 3) / 4) * 4;
                byteFileTableItem = item.GetByteArray();
                foreach (byte b in byteFileTableItem)
                {
                    byteArray.Add(b);
                }
            }
            foreach (byte b in m_FileNameByteArray)
            {
                byteArray.Add(b);
            }

            byte[] arrayBytes = new byte[byteArray.Count];
            for (int i = 0; i < byteArray.Count; i++)
            {
                arrayBytes[i] = byteArray[i];
            }
            return arrayBytes;
        }
        #endregion
        #region "Static functions..."
        /// <summary>
        /// 从指定的字节数组中初始化文件表结构
        /// </summary>
        /// <param name="source">字节数组</param>
        /// <param name="fileCount">文件数</param>
        /// <returns>返回FileTable实体</returns>
        internal static FileTable FromByteArray(byte[] source, ushort fileCount)
        {
            if (source == null || fileCount == 0)
            {
                return null;
            }
            else if (source.Length < fileCount * FileItem.SIZE)
            {
                return null;
            }
            return new FileTable(source, fileCount);
        }
        #endregion
    }
}
