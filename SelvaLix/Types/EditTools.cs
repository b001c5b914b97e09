/*
 * Editing tools; SELECT and SelectTool equal Pointer, HAND Pan, MASK Mask.
 */
namespace SelvaLix.Types
{
	public enum EditTools
	{
		None,
		Pointer,
		Pan,
		Mask,
		IMAGE,
		SELECT = Pointer,
		SelectTool = Pointer,
		HAND = Pan,
		MASK = Mask
	}
}
