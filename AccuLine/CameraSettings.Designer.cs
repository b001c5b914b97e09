namespace AccuLine
{
    partial class CameraSettings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.PictureBoxCapture = new System.Windows.Forms.PictureBox();
            this.LabelExposure = new System.Windows.Forms.Label();
            this.CheckBoxExposureAuto = new System.Windows.Forms.CheckBox();
            this.TrackBarExposure = new System.Windows.Forms.TrackBar();
            this.PanelFocus = new System.Windows.Forms.Panel();
            this.LabelFocus = new System.Windows.Forms.Label();
            this.CheckBoxFocusAuto = new System.Windows.Forms.CheckBox();
            this.TrackBarFocus = new System.Windows.Forms.TrackBar();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxCapture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarExposure)).BeginInit();
            this.PanelFocus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarFocus)).BeginInit();
            this.SuspendLayout();
            // 
            // PictureBoxCapture
            // 
            this.PictureBoxCapture.BackColor = System.Drawing.SystemColors.ControlDark;
            this.PictureBoxCapture.Location = new System.Drawing.Point(12, 12);
            this.PictureBoxCapture.Name = "PictureBoxCapture";
            this.PictureBoxCapture.Size = new System.Drawing.Size(480, 320);
            this.PictureBoxCapture.TabStop = false;
            this.PictureBoxCapture.Paint += new System.Windows.Forms.PaintEventHandler(this.PictureBoxCapture_Paint);
            // 
            // LabelExposure
            // 
            this.LabelExposure.AutoSize = true;
            this.LabelExposure.Location = new System.Drawing.Point(12, 346);
            this.LabelExposure.Name = "LabelExposure";
            this.LabelExposure.Text = "Exposure";
            // 
            // CheckBoxExposureAuto
            // 
            this.CheckBoxExposureAuto.AutoSize = true;
            this.CheckBoxExposureAuto.Location = new System.Drawing.Point(90, 344);
            this.CheckBoxExposureAuto.Name = "CheckBoxExposureAuto";
            this.CheckBoxExposureAuto.Text = "Auto";
            this.CheckBoxExposureAuto.UseVisualStyleBackColor = true;
            this.CheckBoxExposureAuto.CheckedChanged += new System.EventHandler(this.CheckBoxExposureAuto_CheckedChanged);
            // 
            // TrackBarExposure
            // 
            this.TrackBarExposure.Location = new System.Drawing.Point(160, 340);
            this.TrackBarExposure.Maximum = 0;
            this.TrackBarExposure.Minimum = -13;
            this.TrackBarExposure.Name = "TrackBarExposure";
            this.TrackBarExposure.Size = new System.Drawing.Size(332, 45);
            this.TrackBarExposure.Value = -6;
            // 
            // PanelFocus
            // 
            this.PanelFocus.Controls.Add(this.LabelFocus);
            this.PanelFocus.Controls.Add(this.CheckBoxFocusAuto);
            this.PanelFocus.Controls.Add(this.TrackBarFocus);
            this.PanelFocus.Location = new System.Drawing.Point(0, 386);
            this.PanelFocus.Name = "PanelFocus";
            this.PanelFocus.Size = new System.Drawing.Size(504, 48);
            // 
            // LabelFocus
            // 
            this.LabelFocus.AutoSize = true;
            this.LabelFocus.Location = new System.Drawing.Point(12, 10);
            this.LabelFocus.Name = "LabelFocus";
            this.LabelFocus.Text = "Focus";
            // 
            // CheckBoxFocusAuto
            // 
            this.CheckBoxFocusAuto.AutoSize = true;
            this.CheckBoxFocusAuto.Location = new System.Drawing.Point(90, 8);
            this.CheckBoxFocusAuto.Name = "CheckBoxFocusAuto";
            this.CheckBoxFocusAuto.Text = "Auto";
            this.CheckBoxFocusAuto.UseVisualStyleBackColor = true;
            this.CheckBoxFocusAuto.CheckedChanged += new System.EventHandler(this.CheckBoxFocusAuto_CheckedChanged);
            // 
            // TrackBarFocus
            // 
            this.TrackBarFocus.LargeChange = 50;
            this.TrackBarFocus.Location = new System.Drawing.Point(160, 4);
            this.TrackBarFocus.Maximum = 1022;
            this.TrackBarFocus.Name = "TrackBarFocus";
            this.TrackBarFocus.Size = new System.Drawing.Size(332, 45);
            this.TrackBarFocus.SmallChange = 5;
            this.TrackBarFocus.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // ButtonOK
            // 
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(316, 444);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(85, 28);
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(407, 444);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(85, 28);
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // CameraSettings
            // 
            this.AcceptButton = this.ButtonOK;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(504, 484);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.PanelFocus);
            this.Controls.Add(this.TrackBarExposure);
            this.Controls.Add(this.CheckBoxExposureAuto);
            this.Controls.Add(this.LabelExposure);
            this.Controls.Add(this.PictureBoxCapture);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CameraSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Camera Settings";
            this.Load += new System.EventHandler(this.CameraSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxCapture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarExposure)).EndInit();
            this.PanelFocus.ResumeLayout(false);
            this.PanelFocus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrackBarFocus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox PictureBoxCapture;
        private System.Windows.Forms.Label LabelExposure;
        private System.Windows.Forms.CheckBox CheckBoxExposureAuto;
        private System.Windows.Forms.TrackBar TrackBarExposure;
        private System.Windows.Forms.Panel PanelFocus;
        private System.Windows.Forms.Label LabelFocus;
        private System.Windows.Forms.CheckBox CheckBoxFocusAuto;
        private System.Windows.Forms.TrackBar TrackBarFocus;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button ButtonCancel;
    }
}
