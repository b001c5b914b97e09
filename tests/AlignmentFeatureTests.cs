/*
 * Checks mark finding, platen straightening, calibration and template matching of
 * GT300AlignmentFeatureSet against images drawn here with known geometry. DrawMarks, Snapshot and
 * ChessboardInPerspective paint the L marks, a square and a chessboard in inches of the 24x24
 * area, so every expected position is known beforehand. Calibrated supplies a camera mapping that
 * agrees with Snapshot's scale and origin. Shapes builds seeded random scenes for finding a
 * template inside a larger image. FormMainEditTests reaches Calibrated, Snapshot and Lens through
 * reflection, so their names and signatures are relied on there.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using ASDetectionFeatures.DetectionFeatures.GTSeries;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using SelvaLix.Printers;
using Xunit;

namespace AccuLine.Tests
{
	public class AlignmentFeatureTests
	{
		/// <summary>
		/// Lens file expected beside the test assembly; appending a suffix gives a path that does
		/// not exist.
		/// </summary>
		private static readonly string Lens = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "See3Cam_CU130_Lens.yml");

		/// <summary>
		/// The L marks of the given corners, drawn in inches of the 24x24 area.
		/// </summary>
		private static void DrawMarks(Graphics g, params int[] corners)
		{
			// An L of six points: a 1-inch outer square with arms a quarter inch thick, its outer
			// corner at (0, 0).
			PointF[] l = { new PointF(0, 0), new PointF(1, 0), new PointF(1, .25f), new PointF(.25f, .25f), new PointF(.25f, 1), new PointF(0, 1) };
			foreach (int c in corners)
			{
				// Corners run clockwise from the top left: 0 top left, 1 top right, 2 bottom
				// right, 3 bottom left; a sign of -1 mirrors the L on that axis.
				float sx = c == 1 || c == 2 ? -1 : 1, sy = c >= 2 ? -1 : 1;
				// With sx = 1, x' = p.X; with sx = -1, x' = 24 - p.X, so for corner 2 the point
				// (0, 0) lands at (24, 24) and the arms reach back to 23.
				g.FillPolygon(Brushes.Black, l.Select(p => new PointF(12 - 12 * sx + sx * p.X, 12 - 12 * sy + sy * p.Y)).ToArray());
			}
		}

		/// <summary>
		/// A camera that sees 20 pixels an inch, the area's corner at (40, 40); the board's squares are inches.
		/// </summary>
		private static GTCalibrationInfo Calibrated()
		{
			// Maps camera pixel (u, v) to inches (0.05u - 2, 0.05v - 2): pixel (40, 40) gives (0,
			// 0) and (520, 520) gives (24, 24).
			GTCalibrationInfo gt = new GTCalibrationInfo { Homography = Mat.FromArray(new double[,] { { 0.05, 0, -2 }, { 0, 0.05, -2 }, { 0, 0, 1 } }) };
			for (int i = 0; i < 4; i++)
			{
				// Marks in DrawMarks' corner order, at the camera pixels of the area's corners.
				gt.Marks[i] = new Point2f(i == 1 || i == 2 ? 520 : 40, i >= 2 ? 520 : 40);
			}
			return gt;
		}

		/// <summary>
		/// The platen seen shifted by (15, -5) pixels and turned 4 degrees, with the given marks and a
		/// black two-inch square at (6, 4) inches.
		/// </summary>
		private static Bitmap Snapshot(params int[] corners)
		{
			Bitmap snap = new Bitmap(560, 560);
			using (Graphics g = Graphics.FromImage(snap))
			{
				g.Clear(Color.LightGray);
				// GDI+ prepends each transform, so an inch point is scaled by 20, moved by -240 so
				// the middle (12, 12) sits at the origin, turned 4 degrees about it, then put at
				// (295, 275); unshifted, that middle would be at 40 + 240 = 280 on both axes.
				g.TranslateTransform(295, 275);
				g.RotateTransform(4);
				g.TranslateTransform(-240, -240);
				g.ScaleTransform(20, 20);
				DrawMarks(g, corners);
				// Inches (6, 4) to (8, 6), inside the 2-to-22 inch band the first test crops, so
				// no mark enters its bounding box.
				g.FillRectangle(Brushes.Black, 6, 4, 2, 2);
			}
			return snap;
		}

		private static Bitmap Shapes(int width, int height, int seed)
		{
			Random r = new Random(seed);
			Bitmap b = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(b))
			{
				g.Clear(Color.Gray);
				// One shape per 400 pixels: 1200 for 800x600, 48 for 160x120; the seed fixes the
				// scene.
				for (int i = 0; i < width * height / 400; i++)
				{
					int v = r.Next(256);
					Rectangle rc = new Rectangle(r.Next(-20, width), r.Next(-20, height), r.Next(8, 40), r.Next(8, 40));
					using (Brush br = new SolidBrush(Color.FromArgb(v, 255 - v, r.Next(256))))
					{
						if (i % 2 == 0)
							g.FillEllipse(br, rc);
						else
							g.FillRectangle(br, rc);
					}
				}
			}
			return b;
		}

		[Fact]
		public void PlatenShiftedAndTurnedComesOutUpright()
		{
			GT300AlignmentFeatureSet fs = new GT300AlignmentFeatureSet();
			GTCalibrationInfo gt = Calibrated();

			// Three of the four marks are drawn, and exactly those three corners must come back as
			// features.
			var err = fs.FindAlignmentFeature(Snapshot(0, 1, 2), Lens, gt, false, false, out AlignmentFeatureData data);
			Assert.Equal(0, err.code);
			Assert.Equal(new[] { 0, 1, 2 }, data.Features.Keys.OrderBy(k => k));

			// The pixel density that sizes the straightened platen: 24 inches of it on each side.
			int ppi = new GTManager().GetCorrectedPpi(false);
			Bitmap platen = (Bitmap)fs.FindPlatenLocation(data, new CalibrationInfo(0, 0, 0, 1, 1), gt, new GTManager(), false);
			Assert.Equal(24 * ppi, platen.Width);
			Assert.Equal(24 * ppi, platen.Height);

			// The square, away from the marks, stands where it was drawn and upright.
			using (Mat m = platen.ToMat())
			using (Mat inner = new Mat(m, new Rect(2 * ppi, 2 * ppi, 20 * ppi, 20 * ppi)))
			using (Mat gray = inner.CvtColor(ColorConversionCodes.BGR2GRAY))
			using (Mat dark = gray.Threshold(100, 255, ThresholdTypes.BinaryInv))
			{
				// BinaryInv at 100 turns the black square to 255 and the light gray ground (211)
				// to 0, so the bounding box is the square's.
				Rect box = Cv2.BoundingRect(dark);
				// The crop starts 2 inches in, so 2 is added to bring the position back to platen
				// inches.
				double[] inches = { box.X / (double)ppi + 2, box.Y / (double)ppi + 2, box.Width / (double)ppi, box.Height / (double)ppi };
				// Each of x, y, width and height must be within 0.15 inch; the message lists all
				// four.
				Assert.All(inches.Zip(new double[] { 6, 4, 2, 2 }, (got, want) => Math.Abs(got - want)), d => Assert.True(d < 0.15, string.Join(", ", inches)));
			}
		}

		[Fact]
		public void TooFewMarksOrNoLensFile()
		{
			GT300AlignmentFeatureSet fs = new GT300AlignmentFeatureSet();

			// One mark: no error code (the caller reports -2003), but ex tells.
			var err = fs.FindAlignmentFeature(Snapshot(0), Lens, Calibrated(), false, false, out AlignmentFeatureData data);
			Assert.Equal(0, err.code);
			Assert.Single(data.Features);
			Assert.NotNull(err.ex);

			// With all three marks present, a lens file that does not exist gives -2024.
			err = fs.FindAlignmentFeature(Snapshot(0, 1, 2), Lens + ".missing", Calibrated(), false, false, out data);
			Assert.Equal(-2024, err.code);
		}

		/// <summary>
		/// The mat flat at 40 pixels an inch (area corner at 40, 40): marks, and a 10x8 board of half-inch squares in the
		/// middle, seen in perspective by a 1280x960 camera; perspective receives the mat-to-camera mapping.
		/// </summary>
		internal static Bitmap ChessboardInPerspective(Mat perspective)
		{
			// The 24-inch area at 40 pixels an inch is 960 pixels, plus a 40-pixel margin each
			// side.
			Bitmap flat = new Bitmap(1040, 1040);
			using (Graphics g = Graphics.FromImage(flat))
			{
				g.Clear(Color.White);
				g.TranslateTransform(40, 40);
				g.ScaleTransform(40, 40);
				DrawMarks(g, 0, 1, 2, 3);
				// 10 by 8 half-inch squares from (9.5, 10) to (14.5, 14) inches, centred on the
				// area's middle (12, 12); a square is black where x + y is even.
				for (int x = 0; x < 10; x++)
					for (int y = 0; y < 8; y++)
						if ((x + y) % 2 == 0)
							g.FillRectangle(Brushes.Black, 9.5f + x / 2f, 10 + y / 2f, 0.5f, 0.5f);
			}
			Point2f[] flatCorners = { new Point2f(0, 0), new Point2f(1040, 0), new Point2f(1040, 1040), new Point2f(0, 1040) };
			// The flat image's corners land on an uneven quadrilateral in the 1280x960 frame,
			// giving perspective as well as scale.
			Point2f[] seen = { new Point2f(150, 60), new Point2f(1130, 110), new Point2f(1200, 900), new Point2f(90, 860) };
			using (Mat m = Cv2.GetPerspectiveTransform(flatCorners, seen))
			using (Mat src = flat.ToMat())
			using (Mat dst = new Mat())
			{
				// CopyTo fills the caller's Mat, so the mapping survives the local one being
				// disposed.
				m.CopyTo(perspective);
				Cv2.WarpPerspective(src, dst, perspective, new OpenCvSharp.Size(1280, 960), InterpolationFlags.Linear, BorderTypes.Constant, Scalar.White);
				return dst.ToBitmap();
			}
		}

		[Fact]
		public void CalibrationFromChessboardInPerspectiveIsKeptAndReadBack()
		{
			GT300AlignmentFeatureSet fs = new GT300AlignmentFeatureSet { CalibrationChessboardWidth = 10, CalibrationChessboardHeight = 8 };

			using (Mat perspective = new Mat())
			{
				Bitmap camera = ChessboardInPerspective(perspective);

				var err = fs.Calibrate(camera, Lens, out CalibrationInfo cal, out GTCalibrationInfo gt);
				Assert.Equal(0, err.code);
				Assert.Equal(4, gt.Marks.Count);

				// A point of the mat, seen by the camera, comes back to its inches.
				Point2f[] inCamera = Cv2.PerspectiveTransform(new[] { new Point2f(40 + 40 * 3, 40 + 40 * 20) }, perspective);
				Point2f board = Cv2.PerspectiveTransform(inCamera, gt.Homography)[0];
				// Mat pixel (160, 840) is inches (3, 20); through camera, homography, then offset
				// and scale, it must come back within 0.05 inch.
				Assert.InRange(cal.OffsetX + cal.ScaleX * board.X, 2.95, 3.05);
				Assert.InRange(cal.OffsetY + cal.ScaleY * board.Y, 19.95, 20.05);

				string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
				Directory.CreateDirectory(folder);
				fs.SaveCalibrationInfo(folder, cal, gt);
				Assert.All(new[] { "CB_Matrix.yml", "gtSanpcal.txt", "sanpcal.txt" }, f => Assert.True(File.Exists(Path.Combine(folder, f))));
				fs.LoadCalibrationInfo(folder, out CalibrationInfo cal2, out GTCalibrationInfo gt2);
				Directory.Delete(folder, true);

				// Read-back values must match exactly, not within a tolerance.
				Assert.Equal(new[] { cal.OffsetX, cal.OffsetY, cal.Angle, cal.ScaleX, cal.ScaleY }, new[] { cal2.OffsetX, cal2.OffsetY, cal2.Angle, cal2.ScaleX, cal2.ScaleY });
				Assert.Equal(gt.Marks.OrderBy(m => m.Key), gt2.Marks.OrderBy(m => m.Key));
				gt.Homography.GetArray(out double[] h);
				gt2.Homography.GetArray(out double[] h2);
				Assert.Equal(h, h2);
			}
		}

		[Fact]
		public void TemplateTurnedInALargerImageIsFound()
		{
			Bitmap template = Shapes(160, 120, 2);
			Bitmap snapshot = Shapes(800, 600, 1);
			using (Graphics g = Graphics.FromImage(snapshot))
			{
				// The template's top left goes to (300, 150) and turns 17 degrees about that
				// point, so x, y and angle report that corner and the turn in degrees.
				g.TranslateTransform(300, 150);
				g.RotateTransform(17);
				g.DrawImage(template, 0, 0, template.Width, template.Height);
			}
			int x = 0, y = 0;
			double angle = 0;
			StringBuilder comment = new StringBuilder();

			// 0 means found; the corner may be off by 2 pixels and the angle by half a degree.
			Assert.Equal(0, new GT300AlignmentFeatureSet().SetAutoAlignedOverlay(snapshot, template, ref x, ref y, ref angle, ref comment));
			Assert.InRange(x, 298, 302);
			Assert.InRange(y, 148, 152);
			Assert.InRange(angle, 16.5, 17.5);
		}

		[Fact]
		public void AbsentTemplateIsNotFound()
		{
			int x = 0, y = 0;
			double angle = 0;
			StringBuilder comment = new StringBuilder();

			// A template from another seed is never drawn into the snapshot, so a negative result
			// and some text in comment are expected.
			Assert.True(new GT300AlignmentFeatureSet().SetAutoAlignedOverlay(Shapes(800, 600, 1), Shapes(160, 120, 3), ref x, ref y, ref angle, ref comment) < 0);
			Assert.NotEqual(0, comment.Length);
		}
	}
}
