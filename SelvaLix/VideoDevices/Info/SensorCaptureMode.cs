using System.Drawing;

namespace SelvaLix.VideoDevices.Info
{
    public struct SensorCaptureMode
    {
        public Rectangle CaptureRegion;
        /// <summary>
        /// The field name is spelled this way; renaming it changes the public API.
        /// </summary>
        public Size CameraResoultion;

        public SensorCaptureMode(Size cameraResolution, Rectangle captureRegion)
        {
            CameraResoultion = cameraResolution;
            CaptureRegion = captureRegion;
        }
    }
}
