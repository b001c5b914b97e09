// PLACEHOLDER until the printer layer lands
namespace SelvaLix.Printers
{
	public class GTManager
	{
		public int GetCorrectedPpi(bool isUSB30)
		{
			return 200;
		}
	}
}
