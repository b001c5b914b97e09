using System.Drawing;
using System.Windows.Forms;

namespace DradaBex.Custom
{
    /// <summary>
    /// A panel framed by a light grey line, as the tool, property and waiting areas of the main window.
    /// </summary>
    public class CustomPanel : Panel
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.LightGray, ButtonBorderStyle.Solid);
        }
    }
}
