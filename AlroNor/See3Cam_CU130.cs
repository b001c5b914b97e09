/*
 * Defines a camera type that inherits E_ConSystemsCamera and adds static defaults for exposure and
 * focus, a focus range, a lens file name and a pattern for matching its device moniker. Both
 * constructors defer to the base class, and type reports CameraType.See3Cam_CU130.
 */
using SelvaLix.VideoDevices.Info;
using SelvaLix.VideoDevices;

namespace AlroNor
{
    public class See3Cam_CU130 : E_ConSystemsCamera
    {
        public static string MonikerStringRegEx = @"@device:pnp:\\\\\?\\usb#vid_2560&pid_c1d0&mi_00#6&.*&0&0000#\{65e8773d-8f56-11d0-a3b9-00a0c9223196\}\\global";

        public static bool defExposureAuto = true;
        public static int defExposureLevel = -6;
        public static bool defFocusAuto = false;
        public static int defFocusLevel = 500;

        /// <summary>
        /// Bounds for focus levels; the default of 500 lies inside the 0 to 1022 range.
        /// </summary>
        public static int minFocusLevel = 0;
        public static int maxFocusLevel = 1022;

        public static string LensFileName = "See3Cam_CU130_Lens.yml";

        public See3Cam_CU130()
        {

        }

        public See3Cam_CU130(string deviceMoniker) : base(deviceMoniker)
        {

        }

        public override CameraType type { get { return CameraType.See3Cam_CU130; } }
    }
}
