/*
 * Shows a modal dialog for the player's system settings: general options, picture adjustments, and
 * on/off timers for either one common schedule or each weekday. On Load it localizes every caption
 * and drop-down list and gathers the combo boxes inside the eight timer controls. It then fills
 * the controls from buffer\iSysPara.xml, first passing an ADPSysSet.CFG to MediaCard when that XML
 * is absent. On OK it writes the values back to that XML, hands it to MediaCard together with the
 * buffer CFG path, and copies the buffer CFG into the config folder. It also writes three UTF-8
 * files (iSysPara.cfg, TIME.cfg, CLIENTVIEW.cfg) into the buffer folder. Most stored numbers are
 * combo indexes shifted up by one, while a few are stored as raw indexes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml;
using QuataLia.Utilities;
using DevExpress.XtraGrid;

namespace QuataLia.AdPlayListEditor
{
    /// <summary>
    /// While the dialog is open, the settings live only in its controls; the load and save methods
    /// convert between those controls and the files, so any new setting needs matching code in each
    /// reader and writer.
    /// </summary>
    internal sealed class SystemConfigForm : Form
    {
        /// <summary>
        /// Combo boxes found one level inside the GroupBoxes of the eight timer controls, in the
        /// order common, Sunday, then Monday through Saturday. GetComboxs fills this field during
        /// Load, and defaultButton_Click uses it to reset the boxes. It is null until the form has
        /// loaded.
        /// </summary>
        private System.Windows.Forms.ComboBox[] cbs;

        /// <summary>
        /// Container for designer components; nothing in this class assigns it, so it stays null
        /// and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox timerGroupBox;
        private SystemConfigUserControl sundaySystemConfig;
        private SystemConfigUserControl mondaySystemConfig;
        private SystemConfigUserControl saturdaySystemConfig;
        private SystemConfigUserControl fridaySystemConfig;
        private SystemConfigUserControl thursdaySystemConfig;
        private SystemConfigUserControl wednesdaySystemConfig;
        private SystemConfigUserControl tuesdaySystemConfig;
        private SystemConfigUserControl commonSystemConfig;
        private System.Windows.Forms.ComboBox modeComboBox;
        private System.Windows.Forms.Label modeLabel;
        private System.Windows.Forms.GroupBox generalGroupBox;
        private System.Windows.Forms.ComboBox clockDisplayComboBox;
        private System.Windows.Forms.Label clockDisplayLabel;
        private System.Windows.Forms.ComboBox osdComboBox;
        private System.Windows.Forms.Label osdLabel;
        private System.Windows.Forms.GroupBox pictureGroupBox;
        private System.Windows.Forms.TrackBar saturationTrackBar;
        private System.Windows.Forms.TrackBar contrastTrackBar;
        private System.Windows.Forms.TrackBar brightnessTrackBar;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button defaultButton;
        private System.Windows.Forms.Label saturationLabel;
        private System.Windows.Forms.Label contrastLabel;
        private System.Windows.Forms.Label brightnessLabel;
        private System.Windows.Forms.NumericUpDown saturationNumericUpDown;
        private System.Windows.Forms.NumericUpDown contrastNumericUpDown;
        private System.Windows.Forms.NumericUpDown brightnessNumericUpDown;
        private System.Windows.Forms.ComboBox scrollTextComboBox;
        private System.Windows.Forms.Label scrollTextLabel;
        private System.Windows.Forms.ComboBox syncModeComboBox;
        private System.Windows.Forms.Label syncModeLabel;
        private System.Windows.Forms.ComboBox importModeComboBox;
        private System.Windows.Forms.Label ImportModeLabel;
        private System.Windows.Forms.ComboBox playLogComboBox;
        private System.Windows.Forms.Label playLogLabel;
        private System.Windows.Forms.ComboBox USBPortComboBox;
        private System.Windows.Forms.Label USBPort;
        private System.Windows.Forms.ComboBox PlaybackModeComboBox;
        private System.Windows.Forms.Label PlaybackMode;
        private System.Windows.Forms.ComboBox StoragePriorityComboBox;
        private System.Windows.Forms.Label StoragePriority;
        private System.Windows.Forms.ComboBox PicPlayTimeComboBox;
        private System.Windows.Forms.Label PicPlay;

        /// <summary>
        /// Disposes the component container only when called with disposing true; the base Form
        /// call then disposes the child controls added to Controls.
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
        /// Builds the layout. Each timer control gets a Tag such as "Monday Timer", which later
        /// serves as the group name in the XML and as the key for GetWeekCode. Each timer control
        /// starts with TimerMode 2. Track bars run from 0 to 100 and start at 50. The numeric boxes
        /// keep the default range of 0 to 100, so values copied between them always fit. Most
        /// designer item lists are replaced by ApplyLanguage. OK and Cancel carry DialogResult
        /// values, so either button closes the dialog after its Click handler runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemConfigForm));
            this.timerGroupBox = new System.Windows.Forms.GroupBox();
            this.modeComboBox = new System.Windows.Forms.ComboBox();
            this.modeLabel = new System.Windows.Forms.Label();
            this.commonSystemConfig = new SystemConfigUserControl();
            this.sundaySystemConfig = new SystemConfigUserControl();
            this.mondaySystemConfig = new SystemConfigUserControl();
            this.tuesdaySystemConfig = new SystemConfigUserControl();
            this.wednesdaySystemConfig = new SystemConfigUserControl();
            this.thursdaySystemConfig = new SystemConfigUserControl();
            this.fridaySystemConfig = new SystemConfigUserControl();
            this.saturdaySystemConfig = new SystemConfigUserControl();
            this.generalGroupBox = new System.Windows.Forms.GroupBox();
            this.PicPlayTimeComboBox = new System.Windows.Forms.ComboBox();
            this.PicPlay = new System.Windows.Forms.Label();
            this.USBPortComboBox = new System.Windows.Forms.ComboBox();
            this.USBPort = new System.Windows.Forms.Label();
            this.PlaybackModeComboBox = new System.Windows.Forms.ComboBox();
            this.PlaybackMode = new System.Windows.Forms.Label();
            this.StoragePriorityComboBox = new System.Windows.Forms.ComboBox();
            this.StoragePriority = new System.Windows.Forms.Label();
            this.syncModeComboBox = new System.Windows.Forms.ComboBox();
            this.syncModeLabel = new System.Windows.Forms.Label();
            this.importModeComboBox = new System.Windows.Forms.ComboBox();
            this.ImportModeLabel = new System.Windows.Forms.Label();
            this.playLogComboBox = new System.Windows.Forms.ComboBox();
            this.playLogLabel = new System.Windows.Forms.Label();
            this.scrollTextComboBox = new System.Windows.Forms.ComboBox();
            this.scrollTextLabel = new System.Windows.Forms.Label();
            this.clockDisplayComboBox = new System.Windows.Forms.ComboBox();
            this.clockDisplayLabel = new System.Windows.Forms.Label();
            this.osdComboBox = new System.Windows.Forms.ComboBox();
            this.osdLabel = new System.Windows.Forms.Label();
            this.pictureGroupBox = new System.Windows.Forms.GroupBox();
            this.saturationNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.contrastNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.brightnessNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.saturationLabel = new System.Windows.Forms.Label();
            this.contrastLabel = new System.Windows.Forms.Label();
            this.brightnessLabel = new System.Windows.Forms.Label();
            this.saturationTrackBar = new System.Windows.Forms.TrackBar();
            this.contrastTrackBar = new System.Windows.Forms.TrackBar();
            this.brightnessTrackBar = new System.Windows.Forms.TrackBar();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.defaultButton = new System.Windows.Forms.Button();
            this.timerGroupBox.SuspendLayout();
            this.generalGroupBox.SuspendLayout();
            this.pictureGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.saturationNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contrastNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.brightnessNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.saturationTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contrastTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.brightnessTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // timerGroupBox
            // 
            this.timerGroupBox.Controls.Add(this.modeComboBox);
            this.timerGroupBox.Controls.Add(this.modeLabel);
            this.timerGroupBox.Controls.Add(this.commonSystemConfig);
            this.timerGroupBox.Controls.Add(this.sundaySystemConfig);
            this.timerGroupBox.Controls.Add(this.mondaySystemConfig);
            this.timerGroupBox.Controls.Add(this.tuesdaySystemConfig);
            this.timerGroupBox.Controls.Add(this.wednesdaySystemConfig);
            this.timerGroupBox.Controls.Add(this.thursdaySystemConfig);
            this.timerGroupBox.Controls.Add(this.fridaySystemConfig);
            this.timerGroupBox.Controls.Add(this.saturdaySystemConfig);
            this.timerGroupBox.Location = new System.Drawing.Point(12, 185);
            this.timerGroupBox.Name = "timerGroupBox";
            this.timerGroupBox.Size = new System.Drawing.Size(725, 391);
            this.timerGroupBox.TabIndex = 5;
            this.timerGroupBox.TabStop = false;
            // 
            // modeComboBox
            // 
            this.modeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modeComboBox.FormattingEnabled = true;
            this.modeComboBox.Items.AddRange(new object[] {
                "Common Mode",
                "Week Mode" });
            this.modeComboBox.Location = new System.Drawing.Point(100, 33);
            this.modeComboBox.Name = "modeComboBox";
            this.modeComboBox.Size = new System.Drawing.Size(128, 20);
            this.modeComboBox.TabIndex = 0;
            this.modeComboBox.SelectedIndexChanged += new System.EventHandler(this.modeComboBox_SelectedIndexChanged);
            // 
            // modeLabel
            // 
            this.modeLabel.AutoSize = true;
            this.modeLabel.Location = new System.Drawing.Point(13, 36);
            this.modeLabel.Name = "modeLabel";
            this.modeLabel.Size = new System.Drawing.Size(65, 12);
            this.modeLabel.TabIndex = 9;
            this.modeLabel.Text = "Timer Mode";
            // 
            // commonSystemConfig
            // 
            this.commonSystemConfig.Caption = "Common";
            this.commonSystemConfig.Location = new System.Drawing.Point(246, 9);
            this.commonSystemConfig.Name = "commonSystemConfig";
            this.commonSystemConfig.Size = new System.Drawing.Size(231, 121);
            this.commonSystemConfig.TabIndex = 1;
            this.commonSystemConfig.Tag = "Common Timer";
            this.commonSystemConfig.TimerConfigData = null;
            this.commonSystemConfig.TimerMode = 2;
            // 
            // sundaySystemConfig
            // 
            this.sundaySystemConfig.Caption = "Sunday";
            this.sundaySystemConfig.Location = new System.Drawing.Point(483, 9);
            this.sundaySystemConfig.Name = "sundaySystemConfig";
            this.sundaySystemConfig.Size = new System.Drawing.Size(231, 121);
            this.sundaySystemConfig.TabIndex = 2;
            this.sundaySystemConfig.Tag = "Sunday Timer";
            this.sundaySystemConfig.TimerConfigData = null;
            this.sundaySystemConfig.TimerMode = 2;
            // 
            // mondaySystemConfig
            // 
            this.mondaySystemConfig.Caption = "Monday";
            this.mondaySystemConfig.Location = new System.Drawing.Point(9, 136);
            this.mondaySystemConfig.Name = "mondaySystemConfig";
            this.mondaySystemConfig.Size = new System.Drawing.Size(231, 121);
            this.mondaySystemConfig.TabIndex = 3;
            this.mondaySystemConfig.Tag = "Monday Timer";
            this.mondaySystemConfig.TimerConfigData = null;
            this.mondaySystemConfig.TimerMode = 2;
            // 
            // tuesdaySystemConfig
            // 
            this.tuesdaySystemConfig.Caption = "Tuesday";
            this.tuesdaySystemConfig.Location = new System.Drawing.Point(246, 136);
            this.tuesdaySystemConfig.Name = "tuesdaySystemConfig";
            this.tuesdaySystemConfig.Size = new System.Drawing.Size(231, 121);
            this.tuesdaySystemConfig.TabIndex = 4;
            this.tuesdaySystemConfig.Tag = "Tuesday Timer";
            this.tuesdaySystemConfig.TimerConfigData = null;
            this.tuesdaySystemConfig.TimerMode = 2;
            // 
            // wednesdaySystemConfig
            // 
            this.wednesdaySystemConfig.Caption = "Wednesday";
            this.wednesdaySystemConfig.Location = new System.Drawing.Point(483, 136);
            this.wednesdaySystemConfig.Name = "wednesdaySystemConfig";
            this.wednesdaySystemConfig.Size = new System.Drawing.Size(231, 121);
            this.wednesdaySystemConfig.TabIndex = 5;
            this.wednesdaySystemConfig.Tag = "Wednesday Timer";
            this.wednesdaySystemConfig.TimerConfigData = null;
            this.wednesdaySystemConfig.TimerMode = 2;
            // 
            // thursdaySystemConfig
            // 
            this.thursdaySystemConfig.Caption = "Thursday";
            this.thursdaySystemConfig.Location = new System.Drawing.Point(9, 262);
            this.thursdaySystemConfig.Name = "thursdaySystemConfig";
            this.thursdaySystemConfig.Size = new System.Drawing.Size(231, 121);
            this.thursdaySystemConfig.TabIndex = 6;
            this.thursdaySystemConfig.Tag = "Thursday Timer";
            this.thursdaySystemConfig.TimerConfigData = null;
            this.thursdaySystemConfig.TimerMode = 2;
            // 
            // fridaySystemConfig
            // 
            this.fridaySystemConfig.Caption = "Friday";
            this.fridaySystemConfig.Location = new System.Drawing.Point(246, 262);
            this.fridaySystemConfig.Name = "fridaySystemConfig";
            this.fridaySystemConfig.Size = new System.Drawing.Size(231, 121);
            this.fridaySystemConfig.TabIndex = 7;
            this.fridaySystemConfig.Tag = "Friday Timer";
            this.fridaySystemConfig.TimerConfigData = null;
            this.fridaySystemConfig.TimerMode = 2;
            // 
            // saturdaySystemConfig
            // 
            this.saturdaySystemConfig.Caption = "Saturday";
            this.saturdaySystemConfig.Location = new System.Drawing.Point(483, 262);
            this.saturdaySystemConfig.Name = "saturdaySystemConfig";
            this.saturdaySystemConfig.Size = new System.Drawing.Size(231, 121);
            this.saturdaySystemConfig.TabIndex = 8;
            this.saturdaySystemConfig.Tag = "Saturday Timer";
            this.saturdaySystemConfig.TimerConfigData = null;
            this.saturdaySystemConfig.TimerMode = 2;
            // 
            // generalGroupBox
            // 
            this.generalGroupBox.Controls.Add(this.PicPlayTimeComboBox);
            this.generalGroupBox.Controls.Add(this.PicPlay);
            this.generalGroupBox.Controls.Add(this.USBPortComboBox);
            this.generalGroupBox.Controls.Add(this.USBPort);
            this.generalGroupBox.Controls.Add(this.PlaybackModeComboBox);
            this.generalGroupBox.Controls.Add(this.PlaybackMode);
            this.generalGroupBox.Controls.Add(this.StoragePriorityComboBox);
            this.generalGroupBox.Controls.Add(this.StoragePriority);
            this.generalGroupBox.Controls.Add(this.syncModeComboBox);
            this.generalGroupBox.Controls.Add(this.syncModeLabel);
            this.generalGroupBox.Controls.Add(this.importModeComboBox);
            this.generalGroupBox.Controls.Add(this.ImportModeLabel);
            this.generalGroupBox.Controls.Add(this.playLogComboBox);
            this.generalGroupBox.Controls.Add(this.playLogLabel);
            this.generalGroupBox.Controls.Add(this.scrollTextComboBox);
            this.generalGroupBox.Controls.Add(this.scrollTextLabel);
            this.generalGroupBox.Controls.Add(this.clockDisplayComboBox);
            this.generalGroupBox.Controls.Add(this.clockDisplayLabel);
            this.generalGroupBox.Controls.Add(this.osdComboBox);
            this.generalGroupBox.Controls.Add(this.osdLabel);
            this.generalGroupBox.Location = new System.Drawing.Point(12, 11);
            this.generalGroupBox.Name = "generalGroupBox";
            this.generalGroupBox.Size = new System.Drawing.Size(463, 174);
            this.generalGroupBox.TabIndex = 3;
            this.generalGroupBox.TabStop = false;
            // 
            // PicPlayTimeComboBox
            // 
            this.PicPlayTimeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PicPlayTimeComboBox.FormattingEnabled = true;
            this.PicPlayTimeComboBox.Location = new System.Drawing.Point(351, 18);
            this.PicPlayTimeComboBox.Name = "PicPlayTimeComboBox";
            this.PicPlayTimeComboBox.Size = new System.Drawing.Size(90, 20);
            this.PicPlayTimeComboBox.TabIndex = 19;
            // 
            // PicPlay
            // 
            this.PicPlay.AutoSize = true;
            this.PicPlay.Location = new System.Drawing.Point(244, 18);
            this.PicPlay.Name = "PicPlay";
            this.PicPlay.Size = new System.Drawing.Size(83, 12);
            this.PicPlay.TabIndex = 18;
            this.PicPlay.Text = "Pic Play Time";
            // 
            // USBPortComboBox
            // 
            this.USBPortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.USBPortComboBox.FormattingEnabled = true;
            this.USBPortComboBox.Items.AddRange(new object[] {
                "On ",
                "Off" });
            this.USBPortComboBox.Location = new System.Drawing.Point(351, 44);
            this.USBPortComboBox.Name = "USBPortComboBox";
            this.USBPortComboBox.Size = new System.Drawing.Size(90, 20);
            this.USBPortComboBox.TabIndex = 17;
            // 
            // USBPort
            // 
            this.USBPort.AutoSize = true;
            this.USBPort.Location = new System.Drawing.Point(244, 45);
            this.USBPort.Name = "USBPort";
            this.USBPort.Size = new System.Drawing.Size(53, 12);
            this.USBPort.TabIndex = 16;
            this.USBPort.Text = "USB Port";
            // 
            // PlaybackModeComboBox
            // 
            this.PlaybackModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PlaybackModeComboBox.FormattingEnabled = true;
            this.PlaybackModeComboBox.Items.AddRange(new object[] {
                "Free",
                "None Encrypted",
                "Encrypted" });
            this.PlaybackModeComboBox.Location = new System.Drawing.Point(351, 70);
            this.PlaybackModeComboBox.Name = "PlaybackModeComboBox";
            this.PlaybackModeComboBox.Size = new System.Drawing.Size(90, 20);
            this.PlaybackModeComboBox.TabIndex = 15;
            this.PlaybackModeComboBox.Visible = false;
            // 
            // PlaybackMode
            // 
            this.PlaybackMode.AutoSize = true;
            this.PlaybackMode.Location = new System.Drawing.Point(244, 72);
            this.PlaybackMode.Name = "PlaybackMode";
            this.PlaybackMode.Size = new System.Drawing.Size(83, 12);
            this.PlaybackMode.TabIndex = 14;
            this.PlaybackMode.Text = "Playback Mode";
            this.PlaybackMode.Visible = false;
            // 
            // StoragePriorityComboBox
            // 
            this.StoragePriorityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StoragePriorityComboBox.FormattingEnabled = true;
            this.StoragePriorityComboBox.Items.AddRange(new object[] {
                "USB Disk",
                "Internal Storage" });
            this.StoragePriorityComboBox.Location = new System.Drawing.Point(351, 96);
            this.StoragePriorityComboBox.Name = "StoragePriorityComboBox";
            this.StoragePriorityComboBox.Size = new System.Drawing.Size(90, 20);
            this.StoragePriorityComboBox.TabIndex = 13;
            this.StoragePriorityComboBox.Visible = false;
            // 
            // StoragePriority
            // 
            this.StoragePriority.AutoSize = true;
            this.StoragePriority.Location = new System.Drawing.Point(244, 99);
            this.StoragePriority.Name = "StoragePriority";
            this.StoragePriority.Size = new System.Drawing.Size(101, 12);
            this.StoragePriority.TabIndex = 12;
            this.StoragePriority.Text = "Storage Priority";
            this.StoragePriority.Visible = false;
            // 
            // syncModeComboBox
            // 
            this.syncModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.syncModeComboBox.Enabled = false;
            this.syncModeComboBox.FormattingEnabled = true;
            this.syncModeComboBox.Items.AddRange(new object[] {
                "On",
                "Off" });
            this.syncModeComboBox.Location = new System.Drawing.Point(138, 143);
            this.syncModeComboBox.Name = "syncModeComboBox";
            this.syncModeComboBox.Size = new System.Drawing.Size(90, 20);
            this.syncModeComboBox.TabIndex = 10;
            // 
            // syncModeLabel
            // 
            this.syncModeLabel.AutoSize = true;
            this.syncModeLabel.Location = new System.Drawing.Point(13, 146);
            this.syncModeLabel.Name = "syncModeLabel";
            this.syncModeLabel.Size = new System.Drawing.Size(59, 12);
            this.syncModeLabel.TabIndex = 11;
            this.syncModeLabel.Text = "Sync Mode";
            // 
            // importModeComboBox
            // 
            this.importModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.importModeComboBox.Enabled = false;
            this.importModeComboBox.FormattingEnabled = true;
            this.importModeComboBox.Items.AddRange(new object[] {
                "Off",
                "Top-Right",
                "Top-Left",
                "Bottom-Right",
                "Bottom-Left" });
            this.importModeComboBox.Location = new System.Drawing.Point(138, 118);
            this.importModeComboBox.Name = "importModeComboBox";
            this.importModeComboBox.Size = new System.Drawing.Size(90, 20);
            this.importModeComboBox.TabIndex = 7;
            // 
            // ImportModeLabel
            // 
            this.ImportModeLabel.AutoSize = true;
            this.ImportModeLabel.Location = new System.Drawing.Point(13, 121);
            this.ImportModeLabel.Name = "ImportModeLabel";
            this.ImportModeLabel.Size = new System.Drawing.Size(71, 12);
            this.ImportModeLabel.TabIndex = 9;
            this.ImportModeLabel.Text = "Import Mode";
            // 
            // playLogComboBox
            // 
            this.playLogComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.playLogComboBox.Enabled = false;
            this.playLogComboBox.FormattingEnabled = true;
            this.playLogComboBox.Items.AddRange(new object[] {
                "English",
                "中文" });
            this.playLogComboBox.Location = new System.Drawing.Point(138, 92);
            this.playLogComboBox.Name = "playLogComboBox";
            this.playLogComboBox.Size = new System.Drawing.Size(90, 20);
            this.playLogComboBox.TabIndex = 6;
            // 
            // playLogLabel
            // 
            this.playLogLabel.AutoSize = true;
            this.playLogLabel.Location = new System.Drawing.Point(13, 95);
            this.playLogLabel.Name = "playLogLabel";
            this.playLogLabel.Size = new System.Drawing.Size(65, 12);
            this.playLogLabel.TabIndex = 8;
            this.playLogLabel.Text = "Played LOG";
            // 
            // scrollTextComboBox
            // 
            this.scrollTextComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.scrollTextComboBox.FormattingEnabled = true;
            this.scrollTextComboBox.Items.AddRange(new object[] {
                "On",
                "Off" });
            this.scrollTextComboBox.Location = new System.Drawing.Point(138, 66);
            this.scrollTextComboBox.Name = "scrollTextComboBox";
            this.scrollTextComboBox.Size = new System.Drawing.Size(90, 20);
            this.scrollTextComboBox.TabIndex = 4;
            // 
            // scrollTextLabel
            // 
            this.scrollTextLabel.AutoSize = true;
            this.scrollTextLabel.Location = new System.Drawing.Point(13, 68);
            this.scrollTextLabel.Name = "scrollTextLabel";
            this.scrollTextLabel.Size = new System.Drawing.Size(119, 12);
            this.scrollTextLabel.TabIndex = 5;
            this.scrollTextLabel.Text = "Scroll Text Display";
            // 
            // clockDisplayComboBox
            // 
            this.clockDisplayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.clockDisplayComboBox.FormattingEnabled = true;
            this.clockDisplayComboBox.Items.AddRange(new object[] {
                "Top-Right",
                "On",
                "Top-Left",
                "Bottom-Right",
                "Bottom-Left" });
            this.clockDisplayComboBox.Location = new System.Drawing.Point(138, 41);
            this.clockDisplayComboBox.Name = "clockDisplayComboBox";
            this.clockDisplayComboBox.Size = new System.Drawing.Size(90, 20);
            this.clockDisplayComboBox.TabIndex = 1;
            // 
            // clockDisplayLabel
            // 
            this.clockDisplayLabel.AutoSize = true;
            this.clockDisplayLabel.Location = new System.Drawing.Point(13, 43);
            this.clockDisplayLabel.Name = "clockDisplayLabel";
            this.clockDisplayLabel.Size = new System.Drawing.Size(83, 12);
            this.clockDisplayLabel.TabIndex = 3;
            this.clockDisplayLabel.Text = "Clock Display";
            // 
            // osdComboBox
            // 
            this.osdComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.osdComboBox.FormattingEnabled = true;
            this.osdComboBox.Items.AddRange(new object[] {
                "English",
                "中文",
                "日本語" });
            this.osdComboBox.Location = new System.Drawing.Point(138, 15);
            this.osdComboBox.Name = "osdComboBox";
            this.osdComboBox.Size = new System.Drawing.Size(90, 20);
            this.osdComboBox.TabIndex = 0;
            // 
            // osdLabel
            // 
            this.osdLabel.AutoSize = true;
            this.osdLabel.Location = new System.Drawing.Point(13, 18);
            this.osdLabel.Name = "osdLabel";
            this.osdLabel.Size = new System.Drawing.Size(77, 12);
            this.osdLabel.TabIndex = 2;
            this.osdLabel.Text = "OSD Language";
            // 
            // pictureGroupBox
            // 
            this.pictureGroupBox.Controls.Add(this.saturationNumericUpDown);
            this.pictureGroupBox.Controls.Add(this.contrastNumericUpDown);
            this.pictureGroupBox.Controls.Add(this.brightnessNumericUpDown);
            this.pictureGroupBox.Controls.Add(this.saturationLabel);
            this.pictureGroupBox.Controls.Add(this.contrastLabel);
            this.pictureGroupBox.Controls.Add(this.brightnessLabel);
            this.pictureGroupBox.Controls.Add(this.saturationTrackBar);
            this.pictureGroupBox.Controls.Add(this.contrastTrackBar);
            this.pictureGroupBox.Controls.Add(this.brightnessTrackBar);
            this.pictureGroupBox.Location = new System.Drawing.Point(481, 11);
            this.pictureGroupBox.Name = "pictureGroupBox";
            this.pictureGroupBox.Size = new System.Drawing.Size(256, 174);
            this.pictureGroupBox.TabIndex = 4;
            this.pictureGroupBox.TabStop = false;
            // 
            // saturationNumericUpDown
            // 
            this.saturationNumericUpDown.Location = new System.Drawing.Point(197, 105);
            this.saturationNumericUpDown.Name = "saturationNumericUpDown";
            this.saturationNumericUpDown.Size = new System.Drawing.Size(50, 21);
            this.saturationNumericUpDown.TabIndex = 5;
            this.saturationNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.saturationNumericUpDown.Value = new decimal(new int[] {
                50,
                0,
                0,
                0});
            this.saturationNumericUpDown.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // contrastNumericUpDown
            // 
            this.contrastNumericUpDown.Location = new System.Drawing.Point(197, 59);
            this.contrastNumericUpDown.Name = "contrastNumericUpDown";
            this.contrastNumericUpDown.Size = new System.Drawing.Size(50, 21);
            this.contrastNumericUpDown.TabIndex = 3;
            this.contrastNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.contrastNumericUpDown.Value = new decimal(new int[] {
                50,
                0,
                0,
                0});
            this.contrastNumericUpDown.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // brightnessNumericUpDown
            // 
            this.brightnessNumericUpDown.Location = new System.Drawing.Point(197, 15);
            this.brightnessNumericUpDown.Name = "brightnessNumericUpDown";
            this.brightnessNumericUpDown.Size = new System.Drawing.Size(50, 21);
            this.brightnessNumericUpDown.TabIndex = 1;
            this.brightnessNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.brightnessNumericUpDown.Value = new decimal(new int[] {
                50,
                0,
                0,
                0});
            this.brightnessNumericUpDown.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // saturationLabel
            // 
            this.saturationLabel.AutoSize = true;
            this.saturationLabel.Location = new System.Drawing.Point(14, 103);
            this.saturationLabel.Name = "saturationLabel";
            this.saturationLabel.Size = new System.Drawing.Size(65, 12);
            this.saturationLabel.TabIndex = 8;
            this.saturationLabel.Text = "Saturation";
            // 
            // contrastLabel
            // 
            this.contrastLabel.AutoSize = true;
            this.contrastLabel.Location = new System.Drawing.Point(14, 61);
            this.contrastLabel.Name = "contrastLabel";
            this.contrastLabel.Size = new System.Drawing.Size(53, 12);
            this.contrastLabel.TabIndex = 7;
            this.contrastLabel.Text = "Contrast";
            // 
            // brightnessLabel
            // 
            this.brightnessLabel.AutoSize = true;
            this.brightnessLabel.Location = new System.Drawing.Point(14, 18);
            this.brightnessLabel.Name = "brightnessLabel";
            this.brightnessLabel.Size = new System.Drawing.Size(65, 12);
            this.brightnessLabel.TabIndex = 6;
            this.brightnessLabel.Text = "Brightness";
            // 
            // saturationTrackBar
            // 
            this.saturationTrackBar.Location = new System.Drawing.Point(76, 96);
            this.saturationTrackBar.Maximum = 100;
            this.saturationTrackBar.Name = "saturationTrackBar";
            this.saturationTrackBar.Size = new System.Drawing.Size(115, 45);
            this.saturationTrackBar.TabIndex = 4;
            this.saturationTrackBar.TickFrequency = 5;
            this.saturationTrackBar.Value = 50;
            this.saturationTrackBar.ValueChanged += new System.EventHandler(this.trackBar_ValueChanged);
            // 
            // contrastTrackBar
            // 
            this.contrastTrackBar.Location = new System.Drawing.Point(76, 54);
            this.contrastTrackBar.Maximum = 100;
            this.contrastTrackBar.Name = "contrastTrackBar";
            this.contrastTrackBar.Size = new System.Drawing.Size(115, 45);
            this.contrastTrackBar.TabIndex = 2;
            this.contrastTrackBar.TickFrequency = 5;
            this.contrastTrackBar.Value = 50;
            this.contrastTrackBar.ValueChanged += new System.EventHandler(this.trackBar_ValueChanged);
            // 
            // brightnessTrackBar
            // 
            this.brightnessTrackBar.Location = new System.Drawing.Point(76, 11);
            this.brightnessTrackBar.Maximum = 100;
            this.brightnessTrackBar.Name = "brightnessTrackBar";
            this.brightnessTrackBar.Size = new System.Drawing.Size(115, 45);
            this.brightnessTrackBar.TabIndex = 0;
            this.brightnessTrackBar.TickFrequency = 5;
            this.brightnessTrackBar.Value = 50;
            this.brightnessTrackBar.ValueChanged += new System.EventHandler(this.trackBar_ValueChanged);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(581, 582);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 21);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(662, 582);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // defaultButton
            // 
            this.defaultButton.Location = new System.Drawing.Point(12, 582);
            this.defaultButton.Name = "defaultButton";
            this.defaultButton.Size = new System.Drawing.Size(148, 21);
            this.defaultButton.TabIndex = 0;
            this.defaultButton.Text = "Factory Settings";
            this.defaultButton.UseVisualStyleBackColor = true;
            this.defaultButton.Click += new System.EventHandler(this.defaultButton_Click);
            // 
            // SystemConfigForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(748, 612);
            this.Controls.Add(this.defaultButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.pictureGroupBox);
            this.Controls.Add(this.generalGroupBox);
            this.Controls.Add(this.timerGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemConfigForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Config System";
            this.Load += new System.EventHandler(this.SystemConfigForm_Load);
            this.Shown += new System.EventHandler(this.SystemConfigForm_Shown);
            this.timerGroupBox.ResumeLayout(false);
            this.timerGroupBox.PerformLayout();
            this.generalGroupBox.ResumeLayout(false);
            this.generalGroupBox.PerformLayout();
            this.pictureGroupBox.ResumeLayout(false);
            this.pictureGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.saturationNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contrastNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.brightnessNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.saturationTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contrastTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.brightnessTrackBar)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Only builds the controls. Language, item lists and stored values are applied later in
        /// SystemConfigForm_Load, so CreateDefaultSystemConfig can be used on an instance that is
        /// never shown.
        /// </summary>
        internal SystemConfigForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 应用语言
        /// </summary>
        private string m_LanguagePrefix="SystemConfigForm.";
        /// <summary>
        /// Each text is looked up through MainForm.GetString with the key "SystemConfigForm." plus
        /// the control's Name, for example "SystemConfigForm.osdLabel". The form title uses the key
        /// "SystemConfigForm.SystemConfigForm". osdComboBox is not cleared here and keeps its three
        /// designer entries, in the order GetLanguageId assumes.
        /// </summary>
        private void ApplyLanguage()
        {
            this.Text = MainForm.GetString(m_LanguagePrefix + this.Name);
            this.osdLabel.Text = MainForm.GetString(m_LanguagePrefix + this.osdLabel.Name);
            this.clockDisplayLabel.Text = MainForm.GetString(m_LanguagePrefix + this.clockDisplayLabel.Name);
            this.playLogLabel.Text = MainForm.GetString(m_LanguagePrefix + this.playLogLabel.Name);
            this.ImportModeLabel.Text = MainForm.GetString(m_LanguagePrefix + this.ImportModeLabel.Name);
            this.syncModeLabel.Text = MainForm.GetString(m_LanguagePrefix + this.syncModeLabel.Name);
            this.scrollTextLabel.Text = MainForm.GetString(m_LanguagePrefix + this.scrollTextLabel.Name);
            this.brightnessLabel.Text = MainForm.GetString(m_LanguagePrefix + this.brightnessLabel.Name);
            this.contrastLabel.Text = MainForm.GetString(m_LanguagePrefix + this.contrastLabel.Name);
            this.saturationLabel.Text = MainForm.GetString(m_LanguagePrefix + this.saturationLabel.Name);
            this.modeLabel.Text = MainForm.GetString(m_LanguagePrefix + this.modeLabel.Name);
            this.StoragePriority.Text = MainForm.GetString(m_LanguagePrefix + this.StoragePriority.Name);
            this.PlaybackMode.Text = MainForm.GetString(m_LanguagePrefix + this.PlaybackMode.Name);
            this.USBPort.Text = MainForm.GetString(m_LanguagePrefix + this.USBPort.Name);
            this.PicPlay.Text = MainForm.GetString(m_LanguagePrefix + this.PicPlay.Name);

            // Only the visible Caption of each timer control is localized. The Tag stays in
            // English because the file readers and writers match on it.
            this.commonSystemConfig.Caption = MainForm.GetString(m_LanguagePrefix + this.commonSystemConfig.Name);
            this.sundaySystemConfig.Caption = MainForm.GetString(m_LanguagePrefix + this.sundaySystemConfig.Name);
            this.mondaySystemConfig.Caption = MainForm.GetString(m_LanguagePrefix + this.mondaySystemConfig.Name);
            this.tuesdaySystemConfig.Caption = MainForm.GetString(m_LanguagePrefix + this.tuesdaySystemConfig.Name);
            this.wednesdaySystemConfig.Caption = MainForm.GetString(m_LanguagePrefix + this.wednesdaySystemConfig.Name);
            this.thursdaySystemConfig.Caption = MainForm.GetString(m_LanguagePrefix + this.thursdaySystemConfig.Name);
            this.fridaySystemConfig.Caption = MainForm.GetString(m_LanguagePrefix + this.fridaySystemConfig.Name);
            this.saturdaySystemConfig.Caption = MainForm.GetString(m_LanguagePrefix + this.saturdaySystemConfig.Name);

            this.okButton.Text = MainForm.GetString(m_LanguagePrefix + this.okButton.Name);
            this.cancelButton.Text = MainForm.GetString(m_LanguagePrefix + this.cancelButton.Name);
            this.defaultButton.Text = MainForm.GetString(m_LanguagePrefix + this.defaultButton.Name);       

             //显示时钟
            this.clockDisplayComboBox.Items.Clear();
            // Clearing Items resets SelectedIndex to -1, so this method must run before any stored
            // value is loaded; SystemConfigForm_Load calls it first for that reason. The position
            // of each added entry is what a stored number selects. For example, a stored Clock
            // Display of 2 becomes index 1, which is the entry keyed with suffix "1".
            this.clockDisplayComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.clockDisplayComboBox.Name + "0"));
            this.clockDisplayComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.clockDisplayComboBox.Name + "1"));
            this.clockDisplayComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.clockDisplayComboBox.Name + "2"));
            this.clockDisplayComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.clockDisplayComboBox.Name + "3"));
            this.clockDisplayComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.clockDisplayComboBox.Name + "4"));

            //播放记录
            this.playLogComboBox.Items.Clear();
            // The entry keyed with suffix "2" is added first and so becomes index 0. Played LOG is
            // stored without an offset, so a stored 0 selects this first entry.
            this.playLogComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.playLogComboBox.Name + "2"));
            this.playLogComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.playLogComboBox.Name + "1"));
          
            //导入模式
            this.importModeComboBox.Items.Clear();
            // Only two entries are added here, against five in the designer list. A stored Import
            // Mode above 1 therefore throws ArgumentOutOfRangeException when LoadSystemConfig
            // assigns it.
            this.importModeComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.importModeComboBox.Name + "1"));
            this.importModeComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.importModeComboBox.Name + "2"));
           
           
            //SYNC模式
            this.syncModeComboBox.Items.Clear();
            // Three SYNC entries, so stored raw values 0 to 2 are valid for this box.
            this.syncModeComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.syncModeComboBox.Name + "1"));
            this.syncModeComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.syncModeComboBox.Name + "2"));
            this.syncModeComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.syncModeComboBox.Name + "3"));
            //滚动字幕
            this.scrollTextComboBox.Items.Clear();
            this.scrollTextComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.scrollTextComboBox.Name + "0"));
            this.scrollTextComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.scrollTextComboBox.Name + "1"));

            //定时器模式
            this.modeComboBox.Items.Clear();
            // Index 0 is the common timer and index 1 is the weekly timers;
            // modeComboBox_SelectedIndexChanged enables the timer controls by these same two
            // indexes.
            this.modeComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.modeComboBox.Name + "1"));
            this.modeComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.modeComboBox.Name + "2"));

            //存储优先级
            this.StoragePriorityComboBox.Items.Clear();
            this.StoragePriorityComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.StoragePriorityComboBox.Name + "1"));
            this.StoragePriorityComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.StoragePriorityComboBox.Name + "2"));

            //播放模式
            this.PlaybackModeComboBox.Items.Clear();
            this.PlaybackModeComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.PlaybackModeComboBox.Name + "1"));
            this.PlaybackModeComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.PlaybackModeComboBox.Name + "2"));
            this.PlaybackModeComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.PlaybackModeComboBox.Name + "3"));

            //USB端口
            this.USBPortComboBox.Items.Clear();
            this.USBPortComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.USBPortComboBox.Name + "1"));
            this.USBPortComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + this.USBPortComboBox.Name + "2"));
            // The picture play time list is fixed and not localized. A stored value n selects
            // index n - 1; for example, 2 selects "10s".
            this.PicPlayTimeComboBox.Items.Clear();
            this.PicPlayTimeComboBox.Items.AddRange(new object[] {
                "5s",
                "10s",
                "15s",
                "30s",
                "1min" });

        }

        /// <summary>
        /// 初始化系统设置
        /// </summary>
        /// <returns></returns>
        private bool LoadSystemConfig()
        {
            // The XML in the buffer folder is the working copy that gets parsed. The two
            // ADPSysSet.CFG paths are only used to produce that XML when it is missing.
            string xmlPath = Application.StartupPath + "\\buffer\\iSysPara.xml";
            string bufferConfigPath = Application.StartupPath + "\\buffer\\ADPSysSet.CFG";
            string configPath = Application.StartupPath + "\\config\\ADPSysSet.CFG";
            // When the XML is absent, at least one CFG must exist. The buffer copy is preferred;
            // otherwise the config copy is first copied into the buffer folder.
            if (!File.Exists(xmlPath))
            {
                if (!File.Exists(bufferConfigPath))
                {
                    if (!File.Exists(configPath))
                    {
                        // With no source file the controls stay as ApplyLanguage left them, with
                        // no selection in the cleared combo boxes. SystemConfigForm_Load ignores
                        // this return value.
                        return false;
                    }
                }             
                // A MediaCard built with an empty schedule list is used here only for its
                // system-config call.
                QuataLia.PackageCore.MediaCard _tmpMedia = new QuataLia.PackageCore.MediaCard(new List<QuataLia.PackageCore.ScheduleItem>(),false);
                if (!File.Exists(bufferConfigPath))//buffer下的系统配置不存在，则将config下的复制到buffer下
                {
                    // Overwrites any file already at the buffer path, though this branch only runs
                    // when that file is absent.
                    File.Copy(configPath, bufferConfigPath, true);
                }
                // The buffer CFG is handed to MediaCard. The XML is checked again right
                // afterwards, because parsing below needs it.
                _tmpMedia.LoadSystemConfig(bufferConfigPath);//载入系统配置
                // If the XML still does not exist after the MediaCard call, nothing is loaded and
                // false is returned.
                if (File.Exists(xmlPath) == false)//如果建立失败，返回
                {
                    return false;
                }
            }
            // Malformed XML makes Load throw XmlException. There is no catch here, so the
            // exception leaves the form's Load handler.
            XmlDocument _XmlFile = new XmlDocument();
            //读取文件的一个选项
            _XmlFile.Load(xmlPath);
            int value = -1;
            // Defaults are set before reading, so an item missing from the file still shows a
            // selection: first OSD language, first clock entry, second scroll-text entry, and
            // common timer mode.
            this.osdComboBox.SelectedIndex = 0;
            this.clockDisplayComboBox.SelectedIndex = 0;
            this.scrollTextComboBox.SelectedIndex = 1;
            this.modeComboBox.SelectedIndex = 0;
            foreach (XmlNode _xn in _XmlFile.SelectNodes("/programe/group"))//遍历所有的组
            {
                // Each group must carry a name attribute; without one, Attributes["name"] is null
                // and the access throws NullReferenceException.
                string sGroupName = _xn.Attributes["name"].Value;//获取组名

                switch (sGroupName)
                {
                    case "SysPara":
                        foreach (XmlNode xn1 in _xn.SelectNodes("pi"))//遍历所有的配置项
                        {
                            // The value is parsed before the name is checked. Every pi element,
                            // even one with a name not handled below, must therefore hold an
                            // integer, or Convert.ToInt32 throws FormatException.
                            value = Convert.ToInt32(xn1.Attributes["value"].Value);
                            string _name = xn1.Attributes["name"].Value;
                            switch (_name)
                            {
                                case "OSD Language":
                                    // Stored values start at 1 for this item. For example, value 1
                                    // selects index 0, value 0 becomes -1 and clears the
                                    // selection, and a value larger than the item count throws
                                    // ArgumentOutOfRangeException.
                                    this.osdComboBox.SelectedIndex = value - 1;
                                    break;
                                case "Clock Display":
                                    this.clockDisplayComboBox.SelectedIndex = value - 1;
                                    break;
                                case "Played LOG":
                                    // Played LOG, Import Mode and SYNC Mode are stored as raw
                                    // indexes without an offset, matching how SaveSystemConfig
                                    // writes them.
                                    this.playLogComboBox.SelectedIndex = value;
                                    break;
                                case "Import Mode":
                                    this.importModeComboBox.SelectedIndex = value;
                                    break;
                                case "SYNC Mode":
                                    this.syncModeComboBox.SelectedIndex = value;
                                    break;
                                case "Scroll Text":
                                    this.scrollTextComboBox.SelectedIndex = value - 1;
                                    break;
                                case "Timer Mode":
                                    // Assigning the index raises
                                    // modeComboBox_SelectedIndexChanged, which enables either the
                                    // common control or the seven weekday controls.
                                    this.modeComboBox.SelectedIndex = value - 1;
                                    break;
                                case "USB Port":
                                    this.USBPortComboBox.SelectedIndex = value - 1;
                                    break;
                                case "Brightness":
                                    // The track bar accepts 0 to 100 and throws outside that
                                    // range. Its ValueChanged handler copies the value into the
                                    // matching numeric box, so both controls stay in step.
                                    this.brightnessTrackBar.Value = value;
                                    break;
                                case "Contrast":
                                    this.contrastTrackBar.Value = value;
                                    break;
                                case "Saturation":
                                    this.saturationTrackBar.Value = value;
                                    break;
                                // Items with a name not listed here, such as Storage Priority and
                                // Playback Mode written by CreateDefaultSystemConfig, are read but
                                // ignored.
                                case "Pic Play Time":
                                    this.PicPlayTimeComboBox.SelectedIndex = value - 1;
                                    break;                              
                            }
                        }
                        break;
                    case "Common Timer":
                        // Group names here are the same strings as the Tag values of the timer
                        // controls.
                        SetTimerData(this.commonSystemConfig, _xn);
                        break;
                    case "Sunday Timer":
                        SetTimerData(this.sundaySystemConfig, _xn);
                        break;
                    case "Monday Timer":
                        SetTimerData(this.mondaySystemConfig, _xn);
                        break;
                    case "Tuesday Timer":
                        SetTimerData(this.tuesdaySystemConfig, _xn);
                        break;
                    case "Wednesday Timer":
                        SetTimerData(this.wednesdaySystemConfig, _xn);
                        break;
                    case "Thursday Timer":
                        SetTimerData(this.thursdaySystemConfig, _xn);
                        break;
                    case "Friday Timer":
                        SetTimerData(this.fridaySystemConfig, _xn);
                        break;
                    case "Saturday Timer":
                        SetTimerData(this.saturdaySystemConfig, _xn);
                        break;
                    // Groups with any other name are skipped without error.
                    default:
                        break;
                }
            }
            // True means the XML existed and was parsed. Individual pi items may still have been
            // missing, in which case the defaults set above remain.
            return true;
        }

        /// <summary>
        /// 设置一个自定义控件的值
        /// </summary>
        /// <param name="control"></param>
        /// <param name="node"></param>
        private void SetTimerData(SystemConfigUserControl control, XmlNode node)
        {
            // The file stores the timer mode one higher than the control does. For example, the
            // default file's mode="3" gives TimerMode 2, which is also the designer value.
            int _value = Convert.ToInt32(node.Attributes["mode"].Value);
            control.TimerMode = _value-1;
            // Reads exactly the first three child nodes as timer rows 0 to 2. With fewer children,
            // ChildNodes[i] is null and the attribute access throws NullReferenceException; any
            // extra children are ignored.
            for (int i = 0; i < 3; i++)
            {
                // Any non-zero value marks the row enabled; only 0 disables it.
                bool _enable = (Convert.ToInt32(node.ChildNodes[i].Attributes["value"].Value) != 0);//是否有效
                // Spaces are removed before splitting on ':'. For example, " 07 : 30" becomes
                // "07:30", which splits into "07" and "30", giving hour 7 and minute 30. A string
                // with no ':' leaves STime with one element, so STime[1] throws.
                String[] STime = node.ChildNodes[i].Attributes["ontime"].Value.Replace(" ", "").Split(':');//将打开时间从文件读取出来,分割成时 分

                int hour = Convert.ToInt32(STime[0]);
                int nMinute = Convert.ToInt32(STime[1]);

                // Only hour and minute matter; today's date just fills the DateTime. An hour above
                // 23 or a minute above 59 throws ArgumentOutOfRangeException.
                DateTime _onTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, hour, nMinute, 0);
                //将关闭时间从文件读取出来,分割成时 分
                String[] STime2 = node.ChildNodes[i].Attributes["offtime"].Value.Replace(" ", "").Split(':');

                hour = Convert.ToInt32(STime2[0]);
                nMinute = Convert.ToInt32(STime2[1]);

                DateTime _offTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, hour, nMinute, 0);
                // Pushes one row into the timer control, with i as the row number.
                control.RefreshData(i, _enable, _onTime, _offTime);
            }
        }

        /// <summary> 
        /// 保存系统设置选项
        /// </summary>
        private void SaveSystemConfig()
        {
            // These are the same three paths as in LoadSystemConfig, so a save followed by a load
            // reads back the same XML.
            string xmlPath = Application.StartupPath + "\\buffer\\iSysPara.xml";//保存迁入播放系统设置信息

            string bufferConfigPath = Application.StartupPath + "\\buffer\\ADPSysSet.CFG";
            string configPath = Application.StartupPath + "\\config\\ADPSysSet.CFG";

            // Opens a timer group. {0} takes the control's Tag and {1} takes the stored mode.
            string groupTemplate = "<group name=\"{0}\" mode=\"{1}\">";
            string itemTemplate = "<pi name=\"{0}\" value=\"{1}\"/>";

            // Overwrites the XML in the system default ANSI encoding. The declaration names that
            // same encoding through BodyName, so the parser decodes the file correctly.
            using (StreamWriter writer = new StreamWriter(xmlPath, false, Encoding.Default))
            {
                writer.WriteLine("<?xml version=\"1.0\" encoding=\"" + Encoding.Default.BodyName + "\"?>");
                writer.WriteLine("<programe>");



                writer.WriteLine("<group name=\"SysPara\">");
                // This is the inverse of the mapping in LoadSystemConfig. For example, OSD index 1
                // is written as 2. A combo with no selection (-1) is written as 0 for offset
                // items, and as -1 for the raw-index items that follow.
                writer.WriteLine(string.Format(itemTemplate, "OSD Language", this.osdComboBox.SelectedIndex + 1));
                writer.WriteLine(string.Format(itemTemplate, "Clock Display", this.clockDisplayComboBox.SelectedIndex + 1));
                writer.WriteLine(string.Format(itemTemplate, "Played LOG", this.playLogComboBox.SelectedIndex));
                writer.WriteLine(string.Format(itemTemplate, "Import Mode", this.importModeComboBox.SelectedIndex));
                writer.WriteLine(string.Format(itemTemplate, "SYNC Mode", this.syncModeComboBox.SelectedIndex));
                writer.WriteLine(string.Format(itemTemplate, "Scroll Text", this.scrollTextComboBox.SelectedIndex + 1));
                writer.WriteLine(string.Format(itemTemplate, "Timer Mode", this.modeComboBox.SelectedIndex + 1));              
                // Picture values come from the track bars, not the numeric boxes; the paired
                // ValueChanged handlers keep the two equal.
                writer.WriteLine(string.Format(itemTemplate, "Brightness", this.brightnessTrackBar.Value));
                writer.WriteLine(string.Format(itemTemplate, "Contrast", this.contrastTrackBar.Value));
                writer.WriteLine(string.Format(itemTemplate, "Saturation", this.saturationTrackBar.Value));
                writer.WriteLine(string.Format(itemTemplate, "USB Port", this.USBPortComboBox.SelectedIndex + 1));
                writer.WriteLine(string.Format(itemTemplate, "Pic Play Time", this.PicPlayTimeComboBox.SelectedIndex + 1));


                writer.WriteLine("</group>");

                // Walks the timer group box in its Controls order (common, then Sunday through
                // Saturday, as added by the designer). The exact type check skips modeComboBox and
                // modeLabel.
                foreach (Control control in this.timerGroupBox.Controls)
                {
                    if (control.GetType() == typeof(SystemConfigUserControl))
                    {
                        SystemConfigUserControl tmpControl = (SystemConfigUserControl)control;
                        // Uses the WriteLine(format, args) overload. The Tag becomes the group
                        // name read back by LoadSystemConfig's switch, and the mode is written as
                        // TimerMode + 1.
                        writer.WriteLine(groupTemplate, control.Tag,Convert.ToInt16(tmpControl.TimerMode + 1));
                        foreach (GridIBindingListItem item in tmpControl.TimerConfigData)
                        {
                            // Each row's ToString output is written as a raw line. For the file to
                            // load again, the first three lines must be elements carrying value,
                            // ontime and offtime attributes, because SetTimerData reads exactly
                            // those.
                            writer.WriteLine(item.ToString());
                        }
                        writer.WriteLine("</group>");
                    }
                }
                writer.WriteLine("</programe>");
                writer.Close();
            }

            // The XML is passed to MediaCard only after the writer is closed, so the file is
            // complete when MediaCard receives it together with the buffer CFG path.
            QuataLia.PackageCore.MediaCard _tmpMedia = new QuataLia.PackageCore.MediaCard(new List<QuataLia.PackageCore.ScheduleItem>(), false);
            _tmpMedia.SaveSystemConfig(xmlPath, bufferConfigPath);//将系统配置文件发送到随身钱包和下钱包(buffer)
            // Overwrites the config-folder CFG with the buffer one. If the buffer CFG does not
            // exist at this point, File.Copy throws FileNotFoundException.
            File.Copy(bufferConfigPath, configPath, true);//将系统缓冲文件复制到config下
           

        }

        /// <summary>
        /// 获取语言的ID（0,1,2）
        /// </summary>
        /// <returns></returns>
        private int GetLanguageId()
        {
            // Returns the zero-based osdComboBox position for the application's Language setting:
            // "en" gives 0, "zh-CN" gives 1 and "ja" gives 2. Any other value falls back to 0, and
            // callers add one before storing.
            int _languageId = 0;
            switch (QuataLia.AdPlayListEditor.Properties.Settings.Default.Language)
            {
                case "en":
                    _languageId = 0;
                    break;
                case "zh-CN":
                    _languageId = 1;
                    break;
                case "ja":
                    _languageId = 2;
                    break;
                default:
                    _languageId = 0;
                    break;
            }
            return _languageId;
        }

        /// <summary>
        /// 创建默认的系统配置文件
        /// </summary>
        internal void CreateDefaultSystemConfig()
        {           
            // Writes a fresh default XML into the buffer folder, overwriting any existing one,
            // without reading current settings. Being internal, it can run without the dialog
            // being shown.
            string xmlPath = Application.StartupPath + "\\buffer\\iSysPara.xml";
            string bufferConfigPath = Application.StartupPath + "\\buffer\\ADPSysSet.CFG";
            using (StreamWriter writer = new StreamWriter(xmlPath, false, Encoding.Default))
            {
                writer.WriteLine("<?xml version=\"1.0\" encoding=\"" + Encoding.Default.BodyName + "\"?>");
                writer.WriteLine("<programe>");
                //系统设计选项
                writer.WriteLine("<group name=\"SysPara\">");
                // The OSD value follows the application language. For example, "zh-CN" gives 1 + 1
                // = 2, which LoadSystemConfig turns back into index 1.
                writer.WriteLine("<pi name=\"OSD Language\" value=\"" + (GetLanguageId() + 1) + "\"/>");
                // These defaults match defaultButton_Click after LoadSystemConfig's offsets are
                // applied: Clock Display 2 gives index 1, Scroll Text 1 gives index 0, USB Port 1
                // gives index 0, and Pic Play Time 2 gives "10s".
                writer.WriteLine("<pi name=\"Clock Display\" value=\"2\"/>");
                writer.WriteLine("<pi name=\"Played LOG\" value=\"0\"/>");
                writer.WriteLine("<pi name=\"Import Mode\" value=\"0\"/>");
                writer.WriteLine("<pi name=\"Scroll Text\" value=\"1\"/>");
                writer.WriteLine("<pi name=\"SYNC Mode\" value=\"0\"/>");
                writer.WriteLine("<pi name=\"Timer Mode\" value=\"1\"/>");
                // Storage Priority and Playback Mode are written, but LoadSystemConfig has no case
                // for them, so they never reach the hidden combo boxes.
                writer.WriteLine("<pi name=\"Storage Priority\" value=\"1\"/>");
                writer.WriteLine("<pi name=\"Playback Mode\" value=\"1\"/>");
                writer.WriteLine("<pi name=\"USB Port\" value=\"1\"/>");
                writer.WriteLine("<pi name=\"Brightness\" value=\"50\"/>");
                writer.WriteLine("<pi name=\"Contrast\" value=\"50\"/>");
                writer.WriteLine("<pi name=\"Saturation\" value=\"50\"/>");
                // USB Port is written a second time with the same value; on load, both lines
                // assign the same index.
                writer.WriteLine("<pi name=\"USB Port\" value=\"1\"/>");
                writer.WriteLine("<pi name=\"Pic Play Time\" value=\"2\"/>");
                writer.WriteLine("</group>");
                //时间设置选项
                writer.WriteLine("<group name=\"Common Timer\" mode=\"3\">");
                writer.WriteLine("<pi name=\"Timer1\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("<pi name=\"Timer2\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("<pi name=\"Timer3\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("</group>");
                writer.WriteLine("<group name=\"Sunday Timer\" mode=\"3\">");
                writer.WriteLine("<pi name=\"Timer1\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("<pi name=\"Timer2\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("<pi name=\"Timer3\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("</group>");
                writer.WriteLine("<group name=\"Monday Timer\" mode=\"3\">");
                writer.WriteLine("<pi name=\"Timer1\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("<pi name=\"Timer2\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("<pi name=\"Timer3\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("</group>");
                writer.WriteLine("<group name=\"Tuesday Timer\" mode=\"3\">");
                writer.WriteLine("<pi name=\"Timer1\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("<pi name=\"Timer2\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("<pi name=\"Timer3\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("</group>");
                writer.WriteLine("<group name=\"Wednesday Timer\" mode=\"3\">");
                writer.WriteLine("<pi name=\"Timer1\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("<pi name=\"Timer2\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("<pi name=\"Timer3\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("</group>");
                writer.WriteLine("<group name=\"Thursday Timer\" mode=\"3\">");
                writer.WriteLine("<pi name=\"Timer1\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("<pi name=\"Timer2\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("<pi name=\"Timer3\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("</group>");
                writer.WriteLine("<group name=\"Friday Timer\" mode=\"3\">");
                writer.WriteLine("<pi name=\"Timer1\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("<pi name=\"Timer2\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("<pi name=\"Timer3\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("</group>");
                writer.WriteLine("<group name=\"Saturday Timer\" mode=\"3\">");
                writer.WriteLine("<pi name=\"Timer1\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("<pi name=\"Timer2\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("<pi name=\"Timer3\" value=\"0\" ontime=\"00:00\" offtime=\"00:00\"/>");
                writer.WriteLine("</group>");
                writer.WriteLine("</programe>");
                writer.Close();
            }
            // Unlike SaveSystemConfig, the resulting buffer CFG is not copied to the config folder
            // here.
            QuataLia.PackageCore.MediaCard _tmpMedia = new QuataLia.PackageCore.MediaCard(new List<QuataLia.PackageCore.ScheduleItem>(), false);
            _tmpMedia.SaveSystemConfig(xmlPath, bufferConfigPath);//将系统配置文件发送到随身钱包和下钱包(buffer)
            
        }

        /// <summary>
        /// 窗体加载操作      
        /// </summary>
        private void SystemConfigForm_Load(object sender, EventArgs e)
        {
            // Order matters here. ApplyLanguage clears the combo lists, so it must run before
            // LoadSystemConfig, whose selections would otherwise be wiped.
            ApplyLanguage();
            // Passing the field as the out argument stores the collected timer combo boxes in cbs
            // for later use by defaultButton_Click.
            this.GetComboxs(out cbs);
            if (cbs != null && cbs.Length > 0)
            {
                foreach (ComboBox item in cbs)
                {
                    // The handler is attached before LoadSystemConfig runs, so any index change
                    // made to these boxes from this point on, including during loading, reaches
                    // item_SelectedIndexChanged.
                    item.SelectedIndexChanged += new EventHandler(this.item_SelectedIndexChanged);
                }
            }
            // The result is ignored. When no config file exists, the form still opens, with the
            // cleared combo boxes unselected.
            LoadSystemConfig();
            this.osdComboBox.Focus();
            
        }

        /// <summary>
        /// 当前ComboBox选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void item_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shared by every combo box in cbs. The selected index decides whether the
            // GridControls next to the box accept input.
            ComboBox item = (ComboBox)sender;
            // Index 0 or 1 disables every GridControl that sits directly in the same parent as the
            // combo box.
            if (item != null && item.SelectedIndex == 0 || item.SelectedIndex == 1)
            {
                // Only the immediate parent is searched, so a grid nested deeper than the combo
                // box's own container is not affected.
                Control current = item.Parent;
                foreach (var item1 in current.Controls)
                {
                    if (item1 is GridControl)
                    {
                        GridControl control = (item1 as GridControl);
                        control.Enabled = false;
                    }
                }
            }
            else if (item != null && item.SelectedIndex == 2)
            {
                // Index 2, the default timer mode from the files, enables the grids again. Any
                // other index, including -1, changes nothing.
                Control current = item.Parent;
                foreach (var item1 in current.Controls)
                {
                    if (item1 is GridControl)
                    {
                        GridControl control = (item1 as GridControl);
                        control.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// 窗体重绘事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SystemConfigForm_Shown(object sender, EventArgs e)
        {
            //控件显示不全的问题(重绘控件)
            foreach (Control control in this.timerGroupBox.Controls)
            {
                // Only the eight SystemConfigUserControl instances are touched; other children of
                // the group box are left alone.
                if (control.GetType() == typeof(SystemConfigUserControl))
                {
                    // Widening by one pixel and narrowing back triggers two resize passes on each
                    // timer control after the form is first shown, so its contents are laid out
                    // again. The net width does not change.
                    control.Width = control.Width + 1;
                    control.Width = control.Width - 1;
                }
            }
        }

        /// <summary>
        /// 定时器模式改变操作
        /// </summary>
        private void modeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 (week mode) enables the seven weekday controls. Index 0 enables only the
            // common control, and -1 disables all eight, because both comparisons are then false.
            this.sundaySystemConfig.Enabled = this.mondaySystemConfig.Enabled = this.tuesdaySystemConfig.Enabled
                = this.wednesdaySystemConfig.Enabled = this.thursdaySystemConfig.Enabled
                = this.fridaySystemConfig.Enabled = this.saturdaySystemConfig.Enabled = (this.modeComboBox.SelectedIndex == 1);
            this.commonSystemConfig.Enabled = (this.modeComboBox.SelectedIndex == 0);
        }

        /// <summary>
        /// TrackBar控件值改变操作
        /// </summary>
        private void trackBar_ValueChanged(object sender, EventArgs e)
        {
            //设置值的时候防止引发NumericUpDown控件的值更改事件
            this.brightnessNumericUpDown.ValueChanged -= this.numericUpDown_ValueChanged;
            this.contrastNumericUpDown.ValueChanged -= this.numericUpDown_ValueChanged;
            this.saturationNumericUpDown.ValueChanged -= this.numericUpDown_ValueChanged;
            // All three numeric boxes are detached first, not just the matching one. This keeps
            // numericUpDown_ValueChanged from running and writing the value back into a track bar.
            // The target is chosen by the sender's Name.
            TrackBar _sender = (TrackBar)sender;
            if (_sender != null)
            {
                if (_sender.Name == "brightnessTrackBar")
                {
                    // Track bar values 0 to 100 fit the numeric box's default 0 to 100 range, so
                    // this assignment cannot go out of range.
                    this.brightnessNumericUpDown.Value = _sender.Value;
                }
                else if (_sender.Name == "contrastTrackBar")
                {
                    this.contrastNumericUpDown.Value = _sender.Value;
                }
                else if (_sender.Name == "saturationTrackBar")
                {
                    this.saturationNumericUpDown.Value = _sender.Value;
                }
            }
            // Each handler was removed exactly once above, so += restores exactly one subscription
            // and handlers never pile up.
            this.brightnessNumericUpDown.ValueChanged += this.numericUpDown_ValueChanged;
            this.contrastNumericUpDown.ValueChanged += this.numericUpDown_ValueChanged;
            this.saturationNumericUpDown.ValueChanged += this.numericUpDown_ValueChanged;
        }

        /// <summary>
        /// NumericUpDown控件值更改操作
        /// </summary>
        private void numericUpDown_ValueChanged(object sender, EventArgs e)
        {
            //设置值的时候防止引发TrackBar控件的值更改事件
            this.brightnessTrackBar.ValueChanged -= this.trackBar_ValueChanged;
            this.contrastTrackBar.ValueChanged -= this.trackBar_ValueChanged;
            this.saturationTrackBar.ValueChanged -= this.trackBar_ValueChanged;
            // This mirrors trackBar_ValueChanged: the track bars are detached first so the
            // assignments below do not bounce back.
            NumericUpDown _sender = (NumericUpDown)sender;
            if (_sender != null)
            {
                if (_sender.Name == "brightnessNumericUpDown")
                {
                    // The cast drops any fraction. The numeric box shows no decimal places, so its
                    // values are whole numbers from 0 to 100.
                    this.brightnessTrackBar.Value = (int)_sender.Value;
                }
                else if (_sender.Name == "contrastNumericUpDown")
                {
                    this.contrastTrackBar.Value = (int)_sender.Value;
                }
                else if (_sender.Name == "saturationNumericUpDown")
                {
                    this.saturationTrackBar.Value = (int)_sender.Value;
                }
            }
            this.brightnessTrackBar.ValueChanged += this.trackBar_ValueChanged;
            this.contrastTrackBar.ValueChanged += this.trackBar_ValueChanged;
            this.saturationTrackBar.ValueChanged += this.trackBar_ValueChanged;
        }


        /// <summary>
        /// 恢复出厂设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void defaultButton_Click(object sender, EventArgs e)
        {
            // Factory values match what CreateDefaultSystemConfig writes, except that OSD is
            // always index 0 here rather than following the application language. Played LOG,
            // Import Mode and SYNC Mode are left unchanged.
            this.osdComboBox.SelectedIndex = 0;
            this.clockDisplayComboBox.SelectedIndex = 1;
            this.scrollTextComboBox.SelectedIndex = 0;
            this.USBPortComboBox.SelectedIndex = 0;
            this.PicPlayTimeComboBox.SelectedIndex = 1;
            // Selecting index 0 raises modeComboBox_SelectedIndexChanged, which leaves only the
            // common timer control enabled.
            this.modeComboBox.SelectedIndex = 0;
            // The numeric boxes are set rather than the track bars; numericUpDown_ValueChanged
            // copies each value to its track bar, which is what the save methods read.
            this.brightnessNumericUpDown.Value = 50;
            this.contrastNumericUpDown.Value = 50;
            this.saturationNumericUpDown.Value = 50;
            // cbs is set during Load, so it is filled by the time this button can be clicked.
            if (cbs.Length > 0 && cbs != null)
            {
                foreach (ComboBox cb in cbs)
                {
                    // Index 0 in each timer combo box fires item_SelectedIndexChanged, which
                    // disables the grids in the same group.
                    cb.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// 确定按钮操作
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {          
            // The XML and CFG files are written first, then the three UTF-8 files. Any exception
            // from these calls propagates out of the Click handler.
            SaveSystemConfig();
            SaveSystemConfig2();
        }

        #region 将设置数据存储到指定文件(兼容旧的系统设置文件)
        /// <summary>
        /// 保存系统设置
        /// </summary>
        private void SaveSystemConfig2()
        {
            //文件路径
            string isysParaPath = Application.StartupPath + "\\buffer\\iSysPara.cfg";
            // All three files go to the buffer folder, while LoadSystemConfig2 reads files of the
            // same names from the config folder.
            string timePath = Application.StartupPath + "\\buffer\\TIME.cfg";
            // CLIENTVIEW.cfg receives only the picture values, which are left out of iSysPara.cfg.
            string clientviewPath = Application.StartupPath + "\\buffer\\CLIENTVIEW.cfg";

            // The same pi element layout as in SaveSystemConfig, reused for iSysPara.cfg.
            string itemTemplate = "<pi name=\"{0}\" value=\"{1}\"/>";
            //打开写操作流


            using (StreamWriter writer = new StreamWriter(isysParaPath, false, System.Text.Encoding.UTF8))
            {
                // Written as UTF-8, and the declaration names UTF-8 through BodyName to match.
                writer.WriteLine("<?xml version=\"1.0\" encoding = \"" + System.Text.UTF8Encoding.UTF8.BodyName + "\"?>");
                writer.WriteLine("<programe>");
                writer.WriteLine("<group name=\"SysPara\">");
                // Same offsets as SaveSystemConfig, but without the three picture values.
                writer.WriteLine(string.Format(itemTemplate, "OSD Language", this.osdComboBox.SelectedIndex + 1));
                writer.WriteLine(string.Format(itemTemplate, "Clock Display", this.clockDisplayComboBox.SelectedIndex + 1));
                writer.WriteLine(string.Format(itemTemplate, "Played LOG", this.playLogComboBox.SelectedIndex));
                writer.WriteLine(string.Format(itemTemplate, "Import Mode", this.importModeComboBox.SelectedIndex));
                writer.WriteLine(string.Format(itemTemplate, "SYNC Mode", this.syncModeComboBox.SelectedIndex));
                writer.WriteLine(string.Format(itemTemplate, "Scroll Text", this.scrollTextComboBox.SelectedIndex + 1));
                writer.WriteLine(string.Format(itemTemplate, "Timer Mode", this.modeComboBox.SelectedIndex + 1));                
                writer.WriteLine(string.Format(itemTemplate, "USB Port", this.USBPortComboBox.SelectedIndex + 1));
                writer.WriteLine(string.Format(itemTemplate, "Pic Play Time", this.PicPlayTimeComboBox.SelectedIndex + 1));
                writer.WriteLine("</group>");
                writer.WriteLine("</programe>");
                writer.Close();
            }
            using (StreamWriter writer = new StreamWriter(timePath, false, System.Text.Encoding.UTF8))
            {
                writer.WriteLine("<?xml version=\"1.0\" encoding = \"" + System.Text.UTF8Encoding.UTF8.BodyName + "\"?>");
                writer.WriteLine("<ClientTimeConfig>");
                writer.WriteLine("<TimeConfigs>");
                SystemConfigUserControl tmpControl;
                // Only the active schedule is written: 1 (common mode) writes the common group,
                // and 2 (week mode) writes the seven weekday groups. With no selection (-1 + 1 =
                // 0), TimeConfigs stays empty.
                int week = this.modeComboBox.SelectedIndex + 1;
                if(week==1)
                {
                    foreach (Control control in this.timerGroupBox.Controls)
                    {
                        if (control.GetType() == typeof(SystemConfigUserControl))
                        {
                            tmpControl = (SystemConfigUserControl)control;
                            if (control.Tag.ToString() == "Common Timer")
                            {
                                // weekCode comes from the control's Tag through GetWeekCode, so
                                // "Common Timer" gives 0; the mode is TimerMode + 1, as in the
                                // XML.
                                writer.WriteLine("<DayConfigs weekCode=\"{0}\" mode=\"{1}\">", GetWeekCode(control.Tag.ToString()), Convert.ToInt16(tmpControl.TimerMode + 1));
                                foreach (GridIBindingListItem item in tmpControl.TimerConfigData)
                                {
                                    string status = "";
                                    // Status is inverted: a checked row is written as "0" and an
                                    // unchecked row as "1". LoadSystemConfig2 reads 0 back as
                                    // enabled.
                                    if (item.IsChecked)
                                    {
                                        status = "0";
                                    }
                                    else
                                    {
                                        status = "1";
                                    }
                                    // The id is the row's Index value, which LoadSystemConfig2
                                    // passes straight back to RefreshData as the row number.
                                    string index = "" + item.Index.ToString();
                                    // "HH:mm" gives a 24-hour, two-digit time. For example, 7:05
                                    // PM becomes "19:05", which the loader splits on ':'.
                                    string ontime = "" + item.OnTime.ToString("HH:mm");
                                    string offtime = "" + item.OffTime.ToString("HH:mm");
                                    writer.WriteLine("<config id=\"{0}\"  status=\"{1}\">", index, status);
                                    writer.WriteLine("<startTime>{0}</startTime>", ontime);
                                    writer.WriteLine("<shutdownTime>{0}</shutdownTime>", offtime);
                                    writer.WriteLine("</config>");
                                }
                                writer.WriteLine("</DayConfigs>");
                            }
                        }
                    }
                }
                else if(week==2)
                {
                    foreach (Control control in this.timerGroupBox.Controls)
                    {
                        if (control.GetType() == typeof(SystemConfigUserControl))
                        {
                            tmpControl = (SystemConfigUserControl)control;
                            // Every timer control except the common one is written, in Controls
                            // order. Sunday therefore comes first with weekCode 7, followed by
                            // codes 1 through 6.
                            if (control.Tag.ToString() != "Common Timer")
                            {
                                writer.WriteLine("<DayConfigs weekCode=\"{0}\" mode=\"{1}\">", GetWeekCode(control.Tag.ToString()), Convert.ToInt16(tmpControl.TimerMode + 1));
                                foreach (GridIBindingListItem item in tmpControl.TimerConfigData)
                                {
                                    string status = "";
                                    if (item.IsChecked)
                                    {
                                        status = "0";
                                    }
                                    else
                                    {
                                        status = "1";
                                    }
                                    string index = "" + item.Index.ToString();
                                    string ontime = "" + item.OnTime.ToString("HH:mm");
                                    string offtime = "" + item.OffTime.ToString("HH:mm");
                                    writer.WriteLine("<config id=\"{0}\"  status=\"{1}\">", index, status);
                                    writer.WriteLine("<startTime>{0}</startTime>", ontime);
                                    writer.WriteLine("<shutdownTime>{0}</shutdownTime>", offtime);
                                    writer.WriteLine("</config>");
                                }
                                writer.WriteLine("</DayConfigs>");
                            }
                        }
                    }
                }
                writer.WriteLine("</TimeConfigs>");
                writer.WriteLine("</ClientTimeConfig>");
                writer.Close();
            }
            using (StreamWriter writer = new StreamWriter(clientviewPath, false, System.Text.Encoding.UTF8))
            {
                writer.WriteLine("<?xml version=\"1.0\" encoding = \"" + System.Text.UTF8Encoding.UTF8.BodyName + "\"?>");
                writer.WriteLine("<ClientViewConfig>");
                writer.WriteLine("<startDate />");
                writer.WriteLine("<endDate />");
                // Track bar values from 0 to 100 are written as element text; startDate and
                // endDate are written as empty elements.
                writer.WriteLine("<brightness>{0}</brightness>", this.brightnessTrackBar.Value);
                writer.WriteLine("<contrast>{0}</contrast>", this.contrastTrackBar.Value);
                writer.WriteLine("<saturation>{0}</saturation>", this.saturationTrackBar.Value);
                writer.WriteLine("</ClientViewConfig>");
                writer.Close();
            }
        }


        /// <summary>
        /// 初始化系统设置
        /// </summary>
        /// <returns></returns>
        private bool LoadSystemConfig2()
        {
            // Reads the three UTF-8 files from the config folder, which are the same names
            // SaveSystemConfig2 writes to the buffer folder.
            string isysParaPath = Application.StartupPath + "\\config\\iSysPara.cfg";
            string timePath = Application.StartupPath + "\\config\\TIME.cfg";
            string clientviewPath = Application.StartupPath + "\\config\\CLIENTVIEW.cfg";

            // Any exception inside the try is swallowed. Values assigned before the failure stay
            // in the controls, and the method still returns true.
            try
            {
                //配置文件是否存在。
                if (!File.Exists(isysParaPath) && !File.Exists(timePath)  && !File.Exists(clientviewPath))
                {
                    //不存在返回
                    return false;
                }
                // The method returns false only when all three files are missing. If just one is
                // missing, its Load throws FileNotFoundException, which is caught, and parsing
                // stops at that point.
                XmlDocument xmlFile = new XmlDocument();

                xmlFile.Load(isysParaPath);
                int value = -1;
                // The same starting selections as LoadSystemConfig, so missing items still show a
                // selection.
                this.osdComboBox.SelectedIndex = 0;
                this.clockDisplayComboBox.SelectedIndex = 0;
                this.scrollTextComboBox.SelectedIndex = 1;
                this.modeComboBox.SelectedIndex = 0;
                //读取文件的一个选项
                foreach (XmlNode xn in xmlFile.SelectNodes("/programe/group"))//遍历所有的组
                {
                    string sGroupName = xn.Attributes["name"].Value;//获取组名
                    switch (sGroupName)
                    {
                        case "SysPara":
                            foreach (XmlNode xn1 in xn.SelectNodes("pi"))//遍历所有的配置项
                            {
                                // A non-numeric value throws FormatException, which ends the whole
                                // load through the catch.
                                value = Convert.ToInt32(xn1.Attributes["value"].Value);
                                string _name = xn1.Attributes["name"].Value;
                                switch (_name)
                                {
                                    case "OSD Language":
                                        // Same offsets as LoadSystemConfig. Only these seven items
                                        // are read from this file; USB Port and Pic Play Time are
                                        // not.
                                        this.osdComboBox.SelectedIndex = value - 1;
                                        break;
                                    case "Clock Display":
                                        this.clockDisplayComboBox.SelectedIndex = value - 1;
                                        break;
                                    case "Played LOG":
                                        this.playLogComboBox.SelectedIndex = value;
                                        break;
                                    case "Import Mode":
                                        this.importModeComboBox.SelectedIndex = value;
                                        break;
                                    case "SYNC Mode":
                                        this.syncModeComboBox.SelectedIndex = value;
                                        break;
                                    case "Scroll Text":
                                        this.scrollTextComboBox.SelectedIndex = value - 1;
                                        break;
                                    case "Timer Mode":
                                        this.modeComboBox.SelectedIndex = value - 1;
                                        break;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }

                //加载亮度，对比度和饱和度
                XmlDocument clientViewDoc = new XmlDocument();
                clientViewDoc.Load(clientviewPath);
                // Scans the document's top-level nodes to find the ClientViewConfig root, skipping
                // the XML declaration.
                foreach (XmlNode node in clientViewDoc.ChildNodes)
                {
                    if (node.Name.Equals("ClientViewConfig"))
                    {                        
                        foreach(XmlNode itNode in node.ChildNodes)
                        {
                            if(itNode.Name.Equals("brightness"))
                            {
                                // int.Parse throws on empty or non-numeric text, and the track bar
                                // throws outside 0 to 100; both are caught by the outer handler.
                                // Setting the track bar also updates its numeric box.
                                this.brightnessTrackBar.Value = int.Parse(itNode.InnerText);
                            }
                            if (itNode.Name.Equals("saturation"))
                            {
                                this.saturationTrackBar.Value = int.Parse(itNode.InnerText);
                            }
                            if (itNode.Name.Equals("contrast"))
                            {
                                this.contrastTrackBar.Value = int.Parse(itNode.InnerText);
                            }
                        }

                    }
                }

                XmlDocument xml = new XmlDocument();
                xml.Load(timePath);

                
                // Enumerates the document's top-level nodes to find the ClientTimeConfig root,
                // then TimeConfigs, then each DayConfigs.
                foreach (XmlNode xn in xml)
                {
                    if (xn.Name.Equals("ClientTimeConfig"))
                    {
                        foreach (XmlNode xnItem in xn.ChildNodes)
                        {
                            if (xnItem.Name.Equals("TimeConfigs"))
                            {
                                foreach(XmlNode configNode in xnItem.ChildNodes)
                                {
                                    if (configNode.Name.Equals("DayConfigs"))
                                    {
                                          string ontime = "";
                                          string offtime = "";
                                        // The common control is the fallback, so a weekCode not
                                        // listed below loads into the common timer.
                                        SystemConfigUserControl  tmpControl = this.commonSystemConfig;
                                    switch (configNode.Attributes["weekCode"].Value)
                                    {
                                        // This is the inverse of GetWeekCode: 7 is Sunday, 1 to 6
                                        // are Monday to Saturday, and 0 is common.
                                        case "7":
                                            tmpControl = this.sundaySystemConfig;
                                            break;
                                        case "1":
                                            tmpControl = this.mondaySystemConfig;
                                            break;
                                        case "2":
                                            tmpControl = this.tuesdaySystemConfig;
                                            break;
                                        case "3":
                                            tmpControl = this.wednesdaySystemConfig;
                                            break;
                                        case "4":
                                            tmpControl = this.thursdaySystemConfig;
                                            break;
                                        case "5":
                                            tmpControl = this.fridaySystemConfig;
                                            break;
                                        case "6":
                                            tmpControl = this.saturdaySystemConfig;
                                            break;
                                        case "0":
                                            tmpControl = this.commonSystemConfig;
                                            break;
                                    }

                                        // value is reused here as the row id passed to
                                        // RefreshData.
                                        value = 0;
                                        int status = 0;
                                        bool _enable;
                                        // The rest of the loop body runs for every child node of
                                        // DayConfigs. Only config elements refresh id and status;
                                        // other nodes keep the values read last.
                                        foreach (XmlNode _xn in configNode.ChildNodes) //遍历所有的组
                                        {
                                            if (_xn.Name.Equals("config"))
                                        {
                                        // The id is passed unchanged to RefreshData as the row
                                        // index, matching how SaveSystemConfig2 writes item.Index.
                                        value = int.Parse(_xn.Attributes["id"].Value);
                                        status = int.Parse(_xn.Attributes["status"].Value);

                              
                                    }
                                    // Status 0 means enabled, the reverse of the IsChecked mapping
                                    // used when writing.
                                    if(status==0)
                                    {
                                        _enable = true;
                                    }
                                    else
                                    {
                                        _enable = false;
                                    }
                                    // startTime and shutdownTime child elements supply the on and
                                    // off times; any other child is ignored.
                                    foreach(XmlNode item in _xn.ChildNodes)
                                    {
                                        switch(item.Name)
                                        {
                                            case "startTime":
                                            ontime = item.InnerText;
                                            break;
                                            case "shutdownTime":
                                                offtime = item.InnerText;
                                                break;
                                            }
                                        }
                                            // 将打开时间从文件读取出来,分割成时 分
                                        String[] STime = ontime.Replace(" ", "").Split(':');
                                        // For example, "07:05" gives hour 7 and minute 5. An empty
                                        // or missing time makes Convert.ToInt32 throw, which the
                                        // catch turns into the end of the load.
                                        int hour = Convert.ToInt32(STime[0]);
                                        int nMinute = Convert.ToInt32(STime[1]);
                                        //将关闭时间从文件读取出来,分割成时 分
                                        DateTime _onTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, hour, nMinute, 0);
                                        String[] STime2 = offtime.Replace(" ", "").Split(':');
                                        hour = Convert.ToInt32(STime2[0]);
                                        nMinute = Convert.ToInt32(STime2[1]);
                                        DateTime _offTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, hour, nMinute, 0);
                                        // One call per child node, updating row value in the
                                        // control chosen by weekCode.
                                        tmpControl.RefreshData(value, _enable, _onTime, _offTime);
                                    }
                                }
                            }

                            }
                        }

                    }
                    
                }
            }

            catch
            {
            }
            // Returns true both after a full load and after a caught exception, so true does not
            // mean every file was read.
            return true;
        }

        private int GetWeekCode(string week)
        {
            // Monday to Saturday map to 1 to 6 and Sunday to 7. "Common Timer" and any
            // unrecognized Tag both give 0.
            int code = 0;
            switch (week)
            {
                case "Common Timer":
                    code = 0;
                    break;
                case "Sunday Timer":
                    code = 7;
                    break;
                case "Monday Timer":
                    code = 1;
                    break;
                case "Tuesday Timer":
                    code = 2;
                    break;
                case "Wednesday Timer":
                    code = 3;
                    break;
                case "Thursday Timer":
                    code = 4;
                    break;
                case "Friday Timer":
                    code = 5;
                    break;
                case "Saturday Timer":
                    code = 6;
                    break;
                default:
                    break;
            }
            return code;
        }

        #endregion

        private  void GetComboxs(out System.Windows.Forms.ComboBox[] cbs)
        {
            // Collects combo boxes only one level inside GroupBoxes that are direct children of
            // each timer control. A combo box outside such a GroupBox, or nested deeper, is not
            // collected.
            List<System.Windows.Forms.ComboBox> comboBoxes = new List<System.Windows.Forms.ComboBox>();

            #region 常用界面集合-----GroupBox

            // The common control comes first; defaultButton_Click relies only on membership, not
            // on this order.
            foreach (System.Windows.Forms.Control fControl in this.commonSystemConfig.Controls)
            {
                if (fControl is System.Windows.Forms.GroupBox)
                {
                    foreach (System.Windows.Forms.Control control in fControl.Controls)
                    {
                        if (control is System.Windows.Forms.ComboBox)
                        {
                            System.Windows.Forms.ComboBox cb = ((control as System.Windows.Forms.ComboBox)); 

                            comboBoxes.Add(cb);//1

                        }
                    }
                }
            }

            #endregion
            #region 周日界面集合-----GroupBox

            // Sunday follows common, matching the order in which the timer controls were added to
            // the group box.
            foreach (System.Windows.Forms.Control fControl in this.sundaySystemConfig.Controls)
            {
                if (fControl is System.Windows.Forms.GroupBox)
                {
                    foreach (System.Windows.Forms.Control control in fControl.Controls)
                    {
                        if (control is System.Windows.Forms.ComboBox)
                        {
                            System.Windows.Forms.ComboBox cb = ((control as System.Windows.Forms.ComboBox));

                            comboBoxes.Add(cb);//1

                        }
                    }
                }
            }

            #endregion
            #region  周一界面集合------GroupBox
            // Monday's combo boxes follow, using the same one-level GroupBox search.
            foreach (System.Windows.Forms.Control fControl in this.mondaySystemConfig.Controls)
            {
                if (fControl is System.Windows.Forms.GroupBox)
                {
                    foreach (System.Windows.Forms.Control control in fControl.Controls)
                    {
                        if (control is System.Windows.Forms.ComboBox)
                        {
                            System.Windows.Forms.ComboBox cb = ((control as System.Windows.Forms.ComboBox));

                            comboBoxes.Add(cb);//1

                        }
                    }
                }
            }
            #endregion
            #region  周二界面集合------GroupBox
            // Tuesday's combo boxes follow, using the same search.
            foreach (System.Windows.Forms.Control fControl in this.tuesdaySystemConfig.Controls)
            {
                if (fControl is System.Windows.Forms.GroupBox)
                {
                    foreach (System.Windows.Forms.Control control in fControl.Controls)
                    {
                        if (control is System.Windows.Forms.ComboBox)
                        {
                            System.Windows.Forms.ComboBox cb = ((control as System.Windows.Forms.ComboBox));
                            comboBoxes.Add(cb);//2

                        }
                    }
                }
            }
            #endregion
            #region  周三界面集合------GroupBox
            // Wednesday's combo boxes follow, using the same search.
            foreach (System.Windows.Forms.Control fControl in this.wednesdaySystemConfig.Controls)
            {
                if (fControl is System.Windows.Forms.GroupBox)
                {
                    foreach (System.Windows.Forms.Control control in fControl.Controls)
                    {
                        if (control is System.Windows.Forms.ComboBox)
                        {
                            System.Windows.Forms.ComboBox cb = ((control as System.Windows.Forms.ComboBox));

                            comboBoxes.Add(cb);//3

                        }
                    }
                }
            }
            #endregion
            #region  周四界面集合------GroupBox
            // Thursday's combo boxes follow, using the same search.
            foreach (System.Windows.Forms.Control fControl in this.thursdaySystemConfig.Controls)
            {
                if (fControl is System.Windows.Forms.GroupBox)
                {
                    foreach (System.Windows.Forms.Control control in fControl.Controls)
                    {
                        if (control is System.Windows.Forms.ComboBox)
                        {
                            System.Windows.Forms.ComboBox cb = ((control as System.Windows.Forms.ComboBox));
                            comboBoxes.Add(cb);//4

                        }
                    }
                }
            }
            #endregion
            #region  周五界面集合------GroupBox
            // Friday's combo boxes follow, using the same search.
            foreach (System.Windows.Forms.Control fControl in this.fridaySystemConfig.Controls)
            {
                if (fControl is System.Windows.Forms.GroupBox)
                {
                    foreach (System.Windows.Forms.Control control in fControl.Controls)
                    {
                        if (control is System.Windows.Forms.ComboBox)
                        {
                            System.Windows.Forms.ComboBox cb = ((control as System.Windows.Forms.ComboBox));

                            comboBoxes.Add(cb);//5

                        }
                    }
                }
            }
            #endregion
            #region  周六界面集合------GroupBox
            // Saturday is collected last; the list is then copied into the out array, which is
            // empty rather than null when nothing matched.
            foreach (System.Windows.Forms.Control fControl in this.saturdaySystemConfig.Controls)
            {
                if (fControl is System.Windows.Forms.GroupBox)
                {
                    foreach (System.Windows.Forms.Control control in fControl.Controls)
                    {
                        if (control is System.Windows.Forms.ComboBox)
                        {
                            System.Windows.Forms.ComboBox cb = ((control as System.Windows.Forms.ComboBox));

                            comboBoxes.Add(cb);//6

                        }

                    }
                }
            }
            #endregion
            ///获取泛型list转化成数组
            cbs = comboBoxes.ToArray();

        }
    }

}
