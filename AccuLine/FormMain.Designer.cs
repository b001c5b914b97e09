namespace AccuLine {
    partial class FormMain {
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.MenuStripMain = new System.Windows.Forms.MenuStrip();
            this.ToolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemNew = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTakeSnapshot = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSaveSnapshot = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemSelectImage = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTransform = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCrop = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemFlipHorizontal = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemResetScaling = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCameraSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPrinterSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPlatenSize = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSevenByEight = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTenByTwelve = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemFourteenBySixteen = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSixteenByEighteen = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSixteenByTwentyOne = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemEighteenByTwentyTwo = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTwentyFourByTwentyFour = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPrintWhiteColor = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemChangeUnit = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemInches = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCentimeters = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemMillimeters = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemApplicationSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCalibrateCamera = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAboutAccuLine = new System.Windows.Forms.ToolStripMenuItem();
            this.BackgroundWorkerDeviceDetect = new System.ComponentModel.BackgroundWorker();
            this.ButtonMask = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ContextMenuCut = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.ButtonSelectImage = new System.Windows.Forms.Button();
            this.ButtonHand = new System.Windows.Forms.Button();
            this.TimerDriver = new System.Windows.Forms.Timer(this.components);
            this.ButtonSelect = new System.Windows.Forms.Button();
            this.ToolTipTopMenu = new System.Windows.Forms.ToolTip(this.components);
            this.ComboBoxPrinters = new System.Windows.Forms.ComboBox();
            this.ButtonPrint = new DradaBex.Custom.RoundedButton();
            this.ButtonTakeSnapshot = new DradaBex.Custom.RoundedButton();
            this.CustomPanelWaiting = new DradaBex.Custom.CustomPanel();
            this.LabelWaiting = new System.Windows.Forms.Label();
            this.ProgressBarWaiting = new System.Windows.Forms.ProgressBar();
            this.CustomPanelProperty = new DradaBex.Custom.CustomPanel();
            this.CustomPanelTop = new DradaBex.Custom.CustomPanel();
            this.LabelZoom = new System.Windows.Forms.Label();
            this.LabelPrinter = new System.Windows.Forms.Label();
            this.LabelBlackLevel = new System.Windows.Forms.Label();
            this.LabelAutoLayout = new System.Windows.Forms.Label();
            this.LabelCamera = new System.Windows.Forms.Label();
            this.MyNumericUpDownExpand = new ASControl.Control.MyNumericUpDown();
            this.ButtonCameraSettings = new System.Windows.Forms.Button();
            this.MyNumericUpDownBlackLevel = new ASControl.Control.MyNumericUpDown();
            this.ComboBoxAutoLayout = new System.Windows.Forms.ComboBox();
            this.ComboBoxCameras = new System.Windows.Forms.ComboBox();
            this.ButtonPrinterSettings = new System.Windows.Forms.Button();
            this.VertBorder2 = new System.Windows.Forms.Label();
            this.VertBorder1 = new System.Windows.Forms.Label();
            this.CustomPanelLeft = new DradaBex.Custom.CustomPanel();
            this.GTAlignmentArea = new DradaBex.GTAlignmentArea();
            this.BindingSourceTransparency = new System.Windows.Forms.BindingSource(this.components);
            this.MenuStripMain.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.CustomPanelWaiting.SuspendLayout();
            this.CustomPanelTop.SuspendLayout();
            this.CustomPanelLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BindingSourceTransparency)).BeginInit();
            this.SuspendLayout();
            // 
            // MenuStripMain
            // 
            this.MenuStripMain.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.MenuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemFile,
            this.ToolStripMenuItemEdit,
            this.ToolStripMenuItemSettings,
            this.ToolStripMenuItemSetup,
            this.ToolStripMenuItemHelp});
            resources.ApplyResources(this.MenuStripMain, "MenuStripMain");
            this.MenuStripMain.Name = "MenuStripMain";
            // 
            // ToolStripMenuItemFile
            // 
            this.ToolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemNew,
            this.ToolStripMenuItemTakeSnapshot,
            this.ToolStripMenuItemSaveSnapshot,
            this.toolStripSeparator2,
            this.ToolStripMenuItemSelectImage,
            this.ToolStripMenuItemPreview,
            this.ToolStripMenuItemPrint,
            this.toolStripSeparator1,
            this.ToolStripMenuItemExit});
            resources.ApplyResources(this.ToolStripMenuItemFile, "ToolStripMenuItemFile");
            this.ToolStripMenuItemFile.Name = "ToolStripMenuItemFile";
            // 
            // ToolStripMenuItemNew
            // 
            this.ToolStripMenuItemNew.Name = "ToolStripMenuItemNew";
            resources.ApplyResources(this.ToolStripMenuItemNew, "ToolStripMenuItemNew");
            this.ToolStripMenuItemNew.Click += new System.EventHandler(this.ToolStripMenuItemNew_Click);
            // 
            // ToolStripMenuItemTakeSnapshot
            // 
            this.ToolStripMenuItemTakeSnapshot.Name = "ToolStripMenuItemTakeSnapshot";
            resources.ApplyResources(this.ToolStripMenuItemTakeSnapshot, "ToolStripMenuItemTakeSnapshot");
            this.ToolStripMenuItemTakeSnapshot.Click += new System.EventHandler(this.ButtonTakeSnapshot_Click);
            // 
            // ToolStripMenuItemSaveSnapshot
            // 
            this.ToolStripMenuItemSaveSnapshot.Name = "ToolStripMenuItemSaveSnapshot";
            resources.ApplyResources(this.ToolStripMenuItemSaveSnapshot, "ToolStripMenuItemSaveSnapshot");
            this.ToolStripMenuItemSaveSnapshot.Click += new System.EventHandler(this.ToolStripMenuItemSaveSnapshot_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // ToolStripMenuItemSelectImage
            // 
            this.ToolStripMenuItemSelectImage.Name = "ToolStripMenuItemSelectImage";
            resources.ApplyResources(this.ToolStripMenuItemSelectImage, "ToolStripMenuItemSelectImage");
            this.ToolStripMenuItemSelectImage.Click += new System.EventHandler(this.ButtonSelectImage_Click);
            // 
            // ToolStripMenuItemPreview
            // 
            this.ToolStripMenuItemPreview.Name = "ToolStripMenuItemPreview";
            resources.ApplyResources(this.ToolStripMenuItemPreview, "ToolStripMenuItemPreview");
            this.ToolStripMenuItemPreview.Click += new System.EventHandler(this.ButtonPreview_Click);
            // 
            // ToolStripMenuItemPrint
            // 
            this.ToolStripMenuItemPrint.Name = "ToolStripMenuItemPrint";
            resources.ApplyResources(this.ToolStripMenuItemPrint, "ToolStripMenuItemPrint");
            this.ToolStripMenuItemPrint.Click += new System.EventHandler(this.ButtonPrint_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // ToolStripMenuItemExit
            // 
            this.ToolStripMenuItemExit.Name = "ToolStripMenuItemExit";
            resources.ApplyResources(this.ToolStripMenuItemExit, "ToolStripMenuItemExit");
            this.ToolStripMenuItemExit.Click += new System.EventHandler(this.ToolStripMenuItemExit_Click);
            // 
            // ToolStripMenuItemEdit
            // 
            this.ToolStripMenuItemEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemUndo,
            this.ToolStripMenuItemRedo,
            this.ToolStripMenuItemCut,
            this.ToolStripMenuItemCopy,
            this.ToolStripMenuItemPaste,
            this.ToolStripMenuItemDelete,
            this.ToolStripMenuItemTransform});
            resources.ApplyResources(this.ToolStripMenuItemEdit, "ToolStripMenuItemEdit");
            this.ToolStripMenuItemEdit.Name = "ToolStripMenuItemEdit";
            // 
            // ToolStripMenuItemUndo
            // 
            this.ToolStripMenuItemUndo.Name = "ToolStripMenuItemUndo";
            resources.ApplyResources(this.ToolStripMenuItemUndo, "ToolStripMenuItemUndo");
            this.ToolStripMenuItemUndo.Click += new System.EventHandler(this.ToolStripMenuItemUndo_Click);
            // 
            // ToolStripMenuItemRedo
            // 
            this.ToolStripMenuItemRedo.Name = "ToolStripMenuItemRedo";
            resources.ApplyResources(this.ToolStripMenuItemRedo, "ToolStripMenuItemRedo");
            this.ToolStripMenuItemRedo.Click += new System.EventHandler(this.ToolStripMenuItemRedo_Click);
            // 
            // ToolStripMenuItemCut
            // 
            this.ToolStripMenuItemCut.Name = "ToolStripMenuItemCut";
            resources.ApplyResources(this.ToolStripMenuItemCut, "ToolStripMenuItemCut");
            this.ToolStripMenuItemCut.Click += new System.EventHandler(this.ToolStripMenuItemCut_Click);
            // 
            // ToolStripMenuItemCopy
            // 
            this.ToolStripMenuItemCopy.Name = "ToolStripMenuItemCopy";
            resources.ApplyResources(this.ToolStripMenuItemCopy, "ToolStripMenuItemCopy");
            this.ToolStripMenuItemCopy.Click += new System.EventHandler(this.ToolStripMenuItemCopy_Click);
            // 
            // ToolStripMenuItemPaste
            // 
            this.ToolStripMenuItemPaste.Name = "ToolStripMenuItemPaste";
            resources.ApplyResources(this.ToolStripMenuItemPaste, "ToolStripMenuItemPaste");
            this.ToolStripMenuItemPaste.Click += new System.EventHandler(this.ToolStripMenuItemPaste_Click);
            // 
            // ToolStripMenuItemDelete
            // 
            this.ToolStripMenuItemDelete.Name = "ToolStripMenuItemDelete";
            resources.ApplyResources(this.ToolStripMenuItemDelete, "ToolStripMenuItemDelete");
            this.ToolStripMenuItemDelete.Click += new System.EventHandler(this.ToolStripMenuItemDelete_Click);
            // 
            // ToolStripMenuItemTransform
            // 
            this.ToolStripMenuItemTransform.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemCrop,
            this.ToolStripMenuItemFlipHorizontal,
            this.ToolStripMenuItemResetScaling});
            this.ToolStripMenuItemTransform.Name = "ToolStripMenuItemTransform";
            resources.ApplyResources(this.ToolStripMenuItemTransform, "ToolStripMenuItemTransform");
            // 
            // ToolStripMenuItemCrop
            // 
            this.ToolStripMenuItemCrop.Name = "ToolStripMenuItemCrop";
            resources.ApplyResources(this.ToolStripMenuItemCrop, "ToolStripMenuItemCrop");
            this.ToolStripMenuItemCrop.Click += new System.EventHandler(this.ToolStripMenuItemCrop_Click);
            // 
            // ToolStripMenuItemFlipHorizontal
            // 
            this.ToolStripMenuItemFlipHorizontal.CheckOnClick = true;
            this.ToolStripMenuItemFlipHorizontal.Name = "ToolStripMenuItemFlipHorizontal";
            resources.ApplyResources(this.ToolStripMenuItemFlipHorizontal, "ToolStripMenuItemFlipHorizontal");
            this.ToolStripMenuItemFlipHorizontal.Click += new System.EventHandler(this.ToolStripMenuItemFlipHorizontal_Click);
            // 
            // ToolStripMenuItemResetScaling
            // 
            this.ToolStripMenuItemResetScaling.Name = "ToolStripMenuItemResetScaling";
            resources.ApplyResources(this.ToolStripMenuItemResetScaling, "ToolStripMenuItemResetScaling");
            this.ToolStripMenuItemResetScaling.Click += new System.EventHandler(this.ToolStripMenuItemResetScaling_Click);
            // 
            // ToolStripMenuItemSettings
            // 
            this.ToolStripMenuItemSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemCameraSettings,
            this.ToolStripMenuItemPrinterSettings,
            this.ToolStripMenuItemPlatenSize,
            this.ToolStripMenuItemPrintWhiteColor,
            this.ToolStripMenuItemChangeUnit,
            this.ToolStripMenuItemApplicationSettings});
            resources.ApplyResources(this.ToolStripMenuItemSettings, "ToolStripMenuItemSettings");
            this.ToolStripMenuItemSettings.Name = "ToolStripMenuItemSettings";
            // 
            // ToolStripMenuItemCameraSettings
            // 
            this.ToolStripMenuItemCameraSettings.Name = "ToolStripMenuItemCameraSettings";
            resources.ApplyResources(this.ToolStripMenuItemCameraSettings, "ToolStripMenuItemCameraSettings");
            this.ToolStripMenuItemCameraSettings.Click += new System.EventHandler(this.ToolStripMenuItemCameraSettings_Click);
            // 
            // ToolStripMenuItemPrinterSettings
            // 
            this.ToolStripMenuItemPrinterSettings.Name = "ToolStripMenuItemPrinterSettings";
            resources.ApplyResources(this.ToolStripMenuItemPrinterSettings, "ToolStripMenuItemPrinterSettings");
            this.ToolStripMenuItemPrinterSettings.Click += new System.EventHandler(this.ToolStripMenuItemPrinterSettings_Click);
            // 
            // ToolStripMenuItemPlatenSize
            // 
            this.ToolStripMenuItemPlatenSize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemSevenByEight,
            this.ToolStripMenuItemTenByTwelve,
            this.ToolStripMenuItemFourteenBySixteen,
            this.ToolStripMenuItemSixteenByEighteen,
            this.ToolStripMenuItemSixteenByTwentyOne,
            this.ToolStripMenuItemEighteenByTwentyTwo,
            this.ToolStripMenuItemTwentyFourByTwentyFour});
            this.ToolStripMenuItemPlatenSize.Name = "ToolStripMenuItemPlatenSize";
            resources.ApplyResources(this.ToolStripMenuItemPlatenSize, "ToolStripMenuItemPlatenSize");
            this.ToolStripMenuItemPlatenSize.MouseEnter += new System.EventHandler(this.ToolStripMenuItemPlatenSize_MouseEnter);
            // 
            // ToolStripMenuItemSevenByEight
            // 
            this.ToolStripMenuItemSevenByEight.Name = "ToolStripMenuItemSevenByEight";
            resources.ApplyResources(this.ToolStripMenuItemSevenByEight, "ToolStripMenuItemSevenByEight");
            this.ToolStripMenuItemSevenByEight.CheckedChanged += new System.EventHandler(this.ToolStripMenuItemSevenByEight_CheckedChanged);
            this.ToolStripMenuItemSevenByEight.Click += new System.EventHandler(this.ToolStripMenuItemSevenByEight_Click);
            // 
            // ToolStripMenuItemTenByTwelve
            // 
            this.ToolStripMenuItemTenByTwelve.Name = "ToolStripMenuItemTenByTwelve";
            resources.ApplyResources(this.ToolStripMenuItemTenByTwelve, "ToolStripMenuItemTenByTwelve");
            this.ToolStripMenuItemTenByTwelve.CheckedChanged += new System.EventHandler(this.ToolStripMenuItemTenByTwelve_CheckedChanged);
            this.ToolStripMenuItemTenByTwelve.Click += new System.EventHandler(this.ToolStripMenuItemTenByTwelve_Click);
            // 
            // ToolStripMenuItemFourteenBySixteen
            // 
            this.ToolStripMenuItemFourteenBySixteen.Name = "ToolStripMenuItemFourteenBySixteen";
            resources.ApplyResources(this.ToolStripMenuItemFourteenBySixteen, "ToolStripMenuItemFourteenBySixteen");
            this.ToolStripMenuItemFourteenBySixteen.CheckedChanged += new System.EventHandler(this.ToolStripMenuItemFourteenBySixteen_CheckedChanged);
            this.ToolStripMenuItemFourteenBySixteen.Click += new System.EventHandler(this.ToolStripMenuItemFourteenBySixteen_Click);
            // 
            // ToolStripMenuItemSixteenByEighteen
            // 
            this.ToolStripMenuItemSixteenByEighteen.Name = "ToolStripMenuItemSixteenByEighteen";
            resources.ApplyResources(this.ToolStripMenuItemSixteenByEighteen, "ToolStripMenuItemSixteenByEighteen");
            this.ToolStripMenuItemSixteenByEighteen.CheckedChanged += new System.EventHandler(this.ToolStripMenuItemSixteenByEighteen_CheckedChanged);
            this.ToolStripMenuItemSixteenByEighteen.Click += new System.EventHandler(this.ToolStripMenuItemSixteenByEighteen_Click);
            // 
            // ToolStripMenuItemSixteenByTwentyOne
            // 
            this.ToolStripMenuItemSixteenByTwentyOne.Name = "ToolStripMenuItemSixteenByTwentyOne";
            resources.ApplyResources(this.ToolStripMenuItemSixteenByTwentyOne, "ToolStripMenuItemSixteenByTwentyOne");
            this.ToolStripMenuItemSixteenByTwentyOne.CheckedChanged += new System.EventHandler(this.ToolStripMenuItemSixteenByTwentyOne_CheckedChanged);
            this.ToolStripMenuItemSixteenByTwentyOne.Click += new System.EventHandler(this.ToolStripMenuItemSixteenByTwentyOne_Click);
            // 
            // ToolStripMenuItemEighteenByTwentyTwo
            // 
            this.ToolStripMenuItemEighteenByTwentyTwo.Name = "ToolStripMenuItemEighteenByTwentyTwo";
            resources.ApplyResources(this.ToolStripMenuItemEighteenByTwentyTwo, "ToolStripMenuItemEighteenByTwentyTwo");
            this.ToolStripMenuItemEighteenByTwentyTwo.CheckedChanged += new System.EventHandler(this.ToolStripMenuItemEighteenByTwentyTwo_CheckedChanged);
            this.ToolStripMenuItemEighteenByTwentyTwo.Click += new System.EventHandler(this.ToolStripMenuItemEighteenByTwentyTwo_Click);
            // 
            // ToolStripMenuItemTwentyFourByTwentyFour
            // 
            this.ToolStripMenuItemTwentyFourByTwentyFour.Name = "ToolStripMenuItemTwentyFourByTwentyFour";
            resources.ApplyResources(this.ToolStripMenuItemTwentyFourByTwentyFour, "ToolStripMenuItemTwentyFourByTwentyFour");
            this.ToolStripMenuItemTwentyFourByTwentyFour.CheckedChanged += new System.EventHandler(this.ToolStripMenuItemTwentyFourByTwentyFour_CheckedChanged);
            this.ToolStripMenuItemTwentyFourByTwentyFour.Click += new System.EventHandler(this.ToolStripMenuItemTwentyFourByTwentyFour_Click);
            // 
            // ToolStripMenuItemPrintWhiteColor
            // 
            this.ToolStripMenuItemPrintWhiteColor.Checked = true;
            this.ToolStripMenuItemPrintWhiteColor.CheckOnClick = true;
            this.ToolStripMenuItemPrintWhiteColor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ToolStripMenuItemPrintWhiteColor.Name = "ToolStripMenuItemPrintWhiteColor";
            resources.ApplyResources(this.ToolStripMenuItemPrintWhiteColor, "ToolStripMenuItemPrintWhiteColor");
            this.ToolStripMenuItemPrintWhiteColor.Click += new System.EventHandler(this.ToolStripMenuItemPrintWhiteColor_Click);
            // 
            // ToolStripMenuItemChangeUnit
            // 
            this.ToolStripMenuItemChangeUnit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemInches,
            this.ToolStripMenuItemCentimeters,
            this.ToolStripMenuItemMillimeters});
            this.ToolStripMenuItemChangeUnit.Name = "ToolStripMenuItemChangeUnit";
            resources.ApplyResources(this.ToolStripMenuItemChangeUnit, "ToolStripMenuItemChangeUnit");
            // 
            // ToolStripMenuItemInches
            // 
            this.ToolStripMenuItemInches.CheckOnClick = true;
            this.ToolStripMenuItemInches.Name = "ToolStripMenuItemInches";
            resources.ApplyResources(this.ToolStripMenuItemInches, "ToolStripMenuItemInches");
            this.ToolStripMenuItemInches.Click += new System.EventHandler(this.ToolStripMenuItemInches_Click);
            // 
            // ToolStripMenuItemCentimeters
            // 
            this.ToolStripMenuItemCentimeters.CheckOnClick = true;
            this.ToolStripMenuItemCentimeters.Name = "ToolStripMenuItemCentimeters";
            resources.ApplyResources(this.ToolStripMenuItemCentimeters, "ToolStripMenuItemCentimeters");
            this.ToolStripMenuItemCentimeters.Click += new System.EventHandler(this.ToolStripMenuItemCentimeters_Click);
            // 
            // ToolStripMenuItemMillimeters
            // 
            this.ToolStripMenuItemMillimeters.CheckOnClick = true;
            this.ToolStripMenuItemMillimeters.Name = "ToolStripMenuItemMillimeters";
            resources.ApplyResources(this.ToolStripMenuItemMillimeters, "ToolStripMenuItemMillimeters");
            this.ToolStripMenuItemMillimeters.Click += new System.EventHandler(this.ToolStripMenuItemMillimeters_Click);
            // 
            // ToolStripMenuItemApplicationSettings
            // 
            this.ToolStripMenuItemApplicationSettings.Name = "ToolStripMenuItemApplicationSettings";
            resources.ApplyResources(this.ToolStripMenuItemApplicationSettings, "ToolStripMenuItemApplicationSettings");
            this.ToolStripMenuItemApplicationSettings.Click += new System.EventHandler(this.ApplicationSettingsToolStripMenuItem_Click);
            // 
            // ToolStripMenuItemSetup
            // 
            this.ToolStripMenuItemSetup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemCalibrateCamera});
            resources.ApplyResources(this.ToolStripMenuItemSetup, "ToolStripMenuItemSetup");
            this.ToolStripMenuItemSetup.Name = "ToolStripMenuItemSetup";
            // 
            // ToolStripMenuItemCalibrateCamera
            // 
            this.ToolStripMenuItemCalibrateCamera.Name = "ToolStripMenuItemCalibrateCamera";
            resources.ApplyResources(this.ToolStripMenuItemCalibrateCamera, "ToolStripMenuItemCalibrateCamera");
            this.ToolStripMenuItemCalibrateCamera.Click += new System.EventHandler(this.ToolStripMenuItemCalibrateCamera_Click);
            // 
            // ToolStripMenuItemHelp
            // 
            this.ToolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemAboutAccuLine});
            resources.ApplyResources(this.ToolStripMenuItemHelp, "ToolStripMenuItemHelp");
            this.ToolStripMenuItemHelp.Name = "ToolStripMenuItemHelp";
            // 
            // ToolStripMenuItemAboutAccuLine
            // 
            this.ToolStripMenuItemAboutAccuLine.Name = "ToolStripMenuItemAboutAccuLine";
            resources.ApplyResources(this.ToolStripMenuItemAboutAccuLine, "ToolStripMenuItemAboutAccuLine");
            this.ToolStripMenuItemAboutAccuLine.Click += new System.EventHandler(this.ToolStripMenuItemAboutAccuLine_Click);
            // 
            // BackgroundWorkerDeviceDetect
            // 
            this.BackgroundWorkerDeviceDetect.WorkerSupportsCancellation = true;
            this.BackgroundWorkerDeviceDetect.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundWorkerDeviceDetect_DoWork);
            // 
            // ButtonMask
            // 
            this.ButtonMask.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.ButtonMask, "ButtonMask");
            this.ButtonMask.Image = global::AccuLine.Properties.Resources.ic_mask;
            this.ButtonMask.Name = "ButtonMask";
            this.ToolTipTopMenu.SetToolTip(this.ButtonMask, resources.GetString("ButtonMask.ToolTip"));
            this.ButtonMask.UseVisualStyleBackColor = true;
            this.ButtonMask.Click += new System.EventHandler(this.ButtonMask_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContextMenuCut,
            this.ContextMenuCopy,
            this.ContextMenuPaste,
            this.ContextMenuDelete});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // ContextMenuCut
            // 
            this.ContextMenuCut.Name = "ContextMenuCut";
            resources.ApplyResources(this.ContextMenuCut, "ContextMenuCut");
            this.ContextMenuCut.Click += new System.EventHandler(this.ToolStripMenuItemCut_Click);
            // 
            // ContextMenuCopy
            // 
            this.ContextMenuCopy.Name = "ContextMenuCopy";
            resources.ApplyResources(this.ContextMenuCopy, "ContextMenuCopy");
            this.ContextMenuCopy.Click += new System.EventHandler(this.ToolStripMenuItemCopy_Click);
            // 
            // ContextMenuPaste
            // 
            this.ContextMenuPaste.Name = "ContextMenuPaste";
            resources.ApplyResources(this.ContextMenuPaste, "ContextMenuPaste");
            this.ContextMenuPaste.Click += new System.EventHandler(this.ToolStripMenuItemPaste_Click);
            // 
            // ContextMenuDelete
            // 
            this.ContextMenuDelete.Name = "ContextMenuDelete";
            resources.ApplyResources(this.ContextMenuDelete, "ContextMenuDelete");
            this.ContextMenuDelete.Click += new System.EventHandler(this.ToolStripMenuItemDelete_Click);
            // 
            // ButtonSelectImage
            // 
            this.ButtonSelectImage.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.ButtonSelectImage, "ButtonSelectImage");
            this.ButtonSelectImage.Image = global::AccuLine.Properties.Resources.ic_image;
            this.ButtonSelectImage.Name = "ButtonSelectImage";
            this.ToolTipTopMenu.SetToolTip(this.ButtonSelectImage, resources.GetString("ButtonSelectImage.ToolTip"));
            this.ButtonSelectImage.UseVisualStyleBackColor = true;
            this.ButtonSelectImage.Click += new System.EventHandler(this.ButtonSelectImage_Click);
            // 
            // ButtonHand
            // 
            this.ButtonHand.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.ButtonHand, "ButtonHand");
            this.ButtonHand.Image = global::AccuLine.Properties.Resources.ic_hand;
            this.ButtonHand.Name = "ButtonHand";
            this.ToolTipTopMenu.SetToolTip(this.ButtonHand, resources.GetString("ButtonHand.ToolTip"));
            this.ButtonHand.UseVisualStyleBackColor = true;
            this.ButtonHand.Click += new System.EventHandler(this.ButtonHand_Click);
            // 
            // TimerDriver
            // 
            this.TimerDriver.Tick += new System.EventHandler(this.TimerDriver_Tick);
            // 
            // ButtonSelect
            // 
            this.ButtonSelect.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.ButtonSelect, "ButtonSelect");
            this.ButtonSelect.Image = global::AccuLine.Properties.Resources.ic_cursor;
            this.ButtonSelect.Name = "ButtonSelect";
            this.ToolTipTopMenu.SetToolTip(this.ButtonSelect, resources.GetString("ButtonSelect.ToolTip"));
            this.ButtonSelect.UseVisualStyleBackColor = true;
            this.ButtonSelect.Click += new System.EventHandler(this.ButtonSelect_Click);
            // 
            // ToolTipTopMenu
            // 
            this.ToolTipTopMenu.AutoPopDelay = 5000;
            this.ToolTipTopMenu.InitialDelay = 1000;
            this.ToolTipTopMenu.ReshowDelay = 100;
            // 
            // ComboBoxPrinters
            // 
            this.ComboBoxPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ComboBoxPrinters, "ComboBoxPrinters");
            this.ComboBoxPrinters.FormattingEnabled = true;
            this.ComboBoxPrinters.Name = "ComboBoxPrinters";
            this.ToolTipTopMenu.SetToolTip(this.ComboBoxPrinters, resources.GetString("ComboBoxPrinters.ToolTip"));
            this.ComboBoxPrinters.SelectedValueChanged += new System.EventHandler(this.ComboBoxPrinters_SelectedValueChanged);
            this.ComboBoxPrinters.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxPrinters_KeyPress);
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.BackColor = System.Drawing.SystemColors.Control;
            this.ButtonPrint.BorderColor = System.Drawing.Color.LightGray;
            this.ButtonPrint.DisplayBorder = true;
            this.ButtonPrint.FlatAppearance.BorderSize = 0;
            this.ButtonPrint.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ButtonPrint.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.ButtonPrint, "ButtonPrint");
            this.ButtonPrint.Highlight = false;
            this.ButtonPrint.HighlightColor = System.Drawing.Color.Yellow;
            this.ButtonPrint.Image = global::AccuLine.Properties.Resources.ic_printer_3_3;
            this.ButtonPrint.Name = "ButtonPrint";
            this.ButtonPrint.Radius = 10;
            this.ButtonPrint.Shrink = 4;
            this.ToolTipTopMenu.SetToolTip(this.ButtonPrint, resources.GetString("ButtonPrint.ToolTip"));
            this.ButtonPrint.UseVisualStyleBackColor = false;
            this.ButtonPrint.Click += new System.EventHandler(this.ButtonPrint_Click);
            // 
            // ButtonTakeSnapshot
            // 
            this.ButtonTakeSnapshot.BackColor = System.Drawing.SystemColors.Control;
            this.ButtonTakeSnapshot.BorderColor = System.Drawing.Color.LightGray;
            this.ButtonTakeSnapshot.DisplayBorder = true;
            this.ButtonTakeSnapshot.FlatAppearance.BorderSize = 0;
            this.ButtonTakeSnapshot.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ButtonTakeSnapshot.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.ButtonTakeSnapshot, "ButtonTakeSnapshot");
            this.ButtonTakeSnapshot.Highlight = false;
            this.ButtonTakeSnapshot.HighlightColor = System.Drawing.SystemColors.Highlight;
            this.ButtonTakeSnapshot.Image = global::AccuLine.Properties.Resources.ic_camera_3_3;
            this.ButtonTakeSnapshot.Name = "ButtonTakeSnapshot";
            this.ButtonTakeSnapshot.Radius = 10;
            this.ButtonTakeSnapshot.Shrink = 4;
            this.ToolTipTopMenu.SetToolTip(this.ButtonTakeSnapshot, resources.GetString("ButtonTakeSnapshot.ToolTip"));
            this.ButtonTakeSnapshot.UseVisualStyleBackColor = false;
            this.ButtonTakeSnapshot.Click += new System.EventHandler(this.ButtonTakeSnapshot_Click);
            // 
            // CustomPanelWaiting
            // 
            this.CustomPanelWaiting.BackColor = System.Drawing.SystemColors.Control;
            this.CustomPanelWaiting.Controls.Add(this.LabelWaiting);
            this.CustomPanelWaiting.Controls.Add(this.ProgressBarWaiting);
            resources.ApplyResources(this.CustomPanelWaiting, "CustomPanelWaiting");
            this.CustomPanelWaiting.Name = "CustomPanelWaiting";
            // 
            // LabelWaiting
            // 
            resources.ApplyResources(this.LabelWaiting, "LabelWaiting");
            this.LabelWaiting.Name = "LabelWaiting";
            // 
            // ProgressBarWaiting
            // 
            resources.ApplyResources(this.ProgressBarWaiting, "ProgressBarWaiting");
            this.ProgressBarWaiting.Name = "ProgressBarWaiting";
            // 
            // CustomPanelProperty
            // 
            resources.ApplyResources(this.CustomPanelProperty, "CustomPanelProperty");
            this.CustomPanelProperty.Name = "CustomPanelProperty";
            // 
            // CustomPanelTop
            // 
            resources.ApplyResources(this.CustomPanelTop, "CustomPanelTop");
            this.CustomPanelTop.Controls.Add(this.LabelZoom);
            this.CustomPanelTop.Controls.Add(this.LabelPrinter);
            this.CustomPanelTop.Controls.Add(this.LabelBlackLevel);
            this.CustomPanelTop.Controls.Add(this.LabelAutoLayout);
            this.CustomPanelTop.Controls.Add(this.LabelCamera);
            this.CustomPanelTop.Controls.Add(this.MyNumericUpDownExpand);
            this.CustomPanelTop.Controls.Add(this.ButtonPrint);
            this.CustomPanelTop.Controls.Add(this.ButtonCameraSettings);
            this.CustomPanelTop.Controls.Add(this.MyNumericUpDownBlackLevel);
            this.CustomPanelTop.Controls.Add(this.ComboBoxAutoLayout);
            this.CustomPanelTop.Controls.Add(this.ComboBoxCameras);
            this.CustomPanelTop.Controls.Add(this.ButtonTakeSnapshot);
            this.CustomPanelTop.Controls.Add(this.ButtonPrinterSettings);
            this.CustomPanelTop.Controls.Add(this.VertBorder2);
            this.CustomPanelTop.Controls.Add(this.VertBorder1);
            this.CustomPanelTop.Controls.Add(this.ComboBoxPrinters);
            this.CustomPanelTop.Name = "CustomPanelTop";
            // 
            // LabelZoom
            // 
            resources.ApplyResources(this.LabelZoom, "LabelZoom");
            this.LabelZoom.Name = "LabelZoom";
            // 
            // LabelPrinter
            // 
            resources.ApplyResources(this.LabelPrinter, "LabelPrinter");
            this.LabelPrinter.Name = "LabelPrinter";
            // 
            // LabelBlackLevel
            // 
            resources.ApplyResources(this.LabelBlackLevel, "LabelBlackLevel");
            this.LabelBlackLevel.Name = "LabelBlackLevel";
            // 
            // LabelAutoLayout
            // 
            resources.ApplyResources(this.LabelAutoLayout, "LabelAutoLayout");
            this.LabelAutoLayout.Name = "LabelAutoLayout";
            // 
            // LabelCamera
            // 
            resources.ApplyResources(this.LabelCamera, "LabelCamera");
            this.LabelCamera.Name = "LabelCamera";
            // 
            // MyNumericUpDownExpand
            // 
            this.MyNumericUpDownExpand.DecimalPlaces = 0;
            resources.ApplyResources(this.MyNumericUpDownExpand, "MyNumericUpDownExpand");
            this.MyNumericUpDownExpand.Image = null;
            this.MyNumericUpDownExpand.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.MyNumericUpDownExpand.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.MyNumericUpDownExpand.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.MyNumericUpDownExpand.Name = "MyNumericUpDownExpand";
            this.MyNumericUpDownExpand.Unit = "%";
            this.MyNumericUpDownExpand.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.MyNumericUpDownExpand.ValueChanged += new ASControl.Control.MyNumericUpDown.ValueChangedHandler(this.MyNumericUpDownExpand_ValueChanged);
            this.MyNumericUpDownExpand.KeyPress += new ASControl.Control.MyNumericUpDown.KeyPressHandler(this.MyNumericUpDownExpand_KeyPress);
            this.MyNumericUpDownExpand.Leave += new ASControl.Control.MyNumericUpDown.LeaveHandler(this.MyNumericUpDownExpand_Leave);
            // 
            // ButtonCameraSettings
            // 
            this.ButtonCameraSettings.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.ButtonCameraSettings, "ButtonCameraSettings");
            this.ButtonCameraSettings.Image = global::AccuLine.Properties.Resources.ic_more;
            this.ButtonCameraSettings.Name = "ButtonCameraSettings";
            this.ButtonCameraSettings.UseVisualStyleBackColor = true;
            this.ButtonCameraSettings.Click += new System.EventHandler(this.ButtonCameraSettings_Click);
            // 
            // MyNumericUpDownBlackLevel
            // 
            this.MyNumericUpDownBlackLevel.DecimalPlaces = 0;
            resources.ApplyResources(this.MyNumericUpDownBlackLevel, "MyNumericUpDownBlackLevel");
            this.MyNumericUpDownBlackLevel.Image = null;
            this.MyNumericUpDownBlackLevel.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.MyNumericUpDownBlackLevel.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.MyNumericUpDownBlackLevel.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.MyNumericUpDownBlackLevel.Name = "MyNumericUpDownBlackLevel";
            this.MyNumericUpDownBlackLevel.Unit = "";
            this.MyNumericUpDownBlackLevel.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.MyNumericUpDownBlackLevel.ValueChanged += new ASControl.Control.MyNumericUpDown.ValueChangedHandler(this.MyNumericUpDownBlackLevel_ValueChanged);
            this.MyNumericUpDownBlackLevel.KeyPress += new ASControl.Control.MyNumericUpDown.KeyPressHandler(this.MyNumericUpDownBlackLevel_KeyPress);
            this.MyNumericUpDownBlackLevel.Leave += new ASControl.Control.MyNumericUpDown.LeaveHandler(this.MyNumericUpDownBlackLevel_Leave);
            // 
            // ComboBoxAutoLayout
            // 
            this.ComboBoxAutoLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ComboBoxAutoLayout, "ComboBoxAutoLayout");
            this.ComboBoxAutoLayout.FormattingEnabled = true;
            this.ComboBoxAutoLayout.Name = "ComboBoxAutoLayout";
            this.ComboBoxAutoLayout.SelectedIndexChanged += new System.EventHandler(this.ComboBoxAutoLayout_SelectedIndexChanged);
            // 
            // ComboBoxCameras
            // 
            this.ComboBoxCameras.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ComboBoxCameras, "ComboBoxCameras");
            this.ComboBoxCameras.FormattingEnabled = true;
            this.ComboBoxCameras.Name = "ComboBoxCameras";
            this.ComboBoxCameras.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCameras_SelectedIndexChanged);
            // 
            // ButtonPrinterSettings
            // 
            this.ButtonPrinterSettings.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.ButtonPrinterSettings, "ButtonPrinterSettings");
            this.ButtonPrinterSettings.Image = global::AccuLine.Properties.Resources.ic_more;
            this.ButtonPrinterSettings.Name = "ButtonPrinterSettings";
            this.ButtonPrinterSettings.UseVisualStyleBackColor = true;
            this.ButtonPrinterSettings.Click += new System.EventHandler(this.ButtonPrinterSettings_Click);
            // 
            // VertBorder2
            // 
            this.VertBorder2.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.VertBorder2, "VertBorder2");
            this.VertBorder2.Name = "VertBorder2";
            // 
            // VertBorder1
            // 
            this.VertBorder1.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.VertBorder1, "VertBorder1");
            this.VertBorder1.Name = "VertBorder1";
            // 
            // CustomPanelLeft
            // 
            resources.ApplyResources(this.CustomPanelLeft, "CustomPanelLeft");
            this.CustomPanelLeft.Controls.Add(this.ButtonMask);
            this.CustomPanelLeft.Controls.Add(this.ButtonSelectImage);
            this.CustomPanelLeft.Controls.Add(this.ButtonHand);
            this.CustomPanelLeft.Controls.Add(this.ButtonSelect);
            this.CustomPanelLeft.Name = "CustomPanelLeft";
            // 
            // GTAlignmentArea
            // 
            resources.ApplyResources(this.GTAlignmentArea, "GTAlignmentArea");
            this.GTAlignmentArea.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.GTAlignmentArea.drawingAreaToImageScaleFactor = 0F;
            this.GTAlignmentArea.imageToDrawingAreaScaleFactor = float.PositiveInfinity;
            this.GTAlignmentArea.imageToPrintScaleFactor = 3F;
            this.GTAlignmentArea.Mask = null;
            this.GTAlignmentArea.Name = "GTAlignmentArea";
            this.GTAlignmentArea.Pan = 0F;
            this.GTAlignmentArea.ScreenOffsetX = 0F;
            this.GTAlignmentArea.ScreenOffsetY = 0F;
            this.GTAlignmentArea.SelectedOverlay = null;
            this.GTAlignmentArea.selectedTool = SelvaLix.Types.EditTools.SelectTool;
            this.GTAlignmentArea.Tilt = 0F;
            this.GTAlignmentArea.TotalImageArea = ((System.Drawing.RectangleF)(resources.GetObject("GTAlignmentArea.TotalImageArea")));
            this.GTAlignmentArea.UndoManager = null;
            this.GTAlignmentArea.UseClipping = false;
            this.GTAlignmentArea.Zoom = 1F;
            this.GTAlignmentArea.OverlaySelected += new DradaBex.AlignmentArea.OverlaySelectedEventHandler(this.GTAlignmentArea_OverlaySelected);
            this.GTAlignmentArea.OverlayUnselected += new DradaBex.AlignmentArea.OverlayUnselectedEventHandler(this.GTAlignmentArea_OverlayUnselected);
            this.GTAlignmentArea.ShortcutKeyDown += new DradaBex.AlignmentArea.ShortcutKeyDownEventHandler(this.GTAlignmentArea_ShortcutKeyDown);
            this.GTAlignmentArea.Pasted += new DradaBex.AlignmentArea.PastedEventHandler(this.SetButtonsForAddedOverlayWithAlignmentMat);
            this.GTAlignmentArea.OverlayClicked += new System.Windows.Forms.MouseEventHandler(this.GTAlignmentArea_OverlayClicked);
            this.GTAlignmentArea.MouseClick += new System.Windows.Forms.MouseEventHandler(this.GTAlignmentArea_MouseClick);
            this.GTAlignmentArea.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GTAlignmentArea_MouseDown);
            this.GTAlignmentArea.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GTAlignmentArea_MouseMove);
            this.GTAlignmentArea.MouseUp += new System.Windows.Forms.MouseEventHandler(this.GTAlignmentArea_MouseUp);
            // 
            // BindingSourceTransparency
            // 
            this.BindingSourceTransparency.DataSource = typeof(SelvaLix.Code.BindingData);
            // 
            // FormMain
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomPanelWaiting);
            this.Controls.Add(this.CustomPanelProperty);
            this.Controls.Add(this.CustomPanelTop);
            this.Controls.Add(this.CustomPanelLeft);
            this.Controls.Add(this.MenuStripMain);
            this.Controls.Add(this.GTAlignmentArea);
            this.Name = "FormMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormMain_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormMain_DragEnter);
            this.Resize += new System.EventHandler(this.FormMain_Resize);
            this.MenuStripMain.ResumeLayout(false);
            this.MenuStripMain.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.CustomPanelWaiting.ResumeLayout(false);
            this.CustomPanelTop.ResumeLayout(false);
            this.CustomPanelTop.PerformLayout();
            this.CustomPanelLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BindingSourceTransparency)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
