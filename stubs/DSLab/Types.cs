// Stand-in for the DirectShow structures and enums as the DSLab wrapper declares them (values as
// in the Windows SDK): the names that the program uses.
using System;

namespace DSLab
{
	public class AM_MEDIA_TYPE
	{
		public Guid majortype;
		public Guid subtype;
		public Guid formattype;
	}

	/// <summary>
	/// Only the bitmap header part: frame width, height (positive for a bottom-up DIB) and bits
	/// per pixel.
	/// </summary>
	public struct VIDEOINFOHEADER
	{
		public BITMAPINFOHEADER bmiHeader;
	}

	public struct BITMAPINFOHEADER
	{
		public int biWidth;
		public int biHeight;
		public short biBitCount;
	}

	public enum PIN_DIRECTION { PINDIR_INPUT, PINDIR_OUTPUT }

	public enum EventCode { DeviceLost = 0x1F }

	[Flags]
	public enum VideoControlFlags { ExternalTriggerEnable = 0x4, TriggerEnable = 0x8 }

	public enum CameraControlProperty { Exposure = 4, Focus = 6 }

	[Flags]
	public enum CameraControlFlags { Auto = 0x1, Manual = 0x2 }

	public enum HRESULT { S_OK = 0, E_FAIL = unchecked((int)0x80004005) }
}
