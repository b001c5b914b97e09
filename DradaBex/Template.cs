/*
 * Holds a named template bitmap with its original image and an optional overlay, and renders a
 * 60×60 thumbnail of them. Assigning the template property builds the thumbnail: the template is
 * fitted into the square, and the overlay, if any, is scaled, rotated and clipped to the
 * template's drawn area. The setter reads the overlay and its relative offset, so these must be
 * set before the template.
 */
using System.Drawing;
using SelvaLix.Code;
using LorreRel;

namespace DradaBex
{
    public class Template
    {
        /// <summary>
        /// Fixed thumbnail size; the scaling and centering math below and the gray frame both
        /// derive from it.
        /// </summary>
        private Size thumbSize = new Size(60, 60);

        public Template(string name, Bitmap original, Bitmap template)
        {
            // Passes a null overlay, so a thumbnail built here shows only the template and frame.
            this.SetTemplate(name, original, template, null, new PointF(0f, 0f));
        }
        public override string ToString()
        {
            return this.templateName;
        }

        public void ClearTemplate()
        {
            // Clearing the template also empties the thumbnail through the setter; the overlay and
            // offset keep their values.
            this.templateName = "";
            this.originalImage = null;
            this.template = null;
            this.thumbnail = null;
        }

        public void SetTemplate(string name, Bitmap original, Bitmap template, Overlay img, PointF point)
        {
            this.templateName = name;
            this.originalImage = original;
            // Overlay and offset are assigned before the template because its setter uses them to
            // draw the thumbnail.
            this.image = img;
            this.relative = point;
            this.template = template;
        }

        private string templateName { get; set; }

        public Bitmap originalImage { get; set; }

        private Bitmap _template { get; set; }
        public Bitmap template
        {
            get
            {
                return _template;
            }
            set
            {
                _template = value;
                if (_template != null)
                {
                    Rectangle thumbBorder;
                    thumbnail = Common.CreateThumbnail(_template, thumbSize.Width, thumbSize.Height, true, out thumbBorder);

                    double thumbscale;
                    float x, y;
                    // Scales by the longer side and centers along the shorter one; e.g. a 120×80
                    // template gives thumbscale 0.5, height 40, so y = (60−40)/2 + relative.Y×0.5
                    // = 10 + relative.Y×0.5.
                    if (_template.Width > _template.Height)
                    {
                        thumbscale = (double)thumbSize.Width / _template.Width;
                        x = (float)(relative.X * thumbscale);
                        y = (float)((thumbSize.Height - _template.Height * thumbscale) / 2 + relative.Y * thumbscale);
                    }
                    else
                    {
                        thumbscale = (double)thumbSize.Height / _template.Height;
                        x = (float)((thumbSize.Width - _template.Width * thumbscale) / 2 + relative.X * thumbscale);
                        y = (float)(relative.Y * thumbscale);
                    }

                    RectangleF overlayBounds = RectangleF.Empty;
                    Bitmap overlayLayer = new Bitmap(thumbSize.Width, thumbSize.Height);
                    if (image != null)
                    {
                        PointF[] overlayPoints = Common.RotatePointCoords(new PointF(x, y), new SizeF((float)(image.ScalePixelsWidth * thumbscale), (float)(image.ScalePixelsHeight * thumbscale)), image.AngleRadians);
                        overlayBounds = Common.BoundingRectangle(overlayPoints);
                        // DrawImage with three points treats them as the destination upper-left,
                        // upper-right and lower-left corners, so a flipped overlay uses a
                        // different corner triple.
                        PointF[] overlayCorners = image.FlippedHorizontal ? new PointF[] { overlayPoints[2], overlayPoints[0], overlayPoints[4] } : new PointF[] { overlayPoints[0], overlayPoints[2], overlayPoints[6] };
                        using (Graphics gfx = Graphics.FromImage(overlayLayer))
                            gfx.DrawImage(image.OverlayImage, overlayCorners);
                    }

                    using (Graphics thumbg = Graphics.FromImage(thumbnail))
                    {
                        if (image != null)
                        {
                            // Clips the overlay to the template's area within the thumbnail.
                            RectangleF inter = RectangleF.Intersect(thumbBorder, overlayBounds);
                            thumbg.DrawImage(overlayLayer, inter, inter, GraphicsUnit.Pixel);
                        }
                        // Width and height minus one keep the one-pixel frame inside the bitmap.
                        thumbg.DrawRectangle(Pens.LightGray, new Rectangle(0, 0, thumbSize.Width - 1, thumbSize.Height - 1));
                    }
                    overlayLayer.Dispose();
                }
                else
                {
                    thumbnail = null;
                }
            }
        }

        public Bitmap thumbnail { get; private set; }
        public Overlay image { get; set; }
        public PointF relative { get; set; }
    }
}
