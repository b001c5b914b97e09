/*
 * Drives the unit boxes and the property and crop panels directly, reading what a box shows from
 * its inner NumericUpDown1 text. The expected text rests on 200 pixels an inch and two decimals.
 */
using System.Drawing;
using System.Windows.Forms;
using DradaBex;
using LorreRel;
using Xunit;

namespace AccuLine.Tests
{
	public class DradaBexTests
	{
		static T Find<T>(Control parent, string name) where T : Control
		{
			// Searches all nested controls and takes the first match; an absent name fails with an
			// index error.
			return (T)parent.Controls.Find(name, true)[0];
		}

		// The number a unit box shows.
		static string Shown(Control parent, string name)
		{
			return Find<Control>(Find<UnitConversionNumericUpDown>(parent, name), "NumericUpDown1").Text;
		}

		[Fact]
		public void SelectPropertyShowsTheSizeInTheChosenUnit()
		{
			SelectProperty panel = new SelectProperty();
			panel.UnitNumericUpDownWidthPixelValue = 400;
			// 400 px at 200 px an inch is 2 inches, shown in inches before any unit is chosen.
			Assert.Equal("2.00", Shown(panel, "UnitNumericUpDownWidth"));
			panel.UnitNumericUpDownWidthCurrentUnitType = UnitType.Centimeter;
			// 2 in × 2.54 = 5.08 cm, then 50.80 mm; the pixel value underneath stays 400.
			Assert.Equal("5.08", Shown(panel, "UnitNumericUpDownWidth"));
			panel.UnitNumericUpDownWidthCurrentUnitType = UnitType.Millimeter;
			Assert.Equal("50.80", Shown(panel, "UnitNumericUpDownWidth"));
			Assert.Equal(400m, panel.UnitNumericUpDownWidthPixelValue);
		}

		[Fact]
		public void AngleOutsideHalfATurnIsWrapped()
		{
			SelectProperty panel = new SelectProperty();
			panel.NumericUpDownAngleValue = 190;
			// 190 - 360 = -170 and -200 + 360 = 160: values are brought within half a turn either
			// side of 0.
			Assert.Equal(-170m, panel.NumericUpDownAngleValue);
			panel.NumericUpDownAngleValue = -200;
			Assert.Equal(160m, panel.NumericUpDownAngleValue);
		}

		[Fact]
		public void TransparencySliderAndBoxMoveTogether()
		{
			using (Form form = new Form())
			{
				SelectProperty panel = new SelectProperty();
				form.Controls.Add(panel);
				form.Show();
				panel.TrackBarTransparencyValue = 40;
				Assert.Equal(40m, panel.NumericUpDownTransparencyValue);
				panel.NumericUpDownTransparencyValue = 75;
				Assert.Equal(75, panel.TrackBarTransparencyValue);
			}
		}

		[Fact]
		public void CropDialogShowsTheEdgesInTheUnitAndMovingTheLeftEdgeKeepsTheRight()
		{
			// 800 x 600 px is 4 x 3 in; with no crop yet the dialog starts a tenth in from each side.
			Overlay overlay = new Overlay(new PointF(400, 300), new SizeF(800, 600), 0, new Bitmap(800, 600));
			using (OverlayCrop crop = new OverlayCrop(overlay, UnitType.Inch))
			{
				Assert.Equal("0.40", Shown(crop, "UnitConversionNumericUpDownX"));
				Assert.Equal("0.30", Shown(crop, "UnitConversionNumericUpDownY"));
				Assert.Equal("3.60", Shown(crop, "UnitConversionNumericUpDownX2"));
				Assert.Equal("2.70", Shown(crop, "UnitConversionNumericUpDownY2"));

				Find<UnitConversionNumericUpDown>(crop, "UnitConversionNumericUpDownX").PixelValue = 200;
				Assert.Equal(200f, overlay.SourceX);
				// Left edge to 200 px (1 in); the right edge stays at 720 px (3.6 in), so the
				// width becomes 720 - 200 = 520.
				Assert.Equal(520f, overlay.SourceWidth);
			}
			using (OverlayCrop crop = new OverlayCrop(overlay, UnitType.Centimeter))
			{
				// A second dialog reads the crop already on the overlay: 1 in is 2.54 cm and 3.6
				// in is 9.144, shown as 9.14.
				Assert.Equal("2.54", Shown(crop, "UnitConversionNumericUpDownX"));
				Assert.Equal("9.14", Shown(crop, "UnitConversionNumericUpDownX2"));
			}
		}
	}
}
