/*
 * A TextBox that paints hint text over itself after each normal paint, but only while it is
 * enabled, editable, unfocused and empty, and has hint text set. Setting either property repaints
 * at once. With no hint color set, a blend of ForeColor and BackColor is used.
 */
using System.Windows.Forms;
using System.Drawing;

namespace DradaBex
{
    public class PlaceholderTextBox : TextBox
    {
        #region ================== Variables

        private string _placeholderText;
        private Color _placeholderColor;
        
        private const int WM_PAINT = 0x000F;

        #endregion

        #region ================== Properties

        public string PlaceholderText {
            get { return _placeholderText; }
            set { _placeholderText = value; Refresh(); }
        }

        public Color PlaceholderColor {
            get { return _placeholderColor; }
            set { _placeholderColor = value; Refresh(); }
        }

        #endregion

        #region ================== Constructor

        public PlaceholderTextBox() : base()
        {
            _placeholderText = "";
            _placeholderColor = Color.Empty;
        }

        #endregion

        #region ================== Methods

        protected override void WndProc(ref Message message)
        {
            // The native paint runs first, so the hint drawn afterwards is not painted over.
            base.WndProc(ref message);
            if (message.Msg == WM_PAINT)
            {
                if (Enabled && !ReadOnly && !Focused && string.IsNullOrEmpty(Text) && !string.IsNullOrEmpty(_placeholderText))
                {
                    using (Graphics g = CreateGraphics())
                    {
                        Brush backBrush = new SolidBrush(BackColor);
                        // Clears what the native paint left before drawing the hint.
                        g.FillRectangle(backBrush, ClientRectangle);
                        backBrush.Dispose();

                        Color color = CreateNeutralColor();
                        // Color.Empty means no color was chosen, so the blend is kept.
                        if (!_placeholderColor.IsEmpty) color = _placeholderColor;
                        Brush brush = new SolidBrush(color);

                        g.DrawString(_placeholderText, Font, brush, 1.0f, 1.0f);
                        brush.Dispose();
                    }
                }
            }
        }

        private Color CreateNeutralColor()
        {
            // Halving each channel before adding keeps the sum at most 254, inside FromArgb's
            // 0–255 range; black R 0 with white R 255 gives 0 + 127 = 127.
            return Color.FromArgb((ForeColor.A >> 1) + (BackColor.A >> 1),
                                  (ForeColor.R >> 1) + (BackColor.R >> 1),
                                  (ForeColor.G >> 1) + (BackColor.G >> 1),
                                  (ForeColor.B >> 1) + (BackColor.B >> 1));
        }

        #endregion
    }
}
