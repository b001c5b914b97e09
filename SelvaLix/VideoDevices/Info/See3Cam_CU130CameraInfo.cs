/*
 * Camera info for See3Cam_CU130, always built around a new AR1820HSSensor.
 */
using SelvaLix.VideoDevices.Sensors;

namespace SelvaLix.VideoDevices.Info
{
    public class See3Cam_CU130CameraInfo : CameraInfo
    {
        public See3Cam_CU130CameraInfo() : base(new AR1820HSSensor())
        {

        }

    }
}
