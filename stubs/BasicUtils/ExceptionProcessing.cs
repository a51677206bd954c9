// Stand-in for the maker's BasicUtils library (not served by any registry): exception messages.
using System;
using System.Text;

namespace BasicUtils
{
    public static class ExceptionProcessing
    {
        /// <summary>
        /// The message of the exception and of each inner exception, one per line.
        /// </summary>
        public static string ExtractMessage(Exception ex)
        {
            var sb = new StringBuilder();
            for (var e = ex; e != null; e = e.InnerException)
            {
                if (sb.Length > 0)
                    sb.Append("\n\r");
                sb.Append(e.Message);
            }
            return sb.ToString();
        }
    }
}
