namespace AccuLine
{
    partial class CreateTemplate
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateTemplate));
            this.ButtonCreate = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.LabelRegister = new System.Windows.Forms.Label();
            this.LabelSelect = new System.Windows.Forms.Label();
            this.ComboBoxOverlays = new System.Windows.Forms.ComboBox();
            this.HorzBorder1 = new System.Windows.Forms.Label();
            this.LabelTemplate = new System.Windows.Forms.Label();
            this.RadioButtonTemp0 = new System.Windows.Forms.RadioButton();
            this.RadioButtonTemp1 = new System.Windows.Forms.RadioButton();
            this.LabelName = new System.Windows.Forms.Label();
            this.PlaceholderTextBoxName = new DradaBex.PlaceholderTextBox();
            this.CreateTemplatePanelImage = new DradaBex.CreateTemplatePanel();
            this.ButtonHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ButtonCreate
            // 
            resources.ApplyResources(this.ButtonCreate, "ButtonCreate");
            this.ButtonCreate.Name = "ButtonCreate";
            this.ButtonCreate.UseVisualStyleBackColor = true;
            this.ButtonCreate.Click += new System.EventHandler(this.ButtonRegister_Click);
            // 
            // ButtonCancel
            // 
            resources.ApplyResources(this.ButtonCancel, "ButtonCancel");
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // LabelRegister
            // 
            resources.ApplyResources(this.LabelRegister, "LabelRegister");
            this.LabelRegister.Name = "LabelRegister";
            // 
            // LabelSelect
            // 
            resources.ApplyResources(this.LabelSelect, "LabelSelect");
            this.LabelSelect.Name = "LabelSelect";
            // 
            // ComboBoxOverlays
            // 
            resources.ApplyResources(this.ComboBoxOverlays, "ComboBoxOverlays");
            this.ComboBoxOverlays.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxOverlays.FormattingEnabled = true;
            this.ComboBoxOverlays.Name = "ComboBoxOverlays";
            this.ComboBoxOverlays.SelectedIndexChanged += new System.EventHandler(this.ComboBoxOverlays_SelectedIndexChanged);
            // 
            // HorzBorder1
            // 
            resources.ApplyResources(this.HorzBorder1, "HorzBorder1");
            this.HorzBorder1.BackColor = System.Drawing.Color.LightGray;
            this.HorzBorder1.Name = "HorzBorder1";
            // 
            // LabelTemplate
            // 
            resources.ApplyResources(this.LabelTemplate, "LabelTemplate");
            this.LabelTemplate.Name = "LabelTemplate";
            // 
            // RadioButtonTemp0
            // 
            resources.ApplyResources(this.RadioButtonTemp0, "RadioButtonTemp0");
            this.RadioButtonTemp0.BackColor = System.Drawing.SystemColors.Control;
            this.RadioButtonTemp0.Image = global::AccuLine.Properties.Resources.ic_brank;
            this.RadioButtonTemp0.Name = "RadioButtonTemp0";
            this.RadioButtonTemp0.TabStop = true;
            this.RadioButtonTemp0.UseVisualStyleBackColor = true;
            // 
            // RadioButtonTemp1
            // 
            resources.ApplyResources(this.RadioButtonTemp1, "RadioButtonTemp1");
            this.RadioButtonTemp1.Image = global::AccuLine.Properties.Resources.ic_brank;
            this.RadioButtonTemp1.Name = "RadioButtonTemp1";
            this.RadioButtonTemp1.TabStop = true;
            this.RadioButtonTemp1.UseVisualStyleBackColor = true;
            // 
            // LabelName
            // 
            resources.ApplyResources(this.LabelName, "LabelName");
            this.LabelName.Name = "LabelName";
            // 
            // PlaceholderTextBoxName
            // 
            resources.ApplyResources(this.PlaceholderTextBoxName, "PlaceholderTextBoxName");
            this.PlaceholderTextBoxName.Name = "PlaceholderTextBoxName";
            this.PlaceholderTextBoxName.PlaceholderColor = System.Drawing.Color.Empty;
            this.PlaceholderTextBoxName.PlaceholderText = "New Template";
            // 
            // CreateTemplatePanelImage
            // 
            resources.ApplyResources(this.CreateTemplatePanelImage, "CreateTemplatePanelImage");
            this.CreateTemplatePanelImage.baseOverlay = null;
            this.CreateTemplatePanelImage.Name = "CreateTemplatePanelImage";
            // 
            // ButtonHelp
            // 
            resources.ApplyResources(this.ButtonHelp, "ButtonHelp");
            this.ButtonHelp.FlatAppearance.BorderSize = 0;
            this.ButtonHelp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ButtonHelp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ButtonHelp.Image = global::AccuLine.Properties.Resources.ic_help;
            this.ButtonHelp.Name = "ButtonHelp";
            this.ButtonHelp.UseVisualStyleBackColor = true;
            this.ButtonHelp.Click += new System.EventHandler(this.ButtonHelp_Click);
            // 
            // CreateTemplate
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ButtonHelp);
            this.Controls.Add(this.PlaceholderTextBoxName);
            this.Controls.Add(this.LabelName);
            this.Controls.Add(this.RadioButtonTemp1);
            this.Controls.Add(this.RadioButtonTemp0);
            this.Controls.Add(this.LabelTemplate);
            this.Controls.Add(this.HorzBorder1);
            this.Controls.Add(this.ComboBoxOverlays);
            this.Controls.Add(this.LabelSelect);
            this.Controls.Add(this.LabelRegister);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonCreate);
            this.Controls.Add(this.CreateTemplatePanelImage);
            this.DoubleBuffered = true;
            this.Name = "CreateTemplate";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CreateTemplate_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DradaBex.CreateTemplatePanel CreateTemplatePanelImage;
        private System.Windows.Forms.Button ButtonCreate;
        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.Label LabelRegister;
        private System.Windows.Forms.Label LabelSelect;
        private System.Windows.Forms.ComboBox ComboBoxOverlays;
        private System.Windows.Forms.Label HorzBorder1;
        private System.Windows.Forms.Label LabelTemplate;
        private System.Windows.Forms.RadioButton RadioButtonTemp0;
        private System.Windows.Forms.RadioButton RadioButtonTemp1;
        private System.Windows.Forms.Label LabelName;
        private DradaBex.PlaceholderTextBox PlaceholderTextBoxName;
        private System.Windows.Forms.Button ButtonHelp;
    }
}
