/*
 * Lets the user crop an overlay image through four numeric fields for the left, top, right and
 * bottom edges, next to a preview panel that draws the crop. The constructor gives the overlay to
 * the panel and works out scale factors between image pixels and the fields' scaled pixels. It
 * refuses images too small to crop. A field edit is written straight into the overlay's SourceX,
 * SourceY, SourceWidth or SourceHeight and redraws the preview, while the panel's CropAreaChanged
 * event brings changes back through UpdateCropArea. The suppressEvents flag keeps these two paths
 * from feeding each other, and each edit moves the opposite field's limit to keep the minimum crop
 * size.
 */
namespace DradaBex
{
    using SelvaLix.Code;
    using LorreRel;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    /// <summary>
    /// The four fields hold edge positions, not sizes: the right and bottom fields store SourceX +
    /// SourceWidth and SourceY + SourceHeight in scaled pixels.
    /// </summary>
    public class OverlayCrop : Form
    {
        /// <summary>
        /// Compared with field values, so this is in scaled pixels.
        /// </summary>
        private SizeF MinSize = new SizeF(10f, 10f);
        /// <summary>
        /// True while code writes the fields itself, so the ValueChanged handlers ignore those
        /// changes.
        /// </summary>
        private bool suppressEvents;
        /// <summary>
        /// Scaled pixels per image pixel; it is 1 when the scaled size equals the source size.
        /// </summary>
        private float scaleFactorX;
        /// <summary>
        /// Same as scaleFactorX, for the vertical direction; handlers divide by it to turn field
        /// values back into image pixels.
        /// </summary>
        private float scaleFactorY;
        /// <summary>
        /// Set only by the overlay constructor when the scaled image is not wider and taller than
        /// MinSize; the dialog is then left without its fields filled.
        /// </summary>
        public bool imgTooSmall;
        private IContainer components;
        /// <summary>
        /// Left edge field; its maximum follows the right field so the crop stays at least MinSize
        /// wide.
        /// </summary>
        private UnitConversionNumericUpDown UnitConversionNumericUpDownX;
        private UnitConversionNumericUpDown UnitConversionNumericUpDownY;
        /// <summary>
        /// Right edge field; its minimum follows the left field's value plus MinSize.
        /// </summary>
        private UnitConversionNumericUpDown UnitConversionNumericUpDownX2;
        private UnitConversionNumericUpDown UnitConversionNumericUpDownY2;
        private Button ButtonOK;
        private Button ButtonCancel;
        private Label LabelX;
        private Label LabelY;
        private Label LabelY2;
        private Label LabelX2;
        /// <summary>
        /// Holds the overlay being edited in baseOverlay, the one object every handler reads and
        /// writes.
        /// </summary>
        private CropPanel CropPanelImage;

        /// <summary>
        /// Builds only the controls, with designer placeholder limits and values; the overlay
        /// constructor replaces them.
        /// </summary>
        public OverlayCrop()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The unit argument becomes the display unit of all four fields, while their limits and
        /// values are always given in scaled pixels.
        /// </summary>
        public OverlayCrop(Overlay overlay, UnitType unit) : this()
        {
            this.DoubleBuffered = true;
            // Every later line reads the overlay back through CropPanelImage.baseOverlay rather
            // than through the argument.
            this.CropPanelImage.SetCropPanel(overlay);
            // With a scaled width of 400 and an image width of 200 the factor is 2, so an image
            // SourceX of 30 shows as 60 in the field.
            if (CropPanelImage.baseOverlay.ScalePixelsWidth != CropPanelImage.baseOverlay.SourceWidth)
            {
                scaleFactorX = CropPanelImage.baseOverlay.ScalePixelsWidth / CropPanelImage.baseOverlay.OverlayImage.Size.Width;
            }
            else
            {
                scaleFactorX = 1f;
            }
            if (CropPanelImage.baseOverlay.ScalePixelsHeight != CropPanelImage.baseOverlay.SourceHeight)
            {
                scaleFactorY = CropPanelImage.baseOverlay.ScalePixelsHeight / CropPanelImage.baseOverlay.OverlayImage.Height;
            }
            else
            {
                scaleFactorY = 1f;
            }
            // The small epsilon makes an exact whole size round down one step: a scaled width of
            // 11 floors to 10 and is refused, while 11.5 floors to 11 and passes.
            float scaledWidth = (float)Math.Floor((CropPanelImage.baseOverlay.OverlayImage.Width * scaleFactorX) - 1E-05f);
            float scaledHeight = (float)Math.Floor((CropPanelImage.baseOverlay.OverlayImage.Height * scaleFactorY) - 1E-05f);
            // Refused images leave the fields unset and the crop panel's event unhooked, so only
            // imgTooSmall tells the caller to skip showing the dialog.
            if ((scaledWidth <= this.MinSize.Width) || (scaledHeight <= this.MinSize.Height))
            {
                MessageBox.Show(Properties.Resources.ErrTooSmall);
                this.imgTooSmall = true;
            }
            else
            {
                try
                {
                    // suppressEvents is needed because InitializeComponent already hooked the
                    // ValueChanged handlers, so setting PixelValue here would otherwise fire them.
                    if (CropPanelImage.baseOverlay != null)
                    {
                        // While the fields are being filled, the ValueChanged handlers must not
                        // write partial values back into the overlay.
                        suppressEvents = true;
                        // The left edge may go at most MinSize short of the image's right side;
                        // UpdateCropArea then narrows this to the current right edge.
                        UnitConversionNumericUpDownX.MaxPixelValue = (decimal)((CropPanelImage.baseOverlay.OverlayImage.Width * scaleFactorX) - MinSize.Width);
                        UnitConversionNumericUpDownX.MinPixelValue = 0M;
                        UnitConversionNumericUpDownX.PixelValue = (decimal)(CropPanelImage.baseOverlay.SourceX * scaleFactorX);
                        UnitConversionNumericUpDownX.CurrentUnitType = unit;
                        UnitConversionNumericUpDownY.MaxPixelValue = (decimal)((CropPanelImage.baseOverlay.OverlayImage.Height * scaleFactorY) - MinSize.Height);
                        UnitConversionNumericUpDownY.MinPixelValue = 0M;
                        UnitConversionNumericUpDownY.PixelValue = (decimal)(CropPanelImage.baseOverlay.SourceY * scaleFactorY);
                        UnitConversionNumericUpDownY.CurrentUnitType = unit;
                        UnitConversionNumericUpDownX2.MaxPixelValue = (decimal)(CropPanelImage.baseOverlay.OverlayImage.Width * scaleFactorX);
                        UnitConversionNumericUpDownX2.MinPixelValue = (decimal)MinSize.Width;
                        // The right field starts at the crop's right edge, so SourceX 20 and
                        // SourceWidth 100 at factor 2 give 240.
                        UnitConversionNumericUpDownX2.PixelValue = (decimal)((CropPanelImage.baseOverlay.SourceX + CropPanelImage.baseOverlay.SourceWidth) * scaleFactorX);
                        UnitConversionNumericUpDownX2.CurrentUnitType = unit;
                        UnitConversionNumericUpDownY2.MaxPixelValue = (decimal)(CropPanelImage.baseOverlay.OverlayImage.Height * scaleFactorY);
                        UnitConversionNumericUpDownY2.MinPixelValue = (decimal)MinSize.Height;
                        UnitConversionNumericUpDownY2.PixelValue = (decimal)((CropPanelImage.baseOverlay.SourceY + CropPanelImage.baseOverlay.SourceHeight) * scaleFactorY);
                        UnitConversionNumericUpDownY2.CurrentUnitType = unit;
                        // The limits set above span the whole image, and this call narrows them to
                        // the current crop. It also clears suppressEvents itself before returning.
                        this.UpdateCropArea();
                        suppressEvents = false;
                    }
                    // The handler is hooked only after the fields are filled, so drags on the
                    // preview refresh the fields from then on.
                    this.CropPanelImage.CropAreaChanged += new CropPanel.CropAreaChangedEventHandler(this.UpdateCropArea);
                }
                catch (Exception exception)
                {
                    // Any failure while setting up the fields ends the whole application, with the
                    // code shown to the user.
                    Common.LogError(-4023, exception);
                    MessageBox.Show(Properties.Resources.ForceExit + "(-4023)");
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Copies the overlay's crop into the four fields, then ties each edge's limit to its
        /// opposite edge. Values are set before limits because the limits are computed from them.
        /// </summary>
        private void UpdateCropArea()
        {
            // A failure here logs code -4024 and exits the application, the same way the
            // constructor handles -4023.
            try
            {
                this.suppressEvents = true;
                // Values are written before the limits below so that those limits are computed
                // from the new edges rather than from stale ones.
                this.UnitConversionNumericUpDownX.PixelValue = (decimal)(CropPanelImage.baseOverlay.SourceX * this.scaleFactorX);
                this.UnitConversionNumericUpDownY.PixelValue = (decimal)(CropPanelImage.baseOverlay.SourceY * this.scaleFactorY);
                this.UnitConversionNumericUpDownX2.PixelValue = (decimal)((CropPanelImage.baseOverlay.SourceX + CropPanelImage.baseOverlay.SourceWidth) * this.scaleFactorX);
                this.UnitConversionNumericUpDownY2.PixelValue = (decimal)((CropPanelImage.baseOverlay.SourceY + CropPanelImage.baseOverlay.SourceHeight) * this.scaleFactorY);
                // The left and top maximums and the right and bottom minimums keep the crop at
                // least MinSize in each direction.
                this.UnitConversionNumericUpDownX.MaxPixelValue = this.UnitConversionNumericUpDownX2.PixelValue - ((decimal)this.MinSize.Width);
                this.UnitConversionNumericUpDownY.MaxPixelValue = this.UnitConversionNumericUpDownY2.PixelValue - ((decimal)this.MinSize.Height);
                this.UnitConversionNumericUpDownX2.MinPixelValue = this.UnitConversionNumericUpDownX.PixelValue + ((decimal)this.MinSize.Width);
                this.UnitConversionNumericUpDownY2.MinPixelValue = this.UnitConversionNumericUpDownY.PixelValue + ((decimal)this.MinSize.Height);
                this.suppressEvents = false;
            }
            catch (Exception exception)
            {
                Common.LogError(-4024, exception);
                MessageBox.Show(Properties.Resources.ForceExit + "(-4024)");
                Application.Exit();
            }
        }

        /// <summary>
        /// Moving the left edge keeps the right edge fixed: SourceX 20 to 30 with SourceWidth 100
        /// gives SourceWidth 90, so the right edge stays at 120.
        /// </summary>
        private void UnitConversionNumericUpDownX_ValueChanged(object sender, EventArgs e)
        {
            // Changes made by code under suppressEvents leave the overlay untouched, so only user
            // edits reach it.
            if (!this.suppressEvents)
            {
                Overlay baseOverlay = CropPanelImage.baseOverlay;
                float sourceX = CropPanelImage.baseOverlay.SourceX;
                // Field values are in scaled pixels, so dividing by the scale factor converts back
                // to image pixels.
                CropPanelImage.baseOverlay.SourceX = ((float)this.UnitConversionNumericUpDownX.PixelValue) / this.scaleFactorX;
                // baseOverlay is the same object read once into a local. Subtracting the shift
                // from the width keeps the right edge where it was.
                baseOverlay.SourceWidth += sourceX - CropPanelImage.baseOverlay.SourceX;
                // This caps only the width against the image width; the left edge's range is held
                // by the field's own limits.
                if (baseOverlay.SourceWidth > baseOverlay.OverlayImage.Width)
                {
                    baseOverlay.SourceWidth = baseOverlay.OverlayImage.Width;
                }
                // The right field's minimum follows the left edge, so the crop cannot shrink below
                // MinSize.
                this.UnitConversionNumericUpDownX2.MinPixelValue = this.UnitConversionNumericUpDownX.PixelValue + ((decimal)this.MinSize.Width);
                // Redraws the preview with the new crop.
                CropPanelImage.Invalidate();
            }
        }

        /// <summary>
        /// Mirrors the left-edge handler vertically: SourceY 10 to 25 with SourceHeight 80 gives
        /// SourceHeight 65, so the bottom edge stays at 90.
        /// </summary>
        private void UnitConversionNumericUpDownY_ValueChanged(object sender, EventArgs e)
        {
            if (!this.suppressEvents)
            {
                Overlay baseOverlay = CropPanelImage.baseOverlay;
                float sourceY = CropPanelImage.baseOverlay.SourceY;
                // The field value is divided back into image pixels before it is stored.
                CropPanelImage.baseOverlay.SourceY = ((float)this.UnitConversionNumericUpDownY.PixelValue) / this.scaleFactorY;
                baseOverlay.SourceHeight += sourceY - CropPanelImage.baseOverlay.SourceY;
                if (baseOverlay.SourceHeight > baseOverlay.OverlayImage.Height)
                {
                    baseOverlay.SourceHeight = baseOverlay.OverlayImage.Height;
                }
                this.UnitConversionNumericUpDownY2.MinPixelValue = this.UnitConversionNumericUpDownY.PixelValue + ((decimal)this.MinSize.Height);
                CropPanelImage.Invalidate();
            }
        }

        /// <summary>
        /// Moving the right edge leaves SourceX alone and changes only SourceWidth.
        /// </summary>
        private void UnitConversionNumericUpDownX2_ValueChanged(object sender, EventArgs e)
        {
            if (!this.suppressEvents)
            {
                Overlay baseOverlay = CropPanelImage.baseOverlay;
                // This sets SourceWidth to the right edge minus SourceX: with SourceX 20,
                // SourceWidth 100 and the field at 150 (scale 1), the width becomes 130.
                baseOverlay.SourceWidth += (((float)this.UnitConversionNumericUpDownX2.PixelValue) / this.scaleFactorX) - (baseOverlay.SourceWidth + baseOverlay.SourceX);
                // If the new right edge makes the width larger than the image, the width is cut
                // back to the image width.
                if (baseOverlay.SourceWidth > baseOverlay.OverlayImage.Width)
                {
                    baseOverlay.SourceWidth = baseOverlay.OverlayImage.Width;
                }
                // The left field's maximum is moved so the left edge cannot come within MinSize of
                // this new right edge.
                this.UnitConversionNumericUpDownX.MaxPixelValue = this.UnitConversionNumericUpDownX2.PixelValue - ((decimal)this.MinSize.Width);
                CropPanelImage.Invalidate();
            }
        }

        /// <summary>
        /// Like the right-edge handler, but vertical: SourceY 10, SourceHeight 80 and the field at
        /// 120 at scale 1 give a height of 110.
        /// </summary>
        private void UnitConversionNumericUpDownY2_ValueChanged(object sender, EventArgs e)
        {
            if (!this.suppressEvents)
            {
                Overlay baseOverlay = CropPanelImage.baseOverlay;
                // The stored bottom edge is SourceY + SourceHeight, and the difference between it
                // and the field value in image pixels is added to the height.
                baseOverlay.SourceHeight += (((float)this.UnitConversionNumericUpDownY2.PixelValue) / this.scaleFactorY) - (baseOverlay.SourceHeight + baseOverlay.SourceY);
                if (baseOverlay.SourceHeight > baseOverlay.OverlayImage.Height)
                {
                    baseOverlay.SourceHeight = baseOverlay.OverlayImage.Height;
                }
                // The top field's maximum follows the bottom edge, keeping at least MinSize
                // between them.
                this.UnitConversionNumericUpDownY.MaxPixelValue = this.UnitConversionNumericUpDownY2.PixelValue - ((decimal)this.MinSize.Height);
                CropPanelImage.Invalidate();
            }
        }

        /// <summary>
        /// Disposes the designer components container, if one was created, before the base form is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and applies text and layout from the form's resources. OK and
        /// Cancel carry DialogResult values, so clicking either one closes the dialog when it is
        /// shown modally. The field handlers are hooked here, before any overlay values are set,
        /// which is why the constructor raises suppressEvents while filling the fields.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OverlayCrop));
            this.ButtonOK = new Button();
            this.ButtonCancel = new Button();
            this.LabelX = new Label();
            this.LabelY = new Label();
            this.LabelY2 = new Label();
            this.LabelX2 = new Label();
            this.CropPanelImage = new CropPanel();
            this.UnitConversionNumericUpDownY2 = new UnitConversionNumericUpDown();
            this.UnitConversionNumericUpDownX2 = new UnitConversionNumericUpDown();
            this.UnitConversionNumericUpDownY = new UnitConversionNumericUpDown();
            this.UnitConversionNumericUpDownX = new UnitConversionNumericUpDown();
            base.SuspendLayout();
            this.ButtonOK.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.ButtonOK, "ButtonOK");
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.ButtonCancel, "ButtonCancel");
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.LabelX, "LabelX");
            this.LabelX.Name = "LabelX";
            resources.ApplyResources(this.LabelY, "LabelY");
            this.LabelY.Name = "LabelY";
            resources.ApplyResources(this.LabelY2, "LabelY2");
            this.LabelY2.Name = "LabelY2";
            resources.ApplyResources(this.LabelX2, "LabelX2");
            this.LabelX2.Name = "LabelX2";
            this.CropPanelImage.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CropPanelImage.baseOverlay = null;
            resources.ApplyResources(this.CropPanelImage, "CropPanelImage");
            this.CropPanelImage.Name = "CropPanelImage";
            this.UnitConversionNumericUpDownY2.BackColor = System.Drawing.SystemColors.Window;
            this.UnitConversionNumericUpDownY2.BorderStyle = BorderStyle.FixedSingle;
            this.UnitConversionNumericUpDownY2.CurrentUnitType = UnitType.Inch;
            resources.ApplyResources(this.UnitConversionNumericUpDownY2, "UnitConversionNumericUpDownY2");
            this.UnitConversionNumericUpDownY2.MaxPixelValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.UnitConversionNumericUpDownY2.MinPixelValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.UnitConversionNumericUpDownY2.Name = "UnitConversionNumericUpDownY2";
            this.UnitConversionNumericUpDownY2.PixelValue = new decimal(new int[] { 1000, 0, 0, 0x30000 });
            this.UnitConversionNumericUpDownY2.ValueChanged += new UnitConversionNumericUpDown.ValueChangedEventHandler(this.UnitConversionNumericUpDownY2_ValueChanged);
            this.UnitConversionNumericUpDownX2.BackColor = System.Drawing.SystemColors.Window;
            this.UnitConversionNumericUpDownX2.BorderStyle = BorderStyle.FixedSingle;
            this.UnitConversionNumericUpDownX2.CurrentUnitType = UnitType.Inch;
            resources.ApplyResources(this.UnitConversionNumericUpDownX2, "UnitConversionNumericUpDownX2");
            this.UnitConversionNumericUpDownX2.MaxPixelValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.UnitConversionNumericUpDownX2.MinPixelValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.UnitConversionNumericUpDownX2.Name = "UnitConversionNumericUpDownX2";
            this.UnitConversionNumericUpDownX2.PixelValue = new decimal(new int[] { 1000, 0, 0, 0x30000 });
            this.UnitConversionNumericUpDownX2.ValueChanged += new UnitConversionNumericUpDown.ValueChangedEventHandler(this.UnitConversionNumericUpDownX2_ValueChanged);
            this.UnitConversionNumericUpDownY.BackColor = System.Drawing.SystemColors.Window;
            this.UnitConversionNumericUpDownY.BorderStyle = BorderStyle.FixedSingle;
            this.UnitConversionNumericUpDownY.CurrentUnitType = UnitType.Inch;
            resources.ApplyResources(this.UnitConversionNumericUpDownY, "UnitConversionNumericUpDownY");
            this.UnitConversionNumericUpDownY.MaxPixelValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.UnitConversionNumericUpDownY.MinPixelValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.UnitConversionNumericUpDownY.Name = "UnitConversionNumericUpDownY";
            this.UnitConversionNumericUpDownY.PixelValue = new decimal(new int[] { 1000, 0, 0, 0x30000 });
            this.UnitConversionNumericUpDownY.ValueChanged += new UnitConversionNumericUpDown.ValueChangedEventHandler(this.UnitConversionNumericUpDownY_ValueChanged);
            this.UnitConversionNumericUpDownX.BackColor = System.Drawing.SystemColors.Window;
            this.UnitConversionNumericUpDownX.BorderStyle = BorderStyle.FixedSingle;
            this.UnitConversionNumericUpDownX.CurrentUnitType = UnitType.Inch;
            resources.ApplyResources(this.UnitConversionNumericUpDownX, "UnitConversionNumericUpDownX");
            this.UnitConversionNumericUpDownX.MaxPixelValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.UnitConversionNumericUpDownX.MinPixelValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.UnitConversionNumericUpDownX.Name = "UnitConversionNumericUpDownX";
            this.UnitConversionNumericUpDownX.PixelValue = new decimal(new int[] { 1000, 0, 0, 0x30000 });
            this.UnitConversionNumericUpDownX.ValueChanged += new UnitConversionNumericUpDown.ValueChangedEventHandler(this.UnitConversionNumericUpDownX_ValueChanged);
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.CropPanelImage);
            base.Controls.Add(this.LabelY2);
            base.Controls.Add(this.LabelX2);
            base.Controls.Add(this.LabelY);
            base.Controls.Add(this.LabelX);
            base.Controls.Add(this.ButtonCancel);
            base.Controls.Add(this.ButtonOK);
            base.Controls.Add(this.UnitConversionNumericUpDownY2);
            base.Controls.Add(this.UnitConversionNumericUpDownX2);
            base.Controls.Add(this.UnitConversionNumericUpDownY);
            base.Controls.Add(this.UnitConversionNumericUpDownX);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "OverlayCrop";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
