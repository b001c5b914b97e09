namespace AlroNor
{
    /// <summary>
    /// The Logicool BRIO: 4K stills over USB 3.0 and Full HD over USB 2.0, each with its own lens
    /// file in the program folder.
    /// </summary>
    public class Logicool_BRIO : CaptureDevice
    {
        public static bool defExposureAuto = true;
        public static int defExposureLevel = -6;
        public static bool defFocusAuto = false;
        public static int defFocusLevel = 30;

        public static int minFocusLevel = 0;
        public static int maxFocusLevel = 255;

        public static string LensFileName_4K = "Logicool_BRIO_4K_Lens.yml";
        public static string LensFileName_fullHD = "Logicool_BRIO_FullHD_Lens.yml";

        public Logicool_BRIO() {
        }

        public Logicool_BRIO(string deviceMoniker) : base(deviceMoniker) {
        }

        public override CameraType type { get { return CameraType.Logicool_Brio; } }
    }
}
