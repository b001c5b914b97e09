namespace SelvaLix.Types
{
	/// <summary>
	/// GTOPTION.byResolution, as the print functions read it.
	/// </summary>
	public enum PrintResolution
	{
		PRINT_600dpi,
		PRINT_1200dpi
	}
}
