namespace SelvaLix.Types
{
	/// <summary>
	/// GTOPTION.byPlatenSize codes; the print functions know 0 to 3.
	/// </summary>
	public enum PlatenSize
	{
		SIZE_7_X_8 = 2,
		SIZE_10_X_12 = 1,
		SIZE_14_X_16 = 0,
		SIZE_16_X_18 = 3,
		SIZE_16_X_21,
		SIZE_18_X_22,
		SIZE_24_X_24,
		_8x10,
		_9x12,
		_11x14,
		_14x16_5,
		_14x18,
		_14x16 = SIZE_14_X_16,
		_18x22 = SIZE_18_X_22
	}
}
