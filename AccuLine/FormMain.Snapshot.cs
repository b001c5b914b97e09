/*
 * Captures one camera frame, finds the alignment feature in it to get a platen image, and then
 * either writes that image (cropped by printer type) plus a JSON info file to a folder, or scales
 * it and installs it as the layout background with an undo entry. OnTakeSnapshotWithInfoFromApi
 * checks the machine status and calls OnTakeSnapshot. That method checks the busy flag and the
 * camera, fills snapshotImage through TakeSnapshot and WaitSnapshot, and runs MakeImagePlatenOnly,
 * with one retry. The fields isBusy, tookSnapshot, snapshotImage and calibrated are shared across
 * these calls, and failures travel as negative codes in ErrorDetailes, which ShowErrorMessage
 * turns into message boxes.
 */
using OpenCvSharp;
using OpenCvSharp.Extensions;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using SelvaLix;
using SelvaLix.Code;
using SelvaLix.Imaging;
using SelvaLix.Printers;
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;
using DradaBex;
using DradaBex.Custom;
using ASDetectionFeatures.DetectionFeatures.GTSeries;
using LorreRel;
using ASUndoManagement.Types.UndoActions;
using AccuLine.Properties;

namespace AccuLine
{
    /// <summary>
    /// Main user interface for the AccuLine application.  Handles camera tweaking etc.
    /// </summary>
    public partial class FormMain : Form
    {
        /// <summary>
        /// Returns only the code. Disconnect and Moving give -5004, InDown and Extend give -2021,
        /// and Alert gives -6004. A capture runs only when the form can take focus and the status
        /// is Idle; any other case logs and returns -6005. Callers treat 0 as success, as the
        /// checks below do.
        /// </summary>
        public int OnTakeSnapshotWithInfoFromApi(string filePath, bool first, bool onlySnap)
        {
            ErrorDetailes retObj = new ErrorDetailes();

            if (status == Status.Disconnect)
            {
                retObj.SetError(-5004, null);
            }
            else if (status == Status.InDown)
            {
                retObj.SetError(-2021, null);
            }
            else if (status == Status.Alert)
            {
                retObj.SetError(-6004, null);
            }
            else if (status == Status.Extend)
            {
                retObj.SetError(-2021, null);
            }
            else if (status == Status.Moving)
            {
                retObj.SetError(-5004, null);
            }
            else if (CanFocus && status == Status.Idle)//current status == Idle
            {
                // The snapshot button stays disabled if calibration fails, because
                // MakeImagePlatenOnly clears calibrated when feature detection fails.
                SetTakeSnapshotEnabled(false);

                // Each capture gets a fresh progress manager wired to the progress bar and
                // starting at 0; ConvertImageToTargetResolution later reports through
                // Common.progressManager.
                Common.progressManager = new BackgroundWorkerProgressManager(150);
                Common.progressManager.Report += SetProgressBarValue;
                Common.progressManager.ReportProgress(0, true);

                // fromApi is always true here, so OnTakeSnapshot takes the file-writing branch
                // rather than the on-screen background branch.
                retObj = OnTakeSnapshot(true, onlySnap, filePath);
                // isBusy is released here only, after the whole capture finishes on this path;
                // a call refused as busy (-2019) leaves it to the capture that is running.
                if (retObj.code != -2019)
                    isBusy = false;
                if (calibrated)
                {
                    SetTakeSnapshotEnabled(true);
                }
            }
            else
            {
                Common.LogError(-6005, "AccuLine is operating.");
                retObj.SetError(-6005, null);
            }

            return retObj.code;
        }

        /// <summary>
        /// Passes onlySnap as true, so only a 16x18 crop is saved and no snap_info.json is written.
        /// </summary>
        public int OnTakeSnapshotFromApi(string filePath, bool first)
        {
            return OnTakeSnapshotWithInfoFromApi(filePath, first, true);
        }

        /// <summary>
        /// Steps run in a fixed order: busy check, camera checks, capture, detection, then output.
        /// isBusy becomes true before the camera checks, so on early returns the flag is still set
        /// when control goes back to the caller.
        /// </summary>
        private ErrorDetailes OnTakeSnapshot(bool fromApi, bool onlySnap, string filePath)
        {
            //Get Source Image
            int tryCnt = 0;
            ErrorDetailes retObj = new ErrorDetailes();
            GT_BWData backData = new GT_BWData();

            string tempFilePath = Common.GetSettingFolderPath() + "\\temp";
            if (!Directory.Exists(tempFilePath))
            {
                Directory.CreateDirectory(tempFilePath);
            }
            // A second call while a capture is running returns -2019 without touching isBusy, so
            // the running capture keeps the flag.
            if (isBusy)
            {
                retObj.SetError(-2019, null);
                return retObj;
            }
            isBusy = true;
            // An empty device setting gives -2020; a configured device that was not found gives
            // -2026. Both log the same warning, but ShowErrorMessage shows different messages for
            // them.
            if (!cameraManager.CameraFound || Settings.Default.CurrentCameraDevice == "")
            {
                if (Settings.Default.CurrentCameraDevice == "")
                {
                    Common.LogWarning(Properties.Resources.ErrNoCamera);
                    retObj.SetError(-2020, null);
                }
                else
                {
                    Common.LogWarning(Properties.Resources.ErrNoCamera);
                    retObj.SetError(-2026, null);
                }

                return retObj;
            }

            // Both the camera's soft readiness and this form's ready flag are required; either one
            // missing gives -2021.
            if (!cameraManager.Camera.CameraReadySoft || !ready)
            {
                Common.LogWarning(Properties.Resources.ErrCameraUnready);
                retObj.SetError(-2021, null);
                return retObj;
            }
            if (!cameraManager.CameraInitialized)
            {
                Common.LogError(-3006, Properties.Resources.ErrInitCamera);
                retObj.SetError(-3006, null);
                return retObj;
            }

            // A negative result from TakeSnapshot (-2021 or -2016 from WaitSnapshot) is passed
            // through unchanged. An exception clears tookSnapshot and becomes -2002, which
            // ShowErrorMessage treats as a forced exit.
            try
            {
                int takeSnapResult = TakeSnapshot();
                if (takeSnapResult < 0)
                {
                    retObj.SetError(takeSnapResult, null);
                    return retObj;
                }
            }
            catch (Exception ex)
            {
                tookSnapshot = false;
                Common.LogError(-2002, ex);
                retObj.SetError(-2002, ex);
                return retObj;
            }
            // TakeSnapshot sets snapshotImage to null before triggering the camera, so null here
            // means no frame arrived even though the wait returned 0.
            if (snapshotImage == null)
            {
                Common.LogError(-2000, Properties.Resources.ErrFrameNotFound);
                retObj.SetError(-2000, null);
                return retObj;
            }

            try
            {
                //Store source image.
                backData.SourceImage = snapshotImage;

                //Mark Detect
                tryCnt++;

                // First detection attempt; tryCnt is 1 at this point.
                retObj = MakeImagePlatenOnly(backData, fromApi);
                //Search L-Maker Again.
                if (retObj.code == 0 && backData.ResultImage == null && tryCnt < 2)
                {

                    // Reached only when detection returned 0 but gave no platen image. Because
                    // tryCnt is 1, at most one retry happens, and it takes a new frame first.
                    try
                    {
                        int takeSnapResult = TakeSnapshot();
                        if (takeSnapResult < 0)
                        {
                            retObj.SetError(takeSnapResult, null);
                            return retObj;
                        }
                    }
                    catch (Exception ex)
                    {
                        tookSnapshot = false;
                        Common.LogError(-2002, ex);
                        retObj.SetError(-2002, ex);
                        return retObj;
                    }


                    //Even for the second backData check
                    tryCnt++;

                    retObj = MakeImagePlatenOnly(backData, fromApi);
                }

                #region Error handling

                // A negative detection code, such as a calibration failure or -2018 for out of
                // memory, is returned as is.
                if (retObj.code < 0)
                {
                    tryCnt = 0;
                    return retObj;
                }


                // After the retry, still no platen image gives -2003, and the raw frame is written
                // to Logging/Snapshot.png under optionFolder.
                if (retObj.code == 0 && backData.ResultImage == null)
                {
                    Common.LogError(-2003, Properties.Resources.ErrLMakerNotFound);
                    snapshotImage.Save(Path.Combine(optionFolder, "Logging", "Snapshot.png"));
                    retObj.SetError(-2003, null);

                    tryCnt = 0;
                    return retObj;
                }

                #endregion
                // API branch: makes sure the output folder exists, crops for the platen, writes
                // snapshot.jpg and releases both images.
                if (fromApi)
                {
                    if (!Directory.Exists(filePath))
                    {
                        Directory.CreateDirectory(filePath);
                    }

                    // This string is used only for the log line; the save below builds the same
                    // file name with Path.Combine.
                    string path = filePath  + "\\snapshot.jpg";

                    Common.LogEvent($"Output path : {path}");
                    Bitmap snapshot = (Bitmap)backData.ResultImage;

                    SnapshotInfo info = new SnapshotInfo();

                    info.model = GTPrinters.GetCurPrinter().GetTypeForGL();
                    //v7.1.2.3 CS_P No.74 Apply PPI
                    int ppi = GTPrinters.GetGTManager().GetCorrectedPpi(cameraManager.Camera.IsUSB30);
                    // Page-area values are multiplied by ppi/200. For example, a corrected ppi of
                    // 300 gives a ratio of 1.5, so an area offset X of 100 becomes a crop X of 150
                    // pixels.
                    float ppiRatio = ppi / 200f;


                    // With onlySnap the crop is always 16x18, whatever the printer type.
                    if (onlySnap)
                    {
                        RectangleF rectangleF = new RectangleF(alignmentMat.EditablePageAreaOffset_16_X_18.X * ppiRatio, alignmentMat.EditablePageAreaOffset_16_X_18.Y * ppiRatio, alignmentMat.EditablePageArea_16_X_18.Width * ppiRatio, alignmentMat.EditablePageArea_16_X_18.Height * ppiRatio);
                        snapshot = snapshot.Clone(rectangleF, PixelFormat.Format24bppRgb);
                        info.platen_size = "16x18";
                    }
                    else
                    {
                        // GTX_2 saves the platen image uncropped, and its size label depends only
                        // on whether the camera is USB 3.0. GR_1 gets the 16x18 crop, and every
                        // other type gets the 16x21 crop.
                        if (GTPrinters.GetCurPrinter().Type == PrinterType.GTX_2)
                        {
                            if (cameraManager.Camera.IsUSB30)
                            {
                                info.platen_size = "24x24H";
                            }
                            else
                            {
                                info.platen_size = "24x24L";
                            }
                        }
                        else if (GTPrinters.GetCurPrinter().Type == PrinterType.GR_1) {
                            RectangleF rectangleF = new RectangleF(alignmentMat.EditablePageAreaOffset_16_X_18.X * ppiRatio, alignmentMat.EditablePageAreaOffset_16_X_18.Y * ppiRatio, alignmentMat.EditablePageArea_16_X_18.Width * ppiRatio, alignmentMat.EditablePageArea_16_X_18.Height * ppiRatio);
                            snapshot = snapshot.Clone(rectangleF, PixelFormat.Format24bppRgb);
                            info.platen_size = "16x18";
                        }
                        else
                        {
                            RectangleF rectangleF = new RectangleF(alignmentMat.EditablePageAreaOffset_16_X_21.X * ppiRatio, alignmentMat.EditablePageAreaOffset_16_X_21.Y * ppiRatio, alignmentMat.EditablePageArea_16_X_21.Width * ppiRatio, alignmentMat.EditablePageArea_16_X_21.Height * ppiRatio);
                            snapshot = snapshot.Clone(rectangleF, PixelFormat.Format24bppRgb);
                            info.platen_size = "16x21";

                        }
                    }
                    // snapshot is either the clone or ResultImage itself (GTX_2 case), so both
                    // references are released after saving.
                    snapshot.Save(Path.Combine(filePath, "snapshot.jpg"));
                    snapshot.Dispose();
                    backData.ResultImage.Dispose();


                    // snap_info.json holds the printer model and platen_size label;
                    // FileMode.Create replaces any earlier file in the folder.
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(SnapshotInfo));
                    if (!onlySnap)
                    {
                        using (FileStream fs = new FileStream(filePath + "\\snap_info.json", FileMode.Create))
                        {
                            serializer.WriteObject(fs, info);
                        }
                    }

                }
                else
                {
                    // UI branch: the image is first stretched to the 24x24 page size, and only on
                    // code 0 is it installed as the background.
                    retObj = ConvertImageToTargetResolution(ref backData, fromApi);
                    if (retObj.code == 0)
                    {
                        if (backData != null || backData.IsError)
                        {
                            retObj = DisplayBackground(backData);
                        }
                    }
                }
            }
            catch (ArgumentException ex)
            {
                // An ArgumentException from this block becomes -5003 without being logged, and the
                // method still reaches the final return.
                retObj.SetError(-5003, ex);
            }
            catch (Exception ex)
            {
                // Any other failure is logged as -2001, which ShowErrorMessage treats as a forced
                // exit.
                Common.LogError(-2001, ex);
                retObj.SetError(-2001, ex);
                return retObj;
            }
            return retObj;
        }

        /// <summary>
        /// Disposes the previous frame and sets it to null so a stale image can't pass the null
        /// check in OnTakeSnapshot. It then triggers the camera, marks a capture as pending and
        /// blocks in WaitSnapshot. Its result is WaitSnapshot's code: 0, -2021 or -2016.
        /// </summary>
        private int TakeSnapshot()
        {
            int ret = 0;

            //측정중이면 초기화하고
            if (snapshotImage != null)
            {
                snapshotImage.Dispose();
            }

            snapshotImage = null;

            cameraManager.TakeSnapshot(false);

            tookSnapshot = true;

            //루프를 돌며 기다린다.
            cameraManager.Camera.Snapshooting = true;
            ret = WaitSnapshot();
            return ret;
        }
        /// <summary>
        /// Reports progress 5 and then finds the alignment feature with the lens file matching the
        /// camera's USB mode. A negative result clears calibrated and is returned. A platen image
        /// is built only when more than one feature was found. With zero or one feature, -2003 is
        /// only logged, code 0 is returned and ResultImage is left untouched, so the caller's retry
        /// or -2003 check decides what happens next.
        /// </summary>
        ErrorDetailes MakeImagePlatenOnly(GT_BWData backData, bool fromApi)
        {
            ErrorDetailes retObj = new ErrorDetailes();

            SetProgressBarValue(5, fromApi);

            //v7.0.8.4 Status 꺾쇠 검출 Log No.21
            AlignmentFeatureData data;
            try
            {
                // The lens file is looked up in the executable's own folder, by a name chosen from
                // the USB 3.0 flag.
                retObj = alignmentMat.FindAlignmentFeature(
                    snapshotImage,
                    Path.GetDirectoryName(Application.ExecutablePath) + "\\" + cameraManager.GetLensFileName(cameraManager.Camera.IsUSB30),
                    gtCalInfo,
                    cameraManager.Camera.IsUSB30,
                    fromApi,
                    out data
                    );
                if (retObj.code < 0)
                {
                    calibrated = false;
                    //v7.1.2.3 CS_P No.10 Status : FindAlignmentFeature 함수에서 Image 검출 실패시 Calibration Error
                    return retObj;
                }


                if (data.Features.Count > 1)
                {
                    backData.ResultImage = alignmentMat.FindPlatenLocation(
                        data,
                        GTAlignmentArea.CalInfo,
                        gtCalInfo,
                        GTPrinters.GetGTManager(),
                        fromApi
                    );
                }
                else
                {
                    Common.LogError(-2003, retObj.ex);
                }
            }
            catch (OutOfMemoryException ex)
            {
                // Out-of-memory during detection becomes -2018; other exceptions are not caught
                // here and go to the caller's handlers.
                Common.LogError(-2018, ex);
                retObj.SetError(-2018, null);
            }

            return retObj;
        }

        /// <summary>
        /// Draws the whole platen image into a new 32bpp ARGB bitmap the size of the 24x24 page
        /// area, using bicubic interpolation. The source rectangle is the full image, so it is
        /// stretched to fit and its aspect ratio is not kept. On any exception it sets
        /// backData.IsError and returns -2004.
        /// </summary>
        private ErrorDetailes ConvertImageToTargetResolution(ref GT_BWData backData, bool fromApi)
        {
            ErrorDetailes retObj = new ErrorDetailes();

            try
            {
                Bitmap newMap = new Bitmap(

                               (int)alignmentMat.EditablePageArea_24_X_24.Width,
                               (int)alignmentMat.EditablePageArea_24_X_24.Height,
                               PixelFormat.Format32bppArgb

                           );

                Graphics gfx = Graphics.FromImage(newMap);
                gfx.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                gfx.DrawImage(
                                backData.ResultImage,
                                new Rectangle(0, 0,
                                (int)alignmentMat.EditablePageArea_24_X_24.Width, (int)alignmentMat.EditablePageArea_24_X_24.Height)
                                , new Rectangle(0, 0, backData.ResultImage.Width, backData.ResultImage.Height),
                                GraphicsUnit.Pixel
                            );

                Common.progressManager.ReportProgress(130, fromApi);

                // The old image is disposed only after it has been drawn into newMap; doing this
                // earlier would break DrawImage.
                backData.ResultImage.Dispose();
                backData.ResultImage = newMap;

                gfx.Dispose();
            }
            catch (Exception ex)
            {
                Common.LogError(-2004, ex);
                backData.IsError = true;
                retObj.SetError(-2004, ex);
                return retObj;
            }

            return retObj;
        }

        /// <summary>
        /// Wraps the image in an overlay centred on the 24x24 page area, crops it to the editable
        /// page area at its largest offset, and shifts the screen offset by half the size
        /// difference. For example, a 24x24 width of 4800 with an editable width of 3200 gives a
        /// difference of 1600, so ScreenOffsetX is -800. Failures give -2006.
        /// </summary>
        private ErrorDetailes DisplayBackground(GT_BWData backData)
        {
            ErrorDetailes retObj = new ErrorDetailes();

            try
            {
                Overlay background = new Overlay(
                    new PointF(
                        alignmentMat.EditablePageArea_24_X_24.Width / 2.0f,
                        alignmentMat.EditablePageArea_24_X_24.Height / 2.0f
                    ),
                    new SizeF(
                        backData.ResultImage.Width,
                        backData.ResultImage.Height
                    ),
                    0,
                    backData.ResultImage
                );

                SizeF editablePageAreaDiff = new SizeF(
                    alignmentMat.EditablePageArea_24_X_24.Width - GTAlignmentArea.EditablePageArea.Width,
                    alignmentMat.EditablePageArea_24_X_24.Height - GTAlignmentArea.EditablePageArea.Height
                );

                PointF maxEditablePageAreaOffset = GTAlignmentArea.GetMaxEditablePageAreaOffset();
                background.CropOverlay(maxEditablePageAreaOffset.X, maxEditablePageAreaOffset.Y, GTAlignmentArea.EditablePageArea.Width, GTAlignmentArea.EditablePageArea.Height);

                GTAlignmentArea.ScreenOffsetX = -editablePageAreaDiff.Width / 2.0f;
                GTAlignmentArea.ScreenOffsetY = -editablePageAreaDiff.Height / 2.0f;

                background.Alpha = 255;
                background.BlackLevel = 0;
                SetZoomBarValue(100);

                // Invoke runs the undo setup on the UI thread and waits for it, so the undo entry
                // and its button handlers exist before the background is replaced.
                this.Invoke((MethodInvoker)(() =>
                {
                    TakeSnapshotUndoAction takeSnapAct = new TakeSnapshotUndoAction(background, GTAlignmentArea.Background, GTAlignmentArea, background.ID);
                    takeSnapAct.AfterNewUndoAction += SetButtonsForStart;
                    takeSnapAct.TakeSnapshotUndoActionUndo += SetButtonsForAfterTakeSnapshotUndo;
                    takeSnapAct.TakeSnapshotUndoActionRedo += SetButtonsForAfterTakeSnapshotRedo;
                    saveState(takeSnapAct);
                }));

                GTAlignmentArea.SetBackground(background);

                // A mask is created only when none exists, so an existing mask survives new
                // snapshots.
                if (GTAlignmentArea.MaskOverlay == null)
                {
                    SetMask();
                }

            }
            catch (Exception ex)
            {
                Common.LogError(-2006, ex);
                retObj.SetError(-2006, ex);
                return retObj;
            }
            finally
            {
                // The field is only set to null, not disposed, and a collection is forced after
                // every display attempt, successful or not.
                snapshotImage = null;
                GC.Collect();
            }

            return retObj;
        }

        /// <summary>
        /// Spins without sleeping for up to 10000 ms. It returns 0 as soon as tookSnapshot is
        /// cleared, and -2021 once the camera has stopped snapshooting while not hard-ready. On
        /// timeout it clears tookSnapshot itself, logs and returns -2016. In the iteration where
        /// the timeout is noticed, both checks still run once before the loop ends.
        /// </summary>
        int WaitSnapshot()
        {
            bool bExit = false;
            Stopwatch sw = new Stopwatch();
            sw.Start();
            while (!bExit)
            {
                if (sw.ElapsedMilliseconds > 10000)
                {
                    bExit = true;
                    sw.Stop();
                }
                if (cameraManager.Camera.Snapshooting == false && cameraManager.Camera.CameraReadyHard == false)
                {
                    sw.Stop();
                    return -2021;
                }

                if (tookSnapshot == false)
                {
                    sw.Stop();
                    return 0;
                }
            }

            tookSnapshot = false;

            Common.LogError(-2016, "The camera is not working properly.");

            return -2016;
        }

        /// <summary>
        /// Looks up the message for the code, appends the code in brackets and shows it. Codes
        /// -2001, -2002 and -2004 then end the process. An empty message (-2019, or any code not
        /// listed, such as -5003 or -6005) shows nothing. Codes -2023 and -2024 read the message
        /// from errObj.ex, so they need an exception.
        /// </summary>
        private void ShowErrorMessage(ErrorDetailes errObj)
        {
            string msg;
            bool isExit = false;

            switch (errObj.code)
            {
                case -3006:
                    msg = Properties.Resources.ErrInitCamera;
                    break;
                case -2000:
                    msg = Properties.Resources.ErrFrameNotFound;
                    break;
                case -2001:
                    msg = Properties.Resources.ForceExit;
                    isExit = true;
                    break;
                case -2002:
                    msg = Properties.Resources.ForceExit;
                    isExit = true;
                    break;
                case -2003:
                    msg = Properties.Resources.ErrLMakerNotFound;
                    break;
                case -2004:
                    msg = Properties.Resources.ForceExit;
                    isExit = true;
                    break;
                case -2006:
                    msg = Properties.Resources.ErrInternalApp;
                    break;
                case -2016:
                    msg = Properties.Resources.ErrCamNotWork;
                    break;
                case -2018:
                    msg = Properties.Resources.OutOfMemory;
                    break;
                case -2019:
                    msg = "";
                    break;
                case -2020:
                    msg = Properties.Resources.ErrNoCamera;
                    break;
                case -2021:
                    msg = Properties.Resources.ErrCameraUnready;
                    break;
                case -2023:
                    msg = errObj.ex.Message;
                    break;
                case -2024:
                    msg = errObj.ex.Message;
                    break;
                case -2026:
                    msg = Properties.Resources.ErrCameraDisconnect;
                    break;
                //v7.1.0.4 CS_P No.18  AutoLayout Translation
                case -2030:
                // Both auto-layout codes share one message.
                case -2029:
                    msg = Properties.Resources.ErrAutoLayout;
                    break;
                default:
                    msg = "";
                    break;
            }

            if (msg != "")
            {
                msg += "(" + errObj.code.ToString() + ")";

                MessageBox.Show(msg);

                if (isExit)
                {
                    ExitProcess();
                }
            }
        }

        /// <summary>
        /// The create-template entry opens the dialog only when a background and at least one
        /// overlay exist, and it always turns auto-layout mode off. The OFF entry also turns it
        /// off, and any other entry turns it on. The loop then reselects curTemplate by reference,
        /// which moves the box off the create entry to the new or previous template. If curTemplate
        /// is not in the list, the selection stays where it is.
        /// </summary>
        private void ComboBoxAutoLayout_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ComboBoxAutoLayout.SelectedItem.ToString() == Properties.Resources.ComboBoxTemplateCreate)
            {
                if (GTAlignmentArea.Background != null)
                {
                    if (GTAlignmentArea.Overlays.Count != 0)
                    {
                        CreateTemplate ct = new CreateTemplate(TemplateList, GTAlignmentArea);
                        DialogResult dialog = ct.ShowDialog();
                        if (dialog == DialogResult.OK)
                        {
                            curTemplate = ct.GetCreatedTemplate();
                            // Rebuilds the combo box items so the new template can be found by the
                            // reselection loop below.
                            UpdateAutoLayoutList();
                        }
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.WarSelectImg);
                    }
                }
                else
                {
                    MessageBox.Show(Properties.Resources.WarTakeSnapAndSelectImg);
                }
                Settings.Default.AutoLayoutMode = false;  //v7.0.4.2 Change_S Template Pop-up View No.3
            }
            else if (ComboBoxAutoLayout.SelectedItem.ToString() == Properties.Resources.ComboBoxTemplateOFF)  //v6.0.1 Adds with "English" string
            {
                curTemplate = (Template)ComboBoxAutoLayout.SelectedItem;
                Settings.Default.AutoLayoutMode = false;
            }
            else
            {
                //v6.0.1
                curTemplate = (Template)ComboBoxAutoLayout.SelectedItem;
                Settings.Default.AutoLayoutMode = true;
            }
            //v6.0.5 Change_S Default Name when choose none   
            for (int i = 0; i < ComboBoxAutoLayout.Items.Count; i++)
            {
                if (ComboBoxAutoLayout.Items[i] == curTemplate)
                {
                    ComboBoxAutoLayout.SelectedIndex = i;
                }
            }

            // The snapshot button is highlighted exactly when auto-layout mode is on.
            ButtonTakeSnapshot.Highlight = Settings.Default.AutoLayoutMode;
            //Change_E

        }
        /// <summary>
        /// Opens the settings dialog modally; nothing is read back from it here.
        /// </summary>
        private void ApplicationSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ApplicationSettings applicationSettings = new ApplicationSettings();

            applicationSettings.ShowDialog();
        }

        /// <summary>
        /// Releases the designer components before the base Form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
