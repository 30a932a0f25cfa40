using System.Windows.Forms;
using QuataLia.PackageCore;

namespace QuataLia.AdPlayListEditor
{
    public partial class EditorUserControl : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void defaultButton_Click(object sender, System.EventArgs e)
        {
            #region 设置界面上元素初始值

            scrollingTextFontcomboBox.SelectedIndex = 0;
            scrollingTextEncodingCombox.SelectedIndex = 0;
            scrollingTextScorllingSpeedComboBox.SelectedIndex = 0;
            scrollingTextTransparencyComboBox.SelectedIndex = 0;

            scrollingTextColorButton.BackColor =  System.Drawing.Color.Red;
            scrollingTextBackColorButton.BackColor = System.Drawing.Color.Black;
            
            if (!titleButton.Text.EndsWith("*"))
            {
                titleButton.Text = titleButton.Text + " *";
            }

            #endregion

            #region 默认值保存在列表中

            ScheduleItem currentScheduleItem = null;
            if (scheduleListView.SelectedItems.Count == 1)
            {
                currentScheduleItem = (ScheduleItem)(scheduleListView.SelectedItems[0].Tag);
            }

            if (currentScheduleItem != null && !string.IsNullOrEmpty(scrollingTextFontcomboBox.Text))
            {
                int fontsize = 0;
                int.TryParse(scrollingTextFontcomboBox.Text, out fontsize);
                currentScheduleItem.ScrollingText.FontSize = fontsize;
                currentScheduleItem.ScrollingText.Speed = scrollingTextScorllingSpeedComboBox.SelectedIndex + 1;
                currentScheduleItem.ScrollingText.Transparency = scrollingTextTransparencyComboBox.Text;
                currentScheduleItem.ScrollingText.ForeColor = System.Drawing.Color.Red;
                currentScheduleItem.ScrollingText.BackColor = System.Drawing.Color.Black;
                currentScheduleItem.Encoding = _Encoding;
            }

            #endregion

            m_Status = PlayListStatus.Modified;
        }

        private void scrollingTextBackColorButton_Click(object sender, System.EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            dlg.FullOpen = true;
            DialogResult dr = dlg.ShowDialog();

            if (dr == DialogResult.OK)
            {
                ScheduleItem currentScheduleItem = null;
                if (scheduleListView.SelectedItems.Count == 1)
                {
                    currentScheduleItem = (ScheduleItem)(scheduleListView.SelectedItems[0].Tag);
                }

                if (currentScheduleItem != null)
                {
                    currentScheduleItem.ScrollingText.BackColor = dlg.Color;
                }
                scrollingTextBackColorButton.BackColor = dlg.Color;

                m_Status = PlayListStatus.Modified;
            }
            dlg.Dispose();
        }

        private void scrollingTextEncodingCombox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ScheduleItem currentScheduleItem = null;
            if (scheduleListView.SelectedItems.Count == 1)
            {
                currentScheduleItem = (ScheduleItem)(scheduleListView.SelectedItems[0].Tag);
            }

            if (currentScheduleItem != null && !string.IsNullOrEmpty(scrollingTextEncodingCombox.Text))
            {
                currentScheduleItem.Encoding = _Encoding;

                try
                {
                    scrollingContentTextBox.Text = System.IO.File.ReadAllText(currentScheduleItem.ScrollingText.TextFilePath);
                    scrollingContentTextBox.Text = System.IO.File.ReadAllText(currentScheduleItem.ScrollingText.TextFilePath, System.Text.Encoding.GetEncoding(_Encoding));
                    currentScheduleItem.ScrollingText.TextString = scrollingContentTextBox.Text;
                }
                catch
                { }
            }

            if (!string.IsNullOrEmpty(scrollingContentTextBox.Text) && !string.IsNullOrEmpty(scrollingTextPathTextBox.Text))
            {
                string rollText = scrollingContentTextBox.Text;
                try
                {
                    scrollingContentTextBox.Text = "";                    
                    scrollingContentTextBox.Text = System.IO.File.ReadAllText(scrollingTextPathTextBox.Text, System.Text.Encoding.GetEncoding(_Encoding));
                    if (currentScheduleItem != null)
                        currentScheduleItem.ScrollingText.TextString = scrollingContentTextBox.Text;
                }
                catch
                {
                    scrollingContentTextBox.Text = rollText;
                }
            }
        }

        private void scrollingContentTextBox_Enter(object sender, System.EventArgs e)
        {
            if (scrollingContentTextBox.ForeColor == System.Drawing.Color.Gray)
            {
                scrollingContentTextBox.Text = "";
                scrollingContentTextBox.ForeColor = System.Drawing.Color.Black;
            }
        }

        private void scrollingContentTextBox_Leave(object sender, System.EventArgs e)
        {
            if (scrollingContentTextBox.Text == "")
            {
                scrollingContentTextBox.ForeColor = System.Drawing.Color.Gray;
                scrollingContentTextBox.Text = MainForm.GetString(m_LanguagePrefix + "initial_text");
            }
        }

        private void scrollingContentTextBox_TextChanged(object sender, System.EventArgs e)
        {
            ScheduleItem currentScheduleItem = null;
            if (scheduleListView.SelectedItems.Count == 1)
            {
                currentScheduleItem = (ScheduleItem)(scheduleListView.SelectedItems[0].Tag);
            }

            if (currentScheduleItem != null && !string.IsNullOrEmpty(scrollingTextEncodingCombox.Text))
            {
                try
                {
                    currentScheduleItem.ScrollingText.TextString = scrollingContentTextBox.Text;
                }
                catch
                { }
            }

            if (!string.IsNullOrEmpty(scrollingContentTextBox.Text) && !string.IsNullOrEmpty(scrollingTextPathTextBox.Text))
            {
                string rollText = scrollingContentTextBox.Text;
                try
                {
                    currentScheduleItem.ScrollingText.TextString = scrollingContentTextBox.Text;
                }
                catch
                {
                    scrollingContentTextBox.Text = rollText;
                }
            }
        }
    }
}
