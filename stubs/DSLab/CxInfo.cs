// Stand-in for the DSLab descriptions of a filter, a pin and a media format.
using System.Drawing;

namespace DSLab
{
	public class CxFilterInfo
	{
		public string Name { get; set; } = "";
		public string MonikerString { get; set; } = "";

		public override string ToString()
		{
			return Name;
		}
	}

	public class CxPinInfo
	{
		public string Name { get; set; }
		public PIN_DIRECTION Direction { get; set; }
	}

	public class CxFormatInfo
	{
		public Size VideoSize { get; set; }
	}
}
