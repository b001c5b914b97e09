using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using SelvaLix.Code;
using SelvaLix.Printers.GT3;
using SelvaLix.Types;

namespace SelvaLix.Printers
{
	/// <summary>
	/// Keeps the printer options and prints through the GT3 SDK.
	/// </summary>
	public class GTManager
	{
		private GTOPTION option = new GTOPTION(0);

		public PlatenSize GetPlatenSize()
		{
			return (PlatenSize)option.byPlatenSize;
		}

		/// <summary>
		/// Set from the Platen Size menu.
		/// </summary>
		public void SetPlatenSize(PlatenSize size)
		{
			option.byPlatenSize = (byte)size;
		}

		/// <summary>
		/// Whether the SDK takes the options with this platen size.
		/// </summary>
		public bool CheckPlatenEnable(PlatenSize size)
		{
			GTOPTION check = option;
			check.byPlatenSize = (byte)size;
			return GTApi.CheckOption(check) >= (int)ErrorCode.OK;
		}

		public PrintResolution GetResolution()
		{
			return (PrintResolution)option.byResolution;
		}

		public SelectInk GetSelectInk()
		{
			return (SelectInk)option.byInk;
		}

		/// <summary>
		/// The SDK's check of the options; below OK they cannot be printed with.
		/// </summary>
		public int CheckOption()
		{
			return GTApi.CheckOption(option);
		}

		/// <summary>
		/// The SDK's options dialog, owned by the window hWnd; the options keep what is chosen there.
		/// </summary>
		public int ConfigOption(IntPtr hWnd)
		{
			return GTApi.ConfigOption(hWnd, ref option);
		}

		/// <summary>
		/// Pixels per inch of the platen image: the program's 200 when the camera sends full stills
		/// over USB 3.0, half that over USB 2.0.
		/// </summary>
		public int GetCorrectedPpi(bool isUSB30)
		{
			return isUSB30 ? 200 : 100;
		}

		public bool CheckSupportCamera(string moniker)
		{
			return moniker.Contains(Common.devID_See3CAM_CU130) || moniker.Contains(Common.devID_Logicool_BRIO);
		}

		/// <summary>
		/// With isAlpha 1, white is the transparency colour, as transparent parts come out white in
		/// the bands. With whiteChanged, white pixels become 254 first, so they are printed.
		/// False when the platen size is one the print functions do not know.
		/// </summary>
		public bool Print(string printerName, byte isAlpha, Picture picture, bool whiteChanged)
		{
			GTOPTION printOption = option;
			printOption.bTransColor = (isAlpha == 1);
			Bitmap bitmap = (Bitmap)picture.Image;
			if (whiteChanged)
			{
				BitmapData data = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
				int[] pixels = new int[data.Width * data.Height];
				Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
				for (int i = 0; i < pixels.Length; i++)
				{
					if ((pixels[i] & 0xFFFFFF) == 0xFFFFFF) pixels[i] -= 0x010101;
				}
				Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
				bitmap.UnlockBits(data);
			}
			return GTPrintFunctions.GTPrint(printerName, printOption, picture.Rectangle, bitmap);
		}

		/// <summary>
		/// Prints chessboard.pbm (10 x 7 squares) from the program's folder with half-inch squares,
		/// centred on the platen as the calibration expects it (the rectangle in 1/200 inch, as for Print).
		/// </summary>
		public int PrintChessboard(string printerName)
		{
			string chessFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "chessboard.pbm");
			if (!File.Exists(chessFile))
			{
				return (int)ErrorCode.ERR_NOT_CHESSFILE;
			}
			// The platen's inches are in its name, e.g. SIZE_16_X_18.
			string[] inches = GetPlatenSize().ToString().Split('_');
			return GTApi.PrintFile(printerName, option, new Rectangle(int.Parse(inches[1]) * 100 - 500, int.Parse(inches[3]) * 100 - 350, 1000, 700), chessFile);
		}
	}
}
