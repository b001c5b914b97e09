using System.Drawing;
using LorreRel;
using SelvaLix.Types;
using SelvaLix.Types.Rendering;
using Xunit;

namespace AccuLine.Tests
{
	public class OverlayTests
	{
		[Fact]
		public void Smoke()
		{
			var o = new Overlay(new PointF(100, 100), new SizeF(40, 20), 0, new Bitmap(40, 20));
			var s = new RenderScalingInfo { DrawingAreaToImageScaleFactor = 1, Zoom = 1, GlobalScaleFactorX = 1, GlobalScaleFactorY = 1 };
			Assert.Equal(MouseOverlayLocationStatus.Inner, o.GetMouseLocationStatus(new PointF(100, 100), s));
		}
	}
}
