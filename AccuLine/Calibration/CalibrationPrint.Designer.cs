namespace AccuLine.Calibration
{
    partial class CalibrationPrint
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationPrint));
            this.PanelDescription = new System.Windows.Forms.Panel();
            this.LabelDescription = new System.Windows.Forms.Label();
            this.LabelTitle = new System.Windows.Forms.Label();
            this.PictureBoxPrinter = new System.Windows.Forms.PictureBox();
            this.PictureBoxChessboard = new System.Windows.Forms.PictureBox();
            this.LabelPrinter = new System.Windows.Forms.Label();
            this.ComboBoxPrinters = new System.Windows.Forms.ComboBox();
            this.ButtonPrint = new System.Windows.Forms.Button();
            this.ButtonNext = new System.Windows.Forms.Button();
            this.LabelPage = new System.Windows.Forms.Label();
            this.PanelDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxPrinter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxChessboard)).BeginInit();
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
            // PictureBoxPrinter
            // 
            this.PictureBoxPrinter.Image = global::AccuLine.Properties.Resources.img_calibrationprint_gtx4;
            resources.ApplyResources(this.PictureBoxPrinter, "PictureBoxPrinter");
            this.PictureBoxPrinter.Name = "PictureBoxPrinter";
            this.PictureBoxPrinter.TabStop = false;
            // 
            // PictureBoxChessboard
            // 
            this.PictureBoxChessboard.Image = global::AccuLine.Properties.Resources.img_chessboard;
            resources.ApplyResources(this.PictureBoxChessboard, "PictureBoxChessboard");
            this.PictureBoxChessboard.Name = "PictureBoxChessboard";
            this.PictureBoxChessboard.TabStop = false;
            // 
            // LabelPrinter
            // 
            resources.ApplyResources(this.LabelPrinter, "LabelPrinter");
            this.LabelPrinter.Name = "LabelPrinter";
            // 
            // ComboBoxPrinters
            // 
            this.ComboBoxPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxPrinters.FormattingEnabled = true;
            resources.ApplyResources(this.ComboBoxPrinters, "ComboBoxPrinters");
            this.ComboBoxPrinters.Name = "ComboBoxPrinters";
            this.ComboBoxPrinters.SelectedValueChanged += new System.EventHandler(this.ComboBoxPrinters_SelectedValueChanged);
            this.ComboBoxPrinters.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxPrinters_KeyPress);
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.ButtonPrint, "ButtonPrint");
            this.ButtonPrint.Name = "ButtonPrint";
            this.ButtonPrint.UseVisualStyleBackColor = true;
            this.ButtonPrint.Click += new System.EventHandler(this.ButtonPrint_Click);
            // 
            // ButtonNext
            // 
            this.ButtonNext.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.ButtonNext, "ButtonNext");
            this.ButtonNext.Name = "ButtonNext";
            this.ButtonNext.UseVisualStyleBackColor = true;
            this.ButtonNext.Click += new System.EventHandler(this.ButtonNext_Click);
            // 
            // LabelPage
            // 
            resources.ApplyResources(this.LabelPage, "LabelPage");
            this.LabelPage.Name = "LabelPage";
            // 
            // CalibrationPrint
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LabelPage);
            this.Controls.Add(this.ButtonNext);
            this.Controls.Add(this.ButtonPrint);
            this.Controls.Add(this.ComboBoxPrinters);
            this.Controls.Add(this.LabelPrinter);
            this.Controls.Add(this.PictureBoxChessboard);
            this.Controls.Add(this.PictureBoxPrinter);
            this.Controls.Add(this.PanelDescription);
            this.Name = "CalibrationPrint";
            this.Load += new System.EventHandler(this.CalibrationPrint_Load);
            this.VisibleChanged += new System.EventHandler(this.CalibrationPrint_VisibleChanged);
            this.PanelDescription.ResumeLayout(false);
            this.PanelDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxPrinter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxChessboard)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel PanelDescription;
        private System.Windows.Forms.Label LabelTitle;
        private System.Windows.Forms.Label LabelDescription;
        private System.Windows.Forms.PictureBox PictureBoxPrinter;
        private System.Windows.Forms.PictureBox PictureBoxChessboard;
        private System.Windows.Forms.Label LabelPrinter;
        private System.Windows.Forms.ComboBox ComboBoxPrinters;
        private System.Windows.Forms.Button ButtonPrint;
        private System.Windows.Forms.Button ButtonNext;
        private System.Windows.Forms.Label LabelPage;
    }
}
