using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace SelvaLix.Printers.GT3
{
	/// <summary>
	/// Field order and Pack=1 must match the native option struct byte for byte; reordering,
	/// inserting or resizing a field shifts everything after it.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct GTOPTION
	{
		public const int FileNameLen = 260;
		public const int JobNameLen = 64;
		public const int JobCommentLen = 31;
		/// <summary>
		/// ByValTStr pads or truncates to a fixed buffer, so a name longer than the buffer is cut
		/// off when marshalled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=FileNameLen)]
		public string szFileName;	// TIFF Image File
		public int uiCopies;		// Copies
		public byte byMachineMode;	// 0:Normal, 1:Proof, 2:Pinpoint, 3:Magic
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=JobCommentLen)]
		public string szJobComment;	// Job Comment
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=JobNameLen)]
		public string szJobName;	// Job Name
		public byte byPlatenSize;	// 0 : A3, 1 : 13"x19", 2 : A4
		public byte byResolution;	// 0 : 300dpi, 1 : 600dpi
		public byte byInk;			// 0 : Soft, 1 : Normal, 2 : Strong
		public byte byInkVolume;	// 0 - 10
		public byte byHighlight;	// 0 - 10
		public byte byMask;			// 0 - 10
		public bool bBlackInk;		// Use Black Ink
		public bool bCMYGray;		// Use CMY instead of Gray
		public bool bMultiple;
		public bool bTransColor;
		public int colorTrans;		// Transparency color if bTransColor is true
		public byte byTolerance;	// 0 - 99 Transparency color tolerance if bTransColor is true
		public byte byChoke;		// 0 : Not Use, 1 : 0.5-3.0 mm, 2 : Minimum Gamut Module, 3 : Minimum Gamut Module With Mask, 4 : Last line, 5 : maximum line
		public bool bPause;			// Pause for change ink cartridge

		public byte bySaturation;	// 0 - 10
		public byte byContrast;		// 0 - 10
		public byte byTransLayer;	// 0 : _Black, 1 : _Trans, 2 : _Old_Trans
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=FileNameLen)]
		public string szTransFile;	// _Trans File Name
		public bool bUniPrint;		// 0 : Multi, 1 : One Way

		// Reserved
		public bool bReserved;
		public byte byBrightness;	// 0 - 10

		/// <summary>
		/// C# structs cannot declare a parameterless constructor, so the unused argument only
		/// selects this set of defaults.
		/// </summary>
		public GTOPTION(int dummy)
		{
			szFileName = "";
			uiCopies = 1;
			byMachineMode = 2;
			szJobComment = "";
			szJobName = "";
			byPlatenSize = 0;
			byResolution = 1;
			byInk = 2;
			byInkVolume = 10;
			byHighlight = 5;
			byMask = 3;
			bBlackInk = true;
			bCMYGray = true;
			bMultiple = false;
			bTransColor = false;
			colorTrans = 0xffffff;

			byTolerance = 30;//Default Tolerance Value
			byChoke = 2;//Default Choke Option Value
			bPause = false;//Default Pause if ink is empty value

			bySaturation = 5;
			byContrast = 5;
			byTransLayer = 0; // 0:_Black, 1:_Trans, 2:Old_Trans
			szTransFile = "";
			bUniPrint = false;

			// Reserved Optional Parameter
			bReserved = false;//Default setting value
			byBrightness = 0;//Default setting value
			
		}
	};

	/// <summary>
	/// Filled by the native extract call, so the layout must match the native job data struct
	/// exactly, as for GTOPTION.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential,Pack=1)]
	public struct GTDATA
	{
		public const int FileNameLen = 260;
		public const int JobNameLen = 64;
		public const int JobCommentLen = 31;
		public const int PlatenSizeLen = 8;
		public const int DateTimeLen = 20;
		public byte byMachineMode;	// 0:Normal, 1:Proof, 2:Pinpoint, 3:Magic
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=DateTimeLen)]
		public string szDateTime;	// Date & Time yyyy:mm:dd hh:mm:ss
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=JobCommentLen)]
		public string szJobComment;	// Job Comment
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=JobNameLen)]
		public string szJobName;	// Job Name
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=PlatenSizeLen)]
		public string szPlatenSize;	// A3, A4, 13x19
		public byte byResolution;	// 0 : 300dpi, 1 : 600dpi
		public byte byInk;			// 0 : Soft, 1 : Normal, 2 : Strong
		public byte byInkVolume;	// 0 - 10
		public byte byHighlight;	// 0 - 10
		public byte byMask;			// 0 - 10
		public byte byTime;			// Time Parameter
		public int iWhiteness;		// Whiteness
		public bool bBlackInk;		// Use Black Ink
		public bool bCMYGray;		// Use CMY instead of Gray
		public bool bMultiple;
		public bool bTransColor;
		public int colorTrans;		// Transparency color if bTransColor is true
		public byte byTolerance;	// 0 - 99
		public byte byChoke;		// 0 : Not Use, 1 : 0.5-3.0 mm, 2 : Minimum Gamut Module, 3 : Minimum Gamut Module With Mask, 4 : Last line, 5 : maximum line
		public bool bPause;			// Pause for change ink cartridge

		// Reserved
		public byte bySaturation;	// 0 - 10
		public byte byBrightness;	// 0 - 10
		public byte byContrast;		// 0 - 10
		public bool bUniPrint;		// 0 : Multi, 1 : One Way

		public int iInkColor;		// Color Ink Comsumption
		public int iInkWhite;		// White Ink Consumption
		public int iCopies;			// Copies

		public GTDATA(int dummy)
		{
			byMachineMode = 0;
			szDateTime = "";
			szJobComment = "";
			szJobName = "";
			szPlatenSize = "";
			byResolution = 0;
			byInk = 0;
			byInkVolume = 0;
			byHighlight = 0;
			byMask = 0;
			byTime = 0;
			iWhiteness = 0;
			bBlackInk = false;
			bCMYGray = false;
			bMultiple = false;
			bTransColor = false;
			colorTrans = 0;
			byTolerance = 0;
			byChoke = 0;
			bPause = false;

			// Reserved
			bySaturation = 0;
			byBrightness = 0;
			byContrast = 0;
			bUniPrint = false;

			iInkColor = 0;
			iInkWhite = 0;
			iCopies = 0;
		}
	};

	public class GTApi
	{
		/// <summary>
		/// The enumeration passes each name to this callback; the delegate must stay referenced
		/// until the native call returns.
		/// </summary>
		public delegate bool EnumDelegate([MarshalAs(UnmanagedType.LPTStr)] string szItem);

		[DllImport("GT3Api.dll",EntryPoint="GT3CheckStatus")]
		static extern int _CheckStatus();
		/// <summary>
		/// Any exception from the native call, such as the library not being found, is reported as
		/// -2001 instead of being thrown.
		/// </summary>
		public static int CheckStatus()
		{
			int iReturn;
			try {
				iReturn = _CheckStatus();
			} catch {
				iReturn = -2001;
			}
			return iReturn;
		}
		
		[DllImport("GT3Api.dll",EntryPoint="GT3EnumFonts")]
		public static extern int EnumFonts(EnumDelegate EnumFontProc);

		[DllImport("GT3Api.dll",EntryPoint="GT3EnumPrinters")]
		public static extern int EnumPrinters(EnumDelegate EnumPrinterProc);

		[DllImport("GT3Api.dll",EntryPoint="GT3ConfigOption")]
		public static extern int ConfigOption(IntPtr hHandle,ref GTOPTION Option);

		[DllImport("GT3Api.dll",EntryPoint="GT3CheckOption")]
		public static extern int CheckOption(GTOPTION Option);

		[DllImport("GT3Api.dll",EntryPoint="GT3OpenPrinter", CharSet=CharSet.Unicode)]
		public static extern int OpenPrinter(ref IntPtr hHandle,string szPrinter,GTOPTION Option);

		[DllImport("GT3Api.dll",EntryPoint="GT3ClosePrinter")]
		public static extern int ClosePrinter(IntPtr hHandle);

		[DllImport("GT3Api.dll",EntryPoint="GT3ProcessImage")]
		public static extern int ProcessImage(IntPtr hHandle,Size szBits,byte[] pBits,int iY);

		[DllImport("GT3Api.dll",EntryPoint="GT3ProcessImage_RGBA")]
		public static extern int ProcessImage_RGBA(IntPtr hHandle,Size szBits,byte[] pBits,int iY);

		[DllImport("GT3Api.dll",EntryPoint="GT3ProcessBitmap")]
		public static extern int ProcessBitmap(IntPtr hHandle,IntPtr hBitmap,int iY);

		[DllImport("GT3Api.dll",EntryPoint="GT3PrintBitmap", CharSet=CharSet.Unicode)]
		static extern int _PrintBitmap(string szPrinter, GTOPTION Option, Rectangle rcImage, IntPtr hBitmap);
		/// <summary>
		/// Converts width and height into inclusive right and bottom coordinates before the call,
		/// e.g. X=10, Width=100 gives 109.
		/// </summary>
		public static int PrintBitmap(string szPrinter, GTOPTION Option, Rectangle rcImage, Bitmap bitmap)
		{
			int iReturn;
			rcImage.Width += rcImage.X-1;
			rcImage.Height += rcImage.Y-1;
			// GetHbitmap creates a GDI handle that must be deleted, also when the print call throws.
			IntPtr hBitmap = IntPtr.Zero;
			try
			{
				hBitmap = bitmap.GetHbitmap();
				iReturn = _PrintBitmap(szPrinter,Option,rcImage,hBitmap);
			}
			catch
			{
				// Any exception becomes -1999, so callers only ever see an error code.
				iReturn = -1999;
			}
			finally
			{
				if (hBitmap != IntPtr.Zero)
					DeleteObject(hBitmap);
			}
			return iReturn;
		}
		
		[DllImport("GT3Api.dll", EntryPoint = "GT3PrintFile", CharSet = CharSet.Unicode)]
		static extern int _PrintFile(string szPrinter, GTOPTION Option, Rectangle rcImage, string szFile, bool bWhite);
		public static int PrintFile(string szPrinter, GTOPTION Option, Rectangle rcImage, string szFile)
		{
			return PrintFile(szPrinter, Option, rcImage, szFile, false);
		}
		public static int PrintFile(string szPrinter, GTOPTION Option, Rectangle rcImage, string szFile, bool bWhite)
		{
			int iReturn;
			// Same inclusive right/bottom conversion as PrintBitmap.
			rcImage.Width += rcImage.X-1;
			rcImage.Height += rcImage.Y-1;
			try
			{
				iReturn = _PrintFile(szPrinter,Option,rcImage,szFile, bWhite);
			}
			catch
			{
				iReturn = -1999;
			}
			return iReturn;
		}

		[DllImport("GT3Api.dll", EntryPoint = "GT3PrintData", CharSet = CharSet.Unicode)]
		public static extern int PrintData(string szPrinter, string szArpFile);

		[DllImport("GT3Api.dll",EntryPoint="GT3ExtractData", CharSet=CharSet.Unicode)]
		static extern int _ExtractData(string ArpFile, ref GTDATA Data, ref IntPtr hBitmap);
		/// <summary>
		/// bitmap is replaced only when the native call returns a handle; otherwise the caller's
		/// value is left unchanged.
		/// </summary>
		public static int ExtractData(string ArpFile, ref GTDATA Data, ref Bitmap bitmap)
		{
			IntPtr hBitmap = IntPtr.Zero;
			int iRet = _ExtractData(ArpFile,ref Data,ref hBitmap);
			if (hBitmap != IntPtr.Zero) {
				Bitmap bmp = Bitmap.FromHbitmap(hBitmap);
				Rectangle rc = new Rectangle(Point.Empty, bmp.Size);
				System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(rc,System.Drawing.Imaging.ImageLockMode.ReadOnly,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				// The pixels are locked as 32bpp ARGB whatever bmp's own format is, and copied out
				// of the locked memory, which UnlockBits releases.
				using (Bitmap locked = new Bitmap(bmpData.Width,bmpData.Height,bmpData.Stride,System.Drawing.Imaging.PixelFormat.Format32bppArgb, bmpData.Scan0))
					bitmap = locked.Clone(rc, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				bmp.UnlockBits(bmpData);
				bmp.Dispose();
				DeleteObject(hBitmap);
				// The preview is tagged as 150 dpi.
				bitmap.SetResolution(150,150);
			}
			return iRet;
		}

		[DllImport("GT3Api.dll",EntryPoint="GT3ResizeImage", CharSet=CharSet.Unicode)]
		public static extern int ResizeImage(Size szLimit, string szInFile, string szOutFile, ref Size pMillinche);

		[DllImport("GT3Api.dll",EntryPoint="GT3IsReadonly", CharSet=CharSet.Unicode)]
		public static extern int IsReadonly(string szFile);
		
		[DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);
	}
	
}
