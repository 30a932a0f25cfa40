/*
 * Loads a packaged play list into the editor and keeps the media toolbar in step with the grids.
 * LoadPlayList waits for a modal dialog to return OK, reads PlayList.SCH from the buffer folder,
 * then reads each schedule's .pls file for its screen mode, media areas and scrolling text. Media
 * rows go into one DataTable per schedule and area in m_DataSet. Playback seconds are summed per
 * schedule in eachTime and shown on the VID tab. Each schedule becomes a list view row carrying
 * its ScheduleItem in Tag, which scheduleListViewSort reads to find insert positions, while the
 * load, new and open handlers reset or refill this state.
 */
#define DEBUG

using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.IO.Compression;
using System.Media;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using QuataLia.PackageCore;
using QuataLia.Utilities;
using OpenCvSharp;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Skins;

namespace QuataLia.AdPlayListEditor
{
    public partial class EditorUserControl : UserControl
    {
        #region  媒体播放序列
        /// <summary>
        /// Running playback total for one schedule. item_id is the ScheduleItem Id, id_totalTime
        /// the summed seconds, and num the entry's index in eachTime. Because it is a struct, an
        /// entry read from the list is a copy, so the sums below write through the list's backing
        /// array instead.
        /// </summary>
        public struct Sidtime
        {
            public string item_id;
            /// <summary>
            /// Seconds, starting at 0 and growing by each summed resource's hh:mm:ss value; for
            /// example 00:01:30 adds 90.
            /// </summary>
            public int id_totalTime;
            public int num;
        }
        
        //表格视图

        private void LoadPlayList(string filePath)
        {
            #region  加载播放序列
            // A fresh progress form is made on each load, and totalTime is reset so the VID tab
            // sum does not carry over from the previous list.
            frmProgress = new FrmProgress();
            frmProgress.progressBar1.Value = 0;
            totalTime = 0;
            // A missing file returns before any control or table is touched, so the list already
            // shown stays as it is.
            if (!File.Exists(filePath))
                return;

            // m_BufferFolder is set in EditorUserControl_Load to the startup path plus
            // "\\buffer\\". Its trailing backslash lets file names be appended directly, and
            // CreateDirectory does nothing if the folder already exists.
            string sourceFolder = m_BufferFolder;
            Directory.CreateDirectory(sourceFolder);

            // The dialog gets the package path and the buffer folder. Everything after it reads
            // PlayList.SCH and .pls files from that folder and runs only when the dialog returns
            // OK. The dialog is shown modally but kept invisible, with the load-package hint text.
            SavePackageProgressForm pf = new SavePackageProgressForm(filePath, sourceFolder);
            pf.Visible = false;
            pf.hintLabel.Text = MainForm.GetString("SavePackageProgressForm.LoadPackage");
            if (pf.ShowDialog() == DialogResult.OK)
            {
                frmProgress.Show();
                // DoEvents lets the progress form paint before the long load runs on this same
                // thread.
                Application.DoEvents();

                string localSchFile = sourceFolder + "PlayList.SCH";
                // Without PlayList.SCH in the buffer folder, the status becomes Error and no
                // schedule or media rows are built.
                if (File.Exists(localSchFile))
                {
                    // Opens batch updates on the list view and on every grid of every tab, closed
                    // again after loading, so rows added below do not redraw one by one. The
                    // foreach casts each control on a tab to GridControl.
                    scheduleListView.BeginUpdate();
                    foreach (TabPage tp in mediaTabControl.TabPages) {
                        foreach (GridControl gc in tp.Controls) {
                            gc.BeginUpdate();
                        }
                    }

                    // NewPlayList runs first, then the schedule rows and every DataTable are
                    // dropped. This keeps tables from the previous list from mixing with new ones
                    // of the same name.
                    NewPlayList();
                    scheduleListView.Items.Clear();
                    m_DataSet.Tables.Clear();
                    scheduleCheckBox.Checked = true;

                    bool allLoaded = true;

                    // A SCH file that is not well-formed XML sets allLoaded false and sends the
                    // load to the Error branch.
                    XmlDocument schdoc = new XmlDocument();
                    try
                    {
                        schdoc.Load(localSchFile);
                    }
                    catch
                    {
                        allLoaded = false;
                        AppLogger.Log(AppLogger.LoggerLevel.Warning, "The schedule play list is invalid.");
                    }

                    if (allLoaded)
                    {
                        string plsFile = string.Empty;
                        int resourceCount = 0;
                        int currentResourceIndex = 0;

                        // The first pass only counts Resource nodes across every readable .pls, so
                        // the progress bar maximum is known before the second pass reports one
                        // step per resource.
                        foreach (XmlNode schnode in schdoc.SelectNodes("/Schedule/Programme/Signature"))
                        {
                            // allLoaded is reset for each schedule, so one unreadable .pls skips
                            // only that schedule in the count.
                            allLoaded = true;

                            // Each Signature names a .pls in the buffer folder; for example
                            // Signature "A1" gives sourceFolder + "A1.pls". Missing files are
                            // skipped in both passes.
                            plsFile = sourceFolder + schnode.InnerText + ".pls";
                            if (!File.Exists(plsFile))
                                continue;

                            XmlDocument plsDoc = new XmlDocument();
                            try
                            {
                                plsDoc.Load(plsFile);
                            }
                            catch
                            {
                                allLoaded = false;
                                AppLogger.Log(AppLogger.LoggerLevel.Warning, "The media play list is invalid.");
                            }

                            if (!allLoaded) continue;

                            foreach (XmlNode areaNode in plsDoc.SelectNodes("/SignwayPoster/Programme/AreaList"))
                            {
                                foreach (XmlNode resNode in areaNode.SelectNodes("Resource"))
                                    resourceCount++;
                            }
                        }

                        // The maximum is the resource total from the first pass; reports in the
                        // second pass climb toward it one at a time.
                        frmProgress.progressBar1.Maximum = resourceCount;

                        // The second pass makes one ScheduleItem per Programme from its Dates/Date
                        // start date, end date, start time and end time. All four nodes must be
                        // present, because InnerText is read from each SelectSingleNode result
                        // directly.
                        foreach (XmlNode schnode in schdoc.SelectNodes("/Schedule/Programme"))
                        {
                            //添加节目单
                            ScheduleItem item = new ScheduleItem(schnode.SelectSingleNode("Dates/Date/StartDate").InnerText, schnode.SelectSingleNode("Dates/Date/EndDate").InnerText, schnode.SelectSingleNode("Dates/Date/StartTime").InnerText, schnode.SelectSingleNode("Dates/Date/EndTime").InnerText);
                            // SetScheduleDataMember is called with this schedule's Id for every
                            // grid on every tab, one schedule after another.
                            foreach (TabPage tp in mediaTabControl.TabPages)
                            {
                                foreach (GridControl gc in tp.Controls)
                                {
                                    SetScheduleDataMember(item.Id, gc);
                                }
                            }

                            // allLoaded is reset here too. A schedule whose .pls is missing or
                            // unreadable still gets a list view row below, only without media rows
                            // or a screen mode from the file.
                            allLoaded = true;

                            plsFile = sourceFolder + schnode.SelectSingleNode("Signature").InnerText + ".pls";
                            if (File.Exists(plsFile))
                            {
                                XmlDocument plsDoc = new XmlDocument();
                                try
                                {
                                    plsDoc.Load(plsFile);
                                }
                                catch
                                {
                                    allLoaded = false;
                                    AppLogger.Log(AppLogger.LoggerLevel.Warning, "The media play list is invalid.");
                                }

                                if (allLoaded)
                                {
                                    // When the ScreenType element exists, its smode, apsect and
                                    // zones attributes must all be present. Without the element,
                                    // the item keeps whatever mode its constructor gave it.
                                    XmlNode screenTypeNode = plsDoc.SelectSingleNode("/SignwayPoster/Programme/ScreenType");
                                    if (screenTypeNode != null)
                                    {
                                        item.ScreenMode = screenTypeNode.Attributes["smode"].Value;
                                        item.ScreenScale = screenTypeNode.Attributes["apsect"].Value;
                                        item.Zones = screenTypeNode.Attributes["zones"].Value;    // 添加了zones
                                    }

                                    // The area flags are cleared, then set from the mode. 100 and
                                    // 200 enable only video; 101 and 102 add picture and bottom;
                                    // 201 and 202 enable all four. Any other mode leaves all four
                                    // off.
                                    item.is_vidEnabled = false;
                                    item.is_picEnabled = false;
                                    item.is_topEnabled = false;
                                    item.is_botEnabled = false;
                                    switch (item.ScreenMode)
                                    {
                                        case "100":
                                        case "200":
                                            item.is_vidEnabled = true;
                                            break;
                                        case "101":
                                        case "102":
                                            item.is_vidEnabled = true;
                                            item.is_picEnabled = true;
                                            item.is_botEnabled = true;
                                            break;
                                        case "201":
                                        case "202":
                                            item.is_vidEnabled = true;
                                            item.is_picEnabled = true;
                                            item.is_topEnabled = true;
                                            item.is_botEnabled = true;
                                            break;
                                    }


                                    // Area names are compared after ToLower, so "Video" and
                                    // "VIDEO" both match. Every AreaList needs a name attribute
                                    // for these comparisons.
                                    foreach (XmlNode areaNode in plsDoc.SelectNodes("/SignwayPoster/Programme/AreaList"))
                                    {
                                        if (areaNode.Attributes["name"].Value.ToLower() == "video" ||
                                            areaNode.Attributes["name"].Value.ToLower() == "image1" ||
                                            areaNode.Attributes["name"].Value.ToLower() == "image2" ||
                                            areaNode.Attributes["name"].Value.ToLower() == "image3")
                                            //创建列表table； 只有如有video，图片1，2，3的时候，建立存储的table
                                        {
                                            // Table names join the schedule Id and the area; for
                                            // example Id "S1" with area image2 gives
                                            // "S1_img2GridControl". There is one table per
                                            // schedule and area, created the first time that pair
                                            // is met.
                                            string tmpTableName = item.Id;
                                            if (!eachTime.Exists(t => t.item_id == item.Id))
                                            {
                                                //针对每个schedule中的each_time单独相加
                                                Sidtime sid;
                                                sid.item_id = item.Id;
                                                sid.id_totalTime = 0;
                                                // One Sidtime per schedule, made at its first media
                                                // area, whichever area that is. num records its
                                                // list index so the time sums below can find it
                                                // again.
                                                sid.num = eachTime.Count;
                                                eachTime.Add(sid);
                                            }
                                            if (areaNode.Attributes["name"].Value.ToLower() == "video")
                                            {
                                                tmpTableName += "_vidGridControl";
                                            }
                                            else if (areaNode.Attributes["name"].Value.ToLower() == "image1")
                                            {
                                                tmpTableName += "_img1GridControl";
                                            }
                                            else if (areaNode.Attributes["name"].Value.ToLower() == "image2")
                                            {
                                                tmpTableName += "_img2GridControl";
                                            }
                                            else if (areaNode.Attributes["name"].Value.ToLower() == "image3")
                                            {
                                                tmpTableName += "_img3GridControl";
                                            }

                                            // The column names and types set here are the ones
                                            // every row below fills. intervalValue and
                                            // transferMode hold integers, the three icon and
                                            // preview columns hold images, and the rest hold text.
                                            if (!m_DataSet.Tables.Contains(tmpTableName))
                                            {
                                                DataTable tmpTable = new DataTable();
                                                tmpTable.TableName = tmpTableName;
                                                tmpTable.Columns.Add("sequenceNumber", typeof(string));
                                                tmpTable.Columns.Add("imageFile", typeof(string));
                                                tmpTable.Columns.Add("imageFileFull", typeof(string));
                                                tmpTable.Columns.Add("intervalTime", typeof(string));
                                                tmpTable.Columns.Add("intervalValue", typeof(int));
                                                tmpTable.Columns.Add("transferMode", typeof(int));
                                                tmpTable.Columns.Add("previewImage", typeof(Image));
                                                tmpTable.Columns.Add("intervalIcon", typeof(Image));
                                                tmpTable.Columns.Add("transferIcon", typeof(Image));
                                                m_DataSet.Tables.Add(tmpTable);
                                            }

                                            foreach (XmlNode resNode in areaNode.SelectNodes("Resource"))
                                            {
                                                // One progress step per media resource, matching the
                                                // Resource nodes counted in the first pass.
                                                frmProgress.backgroundWorker1.ReportProgress(++currentResourceIndex);

                                                // The full path is the URL with a trailing backslash
                                                // ensured, plus the name attribute; for example URL
                                                // "D:\\media" and name "a.jpg" give
                                                // "D:\\media\\a.jpg".
                                                string originalPath = resNode.SelectSingleNode("URL").InnerText;
                                                if (!originalPath.EndsWith("\\")) originalPath += "\\";
                                                originalPath += resNode.Attributes["name"].Value;

                                                // Every Resource must carry duration and transmode
                                                // attributes, since their Value is read without a
                                                // null check.
                                                string duration = resNode.Attributes["duration"].Value;

                                                // The default interval from settings stays in use
                                                // when duration is empty, has another part count, or
                                                // fails to parse.
                                                int intervalValue = Properties.Settings.Default.DefaultImageInterval;
                                                int itvHour = intervalValue / 3600;
                                                int itvMininute = (intervalValue - itvHour * 60) / 60;
                                                int itvSecond = intervalValue - (itvHour * 60 + itvMininute) * 60;

                                                int transferMode;
                                                // A transmode that is not an integer falls back to
                                                // the default slide mode from settings.
                                                if (!int.TryParse(resNode.Attributes["transmode"].Value, out transferMode))
                                                    transferMode = Properties.Settings.Default.DefaultSlideMode;

                                                // Accepts hh:mm:ss or mm:ss. For example "1:02:03"
                                                // gives (1*60+2)*60+3 = 3723 seconds, and "1:30"
                                                // gives 90.
                                                if (!string.IsNullOrEmpty(duration))
                                                {
                                                    string[] timeParts = duration.Split(':');
                                                    if (timeParts != null)
                                                    {
                                                        if (timeParts.Length == 3)
                                                        {
                                                            if (int.TryParse(timeParts[0], out itvHour) && int.TryParse(timeParts[1], out itvMininute) && int.TryParse(timeParts[2], out itvSecond))
                                                                intervalValue = ((itvHour * 60) + itvMininute) * 60 + itvSecond;
                                                        }
                                                        else if (timeParts.Length == 2)
                                                        {
                                                            if (int.TryParse(timeParts[0], out itvMininute) && int.TryParse(timeParts[1], out itvSecond))
                                                                intervalValue = itvMininute * 60 + itvSecond;
                                                        }
                                                    }
                                                }
                                                // The row keeps the duration as "hh:mm:ss", the form
                                                // that the time sums below and the grids read.
                                                duration = string.Format("{0:d2}:{1:d2}:{2:d2}", intervalValue / 3600, intervalValue % 3600 / 60, intervalValue % 60);

                                                // sequenceNumber is one-based and taken from the
                                                // rows already in the table, so the first resource
                                                // of an area gets 1.
                                                DataRow tmpRow = m_DataSet.Tables[tmpTableName].NewRow();

                                                tmpRow["sequenceNumber"] = m_DataSet.Tables[tmpTableName].Rows.Count + 1;
                                                tmpRow["intervalIcon"] = Properties.Resources.Interval_Icon;

                                                tmpRow["imageFile"] = Utilities.GetFileName(originalPath);
                                                tmpRow["imageFileFull"] = originalPath;
                                                tmpRow["intervalValue"] = intervalValue;
                                                tmpRow["transferMode"] = transferMode;

                                                #region Compress Image file
                                                // The extension test is case-insensitive through
                                                // ToLower. Only jpg, jpeg, bmp and png files get a
                                                // cached copy in the buffer folder; other files only
                                                // get a row.
                                                if (originalPath.ToLower().EndsWith("jpg") ||
                                                    originalPath.ToLower().EndsWith("jpeg") || originalPath.ToLower().EndsWith("bmp") ||
                                                    originalPath.ToLower().EndsWith("png"))
                                                {
                                                    // The cache name is MediaEncrypt.encrypt of the full
                                                    // source path plus the source extension. The same
                                                    // source therefore always maps to the same cached
                                                    // file, and an existing one is reused.
                                                    string fileNameTemp = Application.StartupPath + "\\buffer\\" + MediaEncrypt.encrypt(originalPath) + "." + Utilities.GetFileExtension(originalPath);

                                                    // The image is loaded fully just to read its size,
                                                    // and released after any resize.
                                                    IplImage image = Cv.LoadImage(originalPath);
                                                    int width = image.Width;
                                                    int height = image.Height;

                                                    // Only images whose width and height both exceed
                                                    // 1920 are reduced. The shorter side becomes 1920
                                                    // and the ratio is kept; for example 3840x2160 gives
                                                    // 1920*3840/2160 = 3413 by integer division, so
                                                    // 3413x1920.
                                                    if (width > 1920 && height > 1920)
                                                    {
                                                        // The pair of source and cache names is added to
                                                        // FileExplorerUserControl.imgList only while the
                                                        // cached file does not yet exist.
                                                        if (!File.Exists(fileNameTemp))
                                                        {
                                                            SbigImgTmp sbig = new SbigImgTmp();
                                                            sbig.oName = originalPath;
                                                            sbig.nName = fileNameTemp;
                                                            FileExplorerUserControl.imgList.Add(sbig);
                                                        }


                                                        if (width > height)
                                                        {
                                                            width = 1920 * width / height;
                                                            height = 1920;
                                                        }
                                                        else
                                                        {
                                                            height = 1920 * height / width;
                                                            width = 1920;
                                                        }

                                                        // The target image takes the source's depth and
                                                        // channel count. It is resized and saved only when
                                                        // no cached file exists, and released either way.
                                                        IplImage img1 = Cv.CreateImage(new CvSize(width, height), image.Depth, image.ElemChannels);
                                                        if (!File.Exists(fileNameTemp))
                                                        {
                                                            Cv.Resize(image, img1);
                                                            img1.SaveImage(fileNameTemp);
                                                        }

                                                        Cv.ReleaseImage(img1);
                                                    }
                                                    Cv.ReleaseImage(image);

                                                    // Image rows in image2 and image3 get the inactive
                                                    // form of transfer icon 26. Other areas show the
                                                    // icon for their own mode; for example mode 5 loads
                                                    // "Transfer_Mode_05".
                                                    tmpRow["intervalTime"] = duration;
                                                    if (areaNode.Attributes["name"].Value.ToLower() == "image2" || areaNode.Attributes["name"].Value.ToLower() == "image3")
                                                        tmpRow["transferIcon"] = Properties.Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}_Inactive", 26));
                                                    else
                                                        tmpRow["transferIcon"] = Properties.Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}", transferMode));

                                                    // Only images in the video area count toward the
                                                    // schedule's time. Hours, minutes and seconds are
                                                    // read at offsets 0, 3 and 6 of the "hh:mm:ss" text;
                                                    // for example "00:01:30" adds 90 seconds.
                                                    if (areaNode.Attributes["name"].Value.ToLower() == "video")
                                                    {
                                                        //整个table中各个媒体文件播放的时间累加
                                                        itvHour = Convert.ToInt32(tmpRow["intervalTime"].ToString().Substring(0, 2));
                                                        itvMininute = Convert.ToInt32(tmpRow["intervalTime"].ToString().Substring(3, 2));
                                                        itvSecond = Convert.ToInt32(tmpRow["intervalTime"].ToString().Substring(6, 2));

                                                        //针对每个schedule中的each_time单独相加
                                                        Sidtime[] timeLists = (Sidtime[])((System.Reflection.FieldInfo)eachTime.GetType().GetMember("_items", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)[0]).GetValue(eachTime);
                                                        // tNum would stay 0 only if no entry matched. The
                                                        // entry for item.Id is always added at the start of
                                                        // its area, before any of its resources is read.
                                                        int tNum = 0;
                                                        foreach (Sidtime tl in eachTime)
                                                        {
                                                            if (tl.item_id == item.Id)
                                                            {
                                                                tNum = tl.num;
                                                            }
                                                        }
                                                        // tNum is the entry's num, which equals its index in
                                                        // eachTime because num was set to eachTime.Count
                                                        // just before Add.
                                                        timeLists[tNum].id_totalTime += (itvHour * 60 + itvMininute) * 60 + itvSecond;
                                                        // totalTime follows the sum of whichever schedule
                                                        // last added a resource, and feeds the VID tab text
                                                        // below.
                                                        totalTime = timeLists[tNum].id_totalTime;
                                                    }
                                                }
                                                else if (originalPath.ToLower().EndsWith("swf"))
                                                {

                                                    // Flash files show the inactive transfer icon and
                                                    // add their duration to the schedule total, whatever
                                                    // area they sit in.
                                                    tmpRow["intervalTime"] = duration;
                                                    tmpRow["transferIcon"] = Properties.Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}_Inactive", 26));

                                                    itvHour = Convert.ToInt32(tmpRow["intervalTime"].ToString().Substring(0, 2));
                                                    itvMininute = Convert.ToInt32(tmpRow["intervalTime"].ToString().Substring(3, 2));
                                                    itvSecond = Convert.ToInt32(tmpRow["intervalTime"].ToString().Substring(6, 2));

                                                    //针对每个schedule中的each_time单独相加
                                                    Sidtime[] timeLists = (Sidtime[])((System.Reflection.FieldInfo)eachTime.GetType().GetMember("_items", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)[0]).GetValue(eachTime);
                                                    int tNum = 0;
                                                    foreach (Sidtime tl in eachTime)
                                                    {
                                                        if (tl.item_id == item.Id)
                                                        {
                                                            tNum = tl.num;
                                                        }
                                                    }
                                                    timeLists[tNum].id_totalTime += (itvHour * 60 + itvMininute) * 60 + itvSecond;
                                                    totalTime = timeLists[tNum].id_totalTime;
                                                }
                                                else
                                                {
                                                    // Files that are neither images nor swf also show
                                                    // the inactive transfer icon 26.
                                                    tmpRow["intervalTime"] = duration;
                                                    tmpRow["transferIcon"] = Properties.Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}_Inactive", 26));

                                                    // Every other non-image resource (video files and
                                                    // the like) is also summed into the schedule's
                                                    // total.
                                                    itvHour = Convert.ToInt32(tmpRow["intervalTime"].ToString().Substring(0, 2));
                                                    itvMininute = Convert.ToInt32(tmpRow["intervalTime"].ToString().Substring(3, 2));
                                                    itvSecond = Convert.ToInt32(tmpRow["intervalTime"].ToString().Substring(6, 2));

                                                    //针对每个schedule中的each_time单独相加
                                                    Sidtime[] timeLists = (Sidtime[])((System.Reflection.FieldInfo)eachTime.GetType().GetMember("_items", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)[0]).GetValue(eachTime);
                                                    int tNum = 0;
                                                    foreach (Sidtime tl in eachTime)
                                                    {
                                                        if (tl.item_id == item.Id)
                                                        {
                                                            tNum = tl.num;
                                                        }
                                                    }
                                                    timeLists[tNum].id_totalTime += (itvHour * 60 + itvMininute) * 60 + itvSecond;
                                                    totalTime = timeLists[tNum].id_totalTime;
                                                }

                                                #endregion

                                                // Every row gets a 48x48 preview, whatever the file
                                                // type, before it joins its table.
                                                tmpRow["previewImage"] = Utilities.GetPreviewImage(originalPath, 48, 48, RotateFlipType.RotateNoneFlipNone);

                                                m_DataSet.Tables[tmpTableName].Rows.Add(tmpRow);
                                            }
                                        }
                                        else if (areaNode.Attributes["name"].Value.ToLower() == "scrolltext")
                                        {
                                            // A scrolltext area counts one progress step for the
                                            // whole area, not one per resource.
                                            frmProgress.backgroundWorker1.ReportProgress(++currentResourceIndex);

                                            if (areaNode.HasChildNodes)
                                            {
                                                // Settings come from the first child of the area's
                                                // first child. path and file are joined like media
                                                // paths, and every attribute read here must be
                                                // present.
                                                string originalPath = areaNode.FirstChild.ChildNodes[0].Attributes["path"].Value;
                                                if (!originalPath.EndsWith("\\"))
                                                    originalPath += "\\";
                                                originalPath += areaNode.FirstChild.ChildNodes[0].Attributes["file"].Value;

                                                string encoding = areaNode.FirstChild.ChildNodes[0].Attributes["encoding"].Value;

                                                string fontsize = areaNode.FirstChild.ChildNodes[0].Attributes["size"].Value;
                                                string speed = areaNode.FirstChild.ChildNodes[0].Attributes["speed"].Value;
                                                string transparency = areaNode.FirstChild.ChildNodes[0].Attributes["bgmix"].Value;
                                                string color = areaNode.FirstChild.ChildNodes[0].Attributes["color"].Value;
                                                string bgcolor = areaNode.FirstChild.ChildNodes[0].Attributes["bgcolor"].Value;
                                                string text = areaNode.FirstChild.ChildNodes[0].InnerText;

                                                // Colors are parsed as HTML colors; for example
                                                // "#FF0000" gives red.
                                                Color foreColor = ColorTranslator.FromHtml(color);
                                                Color backColor = ColorTranslator.FromHtml(bgcolor);
                                                // Scrolling text is switched on only if the text
                                                // file exists or inline text is present. Size and
                                                // speed must then be integers, since int.Parse
                                                // throws otherwise.
                                                if (File.Exists(originalPath) || !string.IsNullOrEmpty(text))
                                                {
                                                    item.ScrollingText.Enabled = true;
                                                    item.ScrollingText.FontSize = int.Parse(fontsize);
                                                    item.ScrollingText.Speed = int.Parse(speed);
                                                    item.ScrollingText.Transparency = transparency;
                                                    item.ScrollingText.ForeColor = foreColor;
                                                    item.ScrollingText.BackColor = backColor;
                                                    item.ScrollingText.TextFilePath = originalPath;
                                                    // Every "\r\n_" sequence is removed from the inline
                                                    // text before it is stored.
                                                    item.ScrollingText.TextString = text.Replace("\r\n_", "");
                                                    item.Encoding = encoding;
                                                }
                                            }
                                        }
                                    }
                                }

                                #region  整个列表 播放时间转换
                                // Converts seconds to hh:mm:ss; for example 3723 gives 1, 2 and 3,
                                // shown as "VID  01:02:03". This runs after each schedule that has
                                // a .pls file, so the tab ends with the value left by the last
                                // one.
                                int itvHour2 = totalTime / 3600;
                                int itvMininute2 = (totalTime - itvHour2 * 3600) / 60;
                                int itvSecond2 = totalTime - itvHour2 * 3600 - itvMininute2 * 60;
                                vidTabPage.Text = "VID  " + string.Format("{0:d2}:{1:d2}:{2:d2}", itvHour2, itvMininute2, itvSecond2);
                                #endregion
                                // Repaints the control once per schedule so the updated tab text
                                // and grids show during the load.
                                Refresh();
                            }

                            // The row's columns are date, time and a localized screen mode
                            // description. openToolStripButton_Click reads that third column back
                            // to pick the screen scale, and an unlisted mode adds no third column.
                            ListViewItem tmpListItem = new ListViewItem(item.DateString);
                            tmpListItem.SubItems.Add(item.TimeString);

                            // 节目单描述
                            switch (item.ScreenMode)
                            {
                                case "100":
                                    tmpListItem.SubItems.Add(MainForm.GetString("EditorUserControl.ScreenMode_100"));
                                    break;
                                case "101":
                                    tmpListItem.SubItems.Add(MainForm.GetString("EditorUserControl.ScreenMode_101"));
                                    break;
                                case "102":
                                    tmpListItem.SubItems.Add(MainForm.GetString("EditorUserControl.ScreenMode_102"));
                                    break;
                                case "200":
                                    tmpListItem.SubItems.Add(MainForm.GetString("EditorUserControl.ScreenMode_200"));
                                    break;
                                case "201":
                                    tmpListItem.SubItems.Add(MainForm.GetString("EditorUserControl.ScreenMode_201"));
                                    break;
                                case "202":
                                    tmpListItem.SubItems.Add(MainForm.GetString("EditorUserControl.ScreenMode_202"));
                                    break;
                            }

                            // The ScheduleItem is kept in Tag; scheduleListViewSort casts it back
                            // to compare begin times.
                            tmpListItem.Tag = item;
                            scheduleListView.Items.Add(tmpListItem);
                        }

                        // The title shows the opened path, and Tag stores it.
                        titleButton.Text = filePath;
                        titleButton.Tag = filePath;

                        // Opened is set even when some .pls files failed to load. Error is set
                        // only when PlayList.SCH is absent or unreadable.
                        m_Status = PlayListStatus.Opened;
                    }
                    else
                    {
                        // For an unreadable SCH file the title is cleared and the status becomes
                        // Error, after NewPlayList and the clears above have already run.
                        titleButton.Text = string.Empty;
                        titleButton.Tag = string.Empty;
                        m_Status = PlayListStatus.Error;
                    }
                }
                else
                {
                    // A package without PlayList.SCH also clears the title and sets Error, but
                    // here no tables or rows were cleared.
                    titleButton.Text = string.Empty;
                    titleButton.Tag = string.Empty;
                    m_Status = PlayListStatus.Error;
                }

                // Ends the batch updates on every grid and then on the list view.
                foreach (TabPage tp in mediaTabControl.TabPages)
                {
                    foreach (GridControl gc in tp.Controls)
                    {
                        gc.EndUpdate();
                    }
                }
                scheduleListView.EndUpdate();

                // Selects the first schedule when there is one, and the first media tab.
                if (scheduleListView.Items.Count > 0)
                    scheduleListView.Items[0].Selected = true;

                mediaTabControl.SelectedIndex = 0;
            }

            // The progress form is closed and both forms are disposed whether or not the dialog
            // returned OK.
            frmProgress.Close();
            frmProgress.Dispose();
            pf.Dispose();
            #endregion
        }

        //获得当前表格视图
        private GridView GetCurrentGridView()
        {
            // Returns the MainView of the last control on the selected tab, or null when there are
            // no tabs or the tab holds no controls. foreach casts each control to GridControl, and
            // MainView is cast to GridView.
            GridView tmpGridView = null;

            if (mediaTabControl.TabPages.Count != 0)
            {
                foreach (GridControl tmpCtrl in mediaTabControl.SelectedTab.Controls)
                {
                    tmpGridView = (GridView)tmpCtrl.MainView;
                }
            }
            else
            {
                tmpGridView = null;
            }

            return tmpGridView;
        }

        //行数改变
        private void RowCountChanged()
        {
            if (mediaTabControl.TabPages.Count == 0)
                return;

            GridView tmpGridView = GetCurrentGridView();
            if (tmpGridView != null)
            {
                // Column 2 is resized to the width that GetFileNameGridBandWidth computes for this
                // view.
                tmpGridView.Columns[2].Width = GetFileNameGridBandWidth(tmpGridView);
                // The append button stays enabled while the view holds fewer rows than its area's
                // maximum and vidGridControl is enabled. A view with any other name leaves the
                // button unchanged.
                if (tmpGridView.Name == "vidGridView")
                {
                    appendMediaButton.Enabled = (tmpGridView.RowCount < MAX_VID_MEDIA_ITEM) && vidGridControl.Enabled;
                }
                else if (tmpGridView.Name == "picGridView")
                {
                    appendMediaButton.Enabled = (tmpGridView.RowCount < MAX_PIC_MEDIA_ITEM) && vidGridControl.Enabled;
                }
                else if (tmpGridView.Name == "topGridView")
                {
                    appendMediaButton.Enabled = (tmpGridView.RowCount < MAX_TOP_MEDIA_ITEM) && vidGridControl.Enabled;
                }
                else if (tmpGridView.Name == "botGridView")
                {
                    appendMediaButton.Enabled = (tmpGridView.RowCount < MAX_BOT_MEDIA_ITEM) && vidGridControl.Enabled;
                }
            }
        }

        //行数选中变化
        private void FocusedRowChanged()
        {
            if (mediaTabControl.TabPages.Count == 0)
                return;

            // The view is used without a null check, so the selected tab must hold a grid.
            GridView tmpGridView = GetCurrentGridView();
            int selCount = 0;

            // Counts selected rows by testing every row handle from 0 to RowCount-1.
            for (int i = 0; i < tmpGridView.RowCount; i++)
            {
                if (tmpGridView.IsRowSelected(i))
                    selCount++;
            }

            bool oneSelected = selCount == 1;

            // With no schedule selected, appending is disabled, but the TOP/BOT branch below runs
            // afterwards and can enable it again.
            if (scheduleListView.SelectedItems.Count < 1)
            {
                appendMediaButton.Enabled = false;
            }
            // On TOP and BOT tabs editing is off, and appending is allowed only while the grid is
            // empty. Tab text must match "TOP" or "BOT" exactly.
            if (mediaTabControl.SelectedTab.Text == "TOP" || mediaTabControl.SelectedTab.Text == "BOT")  //如是TOP 与BOT 不允许修改和移动
            {
                editMediaButton.Enabled = false;
                if (tmpGridView.RowCount < 1)
                    appendMediaButton.Enabled = true;
                else
                    appendMediaButton.Enabled = false;
            }
            else
            {
                if (!oneSelected)
                    editMediaButton.Enabled = false;
                else
                    editMediaButton.Enabled = true;
            }
            // Delete needs any selection. Up and down need exactly one selected row and a focused
            // row that is not at that end; for example, with three rows and handle 2 focused, down
            // is disabled.
            deleteMediaButton.Enabled = selCount > 0;
            
            upMediaButton.Enabled = oneSelected && (tmpGridView.FocusedRowHandle > 0);
            downMediaButton.Enabled = oneSelected && (tmpGridView.FocusedRowHandle < tmpGridView.RowCount - 1);

        }

        //播放序列列表中的序列 按时间顺序排列，放在相应的位置上
        private int scheduleListViewSort(ScheduleItem si)
        {
            // Returns the insert index that keeps schedules ordered by BeginDateTime. Scanning
            // back from the last item and skipping si itself, the first item beginning at or
            // before si gives its index plus one; if none does, the result is 0. For example,
            // begins of 08:00, 10:00 and 12:00 with si at 11:00 give 2, and a tie places si after
            // the equal items.
            int retIndex = 0;

            for (int i = scheduleListView.Items.Count - 1; i >= 0; i--)
            {
                ScheduleItem si1 = (ScheduleItem)scheduleListView.Items[i].Tag;
                if (!object.ReferenceEquals(si1, si))
                {
                    if (si1.BeginDateTime.CompareTo(si.BeginDateTime) <= 0)
                    {
                        retIndex = i + 1;
                        break;
                    }
                }
            }
            return retIndex;
        }

        private void EditorUserControl_Load(object sender, EventArgs e)
        {
            // The buffer folder is created hidden on first run. LoadPlayList reads packages
            // through this path and relies on its trailing backslash when joining file names.
            m_BufferFolder = Application.StartupPath + "\\buffer\\";
            if (!Directory.Exists(m_BufferFolder))
            {
                DirectoryInfo dirs = new DirectoryInfo(m_BufferFolder);
                dirs.Create();
                dirs.Attributes = dirs.Attributes | FileAttributes.Hidden;
            }
            // The config folder under the startup path is created if missing; nothing else here
            // reads it.
            string configPath = Application.StartupPath + "\\config\\";
            //获得程序当前目录
            if (!Directory.Exists(configPath))
            {
                Directory.CreateDirectory(configPath);
            }
            //检查该目录是否存在，若不存在则以这个目录为参数创对象建一个目录

            foreach (DataTable tmpTable in m_DataSet.Tables)
            {
                // Each table's rows are cleared before the collection itself is emptied.
                tmpTable.Clear();
            }
            m_DataSet.Tables.Clear();

            // Resets the editor to the closed state. Scrolling text, schedule controls and media
            // tabs stay disabled until a list is created or opened.
            scrollingTextCheckBox.Checked = false;
            scrollingTextPathTextBox.Clear();
            scrollingTextPathTextBox.Tag = string.Empty;
            scrollingTextPathTextBox.Enabled = browseScrollingTextButton.Enabled = false;

            addScheduleButton.Enabled = removeScheduleButton.Enabled = modifyScheduleButton.Enabled = scheduleListView.Enabled = false;

            scheduleListView.Items.Clear();

            scheduleCheckBox.Enabled = scrollingTextCheckBox.Enabled = false;

            mediaTabControl.SelectedIndex = 0;
            mediaTabControl.Enabled = false;
            titleButton.Text = MainForm.GetString("EditorUserControl.NoAcitveMps");
            titleButton.Tag = string.Empty;

            foreach (TabPage tmpPage in mediaTabControl.TabPages)
            {
                foreach (GridControl tmpCtrl in tmpPage.Controls)
                {
                    // Every grid is bound to EMPTY_TABLE so no rows from a previous list remain on
                    // screen.
                    SetScheduleDataMember(EMPTY_TABLE, tmpCtrl);
                }
            }
            screenModeLabel.Text = string.Empty;
            screenModePictureBox.Image = null;
            // Closed is the starting status; LoadPlayList later sets Opened or Error.
            m_Status = PlayListStatus.Closed;
        }

        //新建
        private void newToolStripButton_Click(object sender, EventArgs e)
        {
            // The draft item is cleared before any save is confirmed, even if the new list is then
            // abandoned.
            defaultItem = null;           //清空 草稿
            // ConfirmSavePlayList and confirmSave must both hold before the resolution dialog
            // opens. The chosen scale is stored before NewPlayList runs.
            if (ConfirmSavePlayList())
            {
                if (!confirmSave) return;
                ScreenResolutionForm screenRes = new ScreenResolutionForm(this);
                if (screenRes.ShowDialog() == DialogResult.OK)
                {
                    m_SelectScreenScale = screenRes.ScreenScale;
                    NewPlayList();
                }
            }
        }

        //打开
        private void openToolStripButton_Click(object sender, EventArgs e)
        {
            if (ConfirmSavePlayList())
            {
                // Multi-select is off; the last folder used is remembered under the given settings
                // key.
                string[] fileNames = Utilities.OpenFileDialog("ADPlayList(*.gpl)|*.gpl", false, "EditorUserControl.LastOpenGplFolder");
                if (fileNames != null)
                {
                    // Only the first selected .gpl is loaded; a cancelled dialog returns null and
                    // nothing loads.
                    LoadPlayList(fileNames[0]);
                }
            }

                    // Runs even when nothing was loaded, over whatever schedules the list view
                    // holds. Each item overwrites m_SelectScreenScale, so the last one decides,
                    // and every item needs a third column.
                    foreach (ListViewItem tmpItem in scheduleListView.Items)
                    {
                        // Each layout is matched in its three localized wordings. Horizontal full
                        // screen and the VID/PIC/BOT splits give 1, while vertical full screen and
                        // the TOP splits give 2; any other text leaves the value unchanged.
                        switch (tmpItem.SubItems[2].Text)
                        {
                            case "全屏(水平)":
                                m_SelectScreenScale = 1;
                                break;
                            case "Full Screen(Horizontal)":
                                m_SelectScreenScale = 1;
                                break;
                            case "全画面(横置き)":
                                m_SelectScreenScale = 1;
                                break;
                            case "全屏(垂直)":
                                m_SelectScreenScale = 2;
                                break;
                            case "Full Screen(Vertical)":
                                m_SelectScreenScale = 2;
                                break;
                            case "全画面(縦置き)":
                                m_SelectScreenScale = 2;
                                break;
                            case "分屏1 VID(L)+PIC(R)+BOT":
                                m_SelectScreenScale = 1;
                                break;
                            case "Split1 VID(L)+PIC(R)+BOT":
                                m_SelectScreenScale = 1;
                                break;
                            case "分割1 VID(L)+PIC(R)+BOT":
                                m_SelectScreenScale = 1;
                                break;
                            case "分屏2 VID(R)+PIC(L)+BOT":
                                m_SelectScreenScale = 1;
                                break;
                            case "Split2 VID(R)+PIC(L)+BOT":
                                m_SelectScreenScale = 1;
                                break;
                            case "分割2 VID(R)+PIC(L)+BOT":
                                m_SelectScreenScale = 1;
                                break;
                            case "分屏1 TOP+VID(U)+PIC(D)+BOT":
                                m_SelectScreenScale = 2;
                                break;
                            case "Split1 TOP+VID(U)+PIC(D)+BOT":
                                m_SelectScreenScale = 2;
                                break;
                            case "分割1 TOP+VID(U)+PIC(D)+BOT":
                                m_SelectScreenScale = 2;
                                break;
                            case "分屏2 TOP+VID(D)+PIC(U)+BOT":
                                m_SelectScreenScale = 2;
                                break;
                            case "Split2 TOP+VID(D)+PIC(U)+BOT":
                                m_SelectScreenScale = 2;
                                break;
                            case "分割2 TOP+VID(D)+PIC(U)+BOT":
                                m_SelectScreenScale = 2;
                                break;

                        }

                }
        }


        #endregion
    }
}
