// Stand-in for OpenCvSharp 2.x: the image loading, scaling and saving that the editor uses
// (Cv.LoadImage, Cv.CreateImage, Cv.Resize, Cv.ReleaseImage, IplImage, CvSize), done with
// System.Drawing. Files are opened through streams so that Mono's MONO_IOMAP applies.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace OpenCvSharp
{
    public enum BitDepth
    {
        U8 = 8
    }

    public struct CvSize
    {
        public int Width;
        public int Height;

        public CvSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }

    public class IplImage : IDisposable
    {
        internal Bitmap Bitmap;

        internal IplImage(Bitmap bitmap, int channels)
        {
            Bitmap = bitmap;
            ElemChannels = channels;
        }

        public int Width
        {
            get { return Bitmap.Width; }
        }

        public int Height
        {
            get { return Bitmap.Height; }
        }

        public BitDepth Depth
        {
            get { return BitDepth.U8; }
        }

        public int ElemChannels { get; private set; }

        /// <summary>Saves in the format that the file's extension names (JPEG by default).</summary>
        public void SaveImage(string fileName)
        {
            ImageFormat format;
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".png":
                    format = ImageFormat.Png;
                    break;
                case ".bmp":
                    format = ImageFormat.Bmp;
                    break;
                default:
                    format = ImageFormat.Jpeg;
                    break;
            }
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                Bitmap.Save(stream, format);
            }
        }

        public void Dispose()
        {
            if (Bitmap != null)
            {
                Bitmap.Dispose();
                Bitmap = null;
            }
        }
    }

    public static class Cv
    {
        public static IplImage LoadImage(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            using (Image image = Image.FromStream(stream))
            {
                int channels = Image.IsAlphaPixelFormat(image.PixelFormat) ? 4 : 3;
                return new IplImage(new Bitmap(image), channels);
            }
        }

        public static IplImage CreateImage(CvSize size, BitDepth depth, int channels)
        {
            PixelFormat format = channels == 4 ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb;
            return new IplImage(new Bitmap(size.Width, size.Height, format), channels);
        }

        /// <summary>Scales src into the whole of dst.</summary>
        public static void Resize(IplImage src, IplImage dst)
        {
            using (Graphics g = Graphics.FromImage(dst.Bitmap))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(src.Bitmap, 0, 0, dst.Width, dst.Height);
            }
        }

        public static void ReleaseImage(IplImage image)
        {
            if (image != null)
            {
                image.Dispose();
            }
        }
    }
}
