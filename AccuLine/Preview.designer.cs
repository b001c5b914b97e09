using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace AccuLine
{
	public partial class Preview : System.Windows.Forms.Form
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccuLine.Preview));
			this.PictureBoxPreview = new System.Windows.Forms.PictureBox();
			this.ButtonOK = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.PictureBoxPreview)).BeginInit();
			this.SuspendLayout();
			// 
			// PictureBoxPreview
			// 
			resources.ApplyResources(this.PictureBoxPreview, "PictureBoxPreview");
			this.PictureBoxPreview.Name = "PictureBoxPreview";
			this.PictureBoxPreview.TabStop = false;
			// 
			// ButtonOK
			// 
			resources.ApplyResources(this.ButtonOK, "ButtonOK");
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			// 
			// Preview
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.PictureBoxPreview);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Preview";
			this.Load += new System.EventHandler(this.Preview_Load);
			((System.ComponentModel.ISupportInitialize)(this.PictureBoxPreview)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

        private System.Windows.Forms.PictureBox PictureBoxPreview;
        private System.Windows.Forms.Button ButtonOK;
	}
}
