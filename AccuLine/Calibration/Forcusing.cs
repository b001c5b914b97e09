/*
 * Runs the focusing step of the printer calibration wizard. While the control is visible it
 * subscribes to the shared camera manager's frame event and keeps its own copy of the latest
 * frame. It searches each frame for the chessboard until the board is found. After that, it
 * measures contrast in five 100×100 squares centred on the board's four outer inner-corners and
 * its middle corner, and shows the result. The paint handler draws the frame scaled and centred,
 * with an error banner until detection succeeds. The focus checkbox and slider write the camera
 * focus settings and ask the camera manager to apply them.
 */
using AlroNor;
using SelvaLix.Code;
using ASDetectionFeatures.DetectionFeatures.GTSeries;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using SelvaLix.Types;

namespace AccuLine.Calibration
{
    public partial class Forcusing : UserControl
    {
        #region Fields

        /// <summary>
        /// Singleton shared with the other wizard steps, so subscriptions made here must be removed
        /// when the control hides.
        /// </summary>
        private CameraManager cameraManager = CameraManager.GetInstance();

        /// <summary>
        /// Top-left starts of the five contrast sample squares, set by DetectChessboard and read by
        /// every later frame.
        /// </summary>
        private PointF cbTopLeftRectStart;
        private PointF cbTopRightRectStart;
        private PointF cbBottomLeftRectStart;
        private PointF cbBottomRightRectStart;
        private PointF cbCenterRectStart;
        /// <summary>
        /// Board size from settings, counted in squares; detection looks for one fewer corner in
        /// each direction.
        /// </summary>
        private int boardWidth = Properties.Settings.Default.ChessboardWidth;
        private int boardHeight = Properties.Settings.Default.ChessboardHeight;

        /// <summary>
        /// This control owns this frame: each new frame replaces it and the old one is disposed.
        /// </summary>
        private Bitmap cameraFrame;
        private SizeF centerRectSize = new SizeF(100, 100);

        /// <summary>
        /// Counts down so that only the first three frames of each visible session are logged.
        /// </summary>
        private int notifyCountFrame = 3;
        /// <summary>
        /// Set while a detection attempt runs and for 50 ms after it; frames arriving in that
        /// window are dropped.
        /// </summary>
        private bool chessboardDetecting = false;
        private bool chessboardDetected = false;

        #endregion

        #region Constructors

        public Forcusing()
        {
            InitializeComponent();
        }

        ~Forcusing()
        {
            BitmapDispose(cameraFrame);
            // On the finalizer thread only the unmanaged side is released.
            Dispose(false);
        }

        #endregion

        #region Events

        private void Forcusing_VisibleChanged(object sender, EventArgs e)
        {
            // Showing the control starts a fresh session: detection state, contrast display and
            // the held frame are reset before frames are subscribed.
            if ( this.Visible ) // 활성화
            {
                if ( cameraManager.Camera.provideAutoFocus )
                {
                    LabelDescription.Text = Properties.Resources.FocusDescriptionAuto;
                }
                else
                {
                    LabelDescription.Text = Properties.Resources.FocusDescriptionManual;
                }

                notifyCountFrame = 3;
                chessboardDetecting = false;
                chessboardDetected = false;
                SetContrastValue(0);
                BitmapDispose(cameraFrame);
                cameraFrame = null;

                cameraManager.GetNewFrame += new GetNewFrameEventHandler(Focusing_GetNewFrame);

                // 초점설정
                PanelFocus.Visible = cameraManager.Camera.provideAutoFocus;
                CheckBoxFocusAuto.Checked = Properties.Settings.Default.CameraFocusAuto;
                // The range must be set before Value, because TrackBar throws when Value falls
                // outside Minimum..Maximum.
                SetSettingsRange(cameraManager.Camera.type);
                TrackBarFocus.Value = Properties.Settings.Default.CameraFocusLevel;
            }
            else // 비활성화
            {
                // Removing a new delegate works because delegates with the same target and method
                // compare equal.
                cameraManager.GetNewFrame -= new GetNewFrameEventHandler(Focusing_GetNewFrame);
                Properties.Settings.Default.Save();
            }
        }

        private delegate void SetContrastValueCallback(double value);
        /// <summary>
        /// Marshals to the UI thread with BeginInvoke when called from another thread, such as the
        /// frame handler. The value is shown with no decimals, so 37.6 displays as "38".
        /// </summary>
        private void SetContrastValue(double stdDev)
        {
            if ( LabelContrastValue.InvokeRequired )
            {
                var d = new SetContrastValueCallback(SetContrastValue);
                this.BeginInvoke(d, new object[] { stdDev });
            }
            else
            {
                LabelContrastValue.Text = stdDev.ToString("0");
            }
        }

        /// <summary>
        /// Disposes a non-null bitmap. Callers clear their own reference afterwards, as the
        /// visibility handler does.
        /// </summary>
        private void BitmapDispose(Bitmap bmp)
        {
            if ( bmp != null )
            {
                bmp.Dispose();
                bmp = null;
            }
        }

        public void Focusing_GetNewFrame(object sender, GetNewFrameEventArgs e)
        {
            if ( chessboardDetecting )
            {
                return;
            }

            if ( notifyCountFrame > 0 )
            {
                Common.LogEvent("Camera frame acquired");
                notifyCountFrame--;
            }

            // Keeps a private copy of the event frame and disposes the one it replaces.
            Bitmap currFrame = new Bitmap(e.Frame);

            if ( cameraFrame != null )
            {
                cameraFrame.Dispose();
            }
            cameraFrame = currFrame;

            if ( !chessboardDetected )
            {
                // Detection runs synchronously on the calling thread. The flag is cleared 50 ms
                // later by a background task, so frames in between are skipped.
                chessboardDetecting = true;

                try
                {
                    DetectChessboard();
                }
                catch ( Exception ex )
                {
                    // A board that is not found surfaces here as an exception. It is logged,
                    // chessboardDetected stays false, and the next accepted frame tries again.
                    Common.LogError(-2014, ex);
                }

                Task.Run(() =>
                {
                    Thread.Sleep(50);
                    chessboardDetecting = false;
                });
                SetContrastValue(0);
            }
            else
            {
                // 명암도 체크
                var chessboard1 = SelvaLix.Imaging.ImagingFunctions.GetImageHistogram(new Rectangle((int) cbTopLeftRectStart.X, (int) cbTopLeftRectStart.Y, (int) centerRectSize.Width, (int) centerRectSize.Height), cameraFrame);
                // Each square is centerRectSize wide and starts at the corner minus half that
                // size, so it is centred on the corner.
                var chessboard2 = SelvaLix.Imaging.ImagingFunctions.GetImageHistogram(new Rectangle((int) cbTopRightRectStart.X, (int) cbTopRightRectStart.Y, (int) centerRectSize.Width, (int) centerRectSize.Height), cameraFrame);
                var chessboard3 = SelvaLix.Imaging.ImagingFunctions.GetImageHistogram(new Rectangle((int) cbBottomLeftRectStart.X, (int) cbBottomLeftRectStart.Y, (int) centerRectSize.Width, (int) centerRectSize.Height), cameraFrame);
                var chessboard4 = SelvaLix.Imaging.ImagingFunctions.GetImageHistogram(new Rectangle((int) cbBottomRightRectStart.X, (int) cbBottomRightRectStart.Y, (int) centerRectSize.Width, (int) centerRectSize.Height), cameraFrame);
                var chessboard5 = SelvaLix.Imaging.ImagingFunctions.GetImageHistogram(new Rectangle((int) cbCenterRectStart.X, (int) cbCenterRectStart.Y, (int) centerRectSize.Width, (int) centerRectSize.Height), cameraFrame);
                var chessboardDst = new SelvaLix.Imaging.RGBHistogram();

                // The five regional histograms are accumulated into one. The last call passes
                // true, and the contrast figure is read from the combined result.
                SelvaLix.Imaging.ImagingFunctions.SumHistograms(chessboardDst, chessboard1, false);
                SelvaLix.Imaging.ImagingFunctions.SumHistograms(chessboardDst, chessboard2, false);
                SelvaLix.Imaging.ImagingFunctions.SumHistograms(chessboardDst, chessboard3, false);
                SelvaLix.Imaging.ImagingFunctions.SumHistograms(chessboardDst, chessboard4, false);
                SelvaLix.Imaging.ImagingFunctions.SumHistograms(chessboardDst, chessboard5, true);

                var contrast = Math.Round(chessboardDst.StdDevV, 4);
                SetContrastValue(contrast);
            }

            PictureBoxCapture.Invalidate();
        }

        private void ButtonBack_Click(object sender, EventArgs e)
        {
            // Hiding this control fires VisibleChanged, which unsubscribes from frames and saves
            // the settings.
            PrinterCalibration.forcusCtrl.Visible = false;
            PrinterCalibration.forcusCtrl.Enabled = false;
            PrinterCalibration.setupCtrl.Visible = true;
            PrinterCalibration.setupCtrl.Enabled = true;
        }

        private void ButtonNext_Click(object sender, EventArgs e)
        {
            PrinterCalibration.forcusCtrl.Visible = false;
            PrinterCalibration.forcusCtrl.Enabled = false;
            PrinterCalibration.calibratingCtrl.Visible = true;
            PrinterCalibration.calibratingCtrl.Enabled = true;
        }

        private void PictureBoxCapture_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // The error banner stays visible until a chessboard has been detected in this
                // session.
                if ( chessboardDetected )
                {
                    FocusError.Visible = false;
                }
                else
                {
                    FocusError.Visible = true;
                }

                if ( cameraFrame != null )
                {
                    float ratio;

                    // The frame is scaled to fill the box height when it is landscape, otherwise
                    // the width. Example: a 1920×1080 frame in a 640×400 box gives ratio
                    // 400/1080≈0.370, a scaled width ≈711, and limitWidth=(711−640)/2≈35. The
                    // frame is drawn at x=−35, centred with equal cropping on both sides.
                    if ( cameraFrame.Width > cameraFrame.Height )
                    {
                        ratio = (float) PictureBoxCapture.Height / (float) cameraFrame.Height;
                    }
                    else
                    {
                        ratio = (float) PictureBoxCapture.Width / (float) cameraFrame.Width;
                    }

                    int limitWidth = (int) ((cameraFrame.Width * ratio - PictureBoxCapture.Width) / 2);

                    e.Graphics.DrawImage(cameraFrame, new RectangleF(-limitWidth, 0, (cameraFrame.Width * ratio), (cameraFrame.Height * ratio)));
                }
            }
            catch ( Exception ex )
            {
                Common.LogError(-2015, ex);
            }
        }

        private void DetectChessboard()
        {
            // Makes sure a Temp folder exists under the settings folder before detection.
            var path = Common.GetSettingFolderPath();
            path += "\\Temp";
            if ( !Directory.Exists(path) )
            {
                Directory.CreateDirectory(path);
            }

            if ( cameraFrame != null )
            {
                List<Point2f> chessboardCorners = new List<Point2f>();

                // OpenCV expects inner-corner counts, which are one fewer than the squares in each
                // direction.
                int detectBoardWidth = boardWidth - 1;
                int detectBoardHeight = boardHeight - 1;

                int result = FindChessboardPoints(cameraFrame, detectBoardWidth, detectBoardHeight, ref chessboardCorners);

                // Only result 0 lets execution continue. Every other code throws, and the caller
                // logs it.
                switch ( result )
                {
                    case 0:
                        chessboardDetected = true;
                        break;
                    case -1:
                        throw new Exception(Properties.Resources.ErrFrameNotFound);
                    case -2:
                        throw new Exception(Properties.Resources.ErrBoardNotFound);
                    default:
                        throw new Exception(Properties.Resources.ErrInternal);
                }

                int topLeftIndex = 0;
                // OpenCV returns corners row by row. With a 10×7 board (9×6 inner corners, 54 in
                // all), the indices are topLeft 0, topRight 8, bottomLeft 45, bottomRight 53 and
                // center 26.
                int topRightIndex = detectBoardWidth - 1;
                int bottomLeftIndex = detectBoardWidth * detectBoardHeight - detectBoardWidth;
                int bottomRightIndex = detectBoardWidth * detectBoardHeight - 1;
                int centerIndex = bottomRightIndex / 2;

                PointF p1, p2, p3, p4, p5;
                if ( chessboardDetected )
                {
                    p1 = new PointF(chessboardCorners[topLeftIndex].X, chessboardCorners[topLeftIndex].Y);
                    p2 = new PointF(chessboardCorners[topRightIndex].X, chessboardCorners[topRightIndex].Y);
                    p3 = new PointF(chessboardCorners[bottomLeftIndex].X, chessboardCorners[bottomLeftIndex].Y);
                    p4 = new PointF(chessboardCorners[bottomRightIndex].X, chessboardCorners[bottomRightIndex].Y);
                    p5 = new PointF(chessboardCorners[centerIndex].X, chessboardCorners[centerIndex].Y);
                }
                else
                {
                    PointF empty = new PointF(0, 0);
                    p1 = empty;
                    p2 = empty;
                    p3 = empty;
                    p4 = empty;
                    p5 = empty;
                }

                cbTopLeftRectStart = new PointF(p1.X - (centerRectSize.Width / 2), p1.Y - (centerRectSize.Height / 2));
                cbTopRightRectStart = new PointF(p2.X - (centerRectSize.Width / 2), p2.Y - (centerRectSize.Height / 2));
                cbBottomLeftRectStart = new PointF(p3.X - (centerRectSize.Width / 2), p3.Y - (centerRectSize.Height / 2));
                cbBottomRightRectStart = new PointF(p4.X - (centerRectSize.Width / 2), p4.Y - (centerRectSize.Height / 2));
                cbCenterRectStart = new PointF(p5.X - (centerRectSize.Width / 2), p5.Y - (centerRectSize.Height / 2));
            }
        }

        /// <summary>
        /// Returns 0 when the corners are found, -1 for an empty image and -2 when no board is
        /// found. On success, chessboardPoints is replaced with the sub-pixel refined corners.
        /// </summary>
        int FindChessboardPoints(Bitmap DetectFrame, int detectBoardWidth, int detectBoardHeight, ref List<Point2f> chessboardPoints)
        {
            Mat MatImage = DetectFrame.ToMat();

            if ( MatImage.Empty() )
            {
                return -1;
            }
            else
            {
                OpenCvSharp.Size boardSize = new OpenCvSharp.Size(detectBoardWidth, detectBoardHeight);

                bool found = Cv2.FindChessboardCorners(MatImage, boardSize, OutputArray.Create(chessboardPoints), ChessboardFlags.AdaptiveThresh | ChessboardFlags.NormalizeImage | ChessboardFlags.FilterQuads);

                if ( found )
                {
                    Mat MatGray = MatImage.Clone();
                    OpenCvSharp.Size winSize = new OpenCvSharp.Size(11, 11);
                    OpenCvSharp.Size zeroZone = new OpenCvSharp.Size(-1, -1);
                    // Refinement stops after 30 iterations or once a corner moves less than 0.1.
                    // It searches an 11×11 window with no dead zone.
                    TermCriteria criteria = new TermCriteria(CriteriaTypes.Count | CriteriaTypes.Eps, 30, 0.1);

                    // CornerSubPix needs a single-channel image, so the clone is overwritten with
                    // a grayscale conversion.
                    Cv2.CvtColor(MatImage, MatGray, ColorConversionCodes.BGR2GRAY);

                    chessboardPoints = new List<Point2f>(Cv2.CornerSubPix(MatGray, chessboardPoints, winSize, zeroZone, criteria));

                    MatGray.Release();
                }
                else
                {
                    MatImage.Release();
                    return -2;
                }
            }

            MatImage.Release();
            return 0;
        }

        void SetSettingsRange(CameraType type)
        {
            // Only these two camera types set a range; any other type keeps the slider's current
            // limits.
            switch ( type )
            {
                case CameraType.See3Cam_CU130:
                    TrackBarFocus.Minimum = AlroNor.See3Cam_CU130.minFocusLevel;
                    TrackBarFocus.Maximum = AlroNor.See3Cam_CU130.maxFocusLevel;
                    break;
                case CameraType.Logicool_Brio:
                    TrackBarFocus.Minimum = AlroNor.Logicool_BRIO.minFocusLevel;
                    TrackBarFocus.Maximum = AlroNor.Logicool_BRIO.maxFocusLevel;
                    break;
            }
        }

        private void CheckBoxFocusAuto_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.CameraFocusAuto = CheckBoxFocusAuto.Checked;
            // The manual slider is usable only when autofocus is off. The change is stored in
            // settings and then applied through the camera manager.
            TrackBarFocus.Enabled = !CheckBoxFocusAuto.Checked;
            cameraManager.RefreshCameraSettings();
        }

        private void TrackBarFocus_ValueChanged(object sender, EventArgs e)
        {
            // Rounds the value up to the next multiple of 5, so 23 becomes 25. Assigning Value
            // raises this handler again, and that second pass finds remainder 0, stores the value
            // and refreshes the camera.
            int remainder = TrackBarFocus.Value % 5;

            if ( remainder != 0 )
            {
                TrackBarFocus.Value += (5 - remainder);
            }

            Properties.Settings.Default.CameraFocusLevel = TrackBarFocus.Value;
            cameraManager.RefreshCameraSettings();
        }

        #endregion
    }
}
