using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuataLia.PackageCore;

namespace QuataLia.AdPlayListEditor
{
    /// <summary>
    /// 制卡进度：AdPlayListCard3.CreateCard在后台运行，上面是总进度，下面是当前文件的进度，完成后Message是结果摘要
    /// </summary>
    internal class CardProgressForm : Form
    {
        private const string PREFIX = "CardProgressForm.";
        private const int MAX_PROGRESS = 100000;

        private readonly CreateCardParameter m_Parameter;
        private ProgressBar totalProgressBar;
        private ProgressBar fileProgressBar;
        private BackgroundWorker cardWorker;
        private BackgroundWorker fileWorker;

        internal string Message { get; private set; }

        internal CardProgressForm(CreateCardParameter parameter)
        {
            m_Parameter = parameter;
            Message = string.Empty;

            this.Text = MainForm.GetString("CardProgressForm");
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(400, 90);
            totalProgressBar = new ProgressBar();
            totalProgressBar.SetBounds(12, 15, 376, 23);
            totalProgressBar.Maximum = MAX_PROGRESS;
            fileProgressBar = new ProgressBar();
            fileProgressBar.SetBounds(12, 50, 376, 23);
            fileProgressBar.Maximum = MAX_PROGRESS;
            this.Controls.Add(totalProgressBar);
            this.Controls.Add(fileProgressBar);

            cardWorker = new BackgroundWorker();
            cardWorker.WorkerReportsProgress = true;
            cardWorker.DoWork += delegate(object sender, DoWorkEventArgs e)
            {
                e.Result = new AdPlayListCard3().CreateCard(cardWorker, fileWorker, e, FileExplorerUserControl.imgList);
            };
            cardWorker.ProgressChanged += delegate(object sender, ProgressChangedEventArgs e)
            {
                totalProgressBar.Value = Math.Min(MAX_PROGRESS, Math.Max(0, e.ProgressPercentage));
            };
            cardWorker.RunWorkerCompleted += cardWorker_RunWorkerCompleted;

            // 这个worker不运行：CreateCard在制卡线程上对它调用ReportProgress
            fileWorker = new BackgroundWorker();
            fileWorker.WorkerReportsProgress = true;
            fileWorker.ProgressChanged += delegate(object sender, ProgressChangedEventArgs e)
            {
                int value = Math.Min(MAX_PROGRESS, Math.Max(0, e.ProgressPercentage));
                if (IsHandleCreated)
                {
                    BeginInvoke(new MethodInvoker(delegate { fileProgressBar.Value = value; }));
                }
            };

            this.Shown += delegate { cardWorker.RunWorkerAsync(m_Parameter); };
        }

        private void cardWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            List<string> result = e.Error == null ? e.Result as List<string> : null;
            if (result == null || result.Count < 4)
            {
                Message = MainForm.GetString(PREFIX + "Failed");
            }
            else
            {
                // 依次为：完成、未就绪、空间不足、出错的磁盘
                string[] keys = { "Done", "NotReady", "NoSpace", "Error" };
                List<string> lines = new List<string>();
                for (int i = 0; i < keys.Length; i++)
                {
                    if (!string.IsNullOrEmpty(result[i]))
                    {
                        lines.Add(string.Format(MainForm.GetString(PREFIX + keys[i]), result[i]));
                    }
                }
                Message = string.Join(Environment.NewLine, lines.ToArray());
            }
            Close();
        }
    }
}
