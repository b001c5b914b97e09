using System.Runtime.InteropServices;

namespace SelvaLix.Printers.GTX4
{
	/// <summary>
	/// The GTX4 printers' SDK: whether it is there, and its printers.
	/// </summary>
	public class GTApi
	{
		[DllImport("GTX4Api.dll",EntryPoint="GTX4CheckStatus")]
		static extern int _CheckStatus();
		/// <summary>
		/// As GT3's: any exception, such as the library not being found, gives -2001.
		/// </summary>
		public static int CheckStatus()
		{
			int iReturn;
			try {
				iReturn = _CheckStatus();
			} catch {
				iReturn = -2001;
			}
			return iReturn;
		}

		[DllImport("GTX4Api.dll",EntryPoint="GTX4EnumPrinters")]
		public static extern int EnumPrinters(GT3.GTApi.EnumDelegate EnumPrinterProc);
	}
}
