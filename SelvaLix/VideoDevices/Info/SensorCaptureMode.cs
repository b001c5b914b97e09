/*
 * Pairs a camera resolution with a rectangular capture region, copied together as one value type.
 */
using System.Drawing;

namespace SelvaLix.VideoDevices.Info
{
    public struct SensorCaptureMode
    {
        public Rectangle CaptureRegion;
        public Size CameraResolution;

        /// <summary>
        /// Arguments come resolution first, the reverse of the field order.
        /// </summary>
        public SensorCaptureMode(Size cameraResolution, Rectangle captureRegion)
        {
            CameraResolution = cameraResolution;
            CaptureRegion = captureRegion;
        }
    }
}
