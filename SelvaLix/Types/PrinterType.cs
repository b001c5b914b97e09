/*
 * Printer models; XPRO equals GTXpro, so GetTypeForGL's ToString can give either name.
 */
namespace SelvaLix.Types
{
	public enum PrinterType
	{
		None,
		GT3,
		GTX4,
		GTXpro,
		GTX6,
		GTX6SP,
		GT2,
		GTX_2,
		GR_1,
		AccuLine,
		AccuLine_MI,
		AccuLine_MulP,
		AccuLine_MN,
		AccuLine_LP35,
		XPRO = GTXpro
	}
}
