using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuataLia.PackageCore;

namespace QuataLia.AdPlayListEditor
{
    /// <summary>
    /// 制卡选项：目标磁盘（可移动磁盘；没有盘符的系统上为根目录“/”）、是否加密、是否写入播放机设置、播放机类型
    /// </summary>
    internal class CreateCardForm : Form
    {
        private const string PREFIX = "CreateCardForm.";

        private CheckedListBox diskCheckedListBox;
        private CheckBox encryptCheckBox;
        private CheckBox playerConfigCheckBox;
        private RadioButton sw110RadioButton;
        private RadioButton x86RadioButton;

        internal List<string> SelectedDisks { get; } = new List<string>();
        internal bool IsEncrypt { get; private set; }
        internal bool IsPlayerConfig { get; private set; }

        internal CreateCardForm()
        {
            this.Text = MainForm.GetString("CreateCardForm");
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(360, 300);

            Label diskLabel = new Label();
            diskLabel.Text = MainForm.GetString(PREFIX + "diskLabel");
            diskLabel.SetBounds(12, 10, 330, 18);
            diskCheckedListBox = new CheckedListBox();
            diskCheckedListBox.CheckOnClick = true;
            diskCheckedListBox.SetBounds(12, 30, 336, 110);
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                bool rootStandIn = Path.DirectorySeparatorChar == '/' && drive.Name == "/";
                if (drive.IsReady && (drive.DriveType == DriveType.Removable || rootStandIn))
                {
                    diskCheckedListBox.Items.Add(drive.Name);
                }
            }

            encryptCheckBox = new CheckBox();
            encryptCheckBox.Text = MainForm.GetString(PREFIX + "encryptCheckBox");
            encryptCheckBox.SetBounds(12, 150, 330, 22);
            playerConfigCheckBox = new CheckBox();
            playerConfigCheckBox.Text = MainForm.GetString(PREFIX + "playerConfigCheckBox");
            playerConfigCheckBox.SetBounds(12, 176, 330, 22);

            GroupBox typeGroupBox = new GroupBox();
            typeGroupBox.Text = MainForm.GetString(PREFIX + "typeGroupBox");
            typeGroupBox.SetBounds(12, 204, 336, 50);
            x86RadioButton = new RadioButton();
            x86RadioButton.Text = "X86";
            x86RadioButton.Checked = true;
            x86RadioButton.SetBounds(10, 20, 100, 22);
            sw110RadioButton = new RadioButton();
            sw110RadioButton.Text = "SW110";
            sw110RadioButton.SetBounds(130, 20, 100, 22);
            typeGroupBox.Controls.Add(x86RadioButton);
            typeGroupBox.Controls.Add(sw110RadioButton);

            Button okButton = new Button();
            okButton.Text = MainForm.GetString(PREFIX + "okButton");
            okButton.SetBounds(182, 264, 80, 26);
            okButton.Click += okButton_Click;
            Button cancelButton = new Button();
            cancelButton.Text = MainForm.GetString(PREFIX + "cancelButton");
            cancelButton.SetBounds(268, 264, 80, 26);
            cancelButton.DialogResult = DialogResult.Cancel;

            this.Controls.AddRange(new Control[] { diskLabel, diskCheckedListBox, encryptCheckBox, playerConfigCheckBox, typeGroupBox, okButton, cancelButton });
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            SelectedDisks.Clear();
            foreach (object disk in diskCheckedListBox.CheckedItems)
            {
                SelectedDisks.Add(disk.ToString());
            }
            if (SelectedDisks.Count == 0)
            {
                MessageBox.Show(MainForm.GetString(PREFIX + "NoDisk"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            IsEncrypt = encryptCheckBox.Checked;
            IsPlayerConfig = playerConfigCheckBox.Checked;
            AdPlayListCard3.TerminalType = sw110RadioButton.Checked ? "SW110" : "X86";
            DialogResult = DialogResult.OK;
        }
    }
}
