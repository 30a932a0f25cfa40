using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuataLia.AdPlayListEditor;
using QuataLia.AdPlayListEditor.Properties;
using QuataLia.PackageCore;
using Xunit;

namespace QuataLia.Tests
{
    public class EditorTests
    {
        [Fact]
        public void MainWindowHoldsBothViewsAndSpeaksEachLanguage()
        {
            EditorHost.Run(() =>
            {
                SplitContainer split = null;
                foreach (Control control in EditorHost.Main.Controls)
                {
                    split = control as SplitContainer ?? split;
                }
                Assert.IsType<FileExplorerUserControl>(split.Panel1.Controls[0]);
                Assert.Same(EditorHost.Editor, split.Panel2.Controls[0]);
            });
            string saved = Settings.Default.Language;
            try
            {
                string[,] expected = { { "en-US", "Full Screen(Horizontal)" }, { "zh-CN", "全屏(水平)" }, { "ja-JP", "全画面(横置き)" } };
                for (int i = 0; i < expected.GetLength(0); i++)
                {
                    Settings.Default.Language = expected[i, 0];
                    Assert.Equal(expected[i, 1], MainForm.GetString("EditorUserControl.ScreenMode_100"));
                }
            }
            finally
            {
                Settings.Default.Language = saved;
            }
        }

        [Fact]
        public void OptionsChangeTheLanguageAtOnce()
        {
            string saved = Settings.Default.Language;
            try
            {
                EditorHost.Run(() =>
                {
                    EditorHost.Answer<OptionForm>(f =>
                    {
                        EditorHost.Field<ComboBox>(f, "languageComboBox").SelectedIndex = 2;
                        f.AcceptButton.PerformClick();
                    });
                    EditorHost.Call(EditorHost.Editor, "optionsToolStripButton_Click", EditorHost.Editor, EventArgs.Empty);
                    Assert.Equal("ja-JP", Settings.Default.Language);
                    Assert.Equal("新規", EditorHost.Field<ToolStripButton>(EditorHost.Editor, "newToolStripButton").Text);
                });
            }
            finally
            {
                Settings.Default.Language = saved;
                Settings.Default.Save();
                EditorHost.Run(() => MainForm.ApplyLanguageToViews());
            }
        }

        [Fact]
        public void AppendedMediaLandInTheTableAndReachTheScheduleOnSave()
        {
            string photo = PlayListTests.Picture("append.jpg", 64, 48, Color.Green);
            string gpl = PlayListTests.Folder + "append.gpl";
            EditorHost.Run(() =>
            {
                EditorUserControl editor = EditorHost.Editor;
                PlayListTests.NewPlayList(editor);
                EditorHost.Answer<PlayListItemEditForm>(f =>
                {
                    EditorHost.Field<TextBox>(f, "fileTextBox").Text = photo;
                    EditorHost.Field<NumericUpDown>(f, "intervalNumericUpDown").Value = 75;
                    ComboBox modes = EditorHost.Field<ComboBox>(f, "slideModeComboBox");
                    modes.SelectedIndex = 5;
                    f.AcceptButton.PerformClick();
                });
                EditorHost.Call(editor, "appendMediaButton_Click", editor, EventArgs.Empty);

                ListView list = EditorHost.Field<ListView>(editor, "scheduleListView");
                ScheduleItem item = (ScheduleItem)list.Items[0].Tag;
                DataTable table = EditorHost.Field<DataSet>(editor, "m_DataSet").Tables[item.Id + "_vidGridControl"];
                Assert.Equal(1, table.Rows.Count);
                Assert.Equal("append.jpg", table.Rows[0]["imageFile"]);
                Assert.Equal("00:01:15", table.Rows[0]["intervalTime"]);
                Assert.Equal(5, table.Rows[0]["transferMode"]);
                Assert.NotNull(table.Rows[0]["previewImage"] as Image);

                EditorHost.Call(editor, "SavePlayList", gpl);
                Assert.Equal(new[] { "append.jpg" }, item.VidMediaCollection.ConvertAll(m => m.FileName).ToArray());
            });
        }

        [Fact]
        public void DeletingTheSelectedRowLeavesTheOthersInTheTableAndTheGrid()
        {
            string[] photos = Array.ConvertAll(new[] { "one", "two", "three" }, n => PlayListTests.Picture(n + ".jpg", 32, 24, Color.Orange));
            string gpl = PlayListTests.Folder + "three.gpl";
            EditorHost.Run(() =>
            {
                EditorUserControl editor = EditorHost.Editor;
                PlayListTests.NewPlayList(editor);
                Array.ForEach(photos, editor.AppendMedia);
                PlayListTests.AddSchedule(editor, DateTime.Today, DateTime.Today, 2);
                // Reopened, the playlist's tables are new to the grid.
                EditorHost.Call(editor, "SavePlayList", gpl);
                EditorHost.Call(editor, "LoadPlayList", gpl);
                DevExpress.XtraGrid.Views.Grid.GridView grid = (DevExpress.XtraGrid.Views.Grid.GridView)EditorHost.Call(editor, "GetCurrentGridView");
                grid.FocusedRowHandle = 2;

                EditorHost.Answer<Form>("MessageBoxForm", f => f.DialogResult = DialogResult.Yes);
                EditorHost.Call(editor, "deleteMediaButton_Click", editor, EventArgs.Empty);
                DataTable table = EditorHost.Field<DataSet>(editor, "m_DataSet").Tables[grid.GridControl.DataMember];
                Assert.Equal(new[] { "one.jpg", "two.jpg" }, Array.ConvertAll(table.Select(), r => r["imageFile"].ToString()));
                Assert.Equal(2, grid.RowCount);

                // The first two rows of the reopened playlist at once.
                EditorHost.Call(editor, "LoadPlayList", gpl);
                grid = (DevExpress.XtraGrid.Views.Grid.GridView)EditorHost.Call(editor, "GetCurrentGridView");
                grid.FocusedRowHandle = 0;
                grid.SelectRow(1);
                EditorHost.Answer<Form>("MessageBoxForm", f => f.DialogResult = DialogResult.Yes);
                EditorHost.Call(editor, "deleteMediaButton_Click", editor, EventArgs.Empty);
                table = EditorHost.Field<DataSet>(editor, "m_DataSet").Tables[grid.GridControl.DataMember];
                Assert.Equal(new[] { "three.jpg|1" }, Array.ConvertAll(table.Select(), r => r["imageFile"] + "|" + r["sequenceNumber"]));
                Assert.Equal(1, grid.RowCount);
            });
        }

        [Fact]
        public void AppendedVideoTakesItsLengthFromFfmpegAndAnUnreadableOneNone()
        {
            Directory.CreateDirectory(PlayListTests.Folder);
            string clip = PlayListTests.Folder + "two-seconds.avi";
            using (System.Diagnostics.Process ffmpeg = System.Diagnostics.Process.Start("ffmpeg",
                "-loglevel error -y -f lavfi -i testsrc=duration=2:size=64x48:rate=5 \"" + clip + "\""))
            {
                ffmpeg.WaitForExit();
            }
            string broken = PlayListTests.Folder + "broken.avi";
            File.WriteAllBytes(broken, new byte[3000]);
            EditorHost.Run(() =>
            {
                EditorUserControl editor = EditorHost.Editor;
                PlayListTests.NewPlayList(editor);
                editor.AppendMedia(clip);
                editor.AppendMedia(broken);
                ListView list = EditorHost.Field<ListView>(editor, "scheduleListView");
                DataTable table = EditorHost.Field<DataSet>(editor, "m_DataSet").Tables[((ScheduleItem)list.Items[0].Tag).Id + "_vidGridControl"];
                Assert.Equal(new[] { "00:00:02", "00:00:00" }, Array.ConvertAll(table.Select(), r => r["intervalTime"].ToString()));
                Assert.Equal("VID  00:00:02", EditorHost.Field<TabControl>(editor, "mediaTabControl").TabPages[0].Text);
            });
        }

        [Fact]
        public void PanelsAreMadeByTypeNameAndAMissingOneIsNotAdded()
        {
            EditorHost.Run(() =>
            {
                using (Panel parent = new Panel())
                {
                    SystemConfigUserControl panel = UserControlCollection.GetControl<SystemConfigUserControl>(typeof(SystemConfigUserControl).FullName, parent);
                    Assert.Same(panel, parent.Controls[0]);
                    Assert.Null(UserControlCollection.GetControl<UserControl>("QuataLia.AdPlayListEditor.NoSuchPanel", parent));
                    Assert.Single(parent.Controls);
                }
            });
        }

        [Fact]
        public void ScrollingOverlayTakesANewSpeedWhileItShows()
        {
            EditorHost.Run(() =>
            {
                using (Font font = new Font(FontFamily.GenericSansSerif, 24))
                {
                    ScrollTitle overlay = ScrollTitle.Instance(Point.Empty, font, Color.Red, "Sale today", 1, Point.Empty, 300, 37);
                    Assert.Same(overlay, ScrollTitle.Instance(Point.Empty, font, Color.Red, "Sale today", 4, Point.Empty, 300, 37));
                    Assert.Equal(20, EditorHost.Field<System.Windows.Forms.Timer>(overlay, "timer1").Interval);
                    overlay.Dispose();
                }
            });
        }

        [Fact]
        public void PreviewWritesAPageNamingTheMediaAndTheScrollingText()
        {
            string photo = PlayListTests.Picture("preview.jpg", 64, 48, Color.Yellow);
            string page = Application.StartupPath + "/Program/output.html";
            string html = null;
            EditorHost.Run(() =>
            {
                EditorUserControl editor = EditorHost.Editor;
                PlayListTests.NewPlayList(editor);
                PlayListTests.AddSchedule(editor, DateTime.Today, DateTime.Today.AddDays(3), 2);
                editor.AppendMedia(photo);
                EditorHost.Field<CheckBox>(editor, "scrollingTextCheckBox").Checked = true;
                TextBox text = EditorHost.Field<TextBox>(editor, "scrollingContentTextBox");
                text.ForeColor = Color.Black;
                text.Text = "Opening hours 9 to 5";

                File.Delete(page);
                // The preview empties its page when it closes, so the page is read while it shows.
                EditorHost.Answer<PreviewForm>(f =>
                {
                    html = File.ReadAllText(page);
                    f.Close();
                });
                EditorHost.Call(editor, "PreviewtoolStripButton_Click", editor, EventArgs.Empty);
            });
            Assert.Contains("preview.jpg", html);
            Assert.Contains("Opening hours 9 to 5", html);
        }
    }
}
