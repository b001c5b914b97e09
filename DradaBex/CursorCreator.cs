using System;
using System.Runtime.InteropServices;

namespace DradaBex
{
    /// <summary>
    /// Frees the icon handles that cursors made from bitmaps (Bitmap.GetHicon) are built on.
    /// </summary>
    public static class CursorCreator
    {
        [DllImport("user32.dll", EntryPoint = "DestroyIcon")]
        private static extern bool NativeDestroyIcon(IntPtr handle);

        /// <summary>
        /// Outside Windows (Mono) the handle is no user32 icon, and there is nothing to free.
        /// </summary>
        public static bool DestroyIcon(IntPtr handle)
        {
            return Environment.OSVersion.Platform != PlatformID.Win32NT || NativeDestroyIcon(handle);
        }
    }
}
