using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace QuataLia.AdPlayListEditor
{
    /// <summary>
    /// 启动画面：在自己的线程上显示，列出正在加载的模块，主窗口显示后关闭
    /// </summary>
    internal class SplashScreen : Form
    {
        private static volatile string m_Status = string.Empty;
        private static volatile bool m_CloseRequested;
        private static Thread m_Thread;

        private Label statusLabel;
        private System.Windows.Forms.Timer updateTimer;

        private SplashScreen()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(420, 160);
            this.BackColor = Color.SteelBlue;

            Label titleLabel = new Label();
            titleLabel.Text = "ADPlayListEditor";
            titleLabel.Font = new Font(FontFamily.GenericSansSerif, 20F, FontStyle.Bold);
            titleLabel.ForeColor = Color.White;
            titleLabel.SetBounds(16, 30, 390, 50);

            statusLabel = new Label();
            statusLabel.ForeColor = Color.White;
            statusLabel.SetBounds(16, 120, 390, 24);

            this.Controls.Add(titleLabel);
            this.Controls.Add(statusLabel);

            updateTimer = new System.Windows.Forms.Timer();
            updateTimer.Interval = 50;
            updateTimer.Tick += delegate
            {
                statusLabel.Text = m_Status;
                if (m_CloseRequested)
                {
                    updateTimer.Stop();
                    Close();
                }
            };
            updateTimer.Start();
        }

        internal static void ShowSplashScreen()
        {
            if (m_Thread != null)
            {
                return;
            }
            ManualResetEvent shown = new ManualResetEvent(false);
            m_Thread = new Thread(delegate ()
            {
                SplashScreen splash = new SplashScreen();
                splash.Shown += delegate { shown.Set(); };
                Application.Run(splash);
            });
            m_Thread.IsBackground = true;
            m_Thread.SetApartmentState(ApartmentState.STA);
            m_Thread.Start();
            // 窗口系统先在启动画面的线程上初始化完，主线程再创建窗口
            shown.WaitOne(5000);
        }

        /// <summary>
        /// 可以从任何线程调用
        /// </summary>
        internal static void SetStatus(string status)
        {
            m_Status = status;
        }

        internal static void CloseSplashScreen()
        {
            m_CloseRequested = true;
        }
    }
}
