// Stand-in for the orientation of Lyquidity.UtilityLibrary's ruler control (not served by any
// registry): the names that the program uses.
namespace Lyquidity.UtilityLibrary.Controls
{
	public enum enumOrientation
	{
		orHorizontal,
		orVertical
	}
}
