using AccuLine.Properties;
using SelvaLix.Types;
using System;

namespace AccuLine
{
    /// <summary>
    /// This class a stands for editing properties
    /// </summary>
    public class PropertiesEdit
    {
        /// <summary>
        /// Set current printer
        /// </summary>
        /// <param name="printer"></param>
        public static void SetCurrentPrinter(Printer printer)
        {
            // Both the name and the type are stored and then saved at once, so the next start
            // reads a matching pair.
            Settings.Default.CurrentPrinter = printer.Name;
            Settings.Default.CurrentPrinterType = printer.Type;
            Settings.Default.Save();           
        }
    }
}
