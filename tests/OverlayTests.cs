/*
 * Checks Overlay hit-testing, sizing, cropping and drawing at a scale of one, where page points
 * and image pixels coincide. Also checks two Common helpers: the angle to a centre and contrast
 * adjustment. Most tests build an overlay centred at 500,500 and sized 200 by 160, so its edges
 * lie at x 400 and 600 and at y 420 and 580; each probe point is placed from those edges. The
 * drawing tests paint onto a bitmap and compare single pixels.
 */
using System.Drawing;
using System.Drawing.Imaging;
using LorreRel;
using SelvaLix.Code;
using SelvaLix.Types;
using SelvaLix.Types.Rendering;
using Xunit;

namespace AccuLine.Tests
{
	public class OverlayTests
	{
		/// <summary>
		/// Every factor is 1, so points passed to GetMouseLocationStatus and Draw are used as page
		/// coordinates unchanged.
		/// </summary>
		static readonly RenderScalingInfo Unit = new RenderScalingInfo { DrawingAreaToImageScaleFactor = 1, Zoom = 1, GlobalScaleFactorX = 1, GlobalScaleFactorY = 1 };

		static Overlay Make(float angle, bool selected)
		{
			// Centre 500,500 and size 200x160 put the corners at 400,420 and 600,580.
			return new Overlay(new PointF(500, 500), new SizeF(200, 160), angle, new Bitmap(200, 160)) { Selected = selected };
		}

		[Fact]
		public void EachHandleHitsThePlaceTheEditingAreaResizes()
		{
			// Corners and edge midpoints are probed exactly. 500,450 lies 30 below the top edge on
			// the centre line and gives Rotate; 700,500 lies 100 past the right edge and gives NA.
			Overlay o = Make(0, true);
			// The editing area's names: BottomLeft resizes the lower right corner, VLeft the bottom side, VBottom the left side.
			Assert.Equal(MouseOverlayLocationStatus.TopLeft, o.GetMouseLocationStatus(new PointF(400, 420), Unit));
			Assert.Equal(MouseOverlayLocationStatus.TopRight, o.GetMouseLocationStatus(new PointF(600, 420), Unit));
			Assert.Equal(MouseOverlayLocationStatus.BottomLeft, o.GetMouseLocationStatus(new PointF(600, 580), Unit));
			Assert.Equal(MouseOverlayLocationStatus.BottomRight, o.GetMouseLocationStatus(new PointF(400, 580), Unit));
			Assert.Equal(MouseOverlayLocationStatus.VTop, o.GetMouseLocationStatus(new PointF(500, 420), Unit));
			Assert.Equal(MouseOverlayLocationStatus.VRight, o.GetMouseLocationStatus(new PointF(600, 500), Unit));
			Assert.Equal(MouseOverlayLocationStatus.VLeft, o.GetMouseLocationStatus(new PointF(500, 580), Unit));
			Assert.Equal(MouseOverlayLocationStatus.VBottom, o.GetMouseLocationStatus(new PointF(400, 500), Unit));
			Assert.Equal(MouseOverlayLocationStatus.Rotate, o.GetMouseLocationStatus(new PointF(500, 450), Unit));
			Assert.Equal(MouseOverlayLocationStatus.Inside, o.GetMouseLocationStatus(new PointF(550, 520), Unit));
			Assert.Equal(MouseOverlayLocationStatus.NA, o.GetMouseLocationStatus(new PointF(700, 500), Unit));
			// When the overlay is not selected, a point just inside its top left corner reports
			// Inner instead of a handle.
			Assert.Equal(MouseOverlayLocationStatus.Inner, Make(0, false).GetMouseLocationStatus(new PointF(410, 430), Unit));
		}

		[Fact]
		public void TurnedOverlayHasItsHandlesTurnedClockwise()
		{
			// Turning clockwise with y pointing down maps an offset (dx, dy) from the centre to
			// (-dy, dx). So the top left corner at (-100, -80) moves to 580,400, and the rotate
			// point at (0, -50) moves to 550,500.
			Overlay o = Make(90, true);
			// Turned a quarter clockwise: the upper left corner is now upper right, the rotate bar right of the center.
			Assert.Equal(MouseOverlayLocationStatus.TopLeft, o.GetMouseLocationStatus(new PointF(580, 400), Unit));
			Assert.Equal(MouseOverlayLocationStatus.Rotate, o.GetMouseLocationStatus(new PointF(550, 500), Unit));
			// The turned box spans x 420 to 580 and y 400 to 600, so 500,590 is inside and 590,500
			// is past its right edge.
			Assert.Equal(MouseOverlayLocationStatus.Inside, o.GetMouseLocationStatus(new PointF(500, 590), Unit));
			Assert.Equal(MouseOverlayLocationStatus.NA, o.GetMouseLocationStatus(new PointF(590, 500), Unit));
			// Both points on the horizontal line through the centre give 0 from GetAngleDegrees.
			// Only the -180 added for the left side makes that one -90. The comparison holds to
			// three decimals.
			Assert.Equal(90, Common.GetAngleDegrees(new PointF(550, 500), o.CenterPoint) + 90, 3);
			Assert.Equal(-90, -180 + Common.GetAngleDegrees(new PointF(450, 500), o.CenterPoint) + 90, 3);
		}

		[Fact]
		public void ResizeKeepsTheRatioWithinTheLimits()
		{
			Overlay o = Make(0, true);
			// With the ratio locked at 200:160, a width of 400 sets the height to 320. A height of
			// 9000 is held to 6400 x 5120, still 1.25 to 1.
			o.LockAspectRatio = true;
			o.ScalePixelsWidth = 400;
			Assert.Equal(new SizeF(400, 320), new SizeF(o.ScalePixelsWidth, o.ScalePixelsHeight));
			o.ScalePixelsHeight = 9000;
			Assert.Equal(new SizeF(6400, 5120), new SizeF(o.ScalePixelsWidth, o.ScalePixelsHeight));
			// Unlocked, a width of 5 is raised to 10 and the height stays at 5120.
			o.LockAspectRatio = false;
			o.ScalePixelsWidth = 5;
			Assert.Equal(new SizeF(10, 5120), new SizeF(o.ScalePixelsWidth, o.ScalePixelsHeight));
		}

		[Fact]
		public void CropKeepsTheScaleAndClampsToTheImage()
		{
			Overlay o = Make(0, true);
			// The width is scaled before the lock is set, so the height stays 160 and the factors
			// are 2 across and 1 down.
			o.ScalePixelsWidth = 400;
			o.LockAspectRatio = true;
			// The source rectangle is clamped to the 200x160 image: y goes from -20 to 0 and the
			// height from 500 to 160. The scaled size follows the requested size times the old
			// factors: 100 x 2 = 200 and 500 x 1 = 500.
			o.CropOverlay(50, -20, 100, 500);
			Assert.Equal(new RectangleF(50, 0, 100, 160), new RectangleF(o.SourceX, o.SourceY, o.SourceWidth, o.SourceHeight));
			Assert.Equal(new SizeF(200, 500), new SizeF(o.ScalePixelsWidth, o.ScalePixelsHeight));
			Assert.True(o.LockAspectRatio);
		}

		[Fact]
		public void DrawPaintsTheImageWhereItLies()
		{
			// The image is red on the left half and white on the right. Centred at 50,30, the
			// 40x20 overlay covers x 30 to 70 and y 20 to 40 of the page, so x 35 falls in the red
			// half and x 65 in the white.
			Bitmap image = new Bitmap(40, 20);
			using (Graphics g = Graphics.FromImage(image))
			{
				g.FillRectangle(Brushes.Red, 0, 0, 20, 20);
				g.FillRectangle(Brushes.White, 20, 0, 20, 20);
			}
			Overlay o = new Overlay(new PointF(50, 30), new SizeF(40, 20), 0, image) { Alpha = 100 };
			Bitmap page = new Bitmap(100, 60);
			using (Graphics g = Graphics.FromImage(page))
			{
				g.Clear(Color.Blue);
				o.Draw(g, Unit, true, false, false);
			}
			Assert.Equal(Color.Red.ToArgb(), page.GetPixel(35, 30).ToArgb());
			// For print white becomes transparent unless white is kept, and alpha is full.
			Assert.Equal(Color.Blue.ToArgb(), page.GetPixel(65, 30).ToArgb());
			// 10,10 lies outside the overlay and keeps the cleared blue.
			Assert.Equal(Color.Blue.ToArgb(), page.GetPixel(10, 10).ToArgb());

			// Flipping swaps the halves. This four-argument call paints the white half opaque,
			// covering the red that the first pass left at x 35.
			o.FlippedHorizontal = true;
			using (Graphics g = Graphics.FromImage(page))
			{
				o.Draw(g, Unit, true, false);
			}
			Assert.Equal(Color.White.ToArgb(), page.GetPixel(35, 30).ToArgb());
			Assert.Equal(Color.Red.ToArgb(), page.GetPixel(65, 30).ToArgb());
		}

		[Fact]
		public void CropOfOneFullSideDrawsOnlyThatPart()
		{
			// 300x150 with a blue 75 square in its upper left corner and a red one in its lower right.
			Bitmap image = new Bitmap(300, 150);
			using (Graphics g = Graphics.FromImage(image))
			{
				g.Clear(Color.White);
				g.FillRectangle(Brushes.Blue, 0, 0, 75, 75);
				g.FillRectangle(Brushes.Red, 225, 75, 75, 75);
			}
			// The left half, the top half and the lower right quarter are cropped in turn, each on
			// a new overlay.
			foreach (RectangleF crop in new[] { new RectangleF(0, 0, 150, 150), new RectangleF(0, 0, 300, 75), new RectangleF(150, 75, 150, 75) })
			{
				Overlay o = new Overlay(new PointF(200, 200), new SizeF(300, 150), 0, image);
				o.CropOverlay(crop.X, crop.Y, crop.Width, crop.Height);
				Bitmap page = new Bitmap(400, 400);
				using (Graphics g = Graphics.FromImage(page))
				{
					g.Clear(Color.Black);
					o.Draw(g, Unit, true, false, true);
				}
				// The part lands in the box at the image's own scale, its upper left corner at the box's.
				PointF corner = new PointF(200 - crop.Width / 2, 200 - crop.Height / 2);
				// Samples every fifth pixel, staying two pixels inside each edge of the cropped
				// part. Each page pixel must equal the image pixel at the same offset from the
				// crop's corner.
				for (int y = 2; y < crop.Height - 2; y += 5)
				{
					for (int x = 2; x < crop.Width - 2; x += 5)
					{
						Assert.Equal(image.GetPixel((int)crop.X + x, (int)crop.Y + y).ToArgb(), page.GetPixel((int)corner.X + x, (int)corner.Y + y).ToArgb());
					}
				}
			}
		}

		[Fact]
		public void BlackLevelStretchesTheBackgroundAndZeroGivesItBack()
		{
			// Made as the background is (FormMain's ConvertImageToTargetResolution): libgdiplus gives it no resolution.
			Bitmap background = new Bitmap(3, 1, PixelFormat.Format32bppArgb);
			background.SetPixel(0, 0, Color.Black);
			background.SetPixel(1, 0, Color.FromArgb(128, 128, 128));
			background.SetPixel(2, 0, Color.White);

			// At 100, black and white stay put while the 128 grey falls to between 40 and 56. At 0
			// the grey comes back unchanged.
			Bitmap darker = Common.AdjustContrast(background, 100);
			Assert.Equal(Color.Black.ToArgb(), darker.GetPixel(0, 0).ToArgb());
			Assert.InRange(darker.GetPixel(1, 0).R, 40, 56);
			Assert.Equal(Color.White.ToArgb(), darker.GetPixel(2, 0).ToArgb());
			Bitmap same = Common.AdjustContrast(background, 0);
			Assert.Equal(background.GetPixel(1, 0).ToArgb(), same.GetPixel(1, 0).ToArgb());
		}
	}
}
