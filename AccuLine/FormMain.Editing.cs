/*
 * Handles the File, Edit, alignment-area and property-panel events of the main form. Each change
 * to an overlay or to the mask is recorded as one undo action through saveState into
 * Globals.MainUndoManager. Drags on the area follow a before/after pattern: KeepOverlayState
 * stores the selected overlay's centre, size, angle and alpha in shared fields on mouse down and
 * after each change. MouseUp then compares the overlay against those fields and records only what
 * the drag altered. Panel edits are written straight to the overlay; SetPropertyPanel raises
 * suppressEvents while it fills the controls, so its own writes are not recorded as edits.
 * SetPropertyPanelEvents must run once before any of this, since it wires the panels and the undo
 * manager's events to these handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using SelvaLix.Code;
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;
using DradaBex;
using LorreRel;
using ASUndoManagement.Types;
using ASUndoManagement.Types.UndoActions;

namespace AccuLine
{
    public partial class FormMain : Form
    {
        #region File

        /// <summary>
        /// Clears the background, the overlays and the mask. The overlay list is handed to the undo
        /// action as a copy, because ClearAll empties the list itself.
        /// </summary>
        private void ToolStripMenuItemNew_Click(object sender, EventArgs e)
        {
            ClearAllUndoAction action = new ClearAllUndoAction(new List<IOverlay>(GTAlignmentArea.Overlays), GTAlignmentArea);
            // Undoing the clear brings the buttons back to the state after a snapshot.
            action.ClearAllUndoActionUndo += SetButtonsForAfterTakeSnapshotRedo;
            if (GTAlignmentArea.Overlays.Count > 0)
            {
                // Only when overlays existed is the added-overlay button state also applied on
                // undo. Handlers run in the order they were added, so this state is applied after
                // the snapshot state.
                action.ClearAllUndoActionUndo += SetButtonsForAddedOverlayWithAlignmentMat;
            }
            // Redoing the clear leaves the form as this click does, with the start buttons.
            action.ClearAllUndoActionRedo += SetButtonsForStart;

            // The selection is dropped before the clear, so nothing stays selected once the
            // overlays are gone.
            GTAlignmentArea.DeselectOverlay(GTAlignmentArea.SelectedOverlay);
            GTAlignmentArea.ClearAll();
            // The mask is not part of ClearAll; it is removed separately here.
            GTAlignmentArea.SetMaskOverlay(null);
            // The action is recorded after the clear, but it already holds the overlays it
            // restores, copied before the clear.
            saveState(action);
            SetButtonsForStart();
            GTAlignmentArea.Invalidate();
        }

        /// <summary>
        /// The snapshot runs off the UI thread; autoSnapshotAlignment clears isBusy when it ends.
        /// A click while a snapshot runs is ignored, since OnTakeSnapshot would refuse it anyway.
        /// </summary>
        private void ButtonTakeSnapshot_Click(object sender, EventArgs e)
        {
            if (isBusy)
            {
                return;
            }

            // Each snapshot gets a fresh progress manager wired to the progress bar. The bar is
            // reported at 0 before the thread starts, so it does not show the last run's value.
            Common.progressManager = new BackgroundWorkerProgressManager(150);
            Common.progressManager.Report += SetProgressBarValue;
            Common.progressManager.ReportProgress(0, false);

            Thread snapshotThread = new Thread(autoSnapshotAlignment);
            // As a background thread, it does not keep the process alive if the form closes
            // mid-snapshot.
            snapshotThread.IsBackground = true;
            snapshotThread.Start();
        }

        private void ToolStripMenuItemSaveSnapshot_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "PNG (*.png)|*.png|JPEG (*.jpg)|*.jpg|Bitmap (*.bmp)|*.bmp";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The array follows the order of the three filter entries, and FilterIndex
                    // counts from 1. For example, choosing "JPEG (*.jpg)" gives FilterIndex 2,
                    // which selects formats[1], ImageFormat.Jpeg.
                    ImageFormat[] formats = { ImageFormat.Png, ImageFormat.Jpeg, ImageFormat.Bmp };
                    // Only the background image is saved; overlays placed on it are not part of
                    // the file.
                    GTAlignmentArea.Background.OverlayImage.Save(dlg.FileName, formats[dlg.FilterIndex - 1]);
                }
                catch (Exception ex)
                {
                    // The same code is written to the log and shown to the user, so a report can
                    // be matched to its log entry.
                    Common.LogError(-4030, ex);
                    MessageBox.Show(Properties.Resources.ErrInternalApp + "(-4030)");
                }
            }
        }

        /// <summary>
        /// Files are taken only while Select Image can be used.
        /// </summary>
        private void FormMain_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop) && ButtonSelectImage.Enabled)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void FormMain_DragDrop(object sender, DragEventArgs e)
        {
            // Every dropped file is loaded as its own overlay, in drop order. The button state and
            // the mask panel are set once, after all files are loaded.
            foreach (string file in (string[])e.Data.GetData(DataFormats.FileDrop))
            {
                LoadOverlayFromImageFile(file);
            }
            SetButtonsForAfterSelectClick();
            this.MaskProperties.Visible = false;
        }

        /// <summary>
        /// Shows the page as it will print; white stays only when it is printed (Print White Color).
        /// </summary>
        private void ButtonPreview_Click(object sender, EventArgs e)
        {
            try
            {
                Preview preview = new Preview();
                preview.setImage(GTAlignmentArea.getPrintPreview(GTAlignmentArea.ConvertWhite255To254));
                preview.ShowDialog();
            }
            catch (Exception ex)
            {
                Common.LogError(-4031, ex);
                MessageBox.Show(Properties.Resources.ErrInternalApp + "(-4031)");
            }
        }

        #endregion

        #region Edit

        private void saveState(UndoAction action)
        {
            // Every edit in this file passes through here, and each call becomes one undo step.
            Globals.MainUndoManager.NewAction(action);
        }

        /// <summary>
        /// Follows the undo manager, which the alignment area's own key edits also feed.
        /// </summary>
        private void SetUndoRedoEnabled(object sender, EventArgs e)
        {
            // Runs after each new action, undo and redo, so the menu items match what the lists
            // hold.
            ToolStripMenuItemUndo.Enabled = Globals.MainUndoManager.UndoList.Count > 0;
            ToolStripMenuItemRedo.Enabled = Globals.MainUndoManager.RedoList.Count > 0;
        }

        /// <summary>
        /// The actions select the overlay they change, which refills the property panel.
        /// </summary>
        private void ToolStripMenuItemUndo_Click(object sender, EventArgs e)
        {
            try
            {
                // A failing undo is logged and shown, but the area is still reset and repainted,
                // so the view matches the state the undo left.
                Globals.MainUndoManager.Undo();
            }
            catch (Exception ex)
            {
                Common.LogError(-4032, ex);
                MessageBox.Show(Properties.Resources.ErrInternalApp + "(-4032)");
            }
            GTAlignmentArea.DrawRenderReset();
            GTAlignmentArea.Invalidate();
        }

        private void ToolStripMenuItemRedo_Click(object sender, EventArgs e)
        {
            try
            {
                // Mirrors the undo handler, with its own error code.
                Globals.MainUndoManager.Redo();
            }
            catch (Exception ex)
            {
                Common.LogError(-4033, ex);
                MessageBox.Show(Properties.Resources.ErrInternalApp + "(-4033)");
            }
            GTAlignmentArea.DrawRenderReset();
            GTAlignmentArea.Invalidate();
        }

        private void ToolStripMenuItemCut_Click(object sender, EventArgs e)
        {
            // The overlay is taken before CutOverlay, so the undo action keeps the cut overlay and
            // its ID.
            Overlay cut = GTAlignmentArea.SelectedOverlay;
            if (cut != null)
            {
                GTAlignmentArea.CutOverlay();
                saveState(new RemoveOverlayUndoAction(cut, GTAlignmentArea, cut.ID));
                // After a cut, Paste is enabled without reading the clipboard, unlike Copy below.
                ToolStripMenuItemPaste.Enabled = true;
                GTAlignmentArea.Invalidate();
            }
        }

        private void ToolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            GTAlignmentArea.CopyOverlay();
            // Paste is enabled only if the copy actually filled the clipboard; with nothing
            // selected it may stay empty.
            ToolStripMenuItemPaste.Enabled = GTAlignmentArea.clipboardOverlay != null;
        }

        private void ToolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            if (GTAlignmentArea.clipboardOverlay != null)
            {
                // Captured before PasteOverlay changes the selection, so AddOverlay can hand it to
                // the undo action as the previous overlay.
                Overlay oldSelectedOverlay = GTAlignmentArea.SelectedOverlay;
                GTAlignmentArea.PasteOverlay();
                // PasteOverlay leaves the pasted overlay selected, and that is the overlay
                // recorded here.
                AddOverlay(GTAlignmentArea.SelectedOverlay, oldSelectedOverlay);
            }
        }

        /// <summary>
        /// Records an overlay already added and selected, as LoadOverlayFromImageFile does.
        /// </summary>
        private void AddOverlay(Overlay overlay, Overlay previousOverlay)
        {
            AddOverlayUndoAction action = new AddOverlayUndoAction(overlay, previousOverlay, GTAlignmentArea, overlay.ID);
            // Redoing an add reapplies the same button state this method sets now.
            action.AddOverlayUndoActionRedo += new AddOverlayUndoAction.AddOverlayUndoActionRedoEventHandler(SetButtonsForAddedOverlayWithAlignmentMat);
            saveState(action);
            SetButtonsForAddedOverlayWithAlignmentMat();
            GTAlignmentArea.Invalidate();
        }

        private void ToolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            Overlay overlay = GTAlignmentArea.SelectedOverlay;
            if (overlay != null)
            {
                // The overlay is removed first and then recorded, so the action is built from the
                // removed overlay and its ID.
                GTAlignmentArea.RemoveOverlay(overlay);
                saveState(new RemoveOverlayUndoAction(overlay, GTAlignmentArea, overlay.ID));
                GTAlignmentArea.Invalidate();
            }
        }

        /// <summary>
        /// The dialog edits a copy, so Cancel leaves the overlay as it was; OK crops the overlay itself.
        /// </summary>
        private void ToolStripMenuItemCrop_Click(object sender, EventArgs e)
        {
            Overlay overlay = GTAlignmentArea.SelectedOverlay;
            if (overlay == null)
            {
                return;
            }
            // The crop dialog works on a clone, so the real overlay is untouched until OK.
            Overlay copy = (Overlay)overlay.Clone();
            OverlayCrop crop = new OverlayCrop(copy, SelectProperties.UnitNumericUpDownWidthCurrentUnitType);
            // When imgTooSmall is set, no dialog is shown and nothing changes.
            if (!crop.imgTooSmall && crop.ShowDialog() == DialogResult.OK)
            {
                // The old region is read before CropOverlay. The new region is read back from the
                // overlay, not the copy, so the undo step holds what the overlay now has.
                RectangleF previousRegion = new RectangleF(overlay.SourceX, overlay.SourceY, overlay.SourceWidth, overlay.SourceHeight);
                overlay.CropOverlay(copy.SourceX, copy.SourceY, copy.SourceWidth, copy.SourceHeight);
                RectangleF newRegion = new RectangleF(overlay.SourceX, overlay.SourceY, overlay.SourceWidth, overlay.SourceHeight);
                saveState(new OverlaySourceRegionUndoAction(newRegion, previousRegion, GTAlignmentArea, overlay.ID));
                // Reselecting raises OverlaySelected, which refills the property panel with the
                // cropped overlay's values.
                GTAlignmentArea.SelectOverlay(overlay);
                GTAlignmentArea.Invalidate();
            }
        }

        private void ToolStripMenuItemFlipHorizontal_Click(object sender, EventArgs e)
        {
            Overlay overlay = GTAlignmentArea.SelectedOverlay;
            if (overlay != null)
            {
                overlay.FlippedHorizontal = !overlay.FlippedHorizontal;
                // The menu check follows the new state, so it stays right when the flip came from
                // the panel's button.
                ToolStripMenuItemFlipHorizontal.Checked = overlay.FlippedHorizontal;
                // The new value is the current FlippedHorizontal, and the previous one is its
                // negation.
                saveState(new OverlayFlipHorizontalUndoAction(overlay.FlippedHorizontal, !overlay.FlippedHorizontal, GTAlignmentArea, overlay.ID));
                GTAlignmentArea.DrawRenderReset();
                GTAlignmentArea.Invalidate();
            }
        }

        /// <summary>
        /// Back to the image's own size (200 units an inch) of the part shown.
        /// </summary>
        private void ToolStripMenuItemResetScaling_Click(object sender, EventArgs e)
        {
            Overlay overlay = GTAlignmentArea.SelectedOverlay;
            if (overlay != null)
            {
                // The centre and size before the reset are kept together, since
                // OverlaySizeUndoAction restores both.
                Tuple<PointF, SizeF> previous = Tuple.Create(overlay.CenterPoint, new SizeF(overlay.ScalePixelsWidth, overlay.ScalePixelsHeight));
                bool lockAspectRatio = overlay.LockAspectRatio;
                // The aspect lock is lifted so width and height can be set independently, then put
                // back as it was. For example, OverlaySize.Width 1000 with an image 1000 pixels
                // wide cropped to SourceWidth 400 gives ScalePixelsWidth 1000 × 400 / 1000 = 400.
                overlay.LockAspectRatio = false;
                overlay.ScalePixelsWidth = overlay.OverlaySize.Width * overlay.SourceWidth / overlay.OverlayImage.Width;
                overlay.ScalePixelsHeight = overlay.OverlaySize.Height * overlay.SourceHeight / overlay.OverlayImage.Height;
                overlay.LockAspectRatio = lockAspectRatio;
                // The centre is read again after the resize, so the action holds the overlay's
                // actual position afterwards.
                saveState(new OverlaySizeUndoAction(Tuple.Create(overlay.CenterPoint, new SizeF(overlay.ScalePixelsWidth, overlay.ScalePixelsHeight)), previous, GTAlignmentArea, overlay.ID));
                GTAlignmentArea.SelectOverlay(overlay);
                GTAlignmentArea.Invalidate();
            }
        }

        #endregion

        #region Alignment area

        /// <summary>
        /// The area raises this before it acts on the press, so the state before a drag is kept here.
        /// </summary>
        private void GTAlignmentArea_MouseDown(object sender, MouseEventArgs e)
        {
            KeepOverlayState(GTAlignmentArea.SelectedOverlay);
        }

        private void GTAlignmentArea_MouseMove(object sender, MouseEventArgs e)
        {
            // During a drag the panel is refilled on each move, so the sizes and angle follow the
            // mouse live.
            if (GTAlignmentArea.SelectedOverlay != null && GTAlignmentArea.CurrentDragAndDropState != DragAndDropState.None)
            {
                SetPropertyPanel(GTAlignmentArea.SelectedOverlay);
            }
        }

        /// <summary>
        /// Raised before the area ends the drag, so CurrentDragAndDropState still tells what the drag did.
        /// </summary>
        private void GTAlignmentArea_MouseUp(object sender, MouseEventArgs e)
        {
            Overlay overlay = GTAlignmentArea.SelectedOverlay;
            switch (GTAlignmentArea.CurrentDragAndDropState)
            {
                case DragAndDropState.Move:
                    // A press with no movement leaves the centre equal to the stored one, so no
                    // undo step is added.
                    if (overlay != null && overlay.CenterPoint != overlayPrevCenterPoint)
                    {
                        saveState(new OverlayLocationUndoAction(overlay.CenterPoint, overlayPrevCenterPoint, GTAlignmentArea, overlay.ID));
                    }
                    break;

                case DragAndDropState.Resize:
                    // A resize is recorded if either the centre or the size changed, and both are
                    // stored, so undo restores the position and the scale together.
                    if (overlay != null && (overlay.CenterPoint != overlayPrevCenterPoint || new SizeF(overlay.ScalePixelsWidth, overlay.ScalePixelsHeight) != overlayPrevSize))
                    {
                        saveState(new OverlaySizeUndoAction(Tuple.Create(overlay.CenterPoint, new SizeF(overlay.ScalePixelsWidth, overlay.ScalePixelsHeight)), Tuple.Create(overlayPrevCenterPoint, overlayPrevSize), GTAlignmentArea, overlay.ID));
                    }
                    break;

                case DragAndDropState.Rotate:
                    // A rotation is recorded only if the angle actually changed from the value
                    // stored on mouse down.
                    if (overlay != null && overlay.Angle != overlayPrevAngle)
                    {
                        saveState(new OverlayAngleUndoAction(overlay.Angle, overlayPrevAngle, GTAlignmentArea, overlay.ID));
                    }
                    break;

                case DragAndDropState.Mask:
                    // The area paints the stroke and keeps it in MLayer; the mask keeps the strokes
                    // that undo and redo replay.
                    IMaskOverlay mask = GTAlignmentArea.MaskOverlay;
                    // The finished stroke is appended as a layer, and ViewCounter is set to the
                    // new layer count. For example, the third stroke gives a count of 3, so the
                    // action records 3 as the new value and 2 as the previous one.
                    mask.Layers.Add(GTAlignmentArea.MLayer);
                    mask.ViewCounter = mask.Layers.Count;
                    saveState(new MaskDrawUndoAction(mask.ViewCounter, mask.ViewCounter - 1, GTAlignmentArea, 0));
                    break;
            }
            if (overlay != null)
            {
                // The panel is refilled after any drag type, including a mask stroke, while an
                // overlay is selected.
                SetPropertyPanel(overlay);
            }
            // The state is stored again, so the next drag or panel edit is compared against the
            // result of this one.
            KeepOverlayState(overlay);
        }

        /// <summary>
        /// A right click where no overlay is offers the menu for pasting.
        /// </summary>
        private void GTAlignmentArea_MouseClick(object sender, MouseEventArgs e)
        {
            // NA location means the click hit no overlay, so the menu is shown with only Paste
            // possibly enabled.
            if (e.Button == MouseButtons.Right && currentTool == EditTools.SELECT && GTAlignmentArea.CurrentMouseLocationStatus == MouseOverlayLocationStatus.NA)
            {
                ShowContextMenu(e.Location);
            }
        }

        private void GTAlignmentArea_OverlayClicked(object sender, MouseEventArgs e)
        {
            // A right click on an overlay opens the same menu; its items are set from the current
            // selection.
            if (e.Button == MouseButtons.Right && currentTool == EditTools.SELECT)
            {
                ShowContextMenu(e.Location);
            }
        }

        private void ShowContextMenu(Point location)
        {
            // The items are recomputed each time the menu opens, from the selection and the
            // clipboard at that moment.
            ContextMenuCut.Enabled = GTAlignmentArea.SelectedOverlay != null;
            ContextMenuCopy.Enabled = GTAlignmentArea.SelectedOverlay != null;
            ContextMenuDelete.Enabled = GTAlignmentArea.SelectedOverlay != null;
            ContextMenuPaste.Enabled = GTAlignmentArea.clipboardOverlay != null;
            contextMenuStrip1.Show(GTAlignmentArea, location);
        }

        private void GTAlignmentArea_OverlaySelected(object sender, AlignmentArea.OverlaySelectedEventArgs e)
        {
            // The panel is filled before the state is stored, so later drags and alpha edits
            // compare against the newly selected overlay rather than the old one.
            SetPropertyPanel(e.Selected);
            KeepOverlayState(e.Selected);
            SelectProperties.Visible = true;
            SetEditItemsEnabled(true);
            // The flip check follows the overlay now selected.
            ToolStripMenuItemFlipHorizontal.Checked = e.Selected.FlippedHorizontal;
        }

        private void GTAlignmentArea_OverlayUnselected(object sender, EventArgs e)
        {
            SelectProperties.Visible = false;
            SetEditItemsEnabled(false);
        }

        private void SetEditItemsEnabled(bool enabled)
        {
            ToolStripMenuItemCut.Enabled = enabled;
            ToolStripMenuItemCopy.Enabled = enabled;
            ToolStripMenuItemDelete.Enabled = enabled;
            ToolStripMenuItemTransform.Enabled = enabled;
        }

        /// <summary>
        /// The area has already cut or copied on Ctrl+X and Ctrl+C; undo and redo are done here.
        /// </summary>
        private void GTAlignmentArea_ShortcutKeyDown(object sender, KeyEventArgs e)
        {
            // Any key other than Z or Y, including X and C, only refreshes Paste from the
            // clipboard the area has just filled.
            switch (e.KeyCode)
            {
                case Keys.Z:
                    ToolStripMenuItemUndo_Click(sender, e);
                    break;
                case Keys.Y:
                    ToolStripMenuItemRedo_Click(sender, e);
                    break;
                default:
                    ToolStripMenuItemPaste.Enabled = GTAlignmentArea.clipboardOverlay != null;
                    break;
            }
        }

        /// <summary>
        /// With no overlay the stored values are left as they were.
        /// </summary>
        private void KeepOverlayState(Overlay overlay)
        {
            if (overlay != null)
            {
                overlayPrevCenterPoint = overlay.CenterPoint;
                overlayPrevSize = new SizeF(overlay.ScalePixelsWidth, overlay.ScalePixelsHeight);
                overlayPrevAngle = overlay.Angle;
                previousAlpha = overlay.Alpha;
            }
        }

        #endregion

        #region Property panels

        /// <summary>
        /// Called once from FormMain_Load, after the panels exist.
        /// </summary>
        private void SetPropertyPanelEvents()
        {
            // Each change to the undo manager's lists updates the Undo and Redo menu items.
            Globals.MainUndoManager.NewUndoActionAdded += SetUndoRedoEnabled;
            Globals.MainUndoManager.Undone += SetUndoRedoEnabled;
            Globals.MainUndoManager.Redone += SetUndoRedoEnabled;

            SelectProperties.Visible = false;
            SelectProperties.UnitNumericUpDownWidthValueChanged += SelectProperties_WidthValueChanged;
            SelectProperties.UnitNumericUpDownHeightValueChanged += SelectProperties_HeightValueChanged;
            SelectProperties.LockAspectRatioCheckedChanged += SelectProperties_LockAspectRatioCheckedChanged;
            SelectProperties.NumericUpDownAngleValueChanged += SelectProperties_AngleValueChanged;
            SelectProperties.TrackBarTransparencyValueChanged += SelectProperties_TransparencyValueChanged;
            // The track bar and the number box share one handler, so either control changes the
            // alpha the same way.
            SelectProperties.NumericUpDownTransparencyValueChanged += SelectProperties_TransparencyValueChanged;
            SelectProperties.TrackBarTransparencyMouseDown += SelectProperties_TrackBarTransparencyMouseDown;
            SelectProperties.TrackBarTransparencyMouseUp += SelectProperties_TrackBarTransparencyMouseUp;
            // The panel's Flip and Delete buttons reuse the menu handlers, so both paths record
            // the same undo steps.
            SelectProperties.ButtonFlipHorizontalClick += ToolStripMenuItemFlipHorizontal_Click;
            SelectProperties.ButtonDuplicateClick += SelectProperties_ButtonDuplicateClick;
            SelectProperties.ButtonDeleteClick += ToolStripMenuItemDelete_Click;

            // The panel sets its choices when it loads, which may have happened already.
            GTAlignmentArea.Mask = new Mask();
            // The brush is set now, in case the panel has already loaded, and again on its Load
            // event below.
            SetMaskBrush(this, EventArgs.Empty);
            // The button images are sized by the area's drawing-to-image scale factor.
            MaskProperties.SetButtonImages(GTAlignmentArea.DrawingAreaToImageScaleFactor);
            MaskProperties.Load += SetMaskBrush;
            MaskProperties.CustomButtonAddMaskClick += SetMaskBrush;
            MaskProperties.CustomButtonRemoveMaskClick += SetMaskBrush;
            MaskProperties.CustomButtonSmallSquareClick += SetMaskBrush;
            MaskProperties.CustomButtonMiddleSquareClick += SetMaskBrush;
            MaskProperties.CustomButtonLargeSquareClick += SetMaskBrush;
            MaskProperties.CustomButtonSmallRoundClick += SetMaskBrush;
            MaskProperties.CustomButtonMiddleRoundClick += SetMaskBrush;
            MaskProperties.CustomButtonLargeRoundClick += SetMaskBrush;
            MaskProperties.CustomButtonBlackClick += MaskProperties_ColorClick;
            MaskProperties.CustomButtonGreenClick += MaskProperties_ColorClick;
            MaskProperties.CustomButtonMagentaClick += MaskProperties_ColorClick;
            MaskProperties.ButtonPreviewClick += ButtonPreview_Click;
            MaskProperties.ButtonMaskClearClick += MaskProperties_ButtonMaskClearClick;
        }

        /// <summary>
        /// Fills the panel from the overlay without the panel's events changing it back.
        /// </summary>
        private void SetPropertyPanel(Overlay overlay)
        {
            // While the flag is set, the panel's change handlers return at once, so filling the
            // controls records no edits.
            suppressEvents = true;
            SelectProperties.LockAspectRatioChecked = overlay.LockAspectRatio;
            SelectProperties.UnitNumericUpDownWidthPixelValue = (decimal)overlay.ScalePixelsWidth;
            SelectProperties.UnitNumericUpDownHeightPixelValue = (decimal)overlay.ScalePixelsHeight;
            SelectProperties.NumericUpDownAngleValue = (decimal)overlay.Angle;
            // Alpha 0–255 is shown as transparency 0–100. For example, alpha 255 gives 0, alpha 0
            // gives 100, and alpha 128 gives round(100 − 50.2) = 50.
            SelectProperties.TrackBarTransparencyValue = (int)Math.Round(100 - overlay.Alpha * 100 / 255f);
            suppressEvents = false;
        }

        private void SelectProperties_WidthValueChanged(object sender, EventArgs e)
        {
            Overlay overlay = GTAlignmentArea.SelectedOverlay;
            // If the panel value already equals the overlay's width, nothing is recorded. This
            // covers the handler re-entering after the panel's own updates.
            if (suppressEvents || overlay == null || (float)SelectProperties.UnitNumericUpDownWidthPixelValue == overlay.ScalePixelsWidth)
            {
                return;
            }
            float previous = overlay.ScalePixelsWidth;
            overlay.ScalePixelsWidth = (float)SelectProperties.UnitNumericUpDownWidthPixelValue;
            saveState(new OverlayWidthUndoAction(overlay.ScalePixelsWidth, previous, GTAlignmentArea, overlay.ID));
            // The panel is refilled after the change, so it shows every value the overlay holds.
            SetPropertyPanel(overlay);
            GTAlignmentArea.DrawRenderReset();
            GTAlignmentArea.Invalidate();
        }

        private void SelectProperties_HeightValueChanged(object sender, EventArgs e)
        {
            Overlay overlay = GTAlignmentArea.SelectedOverlay;
            if (suppressEvents || overlay == null || (float)SelectProperties.UnitNumericUpDownHeightPixelValue == overlay.ScalePixelsHeight)
            {
                return;
            }
            float previous = overlay.ScalePixelsHeight;
            overlay.ScalePixelsHeight = (float)SelectProperties.UnitNumericUpDownHeightPixelValue;
            saveState(new OverlayHeightUndoAction(overlay.ScalePixelsHeight, previous, GTAlignmentArea, overlay.ID));
            // Same pattern as width: change, record, refill, redraw.
            SetPropertyPanel(overlay);
            GTAlignmentArea.DrawRenderReset();
            GTAlignmentArea.Invalidate();
        }

        private void SelectProperties_LockAspectRatioCheckedChanged(object sender, EventArgs e)
        {
            Overlay overlay = GTAlignmentArea.SelectedOverlay;
            if (suppressEvents || overlay == null)
            {
                return;
            }
            overlay.LockAspectRatio = SelectProperties.LockAspectRatioChecked;
            // The new state is the checkbox value, and the previous one is its negation.
            saveState(new OverlayLockAspectRatioUndoAction(overlay.LockAspectRatio, !overlay.LockAspectRatio, GTAlignmentArea, overlay.ID));
        }

        private void SelectProperties_AngleValueChanged(object sender, EventArgs e)
        {
            Overlay overlay = GTAlignmentArea.SelectedOverlay;
            // Unlike width and height, the angle handler does not refill the panel after the
            // change.
            if (suppressEvents || overlay == null || (float)SelectProperties.NumericUpDownAngleValue == overlay.Angle)
            {
                return;
            }
            float previous = overlay.Angle;
            overlay.Angle = (float)SelectProperties.NumericUpDownAngleValue;
            saveState(new OverlayAngleUndoAction(overlay.Angle, previous, GTAlignmentArea, overlay.ID));
            GTAlignmentArea.DrawRenderReset();
            GTAlignmentArea.Invalidate();
        }

        /// <summary>
        /// Both transparency controls report one change. A drag on the track bar is one undo step,
        /// recorded when the mouse is let go.
        /// </summary>
        private void SelectProperties_TransparencyValueChanged(object sender, EventArgs e)
        {
            Overlay overlay = GTAlignmentArea.SelectedOverlay;
            // The integer percentage is converted back to alpha. For example, 50 gives 50 × 255 /
            // 100 = 127.5, which Math.Round takes to 128 by its default round-to-even rule; 128
            // maps back to 50 in SetPropertyPanel.
            byte alpha = (byte)Math.Round((100 - SelectProperties.TrackBarTransparencyValue) * 255 / 100f);
            if (suppressEvents || overlay == null || alpha == overlay.Alpha)
            {
                return;
            }
            overlay.Alpha = alpha;
            // During a track bar drag the alpha changes live but nothing is recorded, and
            // previousAlpha keeps the value from before the drag.
            if (!dragTrackBarTransparency)
            {
                saveState(new OverlayAlphaUndoAction(alpha, previousAlpha, GTAlignmentArea, overlay.ID));
                // Moving the baseline makes the next change record from here, not from the old
                // value.
                previousAlpha = alpha;
            }
            GTAlignmentArea.DrawRenderReset();
            GTAlignmentArea.Invalidate();
        }

        private void SelectProperties_TrackBarTransparencyMouseDown(object sender, MouseEventArgs e)
        {
            dragTrackBarTransparency = true;
        }

        private void SelectProperties_TrackBarTransparencyMouseUp(object sender, MouseEventArgs e)
        {
            dragTrackBarTransparency = false;
            Overlay overlay = GTAlignmentArea.SelectedOverlay;
            // The whole drag becomes one step. For example, a drag from 0 to 60 records alpha 255
            // as previous and 102 as new, since 40 × 255 / 100 = 102.
            if (overlay != null && overlay.Alpha != previousAlpha)
            {
                saveState(new OverlayAlphaUndoAction(overlay.Alpha, previousAlpha, GTAlignmentArea, overlay.ID));
                previousAlpha = overlay.Alpha;
            }
        }

        /// <summary>
        /// The copy lands a little down and right of the original, as a paste does.
        /// </summary>
        private void SelectProperties_ButtonDuplicateClick(object sender, EventArgs e)
        {
            Overlay overlay = GTAlignmentArea.SelectedOverlay;
            if (overlay != null)
            {
                // The clone gets a new ID, so the undo actions, which are given overlay IDs, can
                // tell it apart from the original.
                Overlay copy = (Overlay)overlay.Clone();
                copy.NewId();
                // The copy is placed 30 units right of and 30 units below the original's centre.
                copy.CenterPoint = new PointF(overlay.CenterPoint.X + 30, overlay.CenterPoint.Y + 30);
                GTAlignmentArea.AddOverlay(copy);
                GTAlignmentArea.SelectOverlay(copy);
                // The original is passed as the previous overlay, since it was selected before the
                // duplicate.
                AddOverlay(copy, overlay);
            }
        }

        /// <summary>
        /// The brush follows the panel; Remove paints transparent, which the area treats as erasing.
        /// </summary>
        private void SetMaskBrush(object sender, EventArgs e)
        {
            // Weight and shape are copied from the panel's current choice on each call.
            GTAlignmentArea.Mask.weight = MaskProperties.selectedWeight;
            GTAlignmentArea.Mask.shape = MaskProperties.selectedShape;
            GTAlignmentArea.Mask.color = MaskProperties.selectedMode == MaskMode.Remove ? Color.Transparent : MaskProperties.selectedColor;
        }

        /// <summary>
        /// The colour is only how the mask is shown, so the whole mask takes it.
        /// </summary>
        private void MaskProperties_ColorClick(object sender, EventArgs e)
        {
            SetMaskBrush(sender, e);
            ((MaskOverlay)GTAlignmentArea.MaskOverlay)?.ChangeMaskColor(MaskProperties.selectedColor);
            GTAlignmentArea.DrawRenderReset();
            GTAlignmentArea.Invalidate();
        }

        private void MaskProperties_ButtonMaskClearClick(object sender, EventArgs e)
        {
            // The old mask is kept so undo can put it back. SetMask replaces it, and the new mask
            // is read back from the area for the action.
            IMaskOverlay previous = GTAlignmentArea.MaskOverlay;
            SetMask();
            saveState(new ClearMaskUndoAction(GTAlignmentArea.MaskOverlay, previous, GTAlignmentArea));
            GTAlignmentArea.Invalidate();
        }

        /// <summary>
        /// A new, empty mask over the whole background. Its one-pixel image tells the area to make
        /// the full-size image at the first stroke.
        /// </summary>
        private void SetMask()
        {
            Overlay background = (Overlay)GTAlignmentArea.Background;
            // The mask takes its centre and size from the background, so it covers the same area,
            // with no rotation.
            GTAlignmentArea.SetMaskOverlay(new MaskOverlay(background.CenterPoint, background.OverlaySize, 0, new Bitmap(1, 1)));
        }

        #endregion
    }
}
