/*
 * Keeps the playlist editor's schedules, media grids and save state in step. It relabels controls
 * and schedule rows for the current language and validates schedule entries. It binds each media
 * grid to a per-schedule DataTable in the shared m_DataSet and writes the schedules out as a .gpl
 * package. Each schedule row in scheduleListView carries its ScheduleItem in Tag, and that item's
 * media lives in tables named from the item's Id plus the grid's Name, so SetScheduleDataMember,
 * FillScheduleItemWithMedia and both SavePlayList overloads depend on that naming. m_Status,
 * titleButton.Tag and confirmSave carry the playlist's new, modified or saved state between
 * ConfirmSavePlayList, SavePlayList, NewPlayList and CloseControl.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

using QuataLia.PackageCore;
using QuataLia.Utilities;
using DevExpress.XtraGrid;
using DevExpress.Utils;
using QuataLia.AdPlayListEditor.Properties;

namespace QuataLia.AdPlayListEditor
{
    public partial class EditorUserControl : UserControl
    {
        /// <summary>
        /// Re-localizes what is already on screen without rebuilding the control. The screen-mode
        /// column of each schedule row is translated by exact text match. Toolbar, button, label
        /// and combo texts are then reloaded from MainForm.GetString, using keys made from
        /// m_LanguagePrefix plus a control Name or a fixed suffix.
        /// </summary>
        internal void ApplyLanguage()
        {
            // Only the codes zh-CN, en-US and ja-JP change schedule rows. For any other value the
            // rows keep their current text, but the GetString lookups below still run.
            string language = Settings.Default.Language;
            foreach (ListViewItem listItem in scheduleListView.Items)
            {
                // Column index 2 holds the screen-mode label. Each case handles one known label in
                // one of the three languages and rewrites it only to the other two, so a label
                // already in the target language stays as it is. Example: with en-US, '全屏(水平)'
                // becomes 'Full Screen(Horizontal)', but 'Full Screen(Horizontal)' lands in its
                // own case, which tests only zh-CN and ja-JP. Text that matches no case, such as
                // an empty label, is left untouched.
                switch (listItem.SubItems[2].Text)
                {
                    case "分屏1 VID(L)+PIC(R)+BOT":
                        if (language == "en-US")
                            listItem.SubItems[2].Text = "Split1 VID(L)+PIC(R)+BOT";
                        else if (language == "ja-JP")
                            listItem.SubItems[2].Text = "分割1 VID(L)+PIC(R)+BOT";
                        break;
                    case "分屏2 VID(R)+PIC(L)+BOT":
                        if (language == "en-US")
                            listItem.SubItems[2].Text = "Split2 VID(R)+PIC(L)+BOT";
                        else if (language == "ja-JP")
                            listItem.SubItems[2].Text = "分割2 VID(R)+PIC(L)+BOT";
                        break;
                    case "分屏1 TOP+VID(U)+PIC(D)+BOT":
                        if (language == "en-US")
                            listItem.SubItems[2].Text = "Split1 TOP+VID(U)+PIC(D)+BOT";
                        else if (language == "ja-JP")
                            listItem.SubItems[2].Text = "分割1 TOP+VID(U)+PIC(D)+BOT";
                        break;
                    case "分屏2 TOP+VID(D)+PIC(U)+BOT":
                        if (language == "en-US")
                            listItem.SubItems[2].Text = "Split2 TOP+VID(D)+PIC(U)+BOT";
                        else if (language == "ja-JP")
                            listItem.SubItems[2].Text = "分割2 TOP+VID(D)+PIC(U)+BOT";
                        break;
                    case "全屏(水平)":
                        if (language == "en-US")
                            listItem.SubItems[2].Text = "Full Screen(Horizontal)";
                        else if (language == "ja-JP")
                            listItem.SubItems[2].Text = "全画面(横置き)";
                        break;
                    case "全屏(垂直)":
                        if (language == "en-US")
                            listItem.SubItems[2].Text = "Full Screen(Vertical)";
                        else if (language == "ja-JP")
                            listItem.SubItems[2].Text = "全画面(縦置き)";
                        break;
                    case "Full Screen(Horizontal)":
                        if (language == "zh-CN")
                            listItem.SubItems[2].Text = "全屏(水平)";
                        else if (language == "ja-JP")
                            listItem.SubItems[2].Text = "全画面(横置き)";
                        break;
                    case "Full Screen(Vertical)":
                        if (language == "zh-CN")
                            listItem.SubItems[2].Text = "全屏(垂直)";
                        else if (language == "ja-JP")
                            listItem.SubItems[2].Text = "全画面(縦置き)";
                        break;
                    case "Split1 VID(L)+PIC(R)+BOT":
                        if (language == "zh-CN")
                            listItem.SubItems[2].Text = "分屏1 VID(L)+PIC(R)+BOT";
                        else if (language == "ja-JP")
                            listItem.SubItems[2].Text = "分割1 VID(L)+PIC(R)+BOT";
                        break;
                    case "Split2 VID(R)+PIC(L)+BOT":
                        if (language == "zh-CN")
                            listItem.SubItems[2].Text = "分屏2 VID(R)+PIC(L)+BOT";
                        else if (language == "ja-JP")
                            listItem.SubItems[2].Text = "分割2 VID(R)+PIC(L)+BOT";
                        break;
                    case "Split1 TOP+VID(U)+PIC(D)+BOT":
                        if (language == "zh-CN")
                            listItem.SubItems[2].Text = "分屏1 TOP+VID(U)+PIC(D)+BOT";
                        else if (language == "ja-JP")
                            listItem.SubItems[2].Text = "分割1 TOP+VID(U)+PIC(D)+BOT";
                        break;
                    case "Split2 TOP+VID(D)+PIC(U)+BOT":
                        if (language == "zh-CN")
                            listItem.SubItems[2].Text = "分屏2 TOP+VID(D)+PIC(U)+BOT";
                        else if (language == "ja-JP")
                            listItem.SubItems[2].Text = "分割2 TOP+VID(D)+PIC(U)+BOT";
                        break;
                    case "全画面(横置き)":
                        if (language == "zh-CN")
                            listItem.SubItems[2].Text = "全屏(水平)";
                        else if (language == "en-US")
                            listItem.SubItems[2].Text = "Full Screen(Horizontal)";
                        break;
                    case "全画面(縦置き)":
                        if (language == "zh-CN")
                            listItem.SubItems[2].Text = "全屏(垂直)";
                        else if (language == "en-US")
                            listItem.SubItems[2].Text = "Full Screen(Vertical)";
                        break;
                    case "分割1 VID(L)+PIC(R)+BOT":
                        if (language == "zh-CN")
                            listItem.SubItems[2].Text = "分屏1 VID(L)+PIC(R)+BOT";
                        else if (language == "en-US")
                            listItem.SubItems[2].Text = "Split1 VID(L)+PIC(R)+BOT";
                        break;
                    case "分割2 VID(R)+PIC(L)+BOT":
                        if (language == "zh-CN")
                            listItem.SubItems[2].Text = "分屏2 VID(R)+PIC(L)+BOT";
                        else if (language == "en-US")
                            listItem.SubItems[2].Text = "Split2 VID(R)+PIC(L)+BOT";
                        break;
                    case "分割1 TOP+VID(U)+PIC(D)+BOT":
                        if (language == "zh-CN")
                            listItem.SubItems[2].Text = "分屏1 TOP+VID(U)+PIC(D)+BOT";
                        else if (language == "en-US")
                            listItem.SubItems[2].Text = "Split1 TOP+VID(U)+PIC(D)+BOT";
                        break;
                    case "分割2 TOP+VID(D)+PIC(U)+BOT":
                        if (language == "zh-CN")
                            listItem.SubItems[2].Text = "分屏2 TOP+VID(D)+PIC(U)+BOT";
                        else if (language == "en-US")
                            listItem.SubItems[2].Text = "Split2 TOP+VID(D)+PIC(U)+BOT";
                        break;
                }
            }
            // Toolbar captions use each button's Name as the key suffix, so renaming a control in
            // the designer changes which resource string it loads.
            newToolStripButton.Text = MainForm.GetString(m_LanguagePrefix + newToolStripButton.Name);
            openToolStripButton.Text = MainForm.GetString(m_LanguagePrefix + openToolStripButton.Name);
            closeToolStripButton.Text = MainForm.GetString(m_LanguagePrefix + closeToolStripButton.Name);
            saveToolStripButton.Text = MainForm.GetString(m_LanguagePrefix + saveToolStripButton.Name);
            saveAsToolStripButton.Text = MainForm.GetString(m_LanguagePrefix + saveAsToolStripButton.Name);
            optionsToolStripButton.Text = MainForm.GetString(m_LanguagePrefix + optionsToolStripButton.Name);
            playerSettingsToolStripButton.Text = MainForm.GetString(m_LanguagePrefix + playerSettingsToolStripButton.Name);
            createCardToolStripButton.Text = MainForm.GetString(m_LanguagePrefix + createCardToolStripButton.Name);
            PreviewtoolStripButton.Text = MainForm.GetString(m_LanguagePrefix + PreviewtoolStripButton.Name);

            scheduleCheckBox.Text = MainForm.GetString(m_LanguagePrefix + scheduleCheckBox.Name);

            // Column headers, and the scrolling-text labels further down, use literal key
            // suffixes, so their keys stay the same even if the controls are renamed.
            scheduleDateColumnHeader.Text = MainForm.GetString(m_LanguagePrefix + "scheduleDateColumnHeader");
            scheduleTimeColumnHeader.Text = MainForm.GetString(m_LanguagePrefix + "scheduleTimeColumnHeader");
            scheduleScreenModeColumnHeader.Text = MainForm.GetString(m_LanguagePrefix + "scheduleScreenModeColumnHeader");
            addScheduleButton.Text = MainForm.GetString(m_LanguagePrefix + addScheduleButton.Name);
            removeScheduleButton.Text = MainForm.GetString(m_LanguagePrefix + removeScheduleButton.Name);
            modifyScheduleButton.Text = MainForm.GetString(m_LanguagePrefix + modifyScheduleButton.Name);

            mediaLabel.Text = MainForm.GetString(m_LanguagePrefix + mediaLabel.Name);
            appendMediaButton.Text = MainForm.GetString(m_LanguagePrefix + appendMediaButton.Name);
            editMediaButton.Text = MainForm.GetString(m_LanguagePrefix + editMediaButton.Name);
            upMediaButton.Text = MainForm.GetString(m_LanguagePrefix + upMediaButton.Name);
            downMediaButton.Text = MainForm.GetString(m_LanguagePrefix + downMediaButton.Name);
            deleteMediaButton.Text = MainForm.GetString(m_LanguagePrefix + deleteMediaButton.Name);

            scrollingTextCheckBox.Text = MainForm.GetString(m_LanguagePrefix + scrollingTextCheckBox.Name);
            browseScrollingTextButton.Text = MainForm.GetString(m_LanguagePrefix + browseScrollingTextButton.Name);
            defaultButton.Text = MainForm.GetString(m_LanguagePrefix + defaultButton.Name);

            scrollingTextFontLabel.Text = MainForm.GetString(m_LanguagePrefix + "scrollingTextFontLabel");
            scrollingTextEncoding.Text = MainForm.GetString(m_LanguagePrefix + "scrollingTextEncoding");
            scrollingTextColorLabel.Text = MainForm.GetString(m_LanguagePrefix + "scrollingTextColorLabel");
            scrollingTextTransparencyLabel.Text = MainForm.GetString(m_LanguagePrefix + "scrollingTextTransparencyLabel");
            scrollingTextScorllingSpeedLabel.Text = MainForm.GetString(m_LanguagePrefix + "scrollingTextScorllingSpeedLabel");
            scrollingTextBackColorLabel.Text = MainForm.GetString(m_LanguagePrefix + "scrollingTextBackColorLabel");


            // The selected speed index is saved before the items are cleared and restored
            // afterwards, because clearing Items drops the selection. Keys 01 to 04 are added in
            // order, so each index keeps its position across a language change.
            int speedIndex = scrollingTextScorllingSpeedComboBox.SelectedIndex;
            string speed1 = MainForm.GetString(m_LanguagePrefix + "scrollingTextScorllingSpeedComboBox01");
            string speed2 = MainForm.GetString(m_LanguagePrefix + "scrollingTextScorllingSpeedComboBox02");
            string speed3 = MainForm.GetString(m_LanguagePrefix + "scrollingTextScorllingSpeedComboBox03");
            string speed4 = MainForm.GetString(m_LanguagePrefix + "scrollingTextScorllingSpeedComboBox04");
            scrollingTextScorllingSpeedComboBox.Items.Clear();
            this.scrollingTextScorllingSpeedComboBox.Items.AddRange(new object[] {
                    speed1,
                    speed2,
                    speed3,
                    speed4});

            scrollingTextScorllingSpeedComboBox.SelectedIndex = speedIndex;

            // When the encoding list already has entries, they are overwritten by position so the
            // current selection survives; this relies on the list holding three entries. Keys are
            // placed in the order 3, 1, 2, so position 0 shows the ...Combox3 string.
            if (scrollingTextEncodingCombox.Items.Count != 0)
            {
                scrollingTextEncodingCombox.Items[0] = MainForm.GetString(m_LanguagePrefix + "scrollingTextEncodingCombox3");
                scrollingTextEncodingCombox.Items[1] = MainForm.GetString(m_LanguagePrefix + "scrollingTextEncodingCombox1");
                scrollingTextEncodingCombox.Items[2] = MainForm.GetString(m_LanguagePrefix + "scrollingTextEncodingCombox2");
            }
            else
            {
                // On first use the list is filled in the same 3, 1, 2 key order and set to
                // DropDownList, so only these entries can be picked.
                scrollingTextEncodingCombox.Items.Clear();
                this.scrollingTextEncodingCombox.Items.AddRange(new object[] {
                    MainForm.GetString(m_LanguagePrefix + "scrollingTextEncodingCombox3"),
                   MainForm.GetString(m_LanguagePrefix + "scrollingTextEncodingCombox1"),
                   MainForm.GetString(m_LanguagePrefix + "scrollingTextEncodingCombox2")});
                scrollingTextEncodingCombox.DropDownStyle = ComboBoxStyle.DropDownList;
            }

            // Gray text marks the placeholder in scrollingContentTextBox. The placeholder is
            // swapped for the new language's version, while user text in another colour is kept.
            // SavePlayList checks the same gray-and-placeholder pair so the placeholder is not
            // saved as content.
            if (this.scrollingContentTextBox.Text != "" && this.scrollingContentTextBox.ForeColor == Color.Gray)
            {
                this.scrollingContentTextBox.Text = MainForm.GetString(m_LanguagePrefix + "initial_text");
            }
        }
        /// <summary>
        /// Returns true when the control may close. Once ConfirmSavePlayList agrees, every grid is
        /// unbound before its tables are cleared and removed, so no grid is left bound to a
        /// DataMember that no longer exists; NewPlayList tears down in the same order.
        /// </summary>
        internal bool CloseControl()
        {
            bool result = false;
            if (ConfirmSavePlayList())
            {
                if (m_DataSet != null)
                {
                    foreach (TabPage tabPage in mediaTabControl.TabPages)
                    {
                        foreach (GridControl gridControl in tabPage.Controls)
                        {
                            gridControl.DataMember = string.Empty;
                        }
                    }
                    foreach (DataTable table in m_DataSet.Tables)
                    {
                        table.Clear();
                    }
                    m_DataSet.Tables.Clear();
                }
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Works out a file-name band width from the grid's size. When the row count times 54
        /// exceeds the grid height less 80, 396 is taken off the grid width; otherwise 376 is.
        /// Example: 10 rows in a grid 500 high and 800 wide give 540 &gt; 420, so the width is 800
        /// - 396 = 404. The result is never below 20.
        /// </summary>
        int GetFileNameGridBandWidth(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            int width = 20;
            if (view.RowCount * 54 > view.GridControl.Height - 80)
            {
                width = view.GridControl.Width - 396;
            }
            else
            {
                width = view.GridControl.Width - 376;
            }
            return Math.Max(20, width);
        }
        /// <summary>
        /// Returns an empty string when the item passes. Otherwise it returns the warnings, one per
        /// line with a '&gt; ' prefix, for the caller to show. isUpdate marks an edit of an
        /// existing row, which the count limit does not apply to.
        /// </summary>
        internal string ValidateScheduleItem(ScheduleItem newItem, bool isUpdate, string originalDateString)
        {
            List<String> warnings = new List<string>();
            // The limit warning fires only when an entry is added to a list of exactly MAX_SCHEDULE_ITEM.
            if (!isUpdate && scheduleListView.Items.Count == MAX_SCHEDULE_ITEM)
            {
                warnings.Add( string.Format(MainForm.GetString("EditorUserControl.MaxGroup"),MAX_SCHEDULE_ITEM));
            }
            // Ordering is checked only when a date or time has been assigned. Because && binds
            // tighter than ||, the test reads (CheckDate and end date before begin date) or
            // (CheckTime and end time not after begin time). Equal dates therefore pass, but equal
            // times fail: 08:00 to 08:00 with CheckTime set gives the Begin2End warning.
            if (newItem.IsDateAssigned || newItem.IsTimeAssigned)
            {
                if (newItem.CheckDate && newItem.EndDateTime.Date < newItem.BeginDateTime.Date || newItem.CheckTime && newItem.EndDateTime.TimeOfDay <= newItem.BeginDateTime.TimeOfDay)
                {
                    warnings.Add(MainForm.GetString("EditorUserControl.Begin2End"));
                }
            }
            // Warnings are joined with Environment.NewLine between them and nothing after the last
            // one, so two warnings give '> A', a newline, then '> B'.
            string returnString = string.Empty;
            for (int i = 0; i < warnings.Count; i++)
            {
                returnString += "> " + warnings[i];
                if (i != warnings.Count - 1)
                {
                    returnString += Environment.NewLine;
                }
            }
            return returnString;
        }
        /// <summary>
        /// Binds a grid to one schedule's table, named scheduleId + '_' + the grid's Name, and
        /// creates that table with nine media columns on first use. An existing table is reused
        /// with its rows, so returning to a schedule shows its earlier media.
        /// FillScheduleItemWithMedia finds tables by this same name pattern.
        /// </summary>
        void SetScheduleDataMember(string scheduleId, GridControl gridControl)
        {
            string dataTableName = scheduleId + "_" + gridControl.Name;
            if (!m_DataSet.Tables.Contains(dataTableName))
            {
                DataTable dataTable = new DataTable();
                dataTable.TableName = dataTableName;
                // These column names and types are the schema the grids and
                // FillScheduleItemWithMedia read. imageFileFull is the column copied into the
                // media collections when saving.
                dataTable.Columns.Add("sequenceNumber", typeof(string));
                dataTable.Columns.Add("imageFile", typeof(string));
                dataTable.Columns.Add("imageFileFull", typeof(string));
                dataTable.Columns.Add("intervalTime", typeof(string));
                dataTable.Columns.Add("intervalValue", typeof(int));
                dataTable.Columns.Add("transferMode", typeof(int));
                dataTable.Columns.Add("previewImage", typeof(Image));
                dataTable.Columns.Add("intervalIcon", typeof(Image));
                dataTable.Columns.Add("transferIcon", typeof(Image));
                m_DataSet.Tables.Add(dataTable);
            }
            // Every grid binds to the whole m_DataSet and picks its table through DataMember, so
            // all grids share one data set and differ only by table name.
            gridControl.DataSource = m_DataSet;
            gridControl.DataMember = dataTableName;
        }
        /// <summary>
        /// Replaces the schedule list with a single default entry that begins at midnight today. It
        /// records the entry's timing in eachTime, picks its screen mode from m_SelectScreenScale,
        /// selects it, and binds every media grid to that entry's tables.
        /// </summary>
        void AddDefaultScheduleItem()
        {
            // BeginUpdate and EndUpdate wrap the list changes so the list is redrawn once.
            scheduleListView.BeginUpdate();
            scheduleListView.Items.Clear();
            defaultItem = new ScheduleItem();
            defaultItem.BeginDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            SetTabPageCount(defaultItem);
            ListViewItem newItem = new ListViewItem(defaultItem.DateString);
            newItem.SubItems.Add(defaultItem.TimeString);
            // Sidtime's fields are set on a local value and then added to eachTime. num records
            // the entry's position in eachTime at insertion, for example 0 when eachTime is empty.
            Sidtime sid = default(Sidtime);
            sid.item_id = defaultItem.Id;
            sid.id_totalTime = 0;
            sid.num = eachTime.Count;
            eachTime.Add(sid);
            // Values 1 and 3 give ScreenMode '100' with ScreenScale '1'; values 2 and 4 give '200'
            // with '2'. Any other value leaves the item's mode unset and puts an empty label in
            // the row's third column, which ApplyLanguage then leaves alone.
            switch (m_SelectScreenScale)
            {
                case 1:
                case 3:
                    defaultItem.ScreenMode = "100";
                    defaultItem.ScreenScale = "1";
                    newItem.SubItems.Add(MainForm.GetString("EditorUserControl.ScreenMode_100"));
                    break;
                case 2:
                case 4:
                    defaultItem.ScreenMode = "200";
                    defaultItem.ScreenScale = "2";
                    newItem.SubItems.Add(MainForm.GetString("EditorUserControl.ScreenMode_200"));
                    break;
                default:
                    newItem.SubItems.Add(string.Empty);
                    break;
            }
            newItem.Tag = defaultItem;
            scheduleListView.Items.Add(newItem);
            scheduleListView.EndUpdate();
            // Index 0 is the new default row, because the list was cleared above.
            scheduleListView.Items[0].Selected = true;

            // Each tab must hold only GridControls, since foreach casts every child control to
            // GridControl.
            foreach (TabPage tabPage in mediaTabControl.TabPages)
            {
                foreach (GridControl gridControl in tabPage.Controls)
                {
                    SetScheduleDataMember(defaultItem.Id, gridControl);
                }
            }
        }
        /// <summary>
        /// Returns false when the user picks Cancel, or Yes and then cancels the save dialog. Yes
        /// saves and No discards changes. Nothing is asked unless the playlist is Modified.
        /// </summary>
        bool ConfirmSavePlayList()
        {
            // confirmSave starts as true, so choosing No, or Yes followed by a completed file
            // choice, lets the caller go on.
            confirmSave = true;
            string name = string.Empty;
            // The name shown in the prompt and offered to the save dialog is the path stored in
            // titleButton.Tag. For a playlist with no path yet, the title text is used instead,
            // without its trailing ' *' modified marker.
            if (titleButton.Tag != null)
            {
                name = titleButton.Tag.ToString();
            }
            if (string.IsNullOrEmpty(name))
            {
                name = titleButton.Text;
                if (name.EndsWith(" *"))
                {
                    // Example: 'List1 *' becomes 'List1'.
                    name = name.Remove(name.Length - 2);
                }
            }
            if (m_Status == PlayListStatus.Modified)
            {
                DialogResult result = MessageBox.Show(string.Format(MainForm.GetString("EditorUserControl.ConfirmSave"), name), "ADPlayListEditor", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.Yes)
                {
                    // SavePlayList clears confirmSave when the user closes the file dialog
                    // without saving.
                    SavePlayList(false, name);
                }
                else if (result == DialogResult.Cancel)
                {
                    return false;
                }
            }
            return confirmSave;
        }
        /// <summary>
        /// Rebuilds the item's four media collections from the data set, in row order and from
        /// imageFileFull. The vid table feeds VidMediaCollection, img1 feeds PicMediaCollection,
        /// img2 feeds TopMediaCollection and img3 feeds BotMediaCollection. The collections are
        /// cleared first, so calling this again does not duplicate media. A grid never bound for
        /// this schedule has no table, and its collection stays empty.
        /// </summary>
        void FillScheduleItemWithMedia(ScheduleItem scheduleItem)
        {
            if (scheduleItem == null)
                return;
            scheduleItem.VidMediaCollection.Clear();
            scheduleItem.PicMediaCollection.Clear();
            scheduleItem.TopMediaCollection.Clear();
            scheduleItem.BotMediaCollection.Clear();

            string tablenameprefix = scheduleItem.Id + "_";

            string dataTableName = tablenameprefix + "vidGridControl";
            if (m_DataSet.Tables.Contains(dataTableName))
            {
                foreach (DataRow row in m_DataSet.Tables[dataTableName].Rows)
                {
                    scheduleItem.VidMediaCollection.Add(new MediaItem(row["imageFileFull"].ToString()));
                }
            }

            dataTableName = tablenameprefix + "img1GridControl";
            if (m_DataSet.Tables.Contains(dataTableName))
            {
                foreach (DataRow row in m_DataSet.Tables[dataTableName].Rows)
                {
                    scheduleItem.PicMediaCollection.Add(new MediaItem(row["imageFileFull"].ToString()));
                }
            }

            dataTableName = tablenameprefix + "img2GridControl";
            if (m_DataSet.Tables.Contains(dataTableName))
            {
                foreach (DataRow row in m_DataSet.Tables[dataTableName].Rows)
                {
                    scheduleItem.TopMediaCollection.Add(new MediaItem(row["imageFileFull"].ToString()));
                }
            }

            dataTableName = tablenameprefix + "img3GridControl";
            if (m_DataSet.Tables.Contains(dataTableName))
            {
                foreach (DataRow row in m_DataSet.Tables[dataTableName].Rows)
                {
                    scheduleItem.BotMediaCollection.Add(new MediaItem(row["imageFileFull"].ToString()));
                }
            }
        }
        /// <summary>
        /// Writes the playlist as a .gpl package. Without saveAs it reuses the path in
        /// titleButton.Tag. A Save As, or a playlist with no path yet, asks through
        /// Utilities.SaveFileDialog and proposes strName. Only an OK result from the progress form
        /// updates the title, the stored path and the Saved status.
        /// </summary>
        void SavePlayList(bool saveAs, string strName)
        {
            // There is nothing to write when there are no schedules or no tables, and confirmSave
            // is left unchanged on this path.
            if (scheduleListView.Items.Count == 0 || m_DataSet.Tables.Count == 0)
            {
                return;
            }

            string filePath = string.Empty;
            if (!saveAs && titleButton.Tag != null)
            {
                filePath = titleButton.Tag.ToString();
            }
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = Utilities.SaveFileDialog("ADPlayList(*.gpl)|*.gpl", "EditorUserControl.LastSaveGplFolder", strName);
            }
            if (string.IsNullOrEmpty(filePath))
            {
                confirmSave = false;
                return;
            }
            // Any existing file at the chosen path is deleted before the package form is shown.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            List<ScheduleItem> scheduleItemList = new List<ScheduleItem>();
            // Rows whose Tag is null are skipped. While the scrolling box still shows the gray
            // placeholder, each item's ScrollingText is emptied so the placeholder is not stored
            // as content.
            foreach (ListViewItem item in scheduleListView.Items)
            {
                ScheduleItem scheduleItem = (ScheduleItem)item.Tag;
                if (scheduleItem != null)
                {
                    if (this.scrollingContentTextBox.Text == MainForm.GetString(m_LanguagePrefix + "initial_text") && this.scrollingContentTextBox.ForeColor == Color.Gray)
                    {
                        scheduleItem.ScrollingText.TextString = "";
                    }
                    FillScheduleItemWithMedia(scheduleItem);
                    scheduleItemList.Add(scheduleItem);
                }
            }
            // The progress form gets both the filled ScheduleItems and m_DataSet. Its OK result is
            // the only sign here that the save finished.
            SavePackageProgressForm savePackageProgressForm = new SavePackageProgressForm(filePath, scheduleItemList, m_DataSet);
            savePackageProgressForm.hintLabel.Text = MainForm.GetString("SavePackageProgressForm.SavePackage");
            if (savePackageProgressForm.ShowDialog() == DialogResult.OK)
            {
                // m_NewIndex goes back to 1 after a save, so the next new playlist's default title
                // is numbered from 1 again. The title shows only the part of the path after the
                // last backslash.
                m_NewIndex = 1;
                titleButton.Text = filePath.Substring(filePath.LastIndexOf("\\") + 1);
                titleButton.Tag = filePath;
                m_Status = PlayListStatus.Saved;
            }
            savePackageProgressForm.Dispose();
        }
        /// <summary>
        /// Saves to a given path without a dialog, preparing items the same way as the other
        /// overload. It does not check the progress form's result and changes neither the title,
        /// titleButton.Tag, m_Status nor confirmSave.
        /// </summary>
        void SavePlayList(string filePath)
        {
            if (scheduleListView.Items.Count == 0 || m_DataSet.Tables.Count == 0)
            {
                return;
            }
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            List<ScheduleItem> scheduleItemList = new List<ScheduleItem>();
            foreach (ListViewItem item in scheduleListView.Items)
            {
                ScheduleItem scheduleItem = (ScheduleItem)item.Tag;
                if (scheduleItem != null)
                {
                    if (this.scrollingContentTextBox.Text == MainForm.GetString(m_LanguagePrefix + "initial_text") && this.scrollingContentTextBox.ForeColor == Color.Gray)
                    {
                        scheduleItem.ScrollingText.TextString = "";
                    }
                    FillScheduleItemWithMedia(scheduleItem);
                    scheduleItemList.Add(scheduleItem);
                }
            }
            SavePackageProgressForm savePackageProgressForm = new SavePackageProgressForm(filePath, scheduleItemList, m_DataSet);
            savePackageProgressForm.hintLabel.Text = MainForm.GetString("SavePackageProgressForm.SavePackage");
            savePackageProgressForm.ShowDialog();
            savePackageProgressForm.Dispose();
        }

        /// <summary>
        /// Resets the editor to a fresh untitled playlist. It unbinds the grids, drops all tables,
        /// clears and disables the scrolling-text controls, and replaces the schedules with a
        /// default one. The title is then formatted from m_NewIndex before the index is
        /// incremented: an index of 1 gives title number 1 and leaves 2 for the next new playlist.
        /// </summary>
        void NewPlayList()
        {

            foreach (TabPage tabPage in mediaTabControl.TabPages)
            {
                foreach (GridControl gridControl in tabPage.Controls)
                {
                    gridControl.DataMember = string.Empty;
                }
            }
            foreach (DataTable table in m_DataSet.Tables)
            {
                table.Clear();
            }
            m_DataSet.Tables.Clear();
            scrollingTextCheckBox.Checked = false;
            scrollingTextPathTextBox.Clear();
            scrollingTextPathTextBox.Tag = string.Empty;
            scrollingTextBackColorButton.Enabled = scrollingTextFontcomboBox.Enabled = scrollingTextEncodingCombox.Enabled = scrollingTextColorButton.Enabled = scrollingTextScorllingSpeedComboBox.Enabled = scrollingTextTransparencyComboBox.Enabled = scrollingTextPathTextBox.Enabled = browseScrollingTextButton.Enabled = false;
            // scheduleCheckBox is unchecked here and checked again near the end, after the default
            // schedule exists.
            scheduleCheckBox.Checked = false;
            addScheduleButton.Enabled = removeScheduleButton.Enabled = modifyScheduleButton.Enabled = scheduleListView.Enabled = false;
            scheduleListView.Items.Clear();
            AddDefaultScheduleItem();
            scheduleCheckBox.Enabled = mediaTabControl.Enabled = scrollingTextCheckBox.Enabled = true;
            foreach (TabPage tabPage in mediaTabControl.TabPages)
            {
                foreach (GridControl gridControl in tabPage.Controls)
                {
                    gridControl.Enabled = true;
                }
            }
            titleButton.Text = string.Format(MainForm.GetString("EditorUserControl.Untitled"), m_NewIndex.ToString());
            // An empty Tag marks an unsaved playlist, so the next SavePlayList opens the file
            // dialog.
            titleButton.Tag = string.Empty;
            m_NewIndex++;
            scheduleCheckBox.Checked = true;
            mediaTabControl.SelectedIndex = 0;
            m_Status = PlayListStatus.New;
        }
        /// <summary>
        /// Swaps two rows of the current media grid's table, column by column. sequenceNumber and
        /// the named icon columns are skipped, so row numbers stay in place. Nothing happens when
        /// there is no current grid view, when the destination is outside 0 to RowCount-1, or when
        /// the grid's table is missing. Example: (2, 1) moves row 2's file data to row 1 and row
        /// 1's data to row 2, and focus follows to row 1.
        /// </summary>
        void MoveItem(int currentNo, int destinationNo)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = GetCurrentGridView();
            if (gridView == null)
            {
                return;
            }
            if (destinationNo < 0 || destinationNo >= gridView.RowCount)
            {
                return;
            }
            string dataTableName = gridView.GridControl.DataMember;
            if (!m_DataSet.Tables.Contains(dataTableName))
            {
                return;
            }
            gridView.BeginUpdate();
            foreach (DataColumn column in m_DataSet.Tables[dataTableName].Columns)
            {
                if (column.ColumnName == "sequenceNumber"
                    || column.ColumnName == "imageIcon"
                    || column.ColumnName == "audioIcon"
                    || column.ColumnName == "intervalIcon")
                    continue;
                object obj = m_DataSet.Tables[dataTableName].Rows[destinationNo][column];
                m_DataSet.Tables[dataTableName].Rows[destinationNo][column] = m_DataSet.Tables[dataTableName].Rows[currentNo][column];
                m_DataSet.Tables[dataTableName].Rows[currentNo][column] = obj;
            }
            // Marks the title as modified with ' *', added only once; ConfirmSavePlayList strips
            // this marker when it builds the prompt name.
            if (!titleButton.Text.EndsWith("*"))
            {
                titleButton.Text = titleButton.Text + " *";
            }
            // Focus and selection move with the item, and the destination row is scrolled into
            // view after EndUpdate.
            gridView.FocusedRowHandle = destinationNo;
            gridView.UnselectRow(currentNo);
            gridView.SelectRow(destinationNo);
            gridView.EndUpdate();
            gridView.MakeRowVisible(destinationNo, false);
            m_Status = PlayListStatus.Modified;
        }
    }
}
