/*
 * Runs the wizard's calibration step. Showing the control subscribes to the camera's snapshot and
 * error events and asks for one snapshot. The snapshot handler runs on the camera's thread: it
 * passes the frame and the lens file to GT300AlignmentFeatureSet.Calibrate, writes the result to
 * the settings folder when it succeeds, and sends a message to ShowResult on the UI thread.
 * waitingSnapshot and Cancelled together decide whether an arriving frame or camera error is
 * handled. CalibrationResult, GTCalibrationResult and Completed carry the outcome to the hosting
 * dialog.
 */
using AlroNor;
using SelvaLix.Code;
using SelvaLix.Types;
using ASDetectionFeatures.DetectionFeatures.GTSeries;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AccuLine.Calibration
{
    /// <summary>
    /// Wizard user control 4: a still of the printed chessboard is taken and the camera is
    /// calibrated with it; the result is written to the settings folder.
    /// </summary>
    public partial class Calibrating : UserControl
    {
        #region Fields

        private CameraManager cameraManager = CameraManager.GetInstance();
        /// <summary>
        /// Calibrate reads this object's CalibrationChessboardWidth and Height, so they must be set
        /// before this step runs.
        /// </summary>
        private GT300AlignmentFeatureSet alignmentFeatureSet;

        /// <summary>
        /// Set while a snapshot has been asked for and not yet handled, so other snapshots are
        /// left alone.
        /// </summary>
        private bool waitingSnapshot = false;

        #endregion

        #region Properties

        /// <summary>
        /// Set only on success and not cleared by StartCalibration, so a failed retry leaves the
        /// previous result here.
        /// </summary>
        public CalibrationInfo CalibrationResult { get; set; }
        public GTCalibrationInfo GTCalibrationResult { get; set; }
        public bool Completed { get; private set; }

        /// <summary>
        /// Set when the dialog closes; a snapshot that arrives afterwards is not used.
        /// </summary>
        public bool Cancelled { get; set; }

        #endregion

        #region Constructors

        public Calibrating(GT300AlignmentFeatureSet alignmentFeatureSet)
        {
            InitializeComponent();
            this.alignmentFeatureSet = alignmentFeatureSet;
        }

        #endregion

        #region Events

        /// <summary>
        /// Showing the step subscribes to the camera and starts the calibration; hiding it
        /// unsubscribes.
        /// </summary>
        private void Calibrating_VisibleChanged(object sender, EventArgs e)
        {
            if ( this.Visible )
            {
                cameraManager.GetSnapshot += new GetNewFrameEventHandler(cameraManager_SnapshotFrame);
                cameraManager.VideoSourceError += new VideoSourceErrorEventHandler(cameraManager_VideoSourceError);
                StartCalibration();
            }
            else
            {
                // Cleared before unsubscribing, so a snapshot already on its way when the step is
                // hidden is dropped.
                waitingSnapshot = false;
                // Removing a new delegate instance works because delegates are equal when their
                // target and method match.
                cameraManager.GetSnapshot -= new GetNewFrameEventHandler(cameraManager_SnapshotFrame);
                cameraManager.VideoSourceError -= new VideoSourceErrorEventHandler(cameraManager_VideoSourceError);
            }
        }

        private void StartCalibration()
        {
            Completed = false;
            ButtonCalibrate.Enabled = false;
            ButtonFinish.Enabled = false;
            LabelWorking.Visible = true;
            LabelComplete.Visible = false;
            LabelError.Visible = false;
            // Set before TakeSnapshot, so a frame that arrives at once on the camera's thread is
            // still accepted.
            waitingSnapshot = true;
            cameraManager.TakeSnapshot(true);
        }

        /// <summary>
        /// Runs on the camera's thread: the snapshot is calibrated with and the files are written
        /// there, and the result is shown on the UI thread.
        /// </summary>
        public void cameraManager_SnapshotFrame(object sender, GetNewFrameEventArgs e)
        {
            if ( !waitingSnapshot || Cancelled )
            {
                return;
            }
            // Cleared at once, so a second frame arriving during the calibration is ignored.
            waitingSnapshot = false;

            string message;
            try
            {
                // The lens file is chosen by the camera's USB type and is looked for beside the
                // executable.
                string lensFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, cameraManager.GetLensFileName(cameraManager.Camera.IsUSB30));
                // new Bitmap copies the frame, so Calibrate works on its own bitmap and not the
                // camera's.
                ErrorDetailes retObj = alignmentFeatureSet.Calibrate(new Bitmap(e.Frame), lensFilePath, out CalibrationInfo calInfo, out GTCalibrationInfo gtCalInfo);

                switch ( retObj.code )
                {
                    case 0:
                        string path = Common.GetSettingFolderPath();
                        Directory.CreateDirectory(path);
                        // Saved before the results are set: if writing throws, the catch reports
                        // -2017 and Completed stays false.
                        alignmentFeatureSet.SaveCalibrationInfo(path, calInfo, gtCalInfo);
                        CalibrationResult = calInfo;
                        GTCalibrationResult = gtCalInfo;
                        Completed = true;
                        Common.LogEvent("Calibration completed");
                        // No text is needed, because ShowResult hides the error label when
                        // Completed is true.
                        message = "";
                        break;
                    case -2014:
                        Common.LogError(retObj.code, retObj.ex);
                        message = Properties.Resources.ErrBoardNotFound + "(-2014)";
                        break;
                    case -2003:
                        Common.LogError(retObj.code, retObj.ex);
                        message = Properties.Resources.ErrLMakerNotFound + "(-2003)";
                        break;
                    // This also covers -2024, when the lens file or the snapshot could not be
                    // used.
                    default:
                        Common.LogError(retObj.code, retObj.ex);
                        message = Properties.Resources.ErrInternal + "(" + retObj.code + ")";
                        break;
                }
            }
            catch ( Exception ex )
            {
                // Anything thrown lands here, for example a failed write of the calibration files.
                Common.LogError(-2017, ex);
                message = Properties.Resources.ErrInternal + "(-2017)";
            }

            if ( !Cancelled )
            {
                // BeginInvoke does not wait, so the camera's thread returns without blocking on
                // the UI.
                this.BeginInvoke(new Action<string>(ShowResult), message);
            }
        }

        public void cameraManager_VideoSourceError(object sender, VideoSourceErrorEventArgs e)
        {
            // Logged even when no snapshot is awaited, though the user is only told while one is.
            Common.LogError(-2016, e.Exception);
            if ( waitingSnapshot && !Cancelled )
            {
                waitingSnapshot = false;
                this.BeginInvoke(new Action<string>(ShowResult), Properties.Resources.ErrCamNotWork + "(-2016)");
            }
        }

        /// <summary>
        /// Shows the completion, or the error message when the calibration failed.
        /// </summary>
        private void ShowResult(string message)
        {
            LabelWorking.Visible = false;
            LabelComplete.Visible = Completed;
            LabelError.Text = message;
            LabelError.Visible = !Completed;
            // Calibrate is offered again only after a failure, for a retry; Finish only after a
            // success.
            ButtonCalibrate.Enabled = !Completed;
            ButtonFinish.Enabled = Completed;
        }

        private void ButtonCalibrate_Click(object sender, EventArgs e)
        {
            StartCalibration();
        }

        private void ButtonBack_Click(object sender, EventArgs e)
        {
            // Hiding this step raises VisibleChanged, which unsubscribes from the camera before
            // the focus step is shown.
            PrinterCalibration.calibratingCtrl.Visible = false;
            PrinterCalibration.calibratingCtrl.Enabled = false;
            PrinterCalibration.forcusCtrl.Visible = true;
            PrinterCalibration.forcusCtrl.Enabled = true;
        }

        private void ButtonFinish_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it.
            this.ParentForm.DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
