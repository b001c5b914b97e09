/*
 * Builds the main window. The constructor sets up logging, upgrades settings once, and offers to
 * copy calibration files from an earlier install when the current set is incomplete. It then adds
 * the property panels, stores printer status codes and publishes an IPC remoting object through
 * which another process can ask for snapshots and read the ready status. Three owner-draw handlers
 * paint the printer, camera and auto-layout lists. UpdatePrinters rebuilds the printer list from
 * the stored status codes and enables snapshots only when enough entries come back.
 * UpdateComboboxCameras refills the camera list and reselects the device saved in settings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.IO;
using System.Media;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;
using Size = System.Drawing.Size;
using DradaBex;
using ASControl.Control;

using DSLab;
using SelvaLix;
using SelvaLix.Code;
using SelvaLix.Types;
using SelvaLix.Printers;
using SelvaLix.Printers.GT3;
using SelvaLix.Printers.GTX4;
using SelvaLix.Printers.GTXpro;
using SelvaLix.Printers.GTX6;
using SelvaLix.Printers.GTX6SP;
using DradaBex.Custom;
using AlroNor;
using AccuLineApi.Remoting;
using ASDetectionFeatures.DetectionFeatures;
using ASDetectionFeatures.DetectionFeatures.GTSeries;

using OpenCvSharp;
using OpenCvSharp.Extensions;

using static SelvaLix.Code.Common;
using ComboBox = System.Windows.Forms.ComboBox;
using Label = System.Windows.Forms.Label;
using File = System.IO.File;
using Rectangle = System.Drawing.Rectangle;
using Point = System.Drawing.Point;
using Pen = System.Drawing.Pen;
using Brushes = System.Drawing.Brushes;
using Image = System.Drawing.Image;
using Cursors = System.Windows.Forms.Cursors;

namespace AccuLine
{
    public partial class FormMain : Form
    {
        private Template curTemplate;

        public Guid Category { get; set; }

        /// <summary>
        /// Holds the application name. The constructor sets it to "AccuLine" and uses it for the
        /// window title, the About menu text and the log.
        /// </summary>
        private string GTSeries;

        private System.Drawing.Bitmap snapshotImage = null;
        /// <summary>
        /// Created in the constructor with the chessboard width and height read from the settings.
        /// </summary>
        private GT300AlignmentFeatureSet alignmentMat = null;
        private GTCalibrationInfo gtCalInfo;
        private SelectProperty SelectProperties;
        private MaskProperty MaskProperties;
        /// <summary>
        /// The object published over IPC. Its three events are routed to this form's snapshot
        /// handlers and to GetReadyStatus.
        /// </summary>
        private RemoteTakeSnapshot remObjTakeSnapshot;
        private System.Drawing.PointF overlayPrevCenterPoint;
        private float overlayPrevAngle;
        private SizeF overlayPrevSize;
        private byte previousAlpha;
        /// <summary>
        /// Number of list entries that follow the separator in the auto-layout list.
        /// ComboBoxAutoLayout_DrawItem draws the separator under the item at index Count -
        /// TEMPLATE_MAX - 1. For example, with 7 items that is index 4.
        /// </summary>
        private int TEMPLATE_MAX = 2;
        private List<Template> TemplateList = new List<Template>();
        private bool suppressEvents = false;
        private string optionFolder = GetSettingFolderPath();
        public EditTools currentTool = EditTools.None;
        private bool tookSnapshot = false;
        private GTPrinters gtPrinters = GTPrinters.GetInstance();
        private CameraManager cameraManager = CameraManager.GetInstance();

        public bool isBusy = false;
        /// <summary>
        /// Read by GetReadyStatus and returned as an int to callers that arrive over remoting.
        /// </summary>
        public Status status = Status.IsReady;

        bool ready = false;
        bool calibrated = false;

        /// <summary>
        /// These five fields stay -1 until the constructor stores each printer API's CheckStatus
        /// result. UpdatePrinters passes all five to GTPrinters.GetPrinters.
        /// </summary>
        int checkGT3 = -1;
        int checkGTX4 = -1;
        int checkGTXPro = -1;
        int checkGTX6 = -1;
        int checkGTX6SP = -1;

        bool dragTrackBarTransparency = false;

        private System.ComponentModel.IContainer components = null;

        private MenuStrip MenuStripMain;
        private ToolStripMenuItem ToolStripMenuItemFile;
        private ToolStripMenuItem ToolStripMenuItemEdit;
        private ToolStripMenuItem ToolStripMenuItemSettings;
        private ToolStripMenuItem ToolStripMenuItemSetup;
        private ToolStripMenuItem ToolStripMenuItemHelp;
        private ToolStripMenuItem ToolStripMenuItemAboutAccuLine;
        private ToolStripMenuItem ToolStripMenuItemCalibrateCamera;
        private ComboBox ComboBoxPrinters;
        private ToolStripMenuItem ToolStripMenuItemCameraSettings;
        private System.Windows.Forms.Button ButtonHand;
        private System.Windows.Forms.Button ButtonSelectImage;
        private System.Windows.Forms.Button ButtonMask;
        private System.Windows.Forms.Button ButtonSelect;
        private CustomPanel CustomPanelTop;
        private CustomPanel CustomPanelLeft;
        private GTAlignmentArea GTAlignmentArea;
        private CustomPanel CustomPanelWaiting;
        private Label LabelWaiting;
        private ProgressBar ProgressBarWaiting;
        private ToolStripMenuItem ToolStripMenuItemPrinterSettings;
        private ToolStripMenuItem ToolStripMenuItemPlatenSize;
        private ToolStripMenuItem ToolStripMenuItemPrintWhiteColor;
        private ToolStripMenuItem ToolStripMenuItemSevenByEight;
        private ToolStripMenuItem ToolStripMenuItemTenByTwelve;
        private ToolStripMenuItem ToolStripMenuItemFourteenBySixteen;
        private ToolStripMenuItem ToolStripMenuItemSixteenByEighteen;
        private ToolStripMenuItem ToolStripMenuItemChangeUnit;
        private System.ComponentModel.BackgroundWorker BackgroundWorkerDeviceDetect;
        private CustomPanel CustomPanelProperty;
        private Label VertBorder2;
        private Label VertBorder1;
        private ToolStripMenuItem ToolStripMenuItemInches;
        private ToolStripMenuItem ToolStripMenuItemCentimeters;
        private ToolStripMenuItem ToolStripMenuItemMillimeters;
        private ToolStripMenuItem ToolStripMenuItemUndo;
        private ToolStripMenuItem ToolStripMenuItemRedo;
        private ToolStripMenuItem ToolStripMenuItemCut;
        private ToolStripMenuItem ToolStripMenuItemCopy;
        private ToolStripMenuItem ToolStripMenuItemPaste;
        private ToolStripMenuItem ToolStripMenuItemDelete;
        private ToolStripMenuItem ToolStripMenuItemTransform;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem ContextMenuCut;
        private ToolStripMenuItem ContextMenuCopy;
        private ToolStripMenuItem ContextMenuPaste;
        private ToolStripMenuItem ContextMenuDelete;
        private ToolStripMenuItem ToolStripMenuItemCrop;
        private ToolStripMenuItem ToolStripMenuItemFlipHorizontal;
        private System.Windows.Forms.Timer TimerDriver;
        private BindingSource BindingSourceTransparency;
        private ToolStripMenuItem ToolStripMenuItemResetScaling;
        private ToolStripMenuItem ToolStripMenuItemNew;
        private ToolStripMenuItem ToolStripMenuItemTakeSnapshot;
        private ToolStripMenuItem ToolStripMenuItemSaveSnapshot;
        private ToolStripMenuItem ToolStripMenuItemSelectImage;
        private ToolStripMenuItem ToolStripMenuItemPreview;
        private ToolStripMenuItem ToolStripMenuItemPrint;
        private ToolStripMenuItem ToolStripMenuItemExit;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator1;
        private ToolTip ToolTipTopMenu;
        private System.Windows.Forms.Button ButtonPrinterSettings;
        private RoundedButton ButtonTakeSnapshot;
        private ComboBox ComboBoxCameras;
        private ComboBox ComboBoxAutoLayout;
        private MyNumericUpDown MyNumericUpDownBlackLevel;
        private System.Windows.Forms.Button ButtonCameraSettings;
        private RoundedButton ButtonPrint;
        private MyNumericUpDown MyNumericUpDownExpand;
        private Label LabelZoom;
        private Label LabelPrinter;
        private Label LabelBlackLevel;
        private Label LabelAutoLayout;
        private Label LabelCamera;
        private ToolStripMenuItem ToolStripMenuItemApplicationSettings;
        private ToolStripMenuItem ToolStripMenuItemSixteenByTwentyOne;
        private ToolStripMenuItem ToolStripMenuItemEighteenByTwentyTwo;
        private ToolStripMenuItem ToolStripMenuItemTwentyFourByTwentyFour;

        /// <summary>
        /// withForm false is the path with no window. It skips the Load handler and keeps the form
        /// minimized and off the taskbar.
        /// </summary>
        public FormMain(bool withForm)
        {
            InitializeComponent();

            // The log path must be set before the first LogEvent call so that the start banner
            // reaches the log file.
            SetLogFilePath();
            LogEvent("=====  Application Start  =====");

            GTSeries = "AccuLine";
            this.Text = GTSeries;
            ToolStripMenuItemAboutAccuLine.Text = ToolStripMenuItemAboutAccuLine.Text.Replace("AccuLine", GTSeries);
            LogEvent("Application Name : " + GTSeries);

            // With owner draw on, ComboBoxPrinters_DrawItem paints every entry, including the
            // "Search" icon row, at a fixed height of 18 pixels.
            ComboBoxPrinters.DrawMode = DrawMode.OwnerDrawFixed;
            ComboBoxPrinters.ItemHeight = 18;
            ComboBoxPrinters.DrawItem += ComboBoxPrinters_DrawItem;

            GTAlignmentArea.UndoManager = Globals.MainUndoManager; // MainUndoManager가 제대로 초기화 된 후 설정해 준다.

            // Settings.Upgrade copies user settings from the previous application version. Saving
            // the flag as true means this runs only on the first start after an install.
            if (!Properties.Settings.Default.IsUpgrade)
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.IsUpgrade = true;
                Properties.Settings.Default.Save();
                LogEvent("Settings Upgrade.");
            }

            SelectApp setupApp = new SelectApp();

            // There are four earlier locations. The two AS300 ones are under the machine-wide
            // CommonApplicationData folder. The GT-3 and GTX-4 ones are under the per-user roaming
            // ApplicationData folder.
            string GT300folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Tarvento\\AS300";
            string GT300Xfolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Tarvento\\AS300X";
            string GT3folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Tarvento\\AccuLine for GT-3";
            string GTX4folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Tarvento\\AccuLine for GTX-4";


            // Becomes true if at least one earlier folder holds all three calibration files. Only
            // then can the selection dialog appear.
            bool hasPrevCalData = false;


            // A folder counts only when all three files exist. Each matching folder enables its
            // own choice in the dialog, so any number of choices from zero to four may be enabled.
            if (File.Exists(GT300folder + "\\CB_Matrix.yml") && File.Exists(GT300folder + "\\gtSanpcal.txt") && File.Exists(GT300folder + "\\sanpcal.txt"))
            {
                setupApp.EnabledRbAS300(true);
                hasPrevCalData = true;
            }

            if (File.Exists(GT300Xfolder + "\\CB_Matrix.yml") && File.Exists(GT300Xfolder + "\\gtSanpcal.txt") && File.Exists(GT300Xfolder + "\\sanpcal.txt"))
            {
                setupApp.EnabledRbAS300X(true);
                hasPrevCalData = true;
            }

            if (File.Exists(GT3folder + "\\CB_Matrix.yml") && File.Exists(GT3folder + "\\gtSanpcal.txt") && File.Exists(GT3folder + "\\sanpcal.txt"))
            {
                setupApp.EnabledRbAccuLineGT3(true);
                hasPrevCalData = true;
            }

            if (File.Exists(GTX4folder + "\\CB_Matrix.yml") && File.Exists(GTX4folder + "\\gtSanpcal.txt") && File.Exists(GTX4folder + "\\sanpcal.txt"))
            {
                setupApp.EnabledRbAccuLineGTX4(true);
                hasPrevCalData = true;
            }

            string appSettingsFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Tarvento\\AccuLine";

            string ymlFile = appSettingsFolder + "\\CB_Matrix.yml";
            string gtSnapCalFile = appSettingsFolder + "\\gtSanpcal.txt";
            string snapCalFile = appSettingsFolder + "\\sanpcal.txt";
            string logFile = appSettingsFolder + "\\Logging\\asexc.log";

            IpcServerChannel serverChannel;

            // If the current folder already has all three files, no dialog is shown, even when
            // earlier data exists.
            if (hasPrevCalData && !(File.Exists(ymlFile) && File.Exists(gtSnapCalFile) && File.Exists(snapCalFile)))
            {
                //calibration file이 하나 이상 없으면 지정

                setupApp.ShowDialog();
                // The selection is read before Dispose because the dialog object is not used after
                // that call.
                SelectApp.AppIndex selIndex = setupApp.SelectedApp;
                setupApp.Dispose();
                string selFolder = "";

                // If the result is None, selFolder stays empty. The check below then skips the
                // copy entirely.
                switch (selIndex)
                {
                    case SelectApp.AppIndex.AS300:
                        selFolder = GT300folder;
                        break;
                    case SelectApp.AppIndex.AS300X:
                        selFolder = GT300Xfolder;
                        break;
                    case SelectApp.AppIndex.AccuLineGT3:
                        selFolder = GT3folder;
                        break;
                    case SelectApp.AppIndex.AccuLineGTX4:
                        selFolder = GTX4folder;
                        break;
                }

                if (selIndex != SelectApp.AppIndex.None)
                {
                    var selFile = selFolder + "\\CB_Matrix.yml";

                    // Any exception is logged and the constructor goes on. The YML copy has no
                    // existence check and runs first, so a failure there skips all later copies.
                    // Each copy overwrites the target file.
                    try
                    {
                        var selLogFile = selFolder + "\\Logging\\asexc.log";
                        var selGtSanpcalFile = selFolder + "\\gtSanpcal.txt";
                        var selSanpcalFile = selFolder + "\\sanpcal.txt";

                        //Copy file from GT3 or GTX4, AS300, or AS300X
                        //(the chosen set replaces the files that are there, as one of them is missing)
                        File.Copy(selFile, ymlFile, true);
                        if (File.Exists(selGtSanpcalFile)) File.Copy(selGtSanpcalFile, gtSnapCalFile, true);
                        if (File.Exists(selSanpcalFile)) File.Copy(selSanpcalFile, snapCalFile, true);
                        // The earlier log is saved as old_asexc.log so that the current asexc.log
                        // is not overwritten. If the Logging folder does not exist, this copy
                        // throws into the catch.
                        if (File.Exists(selLogFile)) File.Copy(selLogFile, appSettingsFolder + "\\Logging\\old_asexc.log", true);

                        LogEvent("Calibration file moved.");

                    }
                    catch
                    {
                        LogEvent("Calibration file did not moved.");
                    }

                }
            }

            // Both property panels are added at the same point (1,1) inside CustomPanelProperty,
            // so they sit on top of each other.
            SelectProperties = new SelectProperty();
            SelectProperties.Location = new Point(1, 1);

            MaskProperties = new MaskProperty();
            MaskProperties.Location = new Point(1, 1);

            CustomPanelProperty.Controls.Add(SelectProperties);
            CustomPanelProperty.Controls.Add(MaskProperties);

            // The designer size becomes the minimum, so the window cannot shrink below its initial
            // layout.
            MinimumSize = this.Size;

            // UpdatePrinters passes these codes to GTPrinters.GetPrinters.
            checkGT3 = SelvaLix.Printers.GT3.GTApi.CheckStatus();
            checkGTX4 = SelvaLix.Printers.GTX4.GTApi.CheckStatus();
            checkGTXPro = SelvaLix.Printers.GTXpro.GTApi.CheckStatus();
            checkGTX6 = SelvaLix.Printers.GTX6.GTApi.CheckStatus();
            checkGTX6SP = SelvaLix.Printers.GTX6SP.GTApi.CheckStatus();

            alignmentMat = new GT300AlignmentFeatureSet();     
            alignmentMat.CalibrationChessboardWidth = Properties.Settings.Default.ChessboardWidth;
            alignmentMat.CalibrationChessboardHeight = Properties.Settings.Default.ChessboardHeight;

            // The camera and auto-layout lists use the same fixed-height owner draw as the printer
            // list.
            ComboBoxCameras.DrawMode = DrawMode.OwnerDrawFixed;
            ComboBoxCameras.ItemHeight = 18;
            ComboBoxCameras.DrawItem += ComboBoxCameras_DrawItem;

            ComboBoxAutoLayout.DrawMode = DrawMode.OwnerDrawFixed;
            ComboBoxAutoLayout.ItemHeight = 18;
            ComboBoxAutoLayout.DrawItem += ComboBoxAutoLayout_DrawItem;

            /* Remoting */
            serverChannel = new IpcServerChannel("AccuLineProcess");
            ChannelServices.RegisterChannel(serverChannel, (object)serverChannel is ISecurableChannel);
            remObjTakeSnapshot = new RemoteTakeSnapshot();
            remObjTakeSnapshot.OnTakeSnapshot += OnTakeSnapshotFromApi;
            remObjTakeSnapshot.OnTakeSnapshotWithInfo += OnTakeSnapshotWithInfoFromApi;
            remObjTakeSnapshot.OnAccuLineReady += GetReadyStatus;
            // Publishes the single instance under the object URI "TakeSnapshot" on port
            // "AccuLineProcess". Clients must use both names to reach it, and every call reaches
            // this same object.
            RemotingServices.Marshal(remObjTakeSnapshot, "TakeSnapshot", typeof(RemoteTakeSnapshot));

            // Without its window (the command-line snapshot) the form is still shown, minimized and
            // off the taskbar, so that a snapshot finds it able to take one, as with the window; the
            // caller starts the camera and the calibration itself, without the window's start-up.
            if (!withForm)
            {
                // Without the Load handler, Show still creates the window and its handle, but none
                // of the start-up work in FormMain_Load runs.
                Load -= FormMain_Load;
                ShowInTaskbar = false;
                WindowState = FormWindowState.Minimized;
                Show();
            }
        }

        /// <summary>
        /// Called through OnAccuLineReady by remote clients. It returns the numeric value of the
        /// Status enum, so the caller needs the same enum order to read it.
        /// </summary>
        public int GetReadyStatus()
        {
            return (int)status;
        }

        /// <summary>
        /// When nothing is selected, Index is -1 and the edit area shows cb.Text. The "Search"
        /// entry is drawn as the refresh icon followed by the localized SearchPrinters text.
        /// </summary>
        private void ComboBoxPrinters_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            ComboBox cb = (ComboBox)sender;
            string txt = e.Index > -1 ? cb.Items[e.Index].ToString() : cb.Text;

            Bitmap bimg = Properties.Resources.ic_refresh_small;
            // Centers the icon vertically. For example, a row height of 18 and an icon height of
            // 12 give 9 - 6 = 3 pixels of top padding.
            int padding = e.Bounds.Height / 2 - bimg.Height / 2;

            if (txt == "Search")
            {
                // Brushes.Black is a shared system brush, so this branch does not dispose it. The
                // SolidBrush in the other branch is disposed.
                Brush newBrush = Brushes.Black;

                e.Graphics.DrawImage(bimg, new Rectangle(e.Bounds.X + 3, e.Bounds.Y + padding, bimg.Width, bimg.Height));
                e.Graphics.DrawString(Properties.Resources.SearchPrinters, cb.Font, newBrush, e.Bounds.X + 3 + bimg.Width, e.Bounds.Y);
            }
            else
            {
                Brush newBrush = new SolidBrush(cb.ForeColor);

                e.Graphics.DrawString(txt, cb.Font, newBrush, e.Bounds.X + 3, e.Bounds.Y);
                newBrush.Dispose();
            }
            // The resource getter makes a new bitmap on each call.
            bimg.Dispose();
        }

        /// <summary>
        /// Same layout as the printer list, except the "Search" row shows the localized
        /// SearchCameras text.
        /// </summary>
        private void ComboBoxCameras_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            ComboBox cb = (ComboBox)sender;
            string txt = e.Index > -1 ? cb.Items[e.Index].ToString() : cb.Text;

            Bitmap bimg = Properties.Resources.ic_refresh_small;
            int padding = e.Bounds.Height / 2 - bimg.Height / 2;

            if (txt == "Search")
            {
                Brush newBrush = Brushes.Black;

                e.Graphics.DrawImage(bimg, new Rectangle(e.Bounds.X + 3, e.Bounds.Y + padding, bimg.Width, bimg.Height));
                e.Graphics.DrawString(Properties.Resources.SearchCameras, cb.Font, newBrush, e.Bounds.X + 3 + bimg.Width, e.Bounds.Y);
            }
            else
            {
                Brush newBrush = new SolidBrush(cb.ForeColor);

                e.Graphics.DrawString(txt, cb.Font, newBrush, e.Bounds.X + 3, e.Bounds.Y);
                newBrush.Dispose();
            }
            // The resource getter makes a new bitmap on each call.
            bimg.Dispose();
        }

        private void ComboBoxAutoLayout_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            ComboBox cb = (ComboBox)sender;
            string txt = e.Index > -1 ? cb.Items[e.Index].ToString() : cb.Text;

            // The vertical text offset comes from the form's font size. For example, (18 - 9) / 2
            // - 2 = 2 with integer division. The text itself is drawn in the combo box's font.
            Point xy = new Point(3, (ComboBoxAutoLayout.ItemHeight - (int)this.Font.Size) / 2 - 2);

            // A gray line is drawn under the "create template" entry and under the last item
            // before the final TEMPLATE_MAX entries.
            if (txt == Properties.Resources.ComboBoxTemplateCreate || e.Index == ComboBoxAutoLayout.Items.Count - TEMPLATE_MAX - 1)
            {
                // The line is skipped when the edit area of the closed box is drawn, so it appears
                // only in the open dropdown.
                if ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
                {
                    e.Graphics.DrawLine(Pens.Gray, 0, e.Bounds.Y + e.Bounds.Height - 1, e.Bounds.Width, e.Bounds.Y + e.Bounds.Height - 1);
                }
            }

            Brush newBrush = new SolidBrush(cb.ForeColor);
            e.Graphics.DrawString(txt, cb.Font, newBrush, e.Bounds.X + xy.X, e.Bounds.Y + xy.Y);
            newBrush.Dispose();
        }

        /// <summary>
        /// The list is cleared and rebuilt on every call, so earlier entries and the current
        /// selection are lost.
        /// </summary>
        private void UpdatePrinters()
        {
            List<Printer> printers = GTPrinters.GetPrinters(checkGT3, checkGTX4, checkGTXPro, checkGTX6, checkGTX6SP);
            ComboBoxPrinters.Items.Clear();
            printers.ForEach(p => ComboBoxPrinters.Items.Add(p));

            // A single entry counts as no printer found. In that case error -1003 is logged and
            // snapshots are disabled. Two or more entries enable them.
            if (ComboBoxPrinters.Items.Count > 1)
            {
                SetTakeSnapshotEnabled(true);
            }
            else
            {
                SelvaLix.Code.Common.LogError(-1003, Properties.Resources.ErrPrinterNotFound);
                SetTakeSnapshotEnabled(false);
            }
        }

        private void UpdateComboboxCameras()
        {
            // Category is set before PopulateCameraDevices, which fills ComboBoxCameras.
            Category = new Guid("{860BB310-5D01-11d0-BD3B-00A0C911CE86}");
            PopulateCameraDevices(); //카메라 디바이스를 검색하여 Combox에 추가한다.

            // The current camera is reset to an empty CxFilterInfo before the saved choice is
            // restored.
            CameraManager.SetCurCamera(new CxFilterInfo());

            string prevSelectedDevice = Properties.Settings.Default.CurrentCameraDevice;

            int newIndex = 0;
            // The loop starts at 1 and stops before the last item, so the first and last entries
            // are never cast or compared. If nothing matches, index 0 is selected. If several
            // entries match, the last one wins.
            for (int ix = 1; ix < ComboBoxCameras.Items.Count - 1; ix++)
            {
                if (((CxFilterInfo)ComboBoxCameras.Items[ix]).MonikerString == prevSelectedDevice)
                {
                    newIndex = ix;
                }
            }
            ComboBoxCameras.SelectedIndex = newIndex;
        }
    }
}
