namespace AccuLine.Calibration
{
    partial class Forcusing
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Forcusing));
            this.PanelDescription = new System.Windows.Forms.Panel();
            this.LabelDescription = new System.Windows.Forms.Label();
            this.LabelTitle = new System.Windows.Forms.Label();
            this.ButtonBack = new System.Windows.Forms.Button();
            this.ButtonNext = new System.Windows.Forms.Button();
            this.PanelContrast = new System.Windows.Forms.Panel();
            this.LabelContrastValue = new System.Windows.Forms.Label();
            this.LabelContrast = new System.Windows.Forms.Label();
            this.PictureBoxCapture = new System.Windows.Forms.PictureBox();
            this.FocusError = new FocusError();
            this.LabelError = new System.Windows.Forms.Label();
            this.PictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.LabelPage = new System.Windows.Forms.Label();
            this.PanelFocus = new System.Windows.Forms.Panel();
            this.CheckBoxFocusAuto = new System.Windows.Forms.CheckBox();
            this.TrackBarFocus = new System.Windows.Forms.TrackBar();
            this.LabelFocus = new System.Windows.Forms.Label();
            this.PanelDescription.SuspendLayout();
            this.PanelContrast.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxCapture)).BeginInit();
            this.FocusError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxIcon)).BeginInit();
            this.PanelFocus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarFocus)).BeginInit();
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
            // ButtonBack
            // 
            this.ButtonBack.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.ButtonBack, "ButtonBack");
            this.ButtonBack.Name = "ButtonBack";
            this.ButtonBack.UseVisualStyleBackColor = true;
            this.ButtonBack.Click += new System.EventHandler(this.ButtonBack_Click);
            // 
            // ButtonNext
            // 
            this.ButtonNext.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.ButtonNext, "ButtonNext");
            this.ButtonNext.Name = "ButtonNext";
            this.ButtonNext.UseVisualStyleBackColor = true;
            this.ButtonNext.Click += new System.EventHandler(this.ButtonNext_Click);
            // 
            // PanelContrast
            // 
            this.PanelContrast.BackColor = System.Drawing.SystemColors.HighlightText;
            this.PanelContrast.Controls.Add(this.LabelContrastValue);
            this.PanelContrast.Controls.Add(this.LabelContrast);
            resources.ApplyResources(this.PanelContrast, "PanelContrast");
            this.PanelContrast.Name = "PanelContrast";
            // 
            // LabelContrastValue
            // 
            resources.ApplyResources(this.LabelContrastValue, "LabelContrastValue");
            this.LabelContrastValue.Name = "LabelContrastValue";
            // 
            // LabelContrast
            // 
            resources.ApplyResources(this.LabelContrast, "LabelContrast");
            this.LabelContrast.Name = "LabelContrast";
            // 
            // PictureBoxCapture
            // 
            this.PictureBoxCapture.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.PictureBoxCapture, "PictureBoxCapture");
            this.PictureBoxCapture.Name = "PictureBoxCapture";
            this.PictureBoxCapture.TabStop = false;
            this.PictureBoxCapture.Paint += new System.Windows.Forms.PaintEventHandler(this.PictureBoxCapture_Paint);
            // 
            // FocusError
            // 
            this.FocusError.BackColor = System.Drawing.Color.MistyRose;
            this.FocusError.Controls.Add(this.LabelError);
            this.FocusError.Controls.Add(this.PictureBoxIcon);
            resources.ApplyResources(this.FocusError, "FocusError");
            this.FocusError.Name = "FocusError";
            // 
            // LabelError
            // 
            resources.ApplyResources(this.LabelError, "LabelError");
            this.LabelError.Name = "LabelError";
            // 
            // PictureBoxIcon
            // 
            this.PictureBoxIcon.Image = global::AccuLine.Properties.Resources.alert_error;
            resources.ApplyResources(this.PictureBoxIcon, "PictureBoxIcon");
            this.PictureBoxIcon.Name = "PictureBoxIcon";
            this.PictureBoxIcon.TabStop = false;
            // 
            // LabelPage
            // 
            resources.ApplyResources(this.LabelPage, "LabelPage");
            this.LabelPage.Name = "LabelPage";
            // 
            // PanelFocus
            // 
            this.PanelFocus.Controls.Add(this.CheckBoxFocusAuto);
            this.PanelFocus.Controls.Add(this.TrackBarFocus);
            this.PanelFocus.Controls.Add(this.LabelFocus);
            resources.ApplyResources(this.PanelFocus, "PanelFocus");
            this.PanelFocus.Name = "PanelFocus";
            // 
            // CheckBoxFocusAuto
            // 
            resources.ApplyResources(this.CheckBoxFocusAuto, "CheckBoxFocusAuto");
            this.CheckBoxFocusAuto.Cursor = System.Windows.Forms.Cursors.Default;
            this.CheckBoxFocusAuto.Name = "CheckBoxFocusAuto";
            this.CheckBoxFocusAuto.UseVisualStyleBackColor = true;
            this.CheckBoxFocusAuto.CheckedChanged += new System.EventHandler(this.CheckBoxFocusAuto_CheckedChanged);
            // 
            // TrackBarFocus
            // 
            resources.ApplyResources(this.TrackBarFocus, "TrackBarFocus");
            this.TrackBarFocus.Name = "TrackBarFocus";
            this.TrackBarFocus.TickStyle = System.Windows.Forms.TickStyle.None;
            this.TrackBarFocus.ValueChanged += new System.EventHandler(this.TrackBarFocus_ValueChanged);
            // 
            // LabelFocus
            // 
            resources.ApplyResources(this.LabelFocus, "LabelFocus");
            this.LabelFocus.Name = "LabelFocus";
            // 
            // Forcusing
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PanelFocus);
            this.Controls.Add(this.LabelPage);
            this.Controls.Add(this.FocusError);
            this.Controls.Add(this.PictureBoxCapture);
            this.Controls.Add(this.PanelContrast);
            this.Controls.Add(this.ButtonBack);
            this.Controls.Add(this.ButtonNext);
            this.Controls.Add(this.PanelDescription);
            this.Name = "Forcusing";
            this.VisibleChanged += new System.EventHandler(this.Forcusing_VisibleChanged);
            this.PanelDescription.ResumeLayout(false);
            this.PanelDescription.PerformLayout();
            this.PanelContrast.ResumeLayout(false);
            this.PanelContrast.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxCapture)).EndInit();
            this.FocusError.ResumeLayout(false);
            this.FocusError.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxIcon)).EndInit();
            this.PanelFocus.ResumeLayout(false);
            this.PanelFocus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarFocus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel PanelDescription;
        private System.Windows.Forms.Label LabelTitle;
        private System.Windows.Forms.Label LabelDescription;
        private System.Windows.Forms.Button ButtonBack;
        private System.Windows.Forms.Button ButtonNext;
        private System.Windows.Forms.Panel PanelContrast;
        private System.Windows.Forms.Label LabelContrast;
        private System.Windows.Forms.Label LabelContrastValue;
        private System.Windows.Forms.PictureBox PictureBoxCapture;
        private FocusError FocusError;
        private System.Windows.Forms.Label LabelError;
        private System.Windows.Forms.PictureBox PictureBoxIcon;
        private System.Windows.Forms.Label LabelPage;
        private System.Windows.Forms.Panel PanelFocus;
        private System.Windows.Forms.CheckBox CheckBoxFocusAuto;
        private System.Windows.Forms.TrackBar TrackBarFocus;
        private System.Windows.Forms.Label LabelFocus;
    }
}
