using System.Drawing;

namespace SelvaLix.ASSystem
{
	/// <summary>
	/// Colours the editing area clears its surfaces with.
	/// </summary>
	public static class Colors
	{
		/// <summary>
		/// Behind the page on the screen.
		/// </summary>
		public static readonly Color DefaultClearColor = Color.White;

		/// <summary>
		/// Behind the printed images for inks without white: white paper takes no ink.
		/// </summary>
		public static readonly Color DefaultPrintClearColor = Color.White;

		/// <summary>
		/// Behind the printed images for inks with white, where white would be printed: nothing.
		/// </summary>
		public static readonly Color GTPrintClearColor = Color.Transparent;
	}
}
