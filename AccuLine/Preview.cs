/*
 * Shows a bitmap supplied by the caller, centered in a fixed picture box and shrunk to fit but
 * never enlarged. setImage must be called before the form is shown, because the Load handler reads
 * previewImage and would fail on null. The Load handler draws the image onto a new bitmap the size
 * of the box. The OK button only closes the form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using OpenCvSharp.Extensions;


namespace AccuLine
{
    public partial class Preview : Form
    {

        /// <summary>
        /// Holds the reference passed to setImage. It is only read, by drawing it onto a separate
        /// bitmap during Load.
        /// </summary>
        private System.Drawing.Bitmap previewImage;

        public Preview()
        {
            this.InitializeComponent();
        }

        public void setImage(System.Drawing.Bitmap bmp)
        {
            this.previewImage = bmp;
        }

        void ButtonOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        void Preview_Load(object sender, EventArgs e)
        {
            float scale = 0;
            Size displayImageSize;
            Point drawPoint;

            // The image is only ever shrunk. Each branch picks the factor for whichever side is
            // larger than the box (the other side may fill it exactly), and an image that fits
            // keeps scale 1.
            if (previewImage.Width > this.PictureBoxPreview.Width && previewImage.Height <= this.PictureBoxPreview.Height)
            {
                // Only the width overflows, so the width ratio alone sets the scale; for example,
                // 800x200 into a 400x300 box gives 0.5, drawn as 400x100.
                scale = (float)this.PictureBoxPreview.Width / (float)previewImage.Width;
            }
            else if (previewImage.Width <= this.PictureBoxPreview.Width && previewImage.Height > this.PictureBoxPreview.Height)
            {
                // Mirror case: only the height overflows, so the height ratio sets the scale.
                scale = (float)this.PictureBoxPreview.Height / (float)previewImage.Height;
            }
            else if (previewImage.Width > this.PictureBoxPreview.Width && previewImage.Height > this.PictureBoxPreview.Height)
            {
                float scaleWidth = (float)this.PictureBoxPreview.Width / (float)previewImage.Width;
                float scaleHeight = (float)this.PictureBoxPreview.Height / (float)previewImage.Height;

                // Taking the smaller ratio keeps both sides inside the box; for example, 800x400
                // into 400x300 gives ratios 0.5 and 0.75, so the scale is 0.5 and the image is
                // drawn as 400x200.
                if (scaleWidth > scaleHeight)
                {
                    scale = scaleHeight;
                }
                else
                { 
                    scale = scaleWidth;
                }
            }
            else
            {
                scale = 1;
            }

            // The casts truncate toward zero, so a fractional product loses up to one pixel on
            // each side.
            displayImageSize = new Size((int)(previewImage.Width * scale), (int)(previewImage.Height * scale));
            // Half the free space goes on each side, using integer division; for example, a
            // 400x200 image in a 400x300 box is drawn at (0, 50).
            drawPoint = new Point((this.PictureBoxPreview.Width / 2) - (displayImageSize.Width / 2), (this.PictureBoxPreview.Height / 2) - (displayImageSize.Height / 2));

            // The new bitmap matches the box exactly, and any area not covered by the drawn image
            // stays transparent.
            Bitmap bitmap = new Bitmap(this.PictureBoxPreview.Width, this.PictureBoxPreview.Height);
            using (Graphics gDisp = Graphics.FromImage(bitmap))
            {
                gDisp.DrawImage(previewImage, drawPoint.X, drawPoint.Y, displayImageSize.Width, displayImageSize.Height);
            }
            this.PictureBoxPreview.Image = bitmap;
        }
    }
}
