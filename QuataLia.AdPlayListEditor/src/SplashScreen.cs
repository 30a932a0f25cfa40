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
        private static SplashScreen m_Splash;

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
            if (m_Thread != null || m_Splash != null)
            {
                return;
            }
            // Mono的Windows Forms把所有异步完成消息都交给第一个创建控件的线程上的一个控件；
            // 启动画面的线程结束后这些消息就不再被处理，所以在Mono上启动画面留在调用线程上
            if (Type.GetType("Mono.Runtime") != null)
            {
                m_Splash = new SplashScreen();
                m_Splash.Show();
                Application.DoEvents();
                return;
            }
            m_Thread = new Thread(delegate () { Application.Run(new SplashScreen()); });
            m_Thread.IsBackground = true;
            m_Thread.SetApartmentState(ApartmentState.STA);
            m_Thread.Start();
        }

        /// <summary>
        /// 可以从任何线程调用
        /// </summary>
        internal static void SetStatus(string status)
        {
            m_Status = status;
            if (m_Splash != null && !m_Splash.InvokeRequired && !m_Splash.IsDisposed)
            {
                m_Splash.statusLabel.Text = status;
                m_Splash.statusLabel.Refresh();
            }
        }

        internal static void CloseSplashScreen()
        {
            m_CloseRequested = true;
        }
    }
}
