/*
 * Wraps a NumericUpDown so it edits a length stored in pixels while showing it in inches,
 * centimeters or millimeters, assuming 200 pixels per inch. Pixel values, limits and the unit are
 * kept in fields, and each setter converts them into the inner control through
 * CalcCurrentUnitValue. User edits come back through NumericUpDown1_ValueChanged, which converts
 * the other way into PixelValue. suppressEvents stops that reverse conversion while a unit switch
 * rewrites the inner control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DradaBex
{
    public partial class UnitConversionNumericUpDown : UserControl
    {
        /// <summary>
        /// True only during a unit switch, so the inner control's ValueChanged does not convert
        /// values back into pixelValue.
        /// </summary>
        private bool suppressEvents;
        private decimal pixelValue;
        private decimal maxPixelValue;
        private decimal minPixelValue;
        private UnitType currentUnitType;

        // 200 dpiで作られたようにルーラーを表示
        // 1インチあたり200ドットと決め打ち
        private const decimal TARGET_RESOLUTION = 200.0m;

        public delegate void ValueChangedEventHandler(object sender, EventArgs e);
        [System.ComponentModel.Category("Action")]
        public event ValueChangedEventHandler ValueChanged;

        public UnitConversionNumericUpDown()
        {
            this.InitializeComponent();
        }

        public decimal PixelValue
        {
            get { return this.pixelValue; }
            // Clamps to the pixel limits before converting, so the value written to the inner
            // control stays within the Minimum and Maximum set from those same limits.
            set
            {
                if (value < this.minPixelValue)
                {
                    this.pixelValue = this.minPixelValue;
                }
                else if (this.maxPixelValue < value)
                {
                    this.pixelValue = this.maxPixelValue;
                }
                else
                {
                    this.pixelValue = value;
                }

                this.NumericUpDown1.Value = this.CalcCurrentUnitValue(this.pixelValue, this.currentUnitType);
            }
        }

        public decimal MaxPixelValue
        {
            get { return this.maxPixelValue; }
            set
            {
                this.maxPixelValue = value;
                this.NumericUpDown1.Maximum = this.CalcCurrentUnitValue(value, this.CurrentUnitType);
            }
        }

        public decimal MinPixelValue
        {
            get { return this.minPixelValue; }
            set
            {
                this.minPixelValue = value;
                this.NumericUpDown1.Minimum = this.CalcCurrentUnitValue(value, this.CurrentUnitType);
            }
        }

        public UnitType CurrentUnitType
        {
            get { return this.currentUnitType; }
            // The unit is stored before the inner control is updated, so without suppressEvents an
            // old-unit value would be read as the new unit: 1 in switched to mm would read back as
            // 1 mm, about 7.87 px.
            set
            {
                this.suppressEvents = true;
                this.currentUnitType = value;

                switch (this.currentUnitType)
                {
                    case UnitType.Inch:
                        this.LabelUnit.Text = "in";
                        break;

                    case UnitType.Centimeter:
                        this.LabelUnit.Text = "cm";
                        break;

                    case UnitType.Millimeter:
                        this.LabelUnit.Text = "mm";
                        break;
                }

                // Minimum and Maximum are set before Value so the converted value lies inside the
                // new range when it is assigned.
                this.NumericUpDown1.Minimum = this.CalcCurrentUnitValue(this.MinPixelValue, this.currentUnitType);
                this.NumericUpDown1.Maximum = this.CalcCurrentUnitValue(this.MaxPixelValue, this.currentUnitType);
                this.NumericUpDown1.Value = this.CalcCurrentUnitValue(this.PixelValue, this.currentUnitType);

                this.Invalidate();

                this.suppressEvents = false;
            }
        }

        /// <summary>
        /// Converts pixels to the given unit. For example, 400 px is 2 in, 5.08 cm or 50.8 mm. Any
        /// other unit returns the pixel value unchanged.
        /// </summary>
        private decimal CalcCurrentUnitValue(decimal value, UnitType unit)
        {
            switch (unit)
            {
                // どうせ200dpiで作られた画像なので
                // pixelValueを200で割って、単位にインチを指定してあげればいい
                case UnitType.Inch:
                    return value / TARGET_RESOLUTION;

                // cm = inch * 2.54
                case UnitType.Centimeter:
                    return value / TARGET_RESOLUTION * 2.54m;

                case UnitType.Millimeter:
                    return value / TARGET_RESOLUTION * 25.4m;
            }

            return value;
        }

        /// <summary>
        /// Runs the inverse of CalcCurrentUnitValue, so 5.08 cm becomes 5.08 / 2.54 * 200 = 400 px.
        /// The ValueChanged event is raised even while suppressEvents is set.
        /// </summary>
        private void NumericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            if (this.suppressEvents == false)
            {
                switch (this.CurrentUnitType)
                {
                    case UnitType.Inch:
                        this.PixelValue = this.NumericUpDown1.Value * TARGET_RESOLUTION;
                        break;

                    case UnitType.Centimeter:
                        this.PixelValue = this.NumericUpDown1.Value / 2.54m * TARGET_RESOLUTION;
                        break;

                    case UnitType.Millimeter:
                        this.PixelValue = this.NumericUpDown1.Value / 25.4m * TARGET_RESOLUTION;
                        break;
                }
            }

            if (this.ValueChanged != null)
            {
                this.ValueChanged(this, e);
            }
        }

        /// <summary>
        /// When Enter is pressed on an empty field, the current value is put back into the text.
        /// </summary>
        private void NumericUpDown1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' && this.NumericUpDown1.Text == "")
            {
                this.NumericUpDown1.Text = this.NumericUpDown1.Value.ToString();
            }
        }

        /// <summary>
        /// An empty field is refilled with the current value when focus leaves.
        /// </summary>
        private void NumericUpDown1_Leave(object sender, EventArgs e)
        {
            if (this.NumericUpDown1.Text == "")
            {
                this.NumericUpDown1.Text = this.NumericUpDown1.Value.ToString();
            }
        }

        /// <summary>
        /// Layout is done at paint time. The inner control fills the width except for 2 px on the
        /// right, and the unit label sits 19 px in from the right edge, over the field.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            this.NumericUpDown1.Size = new Size(this.Size.Width - this.NumericUpDown1.Location.X - 2, this.Size.Height);
            this.LabelUnit.Location = new Point(this.Width - 19 - this.LabelUnit.Width, this.LabelUnit.Location.Y);

            base.OnPaint(e);
        }
    }
}
