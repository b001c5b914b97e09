using System.Drawing;
using System.Windows.Forms;

namespace DradaBex.Custom
{
    /// <summary>
    /// A flat button of a group of choices: the selected one is framed in BorderColor; hovering and
    /// pressing tint it.
    /// </summary>
    public class CustomButton : Button
    {
        private bool selected;

        public CustomButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                FlatAppearance.BorderSize = value ? 2 : 0;
            }
        }

        public Color BorderColor
        {
            get { return FlatAppearance.BorderColor; }
            set { FlatAppearance.BorderColor = value; }
        }

        public Color MouseDownColor
        {
            get { return FlatAppearance.MouseDownBackColor; }
            set { FlatAppearance.MouseDownBackColor = value; }
        }

        public Color MouseOverColor
        {
            get { return FlatAppearance.MouseOverBackColor; }
            set { FlatAppearance.MouseOverBackColor = value; }
        }
    }
}
