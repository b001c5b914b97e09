// Stand-in for DSLab's sample grabber callback, its event arguments and its DirectShow exception.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DSLab
{
	public delegate void CxSampleGrabberEventHandler(object sender, CxSampleGrabberEventArgs e);

	/// <summary>
	/// Copies each buffer it is handed and raises Notify while enabled.
	/// </summary>
	public class CxSampleGrabberCB : ISampleGrabberCB
	{
		public bool Enable { get; set; }
		public event CxSampleGrabberEventHandler Notify;

		public int BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen)
		{
			var notify = Notify;
			if (Enable && notify != null)
			{
				byte[] data = new byte[BufferLen];
				Marshal.Copy(pBuffer, data, 0, BufferLen);
				notify(this, new CxSampleGrabberEventArgs(SampleTime, data));
			}
			return 0;
		}
	}

	public class CxSampleGrabberEventArgs : EventArgs
	{
		public CxSampleGrabberEventArgs(double sampleTime, byte[] buffer)
		{
			SampleTime = sampleTime;
			Buffer = buffer;
		}

		public double SampleTime { get; }
		public byte[] Buffer { get; }

		/// <summary>
		/// Turns the bottom-up 24-bit DIB (rows padded to 4 bytes) into a top-down Bitmap.
		/// </summary>
		public Bitmap ToImage(VIDEOINFOHEADER vih)
		{
			int width = vih.bmiHeader.biWidth, height = vih.bmiHeader.biHeight;
			int stride = (width * 3 + 3) & ~3;
			Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
			BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
			for (int y = 0; y < height; y++)
				Marshal.Copy(Buffer, (height - 1 - y) * stride, data.Scan0 + y * data.Stride, width * 3);
			bmp.UnlockBits(data);
			return bmp;
		}
	}

	public class CxDSException : Exception
	{
		public CxDSException(HRESULT hr) : base("DirectShow error 0x" + ((int)hr).ToString("X8") + ".")
		{
			HResult = (int)hr;
		}
	}
}
