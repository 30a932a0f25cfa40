using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QuataLia.AdPlayListEditor
{
    /// <summary>
    /// 添加或修改一个媒体：文件、图片的播放时间和转场效果。确定后PlayListItem是表中的新行或被修改的行
    /// </summary>
    internal class PlayListItemEditForm : Form
    {
        private const string PREFIX = "PlayListItemEditForm.";
        private const string IMAGE_FILTER = "*.jpg;*.jpeg;*.bmp;*.png;*.gif";
        private const string VIDEO_FILTER = "*.avi;*.divx;*.mp4;*.mpg;*.mpeg;*.h264;*.ts;*.tp;*.m2ts;*.flv;*.mov;*.m4v;*.mkv;*.wmv;*.rmvb;*.rm;*.ogg";

        private readonly DataTable m_Table;
        private readonly DataRow m_Row;
        private readonly string m_MediaType;
        private readonly EditorUserControl m_Editor;

        private TextBox fileTextBox;
        private NumericUpDown intervalNumericUpDown;
        private ComboBox slideModeComboBox;

        internal DataRow PlayListItem { get; private set; }

        /// <param name="table">媒体表</param>
        /// <param name="row">要修改的行，添加时为null</param>
        /// <param name="tag">未使用</param>
        /// <param name="mediaType">"vid"：视频和图片，"pic"：只有图片</param>
        /// <param name="editor">编辑器，用于取得视频长度</param>
        internal PlayListItemEditForm(DataTable table, DataRow row, object tag, string mediaType, EditorUserControl editor)
        {
            m_Table = table;
            m_Row = row;
            m_MediaType = mediaType;
            m_Editor = editor;

            this.Text = MainForm.GetString(row == null ? PREFIX + "Append" : PREFIX + "Edit");
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(460, 160);

            AddLabel(PREFIX + "fileLabel", 15);
            fileTextBox = new TextBox();
            fileTextBox.SetBounds(130, 12, 230, 22);
            Button browseButton = new Button();
            browseButton.Text = MainForm.GetString(PREFIX + "browseButton");
            browseButton.SetBounds(366, 11, 80, 24);
            browseButton.Click += browseButton_Click;

            AddLabel(PREFIX + "intervalLabel", 50);
            intervalNumericUpDown = new NumericUpDown();
            intervalNumericUpDown.SetBounds(130, 47, 100, 22);
            intervalNumericUpDown.Minimum = 1;
            intervalNumericUpDown.Maximum = 24 * 3600 - 1;
            intervalNumericUpDown.Value = Math.Max(1, Properties.Settings.Default.DefaultImageInterval);

            AddLabel(PREFIX + "slideModeLabel", 85);
            slideModeComboBox = new ComboBox();
            slideModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            slideModeComboBox.SetBounds(130, 82, 230, 22);
            for (int mode = 0; mode <= OptionForm.MAX_SLIDE_MODE; mode++)
            {
                // 视频以外的表格不使用13～25和27号转场效果
                if (mediaType == "vid" || !((mode >= 13 && mode <= 25) || mode == 27))
                {
                    slideModeComboBox.Items.Add(new SlideMode(mode));
                }
            }
            SelectSlideMode(Properties.Settings.Default.DefaultSlideMode);

            Button okButton = new Button();
            okButton.Text = MainForm.GetString(PREFIX + "okButton");
            okButton.SetBounds(280, 122, 80, 26);
            okButton.Click += okButton_Click;
            Button cancelButton = new Button();
            cancelButton.Text = MainForm.GetString(PREFIX + "cancelButton");
            cancelButton.SetBounds(366, 122, 80, 26);
            cancelButton.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { fileTextBox, browseButton, intervalNumericUpDown, slideModeComboBox, okButton, cancelButton });
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;

            if (row != null)
            {
                fileTextBox.Text = row["imageFileFull"].ToString();
                if (!(row["intervalValue"] is DBNull))
                {
                    intervalNumericUpDown.Value = Math.Max(1, (int)row["intervalValue"]);
                }
                if (!(row["transferMode"] is DBNull))
                {
                    SelectSlideMode((int)row["transferMode"]);
                }
            }
        }

        private void AddLabel(string key, int top)
        {
            Label label = new Label();
            label.Text = MainForm.GetString(key);
            label.SetBounds(12, top, 115, 20);
            this.Controls.Add(label);
        }

        private void SelectSlideMode(int mode)
        {
            slideModeComboBox.SelectedIndex = 0;
            foreach (SlideMode item in slideModeComboBox.Items)
            {
                if (item.Mode == mode)
                {
                    slideModeComboBox.SelectedItem = item;
                }
            }
        }

        private static bool IsImage(string file)
        {
            string extension = "*" + Path.GetExtension(file).ToLowerInvariant();
            return extension.Length > 1 && IMAGE_FILTER.Contains(extension);
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            string filter = m_MediaType == "vid"
                ? "Media(" + VIDEO_FILTER + ";" + IMAGE_FILTER + ")|" + VIDEO_FILTER + ";" + IMAGE_FILTER
                : "Image(" + IMAGE_FILTER + ")|" + IMAGE_FILTER;
            string[] files = Utilities.OpenFileDialog(filter, false, "PlayListItemEditForm.LastMediaFolder");
            if (files != null)
            {
                fileTextBox.Text = files[0];
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string file = fileTextBox.Text.Trim();
            if (!File.Exists(file) || (m_MediaType != "vid" && !IsImage(file)))
            {
                MessageBox.Show(MainForm.GetString(PREFIX + "NoFile"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DataRow row = m_Row;
            if (row == null)
            {
                row = m_Table.NewRow();
                row["sequenceNumber"] = m_Table.Rows.Count + 1;
            }
            row["intervalIcon"] = Properties.Resources.Interval_Icon;
            row["imageFile"] = Utilities.RemovePath(file);
            row["imageFileFull"] = file;
            row["previewImage"] = Utilities.GetPreviewImage(file, 48, 48, RotateFlipType.RotateNoneFlipNone);
            if (IsImage(file))
            {
                int interval = (int)intervalNumericUpDown.Value;
                int mode = ((SlideMode)slideModeComboBox.SelectedItem).Mode;
                row["intervalTime"] = string.Format("{0:d2}:{1:d2}:{2:d2}", interval / 3600, interval % 3600 / 60, interval % 60);
                row["intervalValue"] = interval;
                row["transferMode"] = mode;
                row["transferIcon"] = Properties.Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}", mode));
            }
            else
            {
                row["intervalTime"] = m_Editor.GetVideoLength(file);
                row["intervalValue"] = Properties.Settings.Default.DefaultImageInterval;
                row["transferMode"] = Properties.Settings.Default.DefaultSlideMode;
                row["transferIcon"] = Properties.Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}_Inactive", 26));
            }
            PlayListItem = row;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 转场效果列表中的一项
        /// </summary>
        internal class SlideMode
        {
            internal readonly int Mode;

            internal SlideMode(int mode)
            {
                Mode = mode;
            }

            public override string ToString()
            {
                return string.Format(MainForm.GetString("PlayListItemEditForm.SlideMode"), Mode);
            }
        }
    }
}
