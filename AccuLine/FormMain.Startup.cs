using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using SelvaLix.Code;
using SelvaLix.Types;
using SelvaLix.Printers;
using DradaBex;
using AlroNor;
using ASDetectionFeatures.DetectionFeatures.GTSeries;

namespace AccuLine
{
    public partial class FormMain : Form
    {
        #region Start and end

        /// <summary>
        /// The constructor has built the panels; here the devices are listed and started, the
        /// calibration is read, and the timer and the device worker begin.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            UpdatePrinters();
            SelectPrinter(Properties.Settings.Default.CurrentPrinter);
            UpdateComboboxCameras();

            for (int i = 0; i < TEMPLATE_MAX; i++)
            {
                TemplateList.Add(new Template("", null, null));
            }
            UpdateAutoLayoutList();
            // The OFF entry comes last; choosing it also sets curTemplate.
            ComboBoxAutoLayout.SelectedIndex = ComboBoxAutoLayout.Items.Count - 1;

            SetPropertyPanelEvents();

            LoadCamera();
            LoadCalibrationInfo();

            SetButtonsForStart();
            ToolStripMenuItemUndo.Enabled = false;
            ToolStripMenuItemRedo.Enabled = false;
            if (!calibrated)
            {
                SetTakeSnapshotEnabled(false);
            }

            TimerDriver.Start();
            BackgroundWorkerDeviceDetect.RunWorkerAsync();
        }

        /// <summary>
        /// Starts the camera saved in the settings. Returns 0, -2020 when none is saved, -2026
        /// when it is not connected, or -3006 when it does not start.
        /// </summary>
        public int LoadCamera()
        {
            cameraManager.GetSnapshot -= CameraManager_GetSnapshot;
            cameraManager.GetSnapshot += CameraManager_GetSnapshot;

            if (Properties.Settings.Default.CurrentCameraDevice == "")
            {
                Common.LogWarning(Properties.Resources.ErrNoCamera);
                return -2020;
            }

            cameraManager.TryToStartCameraFromSettings();
            if (!cameraManager.CameraFound)
            {
                Common.LogWarning(Properties.Resources.ErrCameraDisconnect);
                return -2026;
            }
            if (!cameraManager.CameraInitialized)
            {
                Common.LogError(-3006, Properties.Resources.ErrInitCamera);
                return -3006;
            }
            return 0;
        }

        /// <summary>
        /// Waits up to 10 seconds for the camera to run, then sets ready. The camera gives no
        /// still in its first 4 seconds, so ready waits for those too.
        /// </summary>
        public bool WaitUntilCameraReady()
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < 10000)
            {
                if (cameraManager.CameraInitialized && cameraManager.Camera.CameraReadySoft)
                {
                    Thread.Sleep(4000);
                    ready = true;
                    // The status follows at once, also where no timer runs (the command-line snapshot).
                    TimerDriver_Tick(this, EventArgs.Empty);
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>
        /// Reads CB_Matrix.yml, gtSanpcal.txt and sanpcal.txt from the settings folder. Returns 0,
        /// or -2023 when they are missing or spoiled (the camera is not calibrated).
        /// </summary>
        public int LoadCalibrationInfo()
        {
            try
            {
                CalibrationInfo calInfo;
                alignmentMat.LoadCalibrationInfo(Common.GetSettingFolderPath(), out calInfo, out gtCalInfo);
                GTAlignmentArea.CalInfo = calInfo;
                calibrated = true;
                Common.LogEvent("Calibration loaded.");
                return 0;
            }
            catch (Exception ex)
            {
                calibrated = false;
                Common.LogError(-2023, ex);
                return -2023;
            }
        }

        /// <summary>
        /// The still taken by TakeSnapshot; the device disposes its frame after this returns, so a
        /// copy is kept. Clearing tookSnapshot ends WaitSnapshot.
        /// </summary>
        private void CameraManager_GetSnapshot(object sender, GetNewFrameEventArgs e)
        {
            snapshotImage = (System.Drawing.Bitmap)e.Frame.Clone();
            tookSnapshot = false;
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            TimerDriver.Stop();
            BackgroundWorkerDeviceDetect.CancelAsync();
            cameraManager.StopCamera();
            Properties.Settings.Default.Save();
            Common.LogEvent("=====  Application End  =====");
        }

        /// <summary>
        /// Stops the camera and ends the message loop; also called after fatal errors and by the
        /// command-line snapshot.
        /// </summary>
        public void ExitProcess()
        {
            cameraManager.StopCamera();
            Application.Exit();
        }

        private void ToolStripMenuItemExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ToolStripMenuItemAboutAccuLine_Click(object sender, EventArgs e)
        {
            MessageBox.Show(GTSeries + Environment.NewLine + "Version " + typeof(FormMain).Assembly.GetName().Version, ToolStripMenuItemAboutAccuLine.Text.Replace("&", ""));
        }

        private void FormMain_Resize(object sender, EventArgs e)
        {
            GTAlignmentArea.DrawRenderReset();
            GTAlignmentArea.Invalidate();
        }

        #endregion

        #region Devices

        /// <summary>
        /// Keeps ready in step with the camera: a camera chosen later, or plugged in again, becomes
        /// ready here; a lost one is not ready.
        /// </summary>
        private void BackgroundWorkerDeviceDetect_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            while (!worker.CancellationPending)
            {
                if (!ready)
                {
                    WaitUntilCameraReady();
                }
                else if (cameraManager.Camera == null || !cameraManager.Camera.CameraReadyHard)
                {
                    ready = false;
                }
                Thread.Sleep(500);
            }
            e.Cancel = true;
        }

        /// <summary>
        /// Keeps status for other programs: Idle once the camera is ready and nothing runs, which a
        /// remote snapshot needs. A print keeps its own state.
        /// </summary>
        private void TimerDriver_Tick(object sender, EventArgs e)
        {
            if (status == Status.PRINT_ING)
            {
                return;
            }
            if (cameraManager.Camera == null || !cameraManager.Camera.CameraReadyHard)
            {
                status = Status.Disconnect;
            }
            else if (!ready || isBusy)
            {
                status = Status.IsReady;
            }
            else
            {
                status = Status.Idle;
            }
        }

        /// <summary>
        /// With no printer only "Search" is listed, so an empty entry is put first; the printer
        /// named is chosen, else the first entry.
        /// </summary>
        private void SelectPrinter(string name)
        {
            if (ComboBoxPrinters.Items.Count <= 1)
            {
                ComboBoxPrinters.Items.Insert(0, new Printer("", PrinterType.None));
            }
            int index = 0;
            for (int i = 0; i < ComboBoxPrinters.Items.Count - 1; i++)
            {
                if (ComboBoxPrinters.Items[i].ToString() == name)
                {
                    index = i;
                }
            }
            ComboBoxPrinters.SelectedIndex = index;
        }

        private void ComboBoxPrinters_SelectedValueChanged(object sender, EventArgs e)
        {
            if (ComboBoxPrinters.SelectedItem.ToString() == "Search")
            {
                UpdatePrinters();
                SelectPrinter(GTPrinters.GetCurPrinter().Name);
                ComboBoxPrinters.DroppedDown = true;
            }
            else
            {
                GTPrinters.SetCurPrinter((Printer)ComboBoxPrinters.SelectedItem);
                PropertiesEdit.SetCurrentPrinter(GTPrinters.GetCurPrinter());
                ApplyGtOptionChange();
            }
        }

        /// <summary>
        /// Typing in the list would change the printer or start a search.
        /// </summary>
        private void ComboBoxPrinters_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private int CheckGtOption()
        {
            return GTPrinters.GetGTManager().CheckOption();
        }

        #endregion

        #region Buttons

        /// <summary>
        /// Safe from other threads: the remote snapshot calls it.
        /// </summary>
        private void SetTakeSnapshotEnabled(bool enabled)
        {
            if (InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => SetTakeSnapshotEnabled(enabled)));
                return;
            }
            ButtonTakeSnapshot.Enabled = enabled;
            ToolStripMenuItemTakeSnapshot.Enabled = enabled;
        }

        /// <summary>
        /// A remote snapshot shows no waiting panel, so its progress is not drawn.
        /// </summary>
        private void SetProgressBarValue(int value, bool fromApi)
        {
            if (fromApi)
            {
                return;
            }
            if (ProgressBarWaiting.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => SetProgressBarValue(value, fromApi)));
                return;
            }
            ProgressBarWaiting.Value = value;
        }

        /// <summary>
        /// No background yet: only a snapshot (and the menus that need none) can be used.
        /// </summary>
        private void SetButtonsForStart()
        {
            SetEditingEnabled(false);
            ButtonPrint.Enabled = false;
            ToolStripMenuItemPrint.Enabled = false;
            ToolStripMenuItemPreview.Enabled = false;
            ToolStripMenuItemCut.Enabled = false;
            ToolStripMenuItemCopy.Enabled = false;
            ToolStripMenuItemPaste.Enabled = false;
            ToolStripMenuItemDelete.Enabled = false;
            ToolStripMenuItemTransform.Enabled = false;
            SelectProperties.Visible = false;
            MaskProperties.Visible = false;
        }

        /// <summary>
        /// A background is there: it can be saved, and images placed and edited on it.
        /// </summary>
        private void SetButtonsForAfterScan()
        {
            SetEditingEnabled(true);
            if (currentTool == EditTools.None || currentTool == EditTools.SELECT)
            {
                SetButtonsForAfterSelectClick();
            }
        }

        private void SetButtonsForAfterTakeSnapshotUndo()
        {
            SetButtonsForAfterScan();
        }

        private void SetButtonsForAfterTakeSnapshotRedo()
        {
            SetButtonsForAfterScan();
        }

        /// <summary>
        /// An image is placed: it can be previewed and printed.
        /// </summary>
        private void SetButtonsForAddedOverlayWithAlignmentMat()
        {
            ButtonPrint.Enabled = true;
            ToolStripMenuItemPrint.Enabled = true;
            ToolStripMenuItemPreview.Enabled = true;
        }

        private void SetEditingEnabled(bool enabled)
        {
            ToolStripMenuItemSaveSnapshot.Enabled = enabled;
            ToolStripMenuItemSelectImage.Enabled = enabled;
            ButtonSelect.Enabled = enabled;
            ButtonHand.Enabled = enabled;
            ButtonSelectImage.Enabled = enabled;
            ButtonMask.Enabled = enabled;
            MyNumericUpDownBlackLevel.Enabled = enabled;
        }

        #endregion
    }
}
