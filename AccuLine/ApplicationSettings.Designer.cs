namespace AccuLine
{
    partial class ApplicationSettings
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
            this.LabelChessboard = new System.Windows.Forms.Label();
            this.NumericUpDownChessboardWidth = new System.Windows.Forms.NumericUpDown();
            this.LabelBy = new System.Windows.Forms.Label();
            this.NumericUpDownChessboardHeight = new System.Windows.Forms.NumericUpDown();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownChessboardWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownChessboardHeight)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelChessboard
            // 
            this.LabelChessboard.AutoSize = true;
            this.LabelChessboard.Location = new System.Drawing.Point(12, 18);
            this.LabelChessboard.Name = "LabelChessboard";
            this.LabelChessboard.Text = "Calibration chessboard (squares)";
            // 
            // NumericUpDownChessboardWidth
            // 
            this.NumericUpDownChessboardWidth.Location = new System.Drawing.Point(220, 16);
            this.NumericUpDownChessboardWidth.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.NumericUpDownChessboardWidth.Maximum = new decimal(new int[] { 24, 0, 0, 0 });
            this.NumericUpDownChessboardWidth.Name = "NumericUpDownChessboardWidth";
            this.NumericUpDownChessboardWidth.Size = new System.Drawing.Size(50, 22);
            // 
            // LabelBy
            // 
            this.LabelBy.AutoSize = true;
            this.LabelBy.Location = new System.Drawing.Point(276, 18);
            this.LabelBy.Name = "LabelBy";
            this.LabelBy.Text = "x";
            // 
            // NumericUpDownChessboardHeight
            // 
            this.NumericUpDownChessboardHeight.Location = new System.Drawing.Point(294, 16);
            this.NumericUpDownChessboardHeight.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.NumericUpDownChessboardHeight.Maximum = new decimal(new int[] { 24, 0, 0, 0 });
            this.NumericUpDownChessboardHeight.Name = "NumericUpDownChessboardHeight";
            this.NumericUpDownChessboardHeight.Size = new System.Drawing.Size(50, 22);
            // 
            // ButtonOK
            // 
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(168, 56);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(85, 28);
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(259, 56);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(85, 28);
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ApplicationSettings
            // 
            this.AcceptButton = this.ButtonOK;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(356, 96);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.NumericUpDownChessboardHeight);
            this.Controls.Add(this.LabelBy);
            this.Controls.Add(this.NumericUpDownChessboardWidth);
            this.Controls.Add(this.LabelChessboard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApplicationSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Application Settings";
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownChessboardWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownChessboardHeight)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label LabelChessboard;
        private System.Windows.Forms.NumericUpDown NumericUpDownChessboardWidth;
        private System.Windows.Forms.Label LabelBy;
        private System.Windows.Forms.NumericUpDown NumericUpDownChessboardHeight;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button ButtonCancel;
    }
}
