/*
 * Owns the single camera used by the application: it lists the capture filters, keeps only devices
 * whose moniker contains one of the two supported device IDs, picks the one matching the saved
 * moniker, builds a device-specific CaptureDevice and re-raises its frame, snapshot, error and
 * device-lost events. SelectCameraStart writes per-model exposure and focus defaults, then
 * TryToStartCameraFromSettings stops any running device, InitializeCamera creates and starts a new
 * one, and RefreshCameraSettings applies exposure and focus with retries. The device's
 * RetryToConnect event calls TryToStartCameraWithWait, which stops, waits five seconds and runs
 * the same start path again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DradaBex;
using SelvaLix.Code;
using SelvaLix.Types;
using AlroNor;
using DSLab;
using AccuLine.Properties;

namespace AccuLine
{
	/// <summary>
	/// Eager singleton: the constructor is private and the only instance is created in a static
	/// field and returned by GetInstance.
	/// </summary>
	public class CameraManager {
		#region Calibration Flag
		//[1,2,9-1] 매크로 인쇄 Calibration은 플로우 진행 후 다시 카메라 위치를 회복하기 위한 변수
		public bool calibrating {
			// Copied onto each new device in InitializeCamera; TakeSnapshot passes its own flag to
			// the device without changing this property.
			get;
			set;
		}

		/// <summary>
		/// Set by SelectCameraStart, then replaced by TryToStartCameraFromSettings with the
		/// enumerated device whose moniker equals the saved setting.
		/// </summary>
		public DSLab.CxFilterInfo CurrentCameraDeviceInfo { get; private set; }
		public AlroNor.CaptureDevice Camera { get; private set; }
		public bool CameraFound { get; set; }
		/// <summary>
		/// Becomes true only after the device initializes and StartCamera succeeds; StopCamera and
		/// every InitializeCamera failure set it back to false.
		/// </summary>
		public bool CameraInitialized { get; set; }

		/// <summary>
		/// Static and separate from CurrentCameraDeviceInfo; it is only read and written through
		/// GetCurCamera and SetCurCamera.
		/// </summary>
		private static CxFilterInfo curCamera {
			get;
			set;
		}

		public static CxFilterInfo GetCurCamera() {
			return curCamera;
		}

		public static void SetCurCamera(CxFilterInfo camera) {
			curCamera = camera;
		}
		//OnNewFrame 함수 대체 방식
		[Category("Action")]
		public event AlroNor.GetNewFrameEventHandler GetNewFrame;
		[Category("Action")]
		public event AlroNor.GetNewFrameEventHandler GetSnapshot;
		[Category("Errors")]
		public event AlroNor.VideoSourceErrorEventHandler VideoSourceError;
		[Category("Action")]
		public event AlroNor.DeviceLostHandler DeviceLost;
		#endregion //Calibration Flag

		/// <summary>
		/// Created on first use of the type.
		/// </summary>
		private static CameraManager _cameraManager = new CameraManager();

		public static CameraManager GetInstance() {
			return _cameraManager;
		}

		private CameraManager() {
			//2020.07.23 1.0.3.0 add calibrating flag
			calibrating = false;
			CameraFound = false;
		}

		/// <summary>
		/// The start path looks up the device by Settings.Default.CurrentCameraDevice rather than
		/// by info, so a saved moniker that matches no connected device resets CameraFound and ends
		/// in the error box. A null info does nothing and leaves CameraFound false.
		/// </summary>
		public void SelectCameraStart(DSLab.CxFilterInfo info) {
			CameraFound = false;
			if(info != null) {
				this.CurrentCameraDeviceInfo = info;
				CameraFound = true;

				//Set Camera setting default value
				SetCameraDefaultSettings(info);

				this.TryToStartCameraFromSettings();
				// Equivalent to "not found or not initialized": for example, a device that was
				// found but whose InitializeCamera threw still shows the -3000 error.
				if(!this.CameraFound || (this.CameraFound && !this.CameraInitialized)) {
					Common.LogError(
						-3000,
						Resources.ErrInitCamera
					);

					MessageBox.Show(Resources.ErrInitCamera + "(-3000)",
						Resources.ErrTitleInitCamera,
						MessageBoxButtons.OK, MessageBoxIcon.Error
					);
				}
			}
		}

		public void TryToStartCameraWithWait() {
			if(this.Camera != null) {
				this.StopCamera();
			}
			// Blocks the calling thread, which may be the device's RetryToConnect caller, for five
			// seconds before restarting.
			Thread.Sleep(5000);
			this.TryToStartCameraFromSettings();
		}

		public void TryToStartCameraFromSettings() {
			// Spins without sleeping until the device reports ready; the stopwatch is paused only
			// around the check, so elapsed time accumulates and the wait gives up after about 5000
			// ms.
			if(this.Camera != null && this.Camera.Camera_Connected) {
				var stopwatch = new Stopwatch();
				stopwatch.Start();
				while(!this.Camera.CameraReadySoft) {
					stopwatch.Stop();
					if(stopwatch.ElapsedMilliseconds > 5000) {
						break;
					}
					stopwatch.Start();
				}
			}

			Common.LogEvent("---START : Try to start camera from settings---");
			var settings_monikerString = Settings.Default.CurrentCameraDevice;

			var devices = GetCameras();

			// If several devices match the saved moniker, the last one in the list wins, because
			// the loop does not break. With no devices at all, the running camera is left
			// untouched.
			this.CameraFound = false;
			if(devices.Count > 0) {
				foreach(var device in devices) {
					if(device.MonikerString == settings_monikerString) {
						this.CurrentCameraDeviceInfo = device;
						this.CameraFound = true;

						Common.LogEvent("Camera found from settings:" + device.MonikerString);
					}
				}

				// The old device is stopped whether or not a match was found; a thread-wait
				// timeout is shown, logged as -3001 and then ignored.
				try {
					if(this.Camera != null) {
						this.StopCamera();
						var waitCompleteResult = this.Camera.WaitToFinishThread();
						if(!waitCompleteResult)
						{
							MessageBox.Show("TimeOut");
							throw new Exception("TimeOut");
						}
					}
				} catch(Exception e) {
					Common.LogError(-3001, e);
				}

				if(this.CameraFound) {
					try {
						if(this.Camera != null && this.Camera.DebugFlag) {
							Console.WriteLine("*****Camera Stopped");
						}
						// InitializeCamera throws on every failure; the catch below logs it, so
						// CameraInitialized stays false and RefreshCameraSettings is skipped.
						InitializeCamera(); //대기 시간이 필요한 Initialize

						// USB 2.0 devices get an extra two seconds before their properties are
						// set.
						if(this.Camera.IsUSB30 == false) {
							Thread.Sleep(2000);//2초 초과 시간필요 2016-12-23
						}

						RefreshCameraSettings();

					} catch(Exception e) {
						Common.LogError(-3001, e);
					}
				}
			}
			Common.LogEvent("---END : Try to start camera from settings---");
		}

		public void InitializeCamera() {
			if(this.CameraFound && this.CurrentCameraDeviceInfo != null) {
				try {
					// A failed construction is tried once more; a second failure goes to the outer
					// catch, which wraps it with the inner exception.
					try {
						this.Camera = InitializeCaptureDevice(CurrentCameraDeviceInfo);
					} catch {
						this.Camera = InitializeCaptureDevice(CurrentCameraDeviceInfo);
					}

					// The handler is attached to each newly built device object, so a reconnect
					// request from it restarts through TryToStartCameraWithWait.
					this.Camera.RetryToConnect += TryToStartCameraWithWait;

					if(this.Camera != null) {

						this.Camera.calibrating = this.calibrating;

						// StartCamera is reached only after InitializeDevice reports success, and
						// CameraInitialized is set only if StartCamera does not throw.
						if(this.Camera.InitializeDevice() == false) {
							this.CameraInitialized = false;
							throw new Exception("Camera failed to initialize: Could not find video or snapshot capabilities.");
						}

						this.StartCamera();
						this.CameraInitialized = true;
					} else {
						this.CameraInitialized = false;
						throw new Exception("Camera failed to initialize during initization process.");
					}
				} catch(Exception e) {
					this.CameraInitialized = false;
					throw new Exception("Camera failed to initialize during initization process.", e);
				}
			}
		}

		public static CaptureDevice InitializeCaptureDevice(CxFilterInfo info) {
			if(info == null) {
				throw new Exception("Camera Device Info was empty.");
			}

			try {
				// The device IDs are used as regular expression patterns here, checked in order
				// See3CAM then BRIO; a moniker matching neither gets the generic CaptureDevice.
				var see3CamRegex = new Regex(Common.devID_See3CAM_CU130);
				if(see3CamRegex.IsMatch(info.MonikerString)) {
					Common.LogEvent("Instaniate See3Cam_CU130");
					return new See3Cam_CU130(info.MonikerString);
				}

				//Logicool_BRIO
				var logicoolRegex = new Regex(Common.devID_Logicool_BRIO);
				if(logicoolRegex.IsMatch(info.MonikerString)) {
					Common.LogEvent("Instaniate Logicool BRIO");
					return new Logicool_BRIO(info.MonikerString);
				}

				Common.LogEvent("Instaniate CaptureDevice");
				return new CaptureDevice(info.MonikerString);

			} catch(Exception e) {
				throw new Exception("Error initializing capture device.", e);
			}
		}

		/// <summary>
		/// Filters by plain substring on the moniker, whereas InitializeCaptureDevice matches the
		/// same IDs as regular expressions; an empty result makes TryToStartCameraFromSettings skip
		/// the restart.
		/// </summary>
		public static List<CxFilterInfo> GetCameras() {
			List<CxFilterInfo> allCameras;
			List<CxFilterInfo> retCameras = new List<CxFilterInfo>();

			allCameras = Axi.GetFilterList(Guid.Parse("{860BB310-5D01-11d0-BD3B-00A0C911CE86}"));
			foreach(var camera in allCameras) {
				if((camera.MonikerString.Contains(Common.devID_See3CAM_CU130)) ||
					(camera.MonikerString.Contains(Common.devID_Logicool_BRIO))) {
					retCameras.Add(camera);
				}
			}
			return retCameras;
		}

		/// <summary>
		/// Only raises a flag on the device and does nothing when there is no device.
		/// </summary>
		public void TakeSnapshot(bool calibrating) {
			if(this.Camera != null) {
				this.Camera.calibrating = calibrating;
				this.Camera.snapshotTrigger = true;
			}
		}

		/// <summary>
		/// Handlers are removed before disconnecting, so no further events are forwarded. The
		/// Camera reference is kept, so later null checks still see a device. Errors are logged as
		/// -1002 and swallowed.
		/// </summary>
		public void StopCamera() {
			try {
				if(this.Camera != null) {
					this.Camera.GetNewFrame -= cameraManager_GetNewFrame;
					this.Camera.GetSnapshot -= cameraManager_GetSnapShot;

					this.Camera.VideoSourceError -= this.cameraManager_VideoSourceError;
					this.Camera.DeviceLost -= this.cameraManager_DeviceLost;

					Camera.Camera_Disconnect();
					this.CameraInitialized = false;

					Common.LogEvent("Camera stopped : " + this.Camera.DeviceMoniker);

					GC.Collect();
				}
			} catch(Exception e) {
				Common.LogError(-1002, e);
			}
		}

		/// <summary>
		/// Each call adds the four handlers again, so calling it twice without StopCamera would
		/// forward every event twice.
		/// </summary>
		public void StartCamera() {
			try {
				this.Camera.GetNewFrame += cameraManager_GetNewFrame;
				this.Camera.GetSnapshot += cameraManager_GetSnapShot;

				this.Camera.VideoSourceError += this.cameraManager_VideoSourceError;
				this.Camera.DeviceLost += this.cameraManager_DeviceLost;

				Camera.CaptureStart();

			} catch(Exception e) {
				Common.LogError(-3002, e);
				// InitializeCamera must not mark a camera that did not start as initialized.
				throw;
			}
		}

		//Add code for set camera settings. 2016.03.15
		public void RefreshCameraSettings() {
			// Focus is set only for devices that report autofocus support.
			if(this.Camera != null && this.CameraInitialized) {
				this.RefreshExposureSettings();
				if(this.Camera.provideAutoFocus) {
					this.RefreshFocusSettings();
				}
			}
		}

		private void RefreshExposureSettings() {
			CameraControlFlags flags;
			bool result = false;
			if(Settings.Default.CameraExposureAuto) {
				flags = CameraControlFlags.Auto;
			} else {
				flags = CameraControlFlags.Manual;
			}

			//retry to set about 10 secs //2020.07.23 edit wait time
			for(int i = 0; i < 10; i += 1) {
				result =  Camera.SetCameraProperty(CameraControlProperty.Exposure,
					Settings.Default.CameraExposureLevel,
					(int)flags
				);
				if (result) {
					break;
				}
				Thread.Sleep(1000);
			}

			// retry 초과시 동작 여부 확인 코드 추가 - 2020-07-26
			// 실패해도 그대로 진행. 에러 코드 따로 없음.
			if(result) {
				string state;
				// Manual mode is logged as "None".
				if(flags == CameraControlFlags.Auto) {
					state = "Auto";
				} else {
					state = "None";
				}

				Common.LogEvent("Set camera exposure. : " + state);
			} else {
				Common.LogEvent("Failed to set camera exposure.");
				// A failure only shows a message; startup carries on with whatever exposure the
				// device has.
				MessageBox.Show(Resources.ErrSetExposureFailed);
			}
		}

		private void RefreshFocusSettings() {
			CameraControlFlags flags;
			bool result = false;
			if(Settings.Default.CameraFocusAuto) {
				flags = CameraControlFlags.Auto;
			} else {
				flags = CameraControlFlags.Manual;
			}
			//retry to set about 10 secs //2020.07.23 edit wait time
			for(int i = 0; i < 10; i += 1) {
				result = Camera.SetCameraProperty(CameraControlProperty.Focus,
					Settings.Default.CameraFocusLevel,
					(int)flags
				);
				if(result) {
					break;
				}
				Thread.Sleep(1000);
			}
			// retry 초과시 동작 여부 확인 코드 추가 - 2020-07-26
			// 실패해도 그대로 진행. 에러 코드 따로 없음.
			if(result) {
				string state;

				if(flags == CameraControlFlags.Auto) {
					state = "Auto";
				} else {
					state = "None";
				}
				Common.LogEvent("Set camera Focus. : " + state);
			} else {
				Common.LogEvent("Failed to set camera Focus.");
				MessageBox.Show(Resources.ErrSetFocusFailed);
			}
		}

		/// <summary>
		/// These forwarders pass the device as sender, not this manager.
		/// </summary>
		private void cameraManager_GetNewFrame(object sender, GetNewFrameEventArgs e) {
			if(GetNewFrame != null) GetNewFrame(sender, e);
		}

		private void cameraManager_GetSnapShot(object sender, GetNewFrameEventArgs e) {
			if(GetSnapshot != null) GetSnapshot(sender, e);
		}

		private void cameraManager_DeviceLost(object sender) {
			if(DeviceLost != null) DeviceLost(sender);
		}

		private void cameraManager_VideoSourceError(object sender, VideoSourceErrorEventArgs e) {
			if(VideoSourceError != null) VideoSourceError(sender, e);
		}

		public void CheckUSB20() { //[Method] it is a debug method check is usb3.0
			// SetDummyCamera also marks the camera initialized, so this check runs for a dummy
			// device too.
			if(CameraInitialized) {
				if(Camera.IsUSB30 == false) {
					MessageBox.Show(Resources.WarUSB20, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					Common.LogWarning("Connected with USB2.0");
				}
			}
		}

		/// <summary>
		/// BRIO is tested before See3CAM here, by substring, and a null info throws
		/// NullReferenceException.
		/// </summary>
		public CameraType GetCameraTypeFromFilter(CxFilterInfo info) {
			if(info.MonikerString.Contains(Common.devID_Logicool_BRIO)) {
				return CameraType.Logicool_Brio;

			} else if(info.MonikerString.Contains(Common.devID_See3CAM_CU130)) {
				return CameraType.See3Cam_CU130;
			}

			return CameraType.Unknown;
		}

		private void SetCameraDefaultSettings(CxFilterInfo info) {
			// The default label shares the See3CAM branch, so an unknown type receives the See3CAM
			// exposure and focus defaults. The values are written to Settings.Default but not
			// saved here.
			switch(GetCameraTypeFromFilter(info)) {
				default:
				case CameraType.See3Cam_CU130:
					//Set Exposure settings
					Settings.Default.CameraExposureAuto = See3Cam_CU130.defExposureAuto;
					Settings.Default.CameraExposureLevel = See3Cam_CU130.defExposureLevel;

					//Set Focus settings
					Settings.Default.CameraFocusAuto = See3Cam_CU130.defFocusAuto;
					Settings.Default.CameraFocusLevel = See3Cam_CU130.defFocusLevel;
					break;

				case CameraType.Logicool_Brio:
					//Set Exposure settings
					Settings.Default.CameraExposureAuto = Logicool_BRIO.defExposureAuto;
					Settings.Default.CameraExposureLevel = Logicool_BRIO.defExposureLevel;

					//Set Focus settings
					Settings.Default.CameraFocusAuto = Logicool_BRIO.defFocusAuto;
					Settings.Default.CameraFocusLevel = Logicool_BRIO.defFocusLevel;
					break;
			}
		}

		/// <summary>
		/// Chooses by the device's own type; for BRIO the caller's isUSB30 picks the 4K or full HD
		/// lens file. No device or another type yields an empty string.
		/// </summary>
		public string GetLensFileName(bool isUSB30) {
			if(this.Camera != null) {
				switch(this.Camera.type) {
					default:
						return "";
					case CameraType.See3Cam_CU130:
						return See3Cam_CU130.LensFileName;
					case CameraType.Logicool_Brio:
						if(isUSB30)
							return Logicool_BRIO.LensFileName_4K;
						else
							return Logicool_BRIO.LensFileName_fullHD;
				}
			}
			return "";
		}

		/// <summary>
		/// Builds a device with its parameterless constructor and never starts it or subscribes to
		/// it, yet marks it found and initialized, so RefreshCameraSettings would try to set its
		/// properties.
		/// </summary>
		public void SetDummyCamera(PrinterType type) {
			switch(type) {
				case PrinterType.AccuLine:
				case PrinterType.AccuLine_MI:
				case PrinterType.AccuLine_MulP:
					this.Camera = new See3Cam_CU130();
					break;

				case PrinterType.AccuLine_MN:
				case PrinterType.AccuLine_LP35:
					this.Camera = new Logicool_BRIO();
					break;

				default:
					this.Camera = new CaptureDevice();
					break;
			}
			this.CameraFound = true;
			this.CameraInitialized = true;
		}
	}
}
