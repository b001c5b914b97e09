/*
 * Kinds of mouse drag; OverlayResize is Resize's value, not a separate kind.
 */
namespace SelvaLix.Types
{
	public enum DragAndDropState
	{
		None,
		Move,
		Rotate,
		Resize,
		Mask,
		Pan,
		OverlayResize = Resize
	}
}
