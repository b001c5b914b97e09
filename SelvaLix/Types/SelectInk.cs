namespace SelvaLix.Types
{
	/// <summary>
	/// GTOPTION.byInk: 0 to 2 as its comment names them, then the ink sets the program tells apart.
	/// </summary>
	public enum SelectInk
	{
		Soft,
		Normal,
		Strong,
		CMYGcL,
		CMYGcP,
		LEF_LM_PHOTO_BLACK_325,
		RIGHT_LM_PHOTO_BLACK_325
	}
}
