using System.Drawing;
using System.Windows.Forms;

namespace SelvaLix
{
	/// <summary>
	/// An image to print and the rectangle it takes on the platen, in 1/200 inch.
	/// </summary>
	public class Picture
	{
		public Image Image { get; }
		public Rectangle Rectangle { get; set; }

		public Picture(PictureBox pictureBox)
		{
			Image = pictureBox.Image;
		}

		public bool IsAlphaPixelFormat()
		{
			return Image.IsAlphaPixelFormat(Image.PixelFormat);
		}
	}
}
