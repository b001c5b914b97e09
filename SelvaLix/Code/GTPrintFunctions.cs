/*
 * Prints a bitmap on a GT printer in horizontal bands of up to 600 rows. GTPrint sets the platen
 * width and height from the platen size and scales them by the print resolution to get pixel
 * counts. It then opens the printer and draws each band into a reused white temporary bitmap. Each
 * band's 24bpp pixels are copied to a byte buffer and sent with ProcessImage at the band's row
 * offset, and the printer is closed at the end. An unknown platen size returns false before the
 * printer is opened; a failed open or a null image throws.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using SelvaLix.Printers.GT3;

namespace SelvaLix.Code
{
	public class GTPrintFunctions
	{
		static public bool GTPrint(string szPrinter, GTOPTION Option, System.Drawing.RectangleF rcImage, Bitmap bmpImage)
		{
			int lineCopySize				= 600;
			int printResolution				= Option.byResolution == 0 ? 600 : 1200; //600 or 1200
			Size					szPlaten = new Size();
			switch(Option.byPlatenSize)
			{
				case 3: //13x19"
				{
					szPlaten.Width			= 16;//Ink Discharged Unit Width[uinch]
					szPlaten.Height			= 18;//Ink Discharged Unit Height[uinch]
					break;
				}
				case 0: //A3
				{
					szPlaten.Width			= 14;
					szPlaten.Height			= 16;
					break;
				}
				case 1: //small 13x19"
				{
					szPlaten.Width			= 10;
					szPlaten.Height			= 12;
					break;
				}
				case 2: //A4
				{
					szPlaten.Width			= 7;
					szPlaten.Height			= 8;
					break;
				}
				default:
					return false;
			}

			// rcImage is scaled by printResolution/200 with integer division, so 600 gives 3 and
			// 1200 gives 6.
			Rectangle rcPrint				= Rectangle_Gauge(rcImage, printResolution/200); //Image Region from origin to make discharge
			// The band spans the whole platen width. At 600 dpi on A3 it is 14*600 = 8400 pixels
			// wide and 600 rows high, so the buffer below holds 8400*600*3 bytes.
			Rectangle rcTemp				= new Rectangle(0, 0, szPlaten.Width * printResolution, lineCopySize);//Unit region to make discharge

			IntPtr hPrinter					= IntPtr.Zero;
			int iRet = GTApi.OpenPrinter(ref hPrinter, szPrinter, Option);
			if(iRet < 0) {
				throw new Exception(SelvaLix.Properties.Resource.ErrConnectPrinter + " (A:" + iRet.ToString() + ") ");
			}

			Bitmap tempMap					= new Bitmap(rcTemp.Width, rcTemp.Height);
			tempMap.SetResolution(printResolution,printResolution);
			Graphics tempGraphics			= Graphics.FromImage(tempMap);
			tempGraphics.InterpolationMode	= InterpolationMode.NearestNeighbor;	//Force pixel width

			byte[] abyDischargeArray		= new byte[rcTemp.Width * rcTemp.Height * 3];

			// The draw target starts at Y 0 because each band is its own bitmap whose row 0 is
			// image row iStart.
			Rectangle rcDrawTarget			= new Rectangle(rcPrint.Left, 0, rcPrint.Width, rcPrint.Height);
			// A negative top moves the draw target up by that amount, so image rows above the
			// platen fall outside the band, and printing starts at row 0.
			if(rcPrint.Top < 0) { //when image out of region bound
				rcDrawTarget.Offset(0, rcPrint.Top);
				rcPrint.Offset(0, -rcPrint.Top);
			}
			// Clamps the bottom to the platen height. On A3 at 600 dpi that is 9600 rows, so
			// Height becomes 9600 - Top.
			if(rcPrint.Bottom > szPlaten.Height * printResolution - 1) {	//when image out of region bound
				rcPrint.Height					= szPlaten.Height * printResolution - 1 - rcPrint.Top + 1;
			}

			// Checked after the printer is opened, so the handle and the GDI objects are released
			// before throwing.
			if(bmpImage == null) {	//when file is not exist
				tempGraphics.Dispose();
				GTApi.ClosePrinter(hPrinter);
				tempMap.Dispose();
				throw new ArgumentNullException();
			}

			for(int iStart = rcPrint.Top; iStart < rcPrint.Bottom; iStart += lineCopySize)
			{
				if(bmpImage != null) {
					tempGraphics.Clear(Color.White);
					tempGraphics.DrawImage(bmpImage, rcDrawTarget);
					// Moves the image up one band so the next draw puts the following rows at row
					// 0. This uses the full band height, before any shrink below.
					rcDrawTarget.Offset(0, -rcTemp.Height);
				}
				// Shrinks the last band to the rows that remain. For rows 0 to 1500, the bands
				// start at 0, 600 and 1200, and the last one is 300 rows high.
				if(iStart + lineCopySize > rcPrint.Bottom)
				{
					rcTemp.Height					= rcPrint.Bottom - iStart;
				}

				BitmapData bmpData			= tempMap.LockBits(rcTemp, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
				Marshal.Copy(bmpData.Scan0, abyDischargeArray, 0, rcTemp.Width*rcTemp.Height*3);
				tempMap.UnlockBits(bmpData);

				GTApi.ProcessImage(hPrinter, rcTemp.Size, abyDischargeArray, iStart);
			}
			tempGraphics.Dispose();
			GTApi.ClosePrinter(hPrinter);

			tempMap.Dispose();

			return true;
		}

		/// <summary>
		/// Calculation of true resolution
		/// </summary>
		static public Rectangle Rectangle_Gauge(RectangleF rc, int gauge)
		{
			// Each value is scaled and then rounded. (10.4, 0, 100.2, 50) with gauge 3 gives (31,
			// 0, 301, 150).
			rc.X			*= gauge;
			rc.Y			*= gauge;
			rc.Width		*= gauge;
			rc.Height		*= gauge;
			return Rectangle.Round(rc);
		}
	}
}
