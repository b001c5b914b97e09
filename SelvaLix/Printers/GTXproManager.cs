using SelvaLix.Types;

namespace SelvaLix.Printers
{
	public class GTXproManager
	{
		/// <summary>
		/// ERR_UNSUPPORTED when the GTXpro SDK does not answer, ERR_PRINTER_NOT_FOUND when it does
		/// not list the printer, else OK.
		/// </summary>
		public static int ModelCheck(string printerName)
		{
			if (GTXpro.GTApi.CheckStatus() < (int)ErrorCode.OK)
			{
				return (int)ErrorCode.ERR_UNSUPPORTED;
			}
			bool found = false;
			GTXpro.GTApi.EnumPrinters(name => { found |= name == printerName; return true; });
			return (int)(found ? ErrorCode.OK : ErrorCode.ERR_PRINTER_NOT_FOUND);
		}
	}
}
