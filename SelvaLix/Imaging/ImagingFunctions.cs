using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace SelvaLix.Imaging
{
	public static class ImagingFunctions
	{
		/// <summary>
		/// The histogram of the part of roi that lies in the image, with its statistics.
		/// </summary>
		public static RGBHistogram GetImageHistogram(Rectangle roi, Bitmap bmp)
		{
			RGBHistogram hist = new RGBHistogram();
			roi.Intersect(new Rectangle(0, 0, bmp.Width, bmp.Height));
			if (roi.Width > 0 && roi.Height > 0)
			{
				BitmapData data = bmp.LockBits(roi, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
				byte[] row = new byte[roi.Width * 3];
				for (int y = 0; y < roi.Height; y++)
				{
					Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
					for (int x = 0; x < row.Length; x += 3)
					{
						hist.V[Math.Max(row[x], Math.Max(row[x + 1], row[x + 2]))]++;
					}
				}
				bmp.UnlockBits(data);
			}
			hist.FinalizeStats();
			return hist;
		}

		/// <summary>
		/// Adds the counts of src to dst; with finalizeStats dst's statistics are worked out anew.
		/// </summary>
		public static void SumHistograms(RGBHistogram dst, RGBHistogram src, bool finalizeStats)
		{
			for (int i = 0; i < dst.V.Length; i++)
			{
				dst.V[i] += src.V[i];
			}
			if (finalizeStats)
			{
				dst.FinalizeStats();
			}
		}
	}
}
