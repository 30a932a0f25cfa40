using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Timers;

namespace QuataLia.PackageCore
{
    /// <summary>
    /// 制作"像知广告机Lite"发布卡片的类
    /// </summary>
    public sealed class AdPlayListCard3
    {
        private bool hasAudio = false; 
        private string m_BufferFolder;
        private int mediaTime;
        private int mediaTimePast = 0;
        private int progressValueGrown = 0;     // 已经完成的进度
        private int progressValuePer = 0;     //一个文件完成后，增长的进度
        private int diskCount = 0;            // 制卡工具设别到的U盘数
        private int mediaFileCount = 0;        // 广告广告文件的数量
        private string toolpath_s  = Application.StartupPath + "\\SWF2Video\\swf2videocmd";
        private string toolpath_f = Application.StartupPath + "\\ffmpeg";
        private string toolpath_m = Application.StartupPath + "\\mencoder";
        private System.Timers.Timer timer;
        private string usbpath = "";
        private bool vCopyError = false;
        public Thread thrd;
        public Process p;
        private volatile bool vCompleted = false;
        private volatile bool aCompleted = false;
        internal static long MAX_FILE_SIGNATURE_SIZE = 32 * 1048576;        //最大文件签名大小，32M
        internal static int PASSWORD_ARRAY_LENGTH = 16384;                  //密码数组长度
        public static string TerminalType = "";
        public static string AdKey = "12345678";
        private int videoWidth = 0;
        private int mediaBitrate = 0;

        #region 性能优化

        private static BackgroundWorker myWorker = null;
        private static BackgroundWorker singleWorker = null;

        #endregion




        #region 制作蛋糕的构造和方法###

        /// <summary>
        /// 获取当前时间作为文件名
        /// </summary>
        /// <returns>返回一个时间的字符串</returns>
        private static string GetDt()
        {
            return string.Format("{0:yyyyMMddHHmmss}", DateTime.Now);
        }

        /// <summary>
        /// 初始化缓冲目录
        /// </summary>
        public AdPlayListCard3()
        {
            m_BufferFolder = Application.StartupPath + "\\buffer\\";
            if (!Directory.Exists(m_BufferFolder))
            {
                DirectoryInfo di = new DirectoryInfo(m_BufferFolder);
                di.Create();
                di.Attributes = FileAttributes.Hidden | di.Attributes;
            }
        }

        // Get Media Infomation by ffmpeg using " ffmpeg.exe -i file "
        public void GetMediaInfo(string file)
        {
            hasAudio = false;          // if the media has an audio stream

            p = new Process();
            p.StartInfo.FileName = toolpath_f;
            p.StartInfo.Arguments = "-i \"" + file + "\"";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.ErrorDataReceived += new DataReceivedEventHandler(Output);
            p.Start();
            p.BeginErrorReadLine();     // 启动异步读取控制台
            p.WaitForExit();
            p.Close();
            p.Dispose();
            p = null;
        }

        /// <summary>
        /// Get the err output stream by ffmpeg.exe "-i" arguments
        /// </summary>
        /// <param name="sendProcess"></param>
        /// <param name="output"></param>
        private void Output(object sendProcess, DataReceivedEventArgs output)
        {
            if (string.IsNullOrEmpty(output.Data))
            {
                // Nothing!!!
                return;
            }
            if (output.Data.Contains("Duration"))
            {
                int h = Convert.ToInt32(output.Data.Substring(12, 2)) * 3600;
                int m = Convert.ToInt32(output.Data.Substring(15, 2)) * 60;
                int s = Convert.ToInt32(output.Data.Substring(18, 2));
                mediaTime = h + m + s;
            }
            if (output.Data.Contains("Stream #0.0"))                //overall
            {
                if (output.Data.Contains("Video"))                  // video pixels
                {
                    int index = output.Data.LastIndexOf("x");
                    videoWidth = Convert.ToInt32(output.Data.Substring(index - 4, 4));
                    if (output.Data.Contains("kb/s"))
                    {
                        index = output.Data.LastIndexOf("kb/s");
                        string str = output.Data.Substring(index - 6, 5);
                        if (str.Contains(" "))
                        {
                            str = str.Substring(str.IndexOf(" "));
                        }
                        mediaBitrate = Convert.ToInt32(str.Trim());
                    }
                }
                if (output.Data.Contains("Audio"))                  // the audio stream
                {
                    hasAudio = true;
                }
            }
            if (output.Data.Contains("Stream #0.1"))                //overall
            {
                if (output.Data.Contains("Video"))                  // video pixels
                {
                    int index = output.Data.LastIndexOf("x");
                    videoWidth = Convert.ToInt32(output.Data.Substring(index - 4, 4));
                    if (output.Data.Contains("kb/s"))
                    {
                        index = output.Data.LastIndexOf("kb/s");
                        string str = output.Data.Substring(index - 6, 5);
                        if (str.Contains(" "))
                        {
                            str = str.Substring(str.IndexOf(" "));
                        }
                        mediaBitrate = Convert.ToInt32(str.Trim());
                    }
                }
                if (output.Data.Contains("Audio"))                  // the audio stream
                {
                    hasAudio = true;
                }
            }
        }


        public void ExeCommand(string commandText)
        {
            vCompleted = false;
            aCompleted = false;
            vCopyError = false;

            if (!hasAudio)
            {
                // must set default values
                aCompleted = true;
            }

            // get local disk, ex: h:\, g:\
            string s = commandText.Substring(commandText.LastIndexOf("-o") + 4).Trim();
            usbpath = s.Substring(0, s.IndexOf(":\\") + 2).Trim();

            p = new Process();
            p.StartInfo.FileName = toolpath_m;
            p.StartInfo.Arguments = commandText;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.OutputDataReceived += new DataReceivedEventHandler(p_OutputDataReceived);

            p.Start();
            p.BeginOutputReadLine();
            while (true)
            {
                if (vCompleted && aCompleted)
                    break;
                if (vCopyError)
                    break;
            }
            p.OutputDataReceived -= new DataReceivedEventHandler(p_OutputDataReceived);
            p.Close();
            p.Dispose();

            // wait for exit
            Process[] precesses = Process.GetProcessesByName("mencoder");
            foreach (Process pr in precesses)
            {
                pr.WaitForExit();
            }
            p = null;
        }

        

        /// <summary>
        /// Output data (only available with mencoder )
        /// </summary>
        /// <param name="sendProcess"></param>
        /// <param name="output"></param>
        public void p_OutputDataReceived(object sendProcess, DataReceivedEventArgs output)
        {
            if (string.IsNullOrEmpty(output.Data))
            {
                return;
            }
            if (output.Data.Contains("Pos:"))
            {
                int index = 4;
                int pos = Convert.ToInt32(output.Data.Substring(index, output.Data.IndexOf(".") - index).Trim());
                if (pos != mediaTimePast)
                {
                    mediaTimePast = pos;
                    if (mediaTime > 0)
                    {
                        singleWorker.ReportProgress(mediaTimePast * 100000 / mediaTime);
                    }
                }
            }
            if (output.Data.Contains("Video stream:"))
            {
                // encode video stream OK
                vCompleted = true;
            }
            if (output.Data.Contains("Audio stream:"))
            {
                // encode audio stream OK
                aCompleted = true;
            }
        }

        // Get cmd
        public string GetCmdText(String ipath, String opath)
        {
            string cmd_text;
            string scaletext = " ";
            if (videoWidth > 1080)
                scaletext = ",scale=-2:1080 ";

            string qvb = "";
            if (mediaBitrate > 5000 || mediaBitrate == 0)
            {
                qvb = "fixed_quant=2";
            }
            else
            {
                qvb = "bitrate=" + mediaBitrate;
            }

            cmd_text = " -oac mp3lame -lameopts aq=7:mode=0:vbr=2:q=6 -srate 32000 -vf harddup,rotate=1" + scaletext +
                            "-ofps 25 -ovc xvid -xvidencopts " + qvb +  
                            " \"" + ipath + "\" -o \"" + opath + "\"";
            return cmd_text;
        }

        private void timer_Elapsed(object source, System.Timers.ElapsedEventArgs e)
        {
            if (!Directory.Exists(usbpath))
            {
                vCopyError = true;
                timer.Stop();
                return;
            }
        }

        #endregion

        #region 写入错误日志###

        /// <summary>
        /// 写入错误日志
        /// </summary>
        /// <param name="errTitle">errTitle:导致程序异常的方法的名字</param>
        /// <param name="ex"></param>
        public static void WriteErrLog(string errTitle, Exception ex)
        {
            try
            {
                string errlog = Application.StartupPath + "\\ErrorLog.txt";   //获取日志全路径的名字
                if (!File.Exists(errlog))
                {
                    File.Create(errlog).Close();
                }
                StringBuilder err = new StringBuilder();
                err.Append("日期:" + System.DateTime.Now.ToString() + "\r\n");
                err.Append("错误标题:" + errTitle + "\r\n");
                err.Append("错误信息:" + ex.Message + "\r\n");
                err.Append("错误内容:" + ex.StackTrace + "\r\n");
                using (StreamWriter sw = File.AppendText(errlog))
                {
                    sw.Write(err);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch
            {

            }
        }

        #endregion

        #region 加密播放表的方法和属性###

        public List<string> CreateCard(BackgroundWorker worker, BackgroundWorker sWorker, 
            DoWorkEventArgs e, List<SbigImgTmp> imgList)
        {
            thrd = Thread.CurrentThread; //当前的线程，方便管理
            progressValueGrown = 0;
            singleWorker = sWorker;
            myWorker = worker;
            diskCount = 0;             // 制卡工具设别到的U盘数
            mediaFileCount = 0;        // 广告广告文件的数量
            progressValueGrown = 0;     // 已经完成的进度,其作用类似于 postion
            progressValuePer = 0;     // 单个媒体文件的完成进度,和 size 相关

            CreateCardParameter para = (CreateCardParameter) e.Argument;
            if (para == null || !para.IsValidParamenter)
            {
                return null;        // did not set any parameters
            }

            //计算出要制作每个广告卡的大小
            long totalSize = 0;
            foreach (string f in para.SystemFiles)//制广告卡文件共享的文件大小，包括签名正版库和制作工具
            {
                if (File.Exists(f))
                {
                    FileInfo info = new FileInfo(f);    //Size（bytes）
                    totalSize += info.Length;
                }
            }
            totalSize = (long)(totalSize * 1.05);   //size*1.05

            //计算出要制作每个广告卡的进度比例
            foreach (string file in para.MediaFiles)    //获取媒体数量
            {
                if (Utilities.GetFileExtension(file).ToUpper() == "GPL" || Utilities.GetFileExtension(file).ToUpper() == "TXT")
                {
                    mediaFileCount++;
                }
            }
            foreach (ScheduleItem s in para.ScheduleItems)  //计算广告表每个文件数量
            {
                foreach (MediaItem m in s.MediaCollection)
                {
                    mediaFileCount++;
                }
                foreach (MediaItem mp in s.PicMediaCollection)
                {
                    mediaFileCount++;
                }
                foreach (MediaItem mt in s.TopMediaCollection)
                {
                    mediaFileCount++;
                }
                foreach (MediaItem mb in s.BotMediaCollection)
                {
                    mediaFileCount++;
                }
            }
            progressValuePer = 100000 / mediaFileCount;

            //开始制作广告卡
            List<string> message = new List<string>();
            string readyOk = string.Empty;
            string noSpace = string.Empty;
            string diskError = string.Empty;
            string NotReady = string.Empty;
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            {
                // 检测存储空间是否充足
                List<DriveInfo> diskList = new List<DriveInfo>();
                foreach (string Disk in para.Disks)
                {
                    DriveInfo driver = new DriveInfo(Disk);
                    if (!driver.IsReady)
                    {
                        // 该磁盘没有机备好
                        NotReady = NotReady + driver.Name + ", ";
                        continue;
                    }
                    else
                    {
                        // 判断U电脑可用空间是否充足
                        if (driver.AvailableFreeSpace < totalSize)
                        {
                            noSpace = noSpace + driver.Name + ", ";
                        }
                        else
                        {
                            bool isReady;
                            try
                            {
                                isReady = PrepareRemovableDisk(driver, para);//准备U盘里中存储的设备
                            }
                            catch
                            {
                                isReady = false;
                                diskError = diskError + driver.Name + ", ";
                            }
                            if (isReady)
                            {
                                diskList.Add(driver);
                                diskCount++;
                            }
                        }
                        // 重新计算进度
                        if (diskCount > 0)
                        {
                            progressValuePer /= diskCount;
                        }
                    }
                }
                // 制作广告机U盘
                foreach (DriveInfo driver in diskList)
                {
                    string oldPackageFolder = driver.Name + @"SYSTEM\";
                    string newPackageFolder = driver.Name + @"MEDIA\";
                    string scheduleVideoFile = newPackageFolder + @"VIDEO\";
                    string scheduleImageFile = newPackageFolder + @"IMAGE\";
                    string yuv = newPackageFolder + @"YUV\";
                    try
                    {
                        // 复制系统文件
                        foreach (string file in para.SystemFiles)
                        {
                            if (File.Exists(file)
                                && !file.StartsWith(oldPackageFolder))
                            {
                                File.Copy(file, oldPackageFolder + Utilities.GetFileName(file), true);
                            }
                        }


                        // 复制播放表和媒体文件
                        foreach (string file in para.MediaFiles)
                        {
                            if (File.Exists(file)
                                && !file.StartsWith(newPackageFolder))
                            {
                                if (Utilities.GetFileExtension(file).ToUpper() == "GPL"
                                    || Utilities.GetFileExtension(file).ToUpper() == "TXT")
                                {
                                    singleWorker.ReportProgress(0);
                                    File.Copy(file, newPackageFolder + Utilities.GetFileName(file), true);
                                    singleWorker.ReportProgress(100000);
                                    progressValueGrown += progressValuePer;
                                    myWorker.ReportProgress(progressValueGrown);
                                }
                                else if (Utilities.GetFileExtension(file) == "BIN")         //工程文件
                                {
                                    File.Copy(file, newPackageFolder + Utilities.GetFileName(file), true);
                                }
                                else if (Utilities.GetFileExtension(file).ToUpper() == "CFG")
                                {
                                    File.Copy(file, newPackageFolder + Utilities.GetFileName(file), true);
                                }
                            } // end if (File.Exists(file))
                        } // end foreach 

                        foreach (ScheduleItem s in para.ScheduleItems)
                        {
                            if (TerminalType == "SW110")
                            {
                                // yuv converter
                                Convert2Yuv1080P411(s, yuv, para);
                            }
                        }

                        if (TerminalType == "SW110")
                        {
                            foreach (ScheduleItem scheduleItem in para.ScheduleItems)
                            {
                                if (scheduleItem.ScreenMode == "200" || scheduleItem.ScreenMode == "201" || scheduleItem.ScreenMode == "202" ||
                                    scheduleItem.ScreenMode == "400" || scheduleItem.ScreenMode == "401" || scheduleItem.ScreenMode == "402")
                                {
                                    foreach (MediaItem media in scheduleItem.MediaCollection)
                                    {
                                        if (Utilities.GetFileExtension(media.LocalPath).ToUpper() != "JPG" && Utilities.GetFileExtension(media.LocalPath).ToUpper() != "JPEG" &&
                                                    Utilities.GetFileExtension(media.LocalPath).ToUpper() != "PNG" && Utilities.GetFileExtension(media.LocalPath).ToUpper() != "GIF" &&
                                                    Utilities.GetFileExtension(media.LocalPath).ToUpper() != "BMP")
                                        {
                                            if (Utilities.GetFileExtension(media.LocalPath).ToUpper() == "SWF")
                                            {
                                                string string_command = "\"" + toolpath_s + "\" \"" + media.LocalPath + "\" -out \"" + Application.StartupPath + "\"\\buffer\\tmp.flv -f flv -vcodec flv -vbr 9000000 -acodec mp3 -asr 44100 -abr 128000 -ac 2";
                                                ExeCommand(string_command);
                                                string imageBackup = "\"" + toolpath_f + "\" -i \"" + Application.StartupPath + "\\buffer\\tmp.flv\" \""
                                                        + Application.StartupPath + "\\buffer\\tmp.jpg\"";
                                                ExeCommand(imageBackup);
                                                string t = scheduleVideoFile + media.Signature + "." + Utilities.GetFileExtension(media.FileName);
                                                string f = Application.StartupPath + "\\buffer\\tmp.flv";
                                                string cmdText = GetCmdText(f, t);
                                                ExeCommand(cmdText);
                                            }  // end if = "swf"
                                            else
                                            {
                                                mediaBitrate = 0;
                                                GetMediaInfo(media.LocalPath);
                                                string mediaOut = scheduleVideoFile + media.Signature + "." + Utilities.GetFileExtension(media.FileName);
                                                string mediaIn = media.LocalPath;
                                                string cmdText = GetCmdText(mediaIn, mediaOut);
                                                timer = new System.Timers.Timer();
                                                timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
                                                timer.Interval = 100;       // 0.1s
                                                timer.Enabled = true;
                                                timer.Start();
                                                ExeCommand(cmdText);
                                                if (vCopyError)
                                                {
                                                    throw new Exception();
                                                }
                                                timer.Dispose();
                                                progressValueGrown += progressValuePer;
                                                myWorker.ReportProgress(progressValueGrown);
                                            }  // end else
                                        } // end if != image
                                        else
                                        {
                                            String str_img = media.LocalPath;
                                            foreach (SbigImgTmp sTmp in imgList)
                                            {
                                                if (sTmp.oName == media.LocalPath)
                                                {
                                                    if (File.Exists(sTmp.nName))
                                                    {
                                                        str_img = sTmp.nName;
                                                    }
                                                }
                                            }
                                            Image img = Image.FromFile(str_img.Replace('\\', Path.DirectorySeparatorChar));
                                            img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                            media.FileName = media.Signature + "." + Utilities.GetFileExtension(media.FileName);
                                            img.Save((scheduleImageFile + media.FileName).Replace('\\', Path.DirectorySeparatorChar), ImageFormat.Jpeg);
                                            singleWorker.ReportProgress(100000);

                                            progressValueGrown += progressValuePer;
                                            myWorker.ReportProgress(progressValueGrown);
                                        }
                                    }
                                    continue;
                                }
                                foreach (MediaItem media in scheduleItem.MediaCollection)
                                {
                                    media.FileName = media.Signature + "." + Utilities.GetFileExtension(media.FileName);
                                    if (Utilities.GetFileExtension(media.LocalPath).ToUpper() == "SWF")
                                    {
                                        string string_command = "\"" + toolpath_s + "\" \"" + media.LocalPath + "\" -out \"" + Application.StartupPath + "\"\\buffer\\tmp.flv -f flv -vcodec flv -vbr 9000000 -acodec mp3 -asr 44100 -abr 128000 -ac 2";
                                        ExeCommand(string_command);

                                        System.IO.File.Copy(Application.StartupPath + "\\buffer\\tmp.flv", scheduleVideoFile + media.FileName, true);
                                    }
                                    else if (Utilities.GetFileExtension(media.FileName).ToUpper() == "JPG" || Utilities.GetFileExtension(media.FileName).ToUpper() == "JPEG" ||
                                        Utilities.GetFileExtension(media.FileName).ToUpper() == "PNG" || Utilities.GetFileExtension(media.FileName).ToUpper() == "GIF" ||
                                        Utilities.GetFileExtension(media.FileName).ToUpper() == "BMP") // or image file jpg, png,  gif, bmp ...
                                    {
                                        String str_img = media.LocalPath;
                                        foreach (SbigImgTmp sTmp in imgList)
                                        {
                                            if (sTmp.oName == media.LocalPath)
                                            {
                                                if (File.Exists(sTmp.nName))
                                                {
                                                    str_img = sTmp.nName;
                                                }
                                            }
                                        }            
                                        Image img = Image.FromFile(str_img.Replace('\\', Path.DirectorySeparatorChar));
                                        img.Save((scheduleImageFile + media.FileName).Replace('\\', Path.DirectorySeparatorChar), ImageFormat.Jpeg);
                                        singleWorker.ReportProgress(100000);

                                        progressValueGrown += progressValuePer;
                                        myWorker.ReportProgress(progressValueGrown);
                                    }
                                    else
                                    {
                                        // copy from mass storage class
                                        CopyFileWorker cfw = new CopyFileWorker();
                                        cfw.SourceFile = media.LocalPath;
                                        cfw.AimFile = scheduleVideoFile + media.FileName;
                                        cfw.OnCopyFile += new CopyFileWorker.CopyFileEventHandler(cfw_OnCopyFile);
                                        cfw.CopyFile();

                                        #region 打开文件流波形
                                        FileStream fs = new FileStream(media.LocalPath, FileMode.Open, FileAccess.Read, FileShare.Read, 4);
                                        BinaryReader br = new BinaryReader(fs);

                                        br.BaseStream.Seek(0, SeekOrigin.Begin);
                                        if (fs.Position > 0)
                                        {
                                            fs.Position = 0;//初始定位
                                        }
                                        long fsLen = fs.Length; //广告文件大小

                                        br.Close();
                                        fs.Close();
                                        #endregion

                                        progressValueGrown += progressValuePer;
                                        myWorker.ReportProgress(progressValueGrown);
                                    }
                                }
                            }
                        }

                        List<string> allfiles = new List<string>();
                        List<string> allnewfiles = new List<string>();
                        foreach (string file in para.MediaFiles)
                        {                            
                            string newPlsFileName = "";
                            if (Utilities.GetFileExtension(file).ToUpper() == "GPL") // 2009-03-13, 增加GPL文件支持
                            {
                                if (File.Exists(file)
                                && !file.StartsWith(newPackageFolder) && TerminalType == "X86")
                                {
                                    // find all xml files under the host dir
                                    string dir = Utilities.GetFilePath(file);
                                    foreach (string single in Directory.GetFiles(dir))
                                    {
                                        // get file name for each frame
                                        int indexTmp = single.LastIndexOfAny(new char[] { '\\', '/' });
                                        String nameTmp = single.Substring(indexTmp + 1);
                                        if (nameTmp == "PlayList.SCH")
                                        {
                                            newPlsFileName = newPackageFolder;
                                            string sTmp = newPlsFileName + "PlayList.SCH";
                                            string extension = Utilities.GetFileExtension(sTmp);
                                            List<string> needEncryption = new List<string>();
                                            needEncryption.Add(single);
                                            Encrpty(sTmp, extension, needEncryption);
                                            XmlDocument doc = new XmlDocument();
                                            doc.Load(single);


                                            foreach (XmlNode node in doc.ChildNodes)
                                            {
                                                if (node.Name.Equals("Schedule"))
                                                {
                                                    foreach (XmlNode nod in node.ChildNodes)
                                                    {
                                                        if (nod.Name.Equals("Programme"))
                                                        {
                                                            SCH sch = new SCH();
                                                            sch.ProgramID = nod.Attributes["id"].Value;
                                                            foreach (XmlNode child in nod.ChildNodes)
                                                            {
                                                                if (child.Name.Equals("Signature"))
                                                                {
                                                                    string fileTmp = child.InnerText + ".pls";
                                                                    string fileDir = Utilities.GetFilePath(single);
                                                                    sch.ProgramName = nod.Attributes["name"].Value;
                                                                    sch.ProgramFid = nod.Attributes["fid"].Value;

                                                                    newPlsFileName = newPackageFolder;
                                                                    string newFolder = newPlsFileName;
                                                                    Directory.CreateDirectory(newFolder);
                                                                    newPlsFileName = newFolder + @"\" + fileTmp;
                                                                    string oldPLSFile = fileDir + "\\" + fileTmp;

                                                                    XmlDocument d = new XmlDocument();
                                                                    d.Load(oldPLSFile);
                                                                    foreach (XmlNode child1 in d.ChildNodes)
                                                                    {
                                                                        if (child1.Name.Equals("SignwayPoster"))
                                                                        {
                                                                            foreach (XmlNode child2 in child1)
                                                                            {
                                                                                if (child2.Name.Equals("Programme"))
                                                                                {
                                                                                    foreach (XmlNode child3 in child2)
                                                                                    {
                                                                                        if (child3.Name.Equals("AreaList"))
                                                                                        {
                                                                                            foreach (XmlNode child4 in child3)
                                                                                            {
                                                                                                if (child4.Name.Equals("Resource") && child4.Attributes["name"].Value != "")
                                                                                                {
                                                                                                    string mediaFile = "";
                                                                                                    string ext = "";
                                                                                                    string newmediaFile = "";
                                                                                                    string newName = "";
                                                                                                    foreach (XmlNode resourceChild in child4.ChildNodes)
                                                                                                    {
                                                                                                        if (resourceChild.Name.Equals("URL"))
                                                                                                        {
                                                                                                            mediaFile = resourceChild.InnerText + "\\" + child4.Attributes["name"].Value;
                                                                                                            ext = Utilities.GetFileExtension(mediaFile).ToUpper();
                                                                                                        }
                                                                                                    }
                                                                                                    if (ext != "SWF")
                                                                                                    {
                                                                                                        if (ext == "JPG" || ext == "JPEG" || ext == "PNG" || ext == "GIF" || ext == "BMP") // image        
                                                                                                        {
                                                                                                            newmediaFile = scheduleImageFile + @"\";
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            newmediaFile = scheduleVideoFile + @"\";
                                                                                                        }
                                                                                                    }
                                                                                                    if (!Directory.Exists(newmediaFile))
                                                                                                    {
                                                                                                        Directory.CreateDirectory(newmediaFile);
                                                                                                    }
                                                                                                    newName = newmediaFile + child4.Attributes["signature"].Value + "." + ext.ToLower();

                                                                                                    if (ext == "JPG" || ext == "JPEG" || ext == "PNG" || ext == "GIF" || ext == "BMP")
                                                                                                    {
                                                                                                        File.Copy(mediaFile, newName, true);
                                                                                                        singleWorker.ReportProgress(100000);
                                                                                                        progressValueGrown += progressValuePer;
                                                                                                        myWorker.ReportProgress(progressValueGrown);
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        // there are some large files in videoFile, ex. wushu.mp4 760+MB.
                                                                                                        // so do not use File.Coopy(...)
                                                                                                        CopyFileWorker cfw = new CopyFileWorker();
                                                                                                        cfw.SourceFile = mediaFile;
                                                                                                        cfw.AimFile = newName;
                                                                                                        cfw.OnCopyFile += new CopyFileWorker.CopyFileEventHandler(cfw_OnCopyFile);
                                                                                                        cfw.CopyFile();

                                                                                                        FileStream fs = new FileStream(mediaFile, FileMode.Open, FileAccess.Read, FileShare.Read, 4);
                                                                                                        BinaryReader br = new BinaryReader(fs);

                                                                                                        br.BaseStream.Seek(0, SeekOrigin.Begin);
                                                                                                        if (fs.Position > 0)
                                                                                                        {
                                                                                                            fs.Position = 0;//初始定位
                                                                                                        }
                                                                                                        long fsLen = fs.Length; //广告文件大小

                                                                                                        br.Close();
                                                                                                        fs.Close();

                                                                                                        progressValueGrown += progressValuePer;
                                                                                                        myWorker.ReportProgress(progressValueGrown);

                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }

                                                                    // 加密PLS播放列型文件
                                                                    string extensionPLS = Utilities.GetFileExtension(newPlsFileName);
                                                                    List<string> needEncryptionPLS = new List<string>();
                                                                    needEncryptionPLS.Add(oldPLSFile);
                                                                    Encrpty(newPlsFileName, extensionPLS, needEncryptionPLS);
                                                                }
                                                            }                                                           
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // 2009-04-09, 增加GPL文件支持，"智媒"终端                        
                                else if (File.Exists(file) && !file.StartsWith(newPackageFolder) && TerminalType == "SW110")
                                {
                                    // find all xml files under the host dir
                                    string dir = Utilities.GetFilePath(file);
                                    foreach (string single in Directory.GetFiles(dir))
                                    {
                                        string nameTmp = "PlayList.SCH";
                                        int indexTmp = file.LastIndexOfAny(new char[] { '\\', '/' });
                                        String sSingle = single.Substring(indexTmp + 1);
                                        if (sSingle == nameTmp)
                                        {
                                            newPlsFileName = newPackageFolder + "PlayList.SCH";
                                            string extension = Utilities.GetFileExtension(newPlsFileName);
                                            List<string> needEncryption = new List<string>();
                                            needEncryption.Add(single);
                                            allfiles.Add(dir + "\\" + nameTmp);

                                            if (File.Exists(single))
                                            {
                                                XmlDocument doc = new XmlDocument();
                                                doc.Load(single);

                                                foreach (XmlNode node in doc.ChildNodes)
                                                {
                                                    if (node.Name.Equals("Schedule"))
                                                    {
                                                        foreach (XmlNode nod in node.ChildNodes)
                                                        {
                                                            if (nod.Name.Equals("Programme"))
                                                            {
                                                                foreach (XmlNode child in nod.ChildNodes)
                                                                {
                                                                    if (child.Name.Equals("Signature"))
                                                                    {
                                                                        SCH sch = new SCH();
                                                                        sch.ProgramID = nod.Attributes["id"].Value;
                                                                        nod.Attributes["name"].Value= child.InnerText + ".pls";
                                                                        sch.ProgramName = nod.Attributes["name"].Value;
                                                                        sch.ProgramFid = nod.Attributes["fid"].Value;

                                                                        foreach (XmlNode child1 in nod.ChildNodes)
                                                                        {
                                                                            if (child1.Name.Equals("Signature"))
                                                                            {
                                                                                
                                                                                sch.ProgramSig = child1.InnerText;
                                                                                string newPlsChildFileName = newPackageFolder + sch.ProgramSig + ".pls";

                                                                                string extensionPls = Utilities.GetFileExtension(newPlsChildFileName);
                                                                                string oldPlsFileName = Utilities.GetFilePath(single) + "\\" + sch.ProgramName;
                                                                                List<string> allfilesChild0 = new List<string>();
                                                                                allfilesChild0.Add(oldPlsFileName);
                                                                                XmlDocument d = new XmlDocument();
                                                                                d.Load(oldPlsFileName);
                                                                                foreach (XmlNode child3 in d.ChildNodes)
                                                                                {
                                                                                    if (child3.Name.Equals("SignwayPoster"))
                                                                                    {
                                                                                        foreach (XmlNode child4 in child3)
                                                                                        {
                                                                                            if (child4.Name.Equals("Programme"))
                                                                                            {
                                                                                                foreach (XmlNode child5 in child4)
                                                                                                {
                                                                                                    if (child5.Name.Equals("AreaList") && child5.Attributes["name"].Value.Equals("Video"))
                                                                                                    {
                                                                                                        foreach (XmlNode child6 in child5)
                                                                                                        {
                                                                                                            
                                                                                                            if (child6.Name.Equals("Resource"))
                                                                                                            {

                                                                                                                string sTmp = child6.Attributes["sw110Signature"].Value;
                                                                                                                string encodeFile = "";
                                                                                                                
                                                                                                                if (Utilities.GetFileExtension(child6.Attributes["name"].Value).ToUpper() == "JPG" || Utilities.GetFileExtension(child6.Attributes["name"].Value).ToUpper() == "JPEG" ||
                                                                                                                    Utilities.GetFileExtension(child6.Attributes["name"].Value).ToUpper() == "PNG" || Utilities.GetFileExtension(child6.Attributes["name"].Value).ToUpper() == "GIF" ||
                                                                                                                    Utilities.GetFileExtension(child6.Attributes["name"].Value).ToUpper() == "BMP") // image
                                                                                                                {
                                                                                                                    string ssTmp = scheduleImageFile + sTmp + "." +  Utilities.GetFileExtension(child6.Attributes["name"].Value);
                                                                                                                    if(File.Exists(ssTmp))
                                                                                                                    {
                                                                                                                        encodeFile = MediaEncrypt.encrypt(ssTmp);
                                                                                                                        FileInfo fi = new FileInfo(ssTmp);
                                                                                                                        fi.MoveTo(scheduleImageFile + encodeFile + "." + Utilities.GetFileExtension(child6.Attributes["name"].Value));
                                                                                                                        child6.Attributes["sw110Signature"].Value = encodeFile;
                                                                                                                        allnewfiles.Add(sTmp);
                                                                                                                        allnewfiles.Add(encodeFile);
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        try
                                                                                                                        {
                                                                                                                            child6.Attributes["sw110Signature"].Value = allnewfiles[allnewfiles.IndexOf(sTmp) + 1];
                                                                                                                        }
                                                                                                                        catch
                                                                                                                        {
                                                                                                                            
                                                                                                                        }
                                                                                                                    }     
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    string ssTmp = scheduleVideoFile + sTmp + "." +  Utilities.GetFileExtension(child6.Attributes["name"].Value);

                                                                                                                    // 文件替换后介质加密报错(信号量错误)，改为多尝试几次，以避开等待时间
                                                                                                                    if (File.Exists(ssTmp))
                                                                                                                    {
                                                                                                                        try
                                                                                                                        {
                                                                                                                            encodeFile = MediaEncrypt.encrypt(ssTmp);
                                                                                                                        }
                                                                                                                        catch
                                                                                                                        {
                                                                                                                            try
                                                                                                                            {
                                                                                                                                System.Threading.Thread.Sleep(5000);
                                                                                                                                encodeFile = MediaEncrypt.encrypt(ssTmp);
                                                                                                                            }
                                                                                                                            catch
                                                                                                                            {
                                                                                                                                try
                                                                                                                                {
                                                                                                                                    System.Threading.Thread.Sleep(5000);
                                                                                                                                    encodeFile = MediaEncrypt.encrypt(ssTmp);
                                                                                                                                }
                                                                                                                                catch(Exception encryptError)
                                                                                                                                {
                                                                                                                                    // 写入本地错误信息文件
                                                                                                                                    WriteErrLog("error", encryptError);
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                        
                                                                                                                        FileInfo fi = new FileInfo(ssTmp);
                                                                                                                        fi.MoveTo(scheduleVideoFile + encodeFile + "." +  Utilities.GetFileExtension(child6.Attributes["name"].Value));
                                                                                                                        child6.Attributes["sw110Signature"].Value = encodeFile;
                                                                                                                        allnewfiles.Add(sTmp);
                                                                                                                        allnewfiles.Add(encodeFile);
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        try
                                                                                                                        {
                                                                                                                            child6.Attributes["sw110Signature"].Value = allnewfiles[allnewfiles.IndexOf(sTmp) + 1];
                                                                                                                        }
                                                                                                                        catch
                                                                                                                        {
                                                                                                                            
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }

                                                                                d.Save(oldPlsFileName);
                                                                                allfiles.Add(oldPlsFileName);

                                                                                // 加密PLS播放列型文件
                                                                                Encrpty(newPlsChildFileName, extensionPls, allfilesChild0);

                                                                            }
                                                                        }
                                                                    }                                                                    
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                doc.Save(single);
                                            }
                                            Encrpty(newPlsFileName, extension, needEncryption);
                                        }
                                    }
                                }
                            }
                        }
                        if (TerminalType == "SW110")
                        {
                            string gpl = "";
                            // not compeltly proof, if there are more than one GPLs
                            foreach (string file in para.MediaFiles)
                            {
                                if (File.Exists(file)
                                && !file.StartsWith(newPackageFolder) && Utilities.GetFileExtension(file).ToUpper() == "GPL")
                                {
                                    gpl = file;
                                }
                            }
                            GetNewGpl(gpl, allfiles);
                            foreach (string file in para.MediaFiles)
                            {
                                if (File.Exists(file)
                                    && !file.StartsWith(newPackageFolder))
                                {
                                    if (Utilities.GetFileExtension(file).ToUpper() == "GPL"
                                        || Utilities.GetFileExtension(file).ToUpper() == "TXT")
                                    {
                                        singleWorker.ReportProgress(0);
                                        File.Copy(file, newPackageFolder + Utilities.GetFileName(file), true);
                                        singleWorker.ReportProgress(100000);
                                        progressValueGrown += progressValuePer;
                                        myWorker.ReportProgress(progressValueGrown);
                                    }
                                    else if (Utilities.GetFileExtension(file) == "BIN")
                                    {
                                        string path = m_BufferFolder + @"ADPKey.BIN";
                                        if (File.Exists(path))
                                        {
                                            File.Delete(path);
                                        }
                                        AdpKey.CreateKey(gpl, path, AdKey);
                                        File.Copy(file, newPackageFolder + Utilities.GetFileName(file), true);
                                    }
                                }
                            } // end foreach
                        }

                        readyOk = readyOk + driver.Name + ", ";
                    }
                    catch (Exception ex)
                    {
                        diskError = diskError + driver.Name + ", ";
                        // 写入本地错误信息文件
                        WriteErrLog("error", ex);
                    }
                }//foreach广告机设备
                if (readyOk.EndsWith(", "))
                {
                    readyOk = readyOk.Substring(0, readyOk.Length - 2);
                }
                if (noSpace.EndsWith(", "))
                {
                    noSpace = noSpace.Substring(0, noSpace.Length - 2);
                }
                if (diskError.EndsWith(", "))
                {
                    diskError = diskError.Substring(0, diskError.Length - 2);
                }
                if (NotReady.EndsWith(", "))
                {
                    NotReady = NotReady.Substring(0, NotReady.Length - 2);
                }
            }
            // the end of if( worker.CancellationPending ) else
            message.Add(readyOk);
            message.Add(NotReady);
            message.Add(noSpace);
            message.Add(diskError);
            Thread.Sleep(100);
            TerminalType = "";
            return message;
        }
        
        // colorbar yuv 411
        private void Convert2Yuv1080P411(ScheduleItem scheduleItem, string toFolder, CreateCardParameter para) 
        {
            if (scheduleItem == null)
            {
                return;
            }
            if (scheduleItem.ScreenMode == "100" || scheduleItem.ScreenMode == "200")
            {
                return;
            }
            if (!Directory.Exists(toFolder))
            {
                Directory.CreateDirectory(toFolder);
            }
            int width = 0, height = 0;
            int rotate = 0;
            string dest = string.Empty;
            //main pic
            foreach (MediaItem media in scheduleItem.PicMediaCollection)
            {
                dest = string.Empty;
                if (media.LocalHas)
                {
                    if (scheduleItem.ScreenMode == "101" || scheduleItem.ScreenMode == "102")
                    {
                        width = 640;
                        height = 960;
                        rotate = 0;
                    }
                    else if (scheduleItem.ScreenMode == "201" || scheduleItem.ScreenMode == "202")
                    {
                        width = 808;
                        height = 1080;
                        rotate = 1;
                    }
                    dest = Convert2Yuv1080P411(media.LocalPath, width, height, rotate);
                    if (File.Exists(dest))
                    {
                        if (TerminalType != "SW110")
                        {
                            File.Copy(dest, toFolder + Utilities.GetFileName(dest), true);
                        }
                        else
                        {
                            string secret = MediaEncrypt.encrypt(dest);
                            int dotPos = dest.LastIndexOf(".");
                            string newname = toFolder + secret + dest.Substring(dotPos);
                            File.Copy(dest, newname, true);
                            // set signature for sw110 ad system. pic
                            string colName = "Image1";
                            ModifySw110Signature(scheduleItem, para, media, colName, Utilities.GetFileName(newname));
                        }
                    }
                    // 显示处理结果
                    singleWorker.ReportProgress(100000);
                }
                progressValueGrown += progressValuePer;
                myWorker.ReportProgress(progressValueGrown);
            }
            //top pic
            foreach (MediaItem topMedia in scheduleItem.TopMediaCollection)
            {
                dest = string.Empty;
                if (topMedia.LocalHas)
                {
                    if (scheduleItem.ScreenMode == "201" || scheduleItem.ScreenMode == "202")
                    {
                        width = 180;
                        height = 1080;
                        rotate = 1;
                    }
                    dest = Convert2Yuv1080P411(topMedia.LocalPath, width, height, rotate);
                    if (File.Exists(dest))
                    {
                        if (TerminalType != "SW110")
                        {
                            File.Copy(dest, toFolder + Utilities.GetFileName(dest), true);
                        }
                        else
                        {
                            string secret = MediaEncrypt.encrypt(dest);
                            int dotPos = dest.LastIndexOf(".");
                            string newname = toFolder + secret + dest.Substring(dotPos);
                            File.Copy(dest, newname, true);
                            string colName = "Image2";
                            ModifySw110Signature(scheduleItem, para, topMedia, colName, Utilities.GetFileName(newname));
                        }
                    }
                    // 显示处理结果
                    singleWorker.ReportProgress(100000);
                }
                progressValueGrown += progressValuePer;
                myWorker.ReportProgress(progressValueGrown);
            }
            //bottom pic
            foreach (MediaItem botMedia in scheduleItem.BotMediaCollection)
            {
                dest = string.Empty;
                if (botMedia.LocalHas)
                {
                    if (scheduleItem.ScreenMode == "101" || scheduleItem.ScreenMode == "102")
                    {
                        width = 1920;
                        height = 120;
                        rotate = 0;
                    }
                    else if (scheduleItem.ScreenMode == "201" || scheduleItem.ScreenMode == "202")
                    {
                        width = 124;
                        height = 1080;
                        rotate = 1;
                    }
                    dest = Convert2Yuv1080P411(botMedia.LocalPath, width, height, rotate);
                    if (File.Exists(dest))
                    {
                        if (TerminalType != "SW110")
                        {
                            File.Copy(dest, toFolder + Utilities.GetFileName(dest), true);
                        }
                        else
                        {
                            string secret = MediaEncrypt.encrypt(dest);
                            int dotPos = dest.LastIndexOf(".");
                            string newname = toFolder + secret + dest.Substring(dotPos);
                            File.Copy(dest, newname, true);
                            string colName = "Image3";
                            ModifySw110Signature(scheduleItem, para, botMedia, colName, Utilities.GetFileName(newname));
                        }
                    }
                    // 显示处理结果
                    singleWorker.ReportProgress(100000);
                }
                progressValueGrown += progressValuePer;
                myWorker.ReportProgress(progressValueGrown);
            }
        }

        private string Convert2Yuv1080P411(string sourceImage, int width, int height, int rotate)
        {
            // temp yuv file
            string buffer = Utilities.GetFileName(sourceImage) + "." + width + "x" + height + ".yuv";
            string yuvPath = Application.StartupPath + "\\buffer\\" + buffer;
            string dummyImg = Application.StartupPath + "\\buffer\\" + "$_DUMMY_BMP_IMAGE_$.tmp";      // 原始图片或resize后图片
            string dummyY1 = Application.StartupPath + "\\buffer\\" + "$_DUMMY_Y1_DATA_$.tmp";         // y for 411
            string dummyY2 = Application.StartupPath + "\\buffer\\" + "$_DUMMY_Y2_DATA_$.tmp";         // y for 411
            string dummyU = Application.StartupPath + "\\buffer\\" + "$_DUMMY_U_DATA_$.tmp";           // u for 411
            string dummyV = Application.StartupPath + "\\buffer\\" + "$_DUMMY_V_DATA_$.tmp";           // v for 411
            if (!File.Exists(sourceImage))
            {
                return string.Empty;
            }

            if (File.Exists(yuvPath))
            {
                return yuvPath;
            }

            FileStream bitmapFile = null;        // BMP文件流
            FileStream fileStreamY1 = null;      // Y文件流
            FileStream fileStreamY2 = null;     
            FileStream fileStreamU = null;      // U文件流
            FileStream fileStreamV = null;      // V文件流

            BinaryWriter yuvWriter = null;
            BinaryWriter fileWriterY1 = null;
            BinaryWriter fileWriterY2 = null;
            BinaryWriter fileWriterU = null;
            BinaryWriter fileWriterV = null;

            // delete all the tmp files
            if (File.Exists(dummyImg))
            {
                File.Delete(dummyImg);
            }
            if (File.Exists(dummyY1))
            {
                File.Delete(dummyY1);
            }
            if (File.Exists(dummyY2))
            {
                File.Delete(dummyY2);
            }
            if (File.Exists(dummyU))
            {
                File.Delete(dummyU);
            }
            if (File.Exists(dummyV))
            {
                File.Delete(dummyV);
            }

            try
            {
                int trueWidth = width;
                int trueHeight = height;
                if (rotate == 1)
                {
                    trueWidth = height;
                    trueHeight = width;
                }
                // resize 
                Image originalImage = Image.FromFile(sourceImage.Replace('\\', Path.DirectorySeparatorChar));
                Bitmap resizeImage = new Bitmap(originalImage, new Size(trueWidth, trueHeight));
                
                if (rotate == 1)
                {
                    resizeImage.RotateFlip((RotateFlipType.Rotate90FlipNone));
                }
                resizeImage.Save(dummyImg.Replace('\\', Path.DirectorySeparatorChar), ImageFormat.Bmp);
                bitmapFile = File.Open(dummyImg, FileMode.Open);
                yuvWriter = new BinaryWriter(File.Open(yuvPath, FileMode.Create));
                fileWriterY1 = new BinaryWriter(File.Open(dummyY1, FileMode.Create));
                fileWriterY2 = new BinaryWriter(File.Open(dummyY2, FileMode.Create));
                fileWriterU = new BinaryWriter(File.Open(dummyU, FileMode.Create));
                fileWriterV = new BinaryWriter(File.Open(dummyV, FileMode.Create));

                Byte[] buff = new Byte[BmpHeader.SIZE];
                //读取位图文件头
                buff = new Byte[BmpHeader.SIZE];
                bitmapFile.Seek(0, SeekOrigin.Begin);
                bitmapFile.Read(buff, 0, BmpHeader.SIZE);
                BmpHeader bmpHeader = BmpHeader.FromByteArray(buff);
                if (bmpHeader == null)
                {
                    return string.Empty;
                }

                // 验证
                if (bmpHeader.Identifier != 0x4D42)
                {
                    return string.Empty;
                }
                if (bmpHeader.Width % (4) != 0)
                {
                    return string.Empty;
                }
                if (bmpHeader.Height % (2) != 0)
                {
                    return string.Empty;
                }
                if (bmpHeader.Planes != 1)
                {
                    return string.Empty;
                }
                if (bmpHeader.Compression != 0)
                {
                    return string.Empty;
                }
                //YUV写入文件头
                YuvHeader yuvHeader = new YuvHeader();
                yuvHeader.Width = (ushort)(width & 0xFFFF);
                yuvHeader.Height = (ushort)(height & 0xFFFF);

                yuvWriter.Write(yuvHeader.GetByteArray());

                byte[] rMatrix = new byte[4];
                byte[] gMatrix = new byte[4];
                byte[] bMatrix = new byte[4];
                int bytePerPixel = bmpHeader.BitPerPixel / 8;
                long position = bmpHeader.DataOffset + (bmpHeader.Width * bytePerPixel * bmpHeader.Height);
                int oneLineBufferSize = bmpHeader.Width * bytePerPixel;
                for (long heightPos = 0; heightPos < bmpHeader.Height; heightPos += 1)
                {
                    buff = new Byte[oneLineBufferSize];
                    position -= oneLineBufferSize;
                    bitmapFile.Seek(position, SeekOrigin.Begin);
                    bitmapFile.Read(buff, 0, oneLineBufferSize);
                    // encode 411 format
                    for (long wstep = 0; wstep < bmpHeader.Width; wstep += 4)
                    {
                        for (int i = 0; i < 4; ++i)
                        {
                            rMatrix[i] = buff[(wstep + i) * bytePerPixel + 2];
                            gMatrix[i] = buff[(wstep + i) * bytePerPixel + 1];
                            bMatrix[i] = buff[(wstep + i) * bytePerPixel + 0];
                            byte y = CalculateY411(rMatrix[i], gMatrix[i], bMatrix[i]);
                            fileWriterY1.Write(y);
                        }
                        byte u, v;
                        CalculateUV411(rMatrix, gMatrix, bMatrix, out u, out v);
                        fileWriterU.Write(u);
                        fileWriterV.Write(v);
                    }
                }
                fileWriterY1.Close();
                fileWriterY2.Close();
                fileWriterU.Close();
                fileWriterV.Close();
                bitmapFile.Close();

                //写入Y
                fileStreamY1 = File.Open(dummyY1, FileMode.Open);
                fileStreamY2 = File.Open(dummyY2, FileMode.Open);
                int bufferSize = bmpHeader.Width;
                int bufferheight = bmpHeader.Height;
                for (int i = 0; i < bufferheight; ++i)
                {
                    buff = new Byte[bufferSize];
                    fileStreamY1.Read(buff, 0, bufferSize);
                    yuvWriter.Write(buff);
                }
                fileStreamY1.Close();
                fileStreamY2.Close();

                //写入UV
                fileStreamU = File.Open(dummyU, FileMode.Open);
                fileStreamV = File.Open(dummyV, FileMode.Open);
                bufferSize = bmpHeader.Width / 4;
                bufferheight = bmpHeader.Height;
                for (int i = 0; i < bufferheight; ++i)
                {
                    buff = new Byte[bufferSize];
                    fileStreamU.Read(buff, 0, bufferSize);
                    yuvWriter.Write(buff);
                }
                for (int i = 0; i < bufferheight; ++i)
                {
                    buff = new Byte[bufferSize];
                    fileStreamV.Read(buff, 0, bufferSize);
                    yuvWriter.Write(buff);
                }
                fileStreamU.Close();
                fileStreamV.Close();
                yuvWriter.Close();
            }
            catch
            {
                yuvPath = string.Empty;
            }
            finally
            {
                if (bitmapFile != null)
                {
                    bitmapFile.Close();
                }
                if (fileStreamY1 != null)
                {
                    fileStreamY1.Close();
                }
                if (fileStreamY2 != null)
                {
                    fileStreamY2.Close();
                }
                if (fileStreamU != null)
                {
                    fileStreamU.Close();
                }
                if (fileStreamV != null)
                {
                    fileStreamV.Close();
                }

                if (fileWriterY1 != null)
                {
                    fileWriterY1.Close();
                }
                if (fileWriterY2 != null)
                {
                    fileWriterY2.Close();
                }
                if (fileWriterU != null)
                {
                    fileWriterU.Close();
                }
                if (fileWriterV != null)
                {
                    fileWriterV.Close();
                }
                if (yuvWriter != null)
                {
                    yuvWriter.Close();
                }

                // delete all the tmp files
                if (File.Exists(dummyImg))
                {
                    File.Delete(dummyImg);
                }
                if (File.Exists(dummyY1))
                {
                    File.Delete(dummyY1);
                }
                if (File.Exists(dummyY2))
                {
                    File.Delete(dummyY2);
                }
                if (File.Exists(dummyU))
                {
                    File.Delete(dummyU);
                }
                if (File.Exists(dummyV))
                {
                    File.Delete(dummyV);
                }
            }
            return yuvPath;
        }

        private byte CalculateY411(byte r, byte g, byte b)
        {
            int y = (77 * r + 150 * g + 29 * b) / 256;
            if (y < 0)
            {
                y = 0;
            }
            else if (y > 255)
            {
                y = 255;
            }
            return (byte)(y & 0xFF);
        }

        // 411格式，使用原来的公式
        // format YUV411, same with formula as before
        private void CalculateUV411(byte[] rMatrix, byte[] gMatrix, byte[] bMatrix, out byte u, out byte v)
        {
            u = 0;
            v = 0;
            if (rMatrix.Length != 4 || gMatrix.Length != 4 || bMatrix.Length != 4)
            {
                return;
            }
            int avgR = 0;
            int avgG = 0;
            int avgB = 0;
            for (int i = 0; i < 4; ++i)
            {
                avgR += rMatrix[i];
                avgG += gMatrix[i];
                avgB += bMatrix[i];
            }
            avgR >>= 2;
            avgG >>= 2;
            avgB >>= 2;
            if (avgR > 255)
            {
                avgR = 255;
            }
            if (avgG > 255)
            {
                avgR = 255;
            }
            if (avgB > 255)
            {
                avgR = 255;
            }
            int tmpResult = (-44 * avgR - 87 * avgG + 131 * avgB) / 256 + 128;
            if (tmpResult < 0)
            {
                tmpResult = 0;
            }
            else if (tmpResult > 255)
            {
                tmpResult = 255;
            }
            u = (byte)(tmpResult & 0xFF);

            tmpResult = (131 * avgR - 110 * avgG - 21 * avgB) / 256 + 128;
            if (tmpResult < 0)
            {
                tmpResult = 0;
            }
            else if (tmpResult > 255)
            {
                tmpResult = 255;
            }
            v = (byte)(tmpResult & 0xFF);
        }


        private void Convert2Yuv420(ScheduleItem scheduleItem, string toFolder, CreateCardParameter para)
        {
            if (scheduleItem == null)
            {
                return;
            }
            if (scheduleItem.ScreenMode == "100" || scheduleItem.ScreenMode == "200")
            {
                return;
            }
            if (!Directory.Exists(toFolder))
            {
                Directory.CreateDirectory(toFolder);
            }
            int width = 0, height = 0;
            string dest = string.Empty;
            //main pic
            foreach (MediaItem media in scheduleItem.PicMediaCollection)
            {
                dest = string.Empty;
                if (media.LocalHas)
                {
                    if (scheduleItem.ScreenMode == "101" || scheduleItem.ScreenMode == "102")
                    {
                        width = 320;
                        height = 528;
                    }
                    else if (scheduleItem.ScreenMode == "201" || scheduleItem.ScreenMode == "202")
                    {
                        width = 432;
                        height = 576;
                    }
                    dest = Convert2Yuv420(media.LocalPath, width, height);
                    if (File.Exists(dest))
                    {
                        if (TerminalType != "SW110")
                        {
                            File.Copy(dest, toFolder + Utilities.GetFileName(dest), true);
                        }
                        else
                        {
                            string secret = MediaEncrypt.encrypt(dest);
                            int dotPos = dest.LastIndexOf(".");
                            string newname = toFolder + secret + dest.Substring(dotPos);
                            File.Copy(dest, newname, true);
                            // set signature for sw110 ad system. pic
                            string colName = "PIC";
                            ModifySw110Signature(scheduleItem, para, media, colName, Utilities.GetFileName(newname));
                        }
                    }
                }
            }
            //top pic
            foreach (MediaItem topMedia in scheduleItem.TopMediaCollection)
            {
                dest = string.Empty;
                if (topMedia.LocalHas)
                {
                    if (scheduleItem.ScreenMode == "201" || scheduleItem.ScreenMode == "202")
                    {
                        width = 96;
                        height = 576;
                    }
                    dest = Convert2Yuv420(topMedia.LocalPath, width, height);
                    if (File.Exists(dest))
                    {
                        if (TerminalType != "SW110")
                        {
                            File.Copy(dest, toFolder + Utilities.GetFileName(dest), true);
                        }
                        else
                        {
                            string secret = MediaEncrypt.encrypt(dest);
                            int dotPos = dest.LastIndexOf(".");
                            string newname = toFolder + secret + dest.Substring(dotPos);
                            File.Copy(dest, newname, true);
                            string colName = "TOP";
                            ModifySw110Signature(scheduleItem, para, topMedia, colName, Utilities.GetFileName(newname));
                        }
                    }
                }
            }
            //bottom pic
            foreach (MediaItem botMedia in scheduleItem.BotMediaCollection)
            {
                dest = string.Empty;
                if (botMedia.LocalHas)
                {
                    if (scheduleItem.ScreenMode == "101" || scheduleItem.ScreenMode == "102")
                    {
                        width = 1024;
                        height = 48;
                    }
                    else if (scheduleItem.ScreenMode == "201" || scheduleItem.ScreenMode == "202")
                    {
                        width = 64;
                        height = 576;
                    }
                    dest = Convert2Yuv420(botMedia.LocalPath, width, height);
                    if (File.Exists(dest))
                    {
                        if (TerminalType != "SW110")
                        {
                            File.Copy(dest, toFolder + Utilities.GetFileName(dest), true);
                        }
                        else
                        {
                            string secret = MediaEncrypt.encrypt(dest);
                            int dotPos = dest.LastIndexOf(".");
                            string newname = toFolder + secret + dest.Substring(dotPos);
                            File.Copy(dest, newname, true);
                            string colName = "BOT";
                            ModifySw110Signature(scheduleItem, para, botMedia, colName, Utilities.GetFileName(newname));
                        }
                    }
                }
            }
        }

        private string Convert2Yuv420(string sourceImage, int width, int height)
        {
            // temp yuv file
            string buffer = Utilities.GetFileName(sourceImage) + "." + width + "x" + height + ".yuv";
            string yuvPath = Application.StartupPath + "\\buffer\\" + buffer;
            string dummyImg = Application.StartupPath + "\\buffer\\" + "$_DUMMY_BMP_IMAGE_$.tmp";      // 原始图片或resize后图片
            string dummyY1 = Application.StartupPath + "\\buffer\\" + "$_DUMMY_Y1_DATA_$.tmp";         // y for 420
            string dummyY2 = Application.StartupPath + "\\buffer\\" + "$_DUMMY_Y2_DATA_$.tmp";         // y for 420
            string dummyU = Application.StartupPath + "\\buffer\\" + "$_DUMMY_U_DATA_$.tmp";           // u
            string dummyV = Application.StartupPath + "\\buffer\\" + "$_DUMMY_V_DATA_$.tmp";            // v
            if (!File.Exists(sourceImage))
            {
                return string.Empty;
            }

            if (File.Exists(yuvPath))
            {
                return yuvPath;
            }

            FileStream bitmapFile = null;        // BMP文件流
            FileStream fileStreamY1 = null;      // Y文件流
            FileStream fileStreamY2 = null;
            FileStream fileStreamU = null;      // U文件流
            FileStream fileStreamV = null;      // V文件流

            BinaryWriter yuvWriter = null;
            BinaryWriter fileWriterY1 = null;
            BinaryWriter fileWriterY2 = null;
            BinaryWriter fileWriterU = null;
            BinaryWriter fileWriterV = null;

            // delete all the tmp files
            if (File.Exists(dummyImg))
            {
                File.Delete(dummyImg);
            }
            if (File.Exists(dummyY1))
            {
                File.Delete(dummyY1);
            }
            if (File.Exists(dummyY2))
            {
                File.Delete(dummyY2);
            }
            if (File.Exists(dummyU))
            {
                File.Delete(dummyU);
            }
            if (File.Exists(dummyV))
            {
                File.Delete(dummyV);
            }

            try
            {
                // resize 
                Image originalImage = System.Drawing.Image.FromFile(sourceImage);
                Bitmap resizeImage = new Bitmap(originalImage, new Size(width, height));

                resizeImage.Save(dummyImg, ImageFormat.Bmp);

                bitmapFile = File.Open(dummyImg, FileMode.Open);
                yuvWriter = new BinaryWriter(File.Open(yuvPath, FileMode.Create));
                fileWriterY1 = new BinaryWriter(File.Open(dummyY1, FileMode.Create));
                fileWriterY2 = new BinaryWriter(File.Open(dummyY2, FileMode.Create));
                fileWriterU = new BinaryWriter(File.Open(dummyU, FileMode.Create));
                fileWriterV = new BinaryWriter(File.Open(dummyV, FileMode.Create));

                Byte[] buff = new Byte[BmpHeader.SIZE];
                //读取位图文件头
                buff = new Byte[BmpHeader.SIZE];
                bitmapFile.Seek(0, SeekOrigin.Begin);
                bitmapFile.Read(buff, 0, BmpHeader.SIZE);
                BmpHeader bmpHeader = BmpHeader.FromByteArray(buff);
                if (bmpHeader == null)
                {
                    return string.Empty;
                }

                // 验证
                if (bmpHeader.Identifier != 0x4D42)
                {
                    return string.Empty;
                }
                if (bmpHeader.Width % (4) != 0)
                {
                    return string.Empty;
                }
                if (bmpHeader.Height % (2) != 0)
                {
                    return string.Empty;
                }
                if (bmpHeader.Planes != 1)
                {
                    return string.Empty;
                }
                if (bmpHeader.Compression != 0)
                {
                    return string.Empty;
                }
                //YUV写入文件头
                YuvHeader yuvHeader = new YuvHeader();
                yuvHeader.Width = (ushort)(width & 0xFFFF);
                yuvHeader.Height = (ushort)(height & 0xFFFF);
                yuvWriter.Write(yuvHeader.GetByteArray());

                byte[,] rMatrix = new byte[2, 2];
                byte[,] gMatrix = new byte[2, 2];
                byte[,] bMatrix = new byte[2, 2];
                int bytePerPixel = bmpHeader.BitPerPixel / 8;
                long position = bmpHeader.DataOffset + (bmpHeader.Width * bytePerPixel * bmpHeader.Height);
                int oneLineBufferSize = bmpHeader.Width * bytePerPixel * 2;
                for (long heightPos = 0; heightPos < bmpHeader.Height; heightPos += 2)
                {
                    buff = new Byte[oneLineBufferSize];
                    position -= oneLineBufferSize;
                    bitmapFile.Seek(position, SeekOrigin.Begin);
                    bitmapFile.Read(buff, 0, oneLineBufferSize);
                    for (long wstep = 0; wstep < bmpHeader.Width; wstep += 2)
                    {
                        for (int hbit = 0; hbit < 2; hbit++)
                        {
                            for (int wbit = 0; wbit < 2; wbit++)
                            {
                                rMatrix[hbit, wbit] = buff[((1 - hbit) * bytePerPixel) * bmpHeader.Width + (wstep + wbit) * bytePerPixel + 2];
                                gMatrix[hbit, wbit] = buff[((1 - hbit) * bytePerPixel) * bmpHeader.Width + (wstep + wbit) * bytePerPixel + 1];
                                bMatrix[hbit, wbit] = buff[((1 - hbit) * bytePerPixel) * bmpHeader.Width + (wstep + wbit) * bytePerPixel + 0];

                                byte y = CalculateY(rMatrix[hbit, wbit], gMatrix[hbit, wbit], bMatrix[hbit, wbit]);
                                if (hbit == 0)
                                {
                                    fileWriterY1.Write(y);
                                }
                                else
                                {
                                    fileWriterY2.Write(y);
                                }
                            }
                        }
                        byte u, v;
                        CalculateUV(rMatrix, gMatrix, bMatrix, out u, out v);
                        fileWriterU.Write(u);
                        fileWriterV.Write(v);
                    }
                }
                fileWriterY1.Close();
                fileWriterY2.Close();
                fileWriterU.Close();
                fileWriterV.Close();
                bitmapFile.Close();

                //写入Y
                fileStreamY1 = File.Open(dummyY1, FileMode.Open);
                fileStreamY2 = File.Open(dummyY2, FileMode.Open);
                int bufferSize = bmpHeader.Width;
                int bufferheight = bmpHeader.Height;
                for (int i = 0; i < bufferheight; i += 2)
                {
                    buff = new Byte[bufferSize];
                    fileStreamY1.Read(buff, 0, bufferSize);
                    yuvWriter.Write(buff);
                    buff = new Byte[bufferSize];
                    fileStreamY2.Read(buff, 0, bufferSize);
                    yuvWriter.Write(buff);
                }
                fileStreamY1.Close();
                fileStreamY2.Close();

                //写入UV
                fileStreamU = File.Open(dummyU, FileMode.Open);
                fileStreamV = File.Open(dummyV, FileMode.Open);
                bufferSize = bmpHeader.Width / 2;
                bufferheight = bmpHeader.Height / 2;
                for (int i = 0; i < bufferheight; ++i)
                {
                    buff = new Byte[bufferSize];
                    fileStreamU.Read(buff, 0, bufferSize);
                    yuvWriter.Write(buff);
                    buff = new Byte[bufferSize];
                    fileStreamV.Read(buff, 0, bufferSize);
                    yuvWriter.Write(buff);
                }
                fileStreamU.Close();
                fileStreamV.Close();
                yuvWriter.Close();
            }
            catch
            {
                yuvPath = string.Empty;
            }
            finally
            {
                if (bitmapFile != null)
                {
                    bitmapFile.Close();
                }
                if (fileStreamY1 != null)
                {
                    fileStreamY1.Close();
                }
                if (fileStreamY2 != null)
                {
                    fileStreamY2.Close();
                }
                if (fileStreamU != null)
                {
                    fileStreamU.Close();
                }
                if (fileStreamV != null)
                {
                    fileStreamV.Close();
                }

                if (fileWriterY1 != null)
                {
                    fileWriterY1.Close();
                }
                if (fileWriterY2 != null)
                {
                    fileWriterY2.Close();
                }
                if (fileWriterU != null)
                {
                    fileWriterU.Close();
                }
                if (fileWriterV != null)
                {
                    fileWriterV.Close();
                }
                if (yuvWriter != null)
                {
                    yuvWriter.Close();
                }

                // delete all the tmp files
                if (File.Exists(dummyImg))
                {
                    File.Delete(dummyImg);
                }
                if (File.Exists(dummyY1))
                {
                    File.Delete(dummyY1);
                }
                if (File.Exists(dummyY2))
                {
                    File.Delete(dummyY2);
                }
                if (File.Exists(dummyU))
                {
                    File.Delete(dummyU);
                }
                if (File.Exists(dummyV))
                {
                    File.Delete(dummyV);
                }
            }
            return yuvPath;
        }

        private byte CalculateY(byte r, byte g, byte b)
        {
            int y = (77 * r + 150 * g + 29 * b) / 256;
            if (y >= 128)
            {
                y -= 128;
            }
            else if (y > 0)
            {
                y += 128;
            }
            else
            {
                y = 128;
            }
            return (byte)(y & 0xFF);
        }

        private void CalculateUV(byte[,] rMatrix, byte[,] gMatrix, byte[,] bMatrix, out byte u, out byte v)
        {
            u = 0;
            v = 0;
            if (rMatrix.Length != 4 || gMatrix.Length != 4 || bMatrix.Length != 4)
            {
                return;
            }
            int avgR = 0;
            int avgG = 0;
            int avgB = 0;
            for (int h = 0; h < 2; ++h)
            {
                for (int w = 0; w < 2; ++w)
                {
                    avgR += rMatrix[h, w];
                    avgG += gMatrix[h, w];
                    avgB += bMatrix[h, w];
                }
            }
            avgR >>= 2;
            avgG >>= 2;
            avgB >>= 2;
            if (avgR > 255)
            {
                avgR = 255;
            }
            if (avgG > 255)
            {
                avgR = 255;
            }
            if (avgB > 255)
            {
                avgR = 255;
            }
            int tmpResult = (-44 * avgR - 87 * avgG + 131 * avgB) / 256 + 128;
            if (tmpResult < 0)
            {
                tmpResult = 0;
            }
            else if (tmpResult > 255)
            {
                tmpResult = 255;
            }
            if (tmpResult >= 128)
            {
                tmpResult -= 128;
            }
            else if (tmpResult > 0)
            {
                tmpResult += 128;
            }
            u = (byte)(tmpResult & 0xFF);

            tmpResult = (131 * avgR - 110 * avgG - 21 * avgB) / 256 + 128;
            if (tmpResult < 0)
            {
                tmpResult = 0;
            }
            else if (tmpResult > 255)
            {
                tmpResult = 255;
            }
            if (tmpResult >= 128)
            {
                tmpResult -= 128;
            }
            else if (tmpResult > 0)
            {
                tmpResult += 128;
            }
            v = (byte)(tmpResult & 0xFF);
        }


        // prepare removable disk
        private bool PrepareRemovableDisk(DriveInfo driver, CreateCardParameter para)
        {
            //对每一个盘符制作一个广告机U盘
            bool isReady = driver.IsReady;
            string oldPackageFolder = driver.Name + @"SYSTEM\";
            string newPackageFolder = driver.Name + @"MEDIA\";      // ADFILE --> MEDIA
            string scheduleVideoFile = newPackageFolder + @"VIDEO\";
            string scheduleImageFile = newPackageFolder + @"IMAGE\";
            string yuv = newPackageFolder + @"YUV\";

            if (isReady)
            {
                if (Directory.Exists(oldPackageFolder))
                {
                    DeleteFolder(oldPackageFolder);
                    Directory.CreateDirectory(oldPackageFolder);
                }
                else
                {
                    Directory.CreateDirectory(oldPackageFolder);
                }
                if (Directory.Exists(newPackageFolder))
                {
                    DeleteFolder(newPackageFolder);
                }
                if (TerminalType == "SW110" || TerminalType == "X86")
                {
                    Directory.CreateDirectory(newPackageFolder);                 
                    Directory.CreateDirectory(scheduleVideoFile);
                    Directory.CreateDirectory(scheduleImageFile);
                    Directory.CreateDirectory(yuv);
                }
            }
            return isReady;
        }

        #endregion

        public void DeleteFolder(string dir)
        {
            try
            {
                if (Directory.Exists(dir)) //如果存在这个文件夹删除之 
                {
                    foreach (string d in Directory.GetFileSystemEntries(dir))
                    {
                        if (File.Exists(d))
                        {
                            File.Delete(d); //直接删除其中的文件                         
                        }
                        else
                        {
                            DeleteFolder(d); //递归删除子文件夹 
                        }
                    }
                    Directory.Delete(dir); //删除已空文件夹                     
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        public void GetNewGpl(string newName, List<string> fileList)
        {
            using (BinaryWriter w = new BinaryWriter(File.Open(newName, FileMode.Create), Encoding.UTF8))
            {
                string extension = Utilities.GetFileExtension(newName).ToLower();
                FileHeader h = new FileHeader(extension, (ushort)fileList.Count);
                FileTable t = new FileTable(fileList);
                h.FileSize = t.TotalFileSize;
                h.DataOffset = t.BaseDataOffset;
                w.Write(h.GetByteArray());
                w.Write(t.GetByteArray());

                int index = 0;      //记录文件列表起始地址使用
                byte[] buffer;
                int size;
                List<int> listAlignedSize = new List<int>();         //记录文件对齐的大小
                int bufferSize = 8192;
                int totalSize = 0;
                List<byte> tempFileList = new List<byte>();

                //分批次读写文件，从文件列表中选出文件
                foreach (string fileName in fileList)
                {
                    if (File.Exists(fileName))
                    {
                        FileInfo info = new FileInfo(fileName);
                        size = (int)info.Length;
                        listAlignedSize.Add((((size + 3) / 4) * 4));        //计算文件的对齐大小
                        totalSize = size;
                        if (size > MAX_FILE_SIGNATURE_SIZE)
                        {
                            bufferSize = (int)Math.Ceiling((double)size / (4 * 1024));
                        }

                        using (BinaryReader r = new BinaryReader(info.OpenRead(), Encoding.UTF8))
                        {
                            List<byte> content = new List<byte>();          //文件内容

                            //写入文件数据
                            while (totalSize > 0)                           //如果文件大小不为0并且小于设定的buff
                            {
                                if (totalSize >= bufferSize)
                                {
                                    buffer = new byte[bufferSize];         //缓冲大小
                                }
                                else
                                {
                                    buffer = new byte[totalSize];
                                }
                                r.Read(buffer, 0, buffer.Length);
                                totalSize -= buffer.Length;
                                w.Write(buffer);
                                byte[] fs = GetFileSignature(buffer, false);
                                foreach (byte b in fs)
                                {
                                    content.Add(b);
                                }
                            }
                            //处理文件签名内容并填写，写入文件尺寸信息
                            content.Add((byte)((size >> 24) & 0xFF));
                            content.Add((byte)((size >> 16) & 0xFF));
                            content.Add((byte)((size >> 8) & 0xFF));
                            content.Add((byte)(size & 0xFF));
                            content.Add((byte)'W');
                            content.Add((byte)'h');
                            content.Add((byte)'y');
                            content.Add((byte)'?');
                            buffer = new byte[content.Count];
                            for (int i = 0; i < content.Count; ++i)
                            {
                                buffer[i] = content[i];
                            }

                            byte[] temp = GetFileSignature(buffer, true);
                            w.Seek(FileHeader.SIZE + index * FileItem.SIZE + 16, SeekOrigin.Begin);     //将文件签名写入文件信息表
                            w.Write(temp);
                            w.Seek(0, SeekOrigin.End);

                            foreach (byte t2 in temp)
                            {
                                tempFileList.Add(t2);	//加入总文件签名列表
                            }
                        }	//对此文件处理结束，开始处理下一个文件

                        //文件不对齐的对齐处理
                        int fileDelta = 4 - (size % 4);
                        if (fileDelta != 4)
                        {
                            buffer = new byte[fileDelta];
                            for (int i = 0; i < fileDelta; ++i)
                            {
                                buffer[i] = 0xFF;
                            }
                            w.Write(buffer);
                        }
                    }
                    index++;
                }   //总文件列表中的前N-1个文件处理完成。

                tempFileList.Add((byte)((h.FileSize >> 24) & 0xFF));
                tempFileList.Add((byte)((h.FileSize >> 16) & 0xFF));
                tempFileList.Add((byte)((h.FileSize >> 8) & 0xFF));
                tempFileList.Add((byte)(h.FileSize & 0xFF));
                tempFileList.Add((byte)'I');
                tempFileList.Add((byte)'S');
                tempFileList.Add((byte)'e');
                tempFileList.Add((byte)'e');
                buffer = new byte[tempFileList.Count];
                for (int i = 0; i < tempFileList.Count; ++i)
                {
                    buffer[i] = tempFileList[i];
                }
                byte[] fs2 = GetFileSignature(buffer, true);
                w.Seek(64, SeekOrigin.Begin);
                w.Write(fs2);
                w.Seek(0, SeekOrigin.End);
                w.Close();

                //加密
                uint encryptionValue = 0;
                int count;
                int totalSize2;
                byte[] passwordArray = GetPasswordArray(h.RandomNumber);
                using (FileStream rw = new FileStream(newName, FileMode.Open))
                {
                    //下面开始第一个加密循环
                    try
                    {
                        totalSize2 = (int)((h.DataOffset) - FileHeader.SIZE);     //计算头信息和文件列表的大小
                        buffer = new byte[totalSize2];
                        rw.Seek(FileHeader.SIZE, SeekOrigin.Begin);
                        rw.Read(buffer, 0, totalSize2);
                        count = 0;
                        //循环加密
                        for (int steps = 0; steps < buffer.Length; ++steps)
                        {
                            buffer[steps] = (byte)(buffer[steps] ^ (passwordArray[count++]));
                            encryptionValue += buffer[steps];          //取得加密过程中的特征值
                            if (count >= CompressImpPackage.PASSWORD_ARRAY_LENGTH)        //如果加密计数大于等于密钥长度，则从头开始要求密钥
                            {
                                count = 0;
                            }
                        }
                        encryptionValue ^= 0x6B3AC685;                  //加密特征值
                        rw.Seek(FileHeader.SIZE, SeekOrigin.Begin);
                        rw.Write(buffer, 0, totalSize2);            //写回加密数据

                        //下面开始第二个循环
                        totalSize2 = (int)(h.DataOffset);
                        for (int i = 0; i < listAlignedSize.Count; ++i)
                        {
                            buffer = new byte[listAlignedSize[i]];
                            rw.Seek(totalSize2, SeekOrigin.Begin);
                            rw.Read(buffer, 0, listAlignedSize[i]);
                            count = 0;
                            //开始加密
                            for (int j = 0; j < buffer.Length; ++j)
                            {
                                buffer[j] = (byte)(buffer[j] ^ (passwordArray[count++]));
                                if (count >= CompressImpPackage.PASSWORD_ARRAY_LENGTH)
                                    count = 0;
                            }
                            rw.Seek(totalSize2, SeekOrigin.Begin);
                            rw.Write(buffer, 0, listAlignedSize[i]);
                            totalSize2 += listAlignedSize[i];
                        }
                        buffer = new byte[FileHeader.SIZE];
                        rw.Seek(0, SeekOrigin.Begin);
                        rw.Read(buffer, 0, FileHeader.SIZE);
                        for (int i = 88; i < 92; ++i)
                        {
                            buffer[i] = (byte)(encryptionValue >> ((91 - i) * 8));
                        }
                        encryptionValue = 0;
                        for (int i = 0; i < 92; ++i)
                        {
                            encryptionValue += buffer[i];
                        }
                        encryptionValue ^= 0x7EF63352;
                        for (int i = 92; i < 96; ++i)
                        {
                            buffer[i] = (byte)(encryptionValue >> ((95 - i) * 8));
                        }
                        rw.Seek(0, SeekOrigin.Begin);
                        rw.Write(buffer, 0, FileHeader.SIZE);
                        rw.Close();
                    }
                    finally
                    {
                        if (rw != null)
                        {
                            rw.Close();
                        }
                    }
                }   //整个制卡过程结束
            }
        }

        private void Encrpty(string fileName, string fileExtension, List<string> fileList)
        {
            using (BinaryWriter w = new BinaryWriter(File.Open(fileName, FileMode.Create)))
            {
                FileHeader h = new FileHeader(fileExtension, (ushort)fileList.Count, 0x00030000, "GVADPLSGPL,Powered by Zarvo 2010");
                FileTable t = new FileTable(fileList);
                h.FileSize = t.TotalFileSize;
                h.DataOffset = t.BaseDataOffset;
                w.Write(h.GetByteArray());
                w.Write(t.GetByteArray());

                int index = 0;      //记录文件列表起始地址使用
                byte[] buffer;
                int size;
                List<int> listAlignedSize = new List<int>();         //记录文件对齐的大小
                int bufferSize = 8192;
                int totalSize = 0;
                List<byte> tempFileList = new List<byte>();

                //分批次读写文件，从文件列表中选出文件
                foreach (string fileN in fileList)
                {
                    if (File.Exists(fileN))
                    {
                        FileInfo info = new FileInfo(fileN);
                        size = (int)info.Length;
                        listAlignedSize.Add((((size + 3) / 4) * 4));        //计算文件的对齐大小
                        totalSize = size;
                        if (size > MAX_FILE_SIGNATURE_SIZE)
                        {
                            bufferSize = (int)Math.Ceiling((double)size / (4 * 1024));
                        }

                        using (BinaryReader r = new BinaryReader(info.OpenRead(), Encoding.UTF8))
                        {
                            List<byte> content = new List<byte>();          //文件内容

                            //写入文件数据
                            while (totalSize > 0)                      //如果文件大小大于0，并且文件剩余大小小于设定的buff
                            {
                                if (totalSize >= bufferSize)
                                {                   //文件剩余的大小大于预设值
                                    buffer = new byte[bufferSize];         //缓冲大小
                                }
                                else
                                {                                           //最后一次循环 
                                    buffer = new byte[totalSize];
                                }
                                r.Read(buffer, 0, buffer.Length);
                                totalSize -= buffer.Length;
                                w.Write(buffer);
                                byte[] fs = GetFileSignature(buffer, false);
                                foreach (byte b in fs)
                                {
                                    content.Add(b);
                                }
                            }
                            //处理文件签名内容并填写，写入文件尺寸信息
                            content.Add((byte)((size >> 24) & (0xFF)));
                            content.Add((byte)((size >> 16) & (0xFF)));
                            content.Add((byte)((size >> 8) & (0xFF)));
                            content.Add((byte)(size & (0xFF)));
                            content.Add((byte)'W');
                            content.Add((byte)'h');
                            content.Add((byte)'y');
                            content.Add((byte)'?');
                            buffer = new byte[content.Count];
                            for (int i = 0; i < content.Count; ++i)
                            {
                                buffer[i] = content[i];
                            }

                            byte[] temp = GetFileSignature(buffer, true);
                            w.Seek(FileHeader.SIZE + index * FileItem.SIZE + 16, SeekOrigin.Begin);     //将文件签名写入文件信息表
                            w.Write(temp);
                            w.Seek(0, SeekOrigin.End);
                            foreach (byte t2 in temp)
                            {
                                tempFileList.Add(t2);	//加入总文件签名列表
                            }
                        }	//对此文件处理结束，开始处理下一个文件

                        //文件不对齐的对齐处理
                        int fileDelta = 4 - (size % 4);
                        if (fileDelta != 4)
                        {
                            buffer = new byte[fileDelta];
                            for (int i = 0; i < fileDelta; ++i)
                            {
                                buffer[i] = 0xFF;
                            }
                            w.Write(buffer);
                        }
                    }
                    index++;
                }   //总文件列表中的前N-1个文件处理完成。

                tempFileList.Add((byte)((h.FileSize >> 24) & (0xFF)));
                tempFileList.Add((byte)((h.FileSize >> 16) & (0xFF)));
                tempFileList.Add((byte)((h.FileSize >> 8) & (0xFF)));
                tempFileList.Add((byte)(h.FileSize & (0xFF)));
                tempFileList.Add((byte)'I');
                tempFileList.Add((byte)'S');
                tempFileList.Add((byte)'e');
                tempFileList.Add((byte)'e');
                buffer = new byte[tempFileList.Count];
                for (int i = 0; i < tempFileList.Count; ++i)
                {
                    buffer[i] = tempFileList[i];
                }
                byte[] fs2 = GetFileSignature(buffer, true);
                w.Seek(64, SeekOrigin.Begin);
                w.Write(fs2);
                w.Seek(0, SeekOrigin.End);
                w.Close();

                //加密
                uint encryptionValue = 0;
                int count;
                int totalSize2;
                byte[] passwordArray = GetPasswordArray(h.RandomNumber);
                using (FileStream rw = new FileStream(fileName, FileMode.Open))
                {
                    //下面开始第一个加密循环
                    try
                    {
                        totalSize2 = (int)(h.DataOffset - FileHeader.SIZE);     //计算头信息和文件列表的大小
                        buffer = new byte[totalSize2];
                        rw.Seek(FileHeader.SIZE, SeekOrigin.Begin);
                        rw.Read(buffer, 0, totalSize2);
                        count = 0;
                        //循环加密
                        for (int steps = 0; steps < buffer.Length; ++steps)
                        {
                            buffer[steps] = (byte)(buffer[steps] ^ (passwordArray[count++]));
                            encryptionValue += buffer[steps];          //取得加密过程中的特征值
                            if (count >= CompressImpPackage.PASSWORD_ARRAY_LENGTH)        //如果加密计数大于等于密钥长度，则从头开始要求密钥
                            {
                                count = 0;
                            }
                        }
                        encryptionValue ^= 0x6B3AC685;                  //加密特征值
                        rw.Seek(FileHeader.SIZE, SeekOrigin.Begin);
                        rw.Write(buffer, 0, totalSize2);            //写回加密数据

                        //下面开始第二个循环
                        totalSize2 = (int)(h.DataOffset);
                        for (int i = 0; i < listAlignedSize.Count; ++i)
                        {
                            buffer = new byte[listAlignedSize[i]];
                            rw.Seek(totalSize2, SeekOrigin.Begin);
                            rw.Read(buffer, 0, listAlignedSize[i]);
                            count = 0;
                            //开始加密
                            for (int j = 0; j < buffer.Length; ++j)
                            {
                                buffer[j] = (byte)(buffer[j] ^ (passwordArray[count++]));
                                if (count >= CompressImpPackage.PASSWORD_ARRAY_LENGTH)
                                    count = 0;
                            }
                            rw.Seek(totalSize2, SeekOrigin.Begin);
                            rw.Write(buffer, 0, listAlignedSize[i]);
                            totalSize2 += listAlignedSize[i];
                        }
                        buffer = new byte[FileHeader.SIZE];
                        rw.Seek(0, SeekOrigin.Begin);
                        rw.Read(buffer, 0, FileHeader.SIZE);
                        for (int i = 88; i < 92; ++i)
                        {
                            buffer[i] = (byte)(encryptionValue >> ((91 - i) * 8));
                        }
                        encryptionValue = 0;
                        for (int i = 0; i < 92; ++i)
                        {
                            encryptionValue += buffer[i];
                        }
                        encryptionValue ^= 0x7EF63352;
                        for (int i = 92; i < 96; ++i)
                        {
                            buffer[i] = (byte)(encryptionValue >> ((95 - i) * 8));
                        }
                        rw.Seek(0, SeekOrigin.Begin);
                        rw.Write(buffer, 0, FileHeader.SIZE);
                        rw.Close();
                    }
                    finally
                    {
                        if (rw != null)
                        {
                            rw.Close();
                        }
                    }
                }   //整个制卡过程结束
            }
        }

        private byte[] GetFileSignature(byte[] buffer, bool isFull)
        {
            byte[] temp;
            int size = buffer.Length;

            if (size > 8192)
            {
                temp = new byte[8192];
            }
            else
            {
                temp = new byte[size];
            }

            for (var i = 0; i < 8192 && i < size; ++i)
            {
                temp[i] = buffer[i];
            }

            MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
            if (isFull)
            {
                return MD5.ComputeHash(buffer);
            }
            else
            {
                return MD5.ComputeHash(temp);
            }
        }

        private byte[] GetPasswordArray(uint random)
        {
            List<byte> passwordArray = new List<byte>();

            byte[] buffer = new byte[12];
            uint randomNumber = random;
            buffer[4] = (byte)'S';
            buffer[5] = (byte)'A';
            buffer[6] = (byte)'L';
            buffer[7] = (byte)'T';
            buffer[8] = (byte)'0';
            buffer[9] = (byte)'0';
            buffer[10] = (byte)'0';
            buffer[11] = (byte)'0';

            //取公式：12字节随机数, X[3]X[2]X[1]X[0]P[4]P[5]P[6]P[7]P[8]P[9]P[10]P[11]
            MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
            for (int i = 0; i < 1024; ++i)
            {
                //用4K*4 = 16K的密钥。
                byte[] randToByte = BitConverter.GetBytes(randomNumber);
                for (int j = 3; j >= 0; --j)
                {
                    buffer[3 - j] = randToByte[j];
                }
                byte[] md5Value = MD5.ComputeHash(buffer);
                //逐字节取密钥
                foreach (byte b in md5Value)
                {
                    if (b == 0)//替换0x00以及0xFF为一个指定的数
                    {
                        passwordArray.Add(0x9B);
                    }
                    else if (b == 0xFF)
                    {
                        passwordArray.Add(0xA6);
                    }
                    else
                    {
                        passwordArray.Add(b);
                    }
                }
                randomNumber += 675;
            }
            byte[] temp = new byte[CompressImpPackage.PASSWORD_ARRAY_LENGTH];

            for (int i = 0; i < CompressImpPackage.PASSWORD_ARRAY_LENGTH; ++i)
            {
                temp[i] = passwordArray[i];
            }
            return temp;
        }

        /// <summary>
        /// 专为输入媒体制作的容错方法
        /// 输入基本信息，和用户志定要处理的媒体文件目录
        /// </summary>
        /// <param name="media">媒体信息</param>
        /// <param name="sMedia">默认媒体目录</param>
        /// <param name="plsFolder">用户目录</param>
        /// <param name="plsFlash">FLASH所在目录</param>
        /// <param name="plsImge">图片所在目录</param>
        /// <param name="plsVideo">视频所在目录</param>
        private void mediaFileCopy(MediaItem media, string sMedia, string plsFolder, 
            string plsFlash, string plsImge, string plsVideo)
        {               
            if (Utilities.GetFileExtension(media.LocalPath).ToUpper() == "SWF")
            {
                string string_command = "\"" + toolpath_s + "\" \"" + media.LocalPath + "\" -out \"" + Application.StartupPath + 
                    "\"\\buffer\\tmp.flv -f flv -vcodec flv -vbr 9000000 -acodec mp3 -asr 44100 -abr 128000 -ac 2";
                this.ExeCommand(string_command);

                sMedia = plsFolder + "\\" + plsFlash;
                if (!Directory.Exists(sMedia))
                {
                    Directory.CreateDirectory(sMedia);
                }
                System.IO.File.Copy(Application.StartupPath + "\\buffer\\tmp.flv", sMedia + 
                    media.Signature + "." + Utilities.GetFileExtension(media.FileName), true);
                return;
            }
            else if (Utilities.GetFileExtension(media.FileName).ToUpper() == "JPG" ||
               Utilities.GetFileExtension(media.FileName).ToUpper() == "JPEG" ||
               Utilities.GetFileExtension(media.FileName).ToUpper() == "PNG" ||
               Utilities.GetFileExtension(media.FileName).ToUpper() == "GIF" ||
               Utilities.GetFileExtension(media.FileName).ToUpper() == "BMP")
            {
                sMedia = plsFolder + "\\" + plsImge;
            }
            else
            {
                sMedia = plsFolder + "\\" + plsVideo;
            }

            if (!Directory.Exists(sMedia))
            {
                Directory.CreateDirectory(sMedia);
            }
            System.IO.File.Copy(media.LocalPath, sMedia + media.Signature + "." + Utilities.GetFileExtension(media.FileName), true);
        }

        private void ModifySw110Signature(ScheduleItem scheduleItem, CreateCardParameter para, MediaItem media, 
            string collection, string yuvName)
        {
            string gplfilepath = "";
            foreach (string s in para.MediaFiles)
            {
                if (Utilities.GetFileExtension(s).ToUpper() == "GPL")
                {
                    gplfilepath = Utilities.GetFilePath(s);

                    foreach (string single in Directory.GetFiles(gplfilepath))//查找文件夹中的.pls文件
                    {
                        if (Utilities.GetFileExtension(single).ToUpper() == "PLS")
                        {
                            XmlDocument doc = new XmlDocument();

                            doc.Load(single);

                            foreach (XmlNode node in doc.ChildNodes)
                            {
                                if (node.Name.Equals("SignwayPoster"))
                                {
                                    foreach (XmlNode nod in node.ChildNodes)
                                    {
                                        if (nod.Name.Equals("Programme"))
                                        {
                                            foreach (XmlNode child in nod.ChildNodes)
                                            {
                                                if (child.Name.Equals("AreaList") && child.Attributes["name"].Value == collection)
                                                {
                                                    foreach (XmlNode children in child.ChildNodes)
                                                    {
                                                        if (children.Name.Equals("Resource") && children.Attributes["name"].Value == media.FileName)
                                                        {
                                                            // 2009-04-09 修改sw110Signature属性
                                                            int pos = yuvName.LastIndexOf(".");
                                                            if (pos != -1)
                                                            {
                                                                yuvName = yuvName.Substring(0, pos);
                                                            }
                                                            children.Attributes["sw110Signature"].Value = yuvName;
                                                        }
                                                        
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            doc.Save(single);
                        }
                    }
                }
            }
        }


        private void cfw_OnCopyFile(long lngHad, long lngCount)
        {
            Application.DoEvents();
            singleWorker.ReportProgress((int)(lngHad * 100000 / lngCount));
        }
    }
}
