/*
 * Adds a media file to the playlist of the one schedule item selected in scheduleListView. A text
 * file switches on that item's scrolling text. An image or any other file becomes a new row in the
 * item's data table for the current grid view. Images take their duration from the default
 * interval. Other files get their length from ffmpeg: GetVideoLength starts it, and Output reads
 * the length from ffmpeg's error stream into the shared field mediaFormatTime. Running per-item
 * totals sit in the Sidtime entries behind eachTime and appear on the "vidTabPage" tab, and each
 * append ends by marking the playlist Modified with " *" on the title.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using QuataLia.PackageCore;
using QuataLia.Utilities;

namespace QuataLia.AdPlayListEditor
{
    public partial class EditorUserControl : UserControl
    {
        /// <summary>
        /// Returns without any change unless appending is enabled, the playlist is not Closed,
        /// exactly one schedule item is selected and a current grid view exists.
        /// </summary>
        public void AppendMedia(string file)
        {
            // Access Checker
            if (!this.AppendEnabled)
            {
                return;
            }

            // Modification Check
            if (m_Status == PlayListStatus.Closed)
            {
                return;
            }

            // Find Container Datatable Name
            string dataTableName = string.Empty;
            GridView gridView = GetCurrentGridView();
            ScheduleItem item = null;
            // The table name joins the selected item's Id and the grid control name, e.g. Id 7 on
            // a control named "gridA" gives "7_gridA", and the new row goes into the table of that
            // name in m_DataSet.
            if (scheduleListView.SelectedItems.Count == 1)
            {
                item = (ScheduleItem)scheduleListView.SelectedItems[0].Tag;

                if (item != null && gridView != null)
                {
                    dataTableName = item.Id + "_" + gridView.GridControl.Name;
                }
            }
            // Past this check dataTableName is set, which happens only when item was not null, so
            // the later item.Id and item.ScrollingText uses have an item.
            if (string.IsNullOrEmpty(dataTableName) || gridView == null)
            {
                return;
            }

            // On every grid except "vidGridView", slide modes 13 to 25 and 27 are replaced by 0,
            // e.g. a default of 20 becomes 0 while 12 stays 12.
            int slideMode = Properties.Settings.Default.DefaultSlideMode;
            if (gridView.Name != "vidGridView")
            {
                if ((slideMode >= 13 && slideMode <= 25) || slideMode == 27)
                {
                    slideMode = 0;
                }
            }
            // The extension is lower-cased first, so "PNG" and "png" take the same branch.
            string fileExt = Utilities.GetFileExtension(file).ToLower();
            if (fileExt == "txt")
            {
                // The handler is detached while the checkbox and fields are set from code, and
                // attached again at the end, also when reading the file fails.
                this.scrollingTextCheckBox.CheckStateChanged -= new System.EventHandler(this.scrollingTextCheckBox_CheckStateChanged);
                try
                {
                    this.scrollingTextCheckBox.Checked = true;
                    this.scrollingTextPathTextBox.Text = file;
                    this.scrollingTextPathTextBox.Tag = file;
                    this.scrollingContentTextBox.Enabled = this.scrollingTextCheckBox.Enabled = this.defaultButton.Enabled = this.scrollingTextScorllingSpeedComboBox.Enabled = this.scrollingTextTransparencyComboBox.Enabled = this.scrollingTextColorButton.Enabled = this.scrollingTextBackColorButton.Enabled = this.scrollingTextFontcomboBox.Enabled = this.scrollingTextEncodingCombox.Enabled = this.scrollingTextPathTextBox.Enabled = this.browseScrollingTextButton.Enabled = true;
                    this.scrollingContentTextBox.ForeColor = Color.Black;
                    item.ScrollingText.Enabled = true;
                    item.ScrollingText.TextFilePath = file;
                    // _Encoding is handed to Encoding.GetEncoding, and any failure there or in
                    // ReadAllText leaves this method through the finally block.
                    Encoding encode = Encoding.GetEncoding(this._Encoding);
                    scrollingContentTextBox.Text = File.ReadAllText(item.ScrollingText.TextFilePath, encode);
                    // Line breaks are removed, not replaced by spaces, so "ab\r\ncd" becomes
                    // "abcd" and the text forms one line.
                    if (scrollingContentTextBox.Text.Contains("\r"))
                    {
                        this.scrollingContentTextBox.Text = this.scrollingContentTextBox.Text.Replace("\r", "");
                    }
                    if (scrollingContentTextBox.Text.Contains("\n"))
                    {
                        this.scrollingContentTextBox.Text = this.scrollingContentTextBox.Text.Replace("\n", "");
                    }
                    item.ScrollingText.TextString = this.scrollingContentTextBox.Text;
                    // Colours and all four combo boxes are reset to defaults (red on black, first
                    // entry), and those defaults are then copied into the item.
                    this.scrollingTextColorButton.BackColor = Color.Red;
                    this.scrollingTextBackColorButton.BackColor = Color.Black;
                    this.scrollingTextFontcomboBox.SelectedIndex = 0;
                    this.scrollingTextEncodingCombox.SelectedIndex = 0;
                    this.scrollingTextScorllingSpeedComboBox.SelectedIndex = 0;
                    this.scrollingTextTransparencyComboBox.SelectedIndex = 0;
                    if (!string.IsNullOrEmpty(this.scrollingTextFontcomboBox.Text))
                    {
                        item.ScrollingText.FontSize = int.Parse(this.scrollingTextFontcomboBox.Text);
                        // Speed is one-based: the first speed entry (index 0) gives speed 1.
                        item.ScrollingText.Speed = this.scrollingTextScorllingSpeedComboBox.SelectedIndex + 1;
                        item.ScrollingText.Transparency = this.scrollingTextTransparencyComboBox.Text;
                        item.ScrollingText.ForeColor = this.scrollingTextColorButton.BackColor;
                        item.ScrollingText.BackColor = this.scrollingTextBackColorButton.BackColor;
                        item.Encoding = this._Encoding;
                    }
                }
                finally
                {
                    this.scrollingTextCheckBox.CheckStateChanged += new System.EventHandler(this.scrollingTextCheckBox_CheckStateChanged);
                }
            }
            else if (fileExt == "jpg" || fileExt == "jpeg" || fileExt == "bmp" || fileExt == "png" || fileExt == "gif")
            {
                // The default interval in seconds is split into hours, minutes and seconds, e.g.
                // 3725 gives 1, 2 and 5, shown as "01:02:05".
                int intervalValue = Properties.Settings.Default.DefaultImageInterval;
                int hour = intervalValue / 3600;
                int min = (intervalValue - hour * 3600) / 60;
                int sec = intervalValue - hour * 3600 - min * 60;

                // Append a new media file
                DataRow newRow = m_DataSet.Tables[dataTableName].NewRow();
                // Rows.Count is read before Add, so the first row gets sequence number 1 and each
                // later row the next number.
                newRow["sequenceNumber"] = m_DataSet.Tables[dataTableName].Rows.Count + 1;
                newRow["intervalIcon"] = Properties.Resources.Interval_Icon;
                newRow["imageFile"] = Utilities.RemovePath(file);
                newRow["imageFileFull"] = file;
                newRow["intervalTime"] = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, min, sec);
                newRow["intervalValue"] = Properties.Settings.Default.DefaultImageInterval;
                newRow["transferMode"] = slideMode;
                newRow["previewImage"] = Utilities.GetPreviewImage(file, 48, 48, RotateFlipType.RotateNoneFlipNone);
                // Top and bottom grids always show the inactive icon of mode 26; other grids show
                // the icon for the adjusted slideMode.
                if (gridView.Name == "topGridView" || gridView.Name == "botGridView")
                {
                    newRow["transferIcon"] = Properties.Resources.ResourceManager.GetObject(String.Format("Transfer_Mode_{0:d2}_Inactive", 26));
                }
                else
                {
                    newRow["transferIcon"] = Properties.Resources.ResourceManager.GetObject(String.Format("Transfer_Mode_{0:d2}", slideMode));
                }
                m_DataSet.Tables[dataTableName].Rows.Add(newRow);
                // The focus moves to the new last row and scrolls it into view.
                gridView.FocusedRowHandle = gridView.RowCount - 1;
                gridView.MakeRowVisible(gridView.FocusedRowHandle, false);
                // Only the "vidGridView" grid adds image intervals to the item's running total.
                if (gridView.Name == "vidGridView")
                {
                    // Reads the "_items" array behind eachTime by reflection, so the total is
                    // changed on that array element and not on the foreach variable.
                    FieldInfo fi1 = eachTime.GetType().GetMember(
                                "_items",
                                BindingFlags.NonPublic | BindingFlags.Instance)[0] as FieldInfo;
                    Sidtime[] numberList = fi1.GetValue(eachTime) as Sidtime[];
                    int number = 0;
                    // number ends as the num of the last entry whose item_id matches, or 0 if none
                    // does, and is then used as an index into the array.
                    foreach (Sidtime entry in eachTime)
                    {
                        if (entry.item_id == item.Id)
                        {
                            number = entry.num;
                        }
                    }
                    // The new total also goes to the shared totalTime field, and the VID tab shows
                    // it as "VID  hh:mm:ss".
                    numberList[number].id_totalTime += intervalValue;
                    totalTime = numberList[number].id_totalTime;
                    hour = totalTime / 3600;
                    min = (totalTime - hour * 3600) / 60;
                    sec = totalTime - hour * 3600 - min * 60;
                    foreach (TabPage tp in mediaTabControl.TabPages)
                    {
                        if (tp.Name == "vidTabPage")
                        {
                            tp.Text = "VID  " + string.Format("{0:d2}:{1:d2}:{2:d2}", hour, min, sec);
                        }
                    }
                    this.Refresh();
                }
            }
            else
            {
                // Append a new media file
                DataRow newRow = m_DataSet.Tables[dataTableName].NewRow();
                newRow["sequenceNumber"] = m_DataSet.Tables[dataTableName].Rows.Count + 1;
                newRow["intervalIcon"] = Properties.Resources.Interval_Icon;
                newRow["imageFile"] = Utilities.RemovePath(file);
                newRow["imageFileFull"] = file;
                // GetVideoLength runs ffmpeg and waits for it to exit, so this call blocks until
                // ffmpeg ends.
                newRow["intervalTime"] = GetVideoLength(file);
                newRow["intervalValue"] = Properties.Settings.Default.DefaultImageInterval;
                // Unlike the image branch, this uses the unadjusted default slide mode, and the
                // icon is always the inactive mode 26 one.
                newRow["transferMode"] = Properties.Settings.Default.DefaultSlideMode;
                newRow["previewImage"] = Utilities.GetPreviewImage(file, 48, 48, RotateFlipType.RotateNoneFlipNone);
                newRow["transferIcon"] = Properties.Resources.ResourceManager.GetObject(String.Format("Transfer_Mode_{0:d2}_Inactive", 26));
                m_DataSet.Tables[dataTableName].Rows.Add(newRow);
                gridView.MakeRowVisible(gridView.FocusedRowHandle, false);

                // The length text is parsed by fixed positions 0, 3 and 6, so it must be
                // "hh:mm:ss" with two-digit hours, e.g. "00:03:15" gives 0, 3 and 15.
                int totalHours = System.Convert.ToInt32(newRow["intervalTime"].ToString().Substring(0, 2));
                int totalMins = System.Convert.ToInt32(newRow["intervalTime"].ToString().Substring(3, 2));
                int totalSecs = System.Convert.ToInt32(newRow["intervalTime"].ToString().Substring(6, 2));
                FieldInfo fi2 = eachTime.GetType().GetMember(
                            "_items",
                            BindingFlags.NonPublic | BindingFlags.Instance)[0] as FieldInfo;
                Sidtime[] numberList2 = fi2.GetValue(eachTime) as Sidtime[];
                int number2 = 0;
                foreach (Sidtime entry in eachTime)
                {
                    if (entry.item_id == item.Id)
                    {
                        number2 = entry.num;
                    }
                }
                // The length in seconds is added to the item's total, e.g. 0, 3 and 15 add
                // (0*60+3)*60+15 = 195.
                numberList2[number2].id_totalTime += (totalHours * 60 + totalMins) * 60 + totalSecs;
                totalTime = numberList2[number2].id_totalTime;
                totalHours = totalTime / 3600;
                totalMins = (totalTime - totalHours * 3600) / 60;
                totalSecs = totalTime - totalHours * 3600 - totalMins * 60;
                foreach (TabPage tp in mediaTabControl.TabPages)
                {
                    if (tp.Name == "vidTabPage")
                    {
                        tp.Text = "VID  " + string.Format("{0:d2}:{1:d2}:{2:d2}", totalHours, totalMins, totalSecs);
                    }
                }
                this.Refresh();
            }

            // The " *" marker is added only once, however many files are appended.
            if (!this.titleButton.Text.EndsWith("*"))
            {
                this.titleButton.Text = this.titleButton.Text + " *";
            }

            // Modified flag
            m_Status = PlayListStatus.Modified;
        }

        /// <summary>
        /// Starts "ffmpeg" in the application's startup folder with "-i" and the file. The length
        /// is reported on its error stream, which is read line by line through Output.
        /// </summary>
        public string GetVideoLength(string file)
        {
            // Stays as it is when ffmpeg prints no length for the file.
            mediaFormatTime = "00:00:00";
            // Set up ProcessStartInfo's properties
            Process p = new Process();
            p.StartInfo.FileName = Application.StartupPath + "\\ffmpeg";
            // Double quotes are stripped from the path so it stays one quoted argument, and a null
            // file becomes an empty argument.
            p.StartInfo.Arguments = "-i \"" + (file ?? string.Empty).Replace("\"", "") + "\"";
            p.StartInfo.UseShellExecute = false;

            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            // Set up Process' events
            p.ErrorDataReceived += new DataReceivedEventHandler(Output);
            // Starts process and dumps ffmpeg console messages
            p.Start();
            // Asynchronously read Standard Error
            p.BeginErrorReadLine();
            // Waits until ffmpeg closes before continuing
            p.WaitForExit();
            // close Process
            p.Close();
            // dispose Process
            p.Dispose();

            // mediaFormatTime is set by Output while ffmpeg's error stream is read. If no line
            // gave a length, it is still 00:00:00.
            return mediaFormatTime;
        }

        /// <summary>
        /// Runs once per line from ffmpeg's error stream. Lines with "Duration: N/A" are skipped,
        /// and if several lines match, the last one wins.
        /// </summary>
        private void Output(object sendProcess, DataReceivedEventArgs output)
        {
            if (!String.IsNullOrEmpty(output.Data))
            {
                if (output.Data.Contains("Duration") && !output.Data.Contains("Duration: N/A"))
                {
                    int index = output.Data.LastIndexOf("Duration");
                    // "Duration: " is 10 characters, so the 8 characters after it are the hh:mm:ss
                    // part, e.g. "  Duration: 00:01:23.45, start: 0" gives "00:01:23".
                    mediaFormatTime = output.Data.Substring(index + 10, 8);
                }
            }
        }

        public static string GetSwfDuration(string filepath)
        {
            global::FlashInfo flashInfo = new global::FlashInfo(filepath);
            // The length in seconds is FrameCount over FrameRate, turned into an int with
            // Convert.ToInt32, e.g. 300 frames at 12 per second gives 25, returned as "00:00:25".
            int seconds = System.Convert.ToInt32((flashInfo.FrameCount / flashInfo.FrameRate));

            int hour = seconds / 3600;
            int min = (seconds - hour * 3600) / 60;
            int sec = seconds - hour * 3600 - min * 60;
            return string.Format("{0:d2}:{1:d2}:{2:d2}", hour, min, sec);
        }
    }
}
