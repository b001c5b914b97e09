using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace AccuLine
{
	public partial class SelectApp : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;

		#region デザイナで生成されたコード

		//フォームがコンポーネントの一覧をクリーンアップするために dispose をオーバーライドします。
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
				
		//メモ: 以下のプロシージャは Windows フォーム デザイナで必要です。
		//Windows フォーム デザイナを使用して変更できます。  
		//コード エディタは使用しないでください。
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectApp));
            this.LabelDescription = new System.Windows.Forms.Label();
            this.RadioButtonAccuLineGTX4 = new System.Windows.Forms.RadioButton();
            this.RadioButtonAccuLineGT3 = new System.Windows.Forms.RadioButton();
            this.RadioButtonAS300X = new System.Windows.Forms.RadioButton();
            this.RadioButtonAS300 = new System.Windows.Forms.RadioButton();
            this.RadioButtonNone = new System.Windows.Forms.RadioButton();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LabelDescription
            // 
            resources.ApplyResources(this.LabelDescription, "LabelDescription");
            this.LabelDescription.Name = "LabelDescription";
            // 
            // RadioButtonAccuLineGTX4
            // 
            resources.ApplyResources(this.RadioButtonAccuLineGTX4, "RadioButtonAccuLineGTX4");
            this.RadioButtonAccuLineGTX4.Name = "RadioButtonAccuLineGTX4";
            this.RadioButtonAccuLineGTX4.TabStop = true;
            this.RadioButtonAccuLineGTX4.UseVisualStyleBackColor = true;
            this.RadioButtonAccuLineGTX4.CheckedChanged += new System.EventHandler(this.RadioButtonAccuLineGTX4_CheckedChanged);
            // 
            // RadioButtonAccuLineGT3
            // 
            resources.ApplyResources(this.RadioButtonAccuLineGT3, "RadioButtonAccuLineGT3");
            this.RadioButtonAccuLineGT3.Name = "RadioButtonAccuLineGT3";
            this.RadioButtonAccuLineGT3.TabStop = true;
            this.RadioButtonAccuLineGT3.UseVisualStyleBackColor = true;
            this.RadioButtonAccuLineGT3.CheckedChanged += new System.EventHandler(this.RadioButtonAccuLineGT3_CheckedChanged);
            // 
            // RadioButtonAS300X
            // 
            resources.ApplyResources(this.RadioButtonAS300X, "RadioButtonAS300X");
            this.RadioButtonAS300X.Name = "RadioButtonAS300X";
            this.RadioButtonAS300X.TabStop = true;
            this.RadioButtonAS300X.UseVisualStyleBackColor = true;
            this.RadioButtonAS300X.CheckedChanged += new System.EventHandler(this.RadioButtonAS300X_CheckedChanged);
            // 
            // RadioButtonAS300
            // 
            resources.ApplyResources(this.RadioButtonAS300, "RadioButtonAS300");
            this.RadioButtonAS300.Name = "RadioButtonAS300";
            this.RadioButtonAS300.TabStop = true;
            this.RadioButtonAS300.UseVisualStyleBackColor = true;
            this.RadioButtonAS300.CheckedChanged += new System.EventHandler(this.RadioButtonAS300_CheckedChanged);
            // 
            // RadioButtonNone
            // 
            resources.ApplyResources(this.RadioButtonNone, "RadioButtonNone");
            this.RadioButtonNone.Name = "RadioButtonNone";
            this.RadioButtonNone.TabStop = true;
            this.RadioButtonNone.UseVisualStyleBackColor = true;
            this.RadioButtonNone.CheckedChanged += new System.EventHandler(this.RadioButtonNone_CheckedChanged);
            // 
            // ButtonOK
            // 
            resources.ApplyResources(this.ButtonOK, "ButtonOK");
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // SelectApp
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.RadioButtonNone);
            this.Controls.Add(this.RadioButtonAS300);
            this.Controls.Add(this.RadioButtonAS300X);
            this.Controls.Add(this.RadioButtonAccuLineGT3);
            this.Controls.Add(this.RadioButtonAccuLineGTX4);
            this.Controls.Add(this.LabelDescription);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectApp";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SelectApp_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private System.Windows.Forms.Label LabelDescription;
        private System.Windows.Forms.RadioButton RadioButtonAccuLineGTX4;
        private System.Windows.Forms.RadioButton RadioButtonAccuLineGT3;
        private System.Windows.Forms.RadioButton RadioButtonAS300X;
        private System.Windows.Forms.RadioButton RadioButtonAS300;
        private System.Windows.Forms.RadioButton RadioButtonNone;
        private System.Windows.Forms.Button ButtonOK;
	}
}
