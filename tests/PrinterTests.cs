/*
 * Checks printing through the job image that the print manager writes into a directory named by an
 * environment variable. Each test gets its own empty directory, a printer list and platen options,
 * and the constructor applies the options before any call. Draw builds a 20x10 picture, one colour
 * per half, placed by a rectangle in 1/200 inch units. Pixel opens the single written file, checks
 * the width of 4200 in its text header and reads three bytes per pixel after the line holding 255.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelvaLix;
using SelvaLix.Printers;
using SelvaLix.Types;
using Xunit;

namespace AccuLine.Tests
{
	public class PrinterTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test writes into its own random
		/// directory, which Dispose deletes with its contents.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		readonly GTManager manager = GTPrinters.GetGTManager();

		public PrinterTests()
		{
			Directory.CreateDirectory(dir);
			// An entry without a prefix is listed as GT3, and a Model:Name entry takes that model,
			// as the listing test shows.
			Environment.SetEnvironmentVariable("ACCULINE_PRINTERS", "Left,GTX4:Right,GTXpro:Pro");
			Environment.SetEnvironmentVariable("ACCULINE_PRINT_DIR", dir);
			// 7x8 platen at 600 dpi: the job is 4200 pixels wide, 3 to a unit of 1/200 inch.
			Environment.SetEnvironmentVariable("ACCULINE_PRINTER_OPTIONS", "platen=2,resolution=0");
			// Applies the options from the variables. A nonzero result fails the test before its
			// body runs.
			Assert.Equal(0, manager.ConfigOption(IntPtr.Zero));
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		static Picture Draw(Color left, Color right, Rectangle place)
		{
			Bitmap bitmap = new Bitmap(20, 10);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.FillRectangle(new SolidBrush(left), 0, 0, 10, 10);
				g.FillRectangle(new SolidBrush(right), 10, 0, 10, 10);
			}
			return new Picture(new PictureBox { Image = bitmap }) { Rectangle = place };
		}

		// The pixel of the one job image written.
		Color Pixel(int x, int y)
		{
			using (FileStream f = File.OpenRead(Directory.GetFiles(dir).Single()))
			{
				// 64 bytes cover the header, and its second token is the width.
				byte[] head = new byte[64];
				f.Read(head, 0, head.Length);
				string text = Encoding.ASCII.GetString(head);
				Assert.Equal(4200, int.Parse(text.Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries)[1]));
				// Pixel data starts after the text 255 and its newline. Row y begins y x 4200
				// pixels in, at 3 bytes each.
				f.Position = text.IndexOf("255\n") + 4 + ((long)y * 4200 + x) * 3;
				return Color.FromArgb(f.ReadByte(), f.ReadByte(), f.ReadByte());
			}
		}

		[Fact]
		public void PrintPutsTheBitmapWhereTheRectanglePlacesIt()
		{
			// At 3 pixels a unit, rectangle 40,30,20,10 covers x 120 to 180 and y 90 to 120. So x
			// 135 is red, x 165 is blue, and x 110 and y 85 are page white.
			Assert.True(manager.Print("Left", 1, Draw(Color.Red, Color.Blue, new Rectangle(40, 30, 20, 10)), false));
			Assert.Equal(Color.FromArgb(255, 0, 0), Pixel(135, 105));
			Assert.Equal(Color.FromArgb(0, 0, 255), Pixel(165, 105));
			Assert.Equal(Color.FromArgb(255, 255, 255), Pixel(110, 105));
			Assert.Equal(Color.FromArgb(255, 255, 255), Pixel(150, 85));
		}

		[Fact]
		public void WhiteOfTheBitmapIsPrintedAs254WhenAsked()
		{
			// With the flag set, the white half (x 0 to 30) comes out as 254 and the black half (x
			// 30 to 60) as 0. The page beyond, at x 70, stays 255.
			Assert.True(manager.Print("Left", 1, Draw(Color.White, Color.Black, new Rectangle(0, 0, 20, 10)), true));
			Assert.Equal(Color.FromArgb(254, 254, 254), Pixel(10, 10));
			Assert.Equal(Color.FromArgb(0, 0, 0), Pixel(40, 10));
			Assert.Equal(Color.FromArgb(255, 255, 255), Pixel(70, 10));
		}

		[Fact]
		public void PrintersAreListedByTheModelWhoseSdkAnswers()
		{
			var all = GTPrinters.GetPrinters(SelvaLix.Printers.GT3.GTApi.CheckStatus(), SelvaLix.Printers.GTX4.GTApi.CheckStatus(),
				SelvaLix.Printers.GTXpro.GTApi.CheckStatus(), SelvaLix.Printers.GTX6.GTApi.CheckStatus(), SelvaLix.Printers.GTX6SP.GTApi.CheckStatus());
			Assert.Equal(new[] { "Left", "Right", "Pro", "Search" }, all.Select(p => p.ToString()));
			Assert.Equal(new[] { PrinterType.GT3, PrinterType.GTX4, PrinterType.GTXpro, PrinterType.None }, all.Select(p => p.Type).ToArray());
			// The arguments follow the model order GT3, GTX4, GTXpro, GTX6, GTX6SP. With -2001 for
			// GT3 and GTXpro, their printers drop out and only Right and Search remain.
			Assert.Equal(new[] { "Right", "Search" }, GTPrinters.GetPrinters(-2001, 0, -2001, 0, 0).Select(p => p.Name));
			Assert.Equal((int)ErrorCode.OK, GTXproManager.ModelCheck("Pro"));
			Assert.Equal((int)ErrorCode.ERR_PRINTER_NOT_FOUND, GTXproManager.ModelCheck("Right"));
		}

		[Fact]
		public void ChessboardIsPrintedFromItsFile()
		{
			// Counting 300-pixel squares from 600,1350, a square is black when its column plus row
			// is even. 750,1500 is column 0, row 0; 3150,3300 is column 8, row 6.
			Assert.Equal((int)ErrorCode.OK, manager.PrintChessboard("Left"));
			// Half-inch squares (300 pixels) centred on the 7x8 platen, from 600,1350, the first one black.
			Assert.Equal(Color.FromArgb(0, 0, 0), Pixel(750, 1500));
			Assert.Equal(Color.FromArgb(255, 255, 255), Pixel(1050, 1500));
			Assert.Equal(Color.FromArgb(255, 255, 255), Pixel(750, 1800));
			Assert.Equal(Color.FromArgb(0, 0, 0), Pixel(3150, 3300));
			Assert.Equal(Color.FromArgb(255, 255, 255), Pixel(3450, 3300));
		}

		[Fact]
		public void UnknownPlatenAndUnknownPrinterFail()
		{
			// PrintChessboard reports an unknown name as a code, while Print throws an exception
			// for it.
			Assert.Equal((int)ErrorCode.ERR_PRINTER_NOT_FOUND, manager.PrintChessboard("Nobody"));
			Exception ex = Assert.Throws<Exception>(() => manager.Print("Nobody", 1, Draw(Color.Red, Color.Blue, Rectangle.Empty), false));
			Assert.Equal("Could not connect to the printer. (A:-1) ", ex.Message);
			// A 24x24 platen is not enabled under these options, so Print returns false and writes
			// no job file.
			manager.SetPlatenSize(PlatenSize.SIZE_24_X_24);
			Assert.False(manager.CheckPlatenEnable(manager.GetPlatenSize()));
			Assert.True(manager.CheckOption() < 0);
			Assert.False(manager.Print("Left", 1, Draw(Color.Red, Color.Blue, new Rectangle(40, 30, 20, 10)), false));
			Assert.Empty(Directory.GetFiles(dir));
		}
	}
}
