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

			// The red outline of the panel that tells no board is seen leaves the paint's graphics usable.
			using (Bitmap canvas = new Bitmap(298, 40))
			using (Graphics g = Graphics.FromImage(canvas))
			using (FocusError panel = new FocusError())
			{
				typeof(FocusError).GetMethod("OnPaint", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(panel, new object[] { new PaintEventArgs(g, panel.ClientRectangle) });
				g.FillRectangle(Brushes.Blue, 5, 5, 1, 1);
				Assert.Equal(Color.Red.ToArgb(), canvas.GetPixel(0, 20).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), canvas.GetPixel(5, 5).ToArgb());
			}
		}

		[Fact]
		public void CalibratingStepWritesTheCalibrationFromACameraSnapshot()
		{
			string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
			string folder = Common.GetSettingFolderPath();
			Assert.StartsWith(home, folder);

			string imageFile = Path.Combine(home, "camera.png");
			Directory.CreateDirectory(home);
			using (Mat perspective = new Mat())
			{
				AlignmentFeatureTests.ChessboardInPerspective(perspective).Save(imageFile, ImageFormat.Png);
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
				while (!step.Completed && watch.ElapsedMilliseconds < 30000)
				{
					Application.DoEvents();
					Thread.Sleep(50);
				}

				Assert.True(step.Completed, step.Controls.Find("LabelError", true)[0].Text);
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
