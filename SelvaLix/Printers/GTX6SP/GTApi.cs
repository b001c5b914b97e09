using System.Runtime.InteropServices;

namespace SelvaLix.Printers.GTX6SP
{
	/// <summary>
	/// The GTX6SP printers' SDK: whether it is there, and its printers.
	/// </summary>
	public class GTApi
	{
		[DllImport("GTX6SPApi.dll",EntryPoint="GTX6SPCheckStatus")]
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

		[DllImport("GTX6SPApi.dll",EntryPoint="GTX6SPEnumPrinters")]
		public static extern int EnumPrinters(GT3.GTApi.EnumDelegate EnumPrinterProc);
	}
}
