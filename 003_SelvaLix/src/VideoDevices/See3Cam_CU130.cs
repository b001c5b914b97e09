using SelvaLix.VideoDevices.Info;
using AlroNor;

namespace SelvaLix.VideoDevices
{
    public class See3Cam_CU130 : E_ConSystemsCamera
    {
        /// <summary>
        /// Matches the DirectShow moniker of this USB camera by vendor/product id, with the
        /// instance part left as a wildcard.
        /// </summary>
        public static string MonikerStringRegEx = @"@device:pnp:\\\\\?\\usb#vid_2560&pid_c1d0&mi_00#6&.*&0&0000#\{65e8773d-8f56-11d0-a3b9-00a0c9223196\}\\global";

        public See3Cam_CU130(string deviceMoniker) : base(deviceMoniker)
        {

        }
    }
}
