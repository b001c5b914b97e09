/*
 * A sensor with a 4912x3684 active array, 0.00125 mm pixels and 0.001799 mm pitch.
 */
using System.Drawing;

namespace SelvaLix.VideoDevices.Sensors
{
    public class AR1820HSSensor : CameraSensor
    {
        public AR1820HSSensor() : base(new Size(4912, 3684), new SizeF(0.00125f, 0.00125f), new SizeF(0.001799f, 0.001799f))
        {

        }

    }
}
