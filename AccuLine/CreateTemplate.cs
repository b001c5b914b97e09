/*
 * Builds a new alignment template from the alignment area's current background image and places it
 * into one of two template slots. The constructor crops the background into a display overlay,
 * fills an owner-drawn combo box with the area's overlays, and labels two radio buttons from the
 * first two template slots. It also hands the cropped image and overlays to the preview panel. On
 * Create, the inputs are checked, the overwrite is confirmed, and the chosen slot is filled. When
 * the form closes, each overlay's Selected flag is restored to what it was on entry.
 */
using SelvaLix.Code;
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;
using DradaBex;
using AlroNor;
using LorreRel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AccuLine
{
    public partial class CreateTemplate : Form
    {
        /// <summary>
        /// argument class code
        /// 0 : OK
        /// -1 : Radio Button did not check
        /// -2 : name blank
        /// -3 : same name
        /// -4 : not override
        /// </summary>
        private class Code
        {
            /// <summary>
            /// Return codes shared by ButtonRegister_Click, RegisterTemplate and ShowErrorMessage;
            /// only OK closes the form.
            /// </summary>
            public const int OK = 0;

            public const int ERR_SELECT = -1;
            public const int ERR_NAME_BLANK = -2;
            public const int ERR_SAME_NAME = -3;
            /// <summary>
            /// The user answered No to the replace prompt; ShowErrorMessage has no case for it, so
            /// nothing is shown and the form stays open.
            /// </summary>
            public const int ERR_NOT_OVERRIDE = -4;
        }

        /// <summary>
        /// radiobutton index
        /// </summary>
        private class RBIndex
        {
            /// <summary>
            /// Slot indexes into TemplateList; radio button 0 maps to slot 0 and radio button 1 to
            /// slot 1.
            /// </summary>
            public const int TEMPLATE0 = 0;
            public const int TEMPLATE1 = 1;
        }

        /// <summary>
        /// The background cropped to its source rectangle; RegisterTemplate takes both the template
        /// image and its offset from it.
        /// </summary>
        private LorreRel.Overlay displayOverlay;
        /// <summary>
        /// Kept for its SourceX/SourceY, which are added to the display overlay's offset when the
        /// template point is computed.
        /// </summary>
        private LorreRel.Overlay backgroundOverlay;
        /// <summary>
        /// The same list object as the alignment area's Overlays, so Selected changes made on close
        /// are seen by the caller.
        /// </summary>
        private List<IOverlay> Overlays;
        private List<Template> TemplateList;

        /// <summary>
        /// Holds an empty placeholder until RegisterTemplate succeeds, then the filled slot.
        /// </summary>
        private Template createdTemplate;
        private Bitmap displayImage;
        private RectangleF editableArea;

        /// <summary>
        /// Used both as the combo box item height and as the square size of each item thumbnail.
        /// </summary>
        private int CB_OVERLAYS_HEIGHT = 50;

        /// <summary>
        /// Index of the overlay marked Selected when the form opened; it stays -1 if none was.
        /// </summary>
        private int orgSelectedIndex = -1;

        public CreateTemplate()
        {
            InitializeComponent();

            // Owner-draw fixed mode makes every combo item go through ComboBoxOverlays_DrawItem at
            // the fixed item height.
            this.ComboBoxOverlays.DrawMode = DrawMode.OwnerDrawFixed;
            this.ComboBoxOverlays.ItemHeight = CB_OVERLAYS_HEIGHT;
            this.ComboBoxOverlays.DrawItem += ComboBoxOverlays_DrawItem;
        }

        private void ComboBoxOverlays_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            // Index is -1 when there is no item to paint, such as an empty selection in the edit
            // area; only the background is drawn then.
            if (e.Index < 0)
            {
                return;
            }

            ComboBox cb = (ComboBox)sender;
            LorreRel.Overlay option = (LorreRel.Overlay)cb.Items[e.Index];
            string text = (e.Index > -1) ? option.ToString() : cb.Text;

            Rectangle r;
            // The thumbnail fits in a square of the item height, so with the default height of 50
            // it is at most 50×50 and the text begins 3 pixels to its right.
            var thumb = Common.CreateThumbnail((Bitmap)option.OverlayImage, e.Bounds.Height, e.Bounds.Height, false, out r);

            SizeF s = e.Graphics.MeasureString(text, this.Font);

            e.Graphics.DrawImage(thumb, new Rectangle(e.Bounds.X, e.Bounds.Y, thumb.Width, thumb.Height));
            Brush b = new SolidBrush(cb.ForeColor);
            // The text is centred vertically on the thumbnail by offsetting half the thumbnail
            // height minus half the measured text height.
            e.Graphics.DrawString(text, cb.Font, b, e.Bounds.X + thumb.Width + 3, e.Bounds.Y + (thumb.Height / 2 - s.Height / 2f));
            // The brush and the thumbnail are created on every paint, so both are disposed here.
            b.Dispose();
            thumb.Dispose();
        }

        /// <summary>
        /// call from Detection.Define() <br/>
        /// To init list <br/>
        /// <param name="tList"> TemplateList </param> <br/>
        /// <param name="alignmentArea"> alignmentArea </param>
        /// </summary>
        public CreateTemplate(List<Template> tList, DradaBex.GTAlignmentArea GTAlignmentArea) : this()
        {
            // Empty placeholder returned by GetCreatedTemplate if the dialog is cancelled or
            // registration never succeeds.
            this.createdTemplate = new Template("", null, null);    // init

            this.TemplateList = tList;

            // The display overlay is centred at half its own size, so it covers exactly the
            // cropped region starting at the origin.
            PointF pt = new PointF(GTAlignmentArea.Background.SourceWidth / 2, GTAlignmentArea.Background.SourceHeight / 2);
            SizeF sz = new SizeF(GTAlignmentArea.Background.SourceWidth, GTAlignmentArea.Background.SourceHeight);

            Rectangle r = new Rectangle((int)GTAlignmentArea.Background.SourceX, (int)GTAlignmentArea.Background.SourceY, (int)GTAlignmentArea.Background.SourceWidth, (int)GTAlignmentArea.Background.SourceHeight);
            Bitmap imgClone = (Bitmap)GTAlignmentArea.Background.OverlayImage;
            // Only the background's source rectangle is copied, in 24-bit RGB, so later crops in
            // RegisterTemplate are relative to this region.
            imgClone = imgClone.Clone(r, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            this.displayOverlay = new Overlay(pt, sz, 0, imgClone);
            this.backgroundOverlay = (LorreRel.Overlay)GTAlignmentArea.Background;

            this.Overlays = GTAlignmentArea.Overlays;
            this.editableArea = GTAlignmentArea.EditablePageArea;

            // display this.Overlays
            displayImage = GTAlignmentArea.getPrintPreview(true);   // true is for that masking NG area

            LorreRel.Overlay selectedOverlay = null;
            // Setting SelectedIndex here raises SelectedIndexChanged, which forwards the overlay
            // to the preview panel. If several overlays are marked Selected, the last one wins and
            // becomes orgSelectedIndex.
            if (GTAlignmentArea.Overlays.Count > 0)
            {
                for (int i = 0; i < GTAlignmentArea.Overlays.Count; i++)
                {
                    this.ComboBoxOverlays.Items.Add(GTAlignmentArea.Overlays[i]);
                    if (GTAlignmentArea.Overlays[i].Selected == true)
                    {
                        selectedOverlay = (LorreRel.Overlay)GTAlignmentArea.Overlays[i];
                        this.ComboBoxOverlays.SelectedIndex = i;
                        orgSelectedIndex = i;
                    }
                }

                // With no overlay marked, the first is marked and shown. orgSelectedIndex stays
                // -1, so on close every overlay, including this one, is cleared.
                if (selectedOverlay == null)
                {
                    selectedOverlay = (LorreRel.Overlay)GTAlignmentArea.Overlays[0];
                    selectedOverlay.Selected = true;
                    this.ComboBoxOverlays.SelectedIndex = 0;
                }
            }

            // Only slots 0 and 1 have radio buttons; slots with a null template keep the
            // designer's label and image.
            for (int i = 0; i < this.TemplateList.Count; i++)
            {
                if (this.TemplateList[i].template != null)
                {
                    switch (i)
                    {
                        case 0:
                            this.SetRadioButton(ref this.RadioButtonTemp0, this.TemplateList[i].ToString(), this.TemplateList[i].thumbnail);
                            this.RadioButtonTemp0.Text = this.TemplateList[i].ToString();
                            break;
                        case 1:
                            SetRadioButton(ref this.RadioButtonTemp1, this.TemplateList[i].ToString(), this.TemplateList[i].thumbnail);
                            break;

                    }
                }
            }

            // The panel offset is the maximum editable page area offset minus the platen centre
            // offset scaled by 200 in each axis.
            this.CreateTemplatePanelImage.SetCreateTemplatePanel(this.displayOverlay, Overlays, displayImage, GTAlignmentArea.EditablePageArea, PointF.Subtract(GTAlignmentArea.GetMaxEditablePageAreaOffset(), new SizeF(GTAlignmentArea.PlatenCenterOffset(GTAlignmentArea.Platen).X * 200f, GTAlignmentArea.PlatenCenterOffset(GTAlignmentArea.Platen).Y * 200f)));
        }

        private void SetRadioButton(ref RadioButton rb, string name, Bitmap thumb)
        {
            rb.Text = name;
            rb.Image = thumb;
        }
        #region event function
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void ButtonRegister_Click(object sender, EventArgs e)
        {
            int ret;

            // These checks run before RegisterTemplate so that empty input is reported without
            // touching any slot.
            if (this.RadioButtonTemp0.Checked == false && this.RadioButtonTemp1.Checked == false)
            {
                ret = Code.ERR_SELECT;
            }
            else if (this.PlaceholderTextBoxName.Text == "")
            {
                ret = Code.ERR_NAME_BLANK;
            }
            else
            {
                ret = this.RegisterTemplate();
            }

            if (ret == Code.OK)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                this.ShowErrorMessage(ret);
            }
        }

        /// <summary>
        /// Register templates and return code.
        /// </summary>
        /// <returns>
        /// 0 : OK
        /// -1 : Radio Button did not check
        /// -2 : name blank
        /// -3 : same name
        /// -4 : not override
        /// </returns>
        private int RegisterTemplate()
        {
            int ret = Code.OK;

            int rbIndex = 0;
            string temp = "";
            if (this.RadioButtonTemp0.Checked == true)
            {
                rbIndex = RBIndex.TEMPLATE0;
                temp = this.RadioButtonTemp0.Text;
                // The name must differ from the other slot's label (exact, case-sensitive match);
                // reusing the chosen slot's own label instead leads to the replace prompt.
                if (this.PlaceholderTextBoxName.Text == this.RadioButtonTemp1.Text)
                {
                    ret = Code.ERR_SAME_NAME;
                }
            }
            else if (this.RadioButtonTemp1.Checked == true)
            {
                rbIndex = RBIndex.TEMPLATE1;
                temp = this.RadioButtonTemp1.Text;
                if (this.PlaceholderTextBoxName.Text == this.RadioButtonTemp0.Text)
                {
                    ret = Code.ERR_SAME_NAME;
                }
            }
            else
            {
                ret = Code.ERR_SELECT;
            }

            if (ret == Code.OK)
            {
                if (this.PlaceholderTextBoxName.Text == "")
                {
                    ret = Code.ERR_NAME_BLANK;
                }
                else
                {
                    // Typing the chosen slot's current name means overwriting it by name, so the
                    // user must confirm.
                    if (temp == this.PlaceholderTextBoxName.Text)
                    {
                        DialogResult result = MessageBox.Show(
                        Properties.Resources.WarOverride1 // Do you want to replace existing
                            + temp +
                            Properties.Resources.WarOverride2, // Template ?
                        "", MessageBoxButtons.YesNo);

                        if (result == DialogResult.No)
                        {
                            ret = Code.ERR_NOT_OVERRIDE;
                        }
                    }

                    if (ret == Code.OK)
                    {
                        /* Retrieve image within constraints imposed by displayOverlay */
                        RectangleF roi = new RectangleF(this.displayOverlay.SourceX, this.displayOverlay.SourceY, this.displayOverlay.SourceWidth, this.displayOverlay.SourceHeight);
                        Bitmap img = (Bitmap)this.displayOverlay.OverlayImage;
                        // The crop uses the display overlay's source rectangle, so the template
                        // image is the region the user left inside the display overlay.
                        Bitmap imgClone = img.Clone(roi, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                        LorreRel.Overlay selectedOverlay = (LorreRel.Overlay)(ComboBoxOverlays.SelectedItem);

                        PointF transform = new PointF(displayOverlay.SourceX + backgroundOverlay.SourceX, displayOverlay.SourceY + backgroundOverlay.SourceY);
                        // The point is the overlay centre in display-overlay coordinates, minus
                        // the editable area origin. Example: centre (300,200), display source
                        // (10,20), background source (5,5), editable origin (50,40) gives
                        // (235,135).
                        PointF point = new PointF(selectedOverlay.CenterPoint.X - transform.X - editableArea.X, selectedOverlay.CenterPoint.Y - transform.Y - editableArea.Y);

                        // The slot gets the name, the full image, the cropped image, a clone of
                        // the selected overlay and the point; cloning keeps later edits to the
                        // live overlay out of the template.
                        this.TemplateList[rbIndex].SetTemplate(this.PlaceholderTextBoxName.Text, img, imgClone, (Overlay)selectedOverlay.Clone(), point);

                        this.createdTemplate = this.TemplateList[rbIndex];
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Read by the caller after the dialog closes; it is only meaningful when DialogResult is
        /// OK.
        /// </summary>
        public Template GetCreatedTemplate()
        {
            return this.createdTemplate;
        }

        /// <summary>
        /// Only the three input errors have messages; ERR_NOT_OVERRIDE is silent, since the user
        /// has just declined the prompt.
        /// </summary>
        private void ShowErrorMessage(int code)
        {
            switch (code)
            {
                case Code.ERR_SELECT:
                    MessageBox.Show(
                        Properties.Resources.WarSelectToRegister
                            // "Select a template to overwrite."
                        );
                    break;
                case Code.ERR_NAME_BLANK:
                    MessageBox.Show(
                        Properties.Resources.WarEnterName
                            // "Enter a template name"
                        );
                    break;
                case Code.ERR_SAME_NAME:
                    MessageBox.Show(
                        Properties.Resources.WarSameName
                            // "Enter a different name from existing"
                        );
                    break;
            }
        }
        #endregion

        private void ComboBoxOverlays_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Select correct image to display
            this.CreateTemplatePanelImage.SetSelectedOverlay((LorreRel.Overlay)this.ComboBoxOverlays.SelectedItem);
            // Forces a repaint so the panel shows the newly chosen overlay at once.
            this.CreateTemplatePanelImage.Invalidate();
        }

        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            CreateTemplateHelp help = new CreateTemplateHelp();
            help.ShowDialog();
            // ShowDialog does not dispose the form, so it is disposed here after it closes.
            help.Dispose();
        }

        private void CreateTemplate_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The constructor may have set Selected on the first overlay, so the flags are
            // restored to their state on entry. Exactly one flag is true if one was selected then,
            // and none if orgSelectedIndex is -1.
            for (int i = 0; i < Overlays.Count; i++)
            {
                if (i == this.orgSelectedIndex)
                {
                    Overlays[i].Selected = true;
                }
                else
                {
                    Overlays[i].Selected = false;
                }
            }
        }
    }
}
