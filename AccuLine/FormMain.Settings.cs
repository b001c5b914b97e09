/*
 * Menu handlers for camera, printer, platen-size, white-colour, unit and calibration settings, all
 * routed to the shared camera manager, the GT printer manager and the alignment area. Platen sizes
 * act as one exclusive group. Each Click handler only sets Checked, and the CheckedChanged
 * handlers pass item and size to PlatenSizeCheckedChanged, which unchecks the others and sends a
 * new size to the printer. SetButtonsForGTOPTIONUpdate runs when the pointer enters the platen
 * menu and re-reads the printer's allowed and current sizes, so the group matches the printer
 * before it opens. Each failure is logged with a numeric code, and the same code is appended to
 * the message shown.
 */
using System;
using System.Windows.Forms;
using AlroNor;
using DradaBex;
using SelvaLix.Code;
using SelvaLix.Printers;
using SelvaLix.Types;
using AccuLine.Calibration;

namespace AccuLine
{
    public partial class FormMain : Form
    {
        #region SETTINGS MENU

        /// <summary>
        /// The dialog shows live frames while it is open; OK applies what it kept in the settings.
        /// </summary>
        private void ToolStripMenuItemCameraSettings_Click(object sender, EventArgs e)
        {
            try
            {
                CameraSettings frmSetting = new CameraSettings();
                // The dialog is subscribed before it is shown, so it receives frames while it is
                // open.
                cameraManager.GetNewFrame += new GetNewFrameEventHandler(frmSetting.CameraSettings_GetNewFrame);
                if (frmSetting.ShowDialog() == DialogResult.OK)
                {
                    // Only OK reloads the camera from the settings; a cancelled dialog leaves the
                    // running camera as it was.
                    cameraManager.RefreshCameraSettings();
                }
                // Removing the handler stops the camera manager from calling a closed dialog. An
                // equal delegate built from the same instance and method removes the one added
                // above.
                cameraManager.GetNewFrame -= new GetNewFrameEventHandler(frmSetting.CameraSettings_GetNewFrame);
            }
            catch (Exception ex)
            {
                // The code is both logged and shown, so a user's report can be matched to the log
                // entry.
                Common.LogError(-4012, ex);
                MessageBox.Show(AccuLine.Properties.Resources.ErrInternalApp + "(-4012)");
            }
        }

        /// <summary>
        /// The printer's own options dialog; what it keeps is applied to the page and the print.
        /// </summary>
        private void ToolStripMenuItemPrinterSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // Only a non-negative result from the options dialog re-applies the page and print
                // options; a negative one leaves them alone.
                if (GTPrinters.GetGTManager().ConfigOption(this.Handle) >= 0)
                {
                    ApplyGtOptionChange();
                }
            }
            catch (Exception ex)
            {
                Common.LogError(-4010, ex);
                MessageBox.Show(AccuLine.Properties.Resources.ErrPrinterSettings + "(-4010)");
            }
        }

        private void ToolStripMenuItemPlatenSize_MouseEnter(object sender, EventArgs e)
        {
            // Refreshing on hover means the submenu opens with the printer's present options
            // rather than those read earlier.
            SetButtonsForGTOPTIONUpdate();
        }

        private void ToolStripMenuItemSevenByEight_Click(object sender, EventArgs e)
        {
            // Checking an item that is already checked raises no CheckedChanged, so clicking the
            // current size does nothing further.
            ToolStripMenuItemSevenByEight.Checked = true;
        }

        private void ToolStripMenuItemTenByTwelve_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemTenByTwelve.Checked = true;
        }

        private void ToolStripMenuItemFourteenBySixteen_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemFourteenBySixteen.Checked = true;
        }

        private void ToolStripMenuItemSixteenByEighteen_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemSixteenByEighteen.Checked = true;
        }

        private void ToolStripMenuItemSixteenByTwentyOne_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemSixteenByTwentyOne.Checked = true;
        }

        private void ToolStripMenuItemEighteenByTwentyTwo_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemEighteenByTwentyTwo.Checked = true;
        }

        private void ToolStripMenuItemTwentyFourByTwentyFour_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemTwentyFourByTwentyFour.Checked = true;
        }

        private void ToolStripMenuItemSevenByEight_CheckedChanged(object sender, EventArgs e)
        {
            // Each of these handlers also runs when an item is unchecked; PlatenSizeCheckedChanged
            // ignores that case.
            PlatenSizeCheckedChanged(ToolStripMenuItemSevenByEight, PlatenSize.SIZE_7_X_8);
        }

        private void ToolStripMenuItemTenByTwelve_CheckedChanged(object sender, EventArgs e)
        {
            PlatenSizeCheckedChanged(ToolStripMenuItemTenByTwelve, PlatenSize.SIZE_10_X_12);
        }

        private void ToolStripMenuItemFourteenBySixteen_CheckedChanged(object sender, EventArgs e)
        {
            PlatenSizeCheckedChanged(ToolStripMenuItemFourteenBySixteen, PlatenSize.SIZE_14_X_16);
        }

        private void ToolStripMenuItemSixteenByEighteen_CheckedChanged(object sender, EventArgs e)
        {
            PlatenSizeCheckedChanged(ToolStripMenuItemSixteenByEighteen, PlatenSize.SIZE_16_X_18);
        }

        private void ToolStripMenuItemSixteenByTwentyOne_CheckedChanged(object sender, EventArgs e)
        {
            PlatenSizeCheckedChanged(ToolStripMenuItemSixteenByTwentyOne, PlatenSize.SIZE_16_X_21);
        }

        private void ToolStripMenuItemEighteenByTwentyTwo_CheckedChanged(object sender, EventArgs e)
        {
            PlatenSizeCheckedChanged(ToolStripMenuItemEighteenByTwentyTwo, PlatenSize.SIZE_18_X_22);
        }

        private void ToolStripMenuItemTwentyFourByTwentyFour_CheckedChanged(object sender, EventArgs e)
        {
            PlatenSizeCheckedChanged(ToolStripMenuItemTwentyFourByTwentyFour, PlatenSize.SIZE_24_X_24);
        }

        private void ToolStripMenuItemPrintWhiteColor_Click(object sender, EventArgs e)
        {
            // Conversion is on only when the item is both checked and enabled. A checked but
            // disabled item turns it off.
            GTAlignmentArea.ConvertWhite255To254 = (ToolStripMenuItemPrintWhiteColor.Checked && ToolStripMenuItemPrintWhiteColor.Enabled);
        }

        private void ToolStripMenuItemInches_Click(object sender, EventArgs e)
        {
            // The three unit handlers differ only in the unit passed; ChangeUnit also sets the
            // menu checks.
            ChangeUnit(UnitType.Inch);
        }

        private void ToolStripMenuItemCentimeters_Click(object sender, EventArgs e)
        {
            ChangeUnit(UnitType.Centimeter);
        }

        private void ToolStripMenuItemMillimeters_Click(object sender, EventArgs e)
        {
            ChangeUnit(UnitType.Millimeter);
        }

        #endregion

        #region SETUP MENU

        private void ToolStripMenuItemCalibrateCamera_Click(object sender, EventArgs e)
        {
            CalibrateCamera();
            // The wizard may have chosen the camera: the list shows the saved one, which is running.
            UpdateComboboxCameras();
        }

        /// <summary>
        /// Runs the calibration wizard with the chessboard size of the settings; a completed
        /// calibration replaces the one in use and allows snapshots.
        /// </summary>
        private void CalibrateCamera()
        {
            try
            {
                // The chessboard size must be on the alignment mat before the wizard is built from
                // it.
                alignmentMat.CalibrationChessboardWidth = Properties.Settings.Default.ChessboardWidth;
                alignmentMat.CalibrationChessboardHeight = Properties.Settings.Default.ChessboardHeight;
                // Disposed here, so its steps are not left to the finalizer thread.
                using (PrinterCalibration printerCalibration = new PrinterCalibration(alignmentMat))
                {
                    printerCalibration.ShowDialog();
                    // A wizard closed before finishing keeps the previous calibration, the
                    // calibrated flag and the snapshot buttons unchanged.
                    if (printerCalibration.Completed)
                    {
                        // The display's calibration and the printer calibration are replaced
                        // together, so they come from the same run.
                        GTAlignmentArea.CalInfo = printerCalibration.CalibrationResult;
                        gtCalInfo = printerCalibration.GTCalibrationResult;
                        calibrated = true;
                        // Snapshots need a calibration, so this is where they first become
                        // available after startup without one.
                        SetTakeSnapshotEnabled(true);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.LogError(-2031, ex);
                MessageBox.Show(AccuLine.Properties.Resources.ErrInternalApp + "(-2031)");
            }
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// The platen sizes the printer takes with its options are enabled, and the current one is
        /// checked.
        /// </summary>
        private void SetButtonsForGTOPTIONUpdate()
        {
            GTManager manager = GTPrinters.GetGTManager();
            // Each size is enabled by the printer's options, independently of which one is
            // checked.
            ToolStripMenuItemSevenByEight.Enabled = manager.CheckPlatenEnable(PlatenSize.SIZE_7_X_8);
            ToolStripMenuItemTenByTwelve.Enabled = manager.CheckPlatenEnable(PlatenSize.SIZE_10_X_12);
            ToolStripMenuItemFourteenBySixteen.Enabled = manager.CheckPlatenEnable(PlatenSize.SIZE_14_X_16);
            ToolStripMenuItemSixteenByEighteen.Enabled = manager.CheckPlatenEnable(PlatenSize.SIZE_16_X_18);
            ToolStripMenuItemSixteenByTwentyOne.Enabled = manager.CheckPlatenEnable(PlatenSize.SIZE_16_X_21);
            ToolStripMenuItemEighteenByTwentyTwo.Enabled = manager.CheckPlatenEnable(PlatenSize.SIZE_18_X_22);
            ToolStripMenuItemTwentyFourByTwentyFour.Enabled = manager.CheckPlatenEnable(PlatenSize.SIZE_24_X_24);

            // Each item is checked only if it equals the printer's size; if none matches, all stay
            // unchecked. For example, with 10x12 current, checking that item runs
            // PlatenSizeCheckedChanged, which unchecks the rest and sends nothing, because the
            // size already matches.
            PlatenSize current = manager.GetPlatenSize();
            ToolStripMenuItemSevenByEight.Checked = (current == PlatenSize.SIZE_7_X_8);
            ToolStripMenuItemTenByTwelve.Checked = (current == PlatenSize.SIZE_10_X_12);
            ToolStripMenuItemFourteenBySixteen.Checked = (current == PlatenSize.SIZE_14_X_16);
            ToolStripMenuItemSixteenByEighteen.Checked = (current == PlatenSize.SIZE_16_X_18);
            ToolStripMenuItemSixteenByTwentyOne.Checked = (current == PlatenSize.SIZE_16_X_21);
            ToolStripMenuItemEighteenByTwentyTwo.Checked = (current == PlatenSize.SIZE_18_X_22);
            ToolStripMenuItemTwentyFourByTwentyFour.Checked = (current == PlatenSize.SIZE_24_X_24);
        }

        /// <summary>
        /// A checked size unchecks the others; a size other than the printer's is set and applied,
        /// so the page area and the background's crop follow it.
        /// </summary>
        private void PlatenSizeCheckedChanged(ToolStripMenuItem item, PlatenSize size)
        {
            // When an item is unchecked, whether by the user or by the loop below, nothing else is
            // done.
            if (item.Checked)
            {
                foreach (ToolStripMenuItem other in ToolStripMenuItemPlatenSize.DropDownItems)
                {
                    // Unchecking the others raises their CheckedChanged with Checked false, which
                    // returns at once, so there is no recursion.
                    if (other != item)
                    {
                        other.Checked = false;
                    }
                }
                try
                {
                    // The comparison keeps a check copied from the printer from re-sending the
                    // same size and re-applying the options.
                    if (GTPrinters.GetGTManager().GetPlatenSize() != size)
                    {
                        GTPrinters.GetGTManager().SetPlatenSize(size);
                        // Runs only after the new size is set, so the page area and crop are
                        // computed for that size.
                        ApplyGtOptionChange();
                    }
                }
                catch (Exception ex)
                {
                    // An error from setting or applying the size leaves the new item checked even
                    // if the printer kept the old size.
                    Common.LogError(-4011, ex);
                    MessageBox.Show(AccuLine.Properties.Resources.ErrInternalApp + "(-4011)");
                }
            }
        }

        /// <summary>
        /// The rulers and the size fields of the property panel show lengths in the chosen unit.
        /// </summary>
        private void ChangeUnit(UnitType unit)
        {
            // The old unit is still held by the width field, so the ruler converts from old to
            // new. Reading it after the field is updated would pass the same unit twice.
            GTAlignmentArea.SetRulerResolution(SelectProperties.UnitNumericUpDownWidthCurrentUnitType, unit);
            GTAlignmentArea.CurrentUnitType = unit;
            // Width and height fields are given the same unit, so the two values stay comparable.
            SelectProperties.UnitNumericUpDownWidthCurrentUnitType = unit;
            SelectProperties.UnitNumericUpDownHeightCurrentUnitType = unit;

            ToolStripMenuItemInches.Checked = (unit == UnitType.Inch);
            ToolStripMenuItemCentimeters.Checked = (unit == UnitType.Centimeter);
            ToolStripMenuItemMillimeters.Checked = (unit == UnitType.Millimeter);

            // The cached rendering is dropped first, so the repaint draws the rulers in the new
            // unit.
            GTAlignmentArea.DrawRenderReset();
            GTAlignmentArea.Invalidate();
        }

        #endregion
    }
}
