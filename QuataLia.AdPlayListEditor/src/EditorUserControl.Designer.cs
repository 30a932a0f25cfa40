using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using OpenCvSharp;
using QuataLia.Utilities;
using QuataLia; 

namespace QuataLia.AdPlayListEditor
{
    public partial class EditorUserControl : UserControl
    {
        /// <summary>
        /// Builds the toolbar, schedule list, media grid and scrolling-text bar; layout stays
        /// suspended and grids stay in BeginInit until every property is set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditorUserControl));
            this.editorToolStrip = new System.Windows.Forms.ToolStrip();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.closeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveAsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.playerSettingsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.PreviewtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.createCardToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.scheduleListView = new System.Windows.Forms.ListView();
            this.scheduleDateColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.scheduleTimeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.scheduleScreenModeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.titleButton = new System.Windows.Forms.Button();
            this.separatorLabel1 = new System.Windows.Forms.Label();
            this.scheduleButtonPanel = new System.Windows.Forms.Panel();
            this.modifyScheduleButton = new System.Windows.Forms.Button();
            this.removeScheduleButton = new System.Windows.Forms.Button();
            this.addScheduleButton = new System.Windows.Forms.Button();
            this.scheduleCheckBox = new System.Windows.Forms.CheckBox();
            this.mediaLabel = new System.Windows.Forms.Label();
            this.screenModeLabel = new System.Windows.Forms.Label();
            this.screenModePictureBox = new System.Windows.Forms.PictureBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.mediaTabControl = new System.Windows.Forms.TabControl();
            this.vidTabPage = new System.Windows.Forms.TabPage();
            this.vidGridControl = new DevExpress.XtraGrid.GridControl();
            this.vidGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.numberGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.imagePreviewGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.previewRepositoryItemPictureEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.imageGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.timeIconGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.timeGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.transferGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.iconRepositoryItemPictureEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.previewButton = new System.Windows.Forms.Button();
            this.downMediaButton = new System.Windows.Forms.Button();
            this.upMediaButton = new System.Windows.Forms.Button();
            this.deleteMediaButton = new System.Windows.Forms.Button();
            this.editMediaButton = new System.Windows.Forms.Button();
            this.appendMediaButton = new System.Windows.Forms.Button();
            this.scrollTextPanel = new System.Windows.Forms.Panel();
            this.scrollingContentTextBox = new System.Windows.Forms.TextBox();
            this.scrollingTextPathTextBox = new System.Windows.Forms.TextBox();
            this.scrollTextPictureBox = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.browseScrollingTextButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.scrollingTextEncodingCombox = new System.Windows.Forms.ComboBox();
            this.defaultButton = new System.Windows.Forms.Button();
            this.scrollingTextEncoding = new System.Windows.Forms.Label();
            this.scrollingTextFontLabel = new System.Windows.Forms.Label();
            this.scrollingTextColorLabel = new System.Windows.Forms.Label();
            this.scrollingTextBackColorLabel = new System.Windows.Forms.Label();
            this.scrollingTextBackColorButton = new System.Windows.Forms.Button();
            this.scrollingTextTransparencyComboBox = new System.Windows.Forms.ComboBox();
            this.scrollingTextCheckBox = new System.Windows.Forms.CheckBox();
            this.scrollingTextTransparencyLabel = new System.Windows.Forms.Label();
            this.scrollingTextScorllingSpeedLabel = new System.Windows.Forms.Label();
            this.scrollingTextScorllingSpeedComboBox = new System.Windows.Forms.ComboBox();
            this.scrollingTextFontcomboBox = new System.Windows.Forms.ComboBox();
            this.scrollingTextColorButton = new System.Windows.Forms.Button();
            this.editorToolStrip.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.scheduleButtonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.screenModePictureBox)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.mediaTabControl.SuspendLayout();
            this.vidTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vidGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vidGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.previewRepositoryItemPictureEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconRepositoryItemPictureEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.scrollTextPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scrollTextPictureBox)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // editorToolStrip
            // 
            this.editorToolStrip.ImageScalingSize = new System.Drawing.Size(36, 36);
            this.editorToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripButton,
            this.openToolStripButton,
            this.closeToolStripButton,
            this.saveToolStripButton,
            this.saveAsToolStripButton,
            this.toolStripSeparator1,
            this.optionsToolStripButton,
            this.playerSettingsToolStripButton,
            this.toolStripSeparator2,
            this.PreviewtoolStripButton,
            this.toolStripSeparator3,
            this.createCardToolStripButton});
            this.editorToolStrip.Location = new System.Drawing.Point(0, 0);
            this.editorToolStrip.Name = "editorToolStrip";
            this.editorToolStrip.Size = new System.Drawing.Size(1176, 55);
            this.editorToolStrip.TabIndex = 2;
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("newToolStripButton.Image")));
            this.newToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Size = new System.Drawing.Size(40, 52);
            this.newToolStripButton.Text = "New";
            this.newToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.newToolStripButton.Click += new System.EventHandler(this.newToolStripButton_Click);
            // 
            // openToolStripButton
            // 
            this.openToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripButton.Image")));
            this.openToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Size = new System.Drawing.Size(40, 52);
            this.openToolStripButton.Text = "Open";
            this.openToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.openToolStripButton.Click += new System.EventHandler(this.openToolStripButton_Click);
            // 
            // closeToolStripButton
            // 
            this.closeToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("closeToolStripButton.Image")));
            this.closeToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.closeToolStripButton.Name = "closeToolStripButton";
            this.closeToolStripButton.Size = new System.Drawing.Size(40, 52);
            this.closeToolStripButton.Text = "Close";
            this.closeToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.closeToolStripButton.Click += new System.EventHandler(this.closeToolStripButton_Click);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripButton.Image")));
            this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Size = new System.Drawing.Size(40, 52);
            this.saveToolStripButton.Text = "Save";
            this.saveToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.saveToolStripButton.Click += new System.EventHandler(this.saveToolStripButton_Click);
            // 
            // saveAsToolStripButton
            // 
            this.saveAsToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveAsToolStripButton.Image")));
            this.saveAsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveAsToolStripButton.Name = "saveAsToolStripButton";
            this.saveAsToolStripButton.Size = new System.Drawing.Size(51, 52);
            this.saveAsToolStripButton.Text = "Save As";
            this.saveAsToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.saveAsToolStripButton.Click += new System.EventHandler(this.saveAsToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 55);
            // 
            // optionsToolStripButton
            // 
            this.optionsToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("optionsToolStripButton.Image")));
            this.optionsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optionsToolStripButton.Name = "optionsToolStripButton";
            this.optionsToolStripButton.Size = new System.Drawing.Size(51, 52);
            this.optionsToolStripButton.Text = "Options";
            this.optionsToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.optionsToolStripButton.Click += new System.EventHandler(this.optionsToolStripButton_Click);
            // 
            // playerSettingsToolStripButton
            // 
            this.playerSettingsToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("playerSettingsToolStripButton.Image")));
            this.playerSettingsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.playerSettingsToolStripButton.Name = "playerSettingsToolStripButton";
            this.playerSettingsToolStripButton.Size = new System.Drawing.Size(99, 52);
            this.playerSettingsToolStripButton.Text = "Player Settings";
            this.playerSettingsToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.playerSettingsToolStripButton.Click += new System.EventHandler(this.playerSettingsToolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 55);
            // 
            // PreviewtoolStripButton
            // 
            this.PreviewtoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("PreviewtoolStripButton.Image")));
            this.PreviewtoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PreviewtoolStripButton.Name = "PreviewtoolStripButton";
            this.PreviewtoolStripButton.Size = new System.Drawing.Size(51, 52);
            this.PreviewtoolStripButton.Text = "Preview";
            this.PreviewtoolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.PreviewtoolStripButton.Click += new System.EventHandler(this.PreviewtoolStripButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 55);
            // 
            // createCardToolStripButton
            // 
            this.createCardToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("createCardToolStripButton.Image")));
            this.createCardToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.createCardToolStripButton.Name = "createCardToolStripButton";
            this.createCardToolStripButton.Size = new System.Drawing.Size(75, 52);
            this.createCardToolStripButton.Text = "Create Card";
            this.createCardToolStripButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.createCardToolStripButton.Click += new System.EventHandler(this.createCardToolStripButton_Click);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 4;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 58F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel.Controls.Add(this.scheduleListView, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.titleButton, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.separatorLabel1, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.scheduleButtonPanel, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.scheduleCheckBox, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.mediaLabel, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.screenModeLabel, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.screenModePictureBox, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.splitContainer1, 0, 6);
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 55);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 7;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 143F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(1176, 573);
            this.tableLayoutPanel.TabIndex = 3;
            // 
            // scheduleListView
            // 
            this.scheduleListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.scheduleDateColumnHeader,
            this.scheduleTimeColumnHeader,
            this.scheduleScreenModeColumnHeader});
            this.scheduleListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scheduleListView.Enabled = false;
            this.scheduleListView.FullRowSelect = true;
            this.scheduleListView.HideSelection = false;
            this.scheduleListView.Location = new System.Drawing.Point(3, 73);
            this.scheduleListView.MultiSelect = false;
            this.scheduleListView.Name = "scheduleListView";
            this.scheduleListView.Size = new System.Drawing.Size(875, 137);
            this.scheduleListView.TabIndex = 8;
            this.scheduleListView.UseCompatibleStateImageBehavior = false;
            this.scheduleListView.View = System.Windows.Forms.View.Details;
            this.scheduleListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.scheduleListView_ItemSelectionChanged);
            this.scheduleListView.SizeChanged += new System.EventHandler(this.scheduleListView_SizeChanged);
            this.scheduleListView.DoubleClick += new System.EventHandler(this.scheduleListView_DoubleClick);
            // 
            // scheduleDateColumnHeader
            // 
            this.scheduleDateColumnHeader.Text = "Date";
            this.scheduleDateColumnHeader.Width = 164;
            // 
            // scheduleTimeColumnHeader
            // 
            this.scheduleTimeColumnHeader.Text = "Time";
            this.scheduleTimeColumnHeader.Width = 125;
            // 
            // scheduleScreenModeColumnHeader
            // 
            this.scheduleScreenModeColumnHeader.Text = "Screen Mode";
            this.scheduleScreenModeColumnHeader.Width = 245;
            // 
            // titleButton
            // 
            this.tableLayoutPanel.SetColumnSpan(this.titleButton, 4);
            this.titleButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titleButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.titleButton.Location = new System.Drawing.Point(3, 3);
            this.titleButton.Name = "titleButton";
            this.titleButton.Size = new System.Drawing.Size(1170, 36);
            this.titleButton.TabIndex = 0;
            this.titleButton.Text = "No Active MPS";
            this.titleButton.UseVisualStyleBackColor = true;
            // 
            // separatorLabel1
            // 
            this.separatorLabel1.AutoSize = true;
            this.separatorLabel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel.SetColumnSpan(this.separatorLabel1, 4);
            this.separatorLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.separatorLabel1.Location = new System.Drawing.Point(3, 218);
            this.separatorLabel1.Name = "separatorLabel1";
            this.separatorLabel1.Size = new System.Drawing.Size(1170, 2);
            this.separatorLabel1.TabIndex = 1;
            // 
            // scheduleButtonPanel
            // 
            this.scheduleButtonPanel.Controls.Add(this.modifyScheduleButton);
            this.scheduleButtonPanel.Controls.Add(this.removeScheduleButton);
            this.scheduleButtonPanel.Controls.Add(this.addScheduleButton);
            this.scheduleButtonPanel.Dock = DockStyle.Fill;
            this.scheduleButtonPanel.Location = new System.Drawing.Point(884, 73);
            this.scheduleButtonPanel.Name = "scheduleButtonPanel";
            this.scheduleButtonPanel.Size = new System.Drawing.Size(111, 137);
            this.scheduleButtonPanel.TabIndex = 3;
            // 
            // modifyScheduleButton
            // 
            this.modifyScheduleButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.modifyScheduleButton.Enabled = false;
            this.modifyScheduleButton.Location = new System.Drawing.Point(9, 57);
            this.modifyScheduleButton.Name = "modifyScheduleButton";
            this.modifyScheduleButton.Size = new System.Drawing.Size(90, 21);
            this.modifyScheduleButton.TabIndex = 2;
            this.modifyScheduleButton.Text = "Modify";
            this.modifyScheduleButton.UseVisualStyleBackColor = true;
            this.modifyScheduleButton.Click += new System.EventHandler(this.modifyScheduleButton_Click);
            // 
            // removeScheduleButton
            // 
            this.removeScheduleButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.removeScheduleButton.Enabled = false;
            this.removeScheduleButton.Location = new System.Drawing.Point(9, 30);
            this.removeScheduleButton.Name = "removeScheduleButton";
            this.removeScheduleButton.Size = new System.Drawing.Size(90, 21);
            this.removeScheduleButton.TabIndex = 1;
            this.removeScheduleButton.Text = "Remove";
            this.removeScheduleButton.UseVisualStyleBackColor = true;
            this.removeScheduleButton.Click += new System.EventHandler(this.removeScheduleButton_Click);
            // 
            // addScheduleButton
            // 
            this.addScheduleButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.addScheduleButton.Enabled = false;
            this.addScheduleButton.Location = new System.Drawing.Point(9, 3);
            this.addScheduleButton.Name = "addScheduleButton";
            this.addScheduleButton.Size = new System.Drawing.Size(90, 21);
            this.addScheduleButton.TabIndex = 0;
            this.addScheduleButton.Text = "Add";
            this.addScheduleButton.UseVisualStyleBackColor = true;
            this.addScheduleButton.Click += new System.EventHandler(this.addScheduleButton_Click);
            // 
            // scheduleCheckBox
            // 
            this.scheduleCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.scheduleCheckBox.AutoSize = true;
            this.scheduleCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.scheduleCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.scheduleCheckBox.Location = new System.Drawing.Point(3, 45);
            this.scheduleCheckBox.Name = "scheduleCheckBox";
            this.scheduleCheckBox.Size = new System.Drawing.Size(94, 21);
            this.scheduleCheckBox.TabIndex = 6;
            this.scheduleCheckBox.Text = "Schedule";
            this.scheduleCheckBox.UseVisualStyleBackColor = false;
            this.scheduleCheckBox.CheckedChanged += new System.EventHandler(this.scheduleCheckBox_CheckedChanged);
            // 
            // mediaLabel
            // 
            this.mediaLabel.AutoSize = true;
            this.mediaLabel.BackColor = System.Drawing.Color.Transparent;
            this.mediaLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.mediaLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.mediaLabel.Location = new System.Drawing.Point(3, 220);
            this.mediaLabel.Name = "mediaLabel";
            this.mediaLabel.Size = new System.Drawing.Size(51, 8);
            this.mediaLabel.TabIndex = 7;
            this.mediaLabel.Text = "Media";
            this.mediaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mediaLabel.Visible = false;
            // 
            // screenModeLabel
            // 
            this.screenModeLabel.AutoSize = true;
            this.screenModeLabel.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel.SetColumnSpan(this.screenModeLabel, 3);
            this.screenModeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.screenModeLabel.Location = new System.Drawing.Point(3, 213);
            this.screenModeLabel.Name = "screenModeLabel";
            this.screenModeLabel.Size = new System.Drawing.Size(0, 5);
            this.screenModeLabel.TabIndex = 15;
            this.screenModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.screenModeLabel.Visible = false;
            // 
            // screenModePictureBox
            // 
            this.tableLayoutPanel.SetColumnSpan(this.screenModePictureBox, 2);
            this.screenModePictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.screenModePictureBox.Location = new System.Drawing.Point(1001, 45);
            this.screenModePictureBox.Name = "screenModePictureBox";
            this.tableLayoutPanel.SetRowSpan(this.screenModePictureBox, 2);
            this.screenModePictureBox.Size = new System.Drawing.Size(172, 165);
            this.screenModePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.screenModePictureBox.TabIndex = 14;
            this.screenModePictureBox.TabStop = false;
            // 
            // splitContainer1
            // 
            this.tableLayoutPanel.SetColumnSpan(this.splitContainer1, 4);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 231);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.mediaTabControl);
            this.splitContainer1.Panel1.Controls.Add(this.buttonPanel);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.scrollTextPanel);
            this.splitContainer1.Panel2.Controls.Add(this.flowLayoutPanel1);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Size = new System.Drawing.Size(1170, 339);
            this.splitContainer1.SplitterDistance = 260;
            this.splitContainer1.TabIndex = 19;
            // 
            // mediaTabControl
            // 
            this.mediaTabControl.Controls.Add(this.vidTabPage);
            this.mediaTabControl.Dock = DockStyle.Fill;
            this.mediaTabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.mediaTabControl.ItemSize = new System.Drawing.Size(100, 17);
            this.mediaTabControl.Location = new System.Drawing.Point(0, 0);
            this.mediaTabControl.Name = "mediaTabControl";
            this.mediaTabControl.SelectedIndex = 0;
            this.mediaTabControl.Size = new System.Drawing.Size(1056, 260);
            this.mediaTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.mediaTabControl.TabIndex = 13;
            this.mediaTabControl.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mediaTabControl_DrawItem);
            this.mediaTabControl.SelectedIndexChanged += new System.EventHandler(this.mediaTabControl_SelectedIndexChanged);
            this.mediaTabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.mediaTabControl_Selecting);
            // 
            // vidTabPage
            // 
            this.vidTabPage.Controls.Add(this.vidGridControl);
            this.vidTabPage.Location = new System.Drawing.Point(4, 21);
            this.vidTabPage.Name = "vidTabPage";
            this.vidTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.vidTabPage.Size = new System.Drawing.Size(1048, 235);
            this.vidTabPage.TabIndex = 0;
            this.vidTabPage.Text = "VID  00:00:00";
            this.vidTabPage.UseVisualStyleBackColor = true;
            // 
            // vidGridControl
            // 
            this.vidGridControl.AllowDrop = true;
            this.vidGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vidGridControl.Location = new System.Drawing.Point(3, 3);
            this.vidGridControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.vidGridControl.LookAndFeel.UseWindowsXPTheme = true;
            this.vidGridControl.MainView = this.vidGridView;
            this.vidGridControl.Name = "vidGridControl";
            this.vidGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.previewRepositoryItemPictureEdit,
            this.iconRepositoryItemPictureEdit});
            this.vidGridControl.Size = new System.Drawing.Size(1042, 229);
            this.vidGridControl.TabIndex = 13;
            this.vidGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vidGridView,
            this.gridView1});
            this.vidGridControl.DragDrop += new System.Windows.Forms.DragEventHandler(this.mediaGridControl_DragDrop);
            this.vidGridControl.DragOver += new System.Windows.Forms.DragEventHandler(this.mediaGridControl_DragOver);
            this.vidGridControl.Resize += new System.EventHandler(this.mediaGridControl_Resize);
            // 
            // vidGridView
            // 
            this.vidGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.LightYellow;
            this.vidGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.vidGridView.Appearance.OddRow.BackColor = System.Drawing.Color.White;
            this.vidGridView.Appearance.OddRow.Options.UseBackColor = true;
            this.vidGridView.Appearance.ViewCaption.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.vidGridView.Appearance.ViewCaption.Options.UseFont = true;
            this.vidGridView.Appearance.ViewCaption.Options.UseTextOptions = true;
            this.vidGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.numberGridColumn,
            this.imagePreviewGridColumn,
            this.imageGridColumn,
            this.timeIconGridColumn,
            this.timeGridColumn,
            this.transferGridColumn});
            this.vidGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.vidGridView.GridControl = this.vidGridControl;
            this.vidGridView.Name = "vidGridView";
            this.vidGridView.OptionsBehavior.Editable = false;
            this.vidGridView.OptionsCustomization.AllowColumnMoving = false;
            this.vidGridView.OptionsCustomization.AllowFilter = false;
            this.vidGridView.OptionsCustomization.AllowGroup = false;
            this.vidGridView.OptionsCustomization.AllowSort = false;
            this.vidGridView.OptionsMenu.EnableColumnMenu = false;
            this.vidGridView.OptionsMenu.EnableFooterMenu = false;
            this.vidGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.vidGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.vidGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.vidGridView.OptionsView.EnableAppearanceOddRow = true;
            this.vidGridView.OptionsView.ShowColumnHeaders = false;
            this.vidGridView.OptionsView.ShowGroupPanel = false;
            this.vidGridView.OptionsView.ShowVertLines = false;
            this.vidGridView.RowHeight = 54;
            this.vidGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.mediaGridView_SelectionChanged);
            this.vidGridView.DoubleClick += new System.EventHandler(this.mediaGridView_DoubleClick);
            this.vidGridView.RowCountChanged += new System.EventHandler(this.mediaGridView_RowCountChanged);
            // 
            // numberGridColumn
            // 
            this.numberGridColumn.AppearanceCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.numberGridColumn.AppearanceCell.Options.UseFont = true;
            this.numberGridColumn.AppearanceCell.Options.UseTextOptions = true;
            this.numberGridColumn.AppearanceHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.numberGridColumn.AppearanceHeader.Options.UseFont = true;
            this.numberGridColumn.Caption = "序号";
            this.numberGridColumn.FieldName = "sequenceNumber";
            this.numberGridColumn.Name = "numberGridColumn";
            this.numberGridColumn.OptionsColumn.AllowEdit = false;
            this.numberGridColumn.OptionsColumn.AllowFocus = false;
            this.numberGridColumn.OptionsColumn.AllowIncrementalSearch = false;
            this.numberGridColumn.OptionsColumn.AllowMove = false;
            this.numberGridColumn.OptionsColumn.AllowShowHide = false;
            this.numberGridColumn.OptionsColumn.FixedWidth = true;
            this.numberGridColumn.OptionsColumn.ReadOnly = true;
            this.numberGridColumn.OptionsColumn.ShowCaption = false;
            this.numberGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            this.numberGridColumn.Visible = true;
            this.numberGridColumn.VisibleIndex = 0;
            this.numberGridColumn.Width = 63;
            // 
            // imagePreviewGridColumn
            // 
            this.imagePreviewGridColumn.AppearanceCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.imagePreviewGridColumn.AppearanceCell.Options.UseFont = true;
            this.imagePreviewGridColumn.AppearanceHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.imagePreviewGridColumn.AppearanceHeader.Options.UseFont = true;
            this.imagePreviewGridColumn.Caption = "图片预览";
            this.imagePreviewGridColumn.ColumnEdit = this.previewRepositoryItemPictureEdit;
            this.imagePreviewGridColumn.FieldName = "previewImage";
            this.imagePreviewGridColumn.Name = "imagePreviewGridColumn";
            this.imagePreviewGridColumn.OptionsColumn.AllowEdit = false;
            this.imagePreviewGridColumn.OptionsColumn.AllowFocus = false;
            this.imagePreviewGridColumn.OptionsColumn.AllowIncrementalSearch = false;
            this.imagePreviewGridColumn.OptionsColumn.AllowMove = false;
            this.imagePreviewGridColumn.OptionsColumn.AllowShowHide = false;
            this.imagePreviewGridColumn.OptionsColumn.FixedWidth = true;
            this.imagePreviewGridColumn.OptionsColumn.ReadOnly = true;
            this.imagePreviewGridColumn.OptionsColumn.ShowCaption = false;
            this.imagePreviewGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            this.imagePreviewGridColumn.Visible = true;
            this.imagePreviewGridColumn.VisibleIndex = 1;
            this.imagePreviewGridColumn.Width = 54;
            // 
            // previewRepositoryItemPictureEdit
            // 
            this.previewRepositoryItemPictureEdit.Appearance.Options.UseTextOptions = true;
            this.previewRepositoryItemPictureEdit.Name = "previewRepositoryItemPictureEdit";
            this.previewRepositoryItemPictureEdit.NullText = "N/A";
            // 
            // imageGridColumn
            // 
            this.imageGridColumn.AppearanceCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.imageGridColumn.AppearanceCell.Options.UseFont = true;
            this.imageGridColumn.AppearanceHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.imageGridColumn.AppearanceHeader.Options.UseFont = true;
            this.imageGridColumn.Caption = "图片文件";
            this.imageGridColumn.FieldName = "imageFile";
            this.imageGridColumn.Name = "imageGridColumn";
            this.imageGridColumn.OptionsColumn.AllowEdit = false;
            this.imageGridColumn.OptionsColumn.AllowFocus = false;
            this.imageGridColumn.OptionsColumn.AllowIncrementalSearch = false;
            this.imageGridColumn.OptionsColumn.AllowMove = false;
            this.imageGridColumn.OptionsColumn.AllowShowHide = false;
            this.imageGridColumn.OptionsColumn.ReadOnly = true;
            this.imageGridColumn.OptionsColumn.ShowCaption = false;
            this.imageGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            this.imageGridColumn.Visible = true;
            this.imageGridColumn.VisibleIndex = 2;
            this.imageGridColumn.Width = 486;
            // 
            // timeIconGridColumn
            // 
            this.timeIconGridColumn.AppearanceCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.timeIconGridColumn.AppearanceCell.Options.UseFont = true;
            this.timeIconGridColumn.AppearanceHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.timeIconGridColumn.AppearanceHeader.Options.UseFont = true;
            this.timeIconGridColumn.Caption = "时间图标";
            this.timeIconGridColumn.ColumnEdit = this.previewRepositoryItemPictureEdit;
            this.timeIconGridColumn.FieldName = "intervalIcon";
            this.timeIconGridColumn.Name = "timeIconGridColumn";
            this.timeIconGridColumn.OptionsColumn.AllowEdit = false;
            this.timeIconGridColumn.OptionsColumn.AllowFocus = false;
            this.timeIconGridColumn.OptionsColumn.AllowIncrementalSearch = false;
            this.timeIconGridColumn.OptionsColumn.AllowMove = false;
            this.timeIconGridColumn.OptionsColumn.AllowShowHide = false;
            this.timeIconGridColumn.OptionsColumn.FixedWidth = true;
            this.timeIconGridColumn.OptionsColumn.ReadOnly = true;
            this.timeIconGridColumn.OptionsColumn.ShowCaption = false;
            this.timeIconGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            this.timeIconGridColumn.Visible = true;
            this.timeIconGridColumn.VisibleIndex = 3;
            this.timeIconGridColumn.Width = 54;
            // 
            // timeGridColumn
            // 
            this.timeGridColumn.AppearanceCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.timeGridColumn.AppearanceCell.Options.UseFont = true;
            this.timeGridColumn.AppearanceCell.Options.UseTextOptions = true;
            this.timeGridColumn.AppearanceHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.timeGridColumn.AppearanceHeader.Options.UseFont = true;
            this.timeGridColumn.Caption = "时间";
            this.timeGridColumn.FieldName = "intervalTime";
            this.timeGridColumn.Name = "timeGridColumn";
            this.timeGridColumn.OptionsColumn.AllowEdit = false;
            this.timeGridColumn.OptionsColumn.AllowFocus = false;
            this.timeGridColumn.OptionsColumn.AllowIncrementalSearch = false;
            this.timeGridColumn.OptionsColumn.AllowMove = false;
            this.timeGridColumn.OptionsColumn.AllowShowHide = false;
            this.timeGridColumn.OptionsColumn.FixedWidth = true;
            this.timeGridColumn.OptionsColumn.ReadOnly = true;
            this.timeGridColumn.OptionsColumn.ShowCaption = false;
            this.timeGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            this.timeGridColumn.Visible = true;
            this.timeGridColumn.VisibleIndex = 4;
            this.timeGridColumn.Width = 101;
            // 
            // transferGridColumn
            // 
            this.transferGridColumn.AppearanceCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.transferGridColumn.AppearanceCell.Options.UseFont = true;
            this.transferGridColumn.AppearanceHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.transferGridColumn.AppearanceHeader.Options.UseFont = true;
            this.transferGridColumn.Caption = "转场效果";
            this.transferGridColumn.ColumnEdit = this.previewRepositoryItemPictureEdit;
            this.transferGridColumn.FieldName = "transferIcon";
            this.transferGridColumn.Name = "transferGridColumn";
            this.transferGridColumn.OptionsColumn.AllowEdit = false;
            this.transferGridColumn.OptionsColumn.AllowFocus = false;
            this.transferGridColumn.OptionsColumn.AllowIncrementalSearch = false;
            this.transferGridColumn.OptionsColumn.AllowMove = false;
            this.transferGridColumn.OptionsColumn.AllowShowHide = false;
            this.transferGridColumn.OptionsColumn.FixedWidth = true;
            this.transferGridColumn.OptionsColumn.ReadOnly = true;
            this.transferGridColumn.OptionsColumn.ShowCaption = false;
            this.transferGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            this.transferGridColumn.Visible = true;
            this.transferGridColumn.VisibleIndex = 5;
            this.transferGridColumn.Width = 70;
            // 
            // iconRepositoryItemPictureEdit
            // 
            this.iconRepositoryItemPictureEdit.Name = "iconRepositoryItemPictureEdit";
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.vidGridControl;
            this.gridView1.Name = "gridView1";
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.previewButton);
            this.buttonPanel.Controls.Add(this.downMediaButton);
            this.buttonPanel.Controls.Add(this.upMediaButton);
            this.buttonPanel.Controls.Add(this.deleteMediaButton);
            this.buttonPanel.Controls.Add(this.editMediaButton);
            this.buttonPanel.Controls.Add(this.appendMediaButton);
            this.buttonPanel.Dock = DockStyle.Right;
            this.buttonPanel.Location = new System.Drawing.Point(1056, 0);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(114, 260);
            this.buttonPanel.TabIndex = 13;
            // 
            // previewButton
            // 
            this.previewButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.previewButton.Location = new System.Drawing.Point(13, 201);
            this.previewButton.Name = "previewButton";
            this.previewButton.Size = new System.Drawing.Size(90, 21);
            this.previewButton.TabIndex = 8;
            this.previewButton.Text = "Preview";
            this.previewButton.UseVisualStyleBackColor = true;
            this.previewButton.Visible = false;
            this.previewButton.Click += new System.EventHandler(this.previewMediaButton_Click);
            // 
            // downMediaButton
            // 
            this.downMediaButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.downMediaButton.Enabled = false;
            this.downMediaButton.Location = new System.Drawing.Point(13, 129);
            this.downMediaButton.Name = "downMediaButton";
            this.downMediaButton.Size = new System.Drawing.Size(90, 21);
            this.downMediaButton.TabIndex = 7;
            this.downMediaButton.Text = "Down";
            this.downMediaButton.UseVisualStyleBackColor = true;
            this.downMediaButton.Click += new System.EventHandler(this.downMediaButton_Click);
            // 
            // upMediaButton
            // 
            this.upMediaButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.upMediaButton.Enabled = false;
            this.upMediaButton.Location = new System.Drawing.Point(13, 102);
            this.upMediaButton.Name = "upMediaButton";
            this.upMediaButton.Size = new System.Drawing.Size(90, 21);
            this.upMediaButton.TabIndex = 6;
            this.upMediaButton.Text = "Up";
            this.upMediaButton.UseVisualStyleBackColor = true;
            this.upMediaButton.Click += new System.EventHandler(this.upMediaButton_Click);
            // 
            // deleteMediaButton
            // 
            this.deleteMediaButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.deleteMediaButton.Enabled = false;
            this.deleteMediaButton.Location = new System.Drawing.Point(13, 75);
            this.deleteMediaButton.Name = "deleteMediaButton";
            this.deleteMediaButton.Size = new System.Drawing.Size(90, 21);
            this.deleteMediaButton.TabIndex = 5;
            this.deleteMediaButton.Text = "Delete";
            this.deleteMediaButton.UseVisualStyleBackColor = true;
            this.deleteMediaButton.Click += new System.EventHandler(this.deleteMediaButton_Click);
            // 
            // editMediaButton
            // 
            this.editMediaButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.editMediaButton.Enabled = false;
            this.editMediaButton.Location = new System.Drawing.Point(13, 48);
            this.editMediaButton.Name = "editMediaButton";
            this.editMediaButton.Size = new System.Drawing.Size(90, 21);
            this.editMediaButton.TabIndex = 4;
            this.editMediaButton.Text = "Edit";
            this.editMediaButton.UseVisualStyleBackColor = true;
            this.editMediaButton.Click += new System.EventHandler(this.editMediaButton_Click);
            // 
            // appendMediaButton
            // 
            this.appendMediaButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.appendMediaButton.Location = new System.Drawing.Point(13, 21);
            this.appendMediaButton.Name = "appendMediaButton";
            this.appendMediaButton.Size = new System.Drawing.Size(90, 21);
            this.appendMediaButton.TabIndex = 3;
            this.appendMediaButton.Text = "Append";
            this.appendMediaButton.UseVisualStyleBackColor = true;
            this.appendMediaButton.Click += new System.EventHandler(this.appendMediaButton_Click);
            // 
            // scrollTextPanel
            // 
            this.scrollTextPanel.BackColor = System.Drawing.Color.Transparent;
            this.scrollTextPanel.Controls.Add(this.scrollingContentTextBox);
            this.scrollTextPanel.Controls.Add(this.scrollingTextPathTextBox);
            this.scrollTextPanel.Controls.Add(this.scrollTextPictureBox);
            this.scrollTextPanel.Dock = DockStyle.Fill;
            this.scrollTextPanel.Location = new System.Drawing.Point(0, 22);
            this.scrollTextPanel.Name = "scrollTextPanel";
            this.scrollTextPanel.Size = new System.Drawing.Size(1071, 53);
            this.scrollTextPanel.TabIndex = 12;
            this.scrollTextPanel.Resize += new System.EventHandler(this.scrollTextPanel_Resize);
            // 
            // scrollingContentTextBox
            // 
            this.scrollingContentTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollingContentTextBox.Location = new System.Drawing.Point(51, 0);
            this.scrollingContentTextBox.Multiline = true;
            this.scrollingContentTextBox.Name = "scrollingContentTextBox";
            this.scrollingContentTextBox.Size = new System.Drawing.Size(1020, 53);
            this.scrollingContentTextBox.TabIndex = 2;
            this.scrollingContentTextBox.TextChanged += new System.EventHandler(this.scrollingContentTextBox_TextChanged);
            this.scrollingContentTextBox.Enter += new System.EventHandler(this.scrollingContentTextBox_Enter);
            this.scrollingContentTextBox.Leave += new System.EventHandler(this.scrollingContentTextBox_Leave);
            // 
            // scrollingTextPathTextBox
            // 
            this.scrollingTextPathTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.scrollingTextPathTextBox.Location = new System.Drawing.Point(51, 5);
            this.scrollingTextPathTextBox.Multiline = true;
            this.scrollingTextPathTextBox.Name = "scrollingTextPathTextBox";
            this.scrollingTextPathTextBox.ReadOnly = true;
            this.scrollingTextPathTextBox.Size = new System.Drawing.Size(1020, 10);
            this.scrollingTextPathTextBox.TabIndex = 1;
            this.scrollingTextPathTextBox.Visible = false;
            // 
            // scrollTextPictureBox
            // 
            this.scrollTextPictureBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.scrollTextPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("scrollTextPictureBox.Image")));
            this.scrollTextPictureBox.Location = new System.Drawing.Point(0, 0);
            this.scrollTextPictureBox.Name = "scrollTextPictureBox";
            this.scrollTextPictureBox.Size = new System.Drawing.Size(51, 53);
            this.scrollTextPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.scrollTextPictureBox.TabIndex = 0;
            this.scrollTextPictureBox.TabStop = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.browseScrollingTextButton);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(1071, 22);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(99, 53);
            this.flowLayoutPanel1.TabIndex = 28;
            // 
            // browseScrollingTextButton
            // 
            this.browseScrollingTextButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.browseScrollingTextButton.Location = new System.Drawing.Point(3, 3);
            this.browseScrollingTextButton.Name = "browseScrollingTextButton";
            this.browseScrollingTextButton.Size = new System.Drawing.Size(90, 21);
            this.browseScrollingTextButton.TabIndex = 8;
            this.browseScrollingTextButton.Text = "Browse";
            this.browseScrollingTextButton.UseVisualStyleBackColor = true;
            this.browseScrollingTextButton.Click += new System.EventHandler(this.browseScrollingTextButton_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.scrollingTextEncodingCombox);
            this.panel1.Controls.Add(this.defaultButton);
            this.panel1.Controls.Add(this.scrollingTextEncoding);
            this.panel1.Controls.Add(this.scrollingTextFontLabel);
            this.panel1.Controls.Add(this.scrollingTextColorLabel);
            this.panel1.Controls.Add(this.scrollingTextBackColorLabel);
            this.panel1.Controls.Add(this.scrollingTextBackColorButton);
            this.panel1.Controls.Add(this.scrollingTextTransparencyComboBox);
            this.panel1.Controls.Add(this.scrollingTextCheckBox);
            this.panel1.Controls.Add(this.scrollingTextTransparencyLabel);
            this.panel1.Controls.Add(this.scrollingTextScorllingSpeedLabel);
            this.panel1.Controls.Add(this.scrollingTextScorllingSpeedComboBox);
            this.panel1.Controls.Add(this.scrollingTextFontcomboBox);
            this.panel1.Controls.Add(this.scrollingTextColorButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1170, 22);
            this.panel1.TabIndex = 17;
            // 
            // scrollingTextEncodingCombox
            // 
            this.scrollingTextEncodingCombox.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.scrollingTextEncodingCombox.Enabled = false;
            this.scrollingTextEncodingCombox.FormattingEnabled = true;
            this.scrollingTextEncodingCombox.Location = new System.Drawing.Point(408, 1);
            this.scrollingTextEncodingCombox.Name = "scrollingTextEncodingCombox";
            this.scrollingTextEncodingCombox.Size = new System.Drawing.Size(81, 20);
            this.scrollingTextEncodingCombox.TabIndex = 38;
            this.scrollingTextEncodingCombox.SelectedIndexChanged += new System.EventHandler(this.scrollingTextEncodingCombox_SelectedIndexChanged);
            // 
            // defaultButton
            // 
            this.defaultButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.defaultButton.Enabled = false;
            this.defaultButton.Location = new System.Drawing.Point(1074, 1);
            this.defaultButton.Name = "defaultButton";
            this.defaultButton.Size = new System.Drawing.Size(90, 21);
            this.defaultButton.TabIndex = 27;
            this.defaultButton.Text = "Default";
            this.defaultButton.UseVisualStyleBackColor = true;
            this.defaultButton.Click += new System.EventHandler(this.defaultButton_Click);
            // 
            // scrollingTextEncoding
            // 
            this.scrollingTextEncoding.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.scrollingTextEncoding.AutoSize = true;
            this.scrollingTextEncoding.Location = new System.Drawing.Point(355, 5);
            this.scrollingTextEncoding.Name = "scrollingTextEncoding";
            this.scrollingTextEncoding.Size = new System.Drawing.Size(53, 12);
            this.scrollingTextEncoding.TabIndex = 37;
            this.scrollingTextEncoding.Text = "Encoding";
            // 
            // scrollingTextFontLabel
            // 
            this.scrollingTextFontLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.scrollingTextFontLabel.Location = new System.Drawing.Point(489, 5);
            this.scrollingTextFontLabel.Name = "scrollingTextFontLabel";
            this.scrollingTextFontLabel.Size = new System.Drawing.Size(53, 12);
            this.scrollingTextFontLabel.TabIndex = 36;
            this.scrollingTextFontLabel.Text = "FontSize";
            this.scrollingTextFontLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // scrollingTextColorLabel
            // 
            this.scrollingTextColorLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.scrollingTextColorLabel.Location = new System.Drawing.Point(601, 5);
            this.scrollingTextColorLabel.Name = "scrollingTextColorLabel";
            this.scrollingTextColorLabel.Size = new System.Drawing.Size(35, 12);
            this.scrollingTextColorLabel.TabIndex = 35;
            this.scrollingTextColorLabel.Text = "Color";
            this.scrollingTextColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // scrollingTextBackColorLabel
            // 
            this.scrollingTextBackColorLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.scrollingTextBackColorLabel.Location = new System.Drawing.Point(830, 5);
            this.scrollingTextBackColorLabel.Name = "scrollingTextBackColorLabel";
            this.scrollingTextBackColorLabel.Size = new System.Drawing.Size(58, 12);
            this.scrollingTextBackColorLabel.TabIndex = 34;
            this.scrollingTextBackColorLabel.Text = "BG Color";
            this.scrollingTextBackColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // scrollingTextBackColorButton
            // 
            this.scrollingTextBackColorButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.scrollingTextBackColorButton.Enabled = false;
            this.scrollingTextBackColorButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.scrollingTextBackColorButton.Location = new System.Drawing.Point(894, 1);
            this.scrollingTextBackColorButton.Name = "scrollingTextBackColorButton";
            this.scrollingTextBackColorButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.scrollingTextBackColorButton.Size = new System.Drawing.Size(29, 20);
            this.scrollingTextBackColorButton.TabIndex = 33;
            this.scrollingTextBackColorButton.UseVisualStyleBackColor = true;
            this.scrollingTextBackColorButton.Click += new System.EventHandler(this.scrollingTextBackColorButton_Click);
            // 
            // scrollingTextTransparencyComboBox
            // 
            this.scrollingTextTransparencyComboBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.scrollingTextTransparencyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.scrollingTextTransparencyComboBox.Enabled = false;
            this.scrollingTextTransparencyComboBox.FormattingEnabled = true;
            this.scrollingTextTransparencyComboBox.Items.AddRange(new object[] {
            "0%",
            "25%",
            "50%",
            "75%",
            "100%"});
            this.scrollingTextTransparencyComboBox.Location = new System.Drawing.Point(1014, 1);
            this.scrollingTextTransparencyComboBox.Name = "scrollingTextTransparencyComboBox";
            this.scrollingTextTransparencyComboBox.Size = new System.Drawing.Size(55, 20);
            this.scrollingTextTransparencyComboBox.TabIndex = 29;
            this.scrollingTextTransparencyComboBox.SelectedIndexChanged += new System.EventHandler(this.scrollingTextTransparencyComboBox_SelectedIndexChanged);
            // 
            // scrollingTextCheckBox
            // 
            this.scrollingTextCheckBox.AutoSize = true;
            this.scrollingTextCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.scrollingTextCheckBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.scrollingTextCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.scrollingTextCheckBox.Location = new System.Drawing.Point(0, 0);
            this.scrollingTextCheckBox.Name = "scrollingTextCheckBox";
            this.scrollingTextCheckBox.Size = new System.Drawing.Size(126, 22);
            this.scrollingTextCheckBox.TabIndex = 10;
            this.scrollingTextCheckBox.Text = "Scrolling Text";
            this.scrollingTextCheckBox.UseVisualStyleBackColor = false;
            this.scrollingTextCheckBox.CheckStateChanged += new System.EventHandler(this.scrollingTextCheckBox_CheckStateChanged);
            // 
            // scrollingTextTransparencyLabel
            // 
            this.scrollingTextTransparencyLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.scrollingTextTransparencyLabel.Location = new System.Drawing.Point(937, 5);
            this.scrollingTextTransparencyLabel.Name = "scrollingTextTransparencyLabel";
            this.scrollingTextTransparencyLabel.Size = new System.Drawing.Size(77, 12);
            this.scrollingTextTransparencyLabel.TabIndex = 28;
            this.scrollingTextTransparencyLabel.Text = "Transparency";
            this.scrollingTextTransparencyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // scrollingTextScorllingSpeedLabel
            // 
            this.scrollingTextScorllingSpeedLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.scrollingTextScorllingSpeedLabel.Location = new System.Drawing.Point(671, 5);
            this.scrollingTextScorllingSpeedLabel.Name = "scrollingTextScorllingSpeedLabel";
            this.scrollingTextScorllingSpeedLabel.Size = new System.Drawing.Size(89, 12);
            this.scrollingTextScorllingSpeedLabel.TabIndex = 23;
            this.scrollingTextScorllingSpeedLabel.Text = "ScrollingSpeed";
            this.scrollingTextScorllingSpeedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // scrollingTextScorllingSpeedComboBox
            // 
            this.scrollingTextScorllingSpeedComboBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.scrollingTextScorllingSpeedComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.scrollingTextScorllingSpeedComboBox.Enabled = false;
            this.scrollingTextScorllingSpeedComboBox.FormattingEnabled = true;
            this.scrollingTextScorllingSpeedComboBox.Items.AddRange(new object[] {
            "Slow",
            "Medium",
            "Fast",
            "Quickly"});
            this.scrollingTextScorllingSpeedComboBox.Location = new System.Drawing.Point(765, 1);
            this.scrollingTextScorllingSpeedComboBox.Name = "scrollingTextScorllingSpeedComboBox";
            this.scrollingTextScorllingSpeedComboBox.Size = new System.Drawing.Size(59, 20);
            this.scrollingTextScorllingSpeedComboBox.TabIndex = 22;
            this.scrollingTextScorllingSpeedComboBox.SelectedIndexChanged += new System.EventHandler(this.scrollingTextScorllingSpeedComboBox_SelectedIndexChanged);
            // 
            // scrollingTextFontcomboBox
            // 
            this.scrollingTextFontcomboBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.scrollingTextFontcomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.scrollingTextFontcomboBox.Enabled = false;
            this.scrollingTextFontcomboBox.FormattingEnabled = true;
            this.scrollingTextFontcomboBox.Items.AddRange(new object[] {
            "20",
            "40",
            "60"});
            this.scrollingTextFontcomboBox.Location = new System.Drawing.Point(542, 1);
            this.scrollingTextFontcomboBox.Name = "scrollingTextFontcomboBox";
            this.scrollingTextFontcomboBox.Size = new System.Drawing.Size(59, 20);
            this.scrollingTextFontcomboBox.TabIndex = 25;
            this.scrollingTextFontcomboBox.SelectedIndexChanged += new System.EventHandler(this.scrollingTextFontcomboBox_SelectedIndexChanged);
            // 
            // scrollingTextColorButton
            // 
            this.scrollingTextColorButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.scrollingTextColorButton.Enabled = false;
            this.scrollingTextColorButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.scrollingTextColorButton.Location = new System.Drawing.Point(636, 1);
            this.scrollingTextColorButton.Name = "scrollingTextColorButton";
            this.scrollingTextColorButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.scrollingTextColorButton.Size = new System.Drawing.Size(29, 20);
            this.scrollingTextColorButton.TabIndex = 21;
            this.scrollingTextColorButton.UseVisualStyleBackColor = true;
            this.scrollingTextColorButton.Click += new System.EventHandler(this.scrollingTextColorButton_Click);
            // 
            // EditorUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.editorToolStrip);
            this.Name = "EditorUserControl";
            this.Size = new System.Drawing.Size(1176, 628);
            Load += new System.EventHandler(this.EditorUserControl_Load);
            this.editorToolStrip.ResumeLayout(false);
            this.editorToolStrip.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.scheduleButtonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.screenModePictureBox)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.mediaTabControl.ResumeLayout(false);
            this.vidTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vidGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vidGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.previewRepositoryItemPictureEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconRepositoryItemPictureEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.scrollTextPanel.ResumeLayout(false);
            this.scrollTextPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scrollTextPictureBox)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
