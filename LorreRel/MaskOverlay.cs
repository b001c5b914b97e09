/*
 * Holds an overlay image plus a list of mask layers, and draws that image into a render surface.
 * DrawMask scales the overlay's center-based pixel box by the global scale factors. On screen it
 * draws the image into that box. In print mode it reads each pixel's alpha and writes transparency
 * onto the target wherever the mask has any coverage. ChangeMaskColor swaps in a recolored copy of
 * the image, which later DrawMask calls then use. ClearAfterViewCounter trims the layer list to
 * its first ViewCounter entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;
using SelvaLix.Types.Rendering;

namespace LorreRel
{
    [Serializable]
    public class MaskOverlay: Overlay, IMaskOverlay
    {
        public MaskOverlay() : base()
        {
            Layers = new List<MaskLayer>();
        }

        public MaskOverlay(PointF location, SizeF overlaySize, float angle, Image overlayImage) : base(location, overlaySize, angle, overlayImage)
        {
            Layers = new List<MaskLayer>();
        }

        public List<MaskLayer> Layers { get; set; }

        public int ViewCounter { get; set; }

        public void DrawMask(Graphics graph, RenderScalingInfo scalingInfo, bool isPrint, bool simulatePrint)
        {
            if (OverlayImage == null || SourceWidth == 1 || SourceHeight == 1)
            {
                return;
            }

            // The box is centered on CenterPoint, then scaled. For example, with CenterPoint.X
            // 100, ScalePixelsWidth 40 and GlobalScaleFactorX 2, Left is 2 × (100 − 20) = 160 and
            // Width is 80.
            RectangleF scaleRectangle = new RectangleF(scalingInfo.GlobalScaleFactorX * (this.CenterPoint.X - this.ScalePixelsWidth / 2), scalingInfo.GlobalScaleFactorY * (this.CenterPoint.Y - this.ScalePixelsHeight / 2), scalingInfo.GlobalScaleFactorX * this.ScalePixelsWidth, scalingInfo.GlobalScaleFactorY * this.ScalePixelsHeight);

            if (isPrint)
            {
                Bitmap maskCopy = new Bitmap(OverlayImage);

                CompositingMode oldMode = graph.CompositingMode;
                // SourceCopy makes the transparent pen replace target pixels instead of blending
                // with them, which would leave the target unchanged.
                graph.CompositingMode = CompositingMode.SourceCopy;

                Rectangle area = new Rectangle(0, 0, 1, 1);
                var bitmapData = maskCopy.LockBits(new Rectangle(Point.Empty, maskCopy.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

                for (int line = 0; line < maskCopy.Height; line++)
                {
                    for (int col = 0; col < maskCopy.Width; col++)
                    {
                        int alphaOffset = (col * 4) + (line * bitmapData.Stride) + 3;

                        var alpha = Marshal.ReadByte(bitmapData.Scan0, alphaOffset);

                        if (alpha > 0)
                        {
                            // Pixel positions are offset from the scaled box's top-left corner
                            // without applying the scale factors.
                            area.X = col + (int)scaleRectangle.Left;
                            area.Y = line + (int)scaleRectangle.Top;
                            graph.DrawRectangle(Pens.Transparent, area);
                        }
                    }
                }

                maskCopy.UnlockBits(bitmapData);

                // Restoring the mode lets later drawing on the same Graphics blend normally.
                graph.CompositingMode = oldMode;
                maskCopy.Dispose();
            }
            else
            {
                graph.DrawImage(OverlayImage, scaleRectangle);
            }
        }

        public void ChangeMaskColor(Color changeColor)
        {
            //First remap the Black to whatever so we can actually see the layer
            Bitmap curBitmap = new Bitmap(OverlayImage.Width, OverlayImage.Height);
            Graphics graph = Graphics.FromImage(curBitmap);

            // Black, Lime and Magenta all become changeColor; every other color is copied
            // unchanged.
            var colorMap = new ColorMap[3];
            colorMap[0] = new ColorMap();
            colorMap[0].OldColor = Color.Black;
            colorMap[0].NewColor = changeColor;
            colorMap[1] = new ColorMap();
            colorMap[1].OldColor = Color.Lime;
            colorMap[1].NewColor = changeColor;
            colorMap[2] = new ColorMap();
            colorMap[2].OldColor = Color.Magenta;
            colorMap[2].NewColor = changeColor;
            var attr = new ImageAttributes();
            attr.SetRemapTable(colorMap);

            graph.DrawImage(OverlayImage, new Rectangle(0, 0, OverlayImage.Width, OverlayImage.Height),
                                                              0, 0, OverlayImage.Width, OverlayImage.Height,
                                                              GraphicsUnit.Pixel, attr);
            attr.Dispose();
            graph.Dispose();
            this.OverlayImage = curBitmap;
        }

        public void ClearAfterViewCounter()
        {
            List<MaskLayer> tempList = new List<MaskLayer>();

            // For example, with 5 layers and ViewCounter 3, indexes 0 to 2 are kept. A ViewCounter
            // of 0 or less leaves an empty list. A ViewCounter above the count keeps every layer
            // in a new list.
            if (Layers.Count() != ViewCounter)
            {
                for (int i = 0; i < Layers.Count(); i++)
                {
                    if (i < ViewCounter)
                        tempList.Add(Layers[i]);
                }
                Layers = tempList;
            }
        }
    }
}
