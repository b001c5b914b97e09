/*
 * A Windows Forms alignment area for GT printers that renders its page content into one bitmap and
 * sends it to the current GT printer. PrintDrawing centres the editable page area inside the
 * largest 24x24 area to get an offset, and sets the image area from that offset. It then draws
 * into an in-memory bitmap and passes it to the GT manager with its placement, an alpha flag and a
 * white-conversion flag. The white flag depends on ConvertWhite255To254 and on the selected ink.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelvaLix.Printers;
using LorreRel;
using ASUndoManagement;
using ASDetectionFeatures.DetectionFeatures.GTSeries;
using SelvaLix.Code;
using System.Drawing.Drawing2D;
using SelvaLix.Types;


namespace DradaBex
{
    public class GTAlignmentArea : DradaBex.AlignmentArea
    {
        private IContainer components; 

        public GTAlignmentArea()
        {
            InitializeComponent();
        }
        protected override void OnPaint(PaintEventArgs pe)
        {

            base.OnPaint(pe);
        }
       

        private bool convertWhite255To254;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ConvertWhite255To254
        {
            get { return this.convertWhite255To254; }
            set { this.convertWhite255To254 = value; }
        }
        private GT300AlignmentFeatureSet alignmentFeatureSet = new GT300AlignmentFeatureSet();
        /// <summary>
        /// Compares EditablePageArea with each known area size in turn and returns the offset
        /// paired with the first match; when nothing matches, the 14x16 offset set at the start is
        /// returned.
        /// </summary>
        public PointF GetMaxEditablePageAreaOffset()
        {
            PointF maxEditablePageAreaOffset = alignmentFeatureSet.EditablePageAreaOffset_14_X_16;
            
            if (EditablePageArea == alignmentFeatureSet.EditablePageArea_24_X_24)
            {
                maxEditablePageAreaOffset = alignmentFeatureSet.EditablePageAreaOffset_24_X_24;
            }
            else if (EditablePageArea == alignmentFeatureSet.EditablePageArea_18_X_22)
            {
                maxEditablePageAreaOffset = alignmentFeatureSet.EditablePageAreaOffset_18_X_22;
            }
            else if (EditablePageArea == alignmentFeatureSet.EditablePageArea_16_X_21)
            {
                maxEditablePageAreaOffset = alignmentFeatureSet.EditablePageAreaOffset_16_X_21;
            }
            else if (EditablePageArea == alignmentFeatureSet.EditablePageArea_16_X_18)
            {
                maxEditablePageAreaOffset = alignmentFeatureSet.EditablePageAreaOffset_16_X_18;
            }
            else if (EditablePageArea == alignmentFeatureSet.EditablePageArea_14_X_16)
            {
                maxEditablePageAreaOffset = alignmentFeatureSet.EditablePageAreaOffset_14_X_16;
            }
            else if (EditablePageArea == alignmentFeatureSet.EditablePageArea_10_X_12)
            {
                maxEditablePageAreaOffset = alignmentFeatureSet.EditablePageAreaOffset_10_X_12;
            }
            else if (EditablePageArea == alignmentFeatureSet.EditablePageArea_7_X_8)
            {
                maxEditablePageAreaOffset = alignmentFeatureSet.EditablePageAreaOffset_7_X_8;
            }

            return maxEditablePageAreaOffset;
            
        }

        public void PrintDrawing()
        {
            bool whiteChanged = isWhiteChange();

            // Centres the editable area within the 24x24 area, plus its own X and Y. For example,
            // if the 24x24 width is 2400 and the editable area is 1400 wide at X 0, the X offset
            // is (2400 - 1400) / 2 = 500.
            PointF offsetToMax24X24 = new PointF((alignmentFeatureSet.EditablePageArea_24_X_24.Width - this.EditablePageArea.Width) / 2.0f + this.EditablePageArea.X,
                (alignmentFeatureSet.EditablePageArea_24_X_24.Height - this.EditablePageArea.Height) / 2.0f + this.EditablePageArea.Y);


            // Called with the centring offset before TotalImageArea is read for the empty check
            // and the bitmap size below.
            SetImageArea(offsetToMax24X24);

            // A zero width or height would make the Bitmap constructor throw, so the user is
            // warned and nothing is printed.
            if ((TotalImageArea.Width == 0) || (TotalImageArea.Height == 0))
            {
                Common.LogWarning(DradaBex.Properties.Resources.ErrNoImages );
                MessageBox.Show(DradaBex.Properties.Resources.ErrNoImages);
                return;
            }

            // The print bitmap and its picture box are freed when the print call returns or throws.
            using (Bitmap bt = new Bitmap((int)(TotalImageArea.Width), (int)(TotalImageArea.Height)))
            using (PictureBox pictureBox = new PictureBox() { Image = bt })
            using (Graphics g = Graphics.FromImage(bt))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBilinear;

                DrawRenderToPrint(g);

                SelvaLix.Picture picture = new SelvaLix.Picture(pictureBox);
                // Moves the image position back by the centring offset, while the size is the full
                // bitmap size.
                picture.Rectangle = new Rectangle((int)(TotalImageArea.X - offsetToMax24X24.X), (int)(TotalImageArea.Y - offsetToMax24X24.Y), bt.Width, bt.Height);

                // Print takes the alpha state as a byte: 1 for an alpha pixel format, otherwise 0.
                byte isAlpha;
                if (picture.IsAlphaPixelFormat())
                    isAlpha = 1;
                else
                    isAlpha = 0;

                // Uses the white flag read at the start of PrintDrawing, before any drawing was
                // done.
                GTPrinters.GetGTManager().Print(GTPrinters.GetCurPrinter().Name, isAlpha, picture, whiteChanged);

                GC.Collect();
            }
        }

        /// <summary>
        /// Returns true only when ConvertWhite255To254 is set and the selected ink is neither of
        /// the two LM photo black 325 inks. Either of those inks turns the conversion off whatever
        /// the property says.
        /// </summary>
        private bool isWhiteChange()
        {
            SelectInk si = GTPrinters.GetGTManager().GetSelectInk();
            if ((si == SelectInk.LEF_LM_PHOTO_BLACK_325) || (si == SelectInk.RIGHT_LM_PHOTO_BLACK_325) || (!convertWhite255To254)) return false;

            return true;
        }

        public void GetFocus()
        {
            this.Focus();
        }

        
        /// <summary>
        /// Frees the designer container only on explicit disposal, then lets the base class clean
        /// up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
