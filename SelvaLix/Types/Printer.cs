namespace SelvaLix.Types
{
	/// <summary>
	/// A printer as the printer lists show it; its text is its name.
	/// </summary>
	public class Printer
	{
		public string Name { get; }
		public PrinterType Type { get; }

		public Printer(string name, PrinterType type)
		{
			Name = name;
			Type = type;
		}

		/// <summary>
		/// The model as written into the snapshot information for other programs.
		/// </summary>
		public string GetTypeForGL()
		{
			return Type.ToString();
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
