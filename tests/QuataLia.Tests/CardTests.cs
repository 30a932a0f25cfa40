using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuataLia.AdPlayListEditor;
using QuataLia.PackageCore;
using Xunit;

namespace QuataLia.Tests
{
    public class CardTests
    {
        private static readonly string Buffer = Application.StartupPath + "/buffer/";

        [Fact]
        public void PlayerSettingsLoadBackAsSaved()
        {
            EditorHost.Run(() =>
            {
                EditorHost.Answer<SystemConfigForm>(f =>
                {
                    EditorHost.Field<ComboBox>(f, "clockDisplayComboBox").SelectedIndex = 3;
                    SystemConfigUserControl common = EditorHost.Field<SystemConfigUserControl>(f, "commonSystemConfig");
                    common.TimerMode = 2;
                    GridIBindingListItem timer = (GridIBindingListItem)((System.Collections.IList)common.TimerConfigData)[1];
                    timer.IsChecked = true;
                    timer.OnTime = DateTime.Today.AddHours(8.25);
                    timer.OffTime = DateTime.Today.AddHours(22.5);
                    EditorHost.Click(f, "okButton");
                });
                EditorHost.Call(EditorHost.Editor, "playerSettingsToolStripButton_Click", EditorHost.Editor, EventArgs.Empty);
            });
            foreach (string file in new[] { "iSysPara.cfg", "TIME.cfg", "CLIENTVIEW.cfg", "ADPSysSet.CFG", "../config/ADPSysSet.CFG" })
            {
                Assert.True(File.Exists(Buffer + file), file);
            }
            Assert.Contains("<startTime>08:15</startTime>", File.ReadAllText(Buffer + "TIME.cfg"));

            // As after a restart: the buffer's XML is gone and a new form reads ADPSysSet.CFG.
            File.Delete(Buffer + "iSysPara.xml");
            int clock = -1;
            GridIBindingListItem loaded = null;
            int mode = -1;
            EditorHost.Run(() =>
            {
                typeof(EditorUserControl).GetField("m_SystemConfigForm", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .SetValue(EditorHost.Editor, null);
                EditorHost.Answer<SystemConfigForm>(f =>
                {
                    clock = EditorHost.Field<ComboBox>(f, "clockDisplayComboBox").SelectedIndex;
                    SystemConfigUserControl common = EditorHost.Field<SystemConfigUserControl>(f, "commonSystemConfig");
                    mode = common.TimerMode;
                    loaded = (GridIBindingListItem)((System.Collections.IList)common.TimerConfigData)[1];
                    EditorHost.Click(f, "cancelButton");
                });
                EditorHost.Call(EditorHost.Editor, "playerSettingsToolStripButton_Click", EditorHost.Editor, EventArgs.Empty);
            });
            Assert.Equal(3, clock);
            Assert.Equal(2, mode);
            Assert.True(loaded.IsChecked);
            Assert.Equal("08:15 22:30", loaded.OnTime.ToString("HH:mm") + " " + loaded.OffTime.ToString("HH:mm"));
        }

        [Fact]
        public void TimerDataSetBeforeTheSettingsLoadIsKept()
        {
            EditorHost.Run(() =>
            {
                GridIBindingListItemCollection data = new GridIBindingListItemCollection();
                data.Add(new GridIBindingListItem(data, true, 1, DateTime.Today.AddHours(7), DateTime.Today.AddHours(19)));
                using (Form form = new Form())
                {
                    SystemConfigUserControl control = new SystemConfigUserControl();
                    control.TimerConfigData = data;
                    form.Controls.Add(control);
                    form.Show();
                    Assert.Same(data, control.TimerConfigData);
                }
            });
        }

        [Fact]
        public void TimerRowCancelRestoresTheValuesFromBeforeTheEdit()
        {
            GridIBindingListItemCollection rows = new GridIBindingListItemCollection();
            GridIBindingListItem row = new GridIBindingListItem(rows, false, 1, DateTime.Today.AddHours(8), DateTime.Today.AddHours(9));
            rows.Add(row);
            row.BeginEdit();
            row.IsChecked = true;
            row.OnTime = DateTime.Today.AddHours(10);
            // The grid begins the edit again while it is under way.
            row.BeginEdit();
            row.CancelEdit();
            Assert.False(row.IsChecked);
            Assert.Equal(DateTime.Today.AddHours(8), row.OnTime);
        }

        /// <summary>
        /// The root drive stands in for the card; MONO_IOMAP may put MEDIA into an existing
        /// /media, so both are looked at and cleaned the way the card code names them.
        /// </summary>
        [Fact]
        public void CardForX86HoldsTheEncryptedPlayListAndTheMedia()
        {
            string photo = PlayListTests.Picture("card.jpg", 80, 60, Color.Purple);
            string text = PlayListTests.Folder + "card.txt";
            File.WriteAllText(text, "Sale today");
            string message = null;
            try
            {
                EditorHost.Run(() =>
                {
                    EditorUserControl editor = EditorHost.Editor;
                    PlayListTests.NewPlayList(editor);
                    editor.AppendMedia(photo);
                    editor.AppendMedia(text);
                    // A second schedule whose scrolling text is typed, with no file behind it.
                    PlayListTests.AddSchedule(editor, DateTime.Today, DateTime.Today.AddDays(7), 2);
                    editor.AppendMedia(photo);
                    EditorHost.Call(EditorHost.Field<CheckBox>(editor, "scrollingTextCheckBox"), "OnClick", EventArgs.Empty);
                    TextBox typed = EditorHost.Field<TextBox>(editor, "scrollingContentTextBox");
                    typed.ForeColor = Color.Black;
                    typed.Text = "Typed sale text";
                    message = CreateCard(editor, "x86RadioButton");
                });
                Assert.Contains(string.Format(MainForm.GetString("CardProgressForm.Done"), "/"), message ?? string.Empty);

                List<string> card = CardFiles("MEDIA");
                Assert.NotEmpty(CardFolders("SYSTEM"));
                string schedule = card.Find(f => f.EndsWith("/PlayList.SCH"));
                Assert.Equal(PackageType.SCH, PackageCore.Utilities.ValidatePackage(schedule));
                Assert.Contains(card, f => f.EndsWith("/ADPlaylist.GPL"));
                List<string> pls = card.FindAll(f => f.EndsWith(".pls"));
                Assert.Equal(2, pls.Count);
                Assert.Equal("%PLS", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(pls[0]), 0, 4));
                Assert.DoesNotContain("card.jpg", File.ReadAllText(pls[0]));
                Assert.Contains(pls, f => CardPlayList(f).Contains("Typed sale text"));
                Assert.Contains(card, f => f.EndsWith("/IMAGE/" + MediaEncrypt.encrypt(photo) + ".jpg"));
                Assert.Contains(card, f => f.EndsWith("/VIDEO/" + MediaEncrypt.encrypt(text) + ".txt"));
            }
            finally
            {
                RemoveCard();
            }
        }

        /// <summary>
        /// A reopened playlist names its media by the .pls URL, a backslash and the name; SW110
        /// converts its pictures with System.Drawing.
        /// </summary>
        [Fact]
        public void CardForSW110OfAReopenedPlayListHoldsItsPictures()
        {
            string photo = PlayListTests.Picture("sw110.jpg", 80, 60, Color.Teal);
            string gpl = PlayListTests.Folder + "sw110.gpl";
            string message = null;
            try
            {
                EditorHost.Run(() =>
                {
                    EditorUserControl editor = EditorHost.Editor;
                    PlayListTests.NewPlayList(editor);
                    PlayListTests.AddSchedule(editor, DateTime.Today, DateTime.Today.AddDays(7), 2);
                    editor.AppendMedia(photo);
                    EditorHost.Field<TabControl>(editor, "mediaTabControl").SelectedIndex = 1;
                    editor.AppendMedia(photo);
                    EditorHost.Call(editor, "SavePlayList", gpl);
                    EditorHost.Call(editor, "LoadPlayList", gpl);
                    message = CreateCard(editor, "sw110RadioButton");
                });
                Assert.Contains(string.Format(MainForm.GetString("CardProgressForm.Done"), "/"), message ?? string.Empty);

                List<string> card = CardFiles("MEDIA");
                Assert.Contains(card, f => f.Contains("/IMAGE/") && f.EndsWith(".jpg"));
                Assert.Contains(card, f => f.Contains("/YUV/") && f.EndsWith(".yuv"));
                Assert.DoesNotContain(Directory.GetFileSystemEntries("/"), entry => entry.Contains("\\"));
            }
            finally
            {
                RemoveCard();
            }
        }

        /// <summary>Create Card on the root drive for one player type, answering its dialogs; returns the summary.</summary>
        private static string CreateCard(EditorUserControl editor, string typeRadioButton)
        {
            string message = null;
            EditorHost.Answer<CreateCardForm>(f =>
            {
                CheckedListBox disks = EditorHost.Field<CheckedListBox>(f, "diskCheckedListBox");
                disks.SetItemChecked(disks.Items.IndexOf("/"), true);
                EditorHost.Field<RadioButton>(f, typeRadioButton).Checked = true;
                f.AcceptButton.PerformClick();
            });
            EditorHost.Answer<Form>("MessageBoxForm", f =>
            {
                message = EditorHost.Field<string>(f, "msgbox_text");
                f.DialogResult = DialogResult.OK;
            });
            EditorHost.Call(editor, "createCardToolStripButton_Click", editor, EventArgs.Empty);
            return message;
        }

        /// <summary>The playlist in a card's .pls package, unmasked with the card's own key.</summary>
        private static string CardPlayList(string pls)
        {
            byte[] data = File.ReadAllBytes(pls);
            FileHeader header = FileHeader.FromByteArray(data);
            byte[] key = (byte[])EditorHost.Call(new AdPlayListCard3(), "GetPasswordArray", header.RandomNumber);
            int start = (int)header.DataOffset;
            for (int i = start; i < data.Length; i++)
            {
                data[i] ^= key[(i - start) % key.Length];
            }
            return System.Text.Encoding.UTF8.GetString(data, start, data.Length - start);
        }

        /// <summary>Only what the card code writes goes; a /media of the system's stays.</summary>
        private static void RemoveCard()
        {
            foreach (string folder in CardFolders("MEDIA"))
            {
                foreach (string entry in Directory.GetFileSystemEntries(folder))
                {
                    string name = Path.GetFileName(entry);
                    if (Directory.Exists(entry) && (name == "IMAGE" || name == "VIDEO" || name == "YUV"))
                    {
                        Directory.Delete(entry, true);
                    }
                    else if (name.EndsWith(".pls") || name == "PlayList.SCH" || name == "ADPlaylist.GPL" || name == "ADPKey.BIN" || name == "card.txt")
                    {
                        File.Delete(entry);
                    }
                }
            }
            foreach (string folder in CardFolders("SYSTEM"))
            {
                Directory.Delete(folder, true);
            }
            if (Directory.Exists("/MEDIA") && Array.Exists(Directory.GetDirectories("/"), d => d == "/MEDIA")
                && Directory.GetFileSystemEntries("/MEDIA").Length == 0)
            {
                Directory.Delete("/MEDIA");
            }
        }

        /// <summary>The root folders named so, in any case (MONO_IOMAP matches names without case).</summary>
        private static List<string> CardFolders(string name)
        {
            return new List<string>(Array.FindAll(Directory.GetDirectories("/"),
                d => string.Equals(Path.GetFileName(d), name, StringComparison.OrdinalIgnoreCase)
                    && (name != "SYSTEM" || Path.GetFileName(d) == "SYSTEM")));
        }

        private static List<string> CardFiles(string name)
        {
            List<string> files = new List<string>();
            foreach (string folder in CardFolders(name))
            {
                files.AddRange(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
            }
            return files;
        }
    }
}
