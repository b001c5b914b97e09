/*
 * Describes an image sensor by its active array size and its pixel size and pitch in millimetres.
 * It maps pixel indices to physical positions and to coordinates relative to the array centre. The
 * half size is computed once, in the constructor.
 */
using System.Drawing;

namespace SelvaLix.VideoDevices.Sensors
{
    public class CameraSensor
    {
        public Size ActiveArraySize{ get; set; }
        public Size ActiveArrayHalfSize { get; }

        public SizeF PixelSizeMM { get; set; }
        public SizeF PixelPitchMM { get; set; }

        public float DpMM { get
            {
                float pixelPitch;
                int size;

                if (ActiveArraySize.Width > ActiveArraySize.Height)
                {
                        size = ActiveArraySize.Width;
                        pixelPitch = PixelPitchMM.Width;
                }
                else
                {
                    size = ActiveArraySize.Height;
                    pixelPitch = PixelPitchMM.Height;
                }

                // Size cancels out, so this is 1 / pitch along the longer side, or along the
                // height when the sides are equal. For AR1820HS, 1 / 0.001799 is about 555.9
                // pixels per mm.
                return size / (size * pixelPitch);
            }
        }

        public CameraSensor(Size activeArraySize, SizeF pixelSizeMM, SizeF pixelPitchMM)
        {
            ActiveArraySize = activeArraySize;
            PixelSizeMM = pixelSizeMM;
            PixelPitchMM = pixelPitchMM;

            // Odd dimensions round up: 4912 x 3684 gives 2456 x 1842, and a width of 5 gives 3.
            ActiveArrayHalfSize = new Size((activeArraySize.Width/2) + (activeArraySize.Width % 2), (activeArraySize.Height /2) + (activeArraySize.Height % 2));
        }

        public PointF GetPixelPositionMM(Point p)
        {
            return GetPixelPositionMM(p.X, p.Y);
        }
        public PointF GetPixelPositionMM(int x, int y)
        {
            // Returns the pixel centre, so x 0 maps to half a pitch, about 0.0009 mm at 0.001799
            // mm.
            float newX = x * PixelPitchMM.Width;
            newX += PixelPitchMM.Width / 2;

            float newY = y * PixelPitchMM.Height;
            newY += PixelPitchMM.Height / 2;

            return new PointF(newX, newY);
        }

        public Point GetPointCentered(int x, int y)
        {
            // On AR1820HS, pixel (2456, 1842) maps to (0, 0).
            return new Point(x - ActiveArrayHalfSize.Width, y - ActiveArrayHalfSize.Height);
        }
    }
}
