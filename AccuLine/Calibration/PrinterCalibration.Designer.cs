namespace AccuLine.Calibration
{
    partial class PrinterCalibration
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterCalibration));
            this.SuspendLayout();
            // 
            // PrinterCalibration
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterCalibration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrinterCalibration_FormClosing);
            this.Load += new System.EventHandler(this.PrinterCalibration_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
