using System.Drawing;
using LorreRel;
using SelvaLix.Code;
using SelvaLix.Types;
using SelvaLix.Types.Rendering;
using Xunit;

namespace AccuLine.Tests
{
	public class OverlayTests
	{
		static readonly RenderScalingInfo Unit = new RenderScalingInfo { DrawingAreaToImageScaleFactor = 1, Zoom = 1, GlobalScaleFactorX = 1, GlobalScaleFactorY = 1 };

		static Overlay Make(float angle, bool selected)
		{
			return new Overlay(new PointF(500, 500), new SizeF(200, 160), angle, new Bitmap(200, 160)) { Selected = selected };
		}

		[Fact]
		public void EachHandleHitsThePlaceTheEditingAreaResizes()
		{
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
			Assert.Equal(MouseOverlayLocationStatus.Inner, Make(0, false).GetMouseLocationStatus(new PointF(410, 430), Unit));
		}

		[Fact]
		public void TurnedOverlayHasItsHandlesTurnedClockwise()
		{
			Overlay o = Make(90, true);
			// Turned a quarter clockwise: the upper left corner is now upper right, the rotate bar right of the center.
			Assert.Equal(MouseOverlayLocationStatus.TopLeft, o.GetMouseLocationStatus(new PointF(580, 400), Unit));
			Assert.Equal(MouseOverlayLocationStatus.Rotate, o.GetMouseLocationStatus(new PointF(550, 500), Unit));
			Assert.Equal(MouseOverlayLocationStatus.Inside, o.GetMouseLocationStatus(new PointF(500, 590), Unit));
			Assert.Equal(MouseOverlayLocationStatus.NA, o.GetMouseLocationStatus(new PointF(590, 500), Unit));
			Assert.Equal(90, Common.GetAngleDegrees(new PointF(550, 500), o.CenterPoint) + 90, 3);
			Assert.Equal(-90, -180 + Common.GetAngleDegrees(new PointF(450, 500), o.CenterPoint) + 90, 3);
		}

		[Fact]
		public void ResizeKeepsTheRatioWithinTheLimits()
		{
			Overlay o = Make(0, true);
			o.LockAspectRatio = true;
			o.ScalePixelsWidth = 400;
			Assert.Equal(new SizeF(400, 320), new SizeF(o.ScalePixelsWidth, o.ScalePixelsHeight));
			o.ScalePixelsHeight = 9000;
			Assert.Equal(new SizeF(6400, 5120), new SizeF(o.ScalePixelsWidth, o.ScalePixelsHeight));
			o.LockAspectRatio = false;
			o.ScalePixelsWidth = 5;
			Assert.Equal(new SizeF(10, 5120), new SizeF(o.ScalePixelsWidth, o.ScalePixelsHeight));
		}

		[Fact]
		public void CropKeepsTheScaleAndClampsToTheImage()
		{
			Overlay o = Make(0, true);
			o.ScalePixelsWidth = 400;
			o.LockAspectRatio = true;
			o.CropOverlay(50, -20, 100, 500);
			Assert.Equal(new RectangleF(50, 0, 100, 160), new RectangleF(o.SourceX, o.SourceY, o.SourceWidth, o.SourceHeight));
			Assert.Equal(new SizeF(200, 500), new SizeF(o.ScalePixelsWidth, o.ScalePixelsHeight));
			Assert.True(o.LockAspectRatio);
		}

		[Fact]
		public void DrawPaintsTheImageWhereItLies()
		{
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
			Assert.Equal(Color.Blue.ToArgb(), page.GetPixel(10, 10).ToArgb());

			o.FlippedHorizontal = true;
			using (Graphics g = Graphics.FromImage(page))
			{
				o.Draw(g, Unit, true, false);
			}
			Assert.Equal(Color.White.ToArgb(), page.GetPixel(35, 30).ToArgb());
			Assert.Equal(Color.Red.ToArgb(), page.GetPixel(65, 30).ToArgb());
		}
	}
}
