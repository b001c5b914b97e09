using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace AccuLine
{
	public partial class CreateTemplateHelp : System.Windows.Forms.Form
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateTemplateHelp));
            this.PictureBoxOK = new System.Windows.Forms.PictureBox();
            this.PictureBoxNG1 = new System.Windows.Forms.PictureBox();
            this.PictureBoxNG2 = new System.Windows.Forms.PictureBox();
            this.PictureBoxExample = new System.Windows.Forms.PictureBox();
            this.LabelTitle = new System.Windows.Forms.Label();
            this.LabelDescription = new System.Windows.Forms.Label();
            this.LabelExample = new System.Windows.Forms.Label();
            this.LabelOK = new System.Windows.Forms.Label();
            this.LabelNG = new System.Windows.Forms.Label();
            this.ButtonClose = new System.Windows.Forms.Button();
            this.LabelLine = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxNG1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxNG2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxExample)).BeginInit();
            this.SuspendLayout();
            // 
            // PictureBoxOK
            // 
            resources.ApplyResources(this.PictureBoxOK, "PictureBoxOK");
            this.PictureBoxOK.Image = global::AccuLine.Properties.Resources.OK_crop;
            this.PictureBoxOK.Name = "PictureBoxOK";
            this.PictureBoxOK.TabStop = false;
            // 
            // PictureBoxNG1
            // 
            resources.ApplyResources(this.PictureBoxNG1, "PictureBoxNG1");
            this.PictureBoxNG1.Image = global::AccuLine.Properties.Resources.NG1_crop;
            this.PictureBoxNG1.Name = "PictureBoxNG1";
            this.PictureBoxNG1.TabStop = false;
            // 
            // PictureBoxNG2
            // 
            resources.ApplyResources(this.PictureBoxNG2, "PictureBoxNG2");
            this.PictureBoxNG2.Image = global::AccuLine.Properties.Resources.NG2_crop;
            this.PictureBoxNG2.Name = "PictureBoxNG2";
            this.PictureBoxNG2.TabStop = false;
            // 
            // PictureBoxExample
            // 
            resources.ApplyResources(this.PictureBoxExample, "PictureBoxExample");
            this.PictureBoxExample.Image = global::AccuLine.Properties.Resources.Star_ichimatsu;
            this.PictureBoxExample.Name = "PictureBoxExample";
            this.PictureBoxExample.TabStop = false;
            // 
            // LabelTitle
            // 
            resources.ApplyResources(this.LabelTitle, "LabelTitle");
            this.LabelTitle.Name = "LabelTitle";
            // 
            // LabelDescription
            // 
            resources.ApplyResources(this.LabelDescription, "LabelDescription");
            this.LabelDescription.Name = "LabelDescription";
            // 
            // LabelExample
            // 
            resources.ApplyResources(this.LabelExample, "LabelExample");
            this.LabelExample.Name = "LabelExample";
            // 
            // LabelOK
            // 
            resources.ApplyResources(this.LabelOK, "LabelOK");
            this.LabelOK.Name = "LabelOK";
            // 
            // LabelNG
            // 
            resources.ApplyResources(this.LabelNG, "LabelNG");
            this.LabelNG.Name = "LabelNG";
            // 
            // ButtonClose
            // 
            resources.ApplyResources(this.ButtonClose, "ButtonClose");
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.UseVisualStyleBackColor = true;
            this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // LabelLine
            // 
            resources.ApplyResources(this.LabelLine, "LabelLine");
            this.LabelLine.BackColor = System.Drawing.Color.LightGray;
            this.LabelLine.Name = "LabelLine";
            // 
            // CreateTemplateHelp
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LabelLine);
            this.Controls.Add(this.ButtonClose);
            this.Controls.Add(this.LabelNG);
            this.Controls.Add(this.LabelOK);
            this.Controls.Add(this.LabelExample);
            this.Controls.Add(this.LabelDescription);
            this.Controls.Add(this.LabelTitle);
            this.Controls.Add(this.PictureBoxExample);
            this.Controls.Add(this.PictureBoxNG2);
            this.Controls.Add(this.PictureBoxNG1);
            this.Controls.Add(this.PictureBoxOK);
            this.Name = "CreateTemplateHelp";
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxNG1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxNG2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxExample)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private System.Windows.Forms.PictureBox PictureBoxOK;
        private System.Windows.Forms.PictureBox PictureBoxNG1;
        private System.Windows.Forms.PictureBox PictureBoxNG2;
        private System.Windows.Forms.PictureBox PictureBoxExample;
        private System.Windows.Forms.Label LabelTitle;
        private System.Windows.Forms.Label LabelDescription;
        private System.Windows.Forms.Label LabelExample;
        private System.Windows.Forms.Label LabelOK;
        private System.Windows.Forms.Label LabelNG;
        private System.Windows.Forms.Button ButtonClose;
        private System.Windows.Forms.Label LabelLine;
	}
}
