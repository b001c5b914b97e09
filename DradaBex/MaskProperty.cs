/*
 * A property panel for mask editing that keeps three groups of toggle buttons (add or remove mode,
 * brush shape and size, and brush color), each behaving like a radio group, and mirrors the
 * current choice in public fields. Load selects add, the small square and black, and sets the
 * fields to match. Each click handler acts only when its button is not already selected: it clears
 * the other buttons in its group and updates the matching field. Every handler then raises its own
 * public event, so the host can read the fields or the Selected properties. The host calls
 * SetButtonImages with a scale factor to give the six shape buttons their drawn icons.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using SelvaLix.Code;
using DradaBex.Custom;
using DradaBex.Properties;
using SelvaLix.Types;

namespace DradaBex
{
    public partial class MaskProperty : UserControl
    {
        /// <summary>
        /// Current choices, read by the host; they change only in Load and the click handlers,
        /// never from button state directly.
        /// </summary>
        public MaskMode selectedMode;
        /// <summary>
        /// Only 0.15, 0.3 and 0.45 are assigned, the same weights SetButtonImages uses to draw the
        /// shape icons.
        /// </summary>
        public float selectedWeight;
        public MaskShape selectedShape;
        /// <summary>
        /// Only Color.Black, Color.Lime and Color.Magenta are assigned here; the add-mode handler
        /// compares against these three to reselect a color button.
        /// </summary>
        public Color selectedColor;
        /// <summary>
        /// Set only by SetButtonImages and used as the divisor for icon shape size in
        /// DrawButtonImage.
        /// </summary>
        private float drawingAreaToImageScaleFactor;

        public MaskProperty()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Runs before any click, so one button per group is highlighted and agrees with the fields
        /// from the start.
        /// </summary>
        private void MaskProperty_Load(object sender, EventArgs e)
        {
            CustomButtonAddMask.Selected = true;
            CustomButtonRemoveMask.Selected = false;
            CustomButtonSmallSquare.Selected = true;
            CustomButtonSmallRound.Selected = false;
            CustomButtonMiddleSquare.Selected = false;
            CustomButtonMiddleRound.Selected = false;
            CustomButtonLargeSquare.Selected = false;
            CustomButtonLargeRound.Selected = false;
            CustomButtonBlack.Selected = true;
            CustomButtonGreen.Selected = false;
            CustomButtonMagenta.Selected = false;

            // These defaults must match the buttons selected above, because the handlers test a
            // button's Selected flag, not the fields, to decide whether anything changes.
            this.selectedMode = MaskMode.Add;
            this.selectedWeight = 0.15f;
            this.selectedShape = MaskShape.Rectangle;
            this.selectedColor = Color.Black;
        }
        /// <summary>
        /// Stores the factor first because DrawButtonImage reads the field; the six calls cover
        /// three sizes times two shapes, pairing each button with the same shape and weight its
        /// click handler assigns.
        /// </summary>
        public void SetButtonImages(float DrawingAreaToImageScaleFactor)
        {
            drawingAreaToImageScaleFactor = DrawingAreaToImageScaleFactor;

            DrawButtonImage(CustomButtonSmallSquare, MaskShape.Rectangle, 0.15f);
            DrawButtonImage(CustomButtonSmallRound, MaskShape.Ellipse, 0.15f);
            DrawButtonImage(CustomButtonMiddleSquare, MaskShape.Rectangle, 0.3f);
            DrawButtonImage(CustomButtonMiddleRound, MaskShape.Ellipse, 0.3f);
            DrawButtonImage(CustomButtonLargeSquare, MaskShape.Rectangle, 0.45f);
            DrawButtonImage(CustomButtonLargeRound, MaskShape.Ellipse, 0.45f);
        }
        /// <summary>
        /// Draws a 2-pixel black outline of the shape, centered in a new bitmap sized to the
        /// button. The side length is weight × 200 / factor × the content scale factor; for example
        /// weight 0.3, factor 2 and content scale 1 give 30 px, and on a 40 px wide button x = (40
        /// − 30) / 2 = 5.
        /// </summary>
        private void DrawButtonImage(CustomButton button, MaskShape shape, float weight)
        {
            Pen pen = new Pen(Color.Black, 2);
            Bitmap b = new Bitmap(button.Width, button.Height);
            using (Graphics g = Graphics.FromImage(b))
            {
                // Width and height use the same formula, so the outline is always a square or a
                // circle.
                float shapeWidth = (weight * 200f / drawingAreaToImageScaleFactor) * Common.GetContentsSizeScaleFactor(this.Handle);
                float shapeHeight = (weight * 200f / drawingAreaToImageScaleFactor) * Common.GetContentsSizeScaleFactor(this.Handle);
                // If the shape is larger than the button, x and y become negative and the outline
                // is clipped by the bitmap edges.
                float x = (button.Width - shapeWidth) / 2;
                float y = (button.Height - shapeHeight) / 2;
                switch (shape)
                {
                    case MaskShape.Ellipse:
                        // Only the ellipse gets anti-aliasing; the rectangle is drawn with the
                        // bitmap's default smoothing.
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        // The float position and size are truncated to whole pixels by the int
                        // casts.
                        g.DrawEllipse(pen, new Rectangle((int)x, (int)y, (int)shapeWidth, (int)shapeHeight));
                        break;
                    case MaskShape.Rectangle:
                        g.DrawRectangle(pen, new Rectangle((int)x, (int)y, (int)shapeWidth, (int)shapeHeight));
                        break;
                }
            }
            // The bitmap becomes the button's image, so only the pen is released here.
            button.Image = b;
            pen.Dispose();
        }

        public event ButtonPrevireClickEventHandler ButtonPreviewClick;
        public delegate void ButtonPrevireClickEventHandler(object sender, EventArgs e);
        private void ButtonPreview_Click(object sender, EventArgs e)
        {
            // Relays the inner button as sender, so subscribers receive the button rather than
            // this control.
            if (ButtonPreviewClick != null) ButtonPreviewClick(sender, e);
        }
    
        public event CustomButtonAddMaskClickEventHandler CustomButtonAddMaskClick;
        public delegate void CustomButtonAddMaskClickEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Reports the button's highlight state, which tracks selectedMode because both change
        /// together in the mode handlers.
        /// </summary>
        public bool CustomButtonAddMaskSelected
        {
            get { return CustomButtonAddMask.Selected; }
        }
        /// <summary>
        /// Switching into add mode re-enables the three color buttons, restores their stock icons
        /// and reselects the one matching selectedColor; the event is raised even when add was
        /// already selected.
        /// </summary>
        private void CustomButtonAddMask_Click(object sender, EventArgs e)
        {
            if (!CustomButtonAddMask.Selected)
            {
                CustomButtonAddMask.Selected = true;
                CustomButtonRemoveMask.Selected = false;
                CustomButtonBlack.Enabled = true;
                CustomButtonBlack.Image = Resources.ic_mask_black;
                CustomButtonGreen.Enabled = true;
                CustomButtonGreen.Image = Resources.ic_mask_green;
                CustomButtonMagenta.Enabled = true;
                CustomButtonMagenta.Image = Resources.ic_mask_magenta;
                // Compares against the stored color, so the previous color choice survives a trip
                // through remove mode; any other color leaves no color button selected.
                if (this.selectedColor == Color.Black) CustomButtonBlack.Selected = true;
                else if (this.selectedColor == Color.Lime) CustomButtonGreen.Selected = true;
                else if (this.selectedColor == Color.Magenta) CustomButtonMagenta.Selected = true;
                this.selectedMode = MaskMode.Add;
            }
            if (CustomButtonAddMaskClick != null) CustomButtonAddMaskClick(sender, e);
        }

        public event CustomButtonRemoveMaskClickEventHandler CustomButtonRemoveMaskClick;
        public delegate void CustomButtonRemoveMaskClickEventHandler(object sender, EventArgs e);
        public bool CustomButtonRemoveMaskSelected
        {
            get { return CustomButtonRemoveMask.Selected; }
        }
        /// <summary>
        /// Only flips the mode pair and the field; the color buttons are left as they are.
        /// </summary>
        private void CustomButtonRemoveMask_Click(object sender, EventArgs e)
        {
            if (!CustomButtonRemoveMask.Selected)
            {
                CustomButtonAddMask.Selected = false;
                CustomButtonRemoveMask.Selected = true;

                this.selectedMode = MaskMode.Remove;
            }
            if (CustomButtonRemoveMaskClick != null) CustomButtonRemoveMaskClick(sender, e);
        }

        public event CustomButtonSmallSquareClickEventHandler CustomButtonSmallSquareClick;
        public delegate void CustomButtonSmallSquareClickEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Same pattern as the other five shape handlers: clear the other five buttons, then store
        /// the shape and weight that match this button's drawn icon, here a rectangle at 0.15.
        /// </summary>
        private void CustomButtonSmallSquare_Click(object sender, EventArgs e)
        {
            if (!CustomButtonSmallSquare.Selected)
            {
                CustomButtonSmallSquare.Selected = true;
                CustomButtonMiddleSquare.Selected = false;
                CustomButtonLargeSquare.Selected = false;
                CustomButtonSmallRound.Selected = false;
                CustomButtonMiddleRound.Selected = false;
                CustomButtonLargeRound.Selected = false;
                this.selectedShape = MaskShape.Rectangle;
                this.selectedWeight = 0.15f;
            }
            if (CustomButtonSmallSquareClick != null) CustomButtonSmallSquareClick(sender, e);
        }

        public event CustomButtonMiddleSquareClickEventHandler CustomButtonMiddleSquareClick;
        public delegate void CustomButtonMiddleSquareClickEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Rectangle at weight 0.3, matching the middle square icon.
        /// </summary>
        private void CustomButtonMiddleSquare_Click(object sender, EventArgs e)
        {
            if (!CustomButtonMiddleSquare.Selected)
            {
                CustomButtonSmallSquare.Selected = false;
                CustomButtonMiddleSquare.Selected = true;
                CustomButtonLargeSquare.Selected = false;
                CustomButtonSmallRound.Selected = false;
                CustomButtonMiddleRound.Selected = false;
                CustomButtonLargeRound.Selected = false;
                this.selectedShape = MaskShape.Rectangle;
                this.selectedWeight = 0.3f;
            }
            if (CustomButtonMiddleSquareClick != null) CustomButtonMiddleSquareClick(sender, e);
        }

        public event CustomButtonLargeSquareClickEventHandler CustomButtonLargeSquareClick;
        public delegate void CustomButtonLargeSquareClickEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Rectangle at weight 0.45, matching the large square icon.
        /// </summary>
        private void CustomButtonLargeSquare_Click(object sender, EventArgs e)
        {
            if (!CustomButtonLargeSquare.Selected)
            {
                CustomButtonSmallSquare.Selected = false;
                CustomButtonMiddleSquare.Selected = false;
                CustomButtonLargeSquare.Selected = true;
                CustomButtonSmallRound.Selected = false;
                CustomButtonMiddleRound.Selected = false;
                CustomButtonLargeRound.Selected = false;
                this.selectedShape = MaskShape.Rectangle;
                this.selectedWeight = 0.45f;
            }
            if (CustomButtonLargeSquareClick != null) CustomButtonLargeSquareClick(sender, e);
        }

        public event CustomButtonSmallRoundClickEventHandler CustomButtonSmallRoundClick;
        public delegate void CustomButtonSmallRoundClickEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Ellipse at weight 0.15, matching the small round icon.
        /// </summary>
        private void CustomButtonSmallRound_Click(object sender, EventArgs e)
        {
            if (!CustomButtonSmallRound.Selected)
            {
                CustomButtonSmallSquare.Selected = false;
                CustomButtonMiddleSquare.Selected = false;
                CustomButtonLargeSquare.Selected = false;
                CustomButtonSmallRound.Selected = true;
                CustomButtonMiddleRound.Selected = false;
                CustomButtonLargeRound.Selected = false;
                this.selectedShape = MaskShape.Ellipse;
                this.selectedWeight = 0.15f;
            }
            if (CustomButtonSmallRoundClick != null) CustomButtonSmallRoundClick(sender, e);
        }

        public event CustomButtonMiddleRoundClickEventHandler CustomButtonMiddleRoundClick;
        public delegate void CustomButtonMiddleRoundClickEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Ellipse at weight 0.3, matching the middle round icon.
        /// </summary>
        private void CustomButtonMiddleRound_Click(object sender, EventArgs e)
        {
            if (!CustomButtonMiddleRound.Selected)
            {
                CustomButtonSmallSquare.Selected = false;
                CustomButtonMiddleSquare.Selected = false;
                CustomButtonLargeSquare.Selected = false;
                CustomButtonSmallRound.Selected = false;
                CustomButtonMiddleRound.Selected = true;
                CustomButtonLargeRound.Selected = false;
                this.selectedShape = MaskShape.Ellipse;
                this.selectedWeight = 0.3f;
            }
            if (CustomButtonMiddleRoundClick != null) CustomButtonMiddleRoundClick(sender, e);
        }

        public event CustomButtonLargeRoundClickEventHandler CustomButtonLargeRoundClick;
        public delegate void CustomButtonLargeRoundClickEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Ellipse at weight 0.45, matching the large round icon.
        /// </summary>
        private void CustomButtonLargeRound_Click(object sender, EventArgs e)
        {
            if (!CustomButtonLargeRound.Selected)
            {
                CustomButtonSmallSquare.Selected = false;
                CustomButtonMiddleSquare.Selected = false;
                CustomButtonLargeSquare.Selected = false;
                CustomButtonSmallRound.Selected = false;
                CustomButtonMiddleRound.Selected = false;
                CustomButtonLargeRound.Selected = true;
                this.selectedShape = MaskShape.Ellipse;
                this.selectedWeight = 0.45f;
            }
            if (CustomButtonLargeRoundClick != null) CustomButtonLargeRoundClick(sender, e);
        }

        public event CustomButtonBlackClickEventHandler CustomButtonBlackClick;
        public delegate void CustomButtonBlackClickEventHandler(object sender, EventArgs e);
        public bool CustomButtonBlackSelected
        {
            get { return CustomButtonBlack.Selected; }
        }
        /// <summary>
        /// Color handlers follow the same pattern within the three-button color group; black stores
        /// Color.Black.
        /// </summary>
        private void CustomButtonBlack_Click(object sender, EventArgs e)
        {
            if (!CustomButtonBlack.Selected)
            {
                CustomButtonBlack.Selected = true;
                CustomButtonGreen.Selected = false;
                CustomButtonMagenta.Selected = false;
                this.selectedColor = Color.Black;
            }
            if (CustomButtonBlackClick != null) CustomButtonBlackClick(sender, e);
        }

        public event CustomButtonGreenClickEventHandler CustomButtonGreenClick;
        public delegate void CustomButtonGreenClickEventHandler(object sender, EventArgs e);
        public bool CustomButtonGreenSelected
        {
            get { return CustomButtonGreen.Selected; }
        }
        /// <summary>
        /// The green button stores Color.Lime, the value the add-mode handler checks to reselect
        /// this button.
        /// </summary>
        private void CustomButtonGreen_Click(object sender, EventArgs e)
        {
            if (!CustomButtonGreen.Selected)
            {
                CustomButtonBlack.Selected = false;
                CustomButtonGreen.Selected = true;
                CustomButtonMagenta.Selected = false;
                this.selectedColor = Color.Lime;
            }
            if (CustomButtonGreenClick != null) CustomButtonGreenClick(sender, e);
        }

        public event CustomButtonMagentaClickEventHandler CustomButtonMagentaClick;
        public delegate void CustomButtonMagentaClickEventHandler(object sender, EventArgs e);
        public bool CustomButtonMagentaSelected
        {
            get { return CustomButtonMagenta.Selected; }
        }
        /// <summary>
        /// Stores Color.Magenta and clears the other two color buttons.
        /// </summary>
        private void CustomButtonMagenta_Click(object sender, EventArgs e)
        {
            if (!CustomButtonMagenta.Selected)
            {
                CustomButtonBlack.Selected = false;
                CustomButtonGreen.Selected = false;
                CustomButtonMagenta.Selected = true;
                this.selectedColor = Color.Magenta;
            }
            if (CustomButtonMagentaClick != null) CustomButtonMagentaClick(sender, e);
        }

        public event ButtonMaskClearClickEventHandler ButtonMaskClearClick;
        public delegate void ButtonMaskClearClickEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Only forwards the click; no selection or field changes here, so any clearing is left to
        /// the subscriber.
        /// </summary>
        private void ButtonMaskClear_Click(object sender, EventArgs e)
        {
            if (ButtonMaskClearClick != null) ButtonMaskClearClick(sender, e);
        }
    }
}
