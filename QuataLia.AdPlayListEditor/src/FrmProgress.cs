using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuataLia.AdPlayListEditor
{
    /// <summary>
    /// 打开播放表时的进度窗口：调用者直接对backgroundWorker1调用ReportProgress
    /// </summary>
    internal class FrmProgress : Form
    {
        internal ProgressBar progressBar1;
        internal BackgroundWorker backgroundWorker1;

        internal FrmProgress()
        {
            progressBar1 = new ProgressBar();
            progressBar1.SetBounds(8, 12, 334, 23);
            backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.ProgressChanged += delegate(object sender, ProgressChangedEventArgs e)
            {
                if (e.ProgressPercentage <= progressBar1.Maximum)
                {
                    progressBar1.Value = e.ProgressPercentage;
                }
            };
            this.Controls.Add(progressBar1);
            this.ClientSize = new Size(350, 47);
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
        }
    }
}
