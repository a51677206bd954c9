// Stand-in for the maker's BasicUtils library (not served by any registry): printer checks.
using System;
using System.Drawing.Printing;

namespace BasicUtils
{
    public static class PrinterUtils
    {
        /// <summary>
        /// True when a printer of that name is installed on this machine.
        /// </summary>
        public static bool verifyPrinterName(string printerName)
        {
            if (string.IsNullOrWhiteSpace(printerName))
                return false;
            foreach (string installed in PrinterSettings.InstalledPrinters)
            {
                if (string.Equals(installed, printerName, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }
    }
}
