/*
 * Handles the editor control's UI events for a playlist of schedule items. Selecting exactly one
 * item in scheduleListView loads that ScheduleItem's scrolling-text settings, screen-mode picture
 * and per-tab media grids. The media buttons, drag-and-drop and the Delete key then edit rows of
 * the m_DataSet table whose name is the focused grid's DataMember. The scrolling-text controls
 * write their values straight back into the selected item. Every edit that takes effect sets
 * m_Status to Modified, and most also append " *" once to the title button. The eachTime list
 * holds each item's total video seconds, which are shown in the VID tab caption.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QuataLia.PackageCore;
using QuataLia.Utilities;
using QuataLia.AdPlayListEditor.Properties;

namespace QuataLia.AdPlayListEditor
{
    /// <summary>
    /// 广告播放列表编辑控件
    /// </summary>
    public partial class EditorUserControl : UserControl
    {

        #region 系统函数


        /// <summary>
        /// Rebuilds the whole right-hand side from the current selection, and the media-tab logic
        /// only works for exactly one selected item. With zero or several items selected, the grids
        /// are bound to EMPTY_TABLE and the button panel is disabled.
        /// </summary>
        private void scheduleListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Detached while the check box is reset and reloaded, because its handler would
            // otherwise treat the programmatic change as a user edit. That edit clears the item's
            // TextFilePath, marks the playlist modified and adds " *" to the title. It is
            // reattached near the end of this method.
            scrollingTextCheckBox.CheckStateChanged -= new EventHandler(scrollingTextCheckBox_CheckStateChanged);

            // Modify and remove need the schedule check box ticked and exactly one item selected.
            modifyScheduleButton.Enabled = removeScheduleButton.Enabled = scheduleCheckBox.Checked && scheduleListView.SelectedItems != null && scheduleListView.SelectedItems.Count == 1;

            scrollingTextCheckBox.Checked = false;
            scrollingTextPathTextBox.Clear();
            scrollingTextPathTextBox.Tag = string.Empty;
            scrollingTextPathTextBox.Enabled = browseScrollingTextButton.Enabled = false;

            ScheduleItem item = null;
            if (scheduleListView.SelectedItems != null && scheduleListView.SelectedItems.Count == 1)
            {
                item = (ScheduleItem)scheduleListView.SelectedItems[0].Tag;
            }

            //禁用/启用删除按钮
            if (item!=null && removeScheduleButton.Enabled && scheduleListView.Items.Count == 1)
            {
                removeScheduleButton.Enabled = removeScheduleButton.Enabled &&
                    (item.IsDateAssigned || item.IsTimeAssigned);
            }

            if (item != null)
            {
                //设置素材总数
                SetTabPageCount(item);

                //显示滚动字幕
                if (item.ScrollingText.TextString != null && item.ScrollingText.TextString != "")
                {
                    // Speed is stored 1-based while the combo index is 0-based, so a Speed of 1
                    // selects index 0.
                    if(item.ScrollingText.FontSize==24)
                        this.scrollingTextFontcomboBox.Text = "20";
                    else
                        this.scrollingTextFontcomboBox.Text = item.ScrollingText.FontSize.ToString();
                    this.scrollingTextScorllingSpeedComboBox.SelectedIndex = item.ScrollingText.Speed - 1;
                    scrollingTextBackColorButton.BackColor = item.ScrollingText.BackColor;
                    scrollingTextColorButton.BackColor = item.ScrollingText.ForeColor;
                    this.scrollingTextTransparencyComboBox.Text = item.ScrollingText.Transparency;
                    scrollingTextPathTextBox.Tag = item.ScrollingText.TextFilePath;
                    scrollingTextPathTextBox.Text = item.ScrollingText.TextFilePath;
                    scrollingTextPathTextBox.Enabled = browseScrollingTextButton.Enabled = true;
                    scrollingTextCheckBox.Checked = true;

                    // Detached so that the index chosen below from item.Encoding does not run the
                    // encoding handler; it is reattached after the text is loaded.
                    scrollingTextEncodingCombox.SelectedIndexChanged -= new EventHandler(scrollingTextEncodingCombox_SelectedIndexChanged);
                    // Maps the stored encoding name to a combo index: "GBK" gives 1, "Shift-JIS"
                    // gives 2, and anything else falls back to 0.
                    if (item.Encoding == "GBK")
                        scrollingTextEncodingCombox.SelectedIndex = 1;
                    else if (item.Encoding == "Shift-JIS")
                        scrollingTextEncodingCombox.SelectedIndex = 2;
                    else
                        scrollingTextEncodingCombox.SelectedIndex = 0;

                    try
                    {
                        // If the stored text equals the localized placeholder, it is shown gray,
                        // which is how other handlers tell the placeholder apart from real
                        // content.
                        if (item.ScrollingText.TextString == MainForm.GetString(this.m_LanguagePrefix + "initial_text"))
                        {
                            scrollingContentTextBox.ForeColor = Color.Gray;
                            scrollingContentTextBox.Text = item.ScrollingText.TextString;
                        }
                        else
                        {
                            scrollingContentTextBox.ForeColor = Color.Black;
                            scrollingContentTextBox.Text = item.ScrollingText.TextString;
                        }
                    }
                    catch
                    {
                    }

                    scrollingTextEncodingCombox.SelectedIndexChanged += new EventHandler(scrollingTextEncodingCombox_SelectedIndexChanged);
                }
                else
                {
                    // An item without scrolling text gets every scrolling-text control blanked and
                    // its check box unticked. Because the check-state handler is detached, nothing
                    // is written back to the item.
                    scrollingTextPathTextBox.Enabled = browseScrollingTextButton.Enabled = false;
                    this.scrollingTextFontcomboBox.SelectedIndex = -1;
                    scrollingTextEncodingCombox.SelectedIndex = -1;
                    this.scrollingTextScorllingSpeedComboBox.SelectedIndex = -1;
                    scrollingTextBackColorButton.BackColor = Color.White;
                    scrollingTextColorButton.BackColor = Color.White;
                    this.scrollingTextTransparencyComboBox.SelectedIndex = -1;
                    scrollingTextPathTextBox.Tag = 0;
                    scrollingTextPathTextBox.Text = "";
                    scrollingContentTextBox.Clear();
                    scrollingTextCheckBox.Checked = false;
                }

                //显示分屏图
                switch (item.ScreenMode)
                {
                    case "100":
                        screenModePictureBox.Image = Resources.mode100_horizontal;
                        screenModeLabel.Text = MainForm.GetString("EditorUserControl.ScreenMode_100");
                        break;
                    case "101":
                        screenModePictureBox.Image = Resources.mode101_horizontal;
                        screenModeLabel.Text = MainForm.GetString("EditorUserControl.ScreenMode_101");
                        break;
                    case "102":
                        screenModePictureBox.Image = Resources.mode102_horizontal;
                        screenModeLabel.Text = MainForm.GetString("EditorUserControl.ScreenMode_102");
                        break;
                    case "200":
                        screenModePictureBox.Image = Resources.mode200_vertical;
                        screenModeLabel.Text = MainForm.GetString("EditorUserControl.ScreenMode_200");
                        break;
                    case "201":
                        screenModePictureBox.Image = Resources.mode201_vertical;
                        screenModeLabel.Text = MainForm.GetString("EditorUserControl.ScreenMode_201");
                        break;
                    case "202":
                        screenModePictureBox.Image = Resources.mode202_vertical;
                        screenModeLabel.Text =MainForm.GetString("EditorUserControl.ScreenMode_202");
                        break;
                    default:
                        screenModeLabel.Text = string.Empty;
                        screenModePictureBox.Image = null;
                        break;
                }

                buttonPanel.Enabled = true;
                // Each tab page's controls are cast to GridControl, so any other control type
                // placed on a page would throw InvalidCastException here. Every grid is rebound
                // through SetScheduleDataMember using the item's Id.
                foreach (TabPage page in mediaTabControl.TabPages)
                {
                    foreach (GridControl grid in page.Controls)
                    {
                        grid.Enabled = true;
                        this.SetScheduleDataMember(item.Id, grid);
                    }
                }
                bool notFound = true;
                // Scans every entry, so if several share the item's Id the last one wins. If none
                // matches, the total is 0.
                foreach (Sidtime t in eachTime)
                {
                    if (t.item_id == item.Id)
                    {
                        totalTime = t.id_totalTime;
                        notFound = false;
                    }
                }
                if (notFound == true)
                {
                    totalTime = 0;
                }
                // Splits the seconds into hours, minutes and seconds. For example, 3725 gives h =
                // 1, m = 2 and s = 5, and the caption becomes "VID  01:02:05".
                int h = totalTime / 3600;
                int m = (totalTime - h * 3600) / 60;
                int s = totalTime - h * 3600 - m * 60;

                foreach (TabPage vidpage in mediaTabControl.TabPages)
                {
                    if (vidpage.Name == "vidTabPage")
                    {
                        vidpage.Text = "VID  " + String.Format("{0:d2}:{1:d2}:{2:d2}", h, m, s);
                    }
                }
            }
            else
            {
                screenModeLabel.Text = string.Empty;
                screenModePictureBox.Image = null;
                buttonPanel.Enabled = false;
                foreach (TabPage page in mediaTabControl.TabPages)
                {
                    foreach (GridControl grid in page.Controls)
                    {
                        grid.Enabled = true;
                        this.SetScheduleDataMember(EMPTY_TABLE, grid);
                    }
                }
            }


            // Every scrolling-text editor is enabled exactly when the path box is. That is true
            // only when the selected item already has scrolling text.
            scrollingTextCheckBox.CheckStateChanged += new EventHandler(scrollingTextCheckBox_CheckStateChanged);
            defaultButton.Enabled = scrollingTextBackColorButton.Enabled = this.scrollingContentTextBox.Enabled = 
            scrollingTextColorButton.Enabled = this.scrollingTextFontcomboBox.Enabled =
            scrollingTextEncodingCombox.Enabled = this.scrollingTextScorllingSpeedComboBox.Enabled =
            this.scrollingTextTransparencyComboBox.Enabled=this.scrollingTextPathTextBox.Enabled;
            // The handler is called directly because assigning SelectedTab raises
            // SelectedIndexChanged only if the index actually changes. The direct call makes sure
            // row counts, focus state and the file-explorer mask are refreshed for the new item.
            if (item != null && mediaTabControl.TabPages.Count != 0)
            {
                mediaTabControl.SelectedTab = mediaTabControl.TabPages[0];
                mediaTabControl_SelectedIndexChanged(mediaTabControl, null);
            }
            else
            {
                appendMediaButton.Enabled = false;
            }

            // Forces the tabs to repaint, because mediaTabControl_DrawItem grays the captions
            // based on the current schedule selection.
            mediaTabControl.Refresh();
            foreach (TabPage page in mediaTabControl.TabPages)
            {
                page.Refresh();
            }
        }

        private void mediaGridControl_Resize(object sender, EventArgs e)
        {
            GridControl grid = sender as GridControl;
            if (grid != null)
            {
                GridView view = (GridView)grid.MainView;
                // Column index 2 is resized through GetFileNameGridBandWidth whenever the grid is
                // resized, so every media view needs at least three columns.
                view.Columns[2].Width = GetFileNameGridBandWidth(view);
            }
        }

        private void mediaGridView_RowCountChanged(object sender, EventArgs e)
        {
            RowCountChanged();
        }

        /// <summary>
        /// Opens the item editor with no existing row. A new row returned by the dialog is appended
        /// to the bound table, and the last row is then focused and scrolled into view.
        /// </summary>
        private void appendMediaButton_Click(object sender, EventArgs e)
        {
            GridView gridView = GetCurrentGridView();
            if (gridView == null)
            {
                return;
            }

            if (!this.AppendEnabled)
            {
                return;
            }

            // The grid's DataMember names the table in m_DataSet; a grid bound to a name that is
            // not in the set does nothing.
            string dataMember = gridView.GridControl.DataMember;
            if (!m_DataSet.Tables.Contains(dataMember))
            {
                return;
            }
            // Only the grid named vidGridView edits video entries; every other grid edits
            // pictures.
            string mediaType = "vid";
            if (gridView.Name != "vidGridView")
            {
                mediaType = "pic";
            }

            PlayListItemEditForm form = new PlayListItemEditForm(m_DataSet.Tables[dataMember], null, null, mediaType, this);
            if (form.ShowDialog() == DialogResult.OK)
            {
                if (form.PlayListItem != null)
                {
                    m_DataSet.Tables[dataMember].Rows.Add(form.PlayListItem);
                }

                gridView.FocusedRowHandle = gridView.RowCount - 1;
                gridView.MakeRowVisible(gridView.FocusedRowHandle, false);

                // The " *" marker is appended once; the EndsWith check stops it from piling up
                // over repeated edits.
                if (!this.titleButton.Text.EndsWith("*"))
                {
                    this.titleButton.Text += " *";
                }

                m_Status = PlayListStatus.Modified;
            }
        }

        private void editMediaButton_Click(object sender, EventArgs e)
        {
            GridView gridView = GetCurrentGridView();
            if (gridView == null)
            {
                return;
            }
            // Rows in the top and bottom grids cannot be edited from this button or by
            // double-clicking.
            if (gridView.Name == "topGridView" || gridView.Name == "botGridView")
            {
                return;
            }

            if (gridView.FocusedRowHandle >= 0)
            {
                string dataMember = gridView.GridControl.DataMember;
                if (!m_DataSet.Tables.Contains(dataMember))
                {
                    return;
                }
                string mediaType = "vid";
                if (gridView.Name != "vidGridView")
                {
                    mediaType = "pic";
                }

                // Passes the focused DataRow, so the dialog edits that row in place; on OK the
                // playlist is only marked modified.
                PlayListItemEditForm form = new PlayListItemEditForm(m_DataSet.Tables[dataMember], gridView.GetDataRow(gridView.FocusedRowHandle), null, mediaType, this);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (!this.titleButton.Text.EndsWith("*"))
                    {
                        this.titleButton.Text += " *";
                    }

                    m_Status = PlayListStatus.Modified;
                }
            }
        }


        /// <summary>
        /// Deletes every selected row after a Yes/No confirmation. Rows are visited from last to
        /// first so that removing one does not shift the indexes still to be visited.
        /// </summary>
        private void deleteMediaButton_Click(object sender, EventArgs e)
        {
            GridView gridView = GetCurrentGridView();
            if (gridView == null)
            {
                return;
            }

            if (gridView.FocusedRowHandle < 0)
            {
                return;
            }
            if (gridView.SelectedRowsCount < 1)
            {
                return;
            }
            string dataMember = gridView.GridControl.DataMember;
            if (!m_DataSet.Tables.Contains(dataMember))
            {
                return;
            }

            DialogResult dr = MessageBox.Show(MainForm.GetString("EditorUserControl.Delete1"), MainForm.GetString("EditorUserControl.Delete2"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
                for (int i = gridView.RowCount - 1; i >= 0; i--)
                {
                    int fileindex = -1;
                    if (gridView.IsRowSelected(i))
                    {
                        fileindex = i;
                        if (gridView.Name == "vidGridView")
                        {
                            // intervalTime is parsed positionally as "hh:mm:ss". For example,
                            // "00:01:30" gives h = 0, m = 1 and se = 30, so 90 seconds are
                            // subtracted from the item's total.
                            string s = m_DataSet.Tables[dataMember].Rows[fileindex]["intervalTime"].ToString();
                            int h = Convert.ToInt32(s.Substring(0, 2));
                            int m = Convert.ToInt32(s.Substring(3, 2));
                            int se = Convert.ToInt32(s.Substring(6, 2));
                            // Reads the collection's non-public _items array through reflection so
                            // that the entry at index num can be changed in place. The cast and
                            // the lookup depend on eachTime having a field of that name that holds
                            // a Sidtime array.
                            Sidtime[] items = (Sidtime[])((FieldInfo)eachTime.GetType().GetMember("_items", BindingFlags.NonPublic | BindingFlags.Instance)[0]).GetValue(eachTime);
                            int num = 0;
                            // The item id is the part of the DataMember before the first "_". The
                            // matching entry's num is the array slot to update; if nothing
                            // matches, slot 0 is used.
                            foreach (Sidtime t in eachTime)
                            {
                                if (t.item_id == dataMember.Substring(0, dataMember.IndexOf("_")))
                                {
                                    num = t.num;
                                }
                            }
                            // The subtracted total is written back both to the array entry and to
                            // totalTime, and then split into the VID caption the same way as when
                            // an item is selected.
                            items[num].id_totalTime -= (h * 60 + m) * 60 + se;
                            totalTime = items[num].id_totalTime;
                            h = totalTime / 3600;
                            m = (totalTime - h * 3600) / 60;
                            se = totalTime - h * 3600 - m * 60;

                            foreach (TabPage vidpage in mediaTabControl.TabPages)
                            {
                                if (vidpage.Name == "vidTabPage")
                                {
                                    vidpage.Text = "VID  " + String.Format("{0:d2}:{1:d2}:{2:d2}", h, m, se);
                                }
                            }
                            this.Refresh();
                        }

                        gridView.BeginUpdate();
                        // Renumbers the rows after the deleted one before removing it. With rows 0
                        // to 3 numbered 1 to 4, deleting index 1 sets rows 2 and 3 to 2 and 3, so
                        // the rows left are numbered 1, 2, 3.
                        if (fileindex < gridView.RowCount - 1)
                        {
                            for (int j = fileindex + 1; j < gridView.RowCount; j++)
                            {
                                m_DataSet.Tables[dataMember].Rows[j]["sequenceNumber"] = j;
                            }
                        }
                        // The row leaves the table at once, also a loaded one that Delete() would only
                        // mark, so table indexes keep matching the grid's. The grid sits inside
                        // BeginUpdate/EndUpdate, so it repaints once per deleted row instead of once
                        // for every change.
                        m_DataSet.Tables[dataMember].Rows.RemoveAt(fileindex);
                        gridView.EndUpdate();
                    }
                }

                if (!this.titleButton.Text.EndsWith("*"))
                {
                    this.titleButton.Text += " *";
                }
                // After all removals, the row that now holds focus is selected and the grid takes
                // focus again.
                gridView.SelectRow(gridView.FocusedRowHandle);
                gridView.Focus();

                m_Status = PlayListStatus.Modified;
            }
        }

        /// <summary>
        /// Moves the row only when exactly one row is selected, passing the row's index and the
        /// index above it to MoveItem.
        /// </summary>
        private void upMediaButton_Click(object sender, EventArgs e)
        {
            GridView gridView = GetCurrentGridView();
            if (gridView == null)
                return;
            if (gridView.SelectedRowsCount == 1)
            {
                for (int i = 0; i < gridView.RowCount; i++)
                {
                    if (gridView.IsRowSelected(i))
                    {
                        MoveItem(i, i - 1);
                        break;
                    }
                }
            }

            gridView.Focus();
        }

        /// <summary>
        /// Same as the up button, but passes the index below the selected row.
        /// </summary>
        private void downMediaButton_Click(object sender, EventArgs e)
        {
            GridView gridView = GetCurrentGridView();
            if (gridView == null)
                return;

            if (gridView.SelectedRowsCount == 1)
            {
                for (int i = 0; i < gridView.RowCount; i++)
                {
                    if (gridView.IsRowSelected(i))
                    {
                        MoveItem(i, i + 1);
                        break;
                    }
                }
            }

            gridView.Focus();
        }

        private void previewMediaButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Double-clicking a row acts like the edit button, and only while that button is enabled.
        /// </summary>
        private void mediaGridView_DoubleClick(object sender, EventArgs e)
        {
            if (editMediaButton.Enabled)
            {
                editMediaButton_Click(editMediaButton, new EventArgs());
            }
        }

        /// <summary>
        /// Accepts a drag only when it carries a List&lt;string&gt; and offers Copy. The effect is
        /// reset to None when no grid is current, the grid is disabled or unbound, exactly one
        /// schedule item is not selected, or that item has no Tag.
        /// </summary>
        private void mediaGridControl_DragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(List<string>)))
            {
                return;
            }
            if ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
            {
                e.Effect = DragDropEffects.Copy;
            }
            GridView currentGridView = GetCurrentGridView();
            if (currentGridView == null)
            {
                e.Effect = DragDropEffects.None;
            }
            else if (!currentGridView.GridControl.Enabled || string.IsNullOrEmpty(currentGridView.GridControl.DataMember))
            {
                e.Effect = DragDropEffects.None;
            }
            else if (scheduleListView.SelectedItems.Count == 0 || scheduleListView.SelectedItems.Count != 1)
            {
                e.Effect = DragDropEffects.None;
            }
            else if (scheduleListView.SelectedItems[0].Tag == null)
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void mediaGridControl_DragDrop(object sender, DragEventArgs e)
        {
            // On the VID tab every dropped path is queued. On the other tabs only .jpg, .jpeg,
            // .bmp, .png, .gif and .txt paths are, matched case-insensitively through ToLower.
            if (!e.Data.GetDataPresent(typeof(List<string>))) return;
            List<string> items = (List<string>)e.Data.GetData(typeof(List<string>));
            if (items != null)
            {
                AddImagesProgressForm form = new AddImagesProgressForm();

                if (mediaTabControl.SelectedTab.Name == "vidTabPage")
                {
                    foreach (string src in items)
                    {
                        form.Items.Add(src);
                    }
                }
                else
                {
                    foreach (string src in items)
                    {
                        if (src.ToLower().EndsWith(".jpg") ||
                            src.ToLower().EndsWith(".jpeg") ||
                            src.ToLower().EndsWith(".bmp") ||
                            src.ToLower().EndsWith(".png") ||
                            src.ToLower().EndsWith(".gif") ||
                            src.ToLower().EndsWith(".txt")
                            )
                            form.Items.Add(src);//添加图片名称
                    }
                }

                // The collected paths are handed to AddImagesProgressForm, which is shown modally.
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Refreshes row-count and focus-dependent state for the newly shown grid. It then narrows
        /// the file explorer's mask to what the tab accepts: video plus image and text files on the
        /// VID tab, and only image and text files elsewhere, the same set the drop handler lets
        /// through.
        /// </summary>
        private void mediaTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            RowCountChanged();
            FocusedRowChanged();

            string mask = "*.avi|*.divx|*.mp4|*.mpg|*.mpeg|*.h264|*.ts|*.tp|*.m2ts|*.flv|*.mov|*.m4v|*.mkv|*.wmv|*.rmvb|*.rm|*.ogg|*.jpg|*.jpeg|*.bmp|*.png|*.gif|*.txt";
            if (mediaTabControl.SelectedTab.Name == "vidTabPage")
            {
                UserControlCollection.GetControl<FileExplorerUserControl>(MainForm.FILEEXPLORER_VIEW).FileMask = mask;
            }
            else
            {
                UserControlCollection.GetControl<FileExplorerUserControl>(MainForm.FILEEXPLORER_VIEW).FileMask = "*.jpg|*.jpeg|*.bmp|*.png|*.gif|*.txt";
            }
        }

        /// <summary>
        /// Blocks switching tabs while the schedule list is empty or not exactly one item is
        /// selected. The screen-mode switch below runs only if neither check has already cancelled.
        /// </summary>
        private void mediaTabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (scheduleListView.Items.Count == 0)
            {
                e.Cancel = true;
            }
            if (scheduleListView.SelectedItems == null || scheduleListView.SelectedItems.Count == 0 || scheduleListView.SelectedItems.Count != 1)
            {
                e.Cancel = true;
            }
            if (!e.Cancel)
            {
                ScheduleItem item = (ScheduleItem)scheduleListView.SelectedItems[0].Tag;

                if (item == null)
                {
                    e.Cancel = true;
                }

            // Mode 100 and 200 allow only the VID tab, 101 and 102 block the top tab, 201 and 202
            // allow all tabs, and any other mode or no item blocks all tabs.
            switch (item == null ? null : item.ScreenMode)
            {
                case "100":
                case "200":
                        if (e.TabPage != vidTabPage)
                        {
                            e.Cancel = true;
                        }
                    break;
                case "101":
                case "102":
                        if (e.TabPage.Name == "topTabPage")
                        {
                            e.Cancel = true;
                        }
                    break;
                case "201":
                case "202":
                    break;
                default:
                    e.Cancel = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Draws each tab caption in bold black. The caption turns dim gray when there are no
        /// schedule items, not exactly one is selected, or the selected item has no ScheduleItem in
        /// its Tag.
        /// </summary>
        private void mediaTabControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            RectangleF TabTextArea = this.mediaTabControl.GetTabRect(e.Index);
            System.Drawing.Graphics g = e.Graphics;
            Font TabFont = new Font("Microsoft Sans Serif", 10.0F, FontStyle.Bold);
            SolidBrush TabTextBrush = new SolidBrush(Color.Black);

            if (scheduleListView.Items.Count == 0)
            {
                TabTextBrush.Color = Color.DimGray;
            }
            else
            {
                if (scheduleListView.SelectedItems == null || scheduleListView.SelectedItems.Count != 1)
                {
                    TabTextBrush.Color = Color.DimGray;
                }
                else
                {
                    ScheduleItem item = (ScheduleItem)scheduleListView.SelectedItems[0].Tag;
                    if (item == null)
                    {
                        TabTextBrush.Color = Color.DimGray;
                    }
                }
            }

            g.DrawString(this.mediaTabControl.TabPages[e.Index].Text, TabFont, TabTextBrush, TabTextArea);
            // The font and brush are created for every tab drawn and released right after use.
            TabTextBrush.Dispose();
            TabFont.Dispose();
        }

        private void mediaGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            FocusedRowChanged();
        }

        /// <summary>
        /// The Delete key routes to the delete handler with null event args; that handler never
        /// reads its arguments.
        /// </summary>
        private void mediaGridView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                deleteMediaButton_Click(sender, null);
            }
        }

        private void scrollTextPanel_Resize(object sender, EventArgs e)
        {
            // Keeps the path box 36 pixels narrower than the panel whenever the panel is resized.
            this.scrollingTextPathTextBox.Width = scrollTextPanel.Width - 36;
        }

        /// <summary>
        /// The check box enables or disables every scrolling-text editor at once, and either state
        /// marks the playlist modified.
        /// </summary>
        private void scrollingTextCheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            defaultButton.Enabled = scrollingTextBackColorButton.Enabled = this.scrollingTextScorllingSpeedComboBox.Enabled = this.scrollingTextTransparencyComboBox.Enabled =
            scrollingTextColorButton.Enabled = this.scrollingTextFontcomboBox.Enabled =
            scrollingTextEncodingCombox.Enabled = browseScrollingTextButton.Enabled = this.scrollingTextPathTextBox.Enabled = this.scrollingContentTextBox.Enabled = scrollingTextCheckBox.Checked;
            // Unticking resets the controls to blank and white and clears the item's TextFilePath.
            // It does not clear the item's TextString.
            if (!scrollingTextCheckBox.Checked)
            {
                if (!this.titleButton.Text.EndsWith("*"))
                {
                    this.titleButton.Text += " *";
                }

                ScheduleItem item = null;
                if (scheduleListView.SelectedItems.Count == 1)
                {
                    item = (ScheduleItem)scheduleListView.SelectedItems[0].Tag;
                }
                if (item != null)
                {
                    scrollingTextColorButton.BackColor = Color.White;
                    scrollingTextBackColorButton.BackColor = Color.White;
                    this.scrollingTextFontcomboBox.SelectedIndex = -1;
                    scrollingTextEncodingCombox.SelectedIndex = -1;
                    this.scrollingTextScorllingSpeedComboBox.SelectedIndex = -1;
                    this.scrollingTextTransparencyComboBox.SelectedIndex = -1;
                    scrollingTextPathTextBox.Text = "";
                    scrollingContentTextBox.Text = "";
                    item.ScrollingText.TextFilePath = "";
                    item.ScrollingText.Enabled = scrollingTextCheckBox.Checked;
                    m_Status = PlayListStatus.Modified;
                }
            }
            else
            {
                if (!this.titleButton.Text.EndsWith("*"))
                {
                    this.titleButton.Text += " *";
                }

                ScheduleItem item = null;
                if (scheduleListView.SelectedItems.Count == 1)
                {
                    item = (ScheduleItem)scheduleListView.SelectedItems[0].Tag;
                }
                if (item != null)
                {
                    item.ScrollingText.Enabled = scrollingTextCheckBox.Checked;
                    // Ticking applies defaults: red text on black, the first entry in each combo,
                    // and the gray placeholder text.
                    scrollingTextColorButton.BackColor = Color.Red;
                    scrollingTextBackColorButton.BackColor = Color.Black;
                    this.scrollingTextFontcomboBox.SelectedIndex = 0;
                    scrollingTextEncodingCombox.SelectedIndex = 0;
                    this.scrollingTextScorllingSpeedComboBox.SelectedIndex = 0;
                    this.scrollingTextTransparencyComboBox.SelectedIndex = 0;
                    scrollingTextPathTextBox.Text = "";
                    scrollingContentTextBox.ForeColor = Color.Gray;
                    scrollingContentTextBox.Text = MainForm.GetString(this.m_LanguagePrefix + "initial_text");
                    // The defaults are copied into the item only when the font combo has text
                    // after selecting index 0. The speed at index 0 is stored as 1.
                    if (!string.IsNullOrEmpty(this.scrollingTextFontcomboBox.Text))
                    {
                        item.ScrollingText.FontSize = int.Parse(this.scrollingTextFontcomboBox.Text);
                        item.ScrollingText.Speed = this.scrollingTextScorllingSpeedComboBox.SelectedIndex + 1;
                        item.ScrollingText.Transparency = this.scrollingTextTransparencyComboBox.Text;
                        item.ScrollingText.ForeColor = scrollingTextColorButton.BackColor;
                        item.ScrollingText.BackColor = scrollingTextBackColorButton.BackColor;

                        item.Encoding = _Encoding;
                    }
                }
                m_Status = PlayListStatus.Modified;
            }
        }

        /// <summary>
        /// Uses the first file from the dialog; if the dialog returns null, nothing changes. The
        /// chosen path is stored on the item, and the file's text becomes the item's TextString.
        /// </summary>
        private void browseScrollingTextButton_Click(object sender, EventArgs e)
        {
            string[] filenames;
            filenames = Utilities.OpenFileDialog("TEXT File(*.txt)|*.txt", false, "EditorUserControl.LastBrowseScrollingTextFolder");
            if (filenames != null)
            {
                scrollingTextPathTextBox.Text = filenames[0];
                scrollingTextPathTextBox.Tag = filenames[0];

                if (!this.titleButton.Text.EndsWith("*"))
                {
                    this.titleButton.Text += " *";
                }

                ScheduleItem item = null;
                if (scheduleListView.SelectedItems.Count == 1)
                {
                    item = (ScheduleItem)scheduleListView.SelectedItems[0].Tag;
                }
                if (item != null)
                {
                    item.ScrollingText.Enabled = scrollingTextCheckBox.Checked;
                    item.ScrollingText.TextFilePath = scrollingTextPathTextBox.Text;
                    scrollingContentTextBox.ForeColor = Color.Black;

                    //按编码读取滚动字幕
                    scrollingContentTextBox.Text = System.IO.File.ReadAllText(item.ScrollingText.TextFilePath);
                    // The final content comes from reading the file with the encoding named by
                    // _Encoding; Encoding.GetEncoding throws if that name is unknown.
                    Encoding enc = System.Text.Encoding.GetEncoding(this._Encoding);
                    scrollingContentTextBox.Text = System.IO.File.ReadAllText(item.ScrollingText.TextFilePath, enc);
                    // All carriage returns and line feeds are removed, so the text becomes one
                    // line: "ab\r\ncd" becomes "abcd".
                    if (scrollingContentTextBox.Text.Contains("\r"))
                        scrollingContentTextBox.Text = scrollingContentTextBox.Text.Replace("\r", "");
                    if (scrollingContentTextBox.Text.Contains("\n"))
                        scrollingContentTextBox.Text = scrollingContentTextBox.Text.Replace("\n", "");
                    item.ScrollingText.TextString = scrollingContentTextBox.Text;
                }

                m_Status = PlayListStatus.Modified;
            }
        }



        /// <summary>
        /// Copies the current encoding and media into the selected item before opening the preview
        /// with the item and the data set.
        /// </summary>
        private void PreviewtoolStripButton_Click(object sender, EventArgs e)
        {
            if (scheduleListView.SelectedItems.Count != 1)
            {
                return;
            }

            ScheduleItem item = (ScheduleItem)scheduleListView.SelectedItems[0].Tag;
            if (item == null)
            {
                return;
            }
            item.Encoding = this._Encoding;

            FillScheduleItemWithMedia(item);

            // Gray placeholder text is saved to the item as an empty string so that the preview
            // does not scroll it. Any other text is saved into the item as it stands.
            if (scrollingContentTextBox.Text == MainForm.GetString(this.m_LanguagePrefix + "initial_text") && scrollingContentTextBox.ForeColor == Color.Gray)
            {
                item.ScrollingText.TextString = "";
            }
            else
            {
                item.ScrollingText.TextString = scrollingContentTextBox.Text;
            }

            PreviewForm form = new PreviewForm(item, m_DataSet);
            form.ShowDialog();

        }

        /// <summary>
        /// Writes the chosen font size into the selected item. Text that is not a number leaves
        /// TryParse's result at 0, so 0 is stored.
        /// </summary>
        private void scrollingTextFontcomboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ScheduleItem item = null;
            if (scheduleListView.SelectedItems.Count == 1)
            {
                item = (ScheduleItem)scheduleListView.SelectedItems[0].Tag;
            }
            if (item != null)
            {
                if (!string.IsNullOrEmpty(this.scrollingTextFontcomboBox.Text))
                {
                    int fs = 0;
                    int.TryParse(this.scrollingTextFontcomboBox.Text, out fs);
                    item.ScrollingText.FontSize = fs;
                }

                m_Status = PlayListStatus.Modified;
            }
        }

        /// <summary>
        /// Applies the chosen color to the item's foreground and to the button's face. The button
        /// is updated even when no single item is selected.
        /// </summary>
        private void scrollingTextColorButton_Click(object sender, EventArgs e)
        {
            ColorDialog cdl = new ColorDialog();
            cdl.FullOpen = true;
            DialogResult dr = cdl.ShowDialog();
            if (dr == DialogResult.OK)
            {
                ScheduleItem item = null;
                if (scheduleListView.SelectedItems.Count == 1)
                {
                    item = (ScheduleItem)scheduleListView.SelectedItems[0].Tag;
                }
                if (item != null)
                {
                    item.ScrollingText.ForeColor = cdl.Color;
                }
                scrollingTextColorButton.BackColor = cdl.Color;
                m_Status = PlayListStatus.Modified;
            }
            // The dialog is disposed whether it was confirmed or cancelled.
            cdl.Dispose();
        }

        /// <summary>
        /// Stores the 1-based speed, the combo index plus one, while the combo has text.
        /// </summary>
        private void scrollingTextScorllingSpeedComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ScheduleItem item = null;
            if (scheduleListView.SelectedItems.Count == 1)
            {
                item = (ScheduleItem)scheduleListView.SelectedItems[0].Tag;
            }
            if (item != null)
            {
                if (!string.IsNullOrEmpty(this.scrollingTextScorllingSpeedComboBox.Text))
                {
                    item.ScrollingText.Speed = this.scrollingTextScorllingSpeedComboBox.SelectedIndex + 1;
                }
                m_Status = PlayListStatus.Modified;
            }
        }

        /// <summary>
        /// Transparency is kept as the combo's display text rather than as an index or a number.
        /// </summary>
        private void scrollingTextTransparencyComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ScheduleItem item = null;
            if (scheduleListView.SelectedItems.Count == 1)
            {
                item = (ScheduleItem)scheduleListView.SelectedItems[0].Tag;
            }
            if (item != null)
            {
                if (!string.IsNullOrEmpty(this.scrollingTextTransparencyComboBox.Text))
                {
                    item.ScrollingText.Transparency = this.scrollingTextTransparencyComboBox.Text;
                }
                m_Status = PlayListStatus.Modified;
            }
        }


        #endregion
    }
}
