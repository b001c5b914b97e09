/*
 * Wraps a NumericUpDown, docked between an optional icon on the left and a unit label on the
 * right, and passes its number properties straight through to the inner box. The inner box's
 * ValueChanged, KeyPress and Leave events are raised again with this control as sender, and each
 * change of the value is first written to any binding of Value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ASControl.Control
{
    /// <summary>
    /// A borderless number box with an optional icon on its left and a unit after the number; Text is
    /// the box's text, so an emptied box can be told from its last Value.
    /// </summary>
    public class MyNumericUpDown : UserControl
    {
        public delegate void ValueChangedHandler(object sender, EventArgs e);
        public delegate void KeyPressHandler(object sender, KeyPressEventArgs e);
        public delegate void LeaveHandler(object sender, EventArgs e);

        public event ValueChangedHandler ValueChanged;
        /// <summary>
        /// These hide the base events and are raised only from the inner box, which holds the focus
        /// while typing, so the user control's own events would not report these keystrokes or
        /// leaving.
        /// </summary>
        public new event KeyPressHandler KeyPress;
        public new event LeaveHandler Leave;

        private readonly NumericUpDown numericUpDown = new NumericUpDown { BorderStyle = BorderStyle.None, Dock = DockStyle.Fill };
        private readonly Label labelUnit = new Label { AutoSize = true, Dock = DockStyle.Right, TextAlign = ContentAlignment.MiddleLeft };
        /// <summary>
        /// Hidden until the Image setter gets a picture, so an icon-less box keeps no empty
        /// 20-pixel strip.
        /// </summary>
        private readonly PictureBox pictureBoxImage = new PictureBox { Dock = DockStyle.Left, Width = 20, SizeMode = PictureBoxSizeMode.CenterImage, Visible = false };

        public MyNumericUpDown()
        {
            // Docking is laid out from the last added control back to the first, so the icon and
            // unit take their edges before the Fill box takes the room left over.
            Controls.Add(numericUpDown);
            Controls.Add(labelUnit);
            Controls.Add(pictureBoxImage);
            numericUpDown.ValueChanged += (s, e) =>
            {
                // The bindings of Value are written here, as the event is no EventHandler a binding
                // could listen to.
                foreach (Binding binding in DataBindings)
                    if (binding.PropertyName == "Value")
                        binding.WriteValue();
                ValueChanged?.Invoke(this, e);
            };
            numericUpDown.KeyPress += (s, e) => KeyPress?.Invoke(this, e);
            numericUpDown.Leave += (s, e) => Leave?.Invoke(this, e);
        }

        public decimal Value
        {
            get { return numericUpDown.Value; }
            // NumericUpDown throws ArgumentOutOfRangeException for a value outside Minimum to
            // Maximum, so set the range before the value.
            set { numericUpDown.Value = value; }
        }

        public decimal Minimum
        {
            get { return numericUpDown.Minimum; }
            set { numericUpDown.Minimum = value; }
        }

        public decimal Maximum
        {
            get { return numericUpDown.Maximum; }
            set { numericUpDown.Maximum = value; }
        }

        public decimal Increment
        {
            get { return numericUpDown.Increment; }
            set { numericUpDown.Increment = value; }
        }

        public int DecimalPlaces
        {
            get { return numericUpDown.DecimalPlaces; }
            set { numericUpDown.DecimalPlaces = value; }
        }

        public string Unit
        {
            get { return labelUnit.Text; }
            set { labelUnit.Text = value; }
        }

        public Image Image
        {
            get { return pictureBoxImage.Image; }
            set
            {
                pictureBoxImage.Image = value;
                pictureBoxImage.Visible = value != null;
            }
        }

        public override string Text
        {
            get { return numericUpDown.Text; }
            set { numericUpDown.Text = value; }
        }
    }
}
