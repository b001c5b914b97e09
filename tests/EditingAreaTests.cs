/*
 * Drives GTAlignmentArea through its own mouse and key handlers on a shown form, turning world
 * points into screen points by the area's zoom, pan, tilt and platen offset. Open builds a 14x16
 * page over a blue 24x24 background with an empty mask and one red image in the middle. Each test
 * then selects, drags, nudges, copies or masks that image and checks the result in world pixels,
 * 200 to an inch, within 4 pixels where mouse rounding enters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ASDetectionFeatures.DetectionFeatures.GTSeries;
using ASUndoManagement.Types;
using Common = SelvaLix.Code.Common;
using DradaBex;
using LorreRel;
using SelvaLix.Types;
using Xunit;

namespace AccuLine.Tests
{
	public class EditingAreaTests
	{
		// The editing area with its mouse and key handlers in reach.
		class Area : GTAlignmentArea
		{
			public void Mouse(string what, PointF world, MouseButtons button = MouseButtons.Left)
			{
				// The screen point of a world point: the mouse mapping of AlignmentArea turned round (the rulers take 20 px).
				float perPixel = drawingAreaToImageScaleFactor / Zoom;
				PointF platen = PlatenCenterOffset(Platen);
				// Rounded to whole screen pixels, which is why Near allows 4 world pixels of
				// error.
				MouseEventArgs e = new MouseEventArgs(button, 1, (int)Math.Round((world.X + platen.X * 200 + ScreenOffsetX - Pan) / perPixel + 20),
					(int)Math.Round((world.Y + platen.Y * 200 + ScreenOffsetY - Tilt) / perPixel + 20), 0);
				if (what == "down") OnMouseDown(e);
				else if (what == "up") OnMouseUp(e);
				else OnMouseMove(e);
			}

			public void Drag(PointF from, PointF to)
			{
				// A buttonless move first, so the area has seen the pointer over the start before
				// the press.
				Mouse("move", from, MouseButtons.None);
				Mouse("down", from);
				Mouse("move", to);
				Mouse("up", to);
			}

			public void Key(Keys keys)
			{
				OnKeyDown(new KeyEventArgs(keys));
			}
		}

		// A 14x16 page in a form, with the snapshot as background and the mask as the main window sets them up,
		// and a red 2 x 1 in image placed where the main window places new images (the middle of the 24x24 area).
		static Area Open(Form form, out Overlay image)
		{
			GT300AlignmentFeatureSet mat = new GT300AlignmentFeatureSet();
			Area area = new Area { MinimumSize = new Size(820, 820), Size = new Size(820, 820), UndoManager = new UndoManager() };
			area.Mask = new Mask { weight = 0.25f, shape = MaskShape.Ellipse, color = Color.Black };
			form.ClientSize = new Size(840, 840);
			form.Controls.Add(area);
			area.ClippingArea = mat.ClippingArea_14_X_16;
			area.EditablePageArea = mat.EditablePageArea_14_X_16;

			// 4800 px is the 24x24 area at 200 px an inch.
			Bitmap snapshot = new Bitmap(4800, 4800);
			using (Graphics g = Graphics.FromImage(snapshot))
				g.Clear(Color.Blue);
			Overlay background = new Overlay(new PointF(2400, 2400), new SizeF(4800, 4800), 0, snapshot) { Alpha = 255, BlackLevel = 0 };
			background.CropOverlay(mat.EditablePageAreaOffset_14_X_16.X, mat.EditablePageAreaOffset_14_X_16.Y, area.EditablePageArea.Width, area.EditablePageArea.Height);
			area.ScreenOffsetX = -mat.EditablePageAreaOffset_14_X_16.X;
			area.ScreenOffsetY = -mat.EditablePageAreaOffset_14_X_16.Y;
			area.SetBackground(background);
			// A new 1x1 bitmap is fully transparent, spread over the whole 4800x4800 area: nothing
			// masked yet.
			area.SetMaskOverlay(new MaskOverlay(new PointF(2400, 2400), new SizeF(4800, 4800), 0, new Bitmap(1, 1)));

			Bitmap red = new Bitmap(400, 200);
			using (Graphics g = Graphics.FromImage(red))
				g.Clear(Color.Red);
			// y is moved up by the platen offset, as the main window places images; x stays at the
			// area's middle.
			image = new Overlay(new PointF(2400, 2400 - area.PlatenCenterOffset(area.Platen).Y * 200), new SizeF(400, 200), 0, red) { Alpha = 255, BlackLevel = 0 };
			image.NewId();
			area.AddOverlay(image);
			form.Show();
			area.Refresh();
			return area;
		}

		static void Near(PointF expected, PointF actual)
		{
			Assert.True(Math.Abs(expected.X - actual.X) <= 4 && Math.Abs(expected.Y - actual.Y) <= 4, "expected " + expected + ", got " + actual);
		}

		static PointF Plus(PointF p, float dx, float dy)
		{
			return new PointF(p.X + dx, p.Y + dy);
		}

		[Fact]
		public void AClickSelectsTheBodyMovesAHandleResizesItsSideAndTheBarTurns()
		{
			using (Form form = new Form())
			{
				Area area = Open(form, out Overlay image);
				// A drag of zero length is a click.
				area.Drag(image.CenterPoint, image.CenterPoint);
				Assert.Same(image, area.SelectedOverlay);

				PointF center = image.CenterPoint;
				area.Drag(center, Plus(center, 100, 60));
				Near(Plus(center, 100, 60), image.CenterPoint);

				// Each of the eight handles follows the mouse (sides only across), and the opposite handle stays put.
				PointF[] offsets = { new PointF(-40, -30), new PointF(0, -30), new PointF(40, -30), new PointF(40, 0), new PointF(40, 30), new PointF(0, 30), new PointF(-40, 30), new PointF(-40, 0) };
				for (int i = 0; i < 8; i++)
				{
					PointF[] before = Common.RotatePointCoords(image.CenterPoint, new SizeF(image.ScalePixelsWidth, image.ScalePixelsHeight), image.AngleRadians);
					area.Drag(before[i], Plus(before[i], offsets[i].X, offsets[i].Y));
					PointF[] after = Common.RotatePointCoords(image.CenterPoint, new SizeF(image.ScalePixelsWidth, image.ScalePixelsHeight), image.AngleRadians);
					Near(Plus(before[i], offsets[i].X, offsets[i].Y), after[i]);
					Near(before[(i + 4) % 8], after[(i + 4) % 8]);
				}

				// The bar above the middle, dragged to the right of it, turns the image a quarter clockwise.
				center = image.CenterPoint;
				// 50 screen pixels turned into world pixels: the bar sits that far above the
				// centre.
				float bar = 50 * area.DrawingAreaToImageScaleFactor;
				area.Drag(Plus(center, 0, -bar), Plus(center, bar, 0));
				// Compared to whole degrees.
				Assert.Equal(90, image.Angle, 0);
				Near(center, image.CenterPoint);
			}
		}

		[Fact]
		public void ArrowKeysNudgeAndUndoPutsBack()
		{
			using (Form form = new Form())
			{
				Area area = Open(form, out Overlay image);
				area.SelectOverlay(image);
				PointF start = image.CenterPoint;
				// A plain arrow moves 5 pixels and Shift moves 50, each one undo step.
				area.Key(Keys.Right);
				area.Key(Keys.Shift | Keys.Up);
				Assert.Equal(Plus(start, 5, -50), image.CenterPoint);
				Assert.Equal(2, area.UndoManager.UndoList.Count);
				area.UndoManager.Undo();
				area.UndoManager.Undo();
				Assert.Equal(start, image.CenterPoint);

				// Without an undo manager the nudge still moves the image.
				area.UndoManager = null;
				// Measured from start, since both nudges were undone.
				area.Key(Keys.Left);
				Assert.Equal(Plus(start, -5, 0), image.CenterPoint);
			}
		}

		[Fact]
		public void CopyPasteAndDeleteByKeys()
		{
			using (Form form = new Form())
			{
				Area area = Open(form, out Overlay image);
				area.SelectOverlay(image);
				area.Key(Keys.Control | Keys.C);
				// The paste lands 30 pixels right and down, is selected and gets a new ID.
				area.Key(Keys.Control | Keys.V);
				Assert.Equal(2, area.Overlays.Count);
				Overlay copy = area.SelectedOverlay;
				Assert.NotEqual(image.ID, copy.ID);
				Assert.Equal(Plus(image.CenterPoint, 30, 30), copy.CenterPoint);

				// Delete removes the selected paste, leaving the original; undo brings it back.
				area.Key(Keys.Delete);
				Assert.Equal(new[] { image }, area.Overlays);
				area.UndoManager.Undo();
				Assert.Equal(2, area.Overlays.Count);

				area.SelectOverlay(image);
				// Cut removes the original, leaving only the copy.
				area.Key(Keys.Control | Keys.X);
				Assert.Same(copy, Assert.Single(area.Overlays));
			}
		}

		[Fact]
		public void AMaskStrokePaintsTheMaskAndThePreviewShowsTheImageWhereItLiesOutsideTheMask()
		{
			using (Form form = new Form())
			{
				Area area = Open(form, out Overlay image);
				// The preview is the page: world point (x, y) is preview pixel (x - 1000, y - 800 + platen offset).
				float platen = area.PlatenCenterOffset(area.Platen).Y * 200;
				// 1000 and 800 are 5 and 4 inches at 200 px an inch: half of 24 less 14, and half
				// of 24 less 16.
				Func<Bitmap, PointF, Color> at = (b, p) => b.GetPixel((int)p.X - 1000, (int)(p.Y + platen) - 800);
				// 150 pixels either side of the centre is inside the 400-pixel-wide image; 150
				// below is outside its 200-pixel height, on the blue background.
				PointF left = Plus(image.CenterPoint, -150, 0), right = Plus(image.CenterPoint, 150, 0);

				Bitmap preview = area.getPrintPreview(true);
				Assert.Equal(Color.Red.ToArgb(), at(preview, left).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), at(preview, Plus(image.CenterPoint, 0, 150)).ToArgb());

				area.selectedTool = EditTools.Mask;
				area.Mouse("down", right);
				area.Mouse("move", Plus(right, 0, 40));
				area.Mouse("up", Plus(right, 0, 40));
				Bitmap mask = (Bitmap)area.MaskOverlay.OverlayImage;
				// The mask is read at world coordinates; the stroke's middle is fully opaque and
				// the untouched left point still clear.
				Assert.Equal(255, mask.GetPixel((int)right.X, (int)right.Y + 20).A);
				Assert.Equal(0, mask.GetPixel((int)left.X, (int)left.Y).A);

				preview = area.getPrintPreview(true);
				Assert.Equal(Color.Red.ToArgb(), at(preview, left).ToArgb());
				// Under the stroke the image is hidden and the background shows; elsewhere the
				// image stays red.
				Assert.Equal(Color.Blue.ToArgb(), at(preview, right).ToArgb());
			}
		}
	}
}
