/*
 * Shows a borderless, semi-transparent progress window that either compresses a playlist package
 * or extracts one on a background worker, depending on which constructor built it. Showing the
 * form resets the bar and starts the worker. The worker first sets the bar's maximum on the UI
 * thread, then runs the job and reports progress through the worker. When the job finishes, its
 * boolean result becomes the dialog result and the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuataLia.Utilities;
using QuataLia.PackageCore;

namespace QuataLia.AdPlayListEditor
{
    internal class SavePackageProgressForm : Form
    {
        private IContainer components;
        private ProgressBar progressBar;
        private BackgroundWorker backgroundWorker;
        internal Label hintLabel;

        bool m_IsCompressPackage;
        string m_PackageFile;
        string m_ExtractFolder;
        List<ScheduleItem> m_ScheduleItems;
        DataSet m_MediaDataSet;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBar = new ProgressBar();
            this.backgroundWorker = new BackgroundWorker();
            this.hintLabel = new Label();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(8, 28);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(334, 23);
            this.progressBar.TabIndex = 0;
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            // 
            // hintLabel
            // 
            this.hintLabel.AutoSize = true;
            this.hintLabel.Location = new Point(5, 9);
            this.hintLabel.Name = "hintLabel";
            this.hintLabel.Size = new Size(145, 13);
            this.hintLabel.TabIndex = 2;
            this.hintLabel.Text = "正在添加图片，请等待......";
            // 
            // SavePackageProgressForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(350, 61);
            this.Controls.Add(this.hintLabel);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SavePackageProgressForm";
            this.Opacity = 0.8;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Shown += new EventHandler(this.SavePackageProgressForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Compression mode: the schedule items and media data are handed to the compressor, and
        /// the extract folder is left empty.
        /// </summary>
        internal SavePackageProgressForm(string packageFile, List<ScheduleItem> items, DataSet mediaData)
        {
            m_PackageFile = packageFile;
            m_ExtractFolder = string.Empty;
            m_ScheduleItems = items;
            m_MediaDataSet = mediaData;
            m_IsCompressPackage = true;
            InitializeComponent();
        }

        /// <summary>
        /// Extraction mode: only the package path and the target folder are kept, so the schedule
        /// and media fields stay null.
        /// </summary>
        internal SavePackageProgressForm(string packageFile, string extractFolder)
        {
            m_PackageFile = packageFile;
            m_ExtractFolder = extractFolder;
            m_ScheduleItems = null;
            m_MediaDataSet = null;
            m_IsCompressPackage = false;
            InitializeComponent();
        }

        private delegate void SetProgressBarInvoke(int maxValue);
        /// <summary>
        /// Called through Invoke from DoWork. DoWork runs on a worker thread, and the bar must be
        /// changed on the thread that owns it.
        /// </summary>
        private void SetProgressBarInvokeBackground(int maxValue)
        {
            this.progressBar.Maximum = maxValue;
        }
        private void SavePackageProgressForm_Shown(object sender, EventArgs e)
        {
            this.Refresh();
            this.progressBar.Value = 0;
            this.progressBar.Minimum = 0;
            // The maximum stays 0 until the worker supplies the job's real maximum.
            this.progressBar.Maximum = 0;
            this.progressBar.Step = 1;
            if (m_IsCompressPackage)
                backgroundWorker.RunWorkerAsync();
            else
                backgroundWorker.RunWorkerAsync(m_PackageFile + "|" + m_ExtractFolder);
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker backWorker = sender as BackgroundWorker;
            if (m_IsCompressPackage)
            {
                CompressAdPlayListPackage2 cpack =
                    new CompressAdPlayListPackage2(m_PackageFile, m_ScheduleItems, m_MediaDataSet);
                this.Invoke(new SetProgressBarInvoke(SetProgressBarInvokeBackground), cpack.MaxProgressValue);
                e.Result = cpack.DoCompress(backWorker, e);
            }
            else
            {
                ExtractPackage extpack = new ExtractPackage();
                this.Invoke(new SetProgressBarInvoke(SetProgressBarInvokeBackground), extpack.GetMaxProgressValue(m_PackageFile));
                e.Result = extpack.DoExtract(backWorker, e);
            }
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The reported value is compared with the job's maximum, so it is a step count rather
            // than a percentage. Values above Maximum are skipped because assigning them to Value
            // would throw.
            if (e.ProgressPercentage <= this.progressBar.Maximum)
                this.progressBar.Value = e.ProgressPercentage;
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled and Error are tested first because reading Result throws when either is
            // set. A null or false result also gives Cancel.
            if (e.Cancelled || e.Error != null || !Convert.ToBoolean(e.Result))
                DialogResult = DialogResult.Cancel;
            else
                DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
