/*
 * A page in the calibration sequence that lets the user pick a camera from a combo box, shows its
 * live feed with a green crosshair, and moves to the neighbouring pages through Back and Next. The
 * combo list always holds a blank entry at index 0, the detected devices after it, and a "Search"
 * entry last, and every selection loop relies on that layout. While the page is visible it
 * subscribes to the camera manager's frame event: each frame is cloned, handed to the UI thread,
 * stored in cameraFrame and drawn by the picture box's Paint handler. Hiding the page unsubscribes
 * and saves the chosen device, which is kept in Settings.Default.CurrentCameraDevice.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using SelvaLix.Code;
using AccuLine.Properties;
using System.Collections.Generic;
using DSLab;
using AlroNor;
using SelvaLix.Printers;

namespace AccuLine.Calibration
{
    /// <summary>
    ///  Camera Setup Interface
    /// </summary>
    public class CameraSetup : UserControl
    {
        public Guid Category { get; set; } // Set Filter Category By Calibration

        /// <summary>
        /// Shared camera manager instance, used for the frame event and for starting and stopping
        /// the camera; the device list and current camera are reached through static CameraManager
        /// calls.
        /// </summary>
        private CameraManager cameraManager = CameraManager.GetInstance();
        /// <summary>
        /// Latest frame, owned by this control; it is replaced and the old one disposed only in
        /// SetFrame, and null makes Paint draw nothing.
        /// </summary>
        private Bitmap cameraFrame = null;
        private PictureBox PictureBoxCapture;
        private Label LabelDescription;
        private Button ButtonNext;
        private Button ButtonBack;
        private Label LabelPage;
        private Label LabelSelectCamera;
        private Label LabelTitle;
        private Label LabelCamera;
        private Label LabelToCameraSetting;
        private Panel PanelDescription;
        private ComboBox ComboBoxCameras;

        /// <summary>
        /// Lets SetFrame be queued through BeginInvoke with the frame as its argument.
        /// </summary>
        private delegate void SetFrameCallback(Bitmap bmp);

        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public CameraSetup()
        {
            InitializeComponent();
            this.Category = new Guid("{860BB310-5D01-11d0-BD3B-00A0C911CE86}");
            this.PopulateCameraDevices();

            // Owner drawing lets ComboBoxCameras_DrawItem render the "Search" entry with an icon;
            // every row is a fixed 18 pixels high.
            ComboBoxCameras.DrawMode = DrawMode.OwnerDrawFixed;
            ComboBoxCameras.ItemHeight = 18;
            ComboBoxCameras.DrawItem += new DrawItemEventHandler(ComboBoxCameras_DrawItem);
        }


      /// <summary>
      /// Rebuilds the list in a fixed layout; with two cameras A and B the items are [blank, A, B,
      /// Search], so real devices sit at indexes 1 to Count - 2.
      /// </summary>
      public void PopulateCameraDevices()
        {
            this.ComboBoxCameras.Items.Clear();
            CxFilterInfo item0 = new CxFilterInfo();
            // The blank entry at index 0 means "no camera"; the selection handler stops the camera
            // when it is chosen.
            item0.Name = "";
            this.ComboBoxCameras.Items.Add(item0);

            List<CxFilterInfo> cameraList = CameraManager.GetCameras();
            foreach (CxFilterInfo filter in cameraList)
            {
                this.ComboBoxCameras.Items.Add(filter);
            }

            CxFilterInfo item1 = new CxFilterInfo();
            // The "Search" name is matched as a string in the selection handler and in DrawItem,
            // which shows Resources.SearchCameras in its place.
            item1.Name = "Search";
            this.ComboBoxCameras.Items.Add(item1);
        }        


        private void CameraSetup_Load(object sender, EventArgs e)
        {
        }

        #endregion


        #region Camera Control

        /// <summary>
        /// Must run on the UI thread, like Paint; the previous frame is disposed before the new one
        /// is stored, and passing null clears the view.
        /// </summary>
        private void SetFrame(System.Drawing.Bitmap bmp)
        {
            if (cameraFrame != null)
            {
                cameraFrame.Dispose();
            }
            cameraFrame = bmp;
        }


        /// <summary>
        /// New Frame Event for Camera
        /// </summary>
        /// <param name="sender">Camera Instance</param>
        public void CameraSetup_GetNewFrame(object sender, GetNewFrameEventArgs e)
        {
            // The clone is marshalled to the UI thread. SetFrame, which disposes the previous
            // bitmap, therefore runs on the same thread as Paint and cannot free a frame in the
            // middle of drawing it; the repaint is queued after it, so it shows the new frame.
            SetFrameCallback call = new SetFrameCallback(SetFrame);
            this.BeginInvoke(call, new object[] { e.Frame.Clone() });

            this.BeginInvoke(new MethodInvoker(PictureBoxCapture.Invalidate));
        }

        #endregion


        #region Handlers

        /// <summary>
        /// New Event for Back Button
        /// </summary>
        private void ButtonBack_Click(object sender, EventArgs e)
        {
            // Show Printer Setup Panel
            PrinterCalibration.setupCtrl.Visible = false;
            // Setting Visible to false raises VisibleChanged, which stops frame delivery to this
            // page and saves settings before the print page is shown.
            PrinterCalibration.setupCtrl.Enabled = false;
            PrinterCalibration.printCtrl.Visible = true;
            PrinterCalibration.printCtrl.Enabled = true;
        }


        /// <summary>
        /// New Event for Next Button
        /// </summary>
        private void ButtonNext_Click(object sender, EventArgs e)
        {
            // Same hand-off as Back, but to the next page held in PrinterCalibration.forcusCtrl.
            PrinterCalibration.setupCtrl.Visible = false;
            PrinterCalibration.setupCtrl.Enabled = false;
            PrinterCalibration.forcusCtrl.Visible = true;
            PrinterCalibration.forcusCtrl.Enabled = true;
        }

        
        /// <summary>
        /// Event Handler by Click Camera Setting
        /// </summary>
        private void LabelToCameraSetting_Click(object sender, EventArgs e)
        {
            // The settings dialog gets live frames only while it is open: its handler is added
            // before ShowDialog and removed after it returns.
            CameraSettings frmSetting = new CameraSettings();
            cameraManager.GetNewFrame += new GetNewFrameEventHandler(frmSetting.CameraSettings_GetNewFrame);  // Setting Event for Camera Frame Setting
            DialogResult ret = frmSetting.ShowDialog();
            if (ret == DialogResult.OK) // If user clicked OK
            {
                // OK applies the dialog's settings; any other result tries to start the camera
                // from saved settings and reports error -3005 if a camera was found but could not
                // be initialized.
                cameraManager.RefreshCameraSettings();
            }
            else
            {
                cameraManager.TryToStartCameraFromSettings(); // Start Camera
                if (cameraManager.CameraFound && !cameraManager.CameraInitialized) // If Camera found but not initialized
                {
                    Common.LogError(-3005, Resources.ErrInitCamera);
                    MessageBox.Show(Resources.ErrInitCamera + "(-3005)", Resources.ErrTitleInitCamera, MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
            }
            // A new delegate removes the earlier one because delegates compare equal by target and
            // method.
            cameraManager.GetNewFrame -= new GetNewFrameEventHandler(frmSetting.CameraSettings_GetNewFrame);  // Deactivate Event for Camera Frame Setting
            frmSetting.Dispose();

            // The list is rebuilt so devices changed in the dialog appear, then the saved device
            // is reselected.
            this.ComboBoxCameras.Items.Clear();
            this.PopulateCameraDevices();

            ShowCurrentCamera();
        }


        /// <summary>
        /// Show Current Camera Name in Combobox
        /// </summary>
        private void ShowCurrentCamera()
        {
            // Scans only the device entries, 1 to Count - 2, and selects the last one whose
            // moniker matches the saved key, or the blank entry if none does; a changed
            // SelectedIndex raises SelectedIndexChanged, which starts or stops the camera.
            string curKey = Settings.Default.CurrentCameraDevice;
            int id = 0;
            for (int i = 1; i < this.ComboBoxCameras.Items.Count - 1; i++)
            {
                CxFilterInfo info = (CxFilterInfo)this.ComboBoxCameras.Items[i];
                if (info.MonikerString == curKey)
                {
                    id = i;
                }
            }

            ComboBoxCameras.SelectedIndex = id;
        }


        /// <summary>
        /// VisibleChanged Event for CameraSetup Panel
        /// </summary>
        private void CameraSetup_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible) // If this page(CameraSetup) is visible
            {
                this.ComboBoxCameras.Items.Clear();
                this.PopulateCameraDevices();
                ShowCurrentCamera();

                // The current camera is set before subscribing, so the first frames belong to the
                // selected device.
                CameraManager.SetCurCamera((CxFilterInfo)(ComboBoxCameras.SelectedItem)); // Set Current Camera Object

                // Paired with the removal in the else branch; each show adds one handler and each
                // hide removes one.
                cameraManager.GetNewFrame += new GetNewFrameEventHandler(CameraSetup_GetNewFrame); // Start receiving frames
                Common.LogEvent("Start to get frame");

                // Centres the "select a camera" label over the picture box: a 640x480 box at
                // (20,100) and a 200x30 label give (220,225), then (240,325) after adding the box
                // location.
                Point pt = new Point((PictureBoxCapture.Width / 2) - (LabelSelectCamera.Width / 2),
                    (PictureBoxCapture.Height / 2) - (LabelSelectCamera.Height / 2));
                pt.X += PictureBoxCapture.Location.X;
                pt.Y += PictureBoxCapture.Location.Y;

                LabelSelectCamera.Location = pt;
            }
            else
            {
                cameraManager.GetNewFrame -= new GetNewFrameEventHandler(CameraSetup_GetNewFrame);  // Stop receiving frames
                // Persists the chosen device when the user leaves the page.
                Settings.Default.Save();
                Common.LogEvent("Finish to get frame");
            }
        }


        /// <summary>
        /// Paint Event for CameraView
        /// </summary>
        private void PictureBoxCapture_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                if (cameraFrame != null) // If camera was loaded
                {
                    // The crosshair is a 300x300 box centred on the frame, in frame pixels: for a
                    // 640x480 frame the centre is (320,240), x spans 170 to 470 and y spans 90 to
                    // 390.
                    Size rectSize = new Size(300, 300);
                    Size frameCenter = new Size(cameraFrame.Width / 2, cameraFrame.Height / 2);
                    int lineX = frameCenter.Width - rectSize.Width / 2;
                    int rightLineX = frameCenter.Width + rectSize.Width / 2;
                    int upLineY = frameCenter.Height - rectSize.Height / 2;
                    int downLineY = frameCenter.Height + rectSize.Height / 2;

                    // A landscape frame is scaled to the box height, a portrait one to its width;
                    // a 640x480 frame in a 400x300 box gives k = 0.625 and a scaled width of 400.
                    float k;                    
                    if (cameraFrame.Width > cameraFrame.Height)
                    {
                        k = (float)PictureBoxCapture.Height / cameraFrame.Height;
                    }
                    else
                    {
                        k = (float)PictureBoxCapture.Width / cameraFrame.Width;
                    }
                    // Half the overflow of the scaled width: in a 300x300 box the scaled width 400
                    // gives 50, so the image shifts left by 50 and is centre-cropped; in a 500x300
                    // box it gives -50, centring the image.
                    int nOffset = (int)((cameraFrame.Width * k - PictureBoxCapture.Width) / 2f);  // Scale Offset 

                    e.Graphics.DrawImage(cameraFrame, new RectangleF(-nOffset, 0, cameraFrame.Width * k, cameraFrame.Height * k));  // Draw Camera Image
                    // The line endpoints use the same k and offset, so the crosshair stays on the
                    // frame centre: with k = 0.625 and offset 0 the vertical line is at x = 200,
                    // from y = 56.25 to 243.75.
                    e.Graphics.DrawLine(Pens.Green, new PointF(frameCenter.Width * k - nOffset, upLineY * k), new PointF(frameCenter.Width * k - nOffset, downLineY * k));  // Draw Crosshair
                    e.Graphics.DrawLine(Pens.Green, new PointF(lineX * k - nOffset, frameCenter.Height * k), new PointF(rightLineX * k - nOffset, frameCenter.Height * k));
                }
            }
            catch (Exception ex)
            {
                // Any failure while painting is logged as -5000, reported, and ends the
                // application.
                Common.LogError(-5000, ex);
                MessageBox.Show(Resources.ForceExit + "(-5000)");
                // force closing
                Application.Exit();
            }

        }

        #endregion

        /// <summary>
        /// New Event for Combobox SelectionChanged
        /// </summary>
        private void ComboBoxCameras_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The blank entry stops the camera, clears the frame, repaints at once with Refresh,
            // disables Next and clears the saved device.
            if (this.ComboBoxCameras.SelectedIndex == 0)
            {
                this.LabelSelectCamera.Visible = true;
                this.ButtonNext.Enabled = false;

                cameraManager.StopCamera();
                SetFrame(null);
                PictureBoxCapture.Refresh();

                Settings.Default.CurrentCameraDevice = "";
            }
            else if(this.ComboBoxCameras.SelectedItem.ToString() == "Search")
            {
                // Rebuilding clears the selection to -1, so the loop reselects the current camera
                // by moniker; each assignment re-enters this handler with the chosen index.
                PopulateCameraDevices();

                for (int i = 1; i < this.ComboBoxCameras.Items.Count - 1; i++)
                {
                    CxFilterInfo info = (CxFilterInfo)this.ComboBoxCameras.Items[i];
                    if(info.MonikerString == CameraManager.GetCurCamera().MonikerString)
                    {
                        this.ComboBoxCameras.SelectedIndex = i;
                        break;
                    }
                }
                
                // No match leaves the index at -1; falling back to 0 re-enters the blank-entry
                // branch and stops the camera.
                if( this.ComboBoxCameras.SelectedIndex < 0 )
                {
                    this.ComboBoxCameras.SelectedIndex = 0;
                }

                // Reopens the list so the user can pick from the refreshed devices.
                this.ComboBoxCameras.DroppedDown = true;
            }
            else
            {
                this.LabelSelectCamera.Visible = false;
                this.ButtonNext.Enabled = true;

                CxFilterInfo info = (CxFilterInfo)this.ComboBoxCameras.SelectedItem;
                // support camera check
                if (info.MonikerString != "" && !GTPrinters.GetGTManager().CheckSupportCamera(info.MonikerString))
                {
                    // init select index
                    System.Windows.Forms.MessageBox.Show(Resources.WarChangeCameraInCal);

                    // After the warning the selection reverts to the current camera if the printer
                    // manager supports it, otherwise to the blank entry; either assignment
                    // re-enters this handler.
                    if(GTPrinters.GetGTManager().CheckSupportCamera(CameraManager.GetCurCamera().MonikerString))
                    {
                        for (int i = 1; i < this.ComboBoxCameras.Items.Count - 1; i++)
                        {
                            CxFilterInfo tempInfo = (CxFilterInfo)this.ComboBoxCameras.Items[i];
                            if (tempInfo.MonikerString == CameraManager.GetCurCamera().MonikerString)
                            {
                                this.ComboBoxCameras.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        this.ComboBoxCameras.SelectedIndex = 0;
                    }
                    
                }
                else
                {
                    // select camera code
                    if (Settings.Default.CurrentCameraDevice != info.MonikerString)
                    {
                        // Runs only when the moniker differs from the saved one, so picking the
                        // same device again does not restart it.
                        Settings.Default.CurrentCameraDevice = info.MonikerString;
                        cameraManager.SelectCameraStart(info);
                        cameraManager.CheckUSB20();

                    }
                }
            }

            // Runs after every branch, including after nested re-entries, and can store the blank
            // entry as the current camera.
            CameraManager.SetCurCamera((CxFilterInfo)(ComboBoxCameras.SelectedItem)); // Set Current Camera Object
            Settings.Default.Save();
        }


        /// <summary>
        /// Arrow keys are marked handled so they cannot step the selection through entries, each of
        /// which would run the selection handler.
        /// </summary>
        private void ComboBoxCameras_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up ||
                e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
                    e.Handled = true;
        }

        private void ComboBoxCameras_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            ComboBox cmb = (ComboBox)sender;
            // Index -1 means no item is being drawn, so the combo's own text is used.
            string displayText = (e.Index > -1) ?
            cmb.Items[e.Index].ToString() :
            cmb.Text;

            Bitmap bmp = Resources.ic_refresh_small;
            // Centres the icon vertically in the row: an 18-pixel row and a 16-pixel icon give a
            // top offset of 1.
            int bmpTop = e.Bounds.Height / 2 - bmp.Height/2;

            if (displayText == "Search")
            {
                Brush myBrush2 = Brushes.Black;
                e.Graphics.DrawImage(bmp, new Rectangle(e.Bounds.X + 3, e.Bounds.Y + bmpTop, bmp.Width, bmp.Height));

                // The label is drawn just right of the icon.
                e.Graphics.DrawString(Resources.SearchCameras, cmb.Font, myBrush2, e.Bounds.X + 3 + bmp.Width, e.Bounds.Y);

            }
            else
            {
                // The brush made here is disposed after use; the shared Brushes.Black in the other
                // branch is not.
                Brush myBrush = new SolidBrush(cmb.ForeColor);
                e.Graphics.DrawString(displayText, cmb.Font, myBrush, e.Bounds.X + 3, e.Bounds.Y);
                myBrush.Dispose();
            }
            // The resource getter makes a new bitmap on each call.
            bmp.Dispose();
       }

        #region Code Generated by Windows Form Designer

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraSetup));
            this.PanelDescription = new System.Windows.Forms.Panel();
            this.LabelDescription = new System.Windows.Forms.Label();
            this.LabelTitle = new System.Windows.Forms.Label();
            this.LabelCamera = new System.Windows.Forms.Label();
            this.ComboBoxCameras = new System.Windows.Forms.ComboBox();
            this.PictureBoxCapture = new System.Windows.Forms.PictureBox();
            this.ButtonNext = new System.Windows.Forms.Button();
            this.ButtonBack = new System.Windows.Forms.Button();
            this.LabelPage = new System.Windows.Forms.Label();
            this.LabelToCameraSetting = new System.Windows.Forms.Label();
            this.LabelSelectCamera = new System.Windows.Forms.Label();
            this.PanelDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxCapture)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelDescription
            // 
            this.PanelDescription.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PanelDescription.Controls.Add(this.LabelDescription);
            this.PanelDescription.Controls.Add(this.LabelTitle);
            resources.ApplyResources(this.PanelDescription, "PanelDescription");
            this.PanelDescription.Name = "PanelDescription";
            // 
            // LabelDescription
            // 
            resources.ApplyResources(this.LabelDescription, "LabelDescription");
            this.LabelDescription.Name = "LabelDescription";
            // 
            // LabelTitle
            // 
            resources.ApplyResources(this.LabelTitle, "LabelTitle");
            this.LabelTitle.Name = "LabelTitle";
            // 
            // LabelCamera
            // 
            resources.ApplyResources(this.LabelCamera, "LabelCamera");
            this.LabelCamera.Name = "LabelCamera";
            // 
            // ComboBoxCameras
            // 
            this.ComboBoxCameras.DisplayMember = "Name";
            this.ComboBoxCameras.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ComboBoxCameras, "ComboBoxCameras");
            this.ComboBoxCameras.FormattingEnabled = true;
            this.ComboBoxCameras.Name = "ComboBoxCameras";
            this.ComboBoxCameras.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCameras_SelectedIndexChanged);
            this.ComboBoxCameras.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ComboBoxCameras_KeyDown);
            // 
            // PictureBoxCapture
            // 
            this.PictureBoxCapture.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.PictureBoxCapture, "PictureBoxCapture");
            this.PictureBoxCapture.Name = "PictureBoxCapture";
            this.PictureBoxCapture.TabStop = false;
            this.PictureBoxCapture.Paint += new System.Windows.Forms.PaintEventHandler(this.PictureBoxCapture_Paint);
            // 
            // ButtonNext
            // 
            this.ButtonNext.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.ButtonNext, "ButtonNext");
            this.ButtonNext.Name = "ButtonNext";
            this.ButtonNext.UseVisualStyleBackColor = true;
            this.ButtonNext.Click += new System.EventHandler(this.ButtonNext_Click);
            // 
            // ButtonBack
            // 
            this.ButtonBack.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.ButtonBack, "ButtonBack");
            this.ButtonBack.Name = "ButtonBack";
            this.ButtonBack.UseVisualStyleBackColor = true;
            this.ButtonBack.Click += new System.EventHandler(this.ButtonBack_Click);
            // 
            // LabelPage
            // 
            resources.ApplyResources(this.LabelPage, "LabelPage");
            this.LabelPage.Name = "LabelPage";
            // 
            // LabelToCameraSetting
            // 
            resources.ApplyResources(this.LabelToCameraSetting, "LabelToCameraSetting");
            this.LabelToCameraSetting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LabelToCameraSetting.ForeColor = System.Drawing.Color.Blue;
            this.LabelToCameraSetting.Name = "LabelToCameraSetting";
            this.LabelToCameraSetting.Click += new System.EventHandler(this.LabelToCameraSetting_Click);
            // 
            // LabelSelectCamera
            // 
            resources.ApplyResources(this.LabelSelectCamera, "LabelSelectCamera");
            this.LabelSelectCamera.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.LabelSelectCamera.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.LabelSelectCamera.Name = "LabelSelectCamera";
            // 
            // CameraSetup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LabelSelectCamera);
            this.Controls.Add(this.LabelToCameraSetting);
            this.Controls.Add(this.LabelPage);
            this.Controls.Add(this.ButtonBack);
            this.Controls.Add(this.ButtonNext);
            this.Controls.Add(this.PictureBoxCapture);
            this.Controls.Add(this.ComboBoxCameras);
            this.Controls.Add(this.LabelCamera);
            this.Controls.Add(this.PanelDescription);
            this.Name = "CameraSetup";
            this.Load += new System.EventHandler(this.CameraSetup_Load);
            this.VisibleChanged += new System.EventHandler(this.CameraSetup_VisibleChanged);
            this.PanelDescription.ResumeLayout(false);
            this.PanelDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxCapture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
