// Stand-in for the USB camera behind DirectShow (a See3CAM CU130 on a capture pin and a still pin),
// with the graph, graph builder and sample grabbers that AlroNor.CaptureDevice builds around it.
// Each frame is the current content of the image file named by ACCULINE_CAMERA_IMAGE, read again for
// each frame and handed to the grabber callback as a bottom-up BGR24 DIB; the camera is unplugged
// while that file does not exist.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace DSLab
{
	/// <summary>
	/// The camera's source filter; each moniker binding gives a new one, so the camera properties
	/// are kept for the device.
	/// </summary>
	public class StandInCamera : IBaseFilter, IAMVideoControl, IAMCameraControl
	{
		public const string Name = "See3CAM_CU130";
		public const string Moniker = @"@device:pnp:\\?\usb#vid_2560&pid_c1d0&mi_00#6&1a2b3c4d&0&0000#{65e8773d-8f56-11d0-a3b9-00a0c9223196}\global";
		const int E_PROP_ID_UNSUPPORTED = unchecked((int)0x80070490);

		static readonly Dictionary<CameraControlProperty, int[]> properties = new Dictionary<CameraControlProperty, int[]> {
			{ CameraControlProperty.Exposure, new[] { -6, (int)CameraControlFlags.Auto } },
			{ CameraControlProperty.Focus, new[] { 0, (int)CameraControlFlags.Auto } },
		};

		public readonly StandInPin[] Pins = {
			new StandInPin("Capture", new Guid("{fb6c4281-0353-11d1-905f-0000c0cc16ba}")),
			new StandInPin("Still", new Guid("{fb6c428a-0353-11d1-905f-0000c0cc16ba}")),
		};

		static string ImagePath { get { return Environment.GetEnvironmentVariable("ACCULINE_CAMERA_IMAGE"); } }

		public static bool Present { get { return File.Exists(ImagePath); } }

		static Bitmap Load()
		{
			return new Bitmap(new MemoryStream(File.ReadAllBytes(ImagePath)));
		}

		public static Size ImageSize()
		{
			using (Bitmap img = Load())
				return img.Size;
		}

		/// <summary>
		/// The image file as a bottom-up BGR24 DIB (rows padded to 4 bytes) of the given size,
		/// scaled if the file has another size.
		/// </summary>
		public static byte[] ReadFrame(Size size)
		{
			Bitmap img = Load();
			if (img.Size != size) {
				Bitmap scaled = new Bitmap(img, size);
				img.Dispose();
				img = scaled;
			}
			int stride = (size.Width * 3 + 3) & ~3;
			byte[] dib = new byte[stride * size.Height];
			using (img) {
				BitmapData data = img.LockBits(new Rectangle(Point.Empty, size), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
				for (int y = 0; y < size.Height; y++)
					Marshal.Copy(data.Scan0 + (size.Height - 1 - y) * data.Stride, dib, y * stride, size.Width * 3);
				img.UnlockBits(data);
			}
			return dib;
		}

		/// <summary>
		/// Only the still pin can be triggered.
		/// </summary>
		public int GetCaps(IPin pPin, out VideoControlFlags pCapsFlags)
		{
			pCapsFlags = pPin == Pins[1] ? VideoControlFlags.ExternalTriggerEnable | VideoControlFlags.TriggerEnable : 0;
			return 0;
		}

		/// <summary>
		/// A trigger sends one picture down the pin.
		/// </summary>
		public int SetMode(IPin pPin, VideoControlFlags Mode)
		{
			if ((Mode & VideoControlFlags.TriggerEnable) != 0)
				((StandInPin)pPin).Push();
			return 0;
		}

		public int Set(CameraControlProperty Property, int lValue, int Flags)
		{
			lock (properties) {
				if (!properties.ContainsKey(Property)) return E_PROP_ID_UNSUPPORTED;
				properties[Property] = new[] { lValue, Flags };
			}
			return 0;
		}

		public int Get(CameraControlProperty Property, ref int lValue, ref int Flags)
		{
			lock (properties) {
				if (!properties.TryGetValue(Property, out int[] v)) return E_PROP_ID_UNSUPPORTED;
				lValue = v[0];
				Flags = v[1];
			}
			return 0;
		}
	}

	/// <summary>
	/// An output pin that answers its category and pushes pictures into the grabber it is
	/// connected to.
	/// </summary>
	public class StandInPin : IPin, IKsPropertySet
	{
		public StandInPin(string name, Guid category)
		{
			Name = name;
			Category = category;
		}

		public string Name { get; }
		public Guid Category { get; }
		public CxFormatInfo Format { get; set; }
		public StandInGrabber Grabber { get; set; }

		public int Get(Guid guidPropSet, int dwPropID, IntPtr pInstanceData, int cbInstanceData, IntPtr pPropData, int cbPropData, out int pcbReturned)
		{
			Marshal.StructureToPtr(Category, pPropData, false);
			pcbReturned = Marshal.SizeOf(typeof(Guid));
			return 0;
		}

		public void Push()
		{
			if (Grabber != null)
				Grabber.Deliver(StandInCamera.ReadFrame(new Size(Grabber.Header.bmiHeader.biWidth, Grabber.Header.bmiHeader.biHeight)));
		}
	}

	public class StandInGrabber : IBaseFilter, ISampleGrabber
	{
		const int VFW_E_NOT_CONNECTED = unchecked((int)0x80040209);
		ISampleGrabberCB callback;
		bool connected;
		public VIDEOINFOHEADER Header;

		public int SetOneShot(bool OneShot) { return 0; }
		public int SetMediaType(AM_MEDIA_TYPE pType) { return 0; }
		public int SetBufferSamples(bool BufferThem) { return 0; }

		public int SetCallback(ISampleGrabberCB pCallback, int WhichMethodToCallback)
		{
			callback = pCallback;
			return 0;
		}

		public int GetConnectedMediaType(AM_MEDIA_TYPE pType)
		{
			return connected ? 0 : VFW_E_NOT_CONNECTED;
		}

		public void Connect(Size size)
		{
			Header.bmiHeader = new BITMAPINFOHEADER { biWidth = size.Width, biHeight = size.Height, biBitCount = 24 };
			connected = true;
		}

		public void Deliver(byte[] dib)
		{
			GCHandle pin = GCHandle.Alloc(dib, GCHandleType.Pinned);
			try {
				if (callback != null)
					callback.BufferCB(DateTime.Now.TimeOfDay.TotalSeconds, pin.AddrOfPinnedObject(), dib.Length);
			} finally {
				pin.Free();
			}
		}
	}

	public class StandInBuilder : ICaptureGraphBuilder2
	{
		public int SetFiltergraph(IGraphBuilder pfg) { return 0; }

		/// <summary>
		/// Connects the source's pin of the category to the grabber, in the format set on the pin.
		/// </summary>
		public int RenderStream(IntPtr pCategory, IntPtr pType, object pSource, IBaseFilter pfCompressor, IBaseFilter pfRenderer)
		{
			Guid category = Marshal.PtrToStructure<Guid>(pCategory);
			StandInPin pin = ((StandInCamera)pSource).Pins.FirstOrDefault(p => p.Category == category);
			StandInGrabber grabber = pfRenderer as StandInGrabber;
			if (pin == null || grabber == null) return (int)HRESULT.E_FAIL;
			pin.Grabber = grabber;
			grabber.Connect(pin.Format != null ? pin.Format.VideoSize : StandInCamera.ImageSize());
			return 0;
		}
	}

	/// <summary>
	/// State 0 stopped, 1 paused, 2 running; while running, the capture pin sends about ten
	/// pictures a second.
	/// </summary>
	public class StandInGraph : IGraphBuilder, IMediaControl, IMediaEventEx
	{
		const int E_ABORT = unchecked((int)0x80004004);
		public readonly List<IBaseFilter> Filters = new List<IBaseFilter>();
		volatile int state;
		volatile bool lost;

		public int AddFilter(IBaseFilter pFilter, string pName)
		{
			Filters.Add(pFilter);
			return 0;
		}

		public int Run()
		{
			if (state != 2) {
				state = 2;
				new Thread(Pump) { IsBackground = true }.Start();
			}
			return 0;
		}

		public int Pause() { state = 1; return 0; }
		public int Stop() { state = 0; return 0; }

		public int GetState(int msTimeout, out int pfs)
		{
			pfs = state;
			return 0;
		}

		void Pump()
		{
			StandInPin pin = Filters.OfType<StandInCamera>().First().Pins[0];
			while (state == 2) {
				try {
					pin.Push();
				} catch (Exception) {
					// A file being rewritten gives no picture this time; a missing file is an unplug.
					if (!StandInCamera.Present) {
						lost = true;
						state = 0;
					}
				}
				Thread.Sleep(100);
			}
		}

		public int GetEvent(out EventCode lEventCode, out IntPtr lParam1, out IntPtr lParam2, int msTimeout)
		{
			lEventCode = EventCode.DeviceLost;
			lParam1 = lParam2 = IntPtr.Zero;
			if (lost) {
				lost = false;
				return 0;
			}
			Thread.Sleep(Math.Max(msTimeout, 1));
			return E_ABORT;
		}

		public int FreeEventParams(EventCode lEvCode, IntPtr lParam1, IntPtr lParam2) { return 0; }
	}
}
