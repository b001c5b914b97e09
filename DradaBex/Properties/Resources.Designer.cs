namespace DradaBex.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx, as the resource generator writes it.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("DradaBex.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static string ErrFailedDraw => ResourceManager.GetString("ErrFailedDraw", Culture);

        internal static string ErrNoImages => ResourceManager.GetString("ErrNoImages", Culture);

        internal static string ErrNoImgSelect => ResourceManager.GetString("ErrNoImgSelect", Culture);

        internal static string ErrTooSmall => ResourceManager.GetString("ErrTooSmall", Culture);

        internal static string ForceExit => ResourceManager.GetString("ForceExit", Culture);

        internal static global::System.Windows.Forms.Cursor cur_hand => (global::System.Windows.Forms.Cursor)ResourceManager.GetObject("cur_hand", Culture);

        internal static global::System.Windows.Forms.Cursor cur_hand_clicked => (global::System.Windows.Forms.Cursor)ResourceManager.GetObject("cur_hand_clicked", Culture);

        internal static global::System.Drawing.Bitmap ic_duplicate => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ic_duplicate", Culture);

        internal static global::System.Drawing.Bitmap ic_flip_horizontal => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ic_flip_horizontal", Culture);

        internal static global::System.Drawing.Bitmap ic_mask_add => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ic_mask_add", Culture);

        internal static global::System.Drawing.Bitmap ic_mask_black => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ic_mask_black", Culture);

        internal static global::System.Drawing.Bitmap ic_mask_green => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ic_mask_green", Culture);

        internal static global::System.Drawing.Bitmap ic_mask_magenta => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ic_mask_magenta", Culture);

        internal static global::System.Drawing.Bitmap ic_mask_remove => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ic_mask_remove", Culture);

        internal static global::System.Drawing.Bitmap ic_trash => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ic_trash", Culture);

        internal static global::System.Drawing.Bitmap icon_minus => (global::System.Drawing.Bitmap)ResourceManager.GetObject("icon_minus", Culture);

        internal static global::System.Drawing.Bitmap icon_plus => (global::System.Drawing.Bitmap)ResourceManager.GetObject("icon_plus", Culture);
    }
}
