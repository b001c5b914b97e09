using System;
using System.Runtime.InteropServices;

namespace SelvaLix.Helpers
{
	/// <summary>
	/// The user32 calls that bring an already running window to the front.
	/// </summary>
	public static class Win32Api
	{
		public const int SW_RESTORE = 9;

		[DllImport("user32.dll")]
		public static extern bool IsIconic(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);
	}
}
