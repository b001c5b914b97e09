namespace SelvaLix.Types
{
	/// <summary>
	/// Where the mouse is over an overlay. Overlay, AlignmentArea and CropPanel name the same places
	/// differently; names of one place share a value (sides: Overlay's index 1 is the top, 3 the right,
	/// 5 the bottom and 7 the left midpoint).
	/// </summary>
	public enum MouseOverlayLocationStatus
	{
		NoneOverOverlay,
		InOverlay,
		InSelectedArea,
		RotateBar,
		CornerUL,
		CornerUR,
		CornerLR,
		CornerLL,
		CenterLeftSide,
		CenterTopSide,
		CenterRightSide,
		CenterBottomSide,

		NA = NoneOverOverlay,
		None = NoneOverOverlay,
		Inner = InOverlay,
		Inside = InSelectedArea,
		Rotate = RotateBar,
		TopLeft = CornerUL,
		TopRight = CornerUR,
		BottomLeft = CornerLR,
		BottomRight = CornerLL,
		VTop = CenterLeftSide,
		VRight = CenterTopSide,
		VLeft = CenterRightSide,
		VBottom = CenterBottomSide,
		UpperLeftHandle = CornerUL,
		UpperRightHandle = CornerUR,
		LowerRightHandle = CornerLR,
		LowerLeftHandle = CornerLL,
		TopCenterHandle = CenterLeftSide,
		RightCenterHandle = CenterTopSide,
		BottomCenterHandle = CenterRightSide,
		LeftCenterHandle = CenterBottomSide
	}
}
