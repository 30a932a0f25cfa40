using System.Drawing;
using System.Resources;

namespace QuataLia.AdPlayListEditor.Properties
{
    /// <summary>
    /// 程序的资源：图标图片（Transfer_Mode_NN等通过ResourceManager按名称取得）和内嵌的程序集
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("QuataLia.AdPlayListEditor.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap Interval_Icon
        {
            get { return (Bitmap)ResourceManager.GetObject("Interval_Icon"); }
        }

        internal static Bitmap mode100_horizontal
        {
            get { return (Bitmap)ResourceManager.GetObject("mode100_horizontal"); }
        }

        internal static Bitmap mode101_horizontal
        {
            get { return (Bitmap)ResourceManager.GetObject("mode101_horizontal"); }
        }

        internal static Bitmap mode102_horizontal
        {
            get { return (Bitmap)ResourceManager.GetObject("mode102_horizontal"); }
        }

        internal static Bitmap mode200_vertical
        {
            get { return (Bitmap)ResourceManager.GetObject("mode200_vertical"); }
        }

        internal static Bitmap mode201_vertical
        {
            get { return (Bitmap)ResourceManager.GetObject("mode201_vertical"); }
        }

        internal static Bitmap mode202_vertical
        {
            get { return (Bitmap)ResourceManager.GetObject("mode202_vertical"); }
        }

        internal static byte[] QuataLia_Utilities
        {
            get { return (byte[])ResourceManager.GetObject("QuataLia_Utilities"); }
        }

        internal static byte[] antlr_runtime
        {
            get { return (byte[])ResourceManager.GetObject("antlr_runtime"); }
        }

        internal static byte[] DevExpress_Data_v10_1
        {
            get { return (byte[])ResourceManager.GetObject("DevExpress_Data_v10_1"); }
        }

        internal static byte[] DevExpress_Utils_v10_1
        {
            get { return (byte[])ResourceManager.GetObject("DevExpress_Utils_v10_1"); }
        }

        internal static byte[] DevExpress_XtraEditors_v10_1
        {
            get { return (byte[])ResourceManager.GetObject("DevExpress_XtraEditors_v10_1"); }
        }

        internal static byte[] DevExpress_XtraGrid_v10_1
        {
            get { return (byte[])ResourceManager.GetObject("DevExpress_XtraGrid_v10_1"); }
        }
    }
}
