/*
 * Lays out a properties panel for one selected object: width and height fields with pixel limits
 * and a unit choice, a lock-aspect-ratio box, a rotation angle field, a transparency slider and
 * number field, and flip, duplicate and delete buttons. Public properties read and write the inner
 * controls directly. Each inner change or click is passed out unchanged as a matching public
 * event, so the host decides what to do with it. The transparency slider and number field are both
 * bound to the Value member of one binding source. The constructor runs the designer setup first
 * and only then supplies the data object and the size limits.
 */
using System.ComponentModel;
using System.Windows.Forms;

using ASControl.Control;

using SelvaLix.Code;

namespace DradaBex
{
	public class SelectProperty : UserControl
	{
		/// <summary>
		/// InitializeComponent must run first: it creates every inner control and sets both size
		/// fields' pixel limits to 0, which the lines below then overwrite.
		/// </summary>
		public SelectProperty()
		{
			InitializeComponent();

			// The designer code gives the binding source only the BindingData type; an instance is
			// assigned here so the two transparency bindings have an object to read and write.
			BindingSourceTransparency.DataSource = new BindingData();

			// 物件の高さを設定
			UnitNumericUpDownHeight.MaxPixelValue = 500000;
			// Width and height accept 0.1 to 500000 pixels; these replace the designer values of 0
			// for both limits.
			UnitNumericUpDownHeight.MinPixelValue = 0.1m;
			// 物件の幅を設定
			UnitNumericUpDownWidth.MaxPixelValue = 500000;
			UnitNumericUpDownWidth.MinPixelValue = 0.1m;
		}

		public event LockAspectRatioCheckedChangedEventHandler LockAspectRatioCheckedChanged;

		// CheckBoxLockAspectRatioのチェック状態 戻り値 : Boolean
		public bool LockAspectRatioChecked
		{
			get => CheckBoxLockAspectRatio.Checked;
			// Setting a different value makes the check box raise CheckedChanged, so
			// LockAspectRatioCheckedChanged is raised for changes made from code as well as by the
			// user.
			set => CheckBoxLockAspectRatio.Checked = value;
		}

		// プロパティのサイズで、幅高さのサイズに比率を合わせる (イベント)
		private void CheckBoxLockAspectRatio_CheckedChanged(object sender, System.EventArgs e)
		{
			// With no subscriber nothing happens. The sender passed on is the inner check box, not
			// this control; every relay handler below follows the same pattern.
			if (LockAspectRatioCheckedChanged != null)
				LockAspectRatioCheckedChanged(sender, e);
		}

		public event NumericUpDownAngleValueChangedEventHandler NumericUpDownAngleValueChanged;

		// NumericUpDownAngleの値 戻り値: Decimal
		public decimal NumericUpDownAngleValue
		{
			get => NumericUpDownAngle.Value;

			// The angle field runs from -180 to 180, so an out-of-range value is shifted by one
			// full turn before it is stored: 200 becomes -160 and -190 becomes 170. The shift is
			// applied once, so a value more than a full turn outside the range is still outside it
			// afterwards.
			set
			{
				// 最低値
				if (value < NumericUpDownAngle.Minimum)
					value = 360 + value;

				// 最高値
				else if (value > NumericUpDownAngle.Maximum)
					value = value - 360;

				NumericUpDownAngle.Value = value;
			}
		}

		// 回転させて、それを反映
		private void NumericUpDownAngle_ValueChanged(object sender, System.EventArgs e)
		{
			if (NumericUpDownAngleValueChanged != null)
				NumericUpDownAngleValueChanged(sender, e);
		}

		public event NumericUpDownTransparencyValueChangedEventHandler NumericUpDownTransparencyValueChanged;

		// NumericUpDownTransparencyの値 戻り値: Decimal
		public decimal NumericUpDownTransparencyValue
		{
			get => NumericUpDownTransparency.Value;

			set => NumericUpDownTransparency.Value = value;
		}

		// 透明度のNumericUpDownの値が変更された (イベント)
		private void NumericUpDownTransparency_ValueChanged(object sender, System.EventArgs e)
		{
			if (NumericUpDownTransparencyValueChanged != null)
				NumericUpDownTransparencyValueChanged(sender, e);
		}

		/// <summary>
		/// Mouse down, value change and mouse up are relayed as separate events, so a host can tell
		/// the start and end of a drag apart from the value steps in between.
		/// </summary>
		public event TrackBarTransparencyMouseDownEventHandler TrackBarTransparencyMouseDown;

		public event TrackBarTransparencyValueChangedEventHandler TrackBarTransparencyValueChanged;

		public event TrackBarTransparencyMouseUpEventHandler TrackBarTransparencyMouseUp;

		// 透明度の値 戻り値: Int
		public int TrackBarTransparencyValue
		{
			get => TrackBarTransparency.Value;

			// The track bar's range is 0 to 100; a standard TrackBar throws
			// ArgumentOutOfRangeException for values outside it and raises ValueChanged only when
			// the value actually changes.
			set => TrackBarTransparency.Value = value;
		}

		private void TrackBarTransparency_MouseDown(object sender, MouseEventArgs e)
		{
			if (TrackBarTransparencyMouseDown != null)
				TrackBarTransparencyMouseDown(sender, e);
		}

		// 透明度のTrackBarの値が変更された (イベント)
		private void TrackBarTransparency_ValueChanged(object sender, System.EventArgs e)
		{
			if (TrackBarTransparencyValueChanged != null)
				TrackBarTransparencyValueChanged(sender, e);
		}

		private void TrackBarTransparency_MouseUp(object sender, MouseEventArgs e)
		{
			if (TrackBarTransparencyMouseUp != null)
				TrackBarTransparencyMouseUp(sender, e);
		}

		public event UnitNumericUpDownWidthValueChangedEventHandler UnitNumericUpDownWidthValueChanged;

		// 幅のUnitタイプの値 戻り値: UnitType
		public UnitType UnitNumericUpDownWidthCurrentUnitType
		{
			get => UnitNumericUpDownWidth.CurrentUnitType;
			// Both size fields start in inches, as set in the designer code.
			set => UnitNumericUpDownWidth.CurrentUnitType = value;
		}

		// 幅のピクセル値 戻り値 : Decimal
		public decimal UnitNumericUpDownWidthPixelValue
		{
			get => UnitNumericUpDownWidth.PixelValue;
			set => UnitNumericUpDownWidth.PixelValue = value;
		}

		// 幅の最小値 戻り値 : Decimal
		public decimal UnitNumericUpDownWidthMinimumPixelValue
		{
			get => UnitNumericUpDownWidth.MinPixelValue;
			// The constructor sets this minimum to 0.1; a host can change it later through this
			// property.
			set => UnitNumericUpDownWidth.MinPixelValue = value;
		}

		// 幅の最大値 戻り値 : Decimal
		public decimal UnitNumericUpDownWidthMaximumPixelValue
		{
			get => UnitNumericUpDownWidth.MaxPixelValue;
			set => UnitNumericUpDownWidth.MaxPixelValue = value;
		}

		private void UnitNumericUpDownWidth_ValueChanged(object sender, System.EventArgs e)
		{
			if (UnitNumericUpDownWidthValueChanged != null)
				UnitNumericUpDownWidthValueChanged(sender, e);
		}

		public event UnitNumericUpDownHeightValueChangedEventHandler UnitNumericUpDownHeightValueChanged;

		// 高さのUnitタイプの値 戻り値: UnitType
		public UnitType UnitNumericUpDownHeightCurrentUnitType
		{
			get => UnitNumericUpDownHeight.CurrentUnitType;
			set => UnitNumericUpDownHeight.CurrentUnitType = value;
		}

		// 高さのピクセル値 戻り値 : Decimal
		public decimal UnitNumericUpDownHeightPixelValue
		{
			get => UnitNumericUpDownHeight.PixelValue;
			set => UnitNumericUpDownHeight.PixelValue = value;
		}

		// 高さの最小値 戻り値 : Decimal
		public decimal UnitNumericUpDownHeightMinimumPixelValue
		{
			get => UnitNumericUpDownHeight.MinPixelValue;
			set => UnitNumericUpDownHeight.MinPixelValue = value;
		}

		// 高さの最大値 戻り値 : Decimal
		public decimal UnitNumericUpDownHeightMaximumPixelValue
		{
			get => UnitNumericUpDownHeight.MaxPixelValue;
			set => UnitNumericUpDownHeight.MaxPixelValue = value;
		}

		private void UnitNumericUpDownHeight_ValueChanged(object sender, System.EventArgs e)
		{
			if (UnitNumericUpDownHeightValueChanged != null)
				UnitNumericUpDownHeightValueChanged(sender, e);
		}

		public event ButtonFlipHorizontalClickEventHandler ButtonFlipHorizontalClick;

		public event ButtonDuplicateClickEventHandler ButtonDuplicateClick;

		public event ButtonDeleteClickEventHandler ButtonDeleteClick;

		// 左右反転
		private void ButtonFlipHorizontal_Click(object sender, System.EventArgs e)
		{
			if (ButtonFlipHorizontalClick != null)
				ButtonFlipHorizontalClick(sender, e);
		}

		// 複製ボタンをクリックした
		private void ButtonDuplicate_Click(object sender, System.EventArgs e)
		{
			if (ButtonDuplicateClick != null)
				ButtonDuplicateClick(sender, e);
		}

		// 削除ボタンをクリックした
		private void ButtonDelete_Click(object sender, System.EventArgs e)
		{
			if (ButtonDeleteClick != null)
				ButtonDeleteClick(sender, e);
		}

		// フォーカスが移動した時に数値が空なら値を入力
		private void NumericUpDownAngle_Leave(object sender, System.EventArgs e)
		{
			// If the user clears the field, leaving it writes the current Value back as text so
			// the box does not stay blank.
			if (NumericUpDownAngle.Text == "")
				NumericUpDownAngle.Text = NumericUpDownAngle.Value.ToString();
		}

		// Enterキーが入力された時に数値が空なら値を入力
		private void NumericUpDownAngle_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter arrives as '\r' in KeyPress; pressing it on an empty field restores the text
			// from Value, the same as leaving the field does.
			if (e.KeyChar == '\r' && NumericUpDownAngle.Text == "")
				NumericUpDownAngle.Text = NumericUpDownAngle.Value.ToString();
		}

		// フォーカスが移動した時に数値が空なら値を入力
		private void NumericUpDownTransparency_Leave(object sender, System.EventArgs e)
		{
			// Same restore as for the angle field, applied to the transparency field.
			if (NumericUpDownTransparency.Text == "")
				NumericUpDownTransparency.Text = NumericUpDownTransparency.Value.ToString();
		}

		// Enterキーが入力された時に数値が空なら値を入力
		private void NumericUpDownTransparency_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r' && NumericUpDownTransparency.Text == "")
				NumericUpDownTransparency.Text = NumericUpDownTransparency.Value.ToString();
		}

		protected override void Dispose(bool disposing)
		{
			// The binding source and the tool tip were created inside components, so disposing it
			// frees them; the child controls are freed by the base call.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the inner controls, wires each of their events to the private relay handlers
		/// above, and adds them to this control. Both transparency controls bind Value to
		/// BindingSourceTransparency with OnPropertyChanged, so the source is updated at each value
		/// change rather than on validation.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectProperty));
			HorzBorder2 = new Label();
			TrackBarTransparency = new TrackBar();
			BindingSourceTransparency = new BindingSource(components);
			LabelTransparency = new Label();
			HorzBorder1 = new Label();
			CheckBoxLockAspectRatio = new CheckBox();
			LabelHeight = new Label();
			LabelWidth = new Label();
			PanelTitleProperty = new Panel();
			LabelProperty = new Label();
			ToolTipProperty = new ToolTip(components);
			ButtonDelete = new Button();
			ButtonDuplicate = new Button();
			ButtonFlipHorizontal = new Button();
			LabelRotate = new Label();
			NumericUpDownTransparency = new MyNumericUpDown();
			NumericUpDownAngle = new MyNumericUpDown();
			UnitNumericUpDownHeight = new UnitConversionNumericUpDown();
			UnitNumericUpDownWidth = new UnitConversionNumericUpDown();
			((ISupportInitialize)TrackBarTransparency).BeginInit();
			((ISupportInitialize)BindingSourceTransparency).BeginInit();
			PanelTitleProperty.SuspendLayout();
			SuspendLayout();
			// 
			// HorzBorder2
			// 
			HorzBorder2.BackColor = System.Drawing.Color.LightGray;
			resources.ApplyResources(HorzBorder2, "HorzBorder2");
			HorzBorder2.Name = "HorzBorder2";
			// 
			// TrackBarTransparency
			// 
			resources.ApplyResources(TrackBarTransparency, "TrackBarTransparency");
			TrackBarTransparency.DataBindings.Add(new Binding("Value", BindingSourceTransparency, "Value", true, DataSourceUpdateMode.OnPropertyChanged));
			TrackBarTransparency.Maximum = 100;
			TrackBarTransparency.Name = "TrackBarTransparency";
			TrackBarTransparency.TickStyle = TickStyle.None;
			TrackBarTransparency.Value = 10;
			TrackBarTransparency.ValueChanged += new System.EventHandler(TrackBarTransparency_ValueChanged);
			TrackBarTransparency.MouseDown += new MouseEventHandler(TrackBarTransparency_MouseDown);
			TrackBarTransparency.MouseUp += new MouseEventHandler(TrackBarTransparency_MouseUp);
			// 
			// BindingSourceTransparency
			// 
			BindingSourceTransparency.DataSource = typeof(BindingData);
			// 
			// LabelTransparency
			// 
			resources.ApplyResources(LabelTransparency, "LabelTransparency");
			LabelTransparency.Name = "LabelTransparency";
			// 
			// HorzBorder1
			// 
			HorzBorder1.BackColor = System.Drawing.Color.LightGray;
			resources.ApplyResources(HorzBorder1, "HorzBorder1");
			HorzBorder1.Name = "HorzBorder1";
			// 
			// CheckBoxLockAspectRatio
			// 
			resources.ApplyResources(CheckBoxLockAspectRatio, "CheckBoxLockAspectRatio");
			CheckBoxLockAspectRatio.Checked = true;
			CheckBoxLockAspectRatio.CheckState = CheckState.Checked;
			CheckBoxLockAspectRatio.Name = "CheckBoxLockAspectRatio";
			CheckBoxLockAspectRatio.UseVisualStyleBackColor = true;
			CheckBoxLockAspectRatio.CheckedChanged += new System.EventHandler(CheckBoxLockAspectRatio_CheckedChanged);
			// 
			// LabelHeight
			// 
			resources.ApplyResources(LabelHeight, "LabelHeight");
			LabelHeight.Name = "LabelHeight";
			// 
			// LabelWidth
			// 
			resources.ApplyResources(LabelWidth, "LabelWidth");
			LabelWidth.Name = "LabelWidth";
			// 
			// PanelTitleProperty
			// 
			PanelTitleProperty.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
			PanelTitleProperty.Controls.Add(LabelProperty);
			resources.ApplyResources(PanelTitleProperty, "PanelTitleProperty");
			PanelTitleProperty.Name = "PanelTitleProperty";
			// 
			// LabelProperty
			// 
			resources.ApplyResources(LabelProperty, "LabelProperty");
			LabelProperty.ForeColor = System.Drawing.Color.White;
			LabelProperty.Name = "LabelProperty";
			// 
			// ToolTipProperty
			// 
			ToolTipProperty.AutoPopDelay = 5000;
			ToolTipProperty.InitialDelay = 1000;
			ToolTipProperty.ReshowDelay = 100;
			// 
			// ButtonDelete
			// 
			ButtonDelete.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(ButtonDelete, "ButtonDelete");
			ButtonDelete.Image = Properties.Resources.ic_trash;
			ButtonDelete.Name = "ButtonDelete";
			ToolTipProperty.SetToolTip(ButtonDelete, resources.GetString("ButtonDelete.ToolTip"));
			ButtonDelete.UseVisualStyleBackColor = true;
			ButtonDelete.Click += new System.EventHandler(ButtonDelete_Click);
			// 
			// ButtonDuplicate
			// 
			ButtonDuplicate.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(ButtonDuplicate, "ButtonDuplicate");
			ButtonDuplicate.Image = Properties.Resources.ic_duplicate;
			ButtonDuplicate.Name = "ButtonDuplicate";
			ToolTipProperty.SetToolTip(ButtonDuplicate, resources.GetString("ButtonDuplicate.ToolTip"));
			ButtonDuplicate.UseVisualStyleBackColor = true;
			ButtonDuplicate.Click += new System.EventHandler(ButtonDuplicate_Click);
			// 
			// ButtonFlipHorizontal
			// 
			ButtonFlipHorizontal.FlatAppearance.BorderSize = 0;
			resources.ApplyResources(ButtonFlipHorizontal, "ButtonFlipHorizontal");
			ButtonFlipHorizontal.Image = Properties.Resources.ic_flip_horizontal;
			ButtonFlipHorizontal.Name = "ButtonFlipHorizontal";
			ToolTipProperty.SetToolTip(ButtonFlipHorizontal, resources.GetString("ButtonFlipHorizontal.ToolTip"));
			ButtonFlipHorizontal.UseVisualStyleBackColor = true;
			ButtonFlipHorizontal.Click += new System.EventHandler(ButtonFlipHorizontal_Click);
			// 
			// LabelRotate
			// 
			resources.ApplyResources(LabelRotate, "LabelRotate");
			LabelRotate.Name = "LabelRotate";
			// 
			// NumericUpDownTransparency
			// 
			NumericUpDownTransparency.BorderStyle = BorderStyle.FixedSingle;
			NumericUpDownTransparency.DataBindings.Add(new Binding("Value", BindingSourceTransparency, "Value", true, DataSourceUpdateMode.OnPropertyChanged));
			NumericUpDownTransparency.DecimalPlaces = 0;
			resources.ApplyResources(NumericUpDownTransparency, "NumericUpDownTransparency");
			NumericUpDownTransparency.Image = null;
			NumericUpDownTransparency.Increment = 5m;
			NumericUpDownTransparency.Maximum = 100m;
			NumericUpDownTransparency.Minimum = 0m;
			NumericUpDownTransparency.Name = "NumericUpDownTransparency";
			NumericUpDownTransparency.Unit = "%";
			NumericUpDownTransparency.Value = 100m;
			NumericUpDownTransparency.ValueChanged += new MyNumericUpDown.ValueChangedHandler(NumericUpDownTransparency_ValueChanged);
			NumericUpDownTransparency.KeyPress += new MyNumericUpDown.KeyPressHandler(NumericUpDownTransparency_KeyPress);
			NumericUpDownTransparency.Leave += new MyNumericUpDown.LeaveHandler(NumericUpDownTransparency_Leave);
			// 
			// NumericUpDownAngle
			// 
			NumericUpDownAngle.BackColor = System.Drawing.SystemColors.Control;
			NumericUpDownAngle.BorderStyle = BorderStyle.FixedSingle;
			NumericUpDownAngle.DecimalPlaces = 2;
			resources.ApplyResources(NumericUpDownAngle, "NumericUpDownAngle");
			NumericUpDownAngle.Image = null;
			NumericUpDownAngle.Increment = 1m;
			NumericUpDownAngle.Maximum = 180m;
			NumericUpDownAngle.Minimum = -180m;
			NumericUpDownAngle.Name = "NumericUpDownAngle";
			NumericUpDownAngle.Unit = "°";
			NumericUpDownAngle.Value = 100m;
			NumericUpDownAngle.ValueChanged += new MyNumericUpDown.ValueChangedHandler(NumericUpDownAngle_ValueChanged);
			NumericUpDownAngle.KeyPress += new MyNumericUpDown.KeyPressHandler(NumericUpDownAngle_KeyPress);
			NumericUpDownAngle.Leave += new MyNumericUpDown.LeaveHandler(NumericUpDownAngle_Leave);
			// 
			// UnitNumericUpDownHeight
			// 
			UnitNumericUpDownHeight.BackColor = System.Drawing.SystemColors.Window;
			UnitNumericUpDownHeight.BorderStyle = BorderStyle.FixedSingle;
			UnitNumericUpDownHeight.CurrentUnitType = UnitType.Inch;
			resources.ApplyResources(UnitNumericUpDownHeight, "UnitNumericUpDownHeight");
			UnitNumericUpDownHeight.MaxPixelValue = 0m;
			UnitNumericUpDownHeight.MinPixelValue = 0m;
			UnitNumericUpDownHeight.Name = "UnitNumericUpDownHeight";
			UnitNumericUpDownHeight.PixelValue = 0m;
			UnitNumericUpDownHeight.ValueChanged += new UnitConversionNumericUpDown.ValueChangedEventHandler(UnitNumericUpDownHeight_ValueChanged);
			// 
			// UnitNumericUpDownWidth
			// 
			UnitNumericUpDownWidth.BackColor = System.Drawing.SystemColors.Window;
			UnitNumericUpDownWidth.BorderStyle = BorderStyle.FixedSingle;
			UnitNumericUpDownWidth.CurrentUnitType = UnitType.Inch;
			resources.ApplyResources(UnitNumericUpDownWidth, "UnitNumericUpDownWidth");
			UnitNumericUpDownWidth.MaxPixelValue = 0m;
			UnitNumericUpDownWidth.MinPixelValue = 0m;
			UnitNumericUpDownWidth.Name = "UnitNumericUpDownWidth";
			UnitNumericUpDownWidth.PixelValue = 0m;
			UnitNumericUpDownWidth.ValueChanged += new UnitConversionNumericUpDown.ValueChangedEventHandler(UnitNumericUpDownWidth_ValueChanged);
			// 
			// SelectProperty
			// 
			AutoScaleMode = AutoScaleMode.None;
			Controls.Add(NumericUpDownTransparency);
			Controls.Add(LabelRotate);
			Controls.Add(NumericUpDownAngle);
			Controls.Add(UnitNumericUpDownHeight);
			Controls.Add(UnitNumericUpDownWidth);
			Controls.Add(ButtonDelete);
			Controls.Add(ButtonDuplicate);
			Controls.Add(ButtonFlipHorizontal);
			Controls.Add(HorzBorder2);
			Controls.Add(TrackBarTransparency);
			Controls.Add(LabelTransparency);
			Controls.Add(HorzBorder1);
			Controls.Add(CheckBoxLockAspectRatio);
			Controls.Add(LabelHeight);
			Controls.Add(LabelWidth);
			Controls.Add(PanelTitleProperty);
			resources.ApplyResources(this, "$this");
			Name = "SelectProperty";
			((ISupportInitialize)TrackBarTransparency).EndInit();
			((ISupportInitialize)BindingSourceTransparency).EndInit();
			PanelTitleProperty.ResumeLayout(false);
			PanelTitleProperty.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		// 高さのデリゲート
		public delegate void UnitNumericUpDownHeightValueChangedEventHandler(object sender, System.EventArgs e);

		// 幅のデリゲート
		public delegate void UnitNumericUpDownWidthValueChangedEventHandler(object sender, System.EventArgs e);

		// 左右反転ボタンのデリゲート
		public delegate void ButtonFlipHorizontalClickEventHandler(object sender, System.EventArgs e);

		// 複製ボタンのデリゲート
		public delegate void ButtonDuplicateClickEventHandler(object sender, System.EventArgs e);

		// 削除ボタンのデリゲート
		public delegate void ButtonDeleteClickEventHandler(object sender, System.EventArgs e);

		// CheckBoxLockAspectRatioのデリゲート
		public delegate void LockAspectRatioCheckedChangedEventHandler(object sender, System.EventArgs e);

		// 回転のデリゲート
		public delegate void NumericUpDownAngleValueChangedEventHandler(object sender, System.EventArgs e);

		// 透明度のNumericUpDownのデリゲート
		public delegate void NumericUpDownTransparencyValueChangedEventHandler(object sender, System.EventArgs e);

		// 透明度のTrackBarのデリゲート

		// トラックバーをマウスダウンした時のイベント
		public delegate void TrackBarTransparencyMouseDownEventHandler(object sender, MouseEventArgs e);

		// トラックバーの値が変更された時のイベント
		public delegate void TrackBarTransparencyValueChangedEventHandler(object sender, System.EventArgs e);

		// トラックバーをマウスアップした時のイベント
		public delegate void TrackBarTransparencyMouseUpEventHandler(object sender, MouseEventArgs e);

		/// <summary>
		/// Holds the parts that are not controls, the binding source and the tool tip, so Dispose
		/// can free them.
		/// </summary>
		private IContainer components;
		private UnitConversionNumericUpDown UnitNumericUpDownWidth;
		private Button ButtonDelete;
		private Button ButtonDuplicate;
		private Button ButtonFlipHorizontal;
		private Label HorzBorder2;
		private TrackBar TrackBarTransparency;
		private Label LabelTransparency;
		private Label HorzBorder1;
		private CheckBox CheckBoxLockAspectRatio;
		private Label LabelHeight;
		private Label LabelWidth;
		private Panel PanelTitleProperty;
		private Label LabelProperty;
		/// <summary>
		/// Shared by TrackBarTransparency and NumericUpDownTransparency; the constructor replaces
		/// its DataSource with a BindingData instance.
		/// </summary>
		private BindingSource BindingSourceTransparency;
		private ToolTip ToolTipProperty;
		/// <summary>
		/// Angle field with a range of -180 to 180 and two decimal places, set in the designer
		/// code.
		/// </summary>
		private MyNumericUpDown NumericUpDownAngle;
		private Label LabelRotate;
		private UnitConversionNumericUpDown UnitNumericUpDownHeight;
		private MyNumericUpDown NumericUpDownTransparency;
	}
}
