using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuataLia.AdPlayListEditor
{
    /// <summary>
    /// 选项：界面语言、图片默认播放时间、默认转场效果和制卡密钥。新语言立即应用到打开的窗口
    /// </summary>
    internal class OptionForm : Form
    {
        internal const int MAX_SLIDE_MODE = 27;
        private const string PREFIX = "OptionForm.";
        private static readonly string[] LANGUAGES = { "en-US", "zh-CN", "ja-JP" };

        private ComboBox languageComboBox;
        private NumericUpDown intervalNumericUpDown;
        private ComboBox slideModeComboBox;
        private TextBox keyTextBox;

        internal OptionForm()
        {
            this.Text = MainForm.GetString("OptionForm");
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(380, 200);

            languageComboBox = new ComboBox();
            languageComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (string language in LANGUAGES)
            {
                languageComboBox.Items.Add(MainForm.GetString(PREFIX + language));
            }
            languageComboBox.SelectedIndex = Math.Max(0, Array.IndexOf(LANGUAGES, Properties.Settings.Default.Language));

            intervalNumericUpDown = new NumericUpDown();
            intervalNumericUpDown.Minimum = 1;
            intervalNumericUpDown.Maximum = 24 * 3600 - 1;
            intervalNumericUpDown.Value = Math.Max(1, Properties.Settings.Default.DefaultImageInterval);

            slideModeComboBox = new ComboBox();
            slideModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            for (int mode = 0; mode <= MAX_SLIDE_MODE; mode++)
            {
                slideModeComboBox.Items.Add(new PlayListItemEditForm.SlideMode(mode));
            }
            slideModeComboBox.SelectedIndex = Math.Min(MAX_SLIDE_MODE, Math.Max(0, Properties.Settings.Default.DefaultSlideMode));

            keyTextBox = new TextBox();
            keyTextBox.Text = Properties.Settings.Default.AdpKey;

            Control[] fields = { languageComboBox, intervalNumericUpDown, slideModeComboBox, keyTextBox };
            string[] labels = { "languageLabel", "intervalLabel", "slideModeLabel", "keyLabel" };
            for (int i = 0; i < fields.Length; i++)
            {
                Label label = new Label();
                label.Text = MainForm.GetString(PREFIX + labels[i]);
                label.SetBounds(12, 18 + 36 * i, 150, 20);
                fields[i].SetBounds(170, 15 + 36 * i, 195, 22);
                this.Controls.Add(label);
                this.Controls.Add(fields[i]);
            }

            Button okButton = new Button();
            okButton.Text = MainForm.GetString(PREFIX + "okButton");
            okButton.SetBounds(200, 162, 80, 26);
            okButton.Click += okButton_Click;
            Button cancelButton = new Button();
            cancelButton.Text = MainForm.GetString(PREFIX + "cancelButton");
            cancelButton.SetBounds(286, 162, 80, 26);
            cancelButton.DialogResult = DialogResult.Cancel;
            this.Controls.Add(okButton);
            this.Controls.Add(cancelButton);
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string language = LANGUAGES[languageComboBox.SelectedIndex];
            bool languageChanged = language != Properties.Settings.Default.Language;
            Properties.Settings.Default.Language = language;
            Properties.Settings.Default.DefaultImageInterval = (int)intervalNumericUpDown.Value;
            Properties.Settings.Default.DefaultSlideMode = ((PlayListItemEditForm.SlideMode)slideModeComboBox.SelectedItem).Mode;
            Properties.Settings.Default.AdpKey = keyTextBox.Text;
            Properties.Settings.Default.Save();
            if (languageChanged)
            {
                MainForm.ApplyLanguageToViews();
            }
            DialogResult = DialogResult.OK;
        }
    }
}
