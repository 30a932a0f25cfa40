using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuataLia.PackageCore
{
    /// <summary>
    /// AdPlayList制卡操作类
    /// </summary>
    sealed public class AdPlayListCard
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

        public AdPlayListCard()
        {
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
        /// 执行制卡操作
        /// </summary>
        /// <param name="worker">返回BackgroundWorker</param>
        /// <param name="e">返回DoWorkEventArgs</param>
        /// <returns>返回处理结果</returns>
        public List<string> CreateCard(BackgroundWorker worker, DoWorkEventArgs e)
        {
            int progressValue = 0;
            CreateCardParameter para = (CreateCardParameter)e.Argument;
            //校验参数是否有效
            if (para == null || !para.IsValidParamenter)
            {
                return null;
            }

            //根据参数中指定的系统文件和多媒体文件，计算在Loop循环区里需要的空间大小
            long size4FilesInLoop = 0;
            FileInfo fi;
            foreach (string file in para.SystemFiles)
            {
                if (File.Exists(file))
                {
                    fi = new FileInfo(file);
                    size4FilesInLoop += fi.Length;
                }
            }
            foreach (string file in para.MediaFiles)
            {
                if (File.Exists(file))
                {
                    fi = new FileInfo(file);
                    size4FilesInLoop += fi.Length;
                }
            }
            //对于任务文件等，因对存储空间要求较小，故不计算在内

            //增加5%的冗余空间量
            size4FilesInLoop = (long)(size4FilesInLoop * 1.05);

            //进行制卡操作
            worker.ReportProgress(++progressValue);
            List<string> retValue = new List<string>();
            string SuccessList = string.Empty;
            string FailList = string.Empty;
            string NoSpaceList = string.Empty;
            string UnReadyList = string.Empty;
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            } else
            {
                foreach (string disk in para.Disks)
                {
                    DriveInfo drive = new DriveInfo(disk);
                    //检测是否是就绪的盘符
                    if (!drive.IsReady)
                    {
                        UnReadyList += drive.Name + ", ";
                        worker.ReportProgress(progressValue + 1 + para.SystemFiles.Count + para.MediaFiles.Count);
                        continue;
                    }
                    //检查要制卡的存储卡是否有足够的空间
                    if (drive.AvailableFreeSpace < size4FilesInLoop)
                    {
                        NoSpaceList += drive.Name + ", ";
                        worker.ReportProgress(progressValue + 1 + para.SystemFiles.Count + para.MediaFiles.Count);
                        continue;
                    }

                    bool result;
                    try
                    {
                        //准备磁盘，主要是创建system和loop文件夹
                        result = PrepareRemovableDisk(drive, para);
                        worker.ReportProgress(++progressValue);
                    }
                    catch
                    {
                        result = false;
                        FailList += drive.Name + ", ";
                        worker.ReportProgress(progressValue + 1 + para.SystemFiles.Count + para.MediaFiles.Count);
                    }
                    if (result)
                    {
                        string pathName4SystemFiles = drive.Name + "SYSTEM\\";
                        string pathName4MediaFiles = drive.Name + "LOOP\\";

                        try
                        {
                            //复制系统文件到指定的磁盘
                            foreach (string file in para.SystemFiles)
                            {
                                if (File.Exists(file))
                                {
                                    if (!file.StartsWith(pathName4SystemFiles))
                                    {
                                        File.Copy(file, pathName4SystemFiles + Utilities.GetFileName(file), true);
                                    }
                                }
                                worker.ReportProgress(++progressValue);
                            }

                            //复制多媒体文件到指定的磁盘
                            foreach (string file in para.MediaFiles)
                            {
                                if (File.Exists(file))
                                {
                                    if (!file.StartsWith(pathName4MediaFiles))
                                    {
                                        System.IO.File.Copy(file, pathName4MediaFiles + Utilities.GetFileName(file), true);
                                    }
                                }
                                worker.ReportProgress(++progressValue);
                            }
                            SuccessList += drive.Name + ", ";
                        }
                        catch
                        {
                            FailList += drive.Name + ", ";
                        }
                    }
                }
                if (SuccessList.EndsWith(", "))
                {
                    SuccessList = SuccessList.Substring(0, SuccessList.Length - 2);
                }
                if (NoSpaceList.EndsWith(", "))
                {
                    NoSpaceList = NoSpaceList.Substring(0, NoSpaceList.Length - 2);
                }
                if (FailList.EndsWith(", "))
                {
                    FailList = FailList.Substring(0, FailList.Length - 2);
                }
                if (UnReadyList.EndsWith(", "))
                {
                    UnReadyList = UnReadyList.Substring(0, UnReadyList.Length - 2);
                }
            }
            retValue.Add(SuccessList); //成功列表
            retValue.Add(UnReadyList); //没有就绪的磁盘 
            retValue.Add(NoSpaceList); //没有足够的磁盘空间
            retValue.Add(FailList); //失败列表
            return retValue;
        }

        /// <summary>
        /// 准备磁盘，并创建相应目录，以适应SMARTPLAY的目录结构
        /// </summary>
        /// <param name="driver">磁盘驱动器</param>
        /// <param name="para">参数设置</param>
        /// <returns>磁盘是否就绪</returns>
        private bool PrepareRemovableDisk(DriveInfo driver, CreateCardParameter para)
        {
            bool isReady = driver.IsReady;
            string nameSystem = driver.Name + "SYSTEM\\";
            string nameLoop = driver.Name + "LOOP\\";
            if (isReady)
            {
                if (Directory.Exists(nameSystem))
                {
                    DirectoryInfo di = new DirectoryInfo(nameSystem);
                    foreach (FileInfo fi in di.GetFiles())
                    {
                        //若当前文件不存在于参数设置的列表中，则删除之
                        if (!para.SystemFiles.Contains(fi.FullName))
                        {
                            fi.Delete();
                        }
                    }
                }else
                {
                    Directory.CreateDirectory(nameSystem);
                }
                if (Directory.Exists(nameLoop))
                {
                    DirectoryInfo di = new DirectoryInfo(nameLoop);
                    foreach (FileInfo fi in di.GetFiles())
                    {
                        //若当前文件不存在于参数设置的列表中，则删除之
                        if (!para.MediaFiles.Contains(fi.FullName))
                        {
                            fi.Delete();
                        }
                    }
                }else
                {
                    Directory.CreateDirectory(nameLoop);
                }
            }
            return isReady;
        }
    }
}
