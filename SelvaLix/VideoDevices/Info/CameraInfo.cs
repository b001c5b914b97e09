/*
 * Holds a camera's sensor with its snapshot and video capture modes. The base
 * GetCaptureModeFromFrameSize ignores the size and returns a new default SensorCaptureMode.
 */
using SelvaLix.VideoDevices.Sensors;
using System.Drawing;

namespace SelvaLix.VideoDevices.Info
{
    public class CameraInfo
    {
        public CameraInfo(CameraSensor sensor)
        {
            Sensor = sensor;
        }

        public CameraSensor Sensor { get; set; }

        public SensorCaptureMode[] SnapshotCaptureModes { get; set; }
        public SensorCaptureMode[] VideoCaptureModes { get; set; }

        public virtual SensorCaptureMode GetCaptureModeFromFrameSize(Size size)
        {
            return new SensorCaptureMode();
        }
    }
}
