using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AccuLine.Calibration;
using AlroNor;
using ASDetectionFeatures.DetectionFeatures.GTSeries;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using SelvaLix.Code;
using Xunit;

namespace AccuLine.Tests
{
	[Collection("Camera")]
	public class SettingsWizardTests
	{
		/// <summary>
		/// A white image with a board of squares x rows of 50-pixel squares at (100, 100), or blank.
		/// </summary>
		private static Bitmap Board(int squares, int rows)
		{
			Bitmap b = new Bitmap(800, 600, PixelFormat.Format24bppRgb);
			using (Graphics g = Graphics.FromImage(b))
			{
				g.Clear(Color.White);
				for (int x = 0; x < squares; x++)
					for (int y = 0; y < rows; y++)
						if ((x + y) % 2 == 0)
							g.FillRectangle(Brushes.Black, 100 + 50 * x, 100 + 50 * y, 50, 50);
			}
			return b;
		}

		/// <summary>
		/// The contrast the focus step shows after two frames, the second once detection may run again.
		/// </summary>
		private static string ContrastAfterTwoFrames(Bitmap frame)
		{
			using (Forcusing focus = new Forcusing())
			{
				focus.Focusing_GetNewFrame(null, new GetNewFrameEventArgs(frame));
				Thread.Sleep(300);
				focus.Focusing_GetNewFrame(null, new GetNewFrameEventArgs(frame));
				return focus.Controls.Find("LabelContrastValue", true)[0].Text;
			}
		}

		[Fact]
		public void FocusStepScoresTheBoardAndNotABlankImage()
		{
			// The settings' board (10 x 7 squares): windows on its corners are half black, half white.
			Assert.InRange(double.Parse(ContrastAfterTwoFrames(Board(10, 7))), 100, 128);
			Assert.Equal("0", ContrastAfterTwoFrames(Board(0, 0)));
		}

		[Fact]
		public void CalibratingStepWritesTheCalibrationFromACameraSnapshot()
		{
			string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
			string folder = Common.GetSettingFolderPath();
			Assert.StartsWith(home, folder);

			// The mat at 40 pixels an inch: L marks at the corners of the 24-inch area and a 10 x 8
			// board of half-inch squares in the middle, seen in perspective.
			Bitmap flat = new Bitmap(1040, 1040);
			using (Graphics g = Graphics.FromImage(flat))
			{
				g.Clear(Color.White);
				g.TranslateTransform(40, 40);
				g.ScaleTransform(40, 40);
				PointF[] l = { new PointF(0, 0), new PointF(1, 0), new PointF(1, .25f), new PointF(.25f, .25f), new PointF(.25f, 1), new PointF(0, 1) };
				foreach (int c in new[] { 0, 1, 2, 3 })
				{
					float sx = c == 1 || c == 2 ? -1 : 1, sy = c >= 2 ? -1 : 1;
					g.FillPolygon(Brushes.Black, l.Select(p => new PointF(12 - 12 * sx + sx * p.X, 12 - 12 * sy + sy * p.Y)).ToArray());
				}
				for (int x = 0; x < 10; x++)
					for (int y = 0; y < 8; y++)
						if ((x + y) % 2 == 0)
							g.FillRectangle(Brushes.Black, 9.5f + x / 2f, 10 + y / 2f, 0.5f, 0.5f);
			}
			string imageFile = Path.Combine(home, "camera.png");
			Directory.CreateDirectory(home);
			using (Mat perspective = Cv2.GetPerspectiveTransform(new[] { new Point2f(0, 0), new Point2f(1040, 0), new Point2f(1040, 1040), new Point2f(0, 1040) },
				new[] { new Point2f(150, 60), new Point2f(1130, 110), new Point2f(1200, 900), new Point2f(90, 860) }))
			using (Mat src = flat.ToMat())
			using (Mat dst = new Mat())
			{
				Cv2.WarpPerspective(src, dst, perspective, new OpenCvSharp.Size(1280, 960), InterpolationFlags.Linear, BorderTypes.Constant, Scalar.White);
				dst.ToBitmap().Save(imageFile, ImageFormat.Png);
			}
			Environment.SetEnvironmentVariable("ACCULINE_CAMERA_IMAGE", imageFile);

			CameraManager manager = CameraManager.GetInstance();
			try
			{
				DSLab.CxFilterInfo camera = CameraManager.GetCameras()[0];
				AccuLine.Properties.Settings.Default.CurrentCameraDevice = camera.MonikerString;
				manager.SelectCameraStart(camera);
				// The camera gives stills from 4 seconds after its start.
				Thread.Sleep(4500);

				Calibrating step = new Calibrating(new GT300AlignmentFeatureSet { CalibrationChessboardWidth = 10, CalibrationChessboardHeight = 8 });
				step.Visible = false;
				IntPtr handle = step.Handle;
				step.Visible = true;
				Stopwatch watch = Stopwatch.StartNew();
				while (!step.Complated && watch.ElapsedMilliseconds < 30000)
				{
					Application.DoEvents();
					Thread.Sleep(50);
				}

				Assert.True(step.Complated, step.Controls.Find("LabelError", true)[0].Text);
				Assert.Equal(4, step.GTCalibrationResult.Marks.Count);
				Assert.All(new[] { "CB_Matrix.yml", "gtSanpcal.txt", "sanpcal.txt" }, f => Assert.True(File.Exists(Path.Combine(folder, f))));
			}
			finally
			{
				manager.StopCamera();
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
			}
		}
	}
}
