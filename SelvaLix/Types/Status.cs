namespace SelvaLix.Types
{
	/// <summary>
	/// The program's state as other programs read it; NORMAL, after a print, is Idle again.
	/// </summary>
	public enum Status
	{
		Idle,
		IsReady,
		PRINT_ING,
		Moving,
		Disconnect,
		InDown,
		Alert,
		Extend,
		NORMAL = Idle
	}
}
