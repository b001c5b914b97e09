using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using SelvaLix.Code;
using SelvaLix.Printers;
using SelvaLix.Types;
using Point = OpenCvSharp.Point;
using Size = OpenCvSharp.Size;

namespace ASDetectionFeatures.DetectionFeatures.GTSeries
{
	/// <summary>
	/// The alignment mat of the GT printers. Page areas are in the editing area's units (200 per
	/// inch): each platen's editable area is its own size from (0, 0), its clipping area the same,
	/// and its offset puts it in the middle of the largest (24x24) area.
	/// Printer coordinates are inches from the upper left of the 24x24 area. The mat has an L mark at
	/// each corner of that area (the mark's outer corner on the area's corner, its arms along the
	/// edges); the calibration chessboard is printed with half-inch squares, centred on the area.
	/// </summary>
	public class GT300AlignmentFeatureSet
	{
		private const float UnitsPerInch = 200f;
		private const float AreaInches = 24f;
		private const double SquareInches = 0.5;

		#region Areas

		public RectangleF ClippingArea_7_X_8 { get; } = Area(7, 8);
		public RectangleF ClippingArea_10_X_12 { get; } = Area(10, 12);
		public RectangleF ClippingArea_14_X_16 { get; } = Area(14, 16);
		public RectangleF ClippingArea_16_X_18 { get; } = Area(16, 18);
		public RectangleF ClippingArea_16_X_21 { get; } = Area(16, 21);
		public RectangleF ClippingArea_18_X_22 { get; } = Area(18, 22);
		public RectangleF ClippingArea_24_X_24 { get; } = Area(24, 24);

		public RectangleF EditablePageArea_7_X_8 { get; } = Area(7, 8);
		public RectangleF EditablePageArea_10_X_12 { get; } = Area(10, 12);
		public RectangleF EditablePageArea_14_X_16 { get; } = Area(14, 16);
		public RectangleF EditablePageArea_16_X_18 { get; } = Area(16, 18);
		public RectangleF EditablePageArea_16_X_21 { get; } = Area(16, 21);
		public RectangleF EditablePageArea_18_X_22 { get; } = Area(18, 22);
		public RectangleF EditablePageArea_24_X_24 { get; } = Area(24, 24);

		public PointF EditablePageAreaOffset_7_X_8 { get; } = Offset(7, 8);
		public PointF EditablePageAreaOffset_10_X_12 { get; } = Offset(10, 12);
		public PointF EditablePageAreaOffset_14_X_16 { get; } = Offset(14, 16);
		public PointF EditablePageAreaOffset_16_X_18 { get; } = Offset(16, 18);
		public PointF EditablePageAreaOffset_16_X_21 { get; } = Offset(16, 21);
		public PointF EditablePageAreaOffset_18_X_22 { get; } = Offset(18, 22);
		public PointF EditablePageAreaOffset_24_X_24 { get; } = Offset(24, 24);

		private static RectangleF Area(float width, float height)
		{
			return new RectangleF(0, 0, width * UnitsPerInch, height * UnitsPerInch);
		}

		private static PointF Offset(float width, float height)
		{
			return new PointF((AreaInches - width) * UnitsPerInch / 2, (AreaInches - height) * UnitsPerInch / 2);
		}

		#endregion

		/// <summary>
		/// The calibration chessboard in squares (its inner corners are one fewer each way).
		/// </summary>
		public int CalibrationChessboardWidth { get; set; }
		public int CalibrationChessboardHeight { get; set; }

		#region Platen

		/// <summary>
		/// Undistorts the snapshot with the lens file (OpenCV FileStorage: camera_matrix,
		/// distortion_coefficients) and looks for the L marks near where the calibration saw them.
		/// Too few marks is no error here: the code stays 0, data.Features holds those found and ex
		/// tells, and the caller reports -2003. -2023: not calibrated; -2024: the lens file or the
		/// snapshot could not be used.
		/// </summary>
		public ErrorDetailes FindAlignmentFeature(Bitmap img, string lensFilePath, GTCalibrationInfo gtCalInfo, bool isUSB30, bool fromApi, out AlignmentFeatureData data)
		{
			ErrorDetailes retObj = new ErrorDetailes();
			data = new AlignmentFeatureData { IsUSB30 = isUSB30 };
			if (gtCalInfo == null || gtCalInfo.Homography == null)
			{
				retObj.SetError(-2023, new Exception("The camera is not calibrated."));
				return retObj;
			}
			try
			{
				data.Image = Undistort(img, lensFilePath);
			}
			catch (Exception ex)
			{
				retObj.SetError(-2024, ex);
				return retObj;
			}
			Common.progressManager?.ReportProgress(50, fromApi);

			data.Features = FindMarks(data.Image, gtCalInfo.Marks);
			if (data.Features.Count < 2)
			{
				retObj.ex = new Exception(data.Features.Count + " of " + gtCalInfo.Marks.Count + " L marks found.");
			}
			return retObj;
		}

		/// <summary>
		/// The 24x24 area, upright, at the printer's corrected ppi. The marks found against where the
		/// calibration saw them give how the platen has moved in the camera image (shift, turn and
		/// scale); each pixel then goes printer inches -> chessboard (calInfo) -> camera at
		/// calibration (homography) -> camera now.
		/// </summary>
		public Image FindPlatenLocation(AlignmentFeatureData data, CalibrationInfo calInfo, GTCalibrationInfo gtCalInfo, GTManager manager, bool fromApi)
		{
			int ppi = manager.GetCorrectedPpi(data.IsUSB30);
			int[] keys = data.Features.Keys.Where(gtCalInfo.Marks.ContainsKey).ToArray();
			using (Mat drift = Cv2.EstimateAffinePartial2D(InputArray.Create(keys.Select(k => gtCalInfo.Marks[k]).ToArray()), InputArray.Create(keys.Select(k => data.Features[k]).ToArray())))
			using (Mat moved = Mat.Eye(3, 3, MatType.CV_64FC1).ToMat())
			using (Mat platen = new Mat())
			{
				drift.CopyTo(moved[0, 2, 0, 3]);
				int side = (int)(AreaInches * ppi);
				using (Mat toCamera = (moved * gtCalInfo.Homography.Inv() * ToPrinter(calInfo).Inv() * Matrix(1.0 / ppi, 0, 0, 0, 1.0 / ppi, 0)).ToMat())
				{
					Cv2.WarpPerspective(data.Image, platen, toCamera, new Size(side, side), InterpolationFlags.Linear | InterpolationFlags.WarpInverseMap);
				}
				Common.progressManager?.ReportProgress(100, fromApi);
				return platen.ToBitmap();
			}
		}

		#endregion

		#region Calibration

		/// <summary>
		/// The wizard's last step. In the undistorted snapshot the chessboard's inner corners give the
		/// homography to the board, the board's place on the mat gives calInfo, and the L marks, looked
		/// for where the mat has them, give where they stand. -2014: no chessboard; -2003: fewer than
		/// two marks; -2024: the lens file or the snapshot could not be used.
		/// </summary>
		public ErrorDetailes Calibrate(Bitmap snapshot, string lensFilePath, out CalibrationInfo calInfo, out GTCalibrationInfo gtCalInfo)
		{
			ErrorDetailes retObj = new ErrorDetailes();
			calInfo = null;
			gtCalInfo = null;
			Mat image;
			try
			{
				image = Undistort(snapshot, lensFilePath);
			}
			catch (Exception ex)
			{
				retObj.SetError(-2024, ex);
				return retObj;
			}
			using (image)
			using (Mat gray = Gray(image))
			{
				Size board = new Size(CalibrationChessboardWidth - 1, CalibrationChessboardHeight - 1);
				if (!Cv2.FindChessboardCorners(gray, board, out Point2f[] corners, ChessboardFlags.AdaptiveThresh | ChessboardFlags.NormalizeImage))
				{
					retObj.SetError(-2014, new Exception("The chessboard was not found."));
					return retObj;
				}
				corners = Cv2.CornerSubPix(gray, corners, new Size(5, 5), new Size(-1, -1), new TermCriteria(CriteriaTypes.Count | CriteriaTypes.Eps, 30, 0.1));
				// The board may be read from either end; its first corner is the upper left one.
				if (corners[0].X + corners[0].Y > corners[corners.Length - 1].X + corners[corners.Length - 1].Y)
				{
					Array.Reverse(corners);
				}
				Mat homography = Cv2.FindHomography(corners.Select(c => new Point2d(c.X, c.Y)), corners.Select((c, i) => new Point2d(i % board.Width, i / board.Width)));
				CalibrationInfo onMat = new CalibrationInfo((AreaInches - (board.Width - 1) * SquareInches) / 2, (AreaInches - (board.Height - 1) * SquareInches) / 2, 0, SquareInches, SquareInches);

				Point2f[] expected;
				using (Mat toCamera = (homography.Inv() * ToPrinter(onMat).Inv()).ToMat())
				{
					expected = Cv2.PerspectiveTransform(new[] { new Point2f(0, 0), new Point2f(AreaInches, 0), new Point2f(AreaInches, AreaInches), new Point2f(0, AreaInches) }, toCamera);
				}
				Dictionary<int, Point2f> marks = FindMarks(image, Enumerable.Range(0, 4).ToDictionary(i => i, i => expected[i]));
				if (marks.Count < 2)
				{
					retObj.SetError(-2003, new Exception(marks.Count + " of 4 L marks found."));
					return retObj;
				}
				calInfo = onMat;
				gtCalInfo = new GTCalibrationInfo { Homography = homography, Marks = marks };
			}
			return retObj;
		}

		/// <summary>
		/// Keeps a calibration in the folder (the settings folder): CB_Matrix.yml (the homography,
		/// OpenCV FileStorage), gtSanpcal.txt (a line "corner x y" for each L mark) and sanpcal.txt
		/// (the five numbers of calInfo, one a line).
		/// </summary>
		public void SaveCalibrationInfo(string folder, CalibrationInfo calInfo, GTCalibrationInfo gtCalInfo)
		{
			using (FileStorage fs = new FileStorage(".yml", FileStorage.Modes.Write | FileStorage.Modes.Memory))
			{
				fs.Write("homography", gtCalInfo.Homography);
				File.WriteAllText(Path.Combine(folder, "CB_Matrix.yml"), fs.ReleaseAndGetString());
			}
			File.WriteAllLines(Path.Combine(folder, "gtSanpcal.txt"), gtCalInfo.Marks.Select(m => string.Format(CultureInfo.InvariantCulture, "{0} {1:R} {2:R}", m.Key, m.Value.X, m.Value.Y)));
			File.WriteAllLines(Path.Combine(folder, "sanpcal.txt"), new[] { calInfo.OffsetX, calInfo.OffsetY, calInfo.Angle, calInfo.ScaleX, calInfo.ScaleY }.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));
		}

		/// <summary>
		/// Reads back what SaveCalibrationInfo wrote; throws when a file is missing or spoiled.
		/// </summary>
		public void LoadCalibrationInfo(string folder, out CalibrationInfo calInfo, out GTCalibrationInfo gtCalInfo)
		{
			gtCalInfo = new GTCalibrationInfo();
			using (FileStorage fs = new FileStorage(File.ReadAllText(Path.Combine(folder, "CB_Matrix.yml")), FileStorage.Modes.Read | FileStorage.Modes.Memory))
			{
				gtCalInfo.Homography = fs["homography"].ReadMat();
			}
			foreach (string[] m in File.ReadAllLines(Path.Combine(folder, "gtSanpcal.txt")).Select(l => l.Split(' ')))
			{
				gtCalInfo.Marks[int.Parse(m[0])] = new Point2f(float.Parse(m[1], CultureInfo.InvariantCulture), float.Parse(m[2], CultureInfo.InvariantCulture));
			}
			double[] c = File.ReadAllLines(Path.Combine(folder, "sanpcal.txt")).Select(l => double.Parse(l, CultureInfo.InvariantCulture)).ToArray();
			calInfo = new CalibrationInfo(c[0], c[1], c[2], c[3], c[4]);
		}

		#endregion

		#region Auto layout

		/// <summary>
		/// Finds the template in the snapshot, also turned: offset is where the template's upper left
		/// corner lies and angle how far it is turned clockwise about that corner, in degrees, as
		/// FormMain places the template's overlay. First every 2 degrees with both shrunk so that the
		/// template's short side is 40 pixels, then every 0.25 degrees around the best at up to 200.
		/// Returns 0, or -1 with a comment when the best match is weak (normed correlation below 0.7).
		/// </summary>
		public int SetAutoAlignedOverlay(Bitmap snapshot, Bitmap template, ref int offsetX, ref int offsetY, ref double angle, ref StringBuilder comment)
		{
			using (Mat snapshotMat = snapshot.ToMat(), templateMat = template.ToMat(), img = Gray(snapshotMat), tpl = Gray(templateMat))
			{
				double shortSide = Math.Min(tpl.Width, tpl.Height), coarseScale = Math.Min(1, 40 / shortSide);
				var coarse = Search(img, tpl, new Rect(0, 0, img.Width, img.Height), coarseScale, -180, 180, 2);

				// Around the coarse place: the template's centre, with room for its turn and the coarse pixels.
				double a = coarse.Angle * Math.PI / 180, r = Math.Sqrt(tpl.Width * tpl.Width + tpl.Height * tpl.Height) / 2 + 4 / coarseScale;
				Point2d centre = coarse.Offset + new Point2d(tpl.Width / 2.0 * Math.Cos(a) - tpl.Height / 2.0 * Math.Sin(a), tpl.Width / 2.0 * Math.Sin(a) + tpl.Height / 2.0 * Math.Cos(a));
				Rect around = new Rect((int)(centre.X - r), (int)(centre.Y - r), (int)(2 * r), (int)(2 * r)) & new Rect(0, 0, img.Width, img.Height);
				var fine = Search(img, tpl, around, Math.Min(1, 200 / shortSide), coarse.Angle - 2, coarse.Angle + 2, 0.25);

				if (fine.Score < 0.7)
				{
					comment.Append("The template was not found (best match " + fine.Score.ToString("0.00", CultureInfo.InvariantCulture) + ").");
					return -1;
				}
				offsetX = (int)Math.Round(fine.Offset.X);
				offsetY = (int)Math.Round(fine.Offset.Y);
				angle = fine.Angle;
				return 0;
			}
		}

		/// <summary>
		/// The area of the image, shrunk by scale, is turned back by each angle and the template
		/// matched in it; the best place is taken back to the image.
		/// </summary>
		private static (double Score, double Angle, Point2d Offset) Search(Mat img, Mat tpl, Rect area, double scale, double from, double to, double step)
		{
			var best = (Score: double.MinValue, Angle: 0.0, Offset: new Point2d());
			using (Mat part = new Mat(img, area).Resize(new Size(), scale, scale, InterpolationFlags.Area))
			using (Mat t = tpl.Resize(new Size(), scale, scale, InterpolationFlags.Area))
			using (Mat turned = new Mat())
			using (Mat result = new Mat())
			using (Mat back = new Mat())
			{
				int diagonal = (int)Math.Ceiling(Math.Sqrt(part.Width * part.Width + part.Height * part.Height));
				Size canvas = new Size(Math.Max(diagonal, t.Width), Math.Max(diagonal, t.Height));
				for (double a = from; a <= to; a += step)
				{
					using (Mat m = Cv2.GetRotationMatrix2D(new Point2f(part.Width / 2f, part.Height / 2f), a, 1))
					{
						m.Set(0, 2, m.At<double>(0, 2) + (canvas.Width - part.Width) / 2.0);
						m.Set(1, 2, m.At<double>(1, 2) + (canvas.Height - part.Height) / 2.0);
						Cv2.WarpAffine(part, turned, m, canvas);
						Cv2.MatchTemplate(turned, t, result, TemplateMatchModes.CCoeffNormed);
						Cv2.MinMaxLoc(result, out _, out double score, out _, out Point at);
						if (score > best.Score)
						{
							Cv2.InvertAffineTransform(m, back);
							best = (score, a, new Point2d(area.X + (back.At<double>(0, 0) * at.X + back.At<double>(0, 1) * at.Y + back.At<double>(0, 2)) / scale,
								area.Y + (back.At<double>(1, 0) * at.X + back.At<double>(1, 1) * at.Y + back.At<double>(1, 2)) / scale));
						}
					}
				}
			}
			return best;
		}

		#endregion

		#region Helpers

		private static Mat Undistort(Bitmap img, string lensFilePath)
		{
			using (FileStorage fs = new FileStorage(File.ReadAllText(lensFilePath), FileStorage.Modes.Read | FileStorage.Modes.Memory))
			using (Mat k = fs["camera_matrix"].ReadMat(), d = fs["distortion_coefficients"].ReadMat(), src = img.ToMat())
			{
				Mat dst = new Mat();
				Cv2.Undistort(src, dst, k, d);
				return dst;
			}
		}

		private static Mat Gray(Mat src)
		{
			return src.Channels() == 1 ? src.Clone() : src.CvtColor(src.Channels() == 4 ? ColorConversionCodes.BGRA2GRAY : ColorConversionCodes.BGR2GRAY);
		}

		/// <summary>
		/// L marks: dark six-cornered shapes with one inward corner. The corner opposite it is the
		/// mark's place, and the way the inward corner lies from there tells which corner of the mat
		/// the mark is. Of each kind the one nearest its expected place is kept, if nearer than a fifth
		/// of the least distance between the expected places.
		/// </summary>
		private static Dictionary<int, Point2f> FindMarks(Mat image, Dictionary<int, Point2f> expected)
		{
			Dictionary<int, Point2f> found = new Dictionary<int, Point2f>();
			double tolerance = expected.Values.SelectMany(p => expected.Values.Where(q => q != p), (p, q) => p.DistanceTo(q)).DefaultIfEmpty(0).Min() / 5;
			using (Mat gray = Gray(image))
			using (Mat dark = gray.Threshold(0, 255, ThresholdTypes.BinaryInv | ThresholdTypes.Otsu))
			{
				dark.FindContours(out Point[][] contours, out _, RetrievalModes.List, ContourApproximationModes.ApproxSimple);
				foreach (Point[] contour in contours)
				{
					Point[] p = Cv2.ApproxPolyDP(contour, 0.02 * Cv2.ArcLength(contour, true), true);
					if (p.Length != 6 || Cv2.ContourArea(p) < 50)
					{
						continue;
					}
					int[] turns = Enumerable.Range(0, 6).Select(i => Math.Sign(Point.CrossProduct(p[i] - p[(i + 5) % 6], p[(i + 1) % 6] - p[i]))).ToArray();
					int[] inward = Enumerable.Range(0, 6).Where(i => turns.Count(t => t == turns[i]) == 1).ToArray();
					if (inward.Length != 1)
					{
						continue;
					}
					Point v = p[inward[0]];
					Point2f o = new Point2f(p[(inward[0] + 3) % 6].X, p[(inward[0] + 3) % 6].Y);
					int corner = v.X > o.X ? (v.Y > o.Y ? 0 : 3) : (v.Y > o.Y ? 1 : 2);
					if (expected.TryGetValue(corner, out Point2f e) && o.DistanceTo(e) < tolerance && (!found.TryGetValue(corner, out Point2f f) || o.DistanceTo(e) < f.DistanceTo(e)))
					{
						found[corner] = o;
					}
				}
			}
			return found;
		}

		private static Mat Matrix(double a, double b, double c, double d, double e, double f)
		{
			return Mat.FromArray(new double[,] { { a, b, c }, { d, e, f }, { 0, 0, 1 } });
		}

		/// <summary>
		/// Chessboard squares to printer inches.
		/// </summary>
		private static Mat ToPrinter(CalibrationInfo c)
		{
			double a = c.Angle * Math.PI / 180;
			return Matrix(c.ScaleX * Math.Cos(a), -c.ScaleY * Math.Sin(a), c.OffsetX, c.ScaleX * Math.Sin(a), c.ScaleY * Math.Cos(a), c.OffsetY);
		}

		#endregion
	}
}
