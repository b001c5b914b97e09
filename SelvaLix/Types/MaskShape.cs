/*
 * Brush shapes for Mask.shape and MaskLayer.Shape: Ellipse is 0, Rectangle 1.
 */
namespace SelvaLix.Types
{
	public enum MaskShape
	{
		Ellipse,
		Rectangle
	}
}
