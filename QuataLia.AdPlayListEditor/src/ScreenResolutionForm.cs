using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuataLia.AdPlayListEditor
{
    /// <summary>
    /// 新建播放表时选择屏幕方向：1、3为水平，2、4为垂直
    /// </summary>
    internal class ScreenResolutionForm : Form
    {
        private const string PREFIX = "ScreenResolutionForm.";
        private readonly RadioButton[] m_ScaleButtons = new RadioButton[4];

        internal int ScreenScale { get; private set; }

        internal ScreenResolutionForm(EditorUserControl editor)
        {
            this.Text = MainForm.GetString("ScreenResolutionForm");
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(300, 190);
            ScreenScale = 1;

            for (int i = 0; i < m_ScaleButtons.Length; i++)
            {
                RadioButton button = new RadioButton();
                button.Text = MainForm.GetString(PREFIX + "Scale" + (i + 1));
                button.SetBounds(20, 15 + 30 * i, 260, 24);
                button.Checked = i == 0;
                m_ScaleButtons[i] = button;
                this.Controls.Add(button);
            }

            Button okButton = new Button();
            okButton.Text = MainForm.GetString(PREFIX + "okButton");
            okButton.SetBounds(110, 150, 80, 26);
            okButton.DialogResult = DialogResult.OK;
            Button cancelButton = new Button();
            cancelButton.Text = MainForm.GetString(PREFIX + "cancelButton");
            cancelButton.SetBounds(200, 150, 80, 26);
            cancelButton.DialogResult = DialogResult.Cancel;
            this.Controls.Add(okButton);
            this.Controls.Add(cancelButton);
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;

            this.FormClosing += delegate
            {
                for (int i = 0; i < m_ScaleButtons.Length; i++)
                {
                    if (m_ScaleButtons[i].Checked)
                    {
                        ScreenScale = i + 1;
                    }
                }
            };
        }
    }
}
