using System;
using System.Drawing;
using System.Windows.Forms;
using AlroNor;
using SelvaLix.Code;

namespace AccuLine
{
    /// <summary>
    /// Exposure and focus of the camera, each automatic or at a level, over the live picture.
    /// OK keeps them in the settings; the caller applies them to the camera.
    /// </summary>
    public partial class CameraSettings : Form
    {
        private CameraManager cameraManager = CameraManager.GetInstance();
        private Bitmap cameraFrame = null;

        private delegate void SetFrameCallback(Bitmap bmp);

        public CameraSettings()
        {
            InitializeComponent();
        }

        private void CameraSettings_Load(object sender, EventArgs e)
        {
            CheckBoxExposureAuto.Checked = Properties.Settings.Default.CameraExposureAuto;
            TrackBarExposure.Value = Properties.Settings.Default.CameraExposureLevel;

            // Focus is offered only by cameras that have it, in the range of the camera type.
            PanelFocus.Visible = cameraManager.Camera != null && cameraManager.Camera.provideAutoFocus;
            if (PanelFocus.Visible)
            {
                if (cameraManager.Camera.type == CameraType.Logicool_Brio)
                {
                    TrackBarFocus.Minimum = Logicool_BRIO.minFocusLevel;
                    TrackBarFocus.Maximum = Logicool_BRIO.maxFocusLevel;
                }
                else
                {
                    TrackBarFocus.Minimum = See3Cam_CU130.minFocusLevel;
                    TrackBarFocus.Maximum = See3Cam_CU130.maxFocusLevel;
                }
                CheckBoxFocusAuto.Checked = Properties.Settings.Default.CameraFocusAuto;
                TrackBarFocus.Value = Properties.Settings.Default.CameraFocusLevel;
            }
        }

        private void CheckBoxExposureAuto_CheckedChanged(object sender, EventArgs e)
        {
            TrackBarExposure.Enabled = !CheckBoxExposureAuto.Checked;
        }

        private void CheckBoxFocusAuto_CheckedChanged(object sender, EventArgs e)
        {
            TrackBarFocus.Enabled = !CheckBoxFocusAuto.Checked;
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.CameraExposureAuto = CheckBoxExposureAuto.Checked;
            Properties.Settings.Default.CameraExposureLevel = TrackBarExposure.Value;
            if (PanelFocus.Visible)
            {
                Properties.Settings.Default.CameraFocusAuto = CheckBoxFocusAuto.Checked;
                Properties.Settings.Default.CameraFocusLevel = TrackBarFocus.Value;
            }
            Properties.Settings.Default.Save();
            Common.LogEvent("Camera settings changed");
        }

        /// <summary>
        /// Frames come on the camera's thread; each is copied and drawn on the UI thread, which
        /// disposes the one before. Frames before the window exists are skipped.
        /// </summary>
        public void CameraSettings_GetNewFrame(object sender, GetNewFrameEventArgs e)
        {
            if (!this.IsHandleCreated)
            {
                return;
            }
            this.BeginInvoke(new SetFrameCallback(SetFrame), new object[] { e.Frame.Clone() });
        }

        private void SetFrame(Bitmap bmp)
        {
            if (cameraFrame != null)
            {
                cameraFrame.Dispose();
            }
            cameraFrame = bmp;
            PictureBoxCapture.Invalidate();
        }

        /// <summary>
        /// The frame is fitted into the box, keeping its aspect ratio.
        /// </summary>
        private void PictureBoxCapture_Paint(object sender, PaintEventArgs e)
        {
            if (cameraFrame != null)
            {
                float k = Math.Min((float)PictureBoxCapture.Width / cameraFrame.Width, (float)PictureBoxCapture.Height / cameraFrame.Height);
                e.Graphics.DrawImage(cameraFrame, new RectangleF((PictureBoxCapture.Width - cameraFrame.Width * k) / 2, (PictureBoxCapture.Height - cameraFrame.Height * k) / 2, cameraFrame.Width * k, cameraFrame.Height * k));
            }
        }
    }
}
