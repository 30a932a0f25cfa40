using System;
using System.Runtime.InteropServices;

namespace QuataLia.SignWayBroadcast.SharedLib
{
    /// <summary>
    /// 向加载器窗口发送文本（WM_COPYDATA）
    /// </summary>
    public static class MessageSender
    {
        private const int WM_COPYDATA = 0x004A;

        [StructLayout(LayoutKind.Sequential)]
        private struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

        public static void SendMessage(int hWnd, string text)
        {
            IntPtr data = Marshal.StringToHGlobalUni(text);
            try
            {
                COPYDATASTRUCT cds = new COPYDATASTRUCT();
                cds.cbData = (text.Length + 1) * 2;
                cds.lpData = data;
                SendMessage(new IntPtr(hWnd), WM_COPYDATA, IntPtr.Zero, ref cds);
            }
            catch (Exception)
            {
                // 没有user32（非Windows系统）时不发送
            }
            finally
            {
                Marshal.FreeHGlobal(data);
            }
        }
    }
}
