/*
 * Runs the camera manager end to end on an image file: each test writes a known gradient to a PNG,
 * points ACCULINE_CAMERA_IMAGE at it and expects live frames and stills to match it pixel for
 * pixel. CameraManager is one shared instance, so the tests share a collection and Dispose stops
 * the camera after each.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using AccuLine;
using AccuLine.Properties;
using AlroNor;
using DSLab;
using Xunit;

namespace AccuLine.Tests
{
	[Collection("Camera")]
	public class CameraTests : IDisposable
	{
		string imageFile = Path.Combine(Path.GetTempPath(), "camera-" + Guid.NewGuid() + ".png");
		Bitmap image = new Bitmap(64, 48, PixelFormat.Format24bppRgb);
		CameraManager manager = CameraManager.GetInstance();

		public CameraTests()
		{
			// R = 4x, G = 5y and B = 255 - x - y stay within 0..255 for 64x48 and give every pixel
			// its own colour, so a shift, flip or swapped channel fails the comparison.
			for (int y = 0; y < image.Height; y++)
				for (int x = 0; x < image.Width; x++)
					image.SetPixel(x, y, Color.FromArgb(x * 4, y * 5, 255 - x - y));
			image.Save(imageFile, ImageFormat.Png);
			Environment.SetEnvironmentVariable("ACCULINE_CAMERA_IMAGE", imageFile);
		}

		public void Dispose()
		{
			manager.StopCamera();
			File.Delete(imageFile);
		}

		void StartListedCamera()
		{
			CxFilterInfo camera = CameraManager.GetCameras()[0];
			// The chosen camera is stored in the settings before it is started.
			Settings.Default.CurrentCameraDevice = camera.MonikerString;
			manager.SelectCameraStart(camera);
			Assert.True(manager.CameraInitialized);
		}

		void AssertImage(Bitmap frame)
		{
			Assert.Equal(image.Size, frame.Size);
			// PNG is lossless, so the ARGB comparison is exact.
			for (int y = 0; y < image.Height; y++)
				for (int x = 0; x < image.Width; x++)
					Assert.Equal(image.GetPixel(x, y).ToArgb(), frame.GetPixel(x, y).ToArgb());
		}

		[Fact]
		public void LiveFramesSnapshotSettingsAndStop()
		{
			Bitmap frame = null, snapshot = null;
			var gotFrame = new ManualResetEventSlim();
			var gotSnapshot = new ManualResetEventSlim();
			// Only the first frame is kept, copied so it outlives the event.
			manager.GetNewFrame += (s, e) => { if (!gotFrame.IsSet) { frame = new Bitmap(e.Frame); gotFrame.Set(); } };
			manager.GetSnapshot += (s, e) => { snapshot = new Bitmap(e.Frame); gotSnapshot.Set(); };

			StartListedCamera();
			Assert.True(gotFrame.Wait(5000));
			AssertImage(frame);

			// Stills are only handed out 4 seconds after the start.
			for (int i = 0; i < 20 && !gotSnapshot.IsSet; i++) {
				// Asked again every half second, up to 20 times, 10 seconds in all.
				manager.TakeSnapshot(false);
				gotSnapshot.Wait(500);
			}
			Assert.True(gotSnapshot.IsSet);
			AssertImage(snapshot);

			int value = 0, flag = 0;
			// value and flag are reused for both reads; each call overwrites them.
			Assert.True(manager.Camera.GetCameraProperty(CameraControlProperty.Exposure, ref value, ref flag));
			Assert.Equal(new[] { See3Cam_CU130.defExposureLevel, (int)CameraControlFlags.Auto }, new[] { value, flag });
			Assert.True(manager.Camera.GetCameraProperty(CameraControlProperty.Focus, ref value, ref flag));
			Assert.Equal(new[] { See3Cam_CU130.defFocusLevel, (int)CameraControlFlags.Manual }, new[] { value, flag });

			manager.StopCamera();
			// After stopping, the capture thread must end and the camera must no longer report
			// ready.
			Assert.True(manager.Camera.WaitToFinishThread());
			Assert.False(manager.Camera.CameraReadyHard);
		}

		[Fact]
		public void LostDeviceRaisesDeviceLostAndRetry()
		{
			StartListedCamera();
			var lost = new ManualResetEventSlim();
			var retry = new ManualResetEventSlim();
			// Handlers are added after the start, so only the loss caused below is seen.
			manager.DeviceLost += s => lost.Set();
			manager.Camera.RetryToConnect += () => retry.Set();

			// Removing the image file is what makes the device go missing.
			File.Delete(imageFile);
			Assert.True(lost.Wait(5000));
			// The manager's own handler comes first: it waits 5 seconds and finds no camera.
			Assert.True(retry.Wait(10000));
			Assert.False(manager.Camera.CameraReadyHard);
		}
	}
}
