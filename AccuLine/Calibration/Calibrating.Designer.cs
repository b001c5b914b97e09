namespace AccuLine.Calibration
{
    partial class Calibrating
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
            this.PanelDescription = new System.Windows.Forms.Panel();
            this.LabelDescription = new System.Windows.Forms.Label();
            this.LabelTitle = new System.Windows.Forms.Label();
            this.LabelWorking = new System.Windows.Forms.Label();
            this.LabelComplete = new System.Windows.Forms.Label();
            this.LabelError = new System.Windows.Forms.Label();
            this.ButtonCalibrate = new System.Windows.Forms.Button();
            this.LabelPage = new System.Windows.Forms.Label();
            this.ButtonBack = new System.Windows.Forms.Button();
            this.ButtonFinish = new System.Windows.Forms.Button();
            this.PanelDescription.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelDescription
            // 
            this.PanelDescription.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PanelDescription.Controls.Add(this.LabelDescription);
            this.PanelDescription.Controls.Add(this.LabelTitle);
            this.PanelDescription.Location = new System.Drawing.Point(0, 0);
            this.PanelDescription.Name = "PanelDescription";
            this.PanelDescription.Size = new System.Drawing.Size(640, 80);
            // 
            // LabelDescription
            // 
            this.LabelDescription.Location = new System.Drawing.Point(16, 38);
            this.LabelDescription.Name = "LabelDescription";
            this.LabelDescription.Size = new System.Drawing.Size(608, 40);
            this.LabelDescription.Text = "The camera takes a still of the printed chessboard and is calibrated with it. Keep the platen still.";
            // 
            // LabelTitle
            // 
            this.LabelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.LabelTitle.Location = new System.Drawing.Point(16, 10);
            this.LabelTitle.Name = "LabelTitle";
            this.LabelTitle.Size = new System.Drawing.Size(608, 24);
            this.LabelTitle.Text = "Calibrate";
            // 
            // LabelWorking
            // 
            this.LabelWorking.Location = new System.Drawing.Point(16, 110);
            this.LabelWorking.Name = "LabelWorking";
            this.LabelWorking.Size = new System.Drawing.Size(608, 40);
            this.LabelWorking.Text = "Calibrating. Please wait.";
            // 
            // LabelComplete
            // 
            this.LabelComplete.Location = new System.Drawing.Point(16, 110);
            this.LabelComplete.Name = "LabelComplete";
            this.LabelComplete.Size = new System.Drawing.Size(608, 40);
            this.LabelComplete.Text = "The calibration is complete. Click Finish.";
            this.LabelComplete.Visible = false;
            // 
            // LabelError
            // 
            this.LabelError.ForeColor = System.Drawing.Color.Red;
            this.LabelError.Location = new System.Drawing.Point(16, 110);
            this.LabelError.Name = "LabelError";
            this.LabelError.Size = new System.Drawing.Size(608, 40);
            this.LabelError.Visible = false;
            // 
            // ButtonCalibrate
            // 
            this.ButtonCalibrate.Enabled = false;
            this.ButtonCalibrate.Location = new System.Drawing.Point(16, 160);
            this.ButtonCalibrate.Name = "ButtonCalibrate";
            this.ButtonCalibrate.Size = new System.Drawing.Size(120, 30);
            this.ButtonCalibrate.Text = "Try Again";
            this.ButtonCalibrate.UseVisualStyleBackColor = true;
            this.ButtonCalibrate.Click += new System.EventHandler(this.ButtonCalibrate_Click);
            // 
            // LabelPage
            // 
            this.LabelPage.Location = new System.Drawing.Point(16, 462);
            this.LabelPage.Name = "LabelPage";
            this.LabelPage.Size = new System.Drawing.Size(60, 20);
            this.LabelPage.Text = "4 / 4";
            // 
            // ButtonBack
            // 
            this.ButtonBack.Location = new System.Drawing.Point(440, 455);
            this.ButtonBack.Name = "ButtonBack";
            this.ButtonBack.Size = new System.Drawing.Size(90, 30);
            this.ButtonBack.Text = "Back";
            this.ButtonBack.UseVisualStyleBackColor = true;
            this.ButtonBack.Click += new System.EventHandler(this.ButtonBack_Click);
            // 
            // ButtonFinish
            // 
            this.ButtonFinish.Enabled = false;
            this.ButtonFinish.Location = new System.Drawing.Point(535, 455);
            this.ButtonFinish.Name = "ButtonFinish";
            this.ButtonFinish.Size = new System.Drawing.Size(90, 30);
            this.ButtonFinish.Text = "Finish";
            this.ButtonFinish.UseVisualStyleBackColor = true;
            this.ButtonFinish.Click += new System.EventHandler(this.ButtonFinish_Click);
            // 
            // Calibrating
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ButtonFinish);
            this.Controls.Add(this.ButtonBack);
            this.Controls.Add(this.LabelPage);
            this.Controls.Add(this.ButtonCalibrate);
            this.Controls.Add(this.LabelError);
            this.Controls.Add(this.LabelComplete);
            this.Controls.Add(this.LabelWorking);
            this.Controls.Add(this.PanelDescription);
            this.Name = "Calibrating";
            this.Size = new System.Drawing.Size(640, 500);
            this.VisibleChanged += new System.EventHandler(this.Calibrating_VisibleChanged);
            this.PanelDescription.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel PanelDescription;
        private System.Windows.Forms.Label LabelTitle;
        private System.Windows.Forms.Label LabelDescription;
        private System.Windows.Forms.Label LabelWorking;
        private System.Windows.Forms.Label LabelComplete;
        private System.Windows.Forms.Label LabelError;
        private System.Windows.Forms.Button ButtonCalibrate;
        private System.Windows.Forms.Label LabelPage;
        private System.Windows.Forms.Button ButtonBack;
        private System.Windows.Forms.Button ButtonFinish;
    }
}
