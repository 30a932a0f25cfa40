/*
 * Handles the editor's toolbar and its schedule list: closing, saving, player settings and card
 * creation, plus adding, removing and editing time-slot schedules. Each schedule is a ScheduleItem
 * stored in the Tag of a scheduleListView row. Its media sit in m_DataSet tables whose names start
 * with the schedule's Id, and SetScheduleDataMember binds those tables to the grids on the media
 * tabs. Card creation gathers the playlist, an optional key, optional player config files and each
 * schedule's local media into a CreateCardParameter, then hands it to CardProgressForm. The
 * eachTime list and the static totalTime hold play-time totals, which are reset when a schedule is
 * added or its screen mode changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using QuataLia.PackageCore;
using DevExpress.XtraGrid;
using System.Data;

namespace QuataLia.AdPlayListEditor
{
    public partial class EditorUserControl : UserControl
    {
        #region 工具栏
        /// <summary>
        /// Tears the open playlist down to an empty, disabled editor. Each control on every media
        /// tab page is cast to GridControl by the foreach, so each tab must hold only grids.
        /// </summary>
        private void closeToolStripButton_Click(object sender, EventArgs e)
        {
            // The form, defaultItem and the total time are reset only when ConfirmSavePlayList
            // returns true.
            if (ConfirmSavePlayList())
            {
                // Grids are unbound before the tables are cleared and removed, so no grid still
                // points at a table that is about to disappear.
                foreach (TabPage tabPage in mediaTabControl.TabPages)
                {
                    foreach (GridControl gridControl in tabPage.Controls)
                    {
                        gridControl.DataMember = string.Empty;
                    }
                }

                // Rows are cleared table by table before the collection itself is emptied, which
                // leaves m_DataSet with no tables at all.
                foreach (DataTable datatable in m_DataSet.Tables)
                {
                    datatable.Clear();
                }
                m_DataSet.Tables.Clear();

                scrollingTextCheckBox.Checked = false;
                scrollingTextPathTextBox.Clear();
                scrollingTextPathTextBox.Tag = string.Empty;
                scrollingTextPathTextBox.Enabled =
                browseScrollingTextButton.Enabled = false;
                scrollingTextColorButton.BackColor = Color.White;
                scrollingTextBackColorButton.BackColor = Color.White;

                addScheduleButton.Enabled =
                removeScheduleButton.Enabled =
                modifyScheduleButton.Enabled =
                scheduleListView.Enabled = false;
                scheduleListView.Items.Clear();

                scheduleCheckBox.Enabled = scrollingTextCheckBox.Enabled = false;

                mediaTabControl.SelectedIndex = 0;
                mediaTabControl.Enabled = false;

                titleButton.Text = MainForm.GetString("EditorUserControl.NoAcitveMps");
                // titleButton.Tag holds the open playlist path. An empty string here means the
                // save buttons pass an empty path, and File.Exists on it fails during card
                // creation.
                titleButton.Tag = string.Empty;

                foreach (TabPage tabPage in mediaTabControl.TabPages)
                {
                    foreach (GridControl gridControl in tabPage.Controls)
                    {
                        // Once the tables are gone, each grid is pointed at EMPTY_TABLE so no tab
                        // shows any schedule's media.
                        SetScheduleDataMember(EMPTY_TABLE, gridControl);
                    }
                }

                screenModeLabel.Text = string.Empty;
                screenModePictureBox.Image = null;

                appendMediaButton.Enabled =
                editMediaButton.Enabled =
                deleteMediaButton.Enabled = false;

                // totalTime is static, so this reset is shared by every EditorUserControl
                // instance; the VID tab label is reset to match it.
                m_Status = PlayListStatus.Closed;
                defaultItem = null;
                EditorUserControl.totalTime = 0;
                foreach (TabPage page in mediaTabControl.TabPages)
                {
                    if (page.Name == "vidTabPage")
                    {
                        page.Text = "VID  00:00:00";
                    }
                }
                Refresh();
            }
        }

        private void saveToolStripButton_Click(object sender, EventArgs e)
        {
            // Save and save-as differ only in the first argument. The path comes from
            // titleButton.Tag, which is an empty string after the playlist is closed.
            SavePlayList(false, titleButton.Tag.ToString());
        }

        private void saveAsToolStripButton_Click(object sender, EventArgs e)
        {
            SavePlayList(true, titleButton.Tag.ToString());
        }

        private void optionsToolStripButton_Click(object sender, EventArgs e)
        {
            OptionForm optionForm = new OptionForm();
            optionForm.ShowDialog();
        }

        private void playerSettingsToolStripButton_Click(object sender, EventArgs e)
        {
            // The settings form is created once and kept in m_SystemConfigForm, so later clicks
            // reuse the same instance.
            if (m_SystemConfigForm == null)
            {
                m_SystemConfigForm = new SystemConfigForm();
            }
            // Both paths are built by plain concatenation, so m_BufferFolder must end with a
            // directory separator.
            string bufferFileName = m_BufferFolder + "ADPSysSet.CFG";
            string configFileName = Application.StartupPath + @"\config\ADPSysSet.CFG";
            // A default is written only when neither file exists. The copy then reads
            // bufferFileName, so it relies on CreateDefaultSystemConfig having written that file.
            if (!File.Exists(bufferFileName) && !File.Exists(configFileName))
            {
                m_SystemConfigForm.CreateDefaultSystemConfig();
                File.Copy(bufferFileName, configFileName, true);
            }
            m_SystemConfigForm.ShowDialog();
        }

        private void createCardToolStripButton_Click(object sender, EventArgs e)
        {
            // Old .xml entries are removed from the buffer folder before the dialog opens.
            // EndsWith is case-sensitive here, so a name ending in .XML stays.
            if (Directory.Exists(m_BufferFolder))
            {
                string[] names = Directory.GetFileSystemEntries(m_BufferFolder);
                foreach (string name in names)
                {
                    if (name.EndsWith(".xml"))
                    {
                        File.Delete(name);
                    }
                }
            }


            CreateCardForm createCardForm = new CreateCardForm();

            // Nothing is built unless the dialog returns OK with at least one disk selected.
            if (createCardForm.ShowDialog() == DialogResult.OK && createCardForm.SelectedDisks.Count > 0)
            {
                this.Refresh();

                // The card always carries the playlist under this fixed buffer name, whatever the
                // open file is called.
                string playListFile = m_BufferFolder + @"ADPlaylist.GPL";
                bool playListCopied = false;

                // Copy current opened file to buffer folder.
                if (titleButton.Tag != null)
                {
                    // Only a playlist whose status is Saved or Opened is copied as it is. In every
                    // other case the buffer copy is removed, and SavePlayList below writes the
                    // editor's current state.
                    if (m_Status == PlayListStatus.Saved || m_Status == PlayListStatus.Opened)
                    {
                        string openedPlayList = titleButton.Tag.ToString();
                        // The paths are compared as exact strings, so the copy is skipped only
                        // when the open file path is literally the buffer path.
                        if (File.Exists(openedPlayList) && playListFile != openedPlayList)
                        {
                            File.Copy(openedPlayList, playListFile, true);
                            playListCopied = true;
                        }
                        else if (File.Exists(playListFile))
                        {
                            File.Delete(playListFile);
                        }
                    }
                }

                // Whenever nothing was copied, any stale buffer playlist is deleted. That way the
                // existence check after SavePlayList passes only if that call produced the file.
                if (!playListCopied && File.Exists(playListFile))
                {
                    File.Delete(playListFile);
                }

                SavePlayList(playListFile);

                if (File.Exists(playListFile))
                {

                    // The playlist goes into MediaFiles first, ahead of the key and media added
                    // below. The three font files are always sent as system files.
                    CreateCardParameter cardParameter = new CreateCardParameter(createCardForm.SelectedDisks);
                    cardParameter.SystemFiles.Add(Application.StartupPath + @"\fonts\HDCHNFONTBASE.FNT");
                    cardParameter.SystemFiles.Add(Application.StartupPath + @"\fonts\HDCHNFONTBASE_ST40.fnt");
                    cardParameter.SystemFiles.Add(Application.StartupPath + @"\fonts\YH_GB2312_26.FNT");
                    cardParameter.MediaFiles.Add(playListFile);

                    if (createCardForm.IsEncrypt)
                    {
                        // The static AdKey on AdPlayListCard3 is set from the same setting that is
                        // passed to CreateKey. A stale key file is deleted first so the later
                        // existence check reflects this run. If CreateKey leaves no file, the card
                        // is built without a key and no message is shown.
                        string idfilename_bin = m_BufferFolder + @"ADPKey.BIN";
                        PackageCore.AdPlayListCard3.AdKey = Properties.Settings.Default.AdpKey;


                        if (File.Exists(idfilename_bin))
                        {
                            File.Delete(idfilename_bin);
                        }
                        PackageCore.AdpKey.CreateKey(playListFile, idfilename_bin, Properties.Settings.Default.AdpKey);
                        if (File.Exists(idfilename_bin))
                        {
                            cardParameter.MediaFiles.Add(idfilename_bin);
                        }
                    }

                    if (createCardForm.IsPlayerConfig)
                    {
                        // These buffer and config paths are built from the startup folder, not
                        // from m_BufferFolder.
                        string iSysParaFileName = Application.StartupPath + @"\buffer\iSysPara.cfg";
                        string timeFileName = Application.StartupPath + @"\buffer\TIME.cfg";
                        string clientViewFileNmae = Application.StartupPath + @"\buffer\CLIENTVIEW.cfg";

                        string iSysPara1FileName = Application.StartupPath + @"\buffer\iSysPara1.cfg";
                        string time1FileName = Application.StartupPath + @"\buffer\Time1.cfg";
                        string clientView1FileNmae = Application.StartupPath + @"\buffer\ClientView1.cfg";

                        string defaultISysParaFileName = Application.StartupPath + @"\config\iSysPara.cfg";
                        string defaultTimeFileName = Application.StartupPath + @"\config\TIME.cfg";
                        string defaultClientViewFileName = Application.StartupPath + @"\config\CLIENTVIEW.cfg";

                        string defaultISysPara1FileName = Application.StartupPath + @"\config\iSysPara1.cfg";
                        string defaultTime1FileName = Application.StartupPath + @"\config\Time1.cfg";
                        string defaultClientView1FileName = Application.StartupPath + @"\config\ClientView1.cfg";


                        List<string> filenames = new List<string>();
                        filenames.Add(iSysParaFileName);
                        List<string> filenames2 = new List<string>();
                        filenames2.Add(timeFileName);
                        List<string> filenames3 = new List<string>();
                        filenames3.Add(clientViewFileNmae);
                        // When none of the three primary buffer files exists, all six defaults are
                        // copied from the config folder into the buffer, overwriting any *1 files
                        // already there. If any one of them exists, each *1 file is instead passed
                        // to GetNewGpl with a one-element list naming its primary file.
                        if (!File.Exists(iSysParaFileName) && !File.Exists(timeFileName) && !File.Exists(clientViewFileNmae))
                        {
                            File.Copy(defaultISysParaFileName, iSysParaFileName, true);
                            File.Copy(defaultTimeFileName, timeFileName, true);
                            File.Copy(defaultClientViewFileName, clientViewFileNmae, true);
                            File.Copy(defaultISysPara1FileName, iSysPara1FileName, true);
                            File.Copy(defaultTime1FileName, time1FileName, true);
                            File.Copy(defaultClientView1FileName, clientView1FileNmae, true);
                        }
                        else
                        {
                            AdPlayListCard3 card = new AdPlayListCard3();
                            card.GetNewGpl(iSysPara1FileName, filenames);
                            card.GetNewGpl(time1FileName, filenames2);
                            card.GetNewGpl(clientView1FileNmae, filenames3);
                        }

                        // All six config files are sent as system files, whichever branch ran.
                        cardParameter.SystemFiles.Add(iSysParaFileName);
                        cardParameter.SystemFiles.Add(timeFileName);
                        cardParameter.SystemFiles.Add(clientViewFileNmae);
                        cardParameter.SystemFiles.Add(iSysPara1FileName);
                        cardParameter.SystemFiles.Add(time1FileName);
                        cardParameter.SystemFiles.Add(clientView1FileNmae);
                    }

                    // Rows whose Tag is null are skipped. Schedules are processed in the list's
                    // current row order.
                    foreach (ListViewItem scheduleListViewItem in scheduleListView.Items)
                    {
                        ScheduleItem item = (ScheduleItem)scheduleListViewItem.Tag;
                        if (item != null)
                        {
                            // FillScheduleItemWithMedia runs before the four collections are read,
                            // so their contents are those set at this point.
                            FillScheduleItemWithMedia(item);

                            // A file is added only if LocalHas is set and its path is not already
                            // in MediaFiles, so media shared by several schedules or zones is sent
                            // once. Pictures from the pic, top and bottom zones also go into
                            // PicFiles; videos do not. Because the duplicate check looks at
                            // MediaFiles, a path first added as a video never reaches PicFiles.
                            // For example, the same image in VidMediaCollection and
                            // PicMediaCollection ends up in MediaFiles once and in PicFiles not at
                            // all.
                            foreach (MediaItem m in item.VidMediaCollection)
                            {
                                if (m.LocalHas && !cardParameter.MediaFiles.Contains(m.LocalPath))
                                {
                                    cardParameter.MediaFiles.Add(m.LocalPath);
                                }
                            }
                            foreach (MediaItem m in item.PicMediaCollection)
                            {
                                if (m.LocalHas && !cardParameter.MediaFiles.Contains(m.LocalPath))
                                {
                                    cardParameter.MediaFiles.Add(m.LocalPath);
                                    cardParameter.PicFiles.Add(m.LocalPath);
                                }
                            }
                            foreach (MediaItem m in item.TopMediaCollection)
                            {
                                if (m.LocalHas && !cardParameter.MediaFiles.Contains(m.LocalPath))
                                {
                                    cardParameter.MediaFiles.Add(m.LocalPath);
                                    cardParameter.PicFiles.Add(m.LocalPath);
                                }
                            }
                            foreach (MediaItem m in item.BotMediaCollection)
                            {
                                if (m.LocalHas && !cardParameter.MediaFiles.Contains(m.LocalPath))
                                {
                                    cardParameter.MediaFiles.Add(m.LocalPath);
                                    cardParameter.PicFiles.Add(m.LocalPath);
                                }
                            }
                            // The scrolling text file is added whenever its feature is on and the
                            // file exists, without the duplicate check used for media.
                            if (item.ScrollingText.Enabled && File.Exists(item.ScrollingText.TextFilePath))
                            {
                                cardParameter.MediaFiles.Add(item.ScrollingText.TextFilePath);
                            }

                            cardParameter.ScheduleItems.Add(item);
                        }

                    }

                    CardProgressForm cardProgressForm = new CardProgressForm(cardParameter);
                    cardProgressForm.ShowDialog();
                    // After the progress dialog closes, a non-empty Message is shown as an
                    // information box; an empty one shows nothing.
                    if (!String.IsNullOrEmpty(cardProgressForm.Message))
                    {
                        MessageBox.Show(cardProgressForm.Message,
                            MainForm.GetString("CardProgressForm"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }
        #endregion

        #region 安排界面部分
        /// <summary>
        /// 当ScheduleList的尺寸发生变化之后，根据场景模式的列宽
        /// </summary>
        private void scheduleListView_SizeChanged(object sender, EventArgs e)
        {
            // The screen-mode column takes the width left after fixed 160 and 120 pixel allowances
            // and a 23 pixel margin. For example, a 500 pixel list gives 477 - 280 = 197 pixels.
            // Below 303 pixels the result turns negative.
            int allWidth = scheduleListView.Width - 23;
            scheduleScreenModeColumnHeader.Width = allWidth - 160 - 120;
        }

        private void scheduleCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Turning scheduling off collapses the list to its first row.
            if (!scheduleCheckBox.Checked)
            {
                scheduleListView.BeginUpdate();
                // Rows are removed from the end while more than one remains, inside
                // BeginUpdate/EndUpdate so the list repaints once.
                while (scheduleListView.Items.Count > 1)
                {
                    scheduleListView.Items.RemoveAt(scheduleListView.Items.Count - 1);
                }

                if (scheduleListView.Items.Count == 1)
                {
                    ScheduleItem item = (ScheduleItem)scheduleListView.Items[0].Tag;
                    if (item != null)
                    {
                        // Clearing both flags leaves the kept schedule with no assigned date or
                        // time. The row's first two texts are re-read from DateString and
                        // TimeString to show that.
                        item.IsDateAssigned = item.IsTimeAssigned = false;
                        scheduleListView.Items[0].SubItems[0].Text = item.DateString;
                        scheduleListView.Items[0].SubItems[1].Text = item.TimeString;
                        scheduleListView.Items[0].Tag = item;
                    }
                }
                scheduleListView.EndUpdate();
                if (scheduleListView.Items.Count > 0)
                {
                    scheduleListView.Items[0].Selected = true;
                    // The selection handler is called directly with null event args, so it must
                    // not rely on its EventArgs.
                    scheduleListView_ItemSelectionChanged(scheduleListView, null);
                }
            }
            // The chained assignment first sets all four controls from Checked, and the next two
            // lines narrow it. Modify needs exactly one selected row, and remove also needs more
            // than one row, so the remove button stays off for the last schedule. For example,
            // checked with two rows and one selected enables both; with one row only modify is
            // enabled.
            scheduleListView.Enabled =
            addScheduleButton.Enabled =
            removeScheduleButton.Enabled =
            modifyScheduleButton.Enabled = scheduleCheckBox.Checked;
            modifyScheduleButton.Enabled = scheduleCheckBox.Checked && scheduleListView.SelectedItems.Count == 1;
            removeScheduleButton.Enabled = modifyScheduleButton.Enabled && scheduleListView.Items.Count > 1;
        }

        private void addScheduleButton_Click(object sender, EventArgs e)
        {
            // Adding is silently refused once MAX_SCHEDULE_ITEM slots exist.
            if (scheduleListView.Items.Count >= MAX_SCHEDULE_ITEM)
            {
                return;
            }
            // Nothing changes unless the form returns OK with a ScheduleItem.
            ScheduleEditForm scheduleEditForm = new ScheduleEditForm(false);
            if (scheduleEditForm.ShowDialog() == DialogResult.OK && scheduleEditForm.ScheduleItem != null)
            {
                // Tab pages are set up from defaultItem here, not from the new schedule.
                SetTabPageCount(defaultItem);
                // The row texts are read before BeginDateTime is normalized below.
                ListViewItem item = new ListViewItem(scheduleEditForm.ScheduleItem.DateString);
                item.SubItems.Add(scheduleEditForm.ScheduleItem.TimeString);
                item.SubItems.Add(scheduleEditForm.ScreenModeDescription);
                item.Tag = scheduleEditForm.ScheduleItem;

                // An unassigned date takes today's date and keeps the chosen time, and an
                // unassigned time becomes midnight. With neither assigned, a BeginDateTime of
                // 08:30 on any day becomes today at 00:00. The normalized value is what
                // scheduleListViewSort uses for the insert position.
                if (!scheduleEditForm.ScheduleItem.IsDateAssigned)
                {
                    scheduleEditForm.ScheduleItem.BeginDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                     scheduleEditForm.ScheduleItem.BeginDateTime.Hour,
                     scheduleEditForm.ScheduleItem.BeginDateTime.Minute,
                     scheduleEditForm.ScheduleItem.BeginDateTime.Second);

                }
                if (!scheduleEditForm.ScheduleItem.IsTimeAssigned)
                {
                    scheduleEditForm.ScheduleItem.BeginDateTime = new DateTime(scheduleEditForm.ScheduleItem.BeginDateTime.Year,
                        scheduleEditForm.ScheduleItem.BeginDateTime.Month, scheduleEditForm.ScheduleItem.BeginDateTime.Day, 0, 0, 0);
                }

                int index = scheduleListViewSort(scheduleEditForm.ScheduleItem);
                scheduleListView.Items.Insert(index, item);

                //定义每个时间段的时长的初始值
                Sidtime s = new Sidtime();
                s.item_id = scheduleEditForm.ScheduleItem.Id;
                s.id_totalTime = 0;
                // num is taken from eachTime.Count before the add, so it equals the entry's index
                // in eachTime; with two entries stored, the new one gets num 2 and lands at index
                // 2. Nothing here removes entries, which keeps num usable as an index in
                // modifyScheduleButton_Click.
                s.num= eachTime.Count;
                eachTime.Add(s);

                // The new row is found by reference on its Tag and selected, then Sort reorders
                // the list with the control's sorting settings.
                foreach (ListViewItem listItem in scheduleListView.Items)
                {
                    if (listItem.Tag == scheduleEditForm.ScheduleItem)
                    {
                        scheduleListView.Items[scheduleListView.Items.IndexOf(listItem)].Selected = true;
                    }
                }
                scheduleListView.Sort();
                scrollingTextFontcomboBox.Enabled = false;
                // Every grid is bound to the new schedule's tables, which are looked up by its Id.
                foreach (TabPage tabPage in mediaTabControl.TabPages)
                {
                    foreach (GridControl gridControl in tabPage.Controls)
                    {
                        SetScheduleDataMember(scheduleEditForm.ScheduleItem.Id, gridControl);
                    }
                }

            }
        }

        private void removeScheduleButton_Click(object sender, EventArgs e)
        {
            // Both texts come from the language table; the title reuses the delete-media key.
            string msg = MainForm.GetString(m_LanguagePrefix + "ItemDelete");
            string title = MainForm.GetString(m_LanguagePrefix + "deleteMediaButton");
            if (MessageBox.Show(msg, title, MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // The selection check runs only after the user confirms, so confirming without
                // exactly one selected row does nothing.
                if (scheduleListView.SelectedItems == null || scheduleListView.SelectedItems.Count != 1)
                {
                    return;
                }
                scheduleListView.Items.Remove(scheduleListView.SelectedItems[0]);
                // An empty list gets a default schedule back, which the next line relies on to
                // select Items[0]. The removed schedule's tables and its eachTime entry are left
                // untouched here.
                if (scheduleListView.Items.Count == 0)
                {
                    AddDefaultScheduleItem();
                }
                scheduleListView.Items[0].Selected = true;
            }
        }

        private void modifyScheduleButton_Click(object sender, EventArgs e)
        {
            if (scheduleListView.SelectedItems == null || scheduleListView.SelectedItems.Count != 1)
            {
                return;
            }
            ScheduleItem item = (ScheduleItem)scheduleListView.SelectedItems[0].Tag;

            // The old screen mode is saved so a mode change can be detected after the dialog
            // closes.
            string oldScreenMode = item.ScreenMode;

            if (item != null)
            {
                ScheduleEditForm scheduleEditForm = new ScheduleEditForm(item, true);
                if (scheduleEditForm.ShowDialog() == DialogResult.OK)
                {
                    // The row is first updated from the form's result and resorted, then rebuilt
                    // below at the position that scheduleListViewSort returns.
                    scheduleListView.SelectedItems[0].Tag = scheduleEditForm.ScheduleItem;
                    scheduleListView.SelectedItems[0].Text = scheduleEditForm.ScheduleItem.DateString;
                    scheduleListView.SelectedItems[0].SubItems[1].Text = scheduleEditForm.ScheduleItem.TimeString;
                    scheduleListView.SelectedItems[0].SubItems[2].Text = scheduleEditForm.ScreenModeDescription;

                    scheduleListView.Sort();

                    // Date and time are normalized on item, the object read before the dialog, by
                    // the same rules used when adding.
                    if (!item.IsDateAssigned)
                    {
                        item.BeginDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                        item.BeginDateTime.Hour,
                        item.BeginDateTime.Minute,
                        item.BeginDateTime.Second);
                    }
                    if (!item.IsTimeAssigned)
                    {
                        item.BeginDateTime = new DateTime(item.BeginDateTime.Year,
                            item.BeginDateTime.Month, item.BeginDateTime.Day, 0, 0, 0);
                    }
                    // The replacement row is inserted before the old one is removed. It is tagged
                    // with item, takes its date text from item.DateString, and reuses the edited
                    // row's time and screen-mode sub-items. The new row is not selected, so
                    // SelectedItems[0] still names the old row when it is removed.
                    int index = scheduleListViewSort(item);
                    ListViewItem itemtemp = new ListViewItem(item.DateString);
                    itemtemp.SubItems.Add(scheduleListView.SelectedItems[0].SubItems[1]);
                    itemtemp.SubItems.Add(scheduleListView.SelectedItems[0].SubItems[2]);
                    itemtemp.Tag = item;
                    scheduleListView.Items.Insert(index, itemtemp);
                    scheduleListView.Items.Remove(scheduleListView.SelectedItems[0]);


                    // Only a screen-mode change empties this schedule's four media tables, rebinds
                    // the grids and updates the mode picture and label.
                    if (scheduleEditForm.ScheduleItem.ScreenMode != oldScreenMode)
                    {
                        SetTabPageCount(item);


                        if (m_DataSet.Tables.Contains(item.Id + "_vidGridControl"))
                        { m_DataSet.Tables[item.Id + "_vidGridControl"].Clear(); }
                        if (m_DataSet.Tables.Contains(item.Id + "_img1GridControl"))
                        { m_DataSet.Tables[item.Id + "_img1GridControl"].Clear(); }
                        if (m_DataSet.Tables.Contains(item.Id + "_img2GridControl"))
                        { m_DataSet.Tables[item.Id + "_img2GridControl"].Clear(); }
                        if (m_DataSet.Tables.Contains(item.Id + "_img3GridControl"))
                        { m_DataSet.Tables[item.Id + "_img3GridControl"].Clear(); }

                        foreach (TabPage tabPage in mediaTabControl.TabPages)
                        {
                            foreach (GridControl gridControl in tabPage.Controls)
                            {
                                SetScheduleDataMember(scheduleEditForm.ScheduleItem.Id, gridControl);
                            }
                        }

                        // Codes 100 to 102 use horizontal images and 200 to 202 vertical ones; any
                        // other code clears both the picture and the label.
                        switch (scheduleEditForm.ScheduleItem.ScreenMode)
                            {  
                                case "100":
                                    screenModePictureBox.Image = Properties.Resources.mode100_horizontal;
                                    screenModeLabel.Text = MainForm.GetString("EditorUserControl.ScreenMode_100");
                                    break;
                                case "101":
                                    screenModePictureBox.Image = Properties.Resources.mode101_horizontal;
                                    screenModeLabel.Text = MainForm.GetString("EditorUserControl.ScreenMode_101");
                                    break;
                                case "102":
                                    screenModePictureBox.Image = Properties.Resources.mode102_horizontal;
                                    screenModeLabel.Text = MainForm.GetString("EditorUserControl.ScreenMode_102");
                                    break;
                                case "200":
                                    screenModePictureBox.Image = Properties.Resources.mode200_vertical;
                                    screenModeLabel.Text = MainForm.GetString("EditorUserControl.ScreenMode_200");
                                    break;
                                case "201":
                                    screenModePictureBox.Image = Properties.Resources.mode201_vertical;
                                    screenModeLabel.Text = MainForm.GetString("EditorUserControl.ScreenMode_201");
                                    break;
                                case "202":
                                    screenModePictureBox.Image = Properties.Resources.mode202_vertical;
                                    screenModeLabel.Text = MainForm.GetString("EditorUserControl.ScreenMode_202");
                                    break;
                                default:
                                    screenModeLabel.Text = string.Empty;
                                    screenModePictureBox.Image = null;
                                    break;
                            }

                        if (mediaTabControl.TabPages.Count != 0)
                        {
                            this.mediaTabControl.SelectedTab = this.mediaTabControl.TabPages[0];
                        }
                        //让每个时间段的item_id对应的总时间置为0
                        Sidtime[] items = (Sidtime[])((FieldInfo)eachTime.GetType().GetMember("_items", BindingFlags.Instance | BindingFlags.NonPublic)[0]).GetValue(eachTime);
                        int num = 0;
                        // The entry carrying this schedule's Id supplies num. The last match wins,
                        // and with no match num stays 0, so the first entry is reset. For example,
                        // ids A, B, C with item C give num 2, which is also C's index because num
                        // was set to the index on add.
                        foreach (Sidtime entry in eachTime)
                        {
                            if (entry.item_id == item.Id)
                            {
                                num = entry.num;
                            }
                        }
                        items[num].id_totalTime = 0;
                        // The shared total is zeroed and the VID tab label is reset to match.
                        EditorUserControl.totalTime = 0;
                        foreach (TabPage page in mediaTabControl.TabPages)
                        {
                            if (page.Name == "vidTabPage")
                            {
                                page.Text = "VID" + " " + "00:00:00";
                            }
                        }
                        // The first tab is selected again, and the tab control and each page are
                        // redrawn.
                        if (mediaTabControl.TabPages.Count != 0)
                        {
                            this.mediaTabControl.SelectedTab = this.mediaTabControl.TabPages[0];
                        }
                        mediaTabControl.Refresh();
                        foreach (TabPage page in mediaTabControl.TabPages)
                        {
                            page.Refresh();
                        }
                        
                        
                       
                    }
                    //处理listview选中item时，不能返回对应tag值问题
                    foreach (ListViewItem listItem in scheduleListView.Items)
                    {
                        if (listItem.Tag == item)
                        {
                            scheduleListView.Items[scheduleListView.Items.IndexOf(listItem)].Selected = true;
                        }
                    }
                    //选中不同的分时间段的tabpanel时，浏览控件中可配置的格式
                    if (mediaTabControl.TabPages.Count != 0)
                    {
                        // The VID tab lets the file explorer list video, image and text files;
                        // every other tab is limited to image and text extensions. SelectedTab is
                        // read only after confirming that tab pages exist.
                        String strFileFilter = "*.avi|*.divx|*.mp4|*.mpg|*.mpeg|*.h264|*.ts|*.tp|*.m2ts|" +
                            "*.flv|*.mov|*.m4v|*.mkv|*.wmv|*.rmvb|*.rm|*.ogg" +
                            "|*.jpg|*.jpeg|*.bmp|*.png|*.gif|*.txt";
                        if ( mediaTabControl.SelectedTab.Name=="vidTabPage")
                        {                            
                            UserControlCollection.GetControl<FileExplorerUserControl>
                                (MainForm.FILEEXPLORER_VIEW).FileMask = strFileFilter;                           
                        }
                        else
                        {
                            UserControlCollection.GetControl<FileExplorerUserControl>
                                (MainForm.FILEEXPLORER_VIEW).FileMask = "*.jpg|*.jpeg|*.bmp|*.png|*.gif|*.txt";
                        }
                    }
                   

                }
            }
        }

        private void scheduleListView_DoubleClick(object sender, EventArgs e)
        {
            // Double-click edits only while the modify button is enabled, so it follows the same
            // enabling rules as that button.
            if (modifyScheduleButton.Enabled)
            {
                modifyScheduleButton_Click(modifyScheduleButton, new EventArgs());
            }
        }
        #endregion
    }
}
