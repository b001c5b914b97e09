namespace SelvaLix.Types
{
	/// <summary>
	/// Whether the mask brush paints the mask or erases it.
	/// </summary>
	public enum MaskMode
	{
		Add,
		Remove
	}
}
