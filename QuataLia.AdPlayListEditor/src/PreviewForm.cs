/*
 * Builds and shows a preview of one scheduled program. The constructor reads the schedule item and
 * its media DataSet and empties the Program folder under the startup path. GetHtml then turns the
 * media tables into Area and Resource lists for the item's ScreenMode, writes a WPL playlist for
 * each run of videos, and writes output.html with per-area playback script; PreviewProgram loads
 * that page into the WebBrowser. Scrolling text is drawn by owned overlay forms in modes 100 and
 * 200, and as a page marquee in the other modes. The zoom radio buttons resize everything through
 * ratioButtonChecked, and closing blanks the page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using QuataLia.PackageCore;
using System.Drawing;
namespace QuataLia.AdPlayListEditor
{
    //播放位置枚举
    public enum areaType
    {
        /// <summary>
        /// Placement tag stored in Resource.aType. GetHtml sets VID for each item of the video
        /// area, IMG for rows of the img1 table, TOP for the img2 table and BOT for the img3 table.
        /// </summary>
        VID = 0,
        IMG = 1,
        TOP = 2,
        BOT = 3,
        TUW = 4,//小模式滚动字幕区域对应20号位置（上滚动字幕）
        TUWIMG = 5,//小模式滚动字幕区域对应21号位置（上滚动图片）
        BUW = 6//小模式滚动字幕区域对应22号位置（下滚动字幕）
    }
    //类型枚举
    public enum ReType
    { 
        /// <summary>
        /// Media kind, which chooses both the HTML element and the Mclass tag written by GetHtml:
        /// jpg gives a hidden IMG and 'img', flash an OBJECT and 'swf', video an OBJECT with a
        /// playlist url and 'vid'. jpg is the zero value, so a Resource whose resourceType is never
        /// set is emitted as an image.
        /// </summary>
        jpg,
        flash,
        video,
        doc 
    }
    //预览窗口
    internal class PreviewForm : Form
    {
        /// <summary>
        /// One rectangular region of the page, held as percentages (0 to 100) of the page height
        /// and width rather than pixels, so the same layout serves every zoom. GetHtml converts at
        /// write time; for example areaWidth 70 at w = 1920 gives (int)(1920 * 70 / 100) = 1344 px.
        /// areaID links the area to its Resource entries and forms the Area{n} prefix of every
        /// element id and script name in the page.
        /// </summary>
        public class Area//区域信息
        {
            public int areaID { get; set; }//区域ID
            public double areaTop { get; set; }//区域上边距占比
            public double areaLeft { get; set; }//区域左边距占比
            public double areaWidth { get; set; }//区域宽度占比
            public double areaHeight { get; set; }//区域高度占比
        }
        /// <summary>
        /// One playable item of an area. ID counts from 1 within its own area, so it is unique only
        /// together with areaID. In the video area, a single Resource can stand for several
        /// consecutive video rows that were merged into one playlist file; in that case PlayTime is
        /// the sum of their seconds.
        /// </summary>
        public class Resource//资源
        {
            public int ID { get; set; }//资源ID
            public int areaID { get; set; }//区域ID
            public string MediaPath { get; set; }//资源路径
            /// <summary>
            /// For a video item this is the playlist file name, such as "1.wpl". It is relative, so
            /// it resolves in the Program folder, which also holds output.html. The page uses it
            /// both as the player url and as Msrc.
            /// </summary>
            public string MediaOppositePath { get; set; }//资源对应路径
            /// <summary>
            /// Seconds taken from the row's intervalTime. It is written as Mtime in the page
            /// script, where a value of 0 or less makes the script fall back to a fixed default
            /// timeout.
            /// </summary>
            public int PlayTime { get; set; }//播放时间
            public areaType aType { get; set; }//所属区域类型
            public ReType resourceType { get; set; }//资源类型
            /// <summary>
            /// Raw transition code copied from the row. Only image items pass it through
            /// TransferMode to get a filter string; flash and video items are written with
            /// Mtransition -1.
            /// </summary>
            public string transferMode { get; set; }//转场模式
        }

        /// <summary>
        /// 子车的数据源
        /// </summary>
        private ScheduleItem m_ScheduleItem;
        /// <summary>
        /// Media tables keyed by the schedule item's Id, such as "{Id}_vidGridControl",
        /// "{Id}_img1GridControl", "{Id}_img2GridControl" and "{Id}_img3GridControl". GetHtml reads
        /// the imageFileFull, intervalTime and transferMode columns from their rows, and a missing
        /// table simply leaves its area out.
        /// </summary>
        private DataSet m_MediaDataSet;

        /// <summary>
        /// 滚动字幕
        /// </summary>
        private string scrollText = "";//字体有颜色的滚动文字

        /// <summary>
        /// 滚动字幕分割
        /// </summary>
        private string scrollTextSplit = "";//没有字体颜色的滚动文字，分割只是节目编辑器相对节目管理器而言，两个分割都是相对节目管理器而言
        /// <summary>
        /// Scroll-text foreground as an HTML color string built from R, G and B only, so any alpha
        /// is dropped. GetScrollText sets it, and it colors the marquee font in the page.
        /// </summary>
        private string strColor = "";
        /// <summary>
        /// Background opacity for the page marquee, kept as percent text because it is written
        /// straight into the alpha filter. A Transparency of "60%" gives "60", and any parse
        /// failure leaves "100".
        /// </summary>
        private string BmixSplit = "100";
        /// <summary>
        /// Background opacity for the overlay band in modes 100 and 200, as a fraction from 0 to 1.
        /// "60%" becomes 0.6, and a parse failure gives 1.
        /// </summary>
        private double Bmix;
        /// <summary>
        /// Scroll-text point size at 100% zoom. ratioButtonChecked scales a local copy and leaves
        /// this field unchanged, so repeated zoom changes never compound.
        /// </summary>
        private int fontsize = 10;
        /// <summary>
        /// Font of the overlay text. The constructor builds it at full size and ratioButtonChecked
        /// rebuilds it at the scaled size.
        /// </summary>
        System.Drawing.Font font;
        //背景颜色
        private Color backcolor = Color.Black;
        //滚动速度
        private int speed = 10;
        //字体颜色
        private Color forecolor = Color.Black;
        //显示方式
        private string screenMode = "100";
        //默认大小
        private int hDefault;
        /// <summary>
        /// Together with hDefault, this is the target resolution: 1920x1080 for landscape or
        /// 1080x1920 for portrait. Every zoom size and the initial page size are derived from these
        /// two values.
        /// </summary>
        private int wDefault;
        //屏幕大小
        private int ScreenH;
        private int ScreenW;
        /// <summary>
        /// Overlay band height in pixels. The constructor maps font size 24, 40 or 60 to 37, 74 or
        /// 111. Any other size leaves it at 0, which gives a zero-height band.
        /// </summary>
        private int fontHeight;//滚动字幕背景高度
        /// <summary>
        /// Offset of the overlay forms from this form's Location, not from its client area. The
        /// Move handler adds it to Location, and hw_Scroll shifts its Y so later moves keep the
        /// scrolled position.
        /// </summary>
        private Point scrollLoc;
        /// <summary>
        /// Background form of the overlay band. It stays null unless the mode is 100 or 200 and
        /// scroll text exists, so the handlers that touch it either check for null or catch the
        /// exception.
        /// </summary>
        private ScrollBackForm scrollBackForm;
        private ScrollTitle scrolltitle;
        //显示比例
        private double iPercent = 1;
        /// <summary>
        /// Order matters here. Controls must exist before sizing, screenMode must be set before
        /// GetScrollText, and the text fields must be filled before the transparency blocks that
        /// test them. The Program folder must be empty before GetHtml writes into it, and the page
        /// must exist before PreviewProgram navigates to it.
        /// </summary>
        public PreviewForm(ScheduleItem scheduleItem, DataSet mediaData)
        {
            // Must run first, because ClientSize is set below and GetHtml reads the radio buttons'
            // Checked state.
            InitializeComponent();
            ScreenH = Screen.PrimaryScreen.Bounds.Height;
            ScreenW = Screen.PrimaryScreen.Bounds.Width;
            m_ScheduleItem = scheduleItem;
            m_MediaDataSet = mediaData;
            string folderPath = Application.StartupPath + "\\Program";
            // GetScrollText branches on screenMode, so screenMode has to be assigned before that
            // call.
            screenMode = scheduleItem.ScreenMode;
            // Deleting and then recreating leaves an empty Program folder, so no playlist or page
            // from an earlier preview can be picked up. GetHtml writes its new files into this
            // folder.
            DeleteFolder(folderPath);
            CreateFolder();
            GetScrollText();
            // ScreenScale "1" or "3" means landscape. Any other value, including null, falls to
            // portrait, which swaps the two default dimensions.
            if (m_ScheduleItem.ScreenScale == "1" || m_ScheduleItem.ScreenScale == "3")//横屏，默认
            {
                hDefault = 1080;
                wDefault = 1920;
            }
            else
            {
                hDefault = 1920;
                wDefault = 1080;
            }
            // The extra 25 px makes room for the top panel, which is fixed at 25 px and holds the
            // zoom buttons. That leaves the browser panel at the full target size.
            ClientSize = new Size(wDefault, hDefault + 25);
            //添加滚动字幕
            if (scrollTextSplit != "")
            {
                // This block runs only for the marquee modes. For "60%", LastIndexOf finds the
                // sign and Substring keeps "60". A value without % makes LastIndexOf return -1, so
                // Substring throws; a null Transparency throws too. In both cases the catch
                // restores "100".
                try
                {
                    string transparency = scheduleItem.ScrollingText.Transparency;
                    string percentText = transparency.Substring(0, transparency.LastIndexOf("%"));
                    BmixSplit = percentText;
                }
                catch (Exception ex)
                {
                    string s = ex.Message;
                    BmixSplit = "100";
                }
            }
            // scrollText is non-empty only when the mode is not one of the marquee modes. The
            // inner test then limits the overlay band to modes 100 and 200, and any other mode
            // gets no scrolling text at all.
            if (scrollText != "")//滚动字幕
            {
                string transparency;
                string percentText;
                double tempValue;
                try
                {
                    if (screenMode == "100" || screenMode == "200")
                    {
                        try
                        {
                            transparency = scheduleItem.ScrollingText.Transparency;
                            percentText = transparency.Substring(0, transparency.LastIndexOf("%"));
                            // The percent is turned into a fraction, so "75%" becomes 75 and then
                            // 0.75. A missing %, non-numeric text or a null value lands in the
                            // catch, which sets full opacity (1).
                            tempValue = Convert.ToDouble(percentText);
                            Bmix = Convert.ToDouble(tempValue / 100);
                        }
                        catch (Exception ex)
                        {
                            string s = ex.Message;
                            Bmix = 1;
                        }

                        backcolor = scheduleItem.ScrollingText.BackColor;
                        forecolor = scheduleItem.ScrollingText.ForeColor;
                        fontsize = scheduleItem.ScrollingText.FontSize;
                        // Only the three listed sizes set a band height. Any other size keeps
                        // fontHeight at its default 0, and the overlay forms are then created zero
                        // pixels high.
                        switch (fontsize)
                        {
                            case 24:
                                fontHeight = 37;
                                break;
                            case 40:
                                fontHeight = 74;
                                break;
                            case 60:
                                fontHeight = 111;
                                break;
                        }
                        // A fixed font family at the item's size. ratioButtonChecked replaces it
                        // with a scaled copy whenever the zoom changes.
                        font = new Font("宋体", fontsize);
                        speed = scheduleItem.ScrollingText.Speed;
                        // The offset is measured from the outer Location, so it includes the
                        // constant 60. For a landscape target with font 40 this gives (3, 1080 -
                        // 74 + 60) = (3, 1066).
                        scrollLoc = new Point(3, hDefault - fontHeight + 60);
                        // The background form gets Bmix opacity and backcolor and is 23 px
                        // narrower than the form. The text form is 20 px narrower; both are
                        // fontHeight high and start at scrollLoc.
                        scrollBackForm = ScrollBackForm.Instance(Location, Bmix, backcolor, scrollLoc, Width - 23, fontHeight);
                        scrolltitle = ScrollTitle.Instance(Location, font, forecolor, scrollText, speed, scrollLoc, Width - 20, fontHeight);
                        // Owned forms stay in front of their owner and are minimized and closed
                        // with it. Chaining this form to the background form and the background
                        // form to the text form keeps the text above its band.
                        AddOwnedForm(scrollBackForm);
                        scrollBackForm.AddOwnedForm(scrolltitle);
                        scrollBackForm.Show();
                        scrolltitle.Show();
                        scrollLocation_Now = scrollBackForm.Location;
                    }
                }
                catch (Exception ex)
                {
                    string s = ex.Message;
                }
            }
            // The page is first built at the full target size with iPercent still 1. A later zoom
            // choice regenerates it through ratioButtonChecked.
            GetHtml(hDefault, wDefault);
            PreviewProgram();
        }

        //删除program节目预览文件夹
        public static void DeleteFolder(string dir)
        {
            // Works recursively: it deletes files, recurses into subfolders, and deletes the
            // folder once it is empty. A failure inside a subfolder is caught by that recursive
            // call, so the walk continues. The parent's Directory.Delete then fails on the
            // non-empty folder, and that exception is caught as well, so the method never throws.
            try
            {
                //先删除文件夹里边的文件
                if (Directory.Exists(dir))
                {
                    // GetFileSystemEntries returns files and subfolders together. File.Exists
                    // tells them apart, so anything that is not a file is treated as a folder.
                    foreach (string entry in Directory.GetFileSystemEntries(dir))
                    {
                        if (File.Exists(entry))
                        {
                            File.Delete(entry);
                        }
                        else
                        {
                            DeleteFolder(entry);
                        }
                    }
                    //删除当前文件夹
                    Directory.Delete(dir);
                }
            }
            catch (System.Exception ex)
            {
                string s = ex.Message;
            }
        }
        //创建program节目预览文件夹
        public static void CreateFolder()
        {
            // This is the same path the constructor deletes. An existing folder is left untouched;
            // otherwise CreateDirectory creates it.
            string folderPath = Application.StartupPath + "\\Program";
            //判断文件夹是否存在
            if (Directory.Exists(folderPath))
            {
                return;
            }
            else
            {
                //创建文件夹
                Directory.CreateDirectory(folderPath);
            }
        }

        /// <summary>
        /// Copies the item's scroll text with every CR and LF removed, so the text stays on one
        /// line. Modes 101, 102, 201 and 202 store it in scrollTextSplit, which is drawn as a page
        /// marquee; every other mode stores it in scrollText, which is drawn by overlay forms. Null
        /// or empty text leaves both fields empty, which turns scrolling off on both paths.
        /// ScrollingText itself must not be null.
        /// </summary>
        public void GetScrollText()
        {
            if (!string.IsNullOrEmpty(m_ScheduleItem.ScrollingText.TextString))
            {
                StringBuilder Temp = new StringBuilder();
                Temp.Append(m_ScheduleItem.ScrollingText.TextString);
                // These four modes are the same ones GetHtml lays out with extra image bands, and
                // their text goes into the HTML rather than onto overlay forms.
                if (screenMode == "101" || screenMode == "102" || screenMode == "201" || screenMode == "202")
                {
                    scrollTextSplit = Temp.ToString();
                    scrollTextSplit = scrollTextSplit.Replace("\r", "");
                    scrollTextSplit = scrollTextSplit.Replace("\n", "");
                }
                else
                {
                    scrollText = Temp.ToString();
                    scrollText = scrollText.Replace("\r", "");
                    scrollText = scrollText.Replace("\n", "");
                }
            }

            // This runs even when the text is empty, so strColor is always set after the call.
            strColor = System.Drawing.ColorTranslator.ToHtml(Color.FromArgb(m_ScheduleItem.ScrollingText.ForeColor.R, m_ScheduleItem.ScrollingText.ForeColor.G, m_ScheduleItem.ScrollingText.ForeColor.B));
        }
        int iwidth;//图片缩放后的宽度
        int iheight;//图片缩放后的高度
        int itop;//图片离容器上方的高度
        int ileft;//图片离容器左方的高度
        //图片按照纵横比缩放，计算缩放后的宽度、高度、离容器上方的高度、离容器左方的高度
        private void GetImgScale(Image img, int areaWidth, int areaHeight)
        {
            // Fits the image inside the area while keeping its aspect ratio. Whichever side is
            // proportionally larger is pinned, and the other side is centred. Example: an 800x600
            // image in a 400x400 area gives 2.0 > 1.5, so the width is pinned: iwidth 400, iheight
            // 600 * 400 / 800 = 300, itop (400 - 300) / 2 = 50, ileft 0.
            if ((float)(img.Width) / (float)areaWidth > (float)(img.Height) / (float)areaHeight)
            {
                iwidth = areaWidth;
                iheight = img.Height * areaWidth / img.Width;
                itop = (areaHeight - iheight) / 2;
                ileft = 0;
            }
            else
            {
                iheight = areaHeight;
                iwidth = img.Width * areaHeight / img.Height;
                ileft = (areaWidth - iwidth) / 2;
                itop = 0;
            }
        }


        /// <summary>
        /// Both lists are filled by GetHtml and then read back when it writes the page. They are
        /// cleared at the start of each call.
        /// </summary>
        List<Area> areaList = new List<Area>();
        List<Resource> resourceList = new List<Resource>();
        /// <summary>
        /// Lower-case extensions, compared after ToLower. swf is tested separately and gets the
        /// flash type.
        /// </summary>
        string[] picTypeList = { "jpg", "jpeg", "png", "bmp", "gif" };
        /// <summary>
        /// Any row whose lower-cased extension is in this list joins a video run and is played
        /// through a WPL playlist rather than as a single file.
        /// </summary>
        string[] videoTypeList = { "avi", "flv", "mpeg", "wmv", "mpg", "ra", "rm", "ram", "rmvb", "dat", "mov", "asf", "mtv", "mkv", "3gp", "mp4", "amv", "dmv", "divx", "ts" };

        /// <summary>
        /// h and w are the page size in pixels for the current zoom. The switch on ScreenMode fills
        /// areaList and resourceList with percentage geometry and writes playlist files. The try
        /// block after it converts the geometry to pixels and writes output.html: per area, a
        /// positioned container, a hidden element for each item, and a script that cycles through
        /// them. An unknown ScreenMode adds no areas, which leaves a page with an empty black body.
        /// </summary>
        public void GetHtml(int h, int w)
        {
            // Both lists are cleared so that a zoom change regenerates the page from scratch
            // instead of appending a second copy of every area.
            areaList.Clear();
            resourceList.Clear();
            //功能描述：生成、读取节目的html
            switch (m_ScheduleItem.ScreenMode)
            {
                // A single area covers the whole page with the video table. With no video table
                // for this item, no area is added and the page gets no playlist elements.
                case "100"://大模式全屏      视频     跑马灯              
                    if (m_MediaDataSet.Tables.Contains(m_ScheduleItem.Id.ToString() + "_vidGridControl"))//含有媒体信息Table
                    {
                        Area area = new Area();
                        area.areaID = 1;
                        area.areaTop = 0;
                        area.areaLeft = 0;
                        area.areaHeight = 100;
                        area.areaWidth = 100;
                        // Numbers the resources of this area. A whole run of consecutive videos
                        // uses up a single number.
                        int i = 0;//区域内资源计数
                        // resource is only a scratch holder for the current row's path and
                        // extension. resource2 is the item being built. A non-null wplBuilder
                        // means a video run is open and still unwritten.
                        Resource resource = new Resource();
                        Resource resource2 = null;
                        StringBuilder wplBuilder = null;
                        StreamWriter wplWriter = null;
                        string transferMode = "";
                        // Worked example for rows a.mp4 30 s, b.avi 20 s, c.jpg 10 s, d.mp4 15 s.
                        // This gives resource 1 as a video with 1.wpl listing a and b and PlayTime
                        // 50, resource 2 as image c with 10, and resource 3 as a video with 3.wpl
                        // listing d and 15. The last one is closed after the loop.
                        foreach (DataRow row in m_MediaDataSet.Tables[m_ScheduleItem.Id.ToString() + "_vidGridControl"].Rows)
                        {
                            resource.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                            // Everything after the last dot is the extension, so "D:/m/clip.MP4"
                            // gives "MP4", which is lower-cased for the lookups. A path without a
                            // dot yields the whole path, which matches no list.
                            string mediaType = resource.MediaPath.Substring(resource.MediaPath.LastIndexOf(".") + 1);
                            if (videoTypeList.Contains(mediaType.ToLower()))
                            {
                                // The first video of a run creates a Resource, opens
                                // Program\{ID}.wpl (for example 1.wpl) and starts the playlist
                                // XML. The file is written only when the run ends.
                                if (wplBuilder == null)
                                {
                                    resource2 = new Resource();
                                    resource2.areaID = 1;
                                    resource2.resourceType = ReType.video;
                                    i++;
                                    resource2.ID = i;
                                    resource2.PlayTime = 0;
                                    //插入播放时间
                                    string intervalTime21 = row["intervalTime"].ToString();
                                    DateTime dt21 = DateTime.Parse(intervalTime21);
                                    // Only the clock part of the parsed value counts, so
                                    // "00:01:30" becomes 90 seconds. Text that DateTime.Parse
                                    // rejects, such as an empty cell, throws; because the layout
                                    // switch is outside the try, the exception propagates to the
                                    // caller.
                                    int time21 = dt21.Hour * 3600 + dt21.Minute * 60 + dt21.Second;
                                    resource2.PlayTime = resource2.PlayTime + time21;
                                    // The run keeps the first row's transfer mode. That value is
                                    // applied when a run is still open at the end of the table.
                                    transferMode = row["transferMode"].ToString();
                                    wplWriter = new StreamWriter(string.Format("{0}\\Program\\{1}.wpl", Application.StartupPath, resource2.ID));
                                    wplBuilder = new StringBuilder();
                                    wplBuilder.Append("\r\n<?wpl version='1.0'?>");
                                    wplBuilder.Append("\r\n<smil><head>");
                                    wplBuilder.Append("\r\n<meta name='Generator' content='Microsoft Windows Media Player -- 9.0.0.3354'/>");
                                    wplBuilder.Append("\r\n<author>TorraNo</author>");
                                    wplBuilder.Append("\r\n<title>视频播放列表</title>");
                                    wplBuilder.Append("\r\n</head>");
                                    wplBuilder.Append("\r\n<body><seq>");
                                    // The path keeps the forward slashes from the Replace above
                                    // and is escaped for the single-quoted attribute.
                                    wplBuilder.AppendFormat("\r\n<media src='{0}'/>", System.Security.SecurityElement.Escape(resource.MediaPath));
                                }
                                else
                                {
                                    //插入播放时间
                                    string intervalTime21 = row["intervalTime"].ToString();
                                    DateTime dt21 = DateTime.Parse(intervalTime21);
                                    int time21 = dt21.Hour * 3600 + dt21.Minute * 60 + dt21.Second;
                                    // A later video in the same run adds its seconds to the run's
                                    // total and appends another media entry. It does not get a new
                                    // ID.
                                    resource2.PlayTime = resource2.PlayTime + time21;
                                    wplBuilder.AppendFormat("\r\n<media src='{0}'/>", System.Security.SecurityElement.Escape(resource.MediaPath));
                                }
                            }
                            else
                            {
                                // A non-video row ends an open run. The XML is closed, the file is
                                // written and closed, and the run is added as one video Resource,
                                // before the current row's own item, so the list order follows the
                                // table order.
                                if (wplBuilder != null)
                                {
                                    wplBuilder.Append("\r\n</seq></body>");
                                    wplBuilder.Append("\r\n</smil>");
                                    wplWriter.Write(wplBuilder);
                                    wplWriter.Close();
                                    wplBuilder = null;
                                    wplWriter = null;
                                    resource2.MediaOppositePath = resource2.ID + ".wpl";
                                    resource2.aType = areaType.VID;
                                    resource2.transferMode = row["transferMode"].ToString();//区域资源转场模式
                                    resourceList.Add(resource2);
                                    resource2 = null;
                                }

                                // Every non-video row of the video table becomes its own Resource
                                // with the next ID.
                                resource2 = new Resource();
                                resource2.areaID = 1;
                                resource2.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                                i++;
                                resource2.ID = i;
                                // An extension that is neither an image nor swf sets no type here,
                                // so the item keeps the zero value ReType.jpg and is written as an
                                // image.
                                if (picTypeList.Contains(mediaType.ToLower()))
                                {
                                    resource2.resourceType = ReType.jpg;
                                }
                                if (mediaType.ToLower().Equals("swf"))
                                {
                                    resource2.resourceType = ReType.flash;
                                }
                                resource2.MediaOppositePath = resource2.ID + ".wpl";
                                //插入播放时间
                                string intervalTime2 = row["intervalTime"].ToString();
                                DateTime dt2 = DateTime.Parse(intervalTime2);
                                int time2 = dt2.Hour * 3600 + dt2.Minute * 60 + dt2.Second;
                                resource2.PlayTime = time2;

                                resource2.aType = areaType.VID;
                                resource2.transferMode = row["transferMode"].ToString();//区域资源转场模式
                                resourceList.Add(resource2);
                                resource2 = null;
                            }
                        }
                        // A run still open when the rows end, for example a table that ends with
                        // videos, is closed and added here. Without this step its playlist file
                        // would never be written.
                        if (wplBuilder != null)
                        {
                            wplBuilder.Append("\r\n</seq></body>");
                            wplBuilder.Append("\r\n</smil>");
                            wplWriter.Write(wplBuilder);
                            wplWriter.Close();
                            wplBuilder = null;
                            wplWriter = null;
                            resource2.MediaOppositePath = resource2.ID + ".wpl";
                            resource2.aType = areaType.VID;
                            resource2.transferMode = transferMode;//区域资源转场模式
                            resourceList.Add(resource2);
                            resource2 = null;
                        }
                        // The area is added only when its table exists. A table that exists but
                        // has no rows still adds an area, and that area's script then has an empty
                        // Media array.
                        areaList.Add(area);
                        area = null;
                    }
                    break;
                // Mode 200 builds the same single full-size video area, with the same run
                // grouping, as mode 100.
                case "200"://小模式全屏      视频       跑马灯                 
                    if (m_MediaDataSet.Tables.Contains(m_ScheduleItem.Id.ToString() + "_vidGridControl"))//含有媒体信息Table
                    {
                        Area area = new Area();
                        area.areaID = 1;
                        area.areaTop = 0;
                        area.areaLeft = 0;
                        area.areaHeight = 100;
                        area.areaWidth = 100;
                        int i = 0;//区域内资源计数
                        Resource resource = new Resource();
                        Resource resource2 = null;
                        StringBuilder wplBuilder = null;
                        StreamWriter wplWriter = null;
                        string transferMode = "";
                        foreach (DataRow row in m_MediaDataSet.Tables[m_ScheduleItem.Id.ToString() + "_vidGridControl"].Rows)
                        {
                            resource.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                            string mediaType = resource.MediaPath.Substring(resource.MediaPath.LastIndexOf(".") + 1);
                            if (videoTypeList.Contains(mediaType.ToLower()))
                            {
                                if (wplBuilder == null)
                                {
                                    resource2 = new Resource();
                                    resource2.areaID = 1;
                                    resource2.resourceType = ReType.video;
                                    i++;
                                    resource2.ID = i;
                                    resource2.PlayTime = 0;
                                    //插入播放时间
                                    string intervalTime21 = row["intervalTime"].ToString();
                                    DateTime dt21 = DateTime.Parse(intervalTime21);
                                    int time21 = dt21.Hour * 3600 + dt21.Minute * 60 + dt21.Second;
                                    resource2.PlayTime = resource2.PlayTime + time21;
                                    transferMode = row["transferMode"].ToString();
                                    wplWriter = new StreamWriter(string.Format("{0}\\Program\\{1}.wpl", Application.StartupPath, resource2.ID));
                                    wplBuilder = new StringBuilder();
                                    wplBuilder.Append("\r\n<?wpl version='1.0'?>");
                                    wplBuilder.Append("\r\n<smil><head>");
                                    wplBuilder.Append("\r\n<meta name='Generator' content='Microsoft Windows Media Player -- 9.0.0.3354'/>");
                                    wplBuilder.Append("\r\n<author>TorraNo</author>");
                                    wplBuilder.Append("\r\n<title>视频播放列表</title>");
                                    wplBuilder.Append("\r\n</head>");
                                    wplBuilder.Append("\r\n<body><seq>");
                                    wplBuilder.AppendFormat("\r\n<media src='{0}'/>", System.Security.SecurityElement.Escape(resource.MediaPath));
                                }
                                else
                                {
                                    //插入播放时间
                                    string intervalTime21 = row["intervalTime"].ToString();
                                    DateTime dt21 = DateTime.Parse(intervalTime21);
                                    int time21 = dt21.Hour * 3600 + dt21.Minute * 60 + dt21.Second;
                                    resource2.PlayTime = resource2.PlayTime + time21;
                                    wplBuilder.AppendFormat("\r\n<media src='{0}'/>", System.Security.SecurityElement.Escape(resource.MediaPath));
                                }
                            }
                            else
                            {
                                if (wplBuilder != null)
                                {
                                    wplBuilder.Append("\r\n</seq></body>");
                                    wplBuilder.Append("\r\n</smil>");
                                    wplWriter.Write(wplBuilder);
                                    wplWriter.Close();
                                    wplBuilder = null;
                                    wplWriter = null;
                                    resource2.MediaOppositePath = resource2.ID + ".wpl";
                                    resource2.aType = areaType.VID;
                                    resource2.transferMode = row["transferMode"].ToString();//区域资源转场模式
                                    resourceList.Add(resource2);
                                    resource2 = null;
                                }
                                resource2 = new Resource();
                                resource2.areaID = 1;
                                resource2.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                                i++;
                                resource2.ID = i;
                                if (picTypeList.Contains(mediaType.ToLower()))
                                {
                                    resource2.resourceType = ReType.jpg;
                                }
                                if (mediaType.ToLower().Equals("swf"))
                                {
                                    resource2.resourceType = ReType.flash;
                                }
                                resource2.MediaOppositePath = resource2.ID + ".wpl";
                                //插入播放时间
                                string intervalTime2 = row["intervalTime"].ToString();
                                DateTime dt2 = DateTime.Parse(intervalTime2);
                                int time2 = dt2.Hour * 3600 + dt2.Minute * 60 + dt2.Second;
                                resource2.PlayTime = time2;

                                resource2.aType = areaType.VID;
                                resource2.transferMode = row["transferMode"].ToString();//区域资源转场模式
                                resourceList.Add(resource2);
                                resource2 = null;
                            }
                        }
                        if (wplBuilder != null)
                        {
                            wplBuilder.Append("\r\n</seq></body>");
                            wplBuilder.Append("\r\n</smil>");
                            wplWriter.Write(wplBuilder);
                            wplWriter.Close();
                            wplBuilder = null;
                            wplWriter = null;
                            resource2.MediaOppositePath = resource2.ID + ".wpl";
                            resource2.aType = areaType.VID;
                            resource2.transferMode = transferMode;//区域资源转场模式
                            resourceList.Add(resource2);
                            resource2 = null;
                        }
                        areaList.Add(area);
                        area = null;
                    }
                    break;
                // In mode 101 the video area takes the left 70% of the width and the top 89% of
                // the height. img1 fills the 30% strip to its right, and img3 spans the bottom
                // 11%. At 1920x1080 this is video 1344x961 at (0,0), img1 576x961 at x 1344, and
                // img3 1920x118 at y 961.
                case "101"://大模式半屏      视频      滚动字幕                       
                    if (m_MediaDataSet.Tables.Contains(m_ScheduleItem.Id.ToString() + "_vidGridControl"))//含有媒体信息Table
                    {
                        Area area = new Area();
                        area.areaID = 1;
                        area.areaTop = 0;
                        area.areaLeft = 0;
                        // 100 * 89 / 100 is integer arithmetic and gives exactly 89. It is then
                        // stored as a double percentage.
                        area.areaHeight = 100 * 89 / 100;//区域高度,版心高度等于可布设区域高度减去滚动字幕高度。
                        area.areaWidth = 100 * 70 / 100;
                        int i = 0;//区域内资源计数
                        Resource resource = new Resource();
                        Resource resource2 = null;
                        StringBuilder wplBuilder = null;
                        StreamWriter wplWriter = null;
                        string transferMode = "";
                        foreach (DataRow row in m_MediaDataSet.Tables[m_ScheduleItem.Id.ToString() + "_vidGridControl"].Rows)
                        {
                            resource.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                            string mediaType = resource.MediaPath.Substring(resource.MediaPath.LastIndexOf(".") + 1);
                            if (videoTypeList.Contains(mediaType.ToLower()))
                            {
                                if (wplBuilder == null)
                                {
                                    resource2 = new Resource();
                                    resource2.areaID = 1;
                                    resource2.resourceType = ReType.video;
                                    i++;
                                    resource2.ID = i;
                                    resource2.PlayTime = 0;
                                    //插入播放时间
                                    string intervalTime21 = row["intervalTime"].ToString();
                                    DateTime dt21 = DateTime.Parse(intervalTime21);
                                    int time21 = dt21.Hour * 3600 + dt21.Minute * 60 + dt21.Second;
                                    resource2.PlayTime = resource2.PlayTime + time21;
                                    transferMode = row["transferMode"].ToString();
                                    wplWriter = new StreamWriter(string.Format("{0}\\Program\\{1}.wpl", Application.StartupPath, resource2.ID));
                                    wplBuilder = new StringBuilder();
                                    wplBuilder.Append("\r\n<?wpl version='1.0'?>");
                                    wplBuilder.Append("\r\n<smil><head>");
                                    wplBuilder.Append("\r\n<meta name='Generator' content='Microsoft Windows Media Player -- 9.0.0.3354'/>");
                                    wplBuilder.Append("\r\n<author>TorraNo</author>");
                                    wplBuilder.Append("\r\n<title>视频播放列表</title>");
                                    wplBuilder.Append("\r\n</head>");
                                    wplBuilder.Append("\r\n<body><seq>");
                                    wplBuilder.AppendFormat("\r\n<media src='{0}'/>", System.Security.SecurityElement.Escape(resource.MediaPath));
                                }
                                else
                                {
                                    //插入播放时间
                                    string intervalTime21 = row["intervalTime"].ToString();
                                    DateTime dt21 = DateTime.Parse(intervalTime21);
                                    int time21 = dt21.Hour * 3600 + dt21.Minute * 60 + dt21.Second;
                                    resource2.PlayTime = resource2.PlayTime + time21;
                                    wplBuilder.AppendFormat("\r\n<media src='{0}'/>", System.Security.SecurityElement.Escape(resource.MediaPath));
                                }
                            }
                            else
                            {
                                if (wplBuilder != null)
                                {
                                    wplBuilder.Append("\r\n</seq></body>");
                                    wplBuilder.Append("\r\n</smil>");
                                    wplWriter.Write(wplBuilder);
                                    wplWriter.Close();
                                    wplBuilder = null;
                                    wplWriter = null;
                                    resource2.MediaOppositePath = resource2.ID + ".wpl";
                                    resource2.aType = areaType.VID;
                                    resource2.transferMode = row["transferMode"].ToString();//区域资源转场模式
                                    resourceList.Add(resource2);
                                    resource2 = null;
                                }
                                resource2 = new Resource();
                                resource2.areaID = 1;
                                resource2.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                                i++;
                                resource2.ID = i;
                                if (picTypeList.Contains(mediaType.ToLower()))
                                {
                                    resource2.resourceType = ReType.jpg;
                                }
                                if (mediaType.ToLower().Equals("swf"))
                                {
                                    resource2.resourceType = ReType.flash;
                                }
                                resource2.MediaOppositePath = resource2.ID + ".wpl";
                                //插入播放时间
                                string intervalTime2 = row["intervalTime"].ToString();
                                DateTime dt2 = DateTime.Parse(intervalTime2);
                                int time2 = dt2.Hour * 3600 + dt2.Minute * 60 + dt2.Second;
                                resource2.PlayTime = time2;

                                resource2.aType = areaType.VID;
                                resource2.transferMode = row["transferMode"].ToString();//区域资源转场模式
                                resourceList.Add(resource2);
                                resource2 = null;
                            }
                        }
                        if (wplBuilder != null)
                        {
                            wplBuilder.Append("\r\n</seq></body>");
                            wplBuilder.Append("\r\n</smil>");
                            wplWriter.Write(wplBuilder);
                            wplWriter.Close();
                            wplBuilder = null;
                            wplWriter = null;
                            resource2.MediaOppositePath = resource2.ID + ".wpl";
                            resource2.aType = areaType.VID;
                            resource2.transferMode = transferMode;//区域资源转场模式
                            resourceList.Add(resource2);
                            resource2 = null;
                        }
                        areaList.Add(area);
                        area = null;
                    }
                    // The image-only tables use a simpler loop. Each row is one Resource forced to
                    // ReType.jpg whatever its extension, with no grouping and no playlist file.
                    if (m_MediaDataSet.Tables.Contains(m_ScheduleItem.Id.ToString() + "_img1GridControl"))//含有媒体信息Table
                    {
                        Area area = new Area();
                        area.areaID = 2;
                        area.areaTop = 0;
                        area.areaLeft = 100 * 70 / 100;
                        area.areaHeight = 100 * 89 / 100;
                        area.areaWidth = 100 * 30 / 100;
                        int i = 0;//区域内资源计数
                        // IDs restart at 1 for this area. That is safe because element ids and
                        // script names also carry the areaID, for example Area2_ImgObj1.
                        foreach (DataRow row in m_MediaDataSet.Tables[m_ScheduleItem.Id.ToString() + "_img1GridControl"].Rows)
                        {
                            Resource resource2 = new Resource();
                            i++;
                            resource2.ID = i;
                            resource2.areaID = 2;
                            resource2.resourceType = ReType.jpg;
                            resource2.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                            resource2.MediaOppositePath = resource2.ID + resource2.MediaPath.Substring(resource2.MediaPath.LastIndexOf(".") + 1);
                            //插入播放时间
                            string intervalTime2 = row["intervalTime"].ToString();
                            DateTime dt2 = DateTime.Parse(intervalTime2);
                            int time2 = dt2.Hour * 3600 + dt2.Minute * 60 + dt2.Second;
                            resource2.PlayTime = time2;

                            resource2.aType = areaType.IMG;
                            resource2.transferMode = row["transferMode"].ToString();//区域资源转场模式
                            resourceList.Add(resource2);
                            resource2 = null;
                        }
                        areaList.Add(area);
                        area = null;
                    }
                    // Rows of img3 get no transferMode, so it stays null and TransferMode turns it
                    // into the default reveal filter.
                    if (m_MediaDataSet.Tables.Contains(m_ScheduleItem.Id.ToString() + "_img3GridControl"))//含有媒体信息Table区域4(1,2以外的竖屏区域)
                    {
                        Area area = new Area();
                        area.areaID = 4;
                        area.areaTop = 100 * 89 / 100;
                        area.areaLeft = 0;
                        area.areaHeight = 100 * 11 / 100;
                        area.areaWidth = 100 * 100 / 100;

                        int i = 0;//区域内资源计数
                        foreach (DataRow row in m_MediaDataSet.Tables[m_ScheduleItem.Id.ToString() + "_img3GridControl"].Rows)
                        {
                            Resource resource2 = new Resource();
                            i++;
                            resource2.ID = i;
                            resource2.areaID = 4;
                            resource2.resourceType = ReType.jpg;
                            resource2.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                            resource2.MediaOppositePath = resource2.ID + resource2.MediaPath.Substring(resource2.MediaPath.LastIndexOf(".") + 1);
                            //插入播放时间
                            string intervalTime2 = row["intervalTime"].ToString();
                            DateTime dt2 = DateTime.Parse(intervalTime2);
                            int time2 = dt2.Hour * 3600 + dt2.Minute * 60 + dt2.Second;
                            resource2.PlayTime = time2;

                            resource2.aType = areaType.BOT;
                            resourceList.Add(resource2);
                            resource2 = null;
                        }
                        areaList.Add(area);
                        area = null;
                    }
                    break;
                // Mode 201 stacks four full-width bands from top to bottom: img2, video, img1 and
                // img3. In a 1080x1920 portrait page that is img2 0 to 180 px, video from 180 with
                // height 808, img1 from 988 with height 807, and img3 from 1793 with height 124.
                case "201"://小模式半屏       视频      滚动字幕                       
                    if (m_MediaDataSet.Tables.Contains(m_ScheduleItem.Id.ToString() + "_vidGridControl"))//含有媒体信息Table
                    {
                        Area area = new Area();
                        area.areaID = 1;
                        // 9.38 is a double, so the percentage keeps its fraction. 1920 * 9.38 /
                        // 100 = 180.096, which the cast later truncates to 180.
                        area.areaTop = 100 * 9.38 / 100;
                        area.areaLeft = 0;
                        // The video band height is 52.09 - 10 = 42.09 percent, so at a height of
                        // 1920 that is 808 px.
                        area.areaHeight = 100 * 52.09 / 100 - 100 * 10 / 100;
                        area.areaWidth = 100 * 100 / 100;
                        int i = 0;//区域内资源计数
                        Resource resource = new Resource();
                        Resource resource2 = null;
                        StringBuilder wplBuilder = null;
                        StreamWriter wplWriter = null;
                        string transferMode = "";//区域资源转场模式
                        foreach (DataRow row in m_MediaDataSet.Tables[m_ScheduleItem.Id.ToString() + "_vidGridControl"].Rows)
                        {
                            resource.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                            string mediaType = resource.MediaPath.Substring(resource.MediaPath.LastIndexOf(".") + 1);
                            if (videoTypeList.Contains(mediaType.ToLower()))
                            {
                                if (wplBuilder == null)
                                {
                                    resource2 = new Resource();
                                    resource2.areaID = 1;
                                    resource2.resourceType = ReType.video;
                                    i++;
                                    resource2.ID = i;
                                    resource2.PlayTime = 0;
                                    //插入播放时间
                                    string intervalTime21 = row["intervalTime"].ToString();
                                    DateTime dt21 = DateTime.Parse(intervalTime21);
                                    int time21 = dt21.Hour * 3600 + dt21.Minute * 60 + dt21.Second;
                                    resource2.PlayTime = resource2.PlayTime + time21;
                                    transferMode = row["transferMode"].ToString();
                                    wplWriter = new StreamWriter(string.Format("{0}\\Program\\{1}.wpl", Application.StartupPath, resource2.ID));
                                    wplBuilder = new StringBuilder();
                                    wplBuilder.Append("\r\n<?wpl version='1.0'?>");
                                    wplBuilder.Append("\r\n<smil><head>");
                                    wplBuilder.Append("\r\n<meta name='Generator' content='Microsoft Windows Media Player -- 9.0.0.3354'/>");
                                    wplBuilder.Append("\r\n<author>TorraNo</author>");
                                    wplBuilder.Append("\r\n<title>视频播放列表</title>");
                                    wplBuilder.Append("\r\n</head>");
                                    wplBuilder.Append("\r\n<body><seq>");
                                    wplBuilder.AppendFormat("\r\n<media src='{0}'/>", System.Security.SecurityElement.Escape(resource.MediaPath));
                                }
                                else
                                {
                                    //插入播放时间
                                    string intervalTime21 = row["intervalTime"].ToString();
                                    DateTime dt21 = DateTime.Parse(intervalTime21);
                                    int time21 = dt21.Hour * 3600 + dt21.Minute * 60 + dt21.Second;
                                    resource2.PlayTime = resource2.PlayTime + time21;
                                    wplBuilder.AppendFormat("\r\n<media src='{0}'/>", System.Security.SecurityElement.Escape(resource.MediaPath));
                                }
                            }
                            else
                            {
                                if (wplBuilder != null)
                                {
                                    wplBuilder.Append("\r\n</seq></body>");
                                    wplBuilder.Append("\r\n</smil>");
                                    wplWriter.Write(wplBuilder);
                                    wplWriter.Close();
                                    wplBuilder = null;
                                    wplWriter = null;
                                    resource2.MediaOppositePath = resource2.ID + ".wpl";
                                    resource2.aType = areaType.VID;
                                    resource2.transferMode = row["transferMode"].ToString();//区域资源转场模式
                                    resourceList.Add(resource2);
                                    resource2 = null;
                                }
                                resource2 = new Resource();
                                resource2.areaID = 1;
                                resource2.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                                i++;
                                resource2.ID = i;
                                if (picTypeList.Contains(mediaType.ToLower()))
                                {
                                    resource2.resourceType = ReType.jpg;
                                }
                                if (mediaType.ToLower().Equals("swf"))
                                {
                                    resource2.resourceType = ReType.flash;
                                }
                                resource2.MediaOppositePath = resource2.ID + ".wpl";
                                //插入播放时间
                                string intervalTime2 = row["intervalTime"].ToString();
                                DateTime dt2 = DateTime.Parse(intervalTime2);
                                int time2 = dt2.Hour * 3600 + dt2.Minute * 60 + dt2.Second;
                                resource2.PlayTime = time2;

                                resource2.aType = areaType.VID;
                                resource2.transferMode = row["transferMode"].ToString();//区域资源转场模式
                                resourceList.Add(resource2);
                                resource2 = null;
                            }
                        }
                        if (wplBuilder != null)
                        {
                            wplBuilder.Append("\r\n</seq></body>");
                            wplBuilder.Append("\r\n</smil>");
                            wplWriter.Write(wplBuilder);
                            wplWriter.Close();
                            wplBuilder = null;
                            wplWriter = null;
                            resource2.MediaOppositePath = resource2.ID + ".wpl";
                            resource2.aType = areaType.VID;
                            resource2.transferMode = transferMode;//区域资源转场模式
                            resourceList.Add(resource2);
                            resource2 = null;
                        }
                        areaList.Add(area);
                        area = null;
                    }
                    if (m_MediaDataSet.Tables.Contains(m_ScheduleItem.Id.ToString() + "_img1GridControl"))//含有媒体信息Table
                    {
                        Area area = new Area();
                        area.areaID = 2;
                        // img1 starts at 51.46% and is 42.08% high, so at a height of 1920 it
                        // spans 988 to 1795 px.
                        area.areaTop = 100 * 51.46 / 100;
                        area.areaLeft = 0;
                        area.areaHeight = 100 * 42.08 / 100;
                        area.areaWidth = 100 * 100 / 100;
                        int i = 0;//区域内资源计数
                        foreach (DataRow row in m_MediaDataSet.Tables[m_ScheduleItem.Id.ToString() + "_img1GridControl"].Rows)
                        {
                            Resource resource2 = new Resource();
                            i++;
                            resource2.ID = i;
                            resource2.areaID = 2;
                            resource2.resourceType = ReType.jpg;
                            resource2.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                            resource2.MediaOppositePath = resource2.ID + resource2.MediaPath.Substring(resource2.MediaPath.LastIndexOf(".") + 1);
                            //插入播放时间
                            string intervalTime2 = row["intervalTime"].ToString();
                            DateTime dt2 = DateTime.Parse(intervalTime2);
                            int time2 = dt2.Hour * 3600 + dt2.Minute * 60 + dt2.Second;
                            resource2.PlayTime = time2;

                            resource2.aType = areaType.IMG;
                            resource2.transferMode = row["transferMode"].ToString();//区域资源转场模式
                            resourceList.Add(resource2);
                            resource2 = null;
                        }
                        areaList.Add(area);
                        area = null;
                    }
                    // The img2 band sits at the very top, 9.38% high, and its items are tagged
                    // TOP. Like img3 rows, its rows carry no transferMode.
                    if (m_MediaDataSet.Tables.Contains(m_ScheduleItem.Id.ToString() + "_img2GridControl"))//含有媒体信息Table
                    {
                        Area area = new Area();
                        area.areaID = 3;
                        area.areaTop = 0;
                        area.areaLeft = 0;
                        area.areaHeight = 100 * 9.38 / 100;
                        area.areaWidth = 100 * 100 / 100;
                        int i = 0;//区域内资源计数
                        foreach (DataRow row in m_MediaDataSet.Tables[m_ScheduleItem.Id.ToString() + "_img2GridControl"].Rows)
                        {
                            Resource resource2 = new Resource();
                            i++;
                            resource2.ID = i;
                            resource2.areaID = 3;
                            resource2.resourceType = ReType.jpg;
                            resource2.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                            resource2.MediaOppositePath = resource2.ID + resource2.MediaPath.Substring(resource2.MediaPath.LastIndexOf(".") + 1);
                            //插入播放时间
                            string intervalTime2 = row["intervalTime"].ToString();
                            DateTime dt2 = DateTime.Parse(intervalTime2);
                            int time2 = dt2.Hour * 3600 + dt2.Minute * 60 + dt2.Second;
                            resource2.PlayTime = time2;
                            resource2.aType = areaType.TOP;
                            resourceList.Add(resource2);
                            resource2 = null;
                        }
                        areaList.Add(area);
                        area = null;
                    }
                    // The img3 band starts at 93.4% and is 6.46% high, so at a height of 1920 it
                    // is 124 px from y 1793.
                    if (m_MediaDataSet.Tables.Contains(m_ScheduleItem.Id.ToString() + "_img3GridControl"))//含有媒体信息Table区域4(1,2以外的竖屏区域)
                    {
                        Area area = new Area();
                        area.areaID = 4;
                        area.areaTop = 100 * 93.4 / 100;
                        area.areaLeft = 0;
                        area.areaHeight = 100 * 6.46 / 100;
                        area.areaWidth = 100 * 100 / 100;

                        int i = 0;//区域内资源计数
                        foreach (DataRow row in m_MediaDataSet.Tables[m_ScheduleItem.Id.ToString() + "_img3GridControl"].Rows)
                        {
                            Resource resource2 = new Resource();
                            i++;
                            resource2.ID = i;
                            resource2.areaID = 4;
                            resource2.resourceType = ReType.jpg;
                            resource2.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                            resource2.MediaOppositePath = resource2.ID + resource2.MediaPath.Substring(resource2.MediaPath.LastIndexOf(".") + 1);
                            //插入播放时间
                            string intervalTime2 = row["intervalTime"].ToString();
                            DateTime dt2 = DateTime.Parse(intervalTime2);
                            int time2 = dt2.Hour * 3600 + dt2.Minute * 60 + dt2.Second;
                            resource2.PlayTime = time2;

                            resource2.aType = areaType.BOT;
                            resourceList.Add(resource2);
                            resource2 = null;
                        }
                        areaList.Add(area);
                        area = null;
                    }
                    break;
                // Mode 102 mirrors 101 horizontally: the video sits on the right 70% and img1 on
                // the left 30%. img3 is again the bottom 11% band.
                case "102"://大模式竖屏滚动字幕       视频                           
                    if (m_MediaDataSet.Tables.Contains(m_ScheduleItem.Id.ToString() + "_vidGridControl"))//含有媒体信息Table
                    {
                        Area area = new Area();
                        area.areaID = 1;
                        area.areaTop = 0;
                        // Left offset 30, so at a width of 1920 the video starts at x 576 and is
                        // 1344 px wide.
                        area.areaLeft = 100 * 30 / 100;
                        area.areaHeight = 100 * 89 / 100;
                        area.areaWidth = 100 * 70 / 100;
                        int i = 0;//区域内资源计数
                        Resource resource = new Resource();
                        Resource resource2 = null;
                        StringBuilder wplBuilder = null;
                        StreamWriter wplWriter = null;
                        string transferMode = "";
                        foreach (DataRow row in m_MediaDataSet.Tables[m_ScheduleItem.Id.ToString() + "_vidGridControl"].Rows)
                        {
                            resource.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                            string mediaType = resource.MediaPath.Substring(resource.MediaPath.LastIndexOf(".") + 1);
                            if (videoTypeList.Contains(mediaType.ToLower()))
                            {
                                if (wplBuilder == null)
                                {
                                    resource2 = new Resource();
                                    resource2.areaID = 1;
                                    resource2.resourceType = ReType.video;
                                    i++;
                                    resource2.ID = i;
                                    resource2.PlayTime = 0;
                                    //插入播放时间
                                    string intervalTime21 = row["intervalTime"].ToString();
                                    DateTime dt21 = DateTime.Parse(intervalTime21);
                                    int time21 = dt21.Hour * 3600 + dt21.Minute * 60 + dt21.Second;
                                    resource2.PlayTime = resource2.PlayTime + time21;
                                    transferMode = row["transferMode"].ToString();
                                    wplWriter = new StreamWriter(string.Format("{0}\\Program\\{1}.wpl", Application.StartupPath, resource2.ID));
                                    wplBuilder = new StringBuilder();
                                    wplBuilder.Append("\r\n<?wpl version='1.0'?>");
                                    wplBuilder.Append("\r\n<smil><head>");
                                    wplBuilder.Append("\r\n<meta name='Generator' content='Microsoft Windows Media Player -- 9.0.0.3354'/>");
                                    wplBuilder.Append("\r\n<author>TorraNo</author>");
                                    wplBuilder.Append("\r\n<title>视频播放列表</title>");
                                    wplBuilder.Append("\r\n</head>");
                                    wplBuilder.Append("\r\n<body><seq>");
                                    wplBuilder.AppendFormat("\r\n<media src='{0}'/>", System.Security.SecurityElement.Escape(resource.MediaPath));
                                }
                                else
                                {
                                    //插入播放时间
                                    string intervalTime21 = row["intervalTime"].ToString();
                                    DateTime dt21 = DateTime.Parse(intervalTime21);
                                    int time21 = dt21.Hour * 3600 + dt21.Minute * 60 + dt21.Second;
                                    resource2.PlayTime = resource2.PlayTime + time21;
                                    wplBuilder.AppendFormat("\r\n<media src='{0}'/>", System.Security.SecurityElement.Escape(resource.MediaPath));
                                }
                            }
                            else
                            {
                                if (wplBuilder != null)
                                {
                                    wplBuilder.Append("\r\n</seq></body>");
                                    wplBuilder.Append("\r\n</smil>");
                                    wplWriter.Write(wplBuilder);
                                    wplWriter.Close();
                                    wplBuilder = null;
                                    wplWriter = null;
                                    resource2.MediaOppositePath = resource2.ID + ".wpl";
                                    resource2.aType = areaType.VID;
                                    resource2.transferMode = row["transferMode"].ToString();//区域资源转场模式
                                    resourceList.Add(resource2);
                                    resource2 = null;
                                }

                                resource2 = new Resource();
                                resource2.areaID = 1;
                                resource2.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                                i++;
                                resource2.ID = i;
                                if (picTypeList.Contains(mediaType.ToLower()))
                                {
                                    resource2.resourceType = ReType.jpg;
                                }
                                if (mediaType.ToLower().Equals("swf"))
                                {
                                    resource2.resourceType = ReType.flash;
                                }
                                resource2.MediaOppositePath = resource2.ID + ".wpl";
                                //插入播放时间
                                string intervalTime2 = row["intervalTime"].ToString();
                                DateTime dt2 = DateTime.Parse(intervalTime2);
                                int time2 = dt2.Hour * 3600 + dt2.Minute * 60 + dt2.Second;
                                resource2.PlayTime = time2;

                                resource2.aType = areaType.VID;
                                resource2.transferMode = row["transferMode"].ToString();//区域资源转场模式
                                resourceList.Add(resource2);
                                resource2 = null;
                            }
                        }
                        if (wplBuilder != null)
                        {
                            wplBuilder.Append("\r\n</seq></body>");
                            wplBuilder.Append("\r\n</smil>");
                            wplWriter.Write(wplBuilder);
                            wplWriter.Close();
                            wplBuilder = null;
                            wplWriter = null;
                            resource2.MediaOppositePath = resource2.ID + ".wpl";
                            resource2.aType = areaType.VID;
                            resource2.transferMode = transferMode;//区域资源转场模式
                            resourceList.Add(resource2);
                            resource2 = null;
                        }
                        areaList.Add(area);
                        area = null;
                    }
                    // In this mode img1 starts at x 0 and is 30% wide, beside the video area to
                    // its right.
                    if (m_MediaDataSet.Tables.Contains(m_ScheduleItem.Id.ToString() + "_img1GridControl"))//含有媒体信息Table
                    {
                        Area area = new Area();
                        area.areaID = 2;
                        area.areaTop = 0;
                        area.areaLeft = 0;
                        area.areaHeight = 100 * 89 / 100;
                        area.areaWidth = 100 * 30 / 100;
                        int i = 0;//区域内资源计数
                        foreach (DataRow row in m_MediaDataSet.Tables[m_ScheduleItem.Id.ToString() + "_img1GridControl"].Rows)
                        {
                            Resource resource2 = new Resource();
                            i++;
                            resource2.ID = i;
                            resource2.areaID = 2;
                            resource2.resourceType = ReType.jpg;
                            resource2.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                            resource2.MediaOppositePath = resource2.ID + resource2.MediaPath.Substring(resource2.MediaPath.LastIndexOf(".") + 1);
                            //插入播放时间
                            string intervalTime2 = row["intervalTime"].ToString();
                            DateTime dt2 = DateTime.Parse(intervalTime2);
                            int time2 = dt2.Hour * 3600 + dt2.Minute * 60 + dt2.Second;
                            resource2.PlayTime = time2;

                            resource2.aType = areaType.IMG;
                            resource2.transferMode = row["transferMode"].ToString();//区域资源转场模式
                            resourceList.Add(resource2);
                            resource2 = null;
                        }
                        areaList.Add(area);
                        area = null;
                    }
                    if (m_MediaDataSet.Tables.Contains(m_ScheduleItem.Id.ToString() + "_img3GridControl"))//含有媒体信息Table区域4(1,2以外的竖屏区域)
                    {
                        Area area = new Area();
                        area.areaID = 4;
                        area.areaTop = 100 * 89 / 100;
                        area.areaLeft = 0;
                        area.areaHeight = 100 * 11 / 100;
                        area.areaWidth = 100 * 100 / 100;

                        int i = 0;//区域内资源计数
                        foreach (DataRow row in m_MediaDataSet.Tables[m_ScheduleItem.Id.ToString() + "_img3GridControl"].Rows)
                        {
                            Resource resource2 = new Resource();
                            i++;
                            resource2.ID = i;
                            resource2.areaID = 4;
                            resource2.resourceType = ReType.jpg;
                            resource2.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                            resource2.MediaOppositePath = resource2.ID + resource2.MediaPath.Substring(resource2.MediaPath.LastIndexOf(".") + 1);
                            //插入播放时间
                            string intervalTime2 = row["intervalTime"].ToString();
                            DateTime dt2 = DateTime.Parse(intervalTime2);
                            int time2 = dt2.Hour * 3600 + dt2.Minute * 60 + dt2.Second;
                            resource2.PlayTime = time2;

                            resource2.aType = areaType.BOT;
                            resourceList.Add(resource2);
                            resource2 = null;
                        }
                        areaList.Add(area);
                        area = null;
                    }
                    break;

                // Mode 202 uses the four-band stack of 201 with video and img1 swapped: img1 lies
                // directly under the top band, and the video sits above the bottom band.
                case "202":
                    if (m_MediaDataSet.Tables.Contains(m_ScheduleItem.Id.ToString() + "_vidGridControl"))//含有媒体信息Table
                    {
                        Area area = new Area();
                        area.areaID = 1;
                        // Video starts at 51.44% and is 42.1% high, so at a height of 1920 it
                        // spans 987 to 1795 px.
                        area.areaTop = 100 * 51.44 / 100;
                        area.areaLeft = 0;
                        area.areaHeight = 100 * 42.1 / 100;
                        area.areaWidth = 100 * 100 / 100;
                        int i = 0;//区域内资源计数
                        Resource resource = new Resource();
                        Resource resource2 = null;
                        StringBuilder wplBuilder = null;
                        StreamWriter wplWriter = null;
                        string transferMode = "";
                        foreach (DataRow row in m_MediaDataSet.Tables[m_ScheduleItem.Id.ToString() + "_vidGridControl"].Rows)
                        {
                            resource.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                            string mediaType = resource.MediaPath.Substring(resource.MediaPath.LastIndexOf(".") + 1);
                            if (videoTypeList.Contains(mediaType.ToLower()))
                            {
                                if (wplBuilder == null)
                                {
                                    resource2 = new Resource();
                                    resource2.areaID = 1;
                                    resource2.resourceType = ReType.video;
                                    i++;
                                    resource2.ID = i;
                                    resource2.PlayTime = 0;
                                    //插入播放时间
                                    string intervalTime21 = row["intervalTime"].ToString();
                                    DateTime dt21 = DateTime.Parse(intervalTime21);
                                    int time21 = dt21.Hour * 3600 + dt21.Minute * 60 + dt21.Second;
                                    resource2.PlayTime = resource2.PlayTime + time21;
                                    transferMode = row["transferMode"].ToString();
                                    wplWriter = new StreamWriter(string.Format("{0}\\Program\\{1}.wpl", Application.StartupPath, resource2.ID));
                                    wplBuilder = new StringBuilder();
                                    wplBuilder.Append("\r\n<?wpl version='1.0'?>");
                                    wplBuilder.Append("\r\n<smil><head>");
                                    wplBuilder.Append("\r\n<meta name='Generator' content='Microsoft Windows Media Player -- 9.0.0.3354'/>");
                                    wplBuilder.Append("\r\n<author>TorraNo</author>");
                                    wplBuilder.Append("\r\n<title>视频播放列表</title>");
                                    wplBuilder.Append("\r\n</head>");
                                    wplBuilder.Append("\r\n<body><seq>");
                                    wplBuilder.AppendFormat("\r\n<media src='{0}'/>", System.Security.SecurityElement.Escape(resource.MediaPath));
                                }
                                else
                                {
                                    //插入播放时间
                                    string intervalTime21 = row["intervalTime"].ToString();
                                    DateTime dt21 = DateTime.Parse(intervalTime21);
                                    int time21 = dt21.Hour * 3600 + dt21.Minute * 60 + dt21.Second;
                                    resource2.PlayTime = resource2.PlayTime + time21;
                                    wplBuilder.AppendFormat("\r\n<media src='{0}'/>", System.Security.SecurityElement.Escape(resource.MediaPath));
                                }
                            }
                            else
                            {
                                if (wplBuilder != null)
                                {
                                    wplBuilder.Append("\r\n</seq></body>");
                                    wplBuilder.Append("\r\n</smil>");
                                    wplWriter.Write(wplBuilder);
                                    wplWriter.Close();
                                    wplBuilder = null;
                                    wplWriter = null;
                                    resource2.MediaOppositePath = resource2.ID + ".wpl";
                                    resource2.aType = areaType.VID;
                                    resource2.transferMode = row["transferMode"].ToString();//区域资源转场模式
                                    resourceList.Add(resource2);
                                    resource2 = null;
                                }
                                resource2 = new Resource();
                                resource2.areaID = 1;
                                resource2.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                                i++;
                                resource2.ID = i;
                                if (picTypeList.Contains(mediaType.ToLower()))
                                {
                                    resource2.resourceType = ReType.jpg;
                                }
                                if (mediaType.ToLower().Equals("swf"))
                                {
                                    resource2.resourceType = ReType.flash;
                                }
                                resource2.MediaOppositePath = resource2.ID + ".wpl";
                                //插入播放时间
                                string intervalTime2 = row["intervalTime"].ToString();
                                DateTime dt2 = DateTime.Parse(intervalTime2);
                                int time2 = dt2.Hour * 3600 + dt2.Minute * 60 + dt2.Second;
                                resource2.PlayTime = time2;

                                resource2.aType = areaType.VID;
                                resource2.transferMode = row["transferMode"].ToString();//区域资源转场模式
                                resourceList.Add(resource2);
                                resource2 = null;
                            }
                        }
                        if (wplBuilder != null)
                        {
                            wplBuilder.Append("\r\n</seq></body>");
                            wplBuilder.Append("\r\n</smil>");
                            wplWriter.Write(wplBuilder);
                            wplWriter.Close();
                            wplBuilder = null;
                            wplWriter = null;
                            resource2.MediaOppositePath = resource2.ID + ".wpl";
                            resource2.aType = areaType.VID;
                            resource2.transferMode = transferMode;//区域资源转场模式
                            resourceList.Add(resource2);
                            resource2 = null;
                        }
                        areaList.Add(area);
                        area = null;
                    }
                    // img1 takes the slot that holds the video in mode 201: from 9.38%, 42.08%
                    // high.
                    if (m_MediaDataSet.Tables.Contains(m_ScheduleItem.Id.ToString() + "_img1GridControl"))//含有媒体信息Table
                    {
                        Area area = new Area();
                        area.areaID = 2;
                        area.areaTop = 100 * 9.38 / 100;
                        area.areaLeft = 0;
                        area.areaHeight = 100 * 42.08 / 100;
                        area.areaWidth = 100 * 100 / 100;
                        int i = 0;//区域内资源计数
                        foreach (DataRow row in m_MediaDataSet.Tables[m_ScheduleItem.Id.ToString() + "_img1GridControl"].Rows)
                        {
                            Resource resource2 = new Resource();
                            i++;
                            resource2.ID = i;
                            resource2.areaID = 2;
                            resource2.resourceType = ReType.jpg;
                            resource2.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                            resource2.MediaOppositePath = resource2.ID + resource2.MediaPath.Substring(resource2.MediaPath.LastIndexOf(".") + 1);
                            //插入播放时间
                            string intervalTime2 = row["intervalTime"].ToString();
                            DateTime dt2 = DateTime.Parse(intervalTime2);
                            int time2 = dt2.Hour * 3600 + dt2.Minute * 60 + dt2.Second;
                            resource2.PlayTime = time2;

                            resource2.aType = areaType.IMG;
                            resource2.transferMode = row["transferMode"].ToString();//区域资源转场模式
                            resourceList.Add(resource2);
                            resource2 = null;
                        }
                        areaList.Add(area);
                        area = null;
                    }
                    if (m_MediaDataSet.Tables.Contains(m_ScheduleItem.Id.ToString() + "_img2GridControl"))//含有媒体信息Table
                    {
                        Area area = new Area();
                        area.areaID = 3;
                        area.areaTop = 0;
                        area.areaLeft = 0;
                        area.areaHeight = 100 * 9.38 / 100;
                        area.areaWidth = 100 * 100 / 100;
                        int i = 0;//区域内资源计数
                        foreach (DataRow row in m_MediaDataSet.Tables[m_ScheduleItem.Id.ToString() + "_img2GridControl"].Rows)
                        {
                            Resource resource2 = new Resource();
                            i++;
                            resource2.ID = i;
                            resource2.areaID = 3;
                            resource2.resourceType = ReType.jpg;
                            resource2.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                            resource2.MediaOppositePath = resource2.ID + resource2.MediaPath.Substring(resource2.MediaPath.LastIndexOf(".") + 1);
                            //插入播放时间
                            string intervalTime2 = row["intervalTime"].ToString();
                            DateTime dt2 = DateTime.Parse(intervalTime2);
                            int time2 = dt2.Hour * 3600 + dt2.Minute * 60 + dt2.Second;
                            resource2.PlayTime = time2;
                            resource2.aType = areaType.TOP;
                            resourceList.Add(resource2);
                            resource2 = null;
                        }
                        areaList.Add(area);
                        area = null;
                    }
                    if (m_MediaDataSet.Tables.Contains(m_ScheduleItem.Id.ToString() + "_img3GridControl"))//含有媒体信息Table区域4(1,2以外的竖屏区域)
                    {
                        Area area = new Area();
                        area.areaID = 4;
                        area.areaTop = 100 * 93.4 / 100;
                        area.areaLeft = 0;
                        area.areaHeight = 100 * 6.46 / 100;
                        area.areaWidth = 100 * 100 / 100;

                        int i = 0;//区域内资源计数
                        foreach (DataRow row in m_MediaDataSet.Tables[m_ScheduleItem.Id.ToString() + "_img3GridControl"].Rows)
                        {
                            Resource resource2 = new Resource();
                            i++;
                            resource2.ID = i;
                            resource2.areaID = 4;
                            resource2.resourceType = ReType.jpg;
                            resource2.MediaPath = row["imageFileFull"].ToString().Replace("\\", "/");
                            resource2.MediaOppositePath = resource2.ID + resource2.MediaPath.Substring(resource2.MediaPath.LastIndexOf(".") + 1);
                            //插入播放时间
                            string intervalTime2 = row["intervalTime"].ToString();
                            DateTime dt2 = DateTime.Parse(intervalTime2);
                            int time2 = dt2.Hour * 3600 + dt2.Minute * 60 + dt2.Second;
                            resource2.PlayTime = time2;

                            resource2.aType = areaType.BOT;
                            resourceList.Add(resource2);
                            resource2 = null;
                        }
                        areaList.Add(area);
                        area = null;
                    }
                    break;

            }
            // Only the page writing is guarded. Any exception here is caught and dropped, and
            // PreviewProgram then loads whatever output.html contains.
            try
            {
                //功能描述： 根据节目的媒体类型，生成网页文件
                StreamWriter fileWriter = new StreamWriter(string.Format("{0}\\Program\\output.html", Application.StartupPath));
                StringBuilder PlayListBuilder = new StringBuilder();
                // The X-UA-Compatible meta picks the document mode of the WebBrowser control's
                // engine. The page relies on that engine for the filter styles and the MARQUEE
                // element used below.
                PlayListBuilder.Append("<HEAD><META content=\"IE=5.0000\"http-equiv=\"X-UA-Compatible\">");
                PlayListBuilder.Append("\r\n<META content=\"blendTrans(Duration=1.0)\" http-equiv=Page-Enter>");
                PlayListBuilder.Append("\r\n<META content=\"text/html; charset=utf-8\" http-equiv=Content-Type>");
                PlayListBuilder.Append("\r\n<META name=GENERATOR content=\"MSHTML 8.00.6001.18975\">");
                // A window.onerror handler that returns true suppresses script error reports, so
                // an error in one area's script raises no dialog in the preview.
                PlayListBuilder.Append("\r\n<SCRIPT type=text/javascript>window.onerror = function(){return true;}</SCRIPT>");
                // The script paths are relative to output.html, so they resolve under the Program
                // folder.
                PlayListBuilder.Append("\r\n<SCRIPT id=jquery type=text/javascript src=\"js/jquery.js\"></SCRIPT>");
                PlayListBuilder.Append("\r\n<SCRIPT id=jquery.marquee type=text/javascript src=\"js/jquery.marquee.js\"></SCRIPT>");
                // Overflow is hidden at 25%, at default fit, and at 50% in landscape. In the other
                // cases the body's scroll setting applies and the page can be scrolled.
                if (QuearterRadioButton.Checked || (halfRadioButton.Checked && h < w) || defaultRadioButton.Checked)
                {
                    PlayListBuilder.Append("\r\n<style>BODY{ border:0px; overflow:hidden; }</style>");
                }
                PlayListBuilder.Append("\r\n<SCRIPT id=marqueeScript>");
                PlayListBuilder.Append("\r\n    jQuery(function($){");
                PlayListBuilder.Append("\r\n        $(\".optimizeMarquee\").marquee();");
                PlayListBuilder.Append("\r\n    });");
                PlayListBuilder.Append("\r\n</SCRIPT>");
                PlayListBuilder.Append("\r\n</HEAD>");
                // The body is fixed at 2000x2000 px on black, so areas are placed against a
                // constant canvas whatever the zoom.
                PlayListBuilder.Append("\r\n<BODY scroll='yes' style=\"MARGIN-TOP: 0px;background-color: #000000; WIDTH: 2000px; HEIGHT: 2000px; MARGIN-LEFT: 0px\"");
                PlayListBuilder.Append(">");
                // For each area the page gets a positioned P container, an inner DIV holding one
                // hidden element per item, and a script block with that area's own playlist and
                // functions. The Area{n} prefix keeps these apart.
                foreach (Area Area in areaList.ToArray())
                {
                    // Counts video objects in this area. It works together with max, which is the
                    // 1-based position of the current item.
                    int videoCount = 0;
                    // The percentages are converted to pixels and truncated by the int cast. For
                    // example, 89% of 1080 is 961.2, which becomes 961.
                    int areaTop = (int)(h * Area.areaTop / 100);
                    int areaLeft = (int)(w * Area.areaLeft / 100);
                    int areaWidth = (int)(w * Area.areaWidth / 100);
                    int areaHeight = (int)(h * Area.areaHeight / 100);
                    // The P sets the area rectangle. The same pixel values are also passed to the
                    // script as Px, Py, Pw and Ph.
                    PlayListBuilder.AppendFormat("\r\n<P id=Area{0}Playlist style=\"POSITION: absolute; TOP: {1}px; LEFT: {2}px; WIDTH: {3}px; HEIGHT: {4}px;\">",
                        Area.areaID, areaTop, areaLeft, areaWidth, areaHeight);
                    // The DIV carries a transition filter so the script can replace it with the
                    // item's own transition before swapping images. OVERFLOW hidden clips items to
                    // the area.
                    PlayListBuilder.AppendFormat("\r\n<DIV id=Area{0}_Items style=\"POSITION: absolute;  FILTER: progid:DXImageTransform.Microsoft.Wipe(GradientSize=.50, wipeStyle=1, motion=forward); TOP: {1}px; LEFT: {2}px; WIDTH: {3}px; HEIGHT: {4}px; OVERFLOW: hidden\">",
                        Area.areaID, areaTop, areaLeft, areaWidth, areaHeight);
                    // max counts this area's items. During this loop it is the current item's
                    // 1-based position; afterwards it becomes Pmax, the wrap-around limit in the
                    // script.
                    int max = 0;
                    foreach (Resource resource in resourceList.ToArray())
                    {
                        if (resource.areaID == Area.areaID)
                        {
                            max++;
                            switch (resource.resourceType)
                            {
                                case ReType.jpg:
                                    // The path is turned back to backslashes to compare with
                                    // FileExplorerUserControl.imgList. If an entry's oName matches
                                    // and its nName file exists, nName is used instead; the last
                                    // such match wins.
                                    string imgPath = resource.MediaPath.Replace("/", "\\");
                                    foreach (SbigImgTmp item in FileExplorerUserControl.imgList)
                                    {
                                        if ((item.oName == imgPath) && File.Exists(item.nName))
                                        {
                                            imgPath = item.nName;
                                        }
                                    }
                                    // Backslashes are doubled in the src attribute, so
                                    // "C:\a\b.jpg" is written as "C:\\a\\b.jpg".
                                    imgPath = imgPath.Replace("\\", "\\\\");

                                    // Each image starts hidden and is stretched to the full area
                                    // size. The script shows one element at a time by clearing its
                                    // display style.
                                    PlayListBuilder.AppendFormat("\r\n<IMG id=Area{0}_ImgObj{1} style=\"DISPLAY: none;WIDTH: {2}px; HEIGHT: {3}px\" border=0 src=\"{4}\">", Area.areaID, resource.ID,
                                        areaWidth, areaHeight, imgPath);
                                    break;
                                case ReType.flash:
                                    // The flash object starts hidden with Play and Loop off. The
                                    // script rewinds and starts it when its turn comes.
                                    PlayListBuilder.AppendFormat("\r\n<OBJECT id=Area{0}_SwfObj{1} style=\"DISPLAY: none; WIDTH: {2}px; HEIGHT: {3}px; VideoAttribute: 2000\" codeBase=http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,29,0 classid=clsid:D27CDB6E-AE6D-11cf-96B8-444553540000>", Area.areaID, resource.ID,
                                        areaWidth, areaHeight);
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"_cx\" VALUE=\"7646\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"_cy\" VALUE=\"15293\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"FlashVars\" VALUE=\"\">");
                                    // Movie and Src take the forward-slash path as it is, without
                                    // escaping.
                                    PlayListBuilder.AppendFormat("\r\n<PARAM NAME=\"Movie\" VALUE=\"{0}\">", resource.MediaPath);
                                    PlayListBuilder.AppendFormat("\r\n<PARAM NAME=\"Src\" VALUE=\"{0}\">", resource.MediaPath);
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"WMode\" VALUE=\"Opaque\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"Play\" VALUE=\"false\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"Loop\" VALUE=\"false\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"Quality\" VALUE=\"High\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"SAlign\" VALUE=\"\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"Menu\" VALUE=\"-1\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"Base\" VALUE=\"\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"AllowScriptAccess\" VALUE=\"\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"Scale\" VALUE=\"ShowAll\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"DeviceFont\" VALUE=\"0\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"EmbedMovie\" VALUE=\"0\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"BGColor\" VALUE=\"\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"SWRemote\" VALUE=\"\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"MovieData\" VALUE=\"\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"SeamlessTabbing\" VALUE=\"1\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"Profile\" VALUE=\"0\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"ProfileAddress\" VALUE=\"\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"ProfilePort\" VALUE=\"0\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"AllowNetworking\" VALUE=\"all\">");
                                    PlayListBuilder.Append("\r\n<PARAM NAME=\"AllowFullScreen\" VALUE=\"false\">");
                                    PlayListBuilder.Append("\r\n</OBJECT>");
                                    break;
                                case ReType.video:
                                    // The video object is sized to the area. Its url is the
                                    // playlist file, so one object plays the whole run of clips in
                                    // sequence.
                                    PlayListBuilder.AppendFormat("\r\n<object id=\"Area{0}_VidObj{1}\" classid=\"CLSID:6BF52A52-394A-11d3-B153-00C04F79FAA6\" type=\"application/x-oleobject\" background=\"white\" color=\"white\" bgcolor=\"white\" width=\"{2}\" height=\"{3}\">", Area.areaID, resource.ID, areaWidth, areaHeight);
                                    PlayListBuilder.AppendFormat("\r\n<param name=\"url\" value=\"{0}\" />", resource.MediaOppositePath);
                                    PlayListBuilder.Append("\r\n<param name=\"stretchToFit\" value=\"true\">");
                                    PlayListBuilder.Append("\r\n<param name=\"transparentatStart\" value=\"false\" />");
                                    PlayListBuilder.Append("\r\n<param name=\"animationatStart\" value=\"false\" />");
                                    PlayListBuilder.Append("\r\n<param name=\"showtracker\" value=\"false\" />");
                                    PlayListBuilder.Append("\r\n<param name=\"showstatusbar\" value=\"false\" />");
                                    PlayListBuilder.Append("\r\n<param name=\"enabled\" value=\"0\" />");
                                    // Only the area's first video object starts by itself, and
                                    // only when it is also the area's first item (max == 1). videoCount
                                    // makes sure just one video is considered. Every other video
                                    // waits for controls.play() from the page script.
                                    if (videoCount == 0)
                                    {
                                        //是否为第一个视频
                                        //是则播放
                                        if (max == 1)
                                        {
                                            PlayListBuilder.Append("\r\n<param name=\"autoStart\" value=\"true\" />");
                                        }
                                        //不是则不播放
                                        else
                                        {
                                            PlayListBuilder.Append("\r\n<param name=\"autoStart\" value=\"false\" />");
                                        }
                                        videoCount++;
                                    }
                                    else
                                    {
                                        PlayListBuilder.Append("\r\n<param name=\"autoStart\" value=\"false\" />");
                                    }
                                    PlayListBuilder.Append("\r\n<param name=\"showcontrols\" value=\"false\">");
                                    PlayListBuilder.Append("\r\n<param name=\"uiMode\" value=\"NONE\">");
                                    PlayListBuilder.Append("\r\n<param name=\"EnableContextMenu\" value=\"false\" />");
                                    PlayListBuilder.Append("\r\n</object>");
                                    break;
                                default:
                                    break;
                            }

                        }
                    }
                    PlayListBuilder.Append("\r\n</DIV>");
                    // Script state per area: Prev and Curr are indexes into Media, Curr starts at
                    // -1 meaning not started, and Count counts repeats of the current item.
                    PlayListBuilder.AppendFormat("\r\n<SCRIPT id=Area{0}_PlaylistScript type=text/javascript>", Area.areaID);
                    PlayListBuilder.AppendFormat("\r\nvar Area{0}_Prev=0;", Area.areaID);
                    PlayListBuilder.AppendFormat("\r\nvar Area{0}_Curr=-1;", Area.areaID);
                    // The id is built with the same Area{n}_Items name as the DIV above, so the
                    // script can set filters on that container.
                    PlayListBuilder.AppendFormat("\r\nvar Area{0}_Items_ELM = document.getElementById(\"Area{0}_Items\");", Area.areaID, Area.areaID);
                    PlayListBuilder.AppendFormat("\r\nvar Area{0}_Count=0;", Area.areaID);
                    PlayListBuilder.AppendFormat("\r\nvar Area{0}_Playlist = ", Area.areaID);
                    PlayListBuilder.Append("{");
                    // Pmax is the item count from the first loop. Px, Py, Pw and Ph repeat the
                    // area's pixel rectangle.
                    PlayListBuilder.AppendFormat("Pmax:{0},Px:{1},Py:{2},Pw:{3},Ph:{4},", max, areaLeft, areaTop, areaWidth, areaHeight);
                    PlayListBuilder.Append("\r\nMedia:[");
                    // This loop visits the same resources in the same order as the element loop.
                    // Because IDs in an area count up from 1, Media[k] describes the element whose
                    // id ends in k + 1.
                    foreach (Resource resource in resourceList.ToArray())
                    {
                        if (Area.areaID == resource.areaID)
                        {
                            PlayListBuilder.Append("\r\n{");
                            switch (resource.resourceType)
                            {
                                case ReType.jpg:
                                    string transferMode;
                                    // Only images resolve a transition. A null code and any code
                                    // without a mapping get the default reveal filter.
                                    TransferMode(resource.transferMode, out transferMode);
                                    string imgPath = resource.MediaPath.Replace("/", "\\");

                                    foreach (SbigImgTmp item in FileExplorerUserControl.imgList)
                                    {
                                        if ((item.oName == imgPath) && File.Exists(item.nName))
                                        {
                                            imgPath = item.nName;
                                        }
                                    }

                                    // The path is escaped for a single-quoted JavaScript string:
                                    // backslashes are doubled and ' becomes \'.
                                    imgPath = imgPath.Replace("\\", "\\\\").Replace("'", "\\'");
                                    // Mrepeat is always 1, so each image plays once per pass.
                                    // Mtransition is double-quoted, which is safe because the
                                    // filter strings contain no double quotes.
                                    PlayListBuilder.AppendFormat("Mclass:'img',Mid:'Area{0}_ImgObj{1}',Moffline:1,Mtime:{2},Mrepeat:1,Mtransition:\"{3}\",Msrc:'{4}'", resource.areaID, resource.ID, resource.PlayTime, transferMode, imgPath);
                                    break;
                                case ReType.flash:
                                    // Flash items never transition. Their timing comes from Mtime,
                                    // or from polling for the last frame when Mtime is 0.
                                    PlayListBuilder.AppendFormat("Mclass:'swf',Mid:'Area{0}_SwfObj{1}',Moffline:1,Mtime:{2},Mrepeat:1,Mtransition:-1,Msrc:'{3}'", resource.areaID, resource.ID, resource.PlayTime, resource.MediaPath.Replace("'", "\\'"));
                                    break;
                                case ReType.video:
                                    // Msrc is the playlist name, and Mtime is the run's summed
                                    // seconds.
                                    PlayListBuilder.AppendFormat("Mclass:'vid',Mid:'Area{0}_VidObj{1}',Moffline:1,Mtime:{2},Mrepeat:1,Mtransition:-1,Msrc:'{3}'", resource.areaID, resource.ID, resource.PlayTime, resource.MediaOppositePath);
                                    break;
                            }
                            PlayListBuilder.Append("},");
                        }
                    }
                    // Drops the comma after the last item, if the area has any.
                    if (PlayListBuilder[PlayListBuilder.Length - 1] == ',')
                        PlayListBuilder.Remove(PlayListBuilder.Length - 1, 1);
                    PlayListBuilder.Append("]");
                    PlayListBuilder.Append("\r\n};");

                    // This runs while the page is parsed. Area{n}_PlayNextItem is a function
                    // declaration further down the same script, and such declarations are hoisted,
                    // so the call already works. With Curr set to 0 and next 0, the loop in
                    // PlayNextItem stops at once and item 0 is shown.
                    PlayListBuilder.AppendFormat("\r\nif (Area{0}_Curr < 0)", Area.areaID);
                    PlayListBuilder.Append(" {");
                    PlayListBuilder.AppendFormat("\r\nArea{0}_Curr = 0;", Area.areaID);
                    PlayListBuilder.AppendFormat("\r\nArea{0}_PlayNextItem(0);", Area.areaID);
                    PlayListBuilder.Append("}");
                    // PlayMedia shows Media[Curr], hides Media[Prev], and schedules PlayEnd after
                    // the item's time. Each item class has its own default timeout and start
                    // action.
                    PlayListBuilder.AppendFormat("\r\nfunction Area{0}_PlayMedia()", Area.areaID);
                    PlayListBuilder.Append("{");

                    PlayListBuilder.Append("\r\ntransferArray = new Array(0, 1 , 4, 5, 6, 7, 8, 9, 13, 14, 15,16);");
                    PlayListBuilder.Append("\r\nvar transferMode;");
                    PlayListBuilder.AppendFormat("\r\nvar CurrELM = document.getElementById(Area{0}_Playlist.Media[Area{1}_Curr].Mid);", Area.areaID, Area.areaID);
                    PlayListBuilder.AppendFormat("\r\nvar PrevELM = document.getElementById(Area{0}_Playlist.Media[Area{1}_Prev].Mid);", Area.areaID, Area.areaID);
                    PlayListBuilder.AppendFormat("\r\nvar m = Area{0}_Playlist.Media[Area{1}_Curr];", Area.areaID, Area.areaID);
                    PlayListBuilder.Append("\r\nvar endtimeout;");
                    PlayListBuilder.Append("\r\nif (CurrELM) {");
                    PlayListBuilder.Append("\r\nswitch (m.Mclass) {");
                    PlayListBuilder.Append("\r\ncase 'img':");
                    // An image stays for Mtime seconds, or 5 s when Mtime is 0 or less. For
                    // example, Mtime 8 gives 8000 ms.
                    PlayListBuilder.Append("\r\nendtimeout = (m.Mtime > 0) ? m.Mtime*1000 : 5000;");

                    PlayListBuilder.AppendFormat("\r\nsetTimeout('Area{0}_PlayEnd()', endtimeout);", Area.areaID);
                    PlayListBuilder.AppendFormat("\r\nif (Area{0}_Curr != Area{1}_Prev)", Area.areaID, Area.areaID);
                    PlayListBuilder.Append(" {");
                    // A transition runs only from one image to another. Otherwise the two elements
                    // simply swap their display styles.
                    PlayListBuilder.AppendFormat("\r\nif (Area{0}_Playlist.Media[Area{1}_Prev].Mclass == 'img')", Area.areaID, Area.areaID);
                    PlayListBuilder.Append(" {");
                    // The literal "null" is what TransferMode returns for code 26. It means swap
                    // the images without a filter.
                    PlayListBuilder.Append("\r\nif(m.Mtransition != \"null\"){");
                    PlayListBuilder.AppendFormat("\r\nArea{0}_Items_ELM.style.filter = m.Mtransition;", Area.areaID);
                    PlayListBuilder.AppendFormat("\r\nArea{0}_Items_ELM.filters[0].apply();", Area.areaID);
                    PlayListBuilder.Append("\r\nCurrELM.style.display = \"\";");
                    PlayListBuilder.Append("\r\nPrevELM.style.display = \"none\";");
                    PlayListBuilder.AppendFormat("\r\nArea{0}_Items_ELM.filters[0].Play(duration=1);", Area.areaID);
                    PlayListBuilder.Append("\r\n}");
                    PlayListBuilder.Append("\r\nelse{CurrELM.style.display = \"\";PrevELM.style.display = \"none\";}");
                    PlayListBuilder.Append("\r\n} else {");
                    PlayListBuilder.Append("\r\nCurrELM.style.display = \"\";");
                    PlayListBuilder.Append("\r\nPrevELM.style.display = \"none\"; ");
                    PlayListBuilder.Append("\r\n}");
                    // Curr equal to Prev happens at start-up and when an area has a single item.
                    // This branch then just shows item 0 again, and its timeout above has already
                    // been rescheduled.
                    PlayListBuilder.Append("\r\n} else if ");
                    PlayListBuilder.AppendFormat("(Area{0}_Curr == 0) ", Area.areaID);
                    PlayListBuilder.Append("{");
                    PlayListBuilder.Append("\r\nCurrELM.style.display = \"\";");
                    PlayListBuilder.Append("\r\n}");
                    PlayListBuilder.Append("\r\nbreak;");
                    // A flash item with Mtime 0 ends after 100 ms, and PlayEnd then keeps polling
                    // for its last frame. On each change it is rewound and started.
                    PlayListBuilder.Append("\r\ncase 'swf':");
                    PlayListBuilder.Append("\r\nendtimeout = (m.Mtime > 0) ? m.Mtime*1000 : 100;");
                    PlayListBuilder.Append("\r\nsetTimeout('");
                    PlayListBuilder.AppendFormat("Area{0}_PlayEnd()', endtimeout);", Area.areaID);
                    PlayListBuilder.AppendFormat("\r\nif (Area{0}_Curr != Area{1}_Prev)", Area.areaID, Area.areaID);
                    PlayListBuilder.Append(" {");
                    PlayListBuilder.Append("\r\n CurrELM.style.display = \"\";");
                    PlayListBuilder.Append("\r\nPrevELM.style.display = \"none\";");
                    PlayListBuilder.Append("\r\nCurrELM.Rewind();");
                    PlayListBuilder.Append("\r\nCurrELM.play();");
                    PlayListBuilder.Append("\r\n}");
                    PlayListBuilder.AppendFormat(" else if (Area{0}_Curr == 0)", Area.areaID);
                    PlayListBuilder.Append(" {");
                    PlayListBuilder.Append("\r\n CurrELM.style.display = \"\";");
                    PlayListBuilder.Append("\r\nCurrELM.Rewind();");
                    PlayListBuilder.Append("\r\nCurrELM.play();");
                    PlayListBuilder.Append("\r\n}");
                    PlayListBuilder.Append("\r\nbreak;");
                    // For a video, the 100 ms fallback only starts PlayEnd's polling of the player
                    // state. With Mtime set, the first check comes after Mtime seconds.
                    PlayListBuilder.Append("\r\ncase 'vid':");
                    PlayListBuilder.Append("\r\nendtimeout = (m.Mtime > 0) ? m.Mtime*1000 : 100;");
                    PlayListBuilder.Append("\r\nsetTimeout('");
                    PlayListBuilder.AppendFormat("Area{0}_PlayEnd()', endtimeout);", Area.areaID);
                    PlayListBuilder.AppendFormat("\r\nif (Area{0}_Curr != Area{1}_Prev) ", Area.areaID, Area.areaID);
                    PlayListBuilder.Append("{");
                    PlayListBuilder.Append("\r\nCurrELM.style.display = \"\";");
                    PlayListBuilder.Append("\r\nPrevELM.style.display = \"none\";");
                    PlayListBuilder.Append("\r\nCurrELM.controls.play();");
                    PlayListBuilder.Append("\r\n} ");
                    PlayListBuilder.AppendFormat("else if (Area{0}_Curr == 0) ", Area.areaID);
                    PlayListBuilder.Append("{");
                    PlayListBuilder.Append("\r\nCurrELM.style.display = \"\";");
                    PlayListBuilder.Append("\r\nCurrELM.controls.play();");
                    PlayListBuilder.Append("\r\n}");
                    PlayListBuilder.Append("\r\nbreak;");
                    PlayListBuilder.Append("\r\ncase 'rmv':");
                    PlayListBuilder.Append("\r\nCurrELM.DoPlay();");
                    PlayListBuilder.Append("\r\nendtimeout = (m.Mtime > 0) ? m.Mtime*1000 : 100;");
                    PlayListBuilder.AppendFormat("\r\nsetTimeout('Area{0}_PlayEnd()', endtimeout);", Area.areaID);
                    PlayListBuilder.AppendFormat("\r\nif (Area{0}_Curr != Area{1}_Prev)", Area.areaID, Area.areaID);
                    PlayListBuilder.Append("{");
                    PlayListBuilder.Append("\r\nCurrELM.style.display = \"\";");
                    PlayListBuilder.Append("\r\nPrevELM.style.display = \"none\";");
                    PlayListBuilder.Append("\r\n} else if ");
                    PlayListBuilder.AppendFormat("(Area{0}_Curr == 0) ", Area.areaID);
                    PlayListBuilder.Append("{");
                    PlayListBuilder.Append("\r\nCurrELM.style.display = \"\";");
                    PlayListBuilder.Append("\r\n}");
                    PlayListBuilder.Append("\r\nbreak;");
                    PlayListBuilder.Append("\r\ncase 'doc':");
                    PlayListBuilder.Append("\r\nendtimeout = (m.Mtime > 0) ? m.Mtime*1000 : 5000;");
                    PlayListBuilder.AppendFormat("\r\nsetTimeout('Area{0}_PlayEnd()', endtimeout);", Area.areaID);
                    PlayListBuilder.AppendFormat("\r\nif (Area{0}_Curr != Area{1}_Prev) ", Area.areaID, Area.areaID);
                    PlayListBuilder.Append("{");
                    PlayListBuilder.Append("\r\nCurrELM.style.display = \"\";");
                    PlayListBuilder.Append("\r\nPrevELM.style.display = \"none\";");
                    PlayListBuilder.Append("\r\n} else if ");
                    PlayListBuilder.AppendFormat("(Area{0}_Curr == 0) ", Area.areaID);
                    PlayListBuilder.Append("{");
                    PlayListBuilder.Append("\r\nCurrELM.style.display = \"\";");
                    PlayListBuilder.Append("\r\n}");
                    PlayListBuilder.Append("\r\nbreak;");
                    PlayListBuilder.Append("\r\ndefault:");
                    PlayListBuilder.Append("\r\nbreak;");
                    PlayListBuilder.Append("\r\n}");
                    PlayListBuilder.Append("\r\n}");
                    PlayListBuilder.Append("\r\n}");
                    // PlayNextItem advances with wrap-around and skips items whose element is
                    // missing. It stops if it comes back to where it started. Example with Pmax 3,
                    // Curr 2 and next 1: Curr becomes 3, which wraps to 0; the element of Media[0]
                    // exists, so Count is reset and Media[0] plays while Media[2] is hidden.
                    PlayListBuilder.AppendFormat("\r\nfunction Area{0}_PlayNextItem(next) ", Area.areaID);
                    PlayListBuilder.Append("{");
                    PlayListBuilder.Append("\r\nvar CurrELM;");
                    PlayListBuilder.AppendFormat("\r\nvar m = Area{0}_Playlist.Media[Area{1}_Curr];", Area.areaID, Area.areaID);
                    PlayListBuilder.Append("\r\nvar go_next = 1;");
                    // With Mrepeat 1 the count reaches 1 at once, which is not below 1, so go_next
                    // stays 1 and the playlist always moves on.
                    PlayListBuilder.Append("\r\nif (next > 0 && m.Mrepeat > 0) ");
                    PlayListBuilder.Append("{");
                    PlayListBuilder.AppendFormat("\r\nArea{0}_Count++;", Area.areaID);
                    PlayListBuilder.AppendFormat("\r\nif (Area{0}_Count < m.Mrepeat)", Area.areaID);
                    PlayListBuilder.Append("\r\ngo_next = 0;");
                    PlayListBuilder.Append("\r\n}");
                    PlayListBuilder.Append("\r\nif (go_next) {");
                    PlayListBuilder.AppendFormat("\r\nArea{0}_Prev = Area{1}_Curr;", Area.areaID, Area.areaID);
                    // If every other element is missing, the loop returns to Prev and breaks, and
                    // the same item plays again. This also ends the loop for a single-item area.
                    PlayListBuilder.Append("\r\ndo {");
                    PlayListBuilder.AppendFormat("\r\nArea{0}_Curr += next;", Area.areaID);
                    PlayListBuilder.AppendFormat("\r\nif (Area{0}_Curr >= Area{1}_Playlist.Pmax)", Area.areaID, Area.areaID);
                    PlayListBuilder.AppendFormat("\r\nArea{0}_Curr = 0;", Area.areaID);
                    PlayListBuilder.AppendFormat("\r\nif (Area{0}_Prev == Area{1}_Curr)", Area.areaID, Area.areaID);
                    PlayListBuilder.Append("\r\nbreak;");
                    PlayListBuilder.AppendFormat("\r\nCurrELM = document.getElementById(Area{0}_Playlist.Media[Area{1}_Curr].Mid);", Area.areaID, Area.areaID);
                    PlayListBuilder.Append("\r\n}while(CurrELM == null);");
                    PlayListBuilder.AppendFormat("\r\nArea{0}_Count = 0;", Area.areaID);
                    PlayListBuilder.Append("\r\n}");
                    PlayListBuilder.AppendFormat("\r\nArea{0}_PlayMedia();", Area.areaID);
                    PlayListBuilder.Append("\r\n}");
                    // PlayEnd decides whether the current item is finished and calls
                    // PlayNextItem(1) only then. Items that cannot be judged yet schedule another
                    // check instead.
                    PlayListBuilder.AppendFormat("\r\nfunction Area{0}_PlayEnd()", Area.areaID);
                    PlayListBuilder.Append(" {");
                    PlayListBuilder.AppendFormat("\r\nvar CurrELM = document.getElementById(Area{0}_Playlist.Media[Area{1}_Curr].Mid);", Area.areaID, Area.areaID);
                    PlayListBuilder.AppendFormat("\r\nvar m = Area{0}_Playlist.Media[Area{1}_Curr];", Area.areaID, Area.areaID);
                    PlayListBuilder.Append("\r\nvar playnext = 0;");
                    PlayListBuilder.Append("\r\nswitch(m.Mclass) {");
                    PlayListBuilder.Append("\r\ncase 'img':");
                    PlayListBuilder.Append("\r\nplaynext = 1;");
                    PlayListBuilder.Append("\r\nbreak;");
                    PlayListBuilder.Append("\r\ncase 'swf':");
                    // A flash item with no set time is polled every 100 ms until CurrentFrame
                    // reaches TotalFrames - 1. A flash item with a set time is stopped at once.
                    PlayListBuilder.Append("\r\nif (m.Mtime <= 0) {");
                    PlayListBuilder.Append("\r\nif (CurrELM.CurrentFrame()==CurrELM.TotalFrames-1) {");
                    PlayListBuilder.Append("\r\nCurrELM.StopPlay();");
                    PlayListBuilder.Append("\r\nplaynext = 1;");
                    PlayListBuilder.Append("\r\n} ");
                    PlayListBuilder.Append("else {");
                    PlayListBuilder.AppendFormat("\r\nsetTimeout('Area{0}_PlayEnd()', 100);", Area.areaID);
                    PlayListBuilder.Append("\r\n}");
                    PlayListBuilder.Append("\r\n} else {");
                    PlayListBuilder.Append("\r\nCurrELM.StopPlay();");
                    PlayListBuilder.Append("\r\nplaynext = 1;");
                    PlayListBuilder.Append("\r\n}");
                    PlayListBuilder.Append("\r\nbreak;");
                    PlayListBuilder.Append("\r\ncase 'vid':");
                    // The player state is polled until it reports 10. Video items are created only
                    // in area 1, which is the function this poll calls again every 10 ms.
                    PlayListBuilder.Append("\r\nif (CurrELM.PlayState == 10) {");
                    PlayListBuilder.Append("\r\nplaynext = 1;");
                    PlayListBuilder.Append("\r\n} else {");
                    PlayListBuilder.AppendFormat("\r\nsetTimeout('Area1_PlayEnd()', 10)");
                    PlayListBuilder.Append("\r\n}");
                    PlayListBuilder.Append("\r\nbreak;");
                    PlayListBuilder.Append("\r\ncase 'rmv':");
                    PlayListBuilder.Append("\r\nif (m.Mtime <= 0) {");
                    PlayListBuilder.Append("\r\nif (CurrELM.GetPlayState() == 0) {");
                    PlayListBuilder.Append("\r\nCurrELM.DoStop();");
                    PlayListBuilder.Append("\r\nplaynext = 1;");
                    PlayListBuilder.Append("\r\n} else {");
                    PlayListBuilder.AppendFormat("\r\nsetTimeout('Area{0}_PlayEnd()', 100);", Area.areaID);
                    PlayListBuilder.Append("\r\n}");
                    PlayListBuilder.Append("\r\n} else {");
                    PlayListBuilder.Append("\r\nCurrELM.DoStop();");
                    PlayListBuilder.Append("\r\nplaynext = 1;");
                    PlayListBuilder.Append("\r\n}");
                    PlayListBuilder.Append("\r\nbreak;");
                    PlayListBuilder.Append("\r\ncase 'doc':");
                    PlayListBuilder.Append("\r\nplaynext = 1;");
                    PlayListBuilder.Append("\r\nbreak;");
                    PlayListBuilder.Append("\r\ndefault:");
                    PlayListBuilder.Append("\r\nbreak;");
                    PlayListBuilder.Append("\r\n}");
                    // Moving on is the only path to the next item. Polling cases return without it
                    // and come back through setTimeout.
                    PlayListBuilder.Append("\r\nif (playnext)");
                    PlayListBuilder.AppendFormat("\r\nArea{0}_PlayNextItem(1);", Area.areaID);
                    PlayListBuilder.Append("\r\n}");
                    PlayListBuilder.Append("\r\n</SCRIPT>");
                    PlayListBuilder.Append("\r\n</P>");
                }
                // The page marquee is used only in the split modes with scroll text. Modes 100 and
                // 200 use the overlay forms instead.
                if (screenMode != "100" && screenMode != "200" && scrollTextSplit != "")
                {
                    string ColorOtherScreen = "";
                    int otherHeight = 0;
                    // Only at 50% zoom in modes 201 and 202 is the marquee background lifted 10
                    // px. The text layer itself is not lifted.
                    if (iPercent == 2)
                    {
                        if (screenMode == "201" || screenMode == "202")
                        {
                            otherHeight = 10;
                        }
                    }
                    ColorOtherScreen = System.Drawing.ColorTranslator.ToHtml(Color.FromArgb(m_ScheduleItem.ScrollingText.BackColor.R, m_ScheduleItem.ScrollingText.BackColor.G, m_ScheduleItem.ScrollingText.BackColor.B));
                    // The band height is FontSize / iPercent * 5 / 4, computed in double
                    // arithmetic. With font 40 at 50% this is 25; in mode 201 with h 960 the
                    // background goes at top 960 - 25 - 10 = 925, while the text layer stays at
                    // 935. BmixSplit becomes the alpha opacity.
                    PlayListBuilder.AppendFormat("\r\n <div id=\"marqueediv\" style=\"display: block;background-color: {0};filter:alpha(opacity={1});z-index:2;POSITION: absolute; WIDTH: {2}; HEIGHT: {3}; TOP: {4}; LEFT: {5};\"></div>",
                        ColorOtherScreen, BmixSplit, w, m_ScheduleItem.ScrollingText.FontSize / iPercent * 5 / 4, h - m_ScheduleItem.ScrollingText.FontSize / iPercent * 5 / 4 - otherHeight, 0);
                    PlayListBuilder.AppendFormat("\r\n <div style=\"display: block;z-index:2;POSITION: absolute; WIDTH: {0}; HEIGHT: {1}; TOP: {2}; LEFT: {3};\"onselectstart=\"return false;\">",
                        w, m_ScheduleItem.ScrollingText.FontSize / iPercent * 5 / 4, h - m_ScheduleItem.ScrollingText.FontSize / iPercent * 5 / 4, 0);
                    // The MARQUEE scrolls left without end, with the item's Speed used as
                    // scrollAmount.
                    PlayListBuilder.AppendFormat("\r\n <MARQUEE id=\"marquee\" direction=\"left\" loop=\"-1\" style=\"\" scrollAmount=\"{0}\">", m_ScheduleItem.ScrollingText.Speed);
                    // The text is HTML-encoded so markup characters show literally. The size is
                    // the font size divided by iPercent, truncated, so 40 at 25% gives 10 px.
                    PlayListBuilder.AppendFormat("\r\n <font style=\"FONT-FAMILY:Chinese-黑体; COLOR: {0}; FONT-SIZE: {1}px; fontWeight: bold\">{2}</font>",
                        strColor, (int)(m_ScheduleItem.ScrollingText.FontSize / iPercent), System.Net.WebUtility.HtmlEncode(scrollTextSplit));
                    PlayListBuilder.Append("\r\n</MARQUEE>");
                    PlayListBuilder.Append("\r\n</div>");
                }
                PlayListBuilder.Append("\r\n</BODY>");
                // The page is written only after it has been built completely, and closing the
                // writer flushes it before PreviewProgram reads the file.
                fileWriter.Write(PlayListBuilder);
                fileWriter.Close();
                PlayListBuilder = null;
                fileWriter = null;
            }
            catch (System.Exception ex)
            {
                string s = ex.Message;
            }
        }

        /// <summary>
        /// Navigates only if the page exists. If GetHtml could not create it, the browser keeps its
        /// current content.
        /// </summary>
        public void PreviewProgram()
        {
            //功能描述：打开预览窗口 
            string htmlPath = Application.StartupPath + "\\Program\\output.html";
            if (File.Exists(htmlPath))
            {
                webBrowserLoad.Navigate(htmlPath);
            }
        }

        //转场模式
        private void TransferMode(string inTransferMode, out string outTransferMode)
        {
            //功能描述：转场模式
            int intReapt1 = 0;
            // Maps a transition code to a filter string for image items. Codes "1" to "12", "13",
            // "15" to "18", "21", and "23" to "28" have their own entries. A null code and every
            // other code fall to the reveal filter with transition 23.
            if (inTransferMode == null)
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.RevealTrans(enabled=ture,transition=23)";
            }
            else if (inTransferMode.Equals("1"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Blinds(bands=1,direction=right)";
            }
            else if (inTransferMode.Equals("2"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Blinds(bands=1,direction=left)";
            }
            else if (inTransferMode.Equals("3"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Blinds(bands=1,direction=down)";
            }
            else if (inTransferMode.Equals("4"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Blinds(bands=1,direction=up)";
            }
            else if (inTransferMode.Equals("5"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Barn(motion=in,orientation=vertical)";
            }
            else if (inTransferMode.Equals("6"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Barn(motion=out,orientation=vertical)";
            }
            else if (inTransferMode.Equals("7"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Barn(motion=in,orientation=horizontal)";
            }
            else if (inTransferMode.Equals("8"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Barn(motion=out,orientation=horizontal)";
            }
            else if (inTransferMode.Equals("9"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Blinds(bands=6,direction=right)";
            }
            else if (inTransferMode.Equals("10"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Blinds(bands=6,direction=down)";
            }
            else if (inTransferMode.Equals("11"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Iris(irisstyle=square,motion=out)";
            }
            else if (inTransferMode.Equals("12"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Iris(irisstyle=square,motion=in)";
            }
            else if (inTransferMode.Equals("15"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Strips(motion=leftdown)";
            }
            else if (inTransferMode.Equals("16"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Strips(motion=rightdown)";
            }
            else if (inTransferMode.Equals("17"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Strips(motion=leftup)";
            }
            else if (inTransferMode.Equals("18"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Strips(motion=rightup)";
            }
            else if (inTransferMode.Equals("23"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.CheckerBoard(direction=right,squaresX=12,squaresY=12)";
            }
            else if (inTransferMode.Equals("24"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.RandomBars(orientation=vertical)";
            }
            else if (inTransferMode.Equals("25"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.RandomBars(orientation=horizontal)";
            }
            else if (inTransferMode.Equals("27"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Fade(enabled=ture,overlap=1.0)";
            }

            else if (inTransferMode.Equals("28"))
            {
                // The added counter is a local that starts at 0 on every call, so the transition
                // number is just Next(100), a value from 0 to 99.
                Random rnd = new Random();
                //对public Random(int Seed)采用无参的构造函数 public Random(),确保每次在不同的时间调用 不会得到相同的随机数  
                string seed = (rnd.Next(100) + intReapt1++).ToString();
                outTransferMode = "progid:DXImageTransform.Microsoft.RevealTrans(enabled=ture,transition=" + seed + ")";
            }
            else if (inTransferMode.Equals("13"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Slide(bands=8,slideStyle=push)";
            }
            else if (inTransferMode.Equals("21"))
            {
                outTransferMode = "progid:DXImageTransform.Microsoft.Slide(bands=1,slideStyle=push)";
            }
            else if (inTransferMode.Equals("26"))
            {
                // This returns the literal text "null" rather than a null reference. The page
                // script compares against that text to skip the filter.
                outTransferMode = "null";
            }
            else
            {
                // Unmapped codes such as "14", "19", "20" and "22" get the same filter as a null
                // code.
                outTransferMode = "progid:DXImageTransform.Microsoft.RevealTrans(enabled=ture,transition=23)";
            }
        }
       
        #region 加载语言文化
        //加载语言文化
        private void ApplyLanguage()
        {
            //功能描述：加载语言文化 中文：预览窗口
            this.Text = MainForm.GetString("PreviewForm");

            return;
        }
        #endregion

        private void PreviewForm_Load(object sender, EventArgs e)
        {
            // Load runs after the constructor, so the localized title replaces the "Preview" text
            // set in InitializeComponent.
            ApplyLanguage();//加载语言文化
        }

        //查看预览窗口显示比例为25%时
        private void QuearterRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            //button25的选中事件
            //功能描述：根据屏幕的显示比例调整窗口大小，重定义字体大小等，调用GetHtml（）方法，生成预览
            ratioButtonChecked();
        }

        //查看预览窗口显示比例为50%时
        private void halfRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            //button50的选中事件
            //功能描述：根据屏幕的显示比例调整窗口大小，重定义字体大小等，调用GetHtml（）方法，生成预览
            ratioButtonChecked();
        }

        //查看预览窗口显示比例为100%时
        private void fullRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            //button100的选中事件
            //功能描述：根据屏幕的显示比例调整窗口大小，重定义字体大小等，调用GetHtml（）方法，生成预览
            ratioButtonChecked();
        }

        //预览窗口移动时触发
        private void PreviewForm_Move(object sender, EventArgs e)
        {
            //功能描述：节目预览窗口移动，实时移动滚动字幕的位置
            try
            {
                // Both overlay forms are placed at Location + scrollLoc, so they follow the
                // window. When no overlays exist, the null reference throws and the catch ignores
                // it.
                scrollBackForm.Location = new Point(Location.X + scrollLoc.X, Location.Y + scrollLoc.Y);
                scrolltitle.Location = new Point(Location.X + scrollLoc.X, Location.Y + scrollLoc.Y);
            }
            catch (System.Exception ex)
            {
                string s = ex.Message;
            }
        }

        //预览窗口关闭时触发
        private void PreviewForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            //功能描述：预览窗口关闭时，同时关闭滚动字幕
            try
            {
                // When no overlays were created, Close throws on null and the catch skips the rest
                // of this block, including the Dispose call below.
                scrollBackForm.Close();
                scrolltitle.Close();
                this.Dispose();
            }
            catch (System.Exception ex)
            {
                string s = ex.Message;
            }
        }

        //预览窗口关闭窗触发
        private void PreviewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //功能描述：关闭预览窗口后，即清空预览窗口，释放预览窗口资源
            string htmlPath = Application.StartupPath + "\\Program\\output.html";
            // The page is emptied and reloaded when the form closes, so the browser stops its
            // media objects and timers before the form goes away.
            if (File.Exists(htmlPath))
            {
                // Opening the writer truncates the file, and writing "" leaves it empty. The file
                // is kept rather than deleted.
                StreamWriter fileWriter = new StreamWriter(htmlPath);
                fileWriter.Write("");
                fileWriter.Close();
                fileWriter = null;
                //清空预览页面，release缓存
                webBrowserLoad.Navigate(htmlPath);
            }
        }

        //查看预览窗口显示比例为默认模式时
        private void defaultRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            //button默认模式的选中事件
            //功能描述：根据屏幕的显示比例调整窗口大小，重定义字体大小等，调用GetHtml（）方法，生成预览
            ratioButtonChecked();
        }

        /// <summary>
        /// Window of the loaded page. DocumentCompleted fills it and subscribes its Scroll event to
        /// hw_Scroll.
        /// </summary>
        HtmlWindow hw;
        /// <summary>
        /// Body scroll position at the previous scroll event. hw_Scroll moves the overlays by the
        /// difference from the new position.
        /// </summary>
        int WebScrollTop;
        int WebScrollLeft;
        private Point scrollLocation_Now;
        /// <summary>
        /// Keeps the overlay band on the page while the user scrolls the browser. Both overlays and
        /// scrollLoc are shifted by the change in vertical scroll since the last event.
        /// </summary>
        private void hw_Scroll(object sender, HtmlElementEventArgs e)
        {
            //功能描述：网页滚动是实时调整位置
            if (scrollBackForm != null && scrolltitle != null)
            {
                // This is the change in scroll since the last event. For example, WebScrollTop 0
                // and a body ScrollTop of 40 give 40, so the overlays move up 40 px.
                int ScrollTop = webBrowserLoad.Document.Body.ScrollTop - WebScrollTop;
                int ScrollLeft = webBrowserLoad.Document.Body.ScrollLeft;
                scrollBackForm.Location = new Point(scrollBackForm.Location.X, scrollBackForm.Location.Y - ScrollTop);
                scrolltitle.Location = new Point(scrolltitle.Location.X, scrolltitle.Location.Y - ScrollTop);
                // scrollLoc is shifted too, so a later window move keeps the scrolled offset
                // instead of snapping the overlays back.
                scrollLoc = new Point(scrollLoc.X, scrollLoc.Y - ScrollTop);
                // Stored for the next event, so each event applies only its own change in scroll.
                WebScrollTop = webBrowserLoad.Document.Body.ScrollTop;
                scrollBackForm.Refresh();
                scrolltitle.Refresh();
                this.Refresh();
            }
        }

        //页面与源节目等比例设置，大小模式全屏、半屏区域设定
        private void ratioButtonChecked()
        {
            // These locals hide the form's Height and Width properties. That is why the overlay
            // widths below use this.Width explicitly.
            int Height = 0;
            int Width = 0;
            int scaledFontSize = fontsize;
            int bandHeight = fontHeight;
            // Number of pixels subtracted from the form width for the overlay width. It is 6
            // unless the zoom is 100%, or 50% in mode 200, where it is 23.
            int movedistance = 6;

            // 25% of a landscape target gives 480x270 with iPercent 4. Font 40 becomes 40 * 25 /
            // 100 = 10, and band 74 becomes 18.
            if (QuearterRadioButton.Checked)
            {
                Height = (hDefault * 25 / 100);
                Width = (wDefault * 25 / 100);
                iPercent = 4;
                scaledFontSize = fontsize * 25 / 100;
                bandHeight = bandHeight * 25 / 100;
            }
            // 50% of a landscape target gives 960x540 with iPercent 2. Font 40 becomes 20, and
            // band 74 becomes 37.
            if (halfRadioButton.Checked)
            {
                Height = (hDefault * 50 / 100);
                Width = (wDefault * 50 / 100);
                iPercent = 2;
                scaledFontSize = fontsize * 50 / 100;
                bandHeight = bandHeight * 50 / 100;
                if (screenMode == "200")
                {
                    movedistance = 23;
                }
            }
            // At 100% the full target size is used and neither the font nor the band is scaled.
            if (fullRadioButton.Checked)
            {
                Height = hDefault;
                Width = wDefault;
                iPercent = 1;
                movedistance = 23;
            }
            // Fits the target into the primary screen's working area. The side that overflows more
            // is pinned and the other follows the 16:9 or 9:16 ratio. Example: a 1920x1040 work
            // area with a 1920x1080 target gives 1.038 > 1.0, so Height = 982, Width = 982 * 1920
            // / 1080 = 1745, iPercent about 1.1003, font 40 becomes 36, and band 74 becomes 67.
            if (defaultRadioButton.Checked)
            {
                Screen s = Screen.PrimaryScreen;
                Rectangle r = s.WorkingArea;
                // If the target is relatively taller than the work area, the height is pinned;
                // otherwise the width is pinned.
                if (((double)hDefault / (double)r.Height) > ((double)wDefault / (double)r.Width))
                {
                    // The height is pinned to the work area minus 58 px. The 26 px added to the
                    // client size below has to fit within that margin.
                    Height = r.Height - 58;
                    if (wDefault > hDefault)
                    {
                        Width = Height * 1920 / 1080;
                    }
                    else
                    {
                        Width = Height * 1080 / 1920;
                    }
                }
                else
                {
                    // The width is pinned to the work area minus 6 px, and the height follows from
                    // the aspect ratio.
                    Width = r.Width - 6;
                    if (wDefault > hDefault)
                    {
                        Height = Width * 1080 / 1920;
                    }
                    else
                    {
                        Height = Width * 1920 / 1080;
                    }
                }
                // iPercent is not a round value here. It is the exact ratio from the target width
                // to the preview width, and both the font and the band are divided by it.
                iPercent = (double)wDefault / (double)Width;
                scaledFontSize = (int)(fontsize / iPercent);
                bandHeight = (int)(bandHeight / iPercent);
            }

            // Height plus 26 px leaves room for the zoom panel, so the browser panel keeps the
            // exact preview size.
            ClientSize = new Size(Width, Height + 26);
            // Setting the minimum to the panel's current height stops the splitter from shrinking
            // the browser below the preview size.
            splitContainer1.Panel2MinSize = splitContainer1.Panel2.Height;

            // New overlay forms are requested at the scaled size and position. Only the modes that
            // use overlays come here.
            if (scrollText != "")//滚动字幕
            {
                if (screenMode == "100" || screenMode == "200")
                {
                    try
                    {
                        font = new Font("宋体", scaledFontSize);
                        // The offset uses the scaled sizes with the constant 56. At 25% in
                        // landscape this is 270 - 18 + 56 = 308.
                        scrollLoc = new Point(3, Height - bandHeight + 56);
                        // The background form gets the same opacity and colour as before, but the
                        // new width and band height.
                        scrollBackForm = ScrollBackForm.Instance(Location, Bmix, backcolor, scrollLoc, this.Width - movedistance, bandHeight);
                        scrollBackForm.Show();

                        scrolltitle = ScrollTitle.Instance(Location, font, forecolor, scrollText, speed, scrollLoc, this.Width - movedistance, bandHeight);
                        scrolltitle.Show();
                        scrollBackForm.Refresh();
                        scrolltitle.Refresh();
                    }
                    catch (Exception ex)
                    {
                        string s = ex.Message;
                    }
                }
            }

            // The page is regenerated at the new pixel size and reloaded. GetHtml reads iPercent,
            // which was set just above.
            GetHtml(Height, Width);
            PreviewProgram();
        }

        /// <summary>
        /// Scroll tracking is wired up only when overlays are in use, meaning modes 100 and 200
        /// with scrolling text enabled. The current scroll position is recorded as the baseline for
        /// hw_Scroll.
        /// </summary>
        private void webBrowserLoad_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (screenMode == "100" || screenMode == "200")
            {
                if (m_ScheduleItem.ScrollingText != null && m_ScheduleItem.ScrollingText.Enabled)
                {
                    // Each navigation loads a new document, so the handler is attached to the
                    // window of the page that has just finished loading.
                    hw = webBrowserLoad.Document.Window;
                    hw.Scroll += new HtmlElementEventHandler(hw_Scroll);
                    // The baseline is taken right after loading, so the first scroll event moves
                    // the overlays only by the user's own scroll.
                    WebScrollTop = webBrowserLoad.Document.Body.ScrollTop;
                    WebScrollLeft = webBrowserLoad.Document.Body.ScrollLeft;
                }
            }
        }

        #region 窗体设计器生成的代码
        /// <summary>
        /// Container that Dispose releases. The form's controls are added to Controls instead and
        /// are disposed through the base class.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel Toppanel;
        private System.Windows.Forms.RadioButton defaultRadioButton;
        private System.Windows.Forms.WebBrowser webBrowserLoad;
        private System.Windows.Forms.RadioButton halfRadioButton;
        private System.Windows.Forms.RadioButton QuearterRadioButton;
        private System.Windows.Forms.RadioButton fullRadioButton;
        private System.Windows.Forms.SplitContainer splitContainer1;

        /// <summary>
        /// Disposes the container only on an explicit dispose, then lets the base Form release its
        /// controls and handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. A horizontal SplitContainer keeps Panel1 fixed at 25 px for the four
        /// zoom radio buttons and fills Panel2 with the WebBrowser. Each button's CheckedChanged
        /// calls ratioButtonChecked. The form is a fixed dialog without a maximize box and is sized
        /// in code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewForm));
            this.Toppanel = new System.Windows.Forms.Panel();
            this.fullRadioButton = new System.Windows.Forms.RadioButton();
            this.halfRadioButton = new System.Windows.Forms.RadioButton();
            this.QuearterRadioButton = new System.Windows.Forms.RadioButton();
            this.defaultRadioButton = new System.Windows.Forms.RadioButton();
            this.webBrowserLoad = new System.Windows.Forms.WebBrowser();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.Toppanel.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Toppanel
            // 
            this.Toppanel.Controls.Add(this.fullRadioButton);
            this.Toppanel.Controls.Add(this.halfRadioButton);
            this.Toppanel.Controls.Add(this.QuearterRadioButton);
            this.Toppanel.Controls.Add(this.defaultRadioButton);
            this.Toppanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Toppanel.Location = new System.Drawing.Point(0, 0);
            this.Toppanel.Name = "Toppanel";
            this.Toppanel.Size = new System.Drawing.Size(529, 25);
            this.Toppanel.TabIndex = 0;
            // 
            // fullRadioButton
            // 
            this.fullRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.fullRadioButton.AutoSize = true;
            this.fullRadioButton.Location = new System.Drawing.Point(177, 4);
            this.fullRadioButton.Name = "fullRadioButton";
            this.fullRadioButton.Size = new System.Drawing.Size(47, 16);
            this.fullRadioButton.TabIndex = 3;
            this.fullRadioButton.TabStop = true;
            this.fullRadioButton.Text = "100%";
            this.fullRadioButton.UseVisualStyleBackColor = true;
            this.fullRadioButton.CheckedChanged += new System.EventHandler(this.fullRadioButton_CheckedChanged);
            // 
            // halfRadioButton
            // 
            this.halfRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.halfRadioButton.AutoSize = true;
            this.halfRadioButton.Location = new System.Drawing.Point(130, 4);
            this.halfRadioButton.Name = "halfRadioButton";
            this.halfRadioButton.Size = new System.Drawing.Size(41, 16);
            this.halfRadioButton.TabIndex = 2;
            this.halfRadioButton.TabStop = true;
            this.halfRadioButton.Text = "50%";
            this.halfRadioButton.UseVisualStyleBackColor = true;
            this.halfRadioButton.CheckedChanged += new System.EventHandler(this.halfRadioButton_CheckedChanged);
            // 
            // QuearterRadioButton
            // 
            this.QuearterRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.QuearterRadioButton.AutoSize = true;
            this.QuearterRadioButton.Location = new System.Drawing.Point(83, 4);
            this.QuearterRadioButton.Name = "QuearterRadioButton";
            this.QuearterRadioButton.Size = new System.Drawing.Size(41, 16);
            this.QuearterRadioButton.TabIndex = 1;
            this.QuearterRadioButton.TabStop = true;
            this.QuearterRadioButton.Text = "25%";
            this.QuearterRadioButton.UseVisualStyleBackColor = true;
            this.QuearterRadioButton.CheckedChanged += new System.EventHandler(this.QuearterRadioButton_CheckedChanged);
            // 
            // defaultRadioButton
            // 
            this.defaultRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.defaultRadioButton.AutoSize = true;
            this.defaultRadioButton.Location = new System.Drawing.Point(12, 4);
            this.defaultRadioButton.Name = "defaultRadioButton";
            this.defaultRadioButton.Size = new System.Drawing.Size(65, 16);
            this.defaultRadioButton.TabIndex = 0;
            this.defaultRadioButton.TabStop = true;
            this.defaultRadioButton.Text = "Default";
            this.defaultRadioButton.UseVisualStyleBackColor = true;
            this.defaultRadioButton.CheckedChanged += new System.EventHandler(this.defaultRadioButton_CheckedChanged);
            // 
            // webBrowserLoad
            // 
            this.webBrowserLoad.AllowWebBrowserDrop = false;
            this.webBrowserLoad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserLoad.Location = new System.Drawing.Point(0, 0);
            this.webBrowserLoad.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserLoad.Name = "webBrowserLoad";
            this.webBrowserLoad.Size = new System.Drawing.Size(529, 377);
            this.webBrowserLoad.TabIndex = 0;
            this.webBrowserLoad.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowserLoad_DocumentCompleted);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.Toppanel);
            this.splitContainer1.Panel2.Controls.Add(this.webBrowserLoad);
            this.splitContainer1.Size = new System.Drawing.Size(529, 403);
            this.splitContainer1.SplitterDistance = 25;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 1;
            // 
            // PreviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(529, 403);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "PreviewForm";
            this.Text = "Preview";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PreviewForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PreviewForm_FormClosed);
            this.Load += new System.EventHandler(this.PreviewForm_Load);
            this.Move += new System.EventHandler(this.PreviewForm_Move);
            this.Toppanel.ResumeLayout(false);
            this.Toppanel.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
