/*
 * Drives the main form's toolbar: printing, the black-level and zoom boxes, camera choice, the
 * edit tool buttons, image loading and applying printer options. The print button runs a fixed
 * chain of checks and stops at the first one that fails. Only after they all pass does it hand the
 * drawing to GTAlignmentArea. The tool buttons keep currentTool and GTAlignmentArea.selectedTool
 * equal and light exactly one button gray. A loaded image becomes an overlay that is sized, added,
 * selected and recorded for undo. Option changes set the print resolution and the page areas
 * first, and the background crop then reads those areas, so that order matters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DSLab;
using SelvaLix.Code;
using ASUndoManagement.Types.UndoActions;
using DradaBex;
using DradaBex.Custom;
using ASDetectionFeatures.DetectionFeatures.GTSeries;
using System.Security.Policy;
using SelvaLix.Printers;
using ASControl.Control;

namespace AccuLine
{
    public partial class FormMain : Form
    {
        #region PRIVATE EVENT HANDLERS

        /// <summary>
        /// Checks run in order: a printer is chosen, there is at least one overlay, the platen size
        /// is enabled, the XPRO model check passes and the printer options are valid. Each failure
        /// logs, shows a message and returns. The finally block runs on every path, including those
        /// returns and a completed PrintDrawing call, so the buttons are always re-enabled and
        /// status always ends as NORMAL.
        /// </summary>
        private void ButtonPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, SelectedItem is null and ToString throws; that lands in
                // the catch below as error -4005 rather than in the select-printer message.
                if (this.ComboBoxPrinters.SelectedItem.ToString() != "")
                {
                    // With no overlays there is nothing to print, so the user is told to add
                    // images first.
                    if (GTAlignmentArea.Overlays.Count > 0)
                    {
                        //selected invalid platen size
                        if (GTPrinters.GetGTManager().CheckPlatenEnable(GTPrinters.GetGTManager().GetPlatenSize()) == false)
                        {
                            MessageBox.Show(AccuLine.Properties.Resources.ErrPlatenSizeSelect);
                            Common.LogWarning("Selected disabled platen size.");
                            return;
                        }
                        //security check
                        if (GTPrinters.GetCurPrinter().Type == SelvaLix.Types.PrinterType.XPRO)
                        {
                            // ModelCheck returns an integer that is read as an ErrorCode. Both
                            // NO_ERROR and CANCEL let printing go on; any other code stops it.
                            SelvaLix.Types.ErrorCode ret = (SelvaLix.Types.ErrorCode)GTXproManager.ModelCheck(GTPrinters.GetCurPrinter().Name);
                            if (ret != SelvaLix.Types.ErrorCode.NO_ERROR && ret != SelvaLix.Types.ErrorCode.CANCEL)
                            {
                                String msg = "";
                                // Two codes get their own messages. Every other failing code falls
                                // to the generic internal-application message.
                                switch (ret)
                                {
                                    case SelvaLix.Types.ErrorCode.PCU_ERROR_XPRO_MODEL_UNSUPPORTED:
                                        //unsupported model
                                        msg = AccuLine.Properties.Resources.ErrUnsupported;
                                        break;

                                    case SelvaLix.Types.ErrorCode.PCU_ERROR_XPRO_MODEL_NOT_FIND:
                                        //no printer
                                        msg = AccuLine.Properties.Resources.ErrPrinterNotFound;
                                        break;

                                    default:
                                        //other error
                                        msg = AccuLine.Properties.Resources.ErrInternalApp;
                                        break;
                                }
                                MessageBox.Show(msg);
                                Common.LogWarning(msg);
                                return;
                            }
                        }
                        //check printer setting
                        if (CheckGtOption() < 0)
                        {
                            // A negative result from CheckGtOption blocks the print. The warning
                            // is logged before the box is shown, so it is recorded even while the
                            // dialog waits.
                            Common.LogWarning(AccuLine.Properties.Resources.ErrPrinterSettings);
                            MessageBox.Show(AccuLine.Properties.Resources.ErrPrinterSettings);
                        }
                        else
                        {
                            // Status is set and both buttons are disabled before PrintDrawing.
                            // This stops the user from starting a second print or a snapshot while
                            // the drawing is sent.
                            status = SelvaLix.Types.Status.PRINT_ING;
                            ButtonPrint.Enabled = false;
                            SetTakeSnapshotEnabled(false);
                            GTAlignmentArea.PrintDrawing();
                        }
                    }
                    else
                    {
                        Common.LogWarning(AccuLine.Properties.Resources.ErrNoImages);
                        MessageBox.Show(AccuLine.Properties.Resources.ErrNoImages);
                    }
                }
                else
                {
                    Common.LogWarning(AccuLine.Properties.Resources.ErrSelectPrinter);
                    MessageBox.Show(AccuLine.Properties.Resources.ErrSelectPrinter);
                }
            }
            catch (Exception ex)
            {
                Common.LogError(-4005, ex);
                MessageBox.Show(AccuLine.Properties.Resources.ErrInternal + "(-4005)");
            }
            finally
            {
                // DoEvents handles any queued input while the buttons are still disabled, so
                // clicks made during printing are ignored rather than acted on once the buttons
                // come back.
                Application.DoEvents();
                ButtonPrint.Enabled = true;
                SetTakeSnapshotEnabled(true);
                status = SelvaLix.Types.Status.NORMAL;
            }
        }

        /// <summary>
        /// Delegates to the menu item's handler, so the button and the menu open the same printer
        /// settings.
        /// </summary>
        private void ButtonPrinterSettings_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemPrinterSettings_Click(sender, e);

        }

        /// <summary>
        /// Each change builds the contrast copy from OverlayImage, not from the modified image.
        /// Repeated changes therefore never stack: going 10 then 20 gives the result of 20 applied
        /// once. The copy is stored as the modified image and switched on for drawing.
        /// </summary>
        private void MyNumericUpDownBlackLevel_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (GTAlignmentArea != null && GTAlignmentArea.Background != null)
                {
                    LorreRel.Overlay currentOverlay = (LorreRel.Overlay)GTAlignmentArea.Background;

                    int contrastVal = (int)MyNumericUpDownBlackLevel.Value;

                    Bitmap newBitmap = SelvaLix.Code.Common.AdjustContrast((Bitmap)currentOverlay.OverlayImage, contrastVal);
                    currentOverlay.BlackLevel = (int)MyNumericUpDownBlackLevel.Value;
                    currentOverlay.SetModifiedImage(newBitmap);
                    currentOverlay.UseModifiedImage = true;
                }
                // The render state is reset before Refresh so the repaint, which happens at once,
                // uses the new contrast image.
                GTAlignmentArea.DrawRenderReset();
                GTAlignmentArea.Refresh();
            }
            catch (Exception ex)
            {
                Common.LogError(-4020, ex);
                MessageBox.Show(AccuLine.Properties.Resources.ErrInternalApp + "(-4020)");
            }

        }

        /// <summary>
        /// If the user cleared the text, the box would stay blank while Value keeps its old number.
        /// Writing Value back shows the number that is really in effect.
        /// </summary>
        private void MyNumericUpDownBlackLevel_Leave(object sender, EventArgs e)
        {
            if (MyNumericUpDownBlackLevel.Text == "")
            {
                MyNumericUpDownBlackLevel.Text = MyNumericUpDownBlackLevel.Value.ToString();
            }
        }

        private void MyNumericUpDownBlackLevel_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is Enter. It gets the same blank-text restore as leaving the box.
            if (e.KeyChar == ((char)(13)))
            {
                if (MyNumericUpDownBlackLevel.Text == "")
                {
                    MyNumericUpDownBlackLevel.Text = MyNumericUpDownBlackLevel.Value.ToString();
                }
            }
        }

        private void ButtonCameraSettings_Click(object sender, EventArgs e)
        {
            this.ToolStripMenuItemCameraSettings_Click(sender, e);
        }

        /// <summary>
        /// The value is rounded to a whole percent, with halves going away from zero, and then
        /// turned into a scale factor. For example, 150.5 rounds to 151, which gives Zoom 1.51.
        /// </summary>
        private void MyNumericUpDownExpand_ValueChanged(object sender, EventArgs e)
        {
            decimal displayZoomValue = Math.Round(MyNumericUpDownExpand.Value, MidpointRounding.AwayFromZero);

            GTAlignmentArea.Zoom = ((float)displayZoomValue) / 100f;
            GTAlignmentArea.DrawRenderReset();
            GTAlignmentArea.Invalidate();
        }

        private void MyNumericUpDownExpand_Leave(object sender, EventArgs e)
        {
            if (MyNumericUpDownExpand.Text == "")
            {
                MyNumericUpDownExpand.Text = MyNumericUpDownExpand.Value.ToString();
            }
        }

        private void MyNumericUpDownExpand_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((char)(13)))
            {
                if (MyNumericUpDownExpand.Text == "")
                {
                    MyNumericUpDownExpand.Text = MyNumericUpDownExpand.Value.ToString();
                }
            }
        }
        #endregion

        #region PUBLIC METHODS
        /// <summary>
        /// The list layout is fixed: index 0 is an entry with an empty name, then the found
        /// cameras, then a final "Search" entry. ComboBoxCameras_SelectedIndexChanged depends on
        /// this when it treats index 0 as none and searches only from 1 to Count-2.
        /// </summary>
        public void PopulateCameraDevices()
        {
            // Clearing the items also resets SelectedIndex to -1, which the search branch of the
            // selection handler checks for afterwards.
            ComboBoxCameras.Items.Clear();

            CxFilterInfo noitem = new CxFilterInfo();
            noitem.Name = "";

            ComboBoxCameras.Items.Add(noitem);

            List<CxFilterInfo> cameras = CameraManager.GetCameras();

            foreach (CxFilterInfo camera in cameras)
            {
                this.ComboBoxCameras.Items.Add(camera);
            }

            CxFilterInfo item = new CxFilterInfo();
            item.Name = "Search";

            ComboBoxCameras.Items.Add(item);
        }

        /// <summary>
        /// Only template slots among the first TEMPLATE_MAX that have an originalImage are listed.
        /// The create and off entries are always appended as the last two items, with null images.
        /// </summary>
        public void UpdateAutoLayoutList()
        {
            ComboBoxAutoLayout.Items.Clear();
            for (int i = 0; i < TEMPLATE_MAX; i++)
            {
                if (TemplateList[i].originalImage != null)
                {
                    ComboBoxAutoLayout.Items.Add(TemplateList[i]);
                }
            }
            ComboBoxAutoLayout.Items.Add(new Template(AccuLine.Properties.Resources.ComboBoxTemplateCreate, null, null));
            ComboBoxAutoLayout.Items.Add(new Template(AccuLine.Properties.Resources.ComboBoxTemplateOFF, null, null));
        }
        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// There are three branches: the blank entry, the Search entry, or a device. Whichever
        /// runs, the method ends by storing the selected item as the current camera and saving the
        /// settings. Setting SelectedIndex inside this method raises the event again, so some paths
        /// run the handler a second time for the entry they chose.
        /// </summary>
        private void ComboBoxCameras_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Choosing the blank entry stops the camera, clears the saved device and disables
            // snapshots.
            if (ComboBoxCameras.SelectedIndex == 0) // Item "None" has been selected
            {
                cameraManager.StopCamera();
                Properties.Settings.Default.CurrentCameraDevice = "";

                SetTakeSnapshotEnabled(false);
            }
            else if (ComboBoxCameras.SelectedItem.ToString() == "Search") // Item "Search" has been seleected, search for devices then display a message.
            {
                // The list is rebuilt and the current camera is found again by MonikerString,
                // skipping the blank and Search entries. If none matches, the index stays -1 and
                // falls back to 0. That triggers the blank-entry branch and stops the camera. The
                // list is then dropped open so the user can pick.
                PopulateCameraDevices();
                for (int i = 1; i < ComboBoxCameras.Items.Count - 1; i++)
                {
                    CxFilterInfo cf = (CxFilterInfo)ComboBoxCameras.Items[i];
                    if (cf.MonikerString == CameraManager.GetCurCamera().MonikerString)
                    {
                        ComboBoxCameras.SelectedIndex = i;
                        break;
                    }
                }
                if (ComboBoxCameras.SelectedIndex < 0)
                {
                    ComboBoxCameras.SelectedIndex = 0;
                }
                ComboBoxCameras.DroppedDown = true;
            }
            else // Make sure they selected a good camera, if so re-set up the camera
            {
                // An empty MonikerString skips the support check. An unsupported device shows a
                // warning and puts the selection back on the current camera, or on the blank entry
                // if there is no current camera.
                CxFilterInfo cf = (CxFilterInfo)ComboBoxCameras.SelectedItem;

                if (cf.MonikerString != "" && GTPrinters.GetGTManager().CheckSupportCamera(cf.MonikerString) == false)
                {
                    MessageBox.Show(AccuLine.Properties.Resources.WarNotSupportCamera);
                    if (CameraManager.GetCurCamera().MonikerString == "")
                    {
                        ComboBoxCameras.SelectedIndex = 0;
                    }
                    else
                    {
                        for (int i = 1; i < ComboBoxCameras.Items.Count - 1; i++)
                        {
                            CxFilterInfo cxFilter = (CxFilterInfo)ComboBoxCameras.Items[i];
                            if (cxFilter.MonikerString == CameraManager.GetCurCamera().MonikerString)
                            {
                                ComboBoxCameras.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // The camera is restarted, the USB check runs and recalibration is offered
                    // only when the device differs from the saved one. Picking the same device
                    // again just re-enables snapshots.
                    if (Properties.Settings.Default.CurrentCameraDevice != cf.MonikerString)
                    {
                        Properties.Settings.Default.CurrentCameraDevice = cf.MonikerString;
                        cameraManager.SelectCameraStart(cf);
                        cameraManager.CheckUSB20();
                        DialogResult result = MessageBox.Show(AccuLine.Properties.Resources.WarReCalibrateOrNot, "", MessageBoxButtons.YesNo);
                        if (result == DialogResult.Yes)
                        {
                            CalibrateCamera();
                        }
                    }

                    SetTakeSnapshotEnabled(true);
                }
            }

            // Runs after every branch. When the index is -1, SelectedItem is null and null is
            // stored.
            CameraManager.SetCurCamera((CxFilterInfo)ComboBoxCameras.SelectedItem);
            Properties.Settings.Default.Save();
        }


        /// <summary>
        /// Lights the Select button gray, resets the other three buttons and sets both tool fields
        /// to SELECT. It only turns Paste on when an overlay is on the clipboard; it never turns
        /// Paste off.
        /// </summary>
        private void SetButtonsForAfterSelectClick()
        {
            Color backgroundColor = Color.FromArgb(215, 215, 215);
            this.ButtonSelect.BackColor = backgroundColor;
            this.ButtonHand.BackColor = SystemColors.Control;
            this.ButtonSelectImage.BackColor = SystemColors.Control;
            this.ButtonMask.BackColor = SystemColors.Control;
            this.currentTool = SelvaLix.Types.EditTools.SELECT;
            this.GTAlignmentArea.selectedTool = SelvaLix.Types.EditTools.SELECT;
            if (GTAlignmentArea.clipboardOverlay != null)
            {
                ToolStripMenuItemPaste.Enabled = true;
            }
        }

        /// <summary>
        /// Does nothing when Select is already the tool. Otherwise it hides the mask properties and
        /// gives focus back to the drawing area.
        /// </summary>
        private void ButtonSelect_Click(object sender, EventArgs e)
        {
            if (this.currentTool != SelvaLix.Types.EditTools.SELECT)
            {
                SetButtonsForAfterSelectClick();

                this.MaskProperties.Visible = false;
                this.GTAlignmentArea.Invalidate();
                GTAlignmentArea.GetFocus();
            }
        }

        /// <summary>
        /// Switching to Hand deselects the current overlay, hides the mask properties and disables
        /// Paste. Nothing happens if Hand is already active.
        /// </summary>
        private void ButtonHand_Click(object sender, EventArgs e)
        {
            Color backgroundColor = Color.FromArgb(215, 215, 215);
            if (this.currentTool != SelvaLix.Types.EditTools.HAND)
            {
                this.ButtonSelect.BackColor = SystemColors.Control;
                this.ButtonHand.BackColor = backgroundColor;
                this.ButtonSelectImage.BackColor = SystemColors.Control;
                this.ButtonMask.BackColor = SystemColors.Control;
                this.GTAlignmentArea.DeselectOverlay(this.GTAlignmentArea.SelectedOverlay);
                this.MaskProperties.Visible = false;
                this.currentTool = SelvaLix.Types.EditTools.HAND;
                GTAlignmentArea.selectedTool = SelvaLix.Types.EditTools.HAND;
                ToolStripMenuItemPaste.Enabled = false;
                this.GTAlignmentArea.Invalidate();
            }
        }

        /// <summary>
        /// The previous tool is kept in temp so that cancelling the dialog can restore both its
        /// highlight and the tool fields. If the previous tool was IMAGE, no switch case matches
        /// and no button is left lit. A successful load always switches to the Select tool.
        /// </summary>
        private void ButtonSelectImage_Click(object sender, EventArgs e)
        {
            Color backgroundColor = Color.FromArgb(215, 215, 215);
            var temp = currentTool;
            if (this.currentTool != SelvaLix.Types.EditTools.IMAGE)
            {
                this.ButtonSelect.BackColor = SystemColors.Control;
                this.ButtonHand.BackColor = SystemColors.Control;
                this.ButtonSelectImage.BackColor = backgroundColor;
                this.ButtonMask.BackColor = SystemColors.Control;
                this.currentTool = SelvaLix.Types.EditTools.IMAGE;
                GTAlignmentArea.selectedTool = SelvaLix.Types.EditTools.IMAGE;
            }
            OpenFileDialog dlg = new OpenFileDialog();
            // Offers the listed raster formats and an All Files choice. Any file the image decoder
            // rejects ends in the read-error catch of LoadOverlayFromImageFile.
            dlg.Filter = "Image Files (*.jpg;*.jpeg;*.bmp;*.tif;*.tiff;*.png)|*.jpg;*.jpeg;*.bmp;*.tif;*.tiff;*.png|All Files (*.*)|*.*";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                LoadOverlayFromImageFile(dlg.FileName);
                SetButtonsForAfterSelectClick();
                this.MaskProperties.Visible = false;
            }
            else
            {
                this.ButtonSelectImage.BackColor = SystemColors.Control;
                switch (temp)
                {
                    case SelvaLix.Types.EditTools.SELECT:
                        this.ButtonSelect.BackColor = backgroundColor;
                        break;
                    case SelvaLix.Types.EditTools.HAND:
                        this.ButtonHand.BackColor = backgroundColor;
                        break;
                    case SelvaLix.Types.EditTools.MASK:
                        this.ButtonMask.BackColor = backgroundColor;
                        break;
                }
                this.currentTool = temp;
                GTAlignmentArea.selectedTool = temp;
            }
        }

        /// <summary>
        /// Switching to Mask deselects the current overlay, shows the mask properties and disables
        /// Paste. Nothing happens if Mask is already active.
        /// </summary>
        private void ButtonMask_Click(object sender, EventArgs e)
        {
            Color backgroundColor = Color.FromArgb(215, 215, 215);
            if (this.currentTool != SelvaLix.Types.EditTools.MASK)
            {
                this.ButtonSelect.BackColor = SystemColors.Control;
                this.ButtonHand.BackColor = SystemColors.Control;
                this.ButtonSelectImage.BackColor = SystemColors.Control;
                this.ButtonMask.BackColor = backgroundColor;
                this.GTAlignmentArea.DeselectOverlay(this.GTAlignmentArea.SelectedOverlay);
                this.MaskProperties.Visible = true;
                this.currentTool = SelvaLix.Types.EditTools.MASK;
                GTAlignmentArea.selectedTool = SelvaLix.Types.EditTools.MASK;
                ToolStripMenuItemPaste.Enabled = false;
                this.GTAlignmentArea.Invalidate();
            }
        }

        /// <summary>
        /// Builds an overlay from an image file, sizes it, adds and selects it, and records an undo
        /// action. Failures inside the inner try give codes -4026, -4029 or -4007 with the file
        /// path. Anything thrown before it, such as GetFullPath rejecting the name, reaches the
        /// outer catch as -4006.
        /// </summary>
        private void LoadOverlayFromImageFile(String imageFileName)
        {
            //file load
            try
            {
                Image currentImage;
                LorreRel.Overlay overlay = new LorreRel.Overlay();
                overlay.NewId();
                String imageFilePath = Path.GetFullPath(imageFileName);
                try
                {
                    // The file is read into memory and closed at once; GDI+ needs the stream
                    // of an image to stay open while the image lives, and the memory stream does.
                    MemoryStream fs = new MemoryStream(File.ReadAllBytes(imageFilePath));
                    currentImage = Image.FromStream(fs);
                    // An image that is not a Bitmap makes this cast throw, which is reported by
                    // the generic read-error catch.
                    Bitmap currentBitmap = (Bitmap)currentImage;
                    // Resolutions are rounded to two decimals, so 96.0001 becomes 96.
                    currentBitmap.SetResolution((float)Math.Round(currentImage.HorizontalResolution, 2), (float)Math.Round(currentImage.VerticalResolution, 2));
                    // Centres the overlay on the largest editable area and then shifts it by the
                    // platen centre offset times 200. For example, a centre X of 2400 with an
                    // offset X of 1.5 gives 2400 - 300 = 2100.
                    overlay.CenterPoint = new PointF(this.alignmentMat.EditablePageArea_24_X_24.X + this.alignmentMat.EditablePageArea_24_X_24.Width / 2.0f, this.alignmentMat.EditablePageArea_24_X_24.Y + this.alignmentMat.EditablePageArea_24_X_24.Height / 2.0f);
                    overlay.CenterPoint = new PointF(overlay.CenterPoint.X - this.GTAlignmentArea.PlatenCenterOffset(this.GTAlignmentArea.Platen).X * 200, overlay.CenterPoint.Y - this.GTAlignmentArea.PlatenCenterOffset(this.GTAlignmentArea.Platen).Y * 200);
                    overlay.OverlayImage = currentBitmap;
                    overlay.Angle = 0;
                    // Integer arithmetic gives 765 / 4 = 191.
                    overlay.Alpha = 255 * 3 / 4;
                    overlay.BlackLevel = 0;

                    // A zero resolution would mean dividing by zero, so each pixel then counts as
                    // 200 units. Otherwise the size is pixels times 200 over the resolution: 1000
                    // px at 100 gives 2000.
                    if (currentImage.HorizontalResolution == 0 || currentImage.VerticalResolution == 0)
                    {
                        overlay.OverlaySize = new SizeF(currentImage.Size.Width * 200f, currentImage.Size.Height * 200f);
                    }
                    else
                    {
                        overlay.OverlaySize = new SizeF(currentImage.Size.Width * (200f / currentImage.HorizontalResolution), currentImage.Size.Height * (200f / currentImage.VerticalResolution));
                    }

                    #region IMAGE SIZE CHECK

                    // If either side exceeds 500000, the user is warned and the longer side is
                    // scaled to 500000, keeping the ratio. For example, 600000 x 300000 gives a
                    // ratio of 0.5 and a result of 500000 x 250000. OverlaySize itself is left as
                    // computed; only the ScalePixels values change.
                    if ((overlay.OverlaySize.Width > 500000f || overlay.OverlaySize.Height > 500000f))
                    {

                        MessageBox.Show(AccuLine.Properties.Resources.WarOverPixels
                            , ""
                            , MessageBoxButtons.OK
                            , MessageBoxIcon.Exclamation);

                        if (overlay.OverlaySize.Height > overlay.OverlaySize.Width)
                        {
                            float ratio = overlay.OverlaySize.Width / overlay.OverlaySize.Height;
                            overlay.ScalePixelsHeight = 500000;
                            overlay.ScalePixelsWidth = 500000 * ratio;
                        }
                        else
                        {
                            float ratio = overlay.OverlaySize.Height / overlay.OverlaySize.Width;
                            overlay.ScalePixelsWidth = 500000;
                            overlay.ScalePixelsHeight = 500000 * ratio;
                        }

                    }
                    else
                    {
                        // The short-circuit && means the fit question is asked only when a side is
                        // larger than the editable area. Answering No, or not being asked, keeps
                        // the natural size.
                        bool setSize = false;
                        if ((overlay.OverlaySize.Width > GTAlignmentArea.EditablePageArea.Width
                            || overlay.OverlaySize.Height > GTAlignmentArea.EditablePageArea.Height)
                            && MessageBox.Show(AccuLine.Properties.Resources.MsgImageSizeLarger, "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            setSize = true;
                        }
                        if (setSize)
                        {
                            float originalHeightRatio = overlay.OverlaySize.Height / overlay.OverlaySize.Width;
                            float originalWidthRatio = overlay.OverlaySize.Width / overlay.OverlaySize.Height;
                            if (overlay.OverlaySize.Width > GTAlignmentArea.EditablePageArea.Width && overlay.OverlaySize.Height > GTAlignmentArea.EditablePageArea.Height)
                            {
                                // When both sides are too large, the smaller ratio decides which
                                // side is fitted. For example, a 6000 x 6000 image on a 3000 x
                                // 4000 page gives a width ratio of 0.5 and a height ratio of
                                // 0.667. Width is fitted, giving 3000 x 3000.
                                float widthRatio = GTAlignmentArea.EditablePageArea.Width / overlay.OverlaySize.Width;
                                float heightRatio = GTAlignmentArea.EditablePageArea.Height / overlay.OverlaySize.Height;
                                if (heightRatio > widthRatio)
                                {
                                    overlay.ScalePixelsWidth = GTAlignmentArea.EditablePageArea.Width;
                                    overlay.ScalePixelsHeight = GTAlignmentArea.EditablePageArea.Width * originalHeightRatio;
                                }
                                else
                                {
                                    overlay.ScalePixelsHeight = GTAlignmentArea.EditablePageArea.Height;
                                    overlay.ScalePixelsWidth = GTAlignmentArea.EditablePageArea.Height * originalWidthRatio;
                                }
                            }
                            else if (overlay.OverlaySize.Width > GTAlignmentArea.EditablePageArea.Width)
                            {
                                overlay.ScalePixelsWidth = GTAlignmentArea.EditablePageArea.Width;
                                overlay.ScalePixelsHeight = GTAlignmentArea.EditablePageArea.Width * originalHeightRatio;
                            }
                            else
                            {
                                overlay.ScalePixelsHeight = GTAlignmentArea.EditablePageArea.Height;
                                overlay.ScalePixelsWidth = GTAlignmentArea.EditablePageArea.Height * originalWidthRatio;
                            }
                        }
                        else
                        {
                            // Either branch gives the natural size back. For example, 2000 x 1000
                            // has a height ratio of 0.5, which is less than 2, so the result is
                            // width 2000 and height 2000 * 0.5 = 1000.
                            float originalHeightRatio = overlay.OverlaySize.Height / overlay.OverlaySize.Width;
                            float originalWidthRatio = overlay.OverlaySize.Width / overlay.OverlaySize.Height;

                            if (originalHeightRatio < originalWidthRatio)
                            {
                                overlay.ScalePixelsWidth = overlay.OverlaySize.Width;
                                overlay.ScalePixelsHeight = overlay.ScalePixelsWidth * originalHeightRatio;
                            }
                            else
                            {
                                overlay.ScalePixelsHeight = overlay.OverlaySize.Height;
                                overlay.ScalePixelsWidth = overlay.OverlaySize.Height * originalWidthRatio;
                            }
                        }
                    }

                    #endregion


                    // PreviewImage keeps the unscaled image. previousOverlay is read before
                    // SelectOverlay changes the selection, so the undo action receives the
                    // selection as it was before the add.
                    overlay.LockAspectRatio = true;
                    overlay.PreviewImage = currentImage;
                    var previousOverlay = GTAlignmentArea.SelectedOverlay;
                    overlay.ImageName = Path.GetFileName(imageFileName);
                    GTAlignmentArea.AddOverlay(overlay);
                    SetButtonsForAddedOverlayWithAlignmentMat();
                    GTAlignmentArea.SelectOverlay(overlay);
                    this.GTAlignmentArea.Invalidate();
                    GTAlignmentArea.GetFocus();
                    //undo/redo
                    AddOverlayUndoAction action = new AddOverlayUndoAction(overlay, previousOverlay, GTAlignmentArea, overlay.ID);
                    // Redo raises this event, so redoing the add runs the same button update as
                    // the first add.
                    action.AddOverlayUndoActionRedo += new AddOverlayUndoAction.AddOverlayUndoActionRedoEventHandler(SetButtonsForAddedOverlayWithAlignmentMat);
                    // The action is saved only after the overlay is added and selected. A failure
                    // earlier jumps to a catch and leaves no undo entry.
                    this.saveState(action);

                }
                catch (OverflowException ex)
                {
                    Common.LogError(-4026, "File : " + imageFilePath + System.Environment.NewLine + ex);
                    MessageBox.Show(AccuLine.Properties.Resources.ErrLargerImg + "(-4026)");
                    return;
                }
                catch (System.OutOfMemoryException ex)
                {
                    Common.LogError(-4029, "File : " + imageFilePath + System.Environment.NewLine + ex);
                    MessageBox.Show(AccuLine.Properties.Resources.OutOfMemory + "(-4029)");
                    return;
                }
                catch (Exception ex)
                {
                    Common.LogError(-4007, "File : " + imageFilePath + System.Environment.NewLine + ex);
                    MessageBox.Show(AccuLine.Properties.Resources.ErrImageRead + "(-4007)");
                    return;
                }
            }
            catch (Exception ex)
            {
                Common.LogError(-4006, ex);
                MessageBox.Show(AccuLine.Properties.Resources.ErrFileNotFound + "(-4006)");
                return;
            }
        }

        /// <summary>
        /// When called off the UI thread, it re-invokes itself through Invoke, and that second call
        /// takes the else branch. Setting Value raises ValueChanged, which updates the zoom. A
        /// value outside the box's Minimum to Maximum range makes the assignment throw.
        /// </summary>
        private void SetZoomBarValue(int value)
        {

            if (MyNumericUpDownExpand.InvokeRequired)
            {
                SetTrackBarValueCallback d = new SetTrackBarValueCallback(SetZoomBarValue);
                this.Invoke(d, new object[] { value });
            }
            else
            {
                MyNumericUpDownExpand.Value = value;
            }

        }

        /// <summary>
        /// Any resolution other than PRINT_600dpi gives 1200. The page size changes before the
        /// buttons are updated. The white conversion applies only when its menu item is both
        /// checked and enabled. The two CMYGc inks use the default clear colour and every other ink
        /// uses the GT one. The platen is set last.
        /// </summary>
        private void ApplyGtOptionChange()
        {
            //resolution
            if (GTPrinters.GetGTManager().GetResolution() == SelvaLix.Types.PrintResolution.PRINT_600dpi)
            {
                Common.PRINT_TARGET_RESOLUTION = 600f;
            }
            else
            {
                Common.PRINT_TARGET_RESOLUTION = 1200f;
            }

            //change page size
            this.ChangePageSize();

            //change button flag
            this.SetButtonsForGTOPTIONUpdate();

            //printer white color
            GTAlignmentArea.ConvertWhite255To254 = (ToolStripMenuItemPrintWhiteColor.Checked && ToolStripMenuItemPrintWhiteColor.Enabled);

            SelvaLix.Types.SelectInk ink = GTPrinters.GetGTManager().GetSelectInk();
            if (ink == SelvaLix.Types.SelectInk.CMYGcP || ink == SelvaLix.Types.SelectInk.CMYGcL)
            {
                GTAlignmentArea.SelectedPrintClearColor = SelvaLix.ASSystem.Colors.DefaultPrintClearColor;
            }
            else
            {
                GTAlignmentArea.SelectedPrintClearColor = SelvaLix.ASSystem.Colors.GTPrintClearColor;
            }

            GTAlignmentArea.Platen = GTPrinters.GetGTManager().GetPlatenSize();

        }

        /// <summary>
        /// A GT2 printer always gets the 14 x 16 areas, whatever platen is selected. For other
        /// printers, a platen size not listed in the switch leaves both areas unchanged. The
        /// background crop runs after the switch because it reads the new EditablePageArea.
        /// </summary>
        private void ChangePageSize()
        {
            if (GTPrinters.GetCurPrinter().Type == SelvaLix.Types.PrinterType.GT2)
            {
                GTAlignmentArea.ClippingArea = this.alignmentMat.ClippingArea_14_X_16;
                GTAlignmentArea.EditablePageArea = this.alignmentMat.EditablePageArea_14_X_16;
            }
            else
            {
                switch (GTPrinters.GetGTManager().GetPlatenSize())
                {
                    case SelvaLix.Types.PlatenSize.SIZE_7_X_8:
                        GTAlignmentArea.ClippingArea = this.alignmentMat.ClippingArea_7_X_8;
                        GTAlignmentArea.EditablePageArea = this.alignmentMat.EditablePageArea_7_X_8;
                        break;

                    case SelvaLix.Types.PlatenSize.SIZE_10_X_12:
                        GTAlignmentArea.ClippingArea = this.alignmentMat.ClippingArea_10_X_12;
                        GTAlignmentArea.EditablePageArea = this.alignmentMat.EditablePageArea_10_X_12;
                        break;

                    case SelvaLix.Types.PlatenSize.SIZE_14_X_16:
                        GTAlignmentArea.ClippingArea = this.alignmentMat.ClippingArea_14_X_16;
                        GTAlignmentArea.EditablePageArea = this.alignmentMat.EditablePageArea_14_X_16;
                        break;

                    case SelvaLix.Types.PlatenSize.SIZE_16_X_18:
                        GTAlignmentArea.ClippingArea = this.alignmentMat.ClippingArea_16_X_18;
                        GTAlignmentArea.EditablePageArea = this.alignmentMat.EditablePageArea_16_X_18;
                        break;

                    case SelvaLix.Types.PlatenSize.SIZE_16_X_21:
                        GTAlignmentArea.ClippingArea = this.alignmentMat.ClippingArea_16_X_21;
                        GTAlignmentArea.EditablePageArea = this.alignmentMat.EditablePageArea_16_X_21;
                        break;

                    case SelvaLix.Types.PlatenSize.SIZE_18_X_22:
                        GTAlignmentArea.ClippingArea = this.alignmentMat.ClippingArea_18_X_22;
                        GTAlignmentArea.EditablePageArea = this.alignmentMat.EditablePageArea_18_X_22;
                        break;

                    case SelvaLix.Types.PlatenSize.SIZE_24_X_24:
                        GTAlignmentArea.ClippingArea = this.alignmentMat.ClippingArea_24_X_24;
                        GTAlignmentArea.EditablePageArea = this.alignmentMat.EditablePageArea_24_X_24;
                        break;
                }
            }

            this.SetBackgroundCropSize();
            GTAlignmentArea.Invalidate();

        }

        /// <summary>
        /// If there is no background, nothing changes. The background is cropped to the current
        /// editable area at the maximum offset. The screen is shifted by minus half the size
        /// difference from the 24 x 24 area: for example, 4800 - 2800 = 2000 gives ScreenOffsetX
        /// -1000. Any failure logs, shows a message and exits the application.
        /// </summary>
        private void SetBackgroundCropSize()
        {
            try
            {
                LorreRel.Overlay overlay = (LorreRel.Overlay)GTAlignmentArea.Background;
                if (overlay != null)
                {
                    SizeF maxOffset = new SizeF(this.alignmentMat.EditablePageArea_24_X_24.Width - this.GTAlignmentArea.EditablePageArea.Width,
                        this.alignmentMat.EditablePageArea_24_X_24.Height - this.GTAlignmentArea.EditablePageArea.Height);
                    PointF maxEditablePageAreaOffset = GTAlignmentArea.GetMaxEditablePageAreaOffset();
                    overlay.CropOverlay(maxEditablePageAreaOffset.X, maxEditablePageAreaOffset.Y, GTAlignmentArea.EditablePageArea.Width, GTAlignmentArea.EditablePageArea.Height);
                    this.GTAlignmentArea.ScreenOffsetX = (-maxOffset.Width / 2);
                    this.GTAlignmentArea.ScreenOffsetY = (-maxOffset.Height / 2);
                }
            }
            catch (Exception ex)
            {
                Common.LogError(-4008, ex);
                MessageBox.Show(AccuLine.Properties.Resources.ForceExit + "(-4008)");
                Application.Exit();
            }
        }

        #endregion
    }
}
