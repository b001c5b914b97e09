/*
 * Hosts the four printer calibration wizard steps in one fixed-size window. On load it creates
 * each step and adds all of them, with only the print step left visible and enabled. The steps are
 * published in static fields so that any step can hide itself and show the next one. The
 * calibration result properties forward to the calibrating step, so they work only after Load has
 * run. Closing the form cancels calibration and detaches each step's handlers from the shared
 * camera manager.
 */
using System;
using System.Windows.Forms;
using SelvaLix.Code;
using static SelvaLix.Code.Common;
using SelvaLix.Printers;
using ASDetectionFeatures.DetectionFeatures.GTSeries;
using SelvaLix.Types;
using static AccuLine.Properties.Resources;

namespace AccuLine.Calibration
{
    public partial class PrinterCalibration : Form
    {
        #region Fields

        private CameraManager cameraManager = CameraManager.GetInstance();
        private GTPrinters gtPrinters = GTPrinters.GetInstance();
        private GT300AlignmentFeatureSet alignmentFeatureSet;

        /// <summary>
        /// Static so that step controls, such as Forcusing's Back/Next buttons, can switch between
        /// steps without a reference to this form.
        /// </summary>
        public static CalibrationPrint printCtrl;
        public static CameraSetup setupCtrl;
        public static Forcusing forcusCtrl;
        public static Calibrating calibratingCtrl;

        #endregion

        #region Properties

        public CalibrationInfo CalibrationResult
        {
            get { return calibratingCtrl.CalibrationResult; }
            set { calibratingCtrl.CalibrationResult = value; }
        }
        public GTCalibrationInfo GTCalibrationResult
        {
            get { return calibratingCtrl.GTCalibrationResult; }
            set { calibratingCtrl.GTCalibrationResult = value; }
        }

        public bool Completed { get { return calibratingCtrl.Completed; } }

        #endregion

        #region Constructors

        public PrinterCalibration(GT300AlignmentFeatureSet alignmentFeatureSet)
        {
            InitializeComponent();
            this.alignmentFeatureSet = alignmentFeatureSet;
        }

        private void PrinterCalibration_Load(object sender, EventArgs e)
        {
            printCtrl = new CalibrationPrint();
            setupCtrl = new CameraSetup();
            setupCtrl.Visible = false;
            setupCtrl.Enabled = false;
            forcusCtrl = new Forcusing();
            forcusCtrl.Visible = false;
            forcusCtrl.Enabled = false;
            calibratingCtrl = new Calibrating(alignmentFeatureSet);
            calibratingCtrl.Visible = false;
            calibratingCtrl.Enabled = false;

            this.Controls.Add(printCtrl);
            this.Controls.Add(setupCtrl);
            this.Controls.Add(forcusCtrl);
            this.Controls.Add(calibratingCtrl);

            // Brings this form to the front whenever the print step raises CalFormToTop.
            printCtrl.CalFormToTop += ActiveThisForm;
        }

        private void PrinterCalibration_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The camera manager is a singleton that outlives this form, so every handler the
            // steps attached is removed here.
            calibratingCtrl.Cancelled = true;
            cameraManager.GetNewFrame -= new AlroNor.GetNewFrameEventHandler(setupCtrl.CameraSetup_GetNewFrame);
            cameraManager.GetNewFrame -= new AlroNor.GetNewFrameEventHandler(forcusCtrl.Focusing_GetNewFrame);
            cameraManager.GetSnapshot -= new AlroNor.GetNewFrameEventHandler(calibratingCtrl.cameraManager_SnapshotFrame);
            cameraManager.VideoSourceError -= new AlroNor.VideoSourceErrorEventHandler(calibratingCtrl.cameraManager_VideoSourceError);
        }

        private void ActiveThisForm()
        {
            Activate();
        }

        #endregion
    }
}
