/*
 * Part of the play-list editor control: it rebuilds the media tabs for a schedule item's screen
 * mode, gives each tab its own media grid, caps how many rows each kind of grid may hold, sends
 * main-menu actions to the toolbar handlers, and turns the scrolling-text encoding choice into an
 * encoding name. SetTabPageCount clears every tab. It sets the item's four area flags from either
 * a fixed screen-mode code or an XML layout file. It then calls AddGridControl for each new tab.
 * AddGridControl names each grid view from the tab's caption, and AppendEnabled later reads that
 * view name to pick the row cap for the selected tab, so the grids must be built before append
 * checks mean anything.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using QuataLia.PackageCore;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using System.Xml;
using DevExpress.XtraGrid.Views.Grid;
using System.Data;
using QuataLia.Utilities;

namespace QuataLia.AdPlayListEditor
{
    public partial class EditorUserControl : UserControl
    {
        #region Public members
        private int m_NewIndex = 1;
        private const int MAX_SCHEDULE_ITEM = 100;
        private const int MAX_MEDIA_ITEM = 200;
        /// <summary>
        /// Row caps that AppendEnabled checks for each kind of media grid: up to 100 rows in the
        /// video and picture grids, and exactly one in the top and bottom grids. With a cap of one,
        /// append is allowed only while the grid is empty.
        /// </summary>
        private const int MAX_VID_MEDIA_ITEM = 100;
        private const int MAX_PIC_MEDIA_ITEM = 100;
        private const int MAX_TOP_MEDIA_ITEM = 1;
        private const int MAX_BOT_MEDIA_ITEM = 1;
        private FrmProgress frmProgress;
        /// <summary>
        /// 每个节目单的视频总播放时间
        /// </summary>
        private List<Sidtime> eachTime = new List<Sidtime>();
        /// <summary>
        /// 保存提示之后是否可以继续：选“是”而没有保存时为false
        /// </summary>
        private bool confirmSave = true;
        /// <summary>
        /// Created in the constructor before InitializeComponent runs, so it exists before any
        /// designer-wired handler can fire.
        /// </summary>
        private DataSet m_DataSet;
        public static int totalTime;
        /// <summary>
        /// Backing store for the static DefaultItem property, shared by all editor instances.
        /// </summary>
        private static ScheduleItem defaultItem;

        private string m_BufferFolder;
        /// <summary>
        /// Held as an int; CurrentScreenScale hands it out as its decimal text.
        /// </summary>
        private int m_SelectScreenScale;
        private PlayListStatus m_Status;
        private SystemConfigForm m_SystemConfigForm;
        private string EMPTY_TABLE = "EmptyTable";
        private string m_LanguagePrefix = "EditorUserControl.";
        private string mediaFormatTime = "";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip editorToolStrip;
        private System.Windows.Forms.ToolStripButton openToolStripButton;
        private System.Windows.Forms.ToolStripButton closeToolStripButton;
        private System.Windows.Forms.ToolStripButton saveAsToolStripButton;
        private System.Windows.Forms.ToolStripButton saveToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton optionsToolStripButton;
        private System.Windows.Forms.ToolStripButton playerSettingsToolStripButton;
        private System.Windows.Forms.ToolStripButton createCardToolStripButton;
        private System.Windows.Forms.ToolStripButton newToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Button titleButton;
        private System.Windows.Forms.Label separatorLabel1;
        private System.Windows.Forms.Panel scheduleButtonPanel;
        private System.Windows.Forms.Button modifyScheduleButton;
        private System.Windows.Forms.Button removeScheduleButton;
        private System.Windows.Forms.Button addScheduleButton;
        private System.Windows.Forms.CheckBox scheduleCheckBox;
        private System.Windows.Forms.Label mediaLabel;
        private System.Windows.Forms.ListView scheduleListView;
        private System.Windows.Forms.ColumnHeader scheduleDateColumnHeader;
        private System.Windows.Forms.ColumnHeader scheduleTimeColumnHeader;
        private System.Windows.Forms.CheckBox scrollingTextCheckBox;
        private System.Windows.Forms.Panel scrollTextPanel;
        private System.Windows.Forms.Button browseScrollingTextButton;
        private System.Windows.Forms.PictureBox scrollTextPictureBox;
        private System.Windows.Forms.TextBox scrollingTextPathTextBox;
        private System.Windows.Forms.ColumnHeader scheduleScreenModeColumnHeader;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.Button previewButton;
        private System.Windows.Forms.Button downMediaButton;
        private System.Windows.Forms.Button upMediaButton;
        private System.Windows.Forms.Button deleteMediaButton;
        private System.Windows.Forms.Button editMediaButton;
        private System.Windows.Forms.Button appendMediaButton;
        private System.Windows.Forms.PictureBox screenModePictureBox;
        private System.Windows.Forms.Label screenModeLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripButton PreviewtoolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ComboBox scrollingTextTransparencyComboBox;
        private System.Windows.Forms.Label scrollingTextTransparencyLabel;
        private System.Windows.Forms.ComboBox scrollingTextFontcomboBox;
        private System.Windows.Forms.Label scrollingTextScorllingSpeedLabel;
        private System.Windows.Forms.ComboBox scrollingTextScorllingSpeedComboBox;
        private System.Windows.Forms.Button scrollingTextColorButton;
        private System.Windows.Forms.Button defaultButton;
        /// <summary>
        /// Public, so other code can reach this page. SetTabPageCount clears every page from
        /// mediaTabControl and makes new ones by name, so a page built from this field does not
        /// survive a screen-mode change.
        /// </summary>
        public System.Windows.Forms.TabPage vidTabPage;
        private System.Windows.Forms.Button scrollingTextBackColorButton;
        private System.Windows.Forms.Label scrollingTextBackColorLabel;
        private System.Windows.Forms.Label scrollingTextFontLabel;
        private System.Windows.Forms.Label scrollingTextColorLabel;
        private System.Windows.Forms.ComboBox scrollingTextEncodingCombox;
        private System.Windows.Forms.Label scrollingTextEncoding;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TextBox scrollingContentTextBox;
        /// <summary>
        /// AddGridControl declares locals with these same names, so the grids, views, columns and
        /// picture editors it builds at run time are never stored in these fields.
        /// </summary>
        private DevExpress.XtraGrid.GridControl vidGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView vidGridView;
        private DevExpress.XtraGrid.Columns.GridColumn numberGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn imagePreviewGridColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit previewRepositoryItemPictureEdit;
        private DevExpress.XtraGrid.Columns.GridColumn imageGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn timeIconGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn timeGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn transferGridColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit iconRepositoryItemPictureEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        /// <summary>
        /// Public. Its pages and the grid inside each page are rebuilt by SetTabPageCount each time
        /// the screen mode changes, and AppendEnabled reads its selected tab.
        /// </summary>
        public System.Windows.Forms.TabControl mediaTabControl;

        /// <summary>
        /// Static, so a change made through one editor is seen by every editor instance in the
        /// process.
        /// </summary>
        public static QuataLia.PackageCore.ScheduleItem DefaultItem
        {
            get { return EditorUserControl.defaultItem; }
            set { EditorUserControl.defaultItem = value; }
        }


        /// <summary>
        /// True only when the selected tab's grid is below its cap. It looks up the selected page,
        /// then checks the view name AddGridControl gave that page's grid. For example, a video
        /// grid with 99 rows gives true and one with 100 gives false; a top grid with 0 rows gives
        /// true and one with 1 gives false. No selected tab, a page with no grid, or a view name
        /// not listed here all give false.
        /// </summary>
        internal bool AppendEnabled
        {
            get
            {
                foreach (TabPage tabpage in mediaTabControl.TabPages)
                {
                    if (this.mediaTabControl.SelectedTab == tabpage)
                    {
                        // The loop returns on the first grid whose view name matches, so only one
                        // grid per page counts.
                        foreach (GridControl grid in tabpage.Controls)
                        {
                            if (grid.MainView.Name == "vidGridView")
                            {
                                return grid.MainView.RowCount < MAX_VID_MEDIA_ITEM;
                            }
                            else if (grid.MainView.Name == "picGridView")
                            {
                                return grid.MainView.RowCount < MAX_PIC_MEDIA_ITEM;
                            }
                            else if (grid.MainView.Name == "topGridView")
                            {
                                return grid.MainView.RowCount < MAX_TOP_MEDIA_ITEM;
                            }
                            else if (grid.MainView.Name == "botGridView")
                            {
                                return grid.MainView.RowCount < MAX_BOT_MEDIA_ITEM;
                            }
                        }
                    }
                }
                // Reached when nothing is selected or the selected page holds no grid with a known
                // view name.
                return false;
            }
        }

        internal string CurrentScreenScale
        {
            // The number is formatted as plain decimal text, e.g. 0 becomes "0".
            get { return m_SelectScreenScale.ToString(); }
        }

        internal EditorUserControl()
        {
            m_DataSet = new DataSet();

            InitializeComponent();
            // This is a static switch, so it turns off the cross-thread access check for every
            // control in the process, not just this one.
            Control.CheckForIllegalCrossThreadCalls = false;
        }

        /// <summary>
        /// Generate new tabs based on screen mode selected.
        /// </summary>
        /// <param name="sItem"></param>
        private void SetTabPageCount(ScheduleItem sItem)
        {
            // All four flags are cleared first, so after this call a flag is true only when the
            // new screen mode really has that area.
            sItem.is_vidEnabled = false;
            sItem.is_picEnabled = false;
            sItem.is_topEnabled = false;
            sItem.is_botEnabled = false;

            // The handlers come off before Clear and go back on once the new tabs and their grids
            // exist, so removing the old tabs or adding the new ones never runs the tab Selecting
            // or SelectedIndexChanged handlers on a half-built tab set.
            mediaTabControl.Selecting -= mediaTabControl_Selecting;
            mediaTabControl.SelectedIndexChanged -= mediaTabControl_SelectedIndexChanged;
            mediaTabControl.TabPages.Clear();

            // Six screen-mode codes are handled in code. "100" and "200" give only VID. "101" and
            // "102" give VID, PIC and BOT. "201" and "202" give all four tabs. The tab names
            // differ from the XML branch below ("img1TabPage" rather than "picTabPage"), but
            // AddGridControl keys on the caption, so the grids end up named the same either way.
            if (sItem.ScreenMode == "100")
            {
                mediaTabControl.TabPages.Add("vidTabPage", "VID " + "00:00:00");
                sItem.is_vidEnabled = true;
            }
            else if (sItem.ScreenMode == "200")
            {
                mediaTabControl.TabPages.Add("vidTabPage", "VID " + "00:00:00");
                sItem.is_vidEnabled = true;
            }
            else if (sItem.ScreenMode == "101")
            {
                mediaTabControl.TabPages.Add("vidTabPage", "VID " + "00:00:00");
                mediaTabControl.TabPages.Add("img1TabPage", "PIC");
                mediaTabControl.TabPages.Add("img3TabPage", "BOT");
                sItem.is_vidEnabled = true;
                sItem.is_picEnabled = true;
                sItem.is_botEnabled = true;
            }
            else if (sItem.ScreenMode == "102")
            {
                mediaTabControl.TabPages.Add("vidTabPage", "VID " + "00:00:00");
                mediaTabControl.TabPages.Add("img1TabPage", "PIC");
                mediaTabControl.TabPages.Add("img3TabPage", "BOT");
                sItem.is_vidEnabled = true;
                sItem.is_picEnabled = true;
                sItem.is_botEnabled = true;
            }
            else if (sItem.ScreenMode == "201")
            {
                mediaTabControl.TabPages.Add("vidTabPage", "VID " + "00:00:00");
                mediaTabControl.TabPages.Add("img1TabPage", "PIC");
                mediaTabControl.TabPages.Add("img2TabPage", "TOP");
                mediaTabControl.TabPages.Add("img3TabPage", "BOT");
                sItem.is_vidEnabled = true;
                sItem.is_picEnabled = true;
                sItem.is_topEnabled = true;
                sItem.is_botEnabled = true;
            }
            else if (sItem.ScreenMode == "202")
            {
                mediaTabControl.TabPages.Add("vidTabPage", "VID " + "00:00:00");
                mediaTabControl.TabPages.Add("img1TabPage", "PIC");
                mediaTabControl.TabPages.Add("img2TabPage", "TOP");
                mediaTabControl.TabPages.Add("img3TabPage", "BOT");
                sItem.is_vidEnabled = true;
                sItem.is_picEnabled = true;
                sItem.is_topEnabled = true;
                sItem.is_botEnabled = true;
            }
            else
            {
                bool success = true;
                // Any other code is read from a layout file named after it, e.g. mode "305" loads
                // StartupPath\XmlData\305.Xml.
                string ScreenXmlPath = Application.StartupPath + "\\XmlData\\" + sItem.ScreenMode + ".Xml";

                XmlDocument xDoc = new XmlDocument();
                // With no resolver, Load does not fetch any external DTD or entity the file refers
                // to.
                xDoc.XmlResolver = null;

                // A missing or badly formed file is only logged. The method then adds no tabs and
                // leaves all four flags false, and the handlers are still put back.
                try
                {
                    xDoc.Load(ScreenXmlPath);
                }
                catch
                {
                    success = false;
                    AppLogger.Log(AppLogger.LoggerLevel.Warning, "The schedule play list is invalid.");
                }

                if (success)
                {
                    // Collects one key per Area found. Only the four names in the switch count;
                    // any other area name is skipped and adds no tab.
                    List<string> listTabPage = new List<string>();
         
                    // Each Area's name attribute picks the tab and the flag. An Area listed twice
                    // adds its key twice, but the Contains checks below still make only one tab.
                    foreach (XmlNode xn in xDoc.SelectNodes("/SignwayPoster/Programme/Screen/Area"))
                    {
                        switch (xn.Attributes["name"].Value)
                        {
                            case "Video":
                                listTabPage.Add("vidTabPage");
                                sItem.is_vidEnabled = true;
                                break;
                            case "Image1":
                                listTabPage.Add("picTabPage");
                                sItem.is_picEnabled = true;
                                break;
                            case "Image2":
                                listTabPage.Add("topTabPage");
                                sItem.is_topEnabled = true;
                                break;
                            case "Image3":
                                listTabPage.Add("botTabPage");
                                sItem.is_botEnabled = true;
                                break;
                        }
                    }

                    // Tabs are added in the fixed order VID, PIC, TOP, BOT, whatever order the
                    // Areas have in the file.
                    if (listTabPage.Contains("vidTabPage"))
                    {
                        mediaTabControl.TabPages.Add("vidTabPage", "VID " + "00:00:00");
                    }
                    if (listTabPage.Contains("picTabPage"))
                    {
                        mediaTabControl.TabPages.Add("picTabPage", "PIC");
                    }
                    if (listTabPage.Contains("topTabPage"))
                    {
                        mediaTabControl.TabPages.Add("topTabPage", "TOP");
                    }
                    if (listTabPage.Contains("botTabPage"))
                    {
                        mediaTabControl.TabPages.Add("botTabPage", "BOT");
                    }
                    
                }
            }

            // Each page gets its own grid here, after all pages exist and before the handlers are
            // put back.
            foreach (TabPage tp in mediaTabControl.TabPages)
            {
                AddGridControl(tp);
            }    
            mediaTabControl.Selecting += mediaTabControl_Selecting;
            mediaTabControl.SelectedIndexChanged += mediaTabControl_SelectedIndexChanged;


        }

        /// <summary>
        /// Dynamically add GridControl according to screen mode.
        /// </summary>
        /// <param name="tabPage"></param>
        private void AddGridControl(TabPage tabPage)
        {
            // The names come from the tab caption, and the video case matches only the exact
            // starting caption "VID 00:00:00". Run this before anything changes that caption. For
            // any caption not listed, both names stay empty, and AppendEnabled then finds no known
            // view name and returns false.
            string gridControlName = "";
            string gridViewName = "";

            if (tabPage.Text == "VID " + "00:00:00")
            {
                gridControlName = "vidGridControl";
                gridViewName = "vidGridView";
            }
            else if (tabPage.Text == "PIC")
            {
                gridControlName = "img1GridControl";
                gridViewName = "picGridView";
            }
            else if (tabPage.Text == "TOP")
            {
                gridControlName = "img2GridControl";
                gridViewName = "topGridView";
            }
            else if (tabPage.Text == "BOT")
            {
                gridControlName = "img3GridControl";
                gridViewName = "botGridView";
            }

            // These locals share names with the designer fields but live only in this method; the
            // tab page holds the built grid through its Controls collection.
            GridControl gridControl = new GridControl();
            GridView gridView = new GridView();
            GridColumn numberGridColumn = new GridColumn();
            GridColumn imagePreviewGridColumn = new GridColumn();
            GridColumn imageGridColumn = new GridColumn();
            GridColumn timeIconGridColumn = new GridColumn();
            GridColumn timeGridColumn = new GridColumn();
            GridColumn transferGridColumn = new GridColumn();
            RepositoryItemPictureEdit previewRepositoryItemPictureEdit = new RepositoryItemPictureEdit();
            RepositoryItemPictureEdit iconRepositoryItemPictureEdit = new RepositoryItemPictureEdit();

            // Layout is suspended and every component is put in init mode, so the property changes
            // below are applied as one batch in EndInit, not one at a time.
            tabPage.SuspendLayout();

            ((System.ComponentModel.ISupportInitialize)(gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(previewRepositoryItemPictureEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(iconRepositoryItemPictureEdit)).BeginInit();

            // Drops are handled by the shared DragOver and DragDrop handlers hooked up below.
            gridControl.AllowDrop = true;
            gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            gridControl.Location = new System.Drawing.Point(0, 0);
            gridControl.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            gridControl.LookAndFeel.UseDefaultLookAndFeel = false;
            gridControl.LookAndFeel.UseWindowsXPTheme = true;
            gridControl.MainView = gridView;
            gridControl.Name = gridControlName;
            gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            previewRepositoryItemPictureEdit,
            iconRepositoryItemPictureEdit});
            // Dock Fill makes the grid take its page's size. This starting width of 828 equals the
            // six column widths added up: 63 + 54 + 486 + 54 + 101 + 70.
            gridControl.Size = new System.Drawing.Size(828, 245);
            gridControl.TabIndex = 13;
            gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            gridView});
            // Every grid built here uses the same drag, resize and view handlers, so those
            // handlers must find the grid through their sender, not through a field.
            gridControl.DragDrop += new System.Windows.Forms.DragEventHandler(mediaGridControl_DragDrop);
            gridControl.DragOver += new System.Windows.Forms.DragEventHandler(mediaGridControl_DragOver);
            gridControl.Resize += new System.EventHandler(mediaGridControl_Resize);

            // Even rows are light yellow and odd rows white; both only show because the even and
            // odd row appearances are turned on further down.
            gridView.Appearance.EvenRow.BackColor = System.Drawing.Color.LightYellow;
            gridView.Appearance.EvenRow.Options.UseBackColor = true;
            gridView.Appearance.OddRow.BackColor = System.Drawing.Color.White;
            gridView.Appearance.OddRow.Options.UseBackColor = true;
            gridView.Appearance.ViewCaption.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            gridView.Appearance.ViewCaption.Options.UseFont = true;
            gridView.Appearance.ViewCaption.Options.UseTextOptions = true;
            gridView.Appearance.ViewCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridView.Appearance.ViewCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            numberGridColumn,
            imagePreviewGridColumn,
            imageGridColumn,
            timeIconGridColumn,
            timeGridColumn,
            transferGridColumn});
            gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            gridView.GridControl = gridControl;
            gridView.Name = gridViewName;
            // The view does not allow typing, adding or deleting rows, so rows change only through
            // code, and RowCountChanged fires on those changes.
            gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            gridView.OptionsBehavior.Editable = false;
            gridView.OptionsCustomization.AllowColumnMoving = false;
            gridView.OptionsCustomization.AllowFilter = false;
            gridView.OptionsCustomization.AllowGroup = false;
            gridView.OptionsCustomization.AllowSort = false;
            gridView.OptionsMenu.EnableColumnMenu = false;
            gridView.OptionsMenu.EnableFooterMenu = false;
            gridView.OptionsMenu.EnableGroupPanelMenu = false;
            gridView.OptionsMenu.ShowGroupSortSummaryItems = false;
            gridView.OptionsView.EnableAppearanceEvenRow = true;
            gridView.OptionsView.EnableAppearanceOddRow = true;
            // Column headers are hidden, so the captions set below do not show in a header row.
            gridView.OptionsView.ShowColumnHeaders = false;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsView.ShowVertLines = false;
            gridView.RowHeight = 54;
            gridView.RowCountChanged += new System.EventHandler(mediaGridView_RowCountChanged);
            gridView.DoubleClick += new System.EventHandler(mediaGridView_DoubleClick);
            gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(mediaGridView_SelectionChanged);
            gridView.KeyUp += new System.Windows.Forms.KeyEventHandler(mediaGridView_KeyUp);
            // Several rows can be selected at once, so SelectionChanged and any move or delete
            // action may see more than one selected row.
            gridView.OptionsSelection.MultiSelect = true;

            numberGridColumn.AppearanceCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            numberGridColumn.AppearanceCell.Options.UseFont = true;
            numberGridColumn.AppearanceCell.Options.UseTextOptions = true;
            numberGridColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            numberGridColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            numberGridColumn.AppearanceHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            numberGridColumn.AppearanceHeader.Options.UseFont = true;
            numberGridColumn.Caption = "序号";
            // FieldName binds this column to a "sequenceNumber" field of the grid's data source.
            // The other columns bind to "previewImage", "imageFile", "intervalIcon",
            // "intervalTime" and "transferIcon", so the data source must use these exact field
            // names.
            numberGridColumn.FieldName = "sequenceNumber";
            numberGridColumn.Name = "numGridColumn";
            numberGridColumn.OptionsColumn.AllowEdit = false;
            numberGridColumn.OptionsColumn.AllowFocus = false;
            numberGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            numberGridColumn.OptionsColumn.AllowIncrementalSearch = false;
            numberGridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            numberGridColumn.OptionsColumn.AllowMove = false;
            numberGridColumn.OptionsColumn.AllowShowHide = false;
            numberGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            numberGridColumn.OptionsColumn.FixedWidth = true;
            numberGridColumn.OptionsColumn.ReadOnly = true;
            numberGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            numberGridColumn.Visible = true;
            numberGridColumn.VisibleIndex = 0;
            numberGridColumn.Width = 63;

            imagePreviewGridColumn.AppearanceCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            imagePreviewGridColumn.AppearanceCell.Options.UseFont = true;
            imagePreviewGridColumn.AppearanceHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            imagePreviewGridColumn.AppearanceHeader.Options.UseFont = true;
            imagePreviewGridColumn.Caption = "图片预览";
            // Shows the cell value as a picture through the shared preview editor.
            imagePreviewGridColumn.ColumnEdit = previewRepositoryItemPictureEdit;
            imagePreviewGridColumn.FieldName = "previewImage";
            imagePreviewGridColumn.Name = "previewGridColumn";
            imagePreviewGridColumn.OptionsColumn.AllowEdit = false;
            imagePreviewGridColumn.OptionsColumn.AllowFocus = false;
            imagePreviewGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            imagePreviewGridColumn.OptionsColumn.AllowIncrementalSearch = false;
            imagePreviewGridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            imagePreviewGridColumn.OptionsColumn.AllowMove = false;
            imagePreviewGridColumn.OptionsColumn.AllowShowHide = false;
            imagePreviewGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            imagePreviewGridColumn.OptionsColumn.FixedWidth = true;
            imagePreviewGridColumn.OptionsColumn.ReadOnly = true;
            imagePreviewGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            imagePreviewGridColumn.Visible = true;
            imagePreviewGridColumn.VisibleIndex = 1;
            imagePreviewGridColumn.Width = 54;


            previewRepositoryItemPictureEdit.Appearance.Options.UseTextOptions = true;
            previewRepositoryItemPictureEdit.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            previewRepositoryItemPictureEdit.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            previewRepositoryItemPictureEdit.Name = "repositoryItemPictureEdit1";
            // Shown in any picture cell whose value is null.
            previewRepositoryItemPictureEdit.NullText = "N/A";

            imageGridColumn.AppearanceCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            imageGridColumn.AppearanceCell.Options.UseFont = true;
            imageGridColumn.AppearanceHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            imageGridColumn.AppearanceHeader.Options.UseFont = true;
            imageGridColumn.Caption = "图片文件";
            imageGridColumn.FieldName = "imageFile";
            imageGridColumn.Name = "pathGridColumn";
            imageGridColumn.OptionsColumn.AllowEdit = false;
            imageGridColumn.OptionsColumn.AllowFocus = false;
            imageGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            imageGridColumn.OptionsColumn.AllowIncrementalSearch = false;
            imageGridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            imageGridColumn.OptionsColumn.AllowMove = false;
            imageGridColumn.OptionsColumn.AllowShowHide = false;
            imageGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // Unlike the other five columns, this one is not set to FixedWidth.
            imageGridColumn.OptionsColumn.ReadOnly = true;
            imageGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            imageGridColumn.Visible = true;
            imageGridColumn.VisibleIndex = 2;
            imageGridColumn.Width = 486;

            timeIconGridColumn.AppearanceCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            timeIconGridColumn.AppearanceCell.Options.UseFont = true;
            timeIconGridColumn.AppearanceHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            timeIconGridColumn.AppearanceHeader.Options.UseFont = true;
            timeIconGridColumn.Caption = "时间图标";
            // The time-icon and transfer columns also draw through the preview picture editor, so
            // a change to that editor affects all three picture columns.
            timeIconGridColumn.ColumnEdit = previewRepositoryItemPictureEdit;
            timeIconGridColumn.FieldName = "intervalIcon";
            timeIconGridColumn.Name = "iconGridColumn";
            timeIconGridColumn.OptionsColumn.AllowEdit = false;
            timeIconGridColumn.OptionsColumn.AllowFocus = false;
            timeIconGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            timeIconGridColumn.OptionsColumn.AllowIncrementalSearch = false;
            timeIconGridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            timeIconGridColumn.OptionsColumn.AllowMove = false;
            timeIconGridColumn.OptionsColumn.AllowShowHide = false;
            timeIconGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            timeIconGridColumn.OptionsColumn.FixedWidth = true;
            timeIconGridColumn.OptionsColumn.ReadOnly = true;
            timeIconGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            timeIconGridColumn.Visible = true;
            timeIconGridColumn.VisibleIndex = 3;
            timeIconGridColumn.Width = 54;

            timeGridColumn.AppearanceCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            timeGridColumn.AppearanceCell.Options.UseFont = true;
            timeGridColumn.AppearanceCell.Options.UseTextOptions = true;
            timeGridColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            timeGridColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            timeGridColumn.AppearanceHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            timeGridColumn.AppearanceHeader.Options.UseFont = true;
            timeGridColumn.Caption = "时间";
            timeGridColumn.FieldName = "intervalTime";
            timeGridColumn.Name = "timeGridColumn";
            timeGridColumn.OptionsColumn.AllowEdit = false;
            timeGridColumn.OptionsColumn.AllowFocus = false;
            timeGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            timeGridColumn.OptionsColumn.AllowIncrementalSearch = false;
            timeGridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            timeGridColumn.OptionsColumn.AllowMove = false;
            timeGridColumn.OptionsColumn.AllowShowHide = false;
            timeGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            timeGridColumn.OptionsColumn.FixedWidth = true;
            timeGridColumn.OptionsColumn.ReadOnly = true;
            timeGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            timeGridColumn.Visible = true;
            timeGridColumn.VisibleIndex = 4;
            timeGridColumn.Width = 101;

            transferGridColumn.AppearanceCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            transferGridColumn.AppearanceCell.Options.UseFont = true;
            transferGridColumn.AppearanceHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            transferGridColumn.AppearanceHeader.Options.UseFont = true;
            transferGridColumn.Caption = "转场效果";
            transferGridColumn.ColumnEdit = previewRepositoryItemPictureEdit;
            transferGridColumn.FieldName = "transferIcon";
            transferGridColumn.Name = "transferGridColumn";
            transferGridColumn.OptionsColumn.AllowEdit = false;
            transferGridColumn.OptionsColumn.AllowFocus = false;
            transferGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            transferGridColumn.OptionsColumn.AllowIncrementalSearch = false;
            transferGridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            transferGridColumn.OptionsColumn.AllowMove = false;
            transferGridColumn.OptionsColumn.AllowShowHide = false;
            transferGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            transferGridColumn.OptionsColumn.FixedWidth = true;
            transferGridColumn.OptionsColumn.ReadOnly = true;
            transferGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            transferGridColumn.Visible = true;
            transferGridColumn.VisibleIndex = 5;
            transferGridColumn.Width = 70;

            iconRepositoryItemPictureEdit.Name = "repositoryItemPictureEdit2";

            // false resumes layout without forcing it right away; the grid is laid out once it is
            // added to the page below.
            tabPage.ResumeLayout(false);

            ((System.ComponentModel.ISupportInitialize)(gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(previewRepositoryItemPictureEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(iconRepositoryItemPictureEdit)).EndInit();

            //add gridControl to tabpage
            tabPage.Controls.Add(gridControl);

        }
        #endregion

        #region Actions
        /// <summary>
        /// Do the action specified.
        /// </summary>
        /// <param name="action"></param>
        internal void DoAction(MainAction action)
        {
            // Each action calls its toolbar button's click handler only while that button is
            // enabled, so menu commands follow the same enabled state as the toolbar. A disabled
            // button, or any action not listed here, does nothing.
            switch (action)
            {
                case MainAction.New:
                    if (newToolStripButton.Enabled)
                    {
                        this.newToolStripButton_Click(this.newToolStripButton, new EventArgs());
                    }
                    break;
                case MainAction.Open:
                    if (openToolStripButton.Enabled)
                    {
                        this.openToolStripButton_Click(this.openToolStripButton, new EventArgs());
                    }
                    break;
                case MainAction.Close:
                    if (closeToolStripButton.Enabled)
                    {
                        this.closeToolStripButton_Click(this.closeToolStripButton, new EventArgs());
                    }
                    break;
                case MainAction.Save:
                    if (saveToolStripButton.Enabled)
                    {
                        this.saveToolStripButton_Click(this.saveToolStripButton, new EventArgs());
                    }
                    break;
                case MainAction.SaveAs:
                    if (saveAsToolStripButton.Enabled)
                    {
                        this.saveAsToolStripButton_Click(this.saveAsToolStripButton, new EventArgs());
                    }
                    break;
                case MainAction.PlayerSettings:
                    if (playerSettingsToolStripButton.Enabled)
                    {
                        this.playerSettingsToolStripButton_Click(this.playerSettingsToolStripButton, new EventArgs());
                    }
                    break;
                case MainAction.CreateCard:
                    if (createCardToolStripButton.Enabled)
                    {
                        this.createCardToolStripButton_Click(this.createCardToolStripButton, new EventArgs());
                    }
                    break;

                // Actions with no toolbar button mapped here end up in this branch and are
                // ignored.
                default:
                    break;
            }
        }
        #endregion

        #region Properties
        internal SystemConfigForm SystemConfigForm
        {
            get { return m_SystemConfigForm; }
        }

        internal String _Encoding
        {
            get
            {
                // Index 1 gives "GBK" and index 2 gives "Shift-JIS". Index 0 and -1 (nothing
                // selected) fall through to the BodyName of Encoding.Default.
                if (1 == scrollingTextEncodingCombox.SelectedIndex)
                {
                    return "GBK";
                }
                else if (2 == scrollingTextEncodingCombox.SelectedIndex)
                {
                    return "Shift-JIS";
                }
                else
                {
                    return Encoding.Default.BodyName;
                }
            }
        }
        #endregion
    }
}
