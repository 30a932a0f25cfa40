using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace QuataLia.AdPlayListEditor
{
    /// <summary>
    /// 显示时把Items中的文件逐个添加到当前的媒体表格，并显示进度
    /// </summary>
    internal class AddImagesProgressForm : Form
    {
        private ProgressBar progressBar;

        internal List<string> Items { get; } = new List<string>();

        internal AddImagesProgressForm()
        {
            Label hintLabel = new Label();
            hintLabel.Text = MainForm.GetString("AddImagesProgressForm");
            hintLabel.SetBounds(5, 9, 340, 16);
            progressBar = new ProgressBar();
            progressBar.SetBounds(8, 28, 334, 23);
            this.Controls.Add(hintLabel);
            this.Controls.Add(progressBar);
            this.ClientSize = new Size(350, 61);
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.Shown += AddImagesProgressForm_Shown;
        }

        private void AddImagesProgressForm_Shown(object sender, EventArgs e)
        {
            EditorUserControl editor = UserControlCollection.GetControl<EditorUserControl>(MainForm.EDITOR_VIEW);
            progressBar.Maximum = Items.Count;
            foreach (string file in Items)
            {
                editor.AppendMedia(file);
                progressBar.Value++;
                Application.DoEvents();
            }
            Close();
        }
    }
}
