using System.Drawing;

namespace SelvaLix.Types
{
	/// <summary>
	/// The mask brush: its size in inches, its shape and its colour (Transparent erases).
	/// </summary>
	public class Mask
	{
		public float weight;
		public MaskShape shape;
		public Color color;
	}
}
