namespace DradaBex
{
    partial class UnitConversionNumericUpDown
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

        #region コンポーネント デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.NumericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.LabelUnit = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown1)).BeginInit();
            this.SuspendLayout();
            // 
            // NumericUpDown1
            // 
            this.NumericUpDown1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NumericUpDown1.DecimalPlaces = 2;
            this.NumericUpDown1.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.NumericUpDown1.Location = new System.Drawing.Point(3, 0);
            this.NumericUpDown1.Maximum = new decimal(new int[] {
            42,
            0,
            0,
            0});
            this.NumericUpDown1.Name = "NumericUpDown1";
            this.NumericUpDown1.Size = new System.Drawing.Size(88, 22);
            this.NumericUpDown1.TabIndex = 0;
            this.NumericUpDown1.ValueChanged += new System.EventHandler(this.NumericUpDown1_ValueChanged);
            this.NumericUpDown1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericUpDown1_KeyPress);
            this.NumericUpDown1.Leave += new System.EventHandler(this.NumericUpDown1_Leave);
            // 
            // LabelUnit
            // 
            this.LabelUnit.AutoSize = true;
            this.LabelUnit.BackColor = System.Drawing.SystemColors.Window;
            this.LabelUnit.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelUnit.Location = new System.Drawing.Point(51, 3);
            this.LabelUnit.Name = "LabelUnit";
            this.LabelUnit.Size = new System.Drawing.Size(20, 15);
            this.LabelUnit.TabIndex = 1;
            this.LabelUnit.Text = "in.";
            // 
            // UnitConversionNumericUpDown
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.LabelUnit);
            this.Controls.Add(this.NumericUpDown1);
            this.Name = "UnitConversionNumericUpDown";
            this.Size = new System.Drawing.Size(91, 22);
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDown1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.NumericUpDown NumericUpDown1;
        private System.Windows.Forms.Label LabelUnit;
    }
}
