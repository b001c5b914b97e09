namespace SelvaLix.Types
{
	public enum MaskShape
	{
		Ellipse,
		Rectangle,
		Ellispse = Ellipse,
		oval = Ellipse,
		Rectangular = Rectangle,
		rectangle = Rectangle
	}
}
