namespace DradaBex
{
    partial class MaskProperty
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaskProperty));
            this.LabelProperty = new System.Windows.Forms.Label();
            this.PanelTitleProperty = new System.Windows.Forms.Panel();
            this.HorzBorder1 = new System.Windows.Forms.Label();
            this.ButtonPreview = new System.Windows.Forms.Button();
            this.LabelEditMask = new System.Windows.Forms.Label();
            this.LabelShaleAndSize = new System.Windows.Forms.Label();
            this.LabelColor = new System.Windows.Forms.Label();
            this.ButtonMaskClear = new System.Windows.Forms.Button();
            this.CustomButtonRemoveMask = new DradaBex.Custom.CustomButton();
            this.CustomButtonAddMask = new DradaBex.Custom.CustomButton();
            this.CustomButtonMagenta = new DradaBex.Custom.CustomButton();
            this.CustomButtonGreen = new DradaBex.Custom.CustomButton();
            this.CustomButtonBlack = new DradaBex.Custom.CustomButton();
            this.CustomButtonLargeRound = new DradaBex.Custom.CustomButton();
            this.CustomButtonMiddleRound = new DradaBex.Custom.CustomButton();
            this.CustomButtonSmallRound = new DradaBex.Custom.CustomButton();
            this.CustomButtonLargeSquare = new DradaBex.Custom.CustomButton();
            this.CustomButtonMiddleSquare = new DradaBex.Custom.CustomButton();
            this.CustomButtonSmallSquare = new DradaBex.Custom.CustomButton();
            this.ToolTipMask = new System.Windows.Forms.ToolTip(this.components);
            this.PanelTitleProperty.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelProperty
            // 
            resources.ApplyResources(this.LabelProperty, "LabelProperty");
            this.LabelProperty.ForeColor = System.Drawing.Color.White;
            this.LabelProperty.Name = "LabelProperty";
            // 
            // PanelTitleProperty
            // 
            this.PanelTitleProperty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.PanelTitleProperty.Controls.Add(this.LabelProperty);
            resources.ApplyResources(this.PanelTitleProperty, "PanelTitleProperty");
            this.PanelTitleProperty.Name = "PanelTitleProperty";
            // 
            // HorzBorder1
            // 
            this.HorzBorder1.BackColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.HorzBorder1, "HorzBorder1");
            this.HorzBorder1.Name = "HorzBorder1";
            // 
            // ButtonPreview
            // 
            resources.ApplyResources(this.ButtonPreview, "ButtonPreview");
            this.ButtonPreview.Name = "ButtonPreview";
            this.ButtonPreview.UseVisualStyleBackColor = true;
            this.ButtonPreview.Click += new System.EventHandler(this.ButtonPreview_Click);
            // 
            // LabelEditMask
            // 
            resources.ApplyResources(this.LabelEditMask, "LabelEditMask");
            this.LabelEditMask.Name = "LabelEditMask";
            // 
            // LabelShaleAndSize
            // 
            resources.ApplyResources(this.LabelShaleAndSize, "LabelShaleAndSize");
            this.LabelShaleAndSize.Name = "LabelShaleAndSize";
            // 
            // LabelColor
            // 
            resources.ApplyResources(this.LabelColor, "LabelColor");
            this.LabelColor.Name = "LabelColor";
            // 
            // ButtonMaskClear
            // 
            resources.ApplyResources(this.ButtonMaskClear, "ButtonMaskClear");
            this.ButtonMaskClear.Name = "ButtonMaskClear";
            this.ButtonMaskClear.UseVisualStyleBackColor = true;
            this.ButtonMaskClear.Click += new System.EventHandler(this.ButtonMaskClear_Click);
            // 
            // CustomButtonRemoveMask
            // 
            this.CustomButtonRemoveMask.BackColor = System.Drawing.SystemColors.Control;
            this.CustomButtonRemoveMask.BorderColor = System.Drawing.Color.DarkGray;
            this.CustomButtonRemoveMask.Image = global::DradaBex.Properties.Resources.ic_mask_remove;
            resources.ApplyResources(this.CustomButtonRemoveMask, "CustomButtonRemoveMask");
            this.CustomButtonRemoveMask.MouseDownColor = System.Drawing.SystemColors.ControlLight;
            this.CustomButtonRemoveMask.MouseOverColor = System.Drawing.Color.LightGray;
            this.CustomButtonRemoveMask.Name = "CustomButtonRemoveMask";
            this.CustomButtonRemoveMask.Selected = false;
            this.ToolTipMask.SetToolTip(this.CustomButtonRemoveMask, resources.GetString("CustomButtonRemoveMask.ToolTip"));
            this.CustomButtonRemoveMask.UseVisualStyleBackColor = true;
            this.CustomButtonRemoveMask.Click += new System.EventHandler(this.CustomButtonRemoveMask_Click);
            // 
            // CustomButtonAddMask
            // 
            this.CustomButtonAddMask.BackColor = System.Drawing.SystemColors.Control;
            this.CustomButtonAddMask.BorderColor = System.Drawing.Color.DarkGray;
            this.CustomButtonAddMask.Image = global::DradaBex.Properties.Resources.ic_mask_add;
            resources.ApplyResources(this.CustomButtonAddMask, "CustomButtonAddMask");
            this.CustomButtonAddMask.MouseDownColor = System.Drawing.SystemColors.ControlLight;
            this.CustomButtonAddMask.MouseOverColor = System.Drawing.Color.LightGray;
            this.CustomButtonAddMask.Name = "CustomButtonAddMask";
            this.CustomButtonAddMask.Selected = false;
            this.ToolTipMask.SetToolTip(this.CustomButtonAddMask, resources.GetString("CustomButtonAddMask.ToolTip"));
            this.CustomButtonAddMask.UseVisualStyleBackColor = true;
            this.CustomButtonAddMask.Click += new System.EventHandler(this.CustomButtonAddMask_Click);
            // 
            // CustomButtonMagenta
            // 
            this.CustomButtonMagenta.BackColor = System.Drawing.SystemColors.Control;
            this.CustomButtonMagenta.BorderColor = System.Drawing.Color.DarkGray;
            this.CustomButtonMagenta.Image = global::DradaBex.Properties.Resources.ic_mask_magenta;
            resources.ApplyResources(this.CustomButtonMagenta, "CustomButtonMagenta");
            this.CustomButtonMagenta.MouseDownColor = System.Drawing.SystemColors.ControlLight;
            this.CustomButtonMagenta.MouseOverColor = System.Drawing.Color.LightGray;
            this.CustomButtonMagenta.Name = "CustomButtonMagenta";
            this.CustomButtonMagenta.Selected = false;
            this.CustomButtonMagenta.UseVisualStyleBackColor = true;
            this.CustomButtonMagenta.Click += new System.EventHandler(this.CustomButtonMagenta_Click);
            // 
            // CustomButtonGreen
            // 
            this.CustomButtonGreen.BackColor = System.Drawing.SystemColors.Control;
            this.CustomButtonGreen.BorderColor = System.Drawing.Color.DarkGray;
            this.CustomButtonGreen.Image = global::DradaBex.Properties.Resources.ic_mask_green;
            resources.ApplyResources(this.CustomButtonGreen, "CustomButtonGreen");
            this.CustomButtonGreen.MouseDownColor = System.Drawing.SystemColors.ControlLight;
            this.CustomButtonGreen.MouseOverColor = System.Drawing.Color.LightGray;
            this.CustomButtonGreen.Name = "CustomButtonGreen";
            this.CustomButtonGreen.Selected = false;
            this.CustomButtonGreen.UseVisualStyleBackColor = true;
            this.CustomButtonGreen.Click += new System.EventHandler(this.CustomButtonGreen_Click);
            // 
            // CustomButtonBlack
            // 
            this.CustomButtonBlack.BackColor = System.Drawing.SystemColors.Control;
            this.CustomButtonBlack.BorderColor = System.Drawing.Color.DarkGray;
            this.CustomButtonBlack.Image = global::DradaBex.Properties.Resources.ic_mask_black;
            resources.ApplyResources(this.CustomButtonBlack, "CustomButtonBlack");
            this.CustomButtonBlack.MouseDownColor = System.Drawing.SystemColors.ControlLight;
            this.CustomButtonBlack.MouseOverColor = System.Drawing.Color.LightGray;
            this.CustomButtonBlack.Name = "CustomButtonBlack";
            this.CustomButtonBlack.Selected = false;
            this.CustomButtonBlack.UseVisualStyleBackColor = true;
            this.CustomButtonBlack.Click += new System.EventHandler(this.CustomButtonBlack_Click);
            // 
            // CustomButtonLargeRound
            // 
            this.CustomButtonLargeRound.BackColor = System.Drawing.SystemColors.Control;
            this.CustomButtonLargeRound.BorderColor = System.Drawing.Color.DarkGray;
            resources.ApplyResources(this.CustomButtonLargeRound, "CustomButtonLargeRound");
            this.CustomButtonLargeRound.MouseDownColor = System.Drawing.SystemColors.ControlLight;
            this.CustomButtonLargeRound.MouseOverColor = System.Drawing.Color.LightGray;
            this.CustomButtonLargeRound.Name = "CustomButtonLargeRound";
            this.CustomButtonLargeRound.Selected = false;
            this.CustomButtonLargeRound.UseVisualStyleBackColor = true;
            this.CustomButtonLargeRound.Click += new System.EventHandler(this.CustomButtonLargeRound_Click);
            // 
            // CustomButtonMiddleRound
            // 
            this.CustomButtonMiddleRound.BackColor = System.Drawing.SystemColors.Control;
            this.CustomButtonMiddleRound.BorderColor = System.Drawing.Color.DarkGray;
            resources.ApplyResources(this.CustomButtonMiddleRound, "CustomButtonMiddleRound");
            this.CustomButtonMiddleRound.MouseDownColor = System.Drawing.SystemColors.ControlLight;
            this.CustomButtonMiddleRound.MouseOverColor = System.Drawing.Color.LightGray;
            this.CustomButtonMiddleRound.Name = "CustomButtonMiddleRound";
            this.CustomButtonMiddleRound.Selected = false;
            this.CustomButtonMiddleRound.UseVisualStyleBackColor = true;
            this.CustomButtonMiddleRound.Click += new System.EventHandler(this.CustomButtonMiddleRound_Click);
            // 
            // CustomButtonSmallRound
            // 
            this.CustomButtonSmallRound.BackColor = System.Drawing.SystemColors.Control;
            this.CustomButtonSmallRound.BorderColor = System.Drawing.Color.DarkGray;
            resources.ApplyResources(this.CustomButtonSmallRound, "CustomButtonSmallRound");
            this.CustomButtonSmallRound.MouseDownColor = System.Drawing.SystemColors.ControlLight;
            this.CustomButtonSmallRound.MouseOverColor = System.Drawing.Color.LightGray;
            this.CustomButtonSmallRound.Name = "CustomButtonSmallRound";
            this.CustomButtonSmallRound.Selected = false;
            this.CustomButtonSmallRound.UseVisualStyleBackColor = true;
            this.CustomButtonSmallRound.Click += new System.EventHandler(this.CustomButtonSmallRound_Click);
            // 
            // CustomButtonLargeSquare
            // 
            this.CustomButtonLargeSquare.BackColor = System.Drawing.SystemColors.Control;
            this.CustomButtonLargeSquare.BorderColor = System.Drawing.Color.DarkGray;
            resources.ApplyResources(this.CustomButtonLargeSquare, "CustomButtonLargeSquare");
            this.CustomButtonLargeSquare.MouseDownColor = System.Drawing.SystemColors.ControlLight;
            this.CustomButtonLargeSquare.MouseOverColor = System.Drawing.Color.LightGray;
            this.CustomButtonLargeSquare.Name = "CustomButtonLargeSquare";
            this.CustomButtonLargeSquare.Selected = false;
            this.CustomButtonLargeSquare.UseVisualStyleBackColor = true;
            this.CustomButtonLargeSquare.Click += new System.EventHandler(this.CustomButtonLargeSquare_Click);
            // 
            // CustomButtonMiddleSquare
            // 
            this.CustomButtonMiddleSquare.BackColor = System.Drawing.SystemColors.Control;
            this.CustomButtonMiddleSquare.BorderColor = System.Drawing.Color.DarkGray;
            resources.ApplyResources(this.CustomButtonMiddleSquare, "CustomButtonMiddleSquare");
            this.CustomButtonMiddleSquare.MouseDownColor = System.Drawing.SystemColors.ControlLight;
            this.CustomButtonMiddleSquare.MouseOverColor = System.Drawing.Color.LightGray;
            this.CustomButtonMiddleSquare.Name = "CustomButtonMiddleSquare";
            this.CustomButtonMiddleSquare.Selected = false;
            this.CustomButtonMiddleSquare.UseVisualStyleBackColor = true;
            this.CustomButtonMiddleSquare.Click += new System.EventHandler(this.CustomButtonMiddleSquare_Click);
            // 
            // CustomButtonSmallSquare
            // 
            this.CustomButtonSmallSquare.BackColor = System.Drawing.SystemColors.Control;
            this.CustomButtonSmallSquare.BorderColor = System.Drawing.Color.DarkGray;
            resources.ApplyResources(this.CustomButtonSmallSquare, "CustomButtonSmallSquare");
            this.CustomButtonSmallSquare.MouseDownColor = System.Drawing.SystemColors.ControlLight;
            this.CustomButtonSmallSquare.MouseOverColor = System.Drawing.Color.LightGray;
            this.CustomButtonSmallSquare.Name = "CustomButtonSmallSquare";
            this.CustomButtonSmallSquare.Selected = false;
            this.CustomButtonSmallSquare.UseVisualStyleBackColor = true;
            this.CustomButtonSmallSquare.Click += new System.EventHandler(this.CustomButtonSmallSquare_Click);
            // 
            // ToolTipMask
            // 
            this.ToolTipMask.AutoPopDelay = 5000;
            this.ToolTipMask.InitialDelay = 1000;
            this.ToolTipMask.ReshowDelay = 100;
            // 
            // MaskProperty
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.ButtonMaskClear);
            this.Controls.Add(this.CustomButtonMagenta);
            this.Controls.Add(this.CustomButtonGreen);
            this.Controls.Add(this.CustomButtonBlack);
            this.Controls.Add(this.LabelColor);
            this.Controls.Add(this.CustomButtonLargeRound);
            this.Controls.Add(this.CustomButtonMiddleRound);
            this.Controls.Add(this.CustomButtonSmallRound);
            this.Controls.Add(this.CustomButtonLargeSquare);
            this.Controls.Add(this.CustomButtonMiddleSquare);
            this.Controls.Add(this.CustomButtonSmallSquare);
            this.Controls.Add(this.LabelShaleAndSize);
            this.Controls.Add(this.CustomButtonRemoveMask);
            this.Controls.Add(this.CustomButtonAddMask);
            this.Controls.Add(this.LabelEditMask);
            this.Controls.Add(this.ButtonPreview);
            this.Controls.Add(this.HorzBorder1);
            this.Controls.Add(this.PanelTitleProperty);
            resources.ApplyResources(this, "$this");
            this.Name = "MaskProperty";
            this.Load += new System.EventHandler(this.MaskProperty_Load);
            this.PanelTitleProperty.ResumeLayout(false);
            this.PanelTitleProperty.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label LabelProperty;
        private System.Windows.Forms.Panel PanelTitleProperty;
        private System.Windows.Forms.Label HorzBorder1;
        private System.Windows.Forms.Button ButtonPreview;
        private System.Windows.Forms.Label LabelEditMask;
        private DradaBex.Custom.CustomButton CustomButtonAddMask;
        private DradaBex.Custom.CustomButton CustomButtonRemoveMask;
        private System.Windows.Forms.Label LabelShaleAndSize;
        private DradaBex.Custom.CustomButton CustomButtonSmallSquare;
        private DradaBex.Custom.CustomButton CustomButtonMiddleSquare;
        private DradaBex.Custom.CustomButton CustomButtonLargeSquare;
        private DradaBex.Custom.CustomButton CustomButtonLargeRound;
        private DradaBex.Custom.CustomButton CustomButtonMiddleRound;
        private DradaBex.Custom.CustomButton CustomButtonSmallRound;
        private System.Windows.Forms.Label LabelColor;
        private DradaBex.Custom.CustomButton CustomButtonBlack;
        private DradaBex.Custom.CustomButton CustomButtonGreen;
        private DradaBex.Custom.CustomButton CustomButtonMagenta;
        private System.Windows.Forms.Button ButtonMaskClear;
        private System.Windows.Forms.ToolTip ToolTipMask;
    }
}
