using System.Collections.Generic;
using SelvaLix.Types;

namespace SelvaLix.Printers
{
	/// <summary>
	/// The GT printers of every model whose SDK answers, the printer in use and the manager that
	/// keeps its options.
	/// </summary>
	public class GTPrinters
	{
		private static GTPrinters instance = new GTPrinters();
		private static Printer curPrinter = new Printer("", PrinterType.None);
		private static GTManager gtManager = new GTManager();

		public static GTPrinters GetInstance()
		{
			return instance;
		}

		/// <summary>
		/// Takes each model's CheckStatus result; a model below OK is left out. The "Search" entry
		/// comes last.
		/// </summary>
		public static List<Printer> GetPrinters(int gt3, int gtx4, int gtxPro, int gtx6, int gtx6sp)
		{
			List<Printer> printers = new List<Printer>();
			if (gt3 >= (int)ErrorCode.OK) GT3.GTApi.EnumPrinters(Collect(printers, PrinterType.GT3));
			if (gtx4 >= (int)ErrorCode.OK) GTX4.GTApi.EnumPrinters(Collect(printers, PrinterType.GTX4));
			if (gtxPro >= (int)ErrorCode.OK) GTXpro.GTApi.EnumPrinters(Collect(printers, PrinterType.GTXpro));
			if (gtx6 >= (int)ErrorCode.OK) GTX6.GTApi.EnumPrinters(Collect(printers, PrinterType.GTX6));
			if (gtx6sp >= (int)ErrorCode.OK) GTX6SP.GTApi.EnumPrinters(Collect(printers, PrinterType.GTX6SP));
			printers.Add(new Printer("Search", PrinterType.None));
			return printers;
		}

		private static GT3.GTApi.EnumDelegate Collect(List<Printer> printers, PrinterType type)
		{
			return name => { printers.Add(new Printer(name, type)); return true; };
		}

		public static Printer GetCurPrinter()
		{
			return curPrinter;
		}

		public static void SetCurPrinter(Printer printer)
		{
			curPrinter = printer;
		}

		public static GTManager GetGTManager()
		{
			return gtManager;
		}
	}
}
