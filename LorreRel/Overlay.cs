/*
 * Holds one image placed on a drawing: its centre, its displayed size in ScalePixelsWidth and
 * ScalePixelsHeight, its rotation in degrees, its alpha and a source rectangle cropped out of the
 * full image. The size setters keep the displayed size between 10 and 6400 wide and 10 and 8400
 * high, and can hold the aspect ratio. CropOverlay and the PreviewImage setter both read that size
 * together with the source rectangle. Draw picks the preview, the modified or the full image and
 * maps it onto the rotated outline; when the overlay is selected on screen it also adds the
 * outline, eight handle squares and a rotate knob. GetMouseLocationStatus tests a world point
 * against the same outline points, handle sizes and knob offset, so the two methods must change
 * together.
 */
using System;
using System.Drawing;
using SelvaLix.Code;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using SelvaLix.Types;

namespace LorreRel
{
    /// <summary>
    /// An image that is scaled, rotated, cropped and drawn over other content, with its own hit
    /// testing for the editing handles; it disposes the preview and modified images it holds.
    /// </summary>
    [Serializable]
    public class Overlay : ICloneable, SelvaLix.Types.Interfaces.IOverlay, IDisposable
    {
        /// <summary>
        /// Shared by every overlay; NewId hands out its current value and then increments it.
        /// </summary>
        public static int IDCounter = 0;

        /// <summary>
        /// Reduced copy used only for drawing on screen; null when the overlay is small enough to
        /// draw from the full image.
        /// </summary>
        private Image previewImage;
        /// <summary>
        /// Full-resolution image; the property setter also resets the source rectangle to the whole
        /// image.
        /// </summary>
        private Image overlayImage;
        /// <summary>
        /// Alternative image that Draw uses while UseModifiedImage is true, on print and whenever
        /// no preview exists; replaced and disposed through SetModifiedImage.
        /// </summary>
        private Image modifiedImage;

        /// <summary>
        /// Displayed size in world units; the width setter keeps this between 10 and 6400, the
        /// height setter keeps the height between 10 and 8400.
        /// </summary>
        private float scalePixelsWidth;
        private float scalePixelsHeight;

        #region constructors

        /// <summary>
        /// OverlaySize is still empty, so both setters receive 0, raise it to the minimum of 10 and
        /// leave a new overlay at 10 by 10 with no image.
        /// </summary>
        public Overlay()
        {
            // Draw divides this by 255, so 125 gives about 49% opacity on screen; printing ignores
            // it.
            Alpha = 125;
            BlackLevel = 200;
            ScalePixelsWidth = OverlaySize.Width;
            ScalePixelsHeight = OverlaySize.Height;
        }

        /// <summary>
        /// OverlayImage is set before the size so that the source rectangle covers the whole image.
        /// LockAspectRatio is still false here, so width and height are clamped on their own, width
        /// to 10..6400 and height to 10..8400.
        /// </summary>
        public Overlay(PointF centerPoint, SizeF overlaySize, float angle, Image overlayImage)
        {
            CenterPoint = centerPoint;
            OverlaySize = overlaySize;
            OverlayImage = overlayImage;
            Angle = angle;

            ScalePixelsWidth = OverlaySize.Width;
            ScalePixelsHeight = OverlaySize.Height;
        }

        #endregion constructors

        #region properties

        /// <summary>
        /// For identifying in function specific undo/redos
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Assigns a new ID to the overlay
        /// </summary>
        public void NewId()
        {
            // Post-increment: the first call anywhere gives 0 and moves the shared counter to 1.
            ID = IDCounter++;
        }

        /// <summary>
        /// Rotation in degrees; AngleRadians converts to and from radians for the drawing and
        /// hit-test code.
        /// </summary>
        public float Angle { get; set; }
        /// <summary>
        /// Alpha for overlay image, from 0 to 255
        /// </summary>
        public byte Alpha { get; set; }
        /// <summary>
        /// Amount of black to subtract from overlay image, 0 to 255
        /// </summary>
        public int BlackLevel { get; set; }
        /// <summary>
        /// Read by the ScalePixels setters: when true, setting one side also recomputes the other
        /// from the ratio held before the change.
        /// </summary>
        public bool LockAspectRatio { get; set; }
        /// <summary>
        /// Makes Draw mirror the image left to right by swapping the destination corners; the
        /// outline and handles stay where they are.
        /// </summary>
        public bool FlippedHorizontal { get; set; }
        /// <summary>
        /// The preview image for the overlay
        /// Resized if the True Size is too large to handle
        /// </summary>
        public Image PreviewImage
        {
            get { return previewImage; }
            set
            {
                // f is the number of source pixels per displayed unit along the tighter side. A
                // 4000 by 3000 source shown at 1000 by 1000 gives max(4, 3) = 4, so a 4000 by 3000
                // value becomes a 1000 by 750 preview. The ratio uses SourceWidth and SourceHeight
                // rather than the size of value, so the crop and the scale must be set before this
                // setter runs.
                double f = Math.Max(SourceWidth / scalePixelsWidth, SourceHeight / scalePixelsHeight);
                // When f is 1 or less the assigned image is dropped and so is any earlier
                // preview, so a small overlay has no preview and Draw falls back to the full
                // image.
                if (f > 1)
                {
                    // Sizes truncate toward zero, so a 1001-pixel-wide value at f = 4 gives a
                    // 250-pixel-wide preview.
                    Bitmap newImage = new Bitmap((int)(value.Width / f), (int)(value.Height / f));
                    Graphics g = Graphics.FromImage(newImage);
                    // Bicubic resampling gives a smoother reduction; the Graphics is disposed
                    // straight after drawing, and newImage is all that remains.
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(value, 0, 0, newImage.Width, newImage.Height);
                    g.Dispose();

                    previewImage = newImage;
                }
                else
                {
                    previewImage = null;
                }
            }
        }
        /// <summary>
        /// The image for the overlay at full (Actual size) resolution
        /// </summary>
        public Image OverlayImage
        {
            get { return overlayImage; }
            set
            {
                // A new image resets the crop to its full extent, so an earlier CropOverlay is
                // lost. value must not be null, since its Width is read.
                SourceX = 0;
                SourceY = 0;
                SourceWidth = value.Width;
                SourceHeight = value.Height;
                overlayImage = value;
            }
        }
        /// <summary>
        /// Read only by Draw; when true, the modified image replaces the full image on print and
        /// whenever no preview exists.
        /// </summary>
        public bool UseModifiedImage { get; set; }
        /// <summary>
        /// The overlay takes over modImg. The image it held before is disposed after the swap, so a
        /// caller must not keep using that earlier image.
        /// </summary>
        public void SetModifiedImage(Image modImg)
        {
            Image imgToDispose = modifiedImage;
            modifiedImage = modImg;
            if (imgToDispose != null)
            {
                imgToDispose.Dispose();
            }
        }
        public float ScalePixelsWidth
        {
            get { return scalePixelsWidth; }
            set
            {
                // Ratio of height to width, taken from the current size before anything changes; a
                // 100 by 200 size gives 2.
                float aspHW = scalePixelsHeight / scalePixelsWidth;

                //check for locking to the aspect ratio before continuing
                if (value < 10)
                    value = 10;

                // Locked, the height follows from aspHW. With aspHW = 2 and value 5000 the height
                // would be 10000, over 8400, so s1 = 1.28 and s2 = 0.84. The smaller s2 wins and
                // gives 4200 by 8400, which keeps 1:2. Unlocked, only the width changes, clamped
                // to 10..6400.
                if (LockAspectRatio)
                {
                    //check for 6400x8400 size and scale down to 6400x8400
                    if (value <= 6400 && value * aspHW <= 8400)
                    {
                        // When the height would fall below 10 it is raised to 10 and the width
                        // grows past the requested value to keep the ratio; aspHW = 0.5 and value
                        // 15 give 20 by 10.
                        if (value * aspHW < 10)
                        {
                            scalePixelsHeight = 10;
                            scalePixelsWidth = 10 / aspHW;
                        }
                        else
                        {
                            scalePixelsWidth = value;
                            scalePixelsHeight = scalePixelsWidth * aspHW;
                        }
                    }
                    else
                    {
                        //scale the width and height such that the correct aspect ratio is maintained
                        float s1 = 6400f / value;
                        float s2 = 8400f / (value * aspHW);
                        // s1 and s2 are the factors that bring the width and the height down to
                        // their limits; the smaller one keeps both sides within 6400 by 8400.
                        if (s1 < s2)
                        {
                            scalePixelsHeight = value * aspHW * s1;
                            scalePixelsWidth = 6400;
                        }
                        else
                        {
                            scalePixelsHeight = 8400;
                            scalePixelsWidth = value * s2;
                        }
                    }
                }
                else
                {
                    //scale the width or height independent of each other
                    if (value <= 6400)
                        scalePixelsWidth = value;
                    else
                        scalePixelsWidth = 6400;
                }
            }
        }
        public float ScalePixelsHeight
        {
            get { return scalePixelsHeight; }
            set
            {
                // Mirror of the width setter with the ratio inverted: aspWH is width over height,
                // 3 for a 300 by 100 overlay.
                float aspWH = scalePixelsWidth / scalePixelsHeight;

                //check for locking to the aspect ratio before continuing
                if (value < 10)
                    value = 10;
                // Example with aspWH = 3 and value 3000: the width would be 9000, over 6400, so s1
                // = 6400/9000 ≈ 0.711 and s2 = 2.8. s1 wins and the result is 6400 by about 2133.
                // Unlocked, only the height changes, clamped to 10..8400.
                if (LockAspectRatio)
                {
                    //check for 6400x8400 size and scale down to 6400x8400
                    if (value <= 8400 && value * aspWH <= 6400)
                    {
                        // A width below 10 is raised to 10 and the height follows from the ratio,
                        // so the height can end above the requested value.
                        if (value * aspWH < 10)
                        {
                            scalePixelsWidth = 10;
                            scalePixelsHeight = 10 / aspWH;
                        }
                        else
                        {
                            scalePixelsHeight = value;
                            scalePixelsWidth = scalePixelsHeight * aspWH;
                        }
                    }
                    else
                    {
                        //scale the width and height such that the correct aspect ratio is maintained
                        float s1 = 6400f / (value * aspWH);
                        float s2 = 8400f / value;
                        if (s1 < s2)
                        {
                            scalePixelsHeight = value * s1;
                            scalePixelsWidth = 6400;
                        }
                        else
                        {
                            scalePixelsHeight = 8400;
                            scalePixelsWidth = value * aspWH * s2;
                        }
                    }
                }
                else
                {
                    //scale the width or height independent of each other
                    if (value <= 8400)
                        scalePixelsHeight = value;
                    else
                        scalePixelsHeight = 8400;
                }
            }
        }

        /// <summary>
        /// Crop rectangle in pixels of OverlayImage; Draw reads just this part and stretches it
        /// over the displayed size.
        /// </summary>
        public float SourceX { get; set; }
        public float SourceY { get; set; }
        public float SourceWidth { get; set; }
        public float SourceHeight { get; set; }

        public float GetSourceXScaled()
        {
            // Rescales source pixels from the image's own dots per inch to 200 per inch: at 100
            // dpi, SourceX 500 gives 1000, and at 300 dpi it gives about 333. OverlayImage must be
            // set.
            return SourceX*(200/OverlayImage.HorizontalResolution);
        }
        public float GetSourceYScaled()
        {
            return SourceY * (200 / OverlayImage.VerticalResolution);
        }
        public float GetSourceWidthScaled()
        {
            return SourceWidth * (200 / OverlayImage.HorizontalResolution);
        }
        public float GetSourceHeightScaled()
        {
            return SourceHeight * (200 / OverlayImage.VerticalResolution);
        }

        /// <summary>
        /// Centre in world coordinates; the rotation, corners and rotate knob are all placed around
        /// it.
        /// </summary>
        public PointF CenterPoint { get; set; }
        /// <summary>
        /// In this class it only seeds the scale size in the constructors and is copied by Clone;
        /// drawing and hit testing use ScalePixelsWidth and ScalePixelsHeight.
        /// </summary>
        public SizeF OverlaySize { get; set; }
        /// <summary>
        /// When true, Draw adds the outline and handles on screen, and the hit test also reports
        /// handles and the rotate knob.
        /// </summary>
        public bool Selected { get; set; }
        /// <summary>
        /// The name of the image file the overlay was made from; lists show it.
        /// </summary>
        public string ImageName { get; set; }

        public override string ToString()
        {
            // Returns null while ImageName has not been set.
            return ImageName;
        }

        #endregion properties

        #region Overlay location functions

        /// <summary>
        /// Get the top left corner of the overlay image in real (world) coordinates around the actual location before the rotation of the image (in actual image space)
        /// </summary>
        public PointF GetImageTopLeftLocationDeRotate()
        {
            // Half the displayed size is used as if Angle were 0: centre (100, 100) with size 40
            // by 20 gives a top left of (80, 90).
            SizeF overlayHalfRect = new SizeF(ScalePixelsWidth / 2f, ScalePixelsHeight / 2f);
            float xLoc = CenterPoint.X - overlayHalfRect.Width;
            float yLoc = CenterPoint.Y - overlayHalfRect.Height;
            return new PointF(xLoc, yLoc);
        }

        /// <summary>
        /// Get the top right corner of the overlay image in real (world) coordinates around the actual location before the rotation of the image (in actual image space)
        /// </summary>
        public PointF GetImageTopRightLocationDeRotate()
        {
            // Same example as the top left: (120, 90).
            SizeF overlayHalfRect = new SizeF(ScalePixelsWidth / 2f, ScalePixelsHeight / 2f);
            float xLoc = CenterPoint.X + overlayHalfRect.Width;
            float yLoc = CenterPoint.Y - overlayHalfRect.Height;
            return new PointF(xLoc, yLoc);
        }

        /// <summary>
        /// Get the bottom right corner of the overlay image in real (world) coordinates around the actual location before the rotation of the image (in actual image space)
        /// </summary>
        public PointF GetImageBottomRightLocationDeRotate()
        {
            // Same example: (120, 110).
            SizeF overlayHalfRect = new SizeF(ScalePixelsWidth / 2f, ScalePixelsHeight / 2f);
            float xLoc = CenterPoint.X + overlayHalfRect.Width;
            float yLoc = CenterPoint.Y + overlayHalfRect.Height;
            return new PointF(xLoc, yLoc);
        }

        /// <summary>
        /// Get the bottom left corner of the overlay image in real (world) coordinates around the actual location before the rotation of the image (in actual image space)
        /// </summary>
        public PointF GetImageBottomLeftLocationDeRotate()
        {
            // Same example: (80, 110).
            SizeF overlayHalfRect = new SizeF(ScalePixelsWidth / 2f, ScalePixelsHeight / 2f);
            float xLoc = CenterPoint.X - overlayHalfRect.Width;
            float yLoc = CenterPoint.Y + overlayHalfRect.Height;
            return new PointF(xLoc, yLoc);
        }

        #endregion overlay location functions

        #region Overlay Cropping
        public void CropOverlay(float newSourceX, float newSourceY, float newSourceWidth, float newSourceHeight)
        {
            // The lock is saved so that both sides can be set independently below and restored
            // afterwards. With it on, each setter would also rescale the other side from the old
            // ratio.
            bool tmpLock = LockAspectRatio;

            // The new scale keeps the same displayed units per source pixel, so the visible part
            // keeps its size: a source width of 1000 shown at 500, cropped to 400, gives 200. This
            // must run before the Source fields are overwritten below, and SourceWidth and
            // SourceHeight must not be 0.
            float newScaleWidth = newSourceWidth * ScalePixelsWidth / SourceWidth;
            float newScaleHeight = newSourceHeight * ScalePixelsHeight / SourceHeight;
            // If either side passes its limit, both are multiplied by the smaller factor, which
            // keeps the ratio: 8000 by 4000 gives s1 = 0.8 and s2 = 2.1, so s1 applies and the
            // result is 6400 by 3200.
            if (newScaleWidth > 6400 || newScaleHeight > 8400)
            {
                float s1 = 6400 / newScaleWidth;
                float s2 = 8400 / newScaleHeight;
                if (s1 > s2)
                {
                    newScaleWidth = newScaleWidth * s2;
                    newScaleHeight = newScaleHeight * s2;
                }
                else
                {
                    newScaleWidth = newScaleWidth * s1;
                    newScaleHeight = newScaleHeight * s1;
                }
            }

            LockAspectRatio = false;
            ScalePixelsWidth = newScaleWidth;
            ScalePixelsHeight = newScaleHeight;
            LockAspectRatio = tmpLock;


            // Each value is clamped on its own: the origins to 0..image size and the extents to
            // 1..image size.
            if (newSourceX < 0)
                SourceX = 0;
            else if (OverlayImage.Width < newSourceX)
                SourceX = OverlayImage.Width;
            else
                SourceX = newSourceX;

            if (newSourceY < 0)
                SourceY = 0;
            else if (OverlayImage.Height < newSourceY)
                SourceY = OverlayImage.Height;
            else
                SourceY = newSourceY;

            if (newSourceWidth < 1)
                SourceWidth = 1;
            else if (OverlayImage.Width < newSourceWidth)
                SourceWidth = OverlayImage.Width;
            else
                SourceWidth = newSourceWidth;

            if (newSourceHeight < 1)
                SourceHeight = 1;
            else if (OverlayImage.Height < newSourceHeight)
                SourceHeight = OverlayImage.Height;
            else
                SourceHeight = newSourceHeight;
        }
        #endregion Overlay Cropping

        public double AngleRadians
        {
            // 90 degrees gives about 1.5708. The getter rounds through float, so a radian value
            // set here can come back slightly different.
            get { return (float)(Angle * Math.PI / 180.0); }
            set { Angle = (float)(value * 180.0 / Math.PI); }
        }

        /// <summary>
        /// Draws the overlay keeping its white; the print preview and the printer decide about white.
        /// </summary>
        public void Draw(Graphics graph, SelvaLix.Types.Rendering.RenderScalingInfo scalingInfo, bool isPrint, bool simulatePrint)
        {
            // Passing changeWhite as true leaves the white remap table off when printing.
            Draw(graph, scalingInfo, isPrint, simulatePrint, true);
        }

        /// <summary>
        /// Draws the overlay onto an existing graphic
        /// </summary>
        public void Draw(Graphics graph, SelvaLix.Types.Rendering.RenderScalingInfo scalingInfo, bool isPrint, bool simulatePrint, bool changeWhite)
        {
            // On screen the preview wins when one exists. Otherwise, and always when printing, the
            // modified image is used if UseModifiedImage is set, else the full image.
            Image imgToDraw;
            if (!isPrint && previewImage != null)
            {
                imgToDraw = previewImage;
            }
            else
            {
                if (UseModifiedImage)
                {
                    imgToDraw = modifiedImage;
                }
                else
                {
                    imgToDraw = OverlayImage;
                }
            }

            ImageAttributes imageAttr = new ImageAttributes();

            //setup the transparency for the overlay image
            float alpha;
            // Print always draws fully opaque, so Alpha only affects the screen.
            if (isPrint)
            {
                //overlay image is always fully opaque on print
                alpha = 1.0f;

                if (!changeWhite)
                {
                    // With changeWhite false, pure white at each of the 256 alpha levels is
                    // remapped to fully transparent white, so white areas of the overlay let what
                    // lies beneath show on print.
                    ColorMap[] remap = new ColorMap[256];

                    for (int i = 0; i < 256; i++)
                    {
                        remap[i] = new ColorMap();
                        remap[i].OldColor = Color.FromArgb(i, 255, 255, 255);
                        remap[i].NewColor = Color.FromArgb(0, 255, 255, 255);
                    }

                    imageAttr.SetRemapTable(remap);
                }
            }
            else
            {
                // Turns the 0..255 byte into a 0..1 factor: 125 gives about 0.49.
                alpha = Alpha / 255f;
            }

            // An identity matrix apart from Matrix33, which multiplies each pixel's alpha by the
            // factor.
            ColorMatrix colorMatrix = new ColorMatrix();
            colorMatrix.Matrix33 = alpha;
            imageAttr.SetColorMatrix(colorMatrix);

            double RAngle = this.AngleRadians;
            // The centre and corners start in world units and are multiplied by the global scale
            // factors to reach the units of graph.
            PointF graphCenter = new PointF(CenterPoint.X * scalingInfo.GlobalScaleFactorX, CenterPoint.Y * scalingInfo.GlobalScaleFactorY);
            // Draw and GetMouseLocationStatus use entries 0, 2, 4 and 6 as the corners in outline
            // order and entries 1, 3, 5 and 7 as the side handles.
            PointF[] imageCorners = Common.RotatePointCoords(new PointF(CenterPoint.X, CenterPoint.Y), new SizeF(ScalePixelsWidth, ScalePixelsHeight), RAngle);


            for (int i = 0; i < imageCorners.Length; i++)
            {
                imageCorners[i].X = imageCorners[i].X * scalingInfo.GlobalScaleFactorX;
                imageCorners[i].Y = imageCorners[i].Y * scalingInfo.GlobalScaleFactorY;
            }

            // Dash of 5 on and 1 off, shared by the outline, the knob line and the knob's rim.
            Pen handlePen = new Pen(Color.Black, 1f);
            handlePen.DashPattern = new float[] { 5f, 1f, 5, 1f };
            handlePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;

            float scaleImageToPreviewImageX, scaleImageToPreviewImageY;
            if (!isPrint && previewImage != null)
            {
                // The crop is stored in full-image pixels, so for the preview it is scaled to
                // preview pixels: a 4000-wide image with a 1000-wide preview gives 0.25, which
                // turns SourceX 800 into 200.
                scaleImageToPreviewImageX = (float)imgToDraw.Width / (float)OverlayImage.Width;
                scaleImageToPreviewImageY = (float)imgToDraw.Height / (float)OverlayImage.Height;
            }
            else
            {
                scaleImageToPreviewImageX = 1f;
                scaleImageToPreviewImageY = 1f;
            }

            RectangleF SourceRect = (!isPrint && previewImage != null) ? 
                new RectangleF(SourceX * scaleImageToPreviewImageX, SourceY * scaleImageToPreviewImageY, SourceWidth * scaleImageToPreviewImageX, SourceHeight * scaleImageToPreviewImageY) :
                new RectangleF(SourceX, SourceY, SourceWidth, SourceHeight);

            // DrawImage with three points takes the destination's upper left, upper right and
            // lower left. Passing corners 2, 0, 4 instead of 0, 2, 6 swaps left and right, which
            // mirrors the image inside the same outline.
            PointF[] destPoints = FlippedHorizontal ? new PointF[] { imageCorners[2], imageCorners[0], imageCorners[4] } : new PointF[] { imageCorners[0], imageCorners[2], imageCorners[6] };
            // Mono's GDI+ (libgdiplus) draws an image at points without the graphics transform, so
            // the points are given already transformed.
            Matrix worldTransform = graph.Transform;
            // graph.Transform hands back a copy, so the points are transformed here and the copy
            // is put back after drawing. Without restoring it, the outline and handles below would
            // be drawn untransformed.
            worldTransform.TransformPoints(destPoints);
            graph.ResetTransform();
            // libgdiplus draws the whole image when one side of the source rectangle is the image's,
            // so a part of the image is cut out first and drawn whole.
            bool cutOut = SourceRect.Size != imgToDraw.Size;
            if (cutOut)
            {
                // The cast requires a Bitmap. The clone is a temporary copy of just the source
                // rectangle, and the rectangle then covers that copy from its origin.
                imgToDraw = ((Bitmap)imgToDraw).Clone(SourceRect, imgToDraw.PixelFormat);
                SourceRect = new RectangleF(PointF.Empty, imgToDraw.Size);
            }
            graph.DrawImage(imgToDraw, destPoints, SourceRect, GraphicsUnit.Pixel, imageAttr);
            graph.Transform = worldTransform;
            imageAttr.Dispose();
            // Only the temporary cut-out is disposed; the overlay's own images stay alive.
            if (cutOut)
            {
                imgToDraw.Dispose();
            }

            if (Selected && !isPrint)
            {
                //draw the bounding box of the overlay
                graph.DrawLines(handlePen, new PointF[] { imageCorners[0], imageCorners[2], imageCorners[4], imageCorners[6], imageCorners[0] });


                // Each handle is a 10 by 10 black square with an 8 by 8 white inside, turned by
                // the negated angle and centred on an outline point. The offsets are in units of
                // graph, so the handles do not grow with the overlay.
                PointF boundL = Common.RotatePoint(new PointF(-5, -5), -RAngle);
                PointF boundR = Common.RotatePoint(new PointF(5, -5), -RAngle);
                PointF boundLL = Common.RotatePoint(new PointF(-5, 5), -RAngle);
                PointF boundRL = Common.RotatePoint(new PointF(5, 5), -RAngle);
                PointF innerL = Common.RotatePoint(new PointF(-4, -4), -RAngle);
                PointF innerR = Common.RotatePoint(new PointF(4, -4), -RAngle);
                PointF innerLL = Common.RotatePoint(new PointF(-4, 4), -RAngle);
                PointF innerRL = Common.RotatePoint(new PointF(4, 4), -RAngle);


                graph.FillPolygon(Brushes.Black, new PointF[] { new PointF(boundL.X + imageCorners[0].X, boundL.Y + imageCorners[0].Y), new PointF(boundR.X + imageCorners[0].X, boundR.Y + imageCorners[0].Y), new PointF(boundRL.X + imageCorners[0].X, boundRL.Y + imageCorners[0].Y), new PointF(boundLL.X + imageCorners[0].X, boundLL.Y + imageCorners[0].Y) });
                graph.FillPolygon(Brushes.White, new PointF[] { new PointF(innerL.X + imageCorners[0].X, innerL.Y + imageCorners[0].Y), new PointF(innerR.X + imageCorners[0].X, innerR.Y + imageCorners[0].Y), new PointF(innerRL.X + imageCorners[0].X, innerRL.Y + imageCorners[0].Y), new PointF(innerLL.X + imageCorners[0].X, innerLL.Y + imageCorners[0].Y) });

                //corner point
                graph.FillPolygon(Brushes.Black, new PointF[] { new PointF(boundL.X + imageCorners[2].X, boundL.Y + imageCorners[2].Y), new PointF(boundR.X + imageCorners[2].X, boundR.Y + imageCorners[2].Y), new PointF(boundRL.X + imageCorners[2].X, boundRL.Y + imageCorners[2].Y), new PointF(boundLL.X + imageCorners[2].X, boundLL.Y + imageCorners[2].Y) });
                graph.FillPolygon(Brushes.White, new PointF[] { new PointF(innerL.X + imageCorners[2].X, innerL.Y + imageCorners[2].Y), new PointF(innerR.X + imageCorners[2].X, innerR.Y + imageCorners[2].Y), new PointF(innerRL.X + imageCorners[2].X, innerRL.Y + imageCorners[2].Y), new PointF(innerLL.X + imageCorners[2].X, innerLL.Y + imageCorners[2].Y) });

                //corner point
                graph.FillPolygon(Brushes.Black, new PointF[] { new PointF(boundL.X + imageCorners[4].X, boundL.Y + imageCorners[4].Y), new PointF(boundR.X + imageCorners[4].X, boundR.Y + imageCorners[4].Y), new PointF(boundRL.X + imageCorners[4].X, boundRL.Y + imageCorners[4].Y), new PointF(boundLL.X + imageCorners[4].X, boundLL.Y + imageCorners[4].Y) });
                graph.FillPolygon(Brushes.White, new PointF[] { new PointF(innerL.X + imageCorners[4].X, innerL.Y + imageCorners[4].Y), new PointF(innerR.X + imageCorners[4].X, innerR.Y + imageCorners[4].Y), new PointF(innerRL.X + imageCorners[4].X, innerRL.Y + imageCorners[4].Y), new PointF(innerLL.X + imageCorners[4].X, innerLL.Y + imageCorners[4].Y) });

                //corner point
                graph.FillPolygon(Brushes.Black, new PointF[] { new PointF(boundL.X + imageCorners[6].X, boundL.Y + imageCorners[6].Y), new PointF(boundR.X + imageCorners[6].X, boundR.Y + imageCorners[6].Y), new PointF(boundRL.X + imageCorners[6].X, boundRL.Y + imageCorners[6].Y), new PointF(boundLL.X + imageCorners[6].X, boundLL.Y + imageCorners[6].Y) });
                graph.FillPolygon(Brushes.White, new PointF[] { new PointF(innerL.X + imageCorners[6].X, innerL.Y + imageCorners[6].Y), new PointF(innerR.X + imageCorners[6].X, innerR.Y + imageCorners[6].Y), new PointF(innerRL.X + imageCorners[6].X, innerRL.Y + imageCorners[6].Y), new PointF(innerLL.X + imageCorners[6].X, innerLL.Y + imageCorners[6].Y) });

                //center side point
                graph.FillPolygon(Brushes.Black, new PointF[] { new PointF(boundL.X + imageCorners[7].X, boundL.Y + imageCorners[7].Y), new PointF(boundR.X + imageCorners[7].X, boundR.Y + imageCorners[7].Y), new PointF(boundRL.X + imageCorners[7].X, boundRL.Y + imageCorners[7].Y), new PointF(boundLL.X + imageCorners[7].X, boundLL.Y + imageCorners[7].Y) });
                graph.FillPolygon(Brushes.White, new PointF[] { new PointF(innerL.X + imageCorners[7].X, innerL.Y + imageCorners[7].Y), new PointF(innerR.X + imageCorners[7].X, innerR.Y + imageCorners[7].Y), new PointF(innerRL.X + imageCorners[7].X, innerRL.Y + imageCorners[7].Y), new PointF(innerLL.X + imageCorners[7].X, innerLL.Y + imageCorners[7].Y) });

                //center side point
                graph.FillPolygon(Brushes.Black, new PointF[] { new PointF(boundL.X + imageCorners[3].X, boundL.Y + imageCorners[3].Y), new PointF(boundR.X + imageCorners[3].X, boundR.Y + imageCorners[3].Y), new PointF(boundRL.X + imageCorners[3].X, boundRL.Y + imageCorners[3].Y), new PointF(boundLL.X + imageCorners[3].X, boundLL.Y + imageCorners[3].Y) });
                graph.FillPolygon(Brushes.White, new PointF[] { new PointF(innerL.X + imageCorners[3].X, innerL.Y + imageCorners[3].Y), new PointF(innerR.X + imageCorners[3].X, innerR.Y + imageCorners[3].Y), new PointF(innerRL.X + imageCorners[3].X, innerRL.Y + imageCorners[3].Y), new PointF(innerLL.X + imageCorners[3].X, innerLL.Y + imageCorners[3].Y) });

                //center side point
                graph.FillPolygon(Brushes.Black, new PointF[] { new PointF(boundL.X + imageCorners[1].X, boundL.Y + imageCorners[1].Y), new PointF(boundR.X + imageCorners[1].X, boundR.Y + imageCorners[1].Y), new PointF(boundRL.X + imageCorners[1].X, boundRL.Y + imageCorners[1].Y), new PointF(boundLL.X + imageCorners[1].X, boundLL.Y + imageCorners[1].Y) });
                graph.FillPolygon(Brushes.White, new PointF[] { new PointF(innerL.X + imageCorners[1].X, innerL.Y + imageCorners[1].Y), new PointF(innerR.X + imageCorners[1].X, innerR.Y + imageCorners[1].Y), new PointF(innerRL.X + imageCorners[1].X, innerRL.Y + imageCorners[1].Y), new PointF(innerLL.X + imageCorners[1].X, innerLL.Y + imageCorners[1].Y) });

                //center side point
                graph.FillPolygon(Brushes.Black, new PointF[] { new PointF(boundL.X + imageCorners[5].X, boundL.Y + imageCorners[5].Y), new PointF(boundR.X + imageCorners[5].X, boundR.Y + imageCorners[5].Y), new PointF(boundRL.X + imageCorners[5].X, boundRL.Y + imageCorners[5].Y), new PointF(boundLL.X + imageCorners[5].X, boundLL.Y + imageCorners[5].Y) });
                graph.FillPolygon(Brushes.White, new PointF[] { new PointF(innerL.X + imageCorners[5].X, innerL.Y + imageCorners[5].Y), new PointF(innerR.X + imageCorners[5].X, innerR.Y + imageCorners[5].Y), new PointF(innerRL.X + imageCorners[5].X, innerRL.Y + imageCorners[5].Y), new PointF(innerLL.X + imageCorners[5].X, innerLL.Y + imageCorners[5].Y) });

    
                // The rotate knob sits 50 units from the centre, turns with the overlay, is joined
                // to the centre by a dashed line and is drawn as a 10-unit lime circle.
                PointF p3 = Common.RotatePoint(new PointF(0, -50), -RAngle);
                p3.X += graphCenter.X;
                p3.Y += graphCenter.Y;
                graph.DrawLine(handlePen, graphCenter, p3);
                graph.FillEllipse(Brushes.LimeGreen, new RectangleF(p3.X - 5, p3.Y - 5, 10, 10));
                graph.DrawEllipse(handlePen, new RectangleF(p3.X - 5, p3.Y - 5, 10, 10));
            }
            handlePen.Dispose();
        }

        /// <summary>
        /// Determins where the mouse location in world coordinates is on the current overlay
        /// </summary>
        public MouseOverlayLocationStatus GetMouseLocationStatus(PointF mouseLocWorld, SelvaLix.Types.Rendering.RenderScalingInfo scalingInfo)
        {
            double RAngle = this.AngleRadians;
            // These are the same outline points as in Draw, left in world units because the mouse
            // point is in world units.
            PointF[] imageCorners = Common.RotatePointCoords(new PointF(CenterPoint.X, CenterPoint.Y), new SizeF(ScalePixelsWidth, ScalePixelsHeight), RAngle);
            float xMin = 0, xMax = 0, yMin = 0, yMax = 0;

            // Axis-aligned bounding box of the four corners; the loop visits 2, 4 and 6 because
            // its bound stops before the last of the eight entries.
            xMin = imageCorners[0].X;
            xMax = imageCorners[0].X;
            yMin = imageCorners[0].Y;
            yMax = imageCorners[0].Y;

            for (int i = 2; i < imageCorners.Length - 1; i += 2)
            {
                if (imageCorners[i].X > xMax)
                    xMax = imageCorners[i].X;
                if (imageCorners[i].X < xMin)
                    xMin = imageCorners[i].X;

                if (imageCorners[i].Y > yMax)
                    yMax = imageCorners[i].Y;
                if (imageCorners[i].Y < yMin)
                    yMin = imageCorners[i].Y;
            }

            // Far end of a ray cast from the mouse point. A leftward ray is used when the box lies
            // wholly right of -50000, else an upward ray if the box lies below it; if neither
            // holds, the point counts as not over the overlay.
            float outsideBoundsNumber = -50000;

            PointF p2;
            if (xMin >= outsideBoundsNumber)
            {
                //going to scan to the left
                p2 = new PointF(outsideBoundsNumber, mouseLocWorld.Y);
            }
            else if (yMin >= outsideBoundsNumber)
            {
                //going to scan upwards
                p2 = new PointF(mouseLocWorld.X, outsideBoundsNumber);
            }
            else
            {
                return MouseOverlayLocationStatus.NoneOverOverlay;
            }

            // Six units scaled by DrawingAreaToImageScaleFactor and divided by Zoom: with a factor
            // of 1 and Zoom 2 the grab box is 3 by 3 world units and half of it is 1.5, so it
            // shrinks in world units as Zoom grows.
            SizeF handleGrabSize = new SizeF(6 * scalingInfo.DrawingAreaToImageScaleFactor * (1 / scalingInfo.Zoom), 6 * scalingInfo.DrawingAreaToImageScaleFactor * (1 / scalingInfo.Zoom));
            SizeF halfHandleGrabSizeLocation = new SizeF(handleGrabSize.Width / 2, handleGrabSize.Height / 2);

            // World position of the knob that Draw places 50 units from the centre, with the
            // offset scaled like the grab box. It is tested before the box test because it lies
            // outside the overlay's corners.
            PointF rotateBarLocation = Common.RotatePoint(new PointF(0, -50), -RAngle);
            rotateBarLocation.X = rotateBarLocation.X * scalingInfo.DrawingAreaToImageScaleFactor * (1 / scalingInfo.Zoom);
            rotateBarLocation.Y = rotateBarLocation.Y * scalingInfo.DrawingAreaToImageScaleFactor * (1 / scalingInfo.Zoom);
            rotateBarLocation.X = rotateBarLocation.X + CenterPoint.X;
            rotateBarLocation.Y = rotateBarLocation.Y + CenterPoint.Y;

            //check for the rotate bar select
            if (Selected && mouseLocWorld.X >= rotateBarLocation.X - halfHandleGrabSizeLocation.Width && mouseLocWorld.X <= rotateBarLocation.X + halfHandleGrabSizeLocation.Width &&
                mouseLocWorld.Y >= rotateBarLocation.Y - halfHandleGrabSizeLocation.Height && mouseLocWorld.Y <= rotateBarLocation.Y + halfHandleGrabSizeLocation.Height)
            {
                return MouseOverlayLocationStatus.RotateBar;
            }

            // Points outside the box, grown by half a grab size, cannot hit a handle or the
            // inside. Handles count only when Selected and are tested corners first, then sides,
            // so where grab boxes overlap on a small overlay the earlier one wins.
            if (mouseLocWorld.X >= xMin - halfHandleGrabSizeLocation.Width && mouseLocWorld.X <= xMax + halfHandleGrabSizeLocation.Width &&
                mouseLocWorld.Y >= yMin - halfHandleGrabSizeLocation.Height && mouseLocWorld.Y <= yMax + halfHandleGrabSizeLocation.Height)
            {
                //point is in the bounds of the resizing possibilities
                //check corner points
                if (Selected && mouseLocWorld.X >= imageCorners[0].X - halfHandleGrabSizeLocation.Width && mouseLocWorld.X <= imageCorners[0].X + halfHandleGrabSizeLocation.Width && mouseLocWorld.Y >= imageCorners[0].Y - halfHandleGrabSizeLocation.Height && mouseLocWorld.Y <= imageCorners[0].Y + halfHandleGrabSizeLocation.Height)
                {
                    return MouseOverlayLocationStatus.CornerUL;
                }
                else if (Selected && mouseLocWorld.X >= imageCorners[2].X - halfHandleGrabSizeLocation.Width && mouseLocWorld.X <= imageCorners[2].X + halfHandleGrabSizeLocation.Width && mouseLocWorld.Y >= imageCorners[2].Y - halfHandleGrabSizeLocation.Height && mouseLocWorld.Y <= imageCorners[2].Y + halfHandleGrabSizeLocation.Height)
                {
                    return MouseOverlayLocationStatus.CornerUR;
                }
                else if (Selected && mouseLocWorld.X >= imageCorners[4].X - halfHandleGrabSizeLocation.Width && mouseLocWorld.X <= imageCorners[4].X + halfHandleGrabSizeLocation.Width && mouseLocWorld.Y >= imageCorners[4].Y - halfHandleGrabSizeLocation.Height && mouseLocWorld.Y <= imageCorners[4].Y + halfHandleGrabSizeLocation.Height)
                {
                    return MouseOverlayLocationStatus.CornerLR;

                }
                else if (Selected && mouseLocWorld.X >= imageCorners[6].X - halfHandleGrabSizeLocation.Width && mouseLocWorld.X <= imageCorners[6].X + halfHandleGrabSizeLocation.Width && mouseLocWorld.Y >= imageCorners[6].Y - halfHandleGrabSizeLocation.Height && mouseLocWorld.Y <= imageCorners[6].Y + halfHandleGrabSizeLocation.Height)
                {
                    return MouseOverlayLocationStatus.CornerLL;
                }
                else if (Selected && mouseLocWorld.X >= imageCorners[1].X - halfHandleGrabSizeLocation.Width && mouseLocWorld.X <= imageCorners[1].X + halfHandleGrabSizeLocation.Width && mouseLocWorld.Y >= imageCorners[1].Y - halfHandleGrabSizeLocation.Height && mouseLocWorld.Y <= imageCorners[1].Y + halfHandleGrabSizeLocation.Height)
                {
                    return MouseOverlayLocationStatus.CenterLeftSide;
                }
                else if (Selected && mouseLocWorld.X >= imageCorners[3].X - halfHandleGrabSizeLocation.Width && mouseLocWorld.X <= imageCorners[3].X + halfHandleGrabSizeLocation.Width && mouseLocWorld.Y >= imageCorners[3].Y - halfHandleGrabSizeLocation.Height && mouseLocWorld.Y <= imageCorners[3].Y + halfHandleGrabSizeLocation.Height)
                {
                    return MouseOverlayLocationStatus.CenterTopSide;
                }
                else if (Selected && mouseLocWorld.X >= imageCorners[5].X - halfHandleGrabSizeLocation.Width && mouseLocWorld.X <= imageCorners[5].X + halfHandleGrabSizeLocation.Width && mouseLocWorld.Y >= imageCorners[5].Y - halfHandleGrabSizeLocation.Height && mouseLocWorld.Y <= imageCorners[5].Y + halfHandleGrabSizeLocation.Height)
                {
                    return MouseOverlayLocationStatus.CenterRightSide;
                }
                else if (Selected && mouseLocWorld.X >= imageCorners[7].X - halfHandleGrabSizeLocation.Width && mouseLocWorld.X <= imageCorners[7].X + halfHandleGrabSizeLocation.Width && mouseLocWorld.Y >= imageCorners[7].Y - halfHandleGrabSizeLocation.Height && mouseLocWorld.Y <= imageCorners[7].Y + halfHandleGrabSizeLocation.Height)
                {
                    return MouseOverlayLocationStatus.CenterBottomSide;
                }
                else
                {
                    //check if in overlay image
                    int intersections = 0;
                    // Counts crossings of the ray with the four outline edges: an odd count means
                    // the point is inside, so one crossing means inside and zero or two mean
                    // outside.
                    if (Common.LinesAreIntersecting(p2, mouseLocWorld, imageCorners[0], imageCorners[2])) intersections++;
                    if (Common.LinesAreIntersecting(p2, mouseLocWorld, imageCorners[2], imageCorners[4])) intersections++;
                    if (Common.LinesAreIntersecting(p2, mouseLocWorld, imageCorners[4], imageCorners[6])) intersections++;
                    if (Common.LinesAreIntersecting(p2, mouseLocWorld, imageCorners[6], imageCorners[0])) intersections++;

                    // Inside, the result depends on Selected, so the caller can tell a click on
                    // the selected overlay from a click on another one.
                    if (intersections > 0 && intersections % 2 > 0)
                    {
                        if (Selected)
                            return MouseOverlayLocationStatus.InSelectedArea;
                        else
                            return MouseOverlayLocationStatus.InOverlay;
                    }
                    else
                    {
                        return MouseOverlayLocationStatus.NoneOverOverlay;
                    }

                }
            }
            else
            {
                return MouseOverlayLocationStatus.NoneOverOverlay;
            }
        }


        #region ICloneable Members

        public object Clone()
        {
            System.Type type = this.GetType();
            // The copy is made from the runtime type through a parameterless constructor, so a
            // derived class clones as itself.
            Overlay clone = (Overlay)System.Reflection.Assembly.GetAssembly(type).CreateInstance(type.FullName, false, System.Reflection.BindingFlags.Default, null, new object[0], null, null);

            clone.CenterPoint = CenterPoint;
            clone.OverlaySize = OverlaySize;
            // previewImage is assigned directly, so the copy is not resized again by the
            // PreviewImage setter.
            if (PreviewImage != null)
                clone.previewImage = (Image)this.previewImage.Clone();
            // Each image is cloned, so the copy owns its own. OverlayImage is set before the
            // Source fields because its setter resets them.
            if (OverlayImage != null)
                clone.OverlayImage = (Image)this.OverlayImage.Clone();
            if (modifiedImage != null)
                clone.SetModifiedImage((Image)this.modifiedImage.Clone());
            clone.UseModifiedImage = UseModifiedImage;
            clone.Angle = Angle;
            // The clone's LockAspectRatio is still false here and is copied afterwards, so each
            // side is taken as it is, within the 10..6400 and 10..8400 clamps.
            clone.ScalePixelsWidth = ScalePixelsWidth;
            clone.ScalePixelsHeight = ScalePixelsHeight;
            clone.SourceX = SourceX;
            clone.SourceY = SourceY;
            clone.SourceWidth = SourceWidth;
            clone.SourceHeight = SourceHeight;
            clone.Alpha = Alpha;
            clone.BlackLevel = BlackLevel;
            clone.Selected = Selected;
            clone.FlippedHorizontal = FlippedHorizontal;
            clone.LockAspectRatio = LockAspectRatio;
            clone.ImageName = ImageName;

            // ID is not copied, so the clone keeps 0 until NewId is called on it.
            return clone;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// The preview and the modified image, which the overlay makes or takes over, are
        /// disposed; the overlay image, which the caller hands in, is only let go.
        /// </summary>
        public void Dispose()
        {
            // The fields are nulled after disposing, so a second call does not dispose the same
            // images again.
            previewImage?.Dispose();
            modifiedImage?.Dispose();
            previewImage = null;
            overlayImage = null;
            modifiedImage = null;
        }

        #endregion
    } // </class>
} // </namespace>
