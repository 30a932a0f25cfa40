using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuataLia.AdPlayListEditor;
using QuataLia.PackageCore;
using Xunit;

namespace QuataLia.Tests
{
    public class PlayListTests : IDisposable
    {
        internal static readonly string Folder = Path.Combine(Path.GetTempPath(), "quatalia-media") + "/";

        public void Dispose()
        {
        }

        internal static string Picture(string name, int width, int height, Color color)
        {
            string path = Folder + name;
            Directory.CreateDirectory(Folder);
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(color);
                }
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            return path;
        }

        /// <summary>New through the main window's action, answering the orientation dialog.</summary>
        internal static void NewPlayList(EditorUserControl editor)
        {
            if (EditorHost.Field<object>(editor, "m_Status").ToString() == "Modified")
            {
                // The save prompt is answered No.
                EditorHost.Answer<Form>("MessageBoxForm", f => f.DialogResult = DialogResult.No);
            }
            EditorHost.Answer<ScreenResolutionForm>(f => f.AcceptButton.PerformClick());
            editor.DoAction(MainAction.New);
        }

        internal static void AddSchedule(EditorUserControl editor, DateTime begin, DateTime end, int modeTag)
        {
            EditorHost.Answer<ScheduleEditForm>(f =>
            {
                EditorHost.Field<CheckBox>(f, "dateCheckBox").Checked = true;
                EditorHost.Field<DateTimePicker>(f, "beginDatePicker").Value = begin;
                EditorHost.Field<DateTimePicker>(f, "endDatePicker").Value = end;
                foreach (Control control in EditorHost.Field<Panel>(f, "panel1").Controls)
                {
                    if (control is PictureBox && Convert.ToInt32(control.Tag) == modeTag)
                    {
                        EditorHost.Call(f, "Mode_Click", control, EventArgs.Empty);
                    }
                }
                EditorHost.Click(f, "okButton");
            });
            EditorHost.Call(editor, "addScheduleButton_Click", editor, EventArgs.Empty);
        }

        private static List<string> Files(DataSet data, string table)
        {
            List<string> files = new List<string>();
            if (data.Tables.Contains(table))
            {
                foreach (DataRow row in data.Tables[table].Rows)
                {
                    files.Add(row["imageFile"] + "|" + row["intervalTime"] + "|" + row["transferMode"]);
                }
            }
            return files;
        }

        [Fact]
        public void PlayListSavedAndOpenedComesBackAsItWas()
        {
            string photo = Picture("photo.jpg", 320, 200, Color.Red);
            string banner = Picture("banner.png", 200, 100, Color.Blue);
            string gpl = Folder + "two.gpl";
            File.Delete(gpl);

            EditorHost.Run(() =>
            {
                EditorUserControl editor = EditorHost.Editor;
                NewPlayList(editor);
                editor.AppendMedia(photo);

                AddSchedule(editor, new DateTime(2027, 5, 1), new DateTime(2027, 5, 31), 2);
                TabControl tabs = EditorHost.Field<TabControl>(editor, "mediaTabControl");
                Assert.Equal(new[] { "VID", "PIC", "BOT" }, Array.ConvertAll(new[] { 0, 1, 2 }, i => tabs.TabPages[i].Text.Substring(0, 3)));
                editor.AppendMedia(photo);
                tabs.SelectedIndex = 1;
                editor.AppendMedia(banner);

                EditorHost.Call(editor, "SavePlayList", gpl);
                Assert.Equal(PackageType.GPL, PackageCore.Utilities.ValidatePackage(gpl));

                EditorHost.Call(editor, "LoadPlayList", gpl);
                ListView list = EditorHost.Field<ListView>(editor, "scheduleListView");
                DataSet data = EditorHost.Field<DataSet>(editor, "m_DataSet");
                Assert.Equal(2, list.Items.Count);
                ScheduleItem first = (ScheduleItem)list.Items[0].Tag;
                ScheduleItem second = (ScheduleItem)list.Items[1].Tag;
                if (first.ScreenMode != "100")
                {
                    ScheduleItem swap = first;
                    first = second;
                    second = swap;
                }
                Assert.Equal("100", first.ScreenMode);
                Assert.Equal("101", second.ScreenMode);
                Assert.Equal("2027-05-01 -> 2027-05-31", second.DateString);
                Assert.Contains(MainForm.GetString("EditorUserControl.ScreenMode_101"),
                    new[] { list.Items[0].SubItems[2].Text, list.Items[1].SubItems[2].Text });
                Assert.Equal(new[] { "photo.jpg|00:00:10|0" }, Files(data, first.Id + "_vidGridControl"));
                Assert.Equal(new[] { "photo.jpg|00:00:10|0" }, Files(data, second.Id + "_vidGridControl"));
                Assert.Equal(new[] { "banner.png|00:00:10|0" }, Files(data, second.Id + "_img1GridControl"));
            });
        }

        [Fact]
        public void OpeningReadsEachDurationFormAndCountsTimeForItsOwnSchedule()
        {
            // Minutes and seconds in a video area, and a schedule whose only media area is its
            // picture area, holding a video.
            ScheduleItem first = new ScheduleItem("2027-07-01", "2027-07-31", "", "");
            first.ScreenMode = "100";
            ScheduleItem second = new ScheduleItem("2027-08-01", "2027-08-31", "", "");
            second.ScreenMode = "101";
            DataSet media = new DataSet();
            PackageTests.AddRow(PackageTests.AddTable(media, first.Id + "_vidGridControl"), Folder + "first.avi", "2:30", 0);
            PackageTests.AddRow(PackageTests.AddTable(media, second.Id + "_img1GridControl"), Folder + "second.avi", "00:01:00", 0);
            string gpl = Folder + "durations.gpl";
            Directory.CreateDirectory(Folder);
            Assert.True(new CompressAdPlayListPackage2(gpl, new List<ScheduleItem> { first, second }, media)
                .DoCompress(PackageTests.Worker(), new System.ComponentModel.DoWorkEventArgs(null)));

            EditorHost.Run(() =>
            {
                EditorUserControl editor = EditorHost.Editor;
                EditorHost.Call(editor, "LoadPlayList", gpl);
                ListView list = EditorHost.Field<ListView>(editor, "scheduleListView");
                TabControl tabs = EditorHost.Field<TabControl>(editor, "mediaTabControl");
                Dictionary<string, string> totals = new Dictionary<string, string>();
                foreach (ListViewItem entry in list.Items)
                {
                    entry.Selected = true;
                    totals[((ScheduleItem)entry.Tag).ScreenMode] = tabs.TabPages[0].Text;
                    entry.Selected = false;
                }
                Assert.Equal("VID  00:02:30", totals["100"]);
                Assert.Equal("VID  00:01:00", totals["101"]);
            });
        }

        [Fact]
        public void CloseKeepsThePlayListWhenTheUserStaysOrTheSaveIsCancelled()
        {
            string photo = Picture("close.jpg", 40, 30, Color.Teal);
            EditorHost.Run(() =>
            {
                EditorUserControl editor = EditorHost.Editor;
                NewPlayList(editor);
                editor.AppendMedia(photo);
                ListView list = EditorHost.Field<ListView>(editor, "scheduleListView");
                TabPage vid = EditorHost.Field<TabControl>(editor, "mediaTabControl").TabPages[0];
                Assert.Equal("VID  00:00:10", vid.Text);

                // Cancel at the save prompt.
                EditorHost.Answer<Form>("MessageBoxForm", f => f.DialogResult = DialogResult.Cancel);
                editor.DoAction(MainAction.Close);
                Assert.Equal("VID  00:00:10", vid.Text);
                Assert.NotNull(EditorUserControl.DefaultItem);

                // Yes, then the save dialog is cancelled.
                EditorHost.Answer<Form>("MessageBoxForm", f => f.DialogResult = DialogResult.Yes);
                EditorHost.Answer<Form>("DialogForm", f => f.DialogResult = DialogResult.Cancel);
                editor.DoAction(MainAction.Close);
                Assert.Single(list.Items);
                Assert.Equal(PlayListStatus.Modified.ToString(), EditorHost.Field<object>(editor, "m_Status").ToString());
            });
        }

        [Fact]
        public void NewGoesOnAfterTheSavePromptUnlessItsSaveWasCancelled()
        {
            string photo = Picture("prompt.jpg", 40, 30, Color.Gray);
            EditorHost.Run(() =>
            {
                EditorUserControl editor = EditorHost.Editor;
                NewPlayList(editor);
                editor.AppendMedia(photo);
                ListView list = EditorHost.Field<ListView>(editor, "scheduleListView");
                ScheduleItem item = (ScheduleItem)list.Items[0].Tag;

                // Yes, then the save dialog is cancelled: nothing is saved and New stops there.
                bool asked = false;
                EditorHost.Answer<Form>("MessageBoxForm", f => f.DialogResult = DialogResult.Yes);
                EditorHost.Answer<Form>("DialogForm", f => f.DialogResult = DialogResult.Cancel);
                System.Windows.Forms.Timer orientation = EditorHost.Answer<ScreenResolutionForm>(f =>
                {
                    asked = true;
                    f.DialogResult = DialogResult.Cancel;
                });
                editor.DoAction(MainAction.New);
                orientation.Stop();
                Assert.False(asked);
                Assert.Same(item, list.Items[0].Tag);

                // No: New goes on with an empty playlist.
                NewPlayList(editor);
                Assert.NotSame(item, list.Items[0].Tag);
                Assert.Equal(PlayListStatus.New.ToString(), EditorHost.Field<object>(editor, "m_Status").ToString());
            });
        }

        [Fact]
        public void ScheduleEndingBeforeItStartsIsRefused()
        {
            EditorHost.Run(() =>
            {
                ScheduleItem item = new ScheduleItem(true, false, new DateTime(2027, 6, 10), new DateTime(2027, 6, 1));
                item.CheckDate = true;
                Assert.Equal("> " + MainForm.GetString("EditorUserControl.Begin2End"),
                    EditorHost.Editor.ValidateScheduleItem(item, false, string.Empty));
                item.EndDateTime = new DateTime(2027, 6, 10);
                Assert.Equal(string.Empty, EditorHost.Editor.ValidateScheduleItem(item, false, string.Empty));
            });
        }
    }
}
