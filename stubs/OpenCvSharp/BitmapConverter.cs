// Stand-in for OpenCvSharp.Extensions.BitmapConverter (the OpenCvSharp4.Extensions package is not
// served here): the members the program calls, copying the pixels between GDI+ and OpenCV.
using System.Drawing;
using System.Drawing.Imaging;
using OpenCvSharp;

namespace OpenCvSharp.Extensions
{
	public static class BitmapConverter
	{
		/// <summary>
		/// 32 bpp images give BGRA (CV_8UC4), all others BGR (CV_8UC3).
		/// </summary>
		public static Mat ToMat(this Bitmap src)
		{
			bool alpha = Image.GetPixelFormatSize(src.PixelFormat) == 32;
			Mat dst = new Mat(src.Height, src.Width, alpha ? MatType.CV_8UC4 : MatType.CV_8UC3);
			BitmapData bd = src.LockBits(new Rectangle(0, 0, src.Width, src.Height), ImageLockMode.ReadOnly, alpha ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb);
			Copy(bd, dst, true);
			src.UnlockBits(bd);
			return dst;
		}

		/// <summary>
		/// BGRA gives a 32 bpp ARGB bitmap; gray and BGR give 24 bpp RGB.
		/// </summary>
		public static Bitmap ToBitmap(this Mat src)
		{
			Mat bgr = src.Channels() == 1 ? src.CvtColor(ColorConversionCodes.GRAY2BGR) : src;
			Bitmap dst = new Bitmap(src.Width, src.Height, bgr.Channels() == 4 ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb);
			BitmapData bd = dst.LockBits(new Rectangle(0, 0, dst.Width, dst.Height), ImageLockMode.WriteOnly, dst.PixelFormat);
			Copy(bd, bgr, false);
			dst.UnlockBits(bd);
			if (bgr != src)
			{
				bgr.Dispose();
			}
			return dst;
		}

		private static unsafe void Copy(BitmapData bd, Mat mat, bool toMat)
		{
			long row = (long)mat.Width * mat.ElemSize();
			int height = mat.Height;
			for (int y = 0; y < height; y++)
			{
				byte* b = (byte*)bd.Scan0 + (long)y * bd.Stride;
				byte* m = (byte*)mat.Ptr(y);
				if (toMat)
				{
					System.Buffer.MemoryCopy(b, m, row, row);
				}
				else
				{
					System.Buffer.MemoryCopy(m, b, row, row);
				}
			}
		}
	}
}
