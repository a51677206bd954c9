// Stand-in for the maker's BasicUtils library (not served by any registry): file system helpers.
using System.IO;
using System.Linq;

namespace BasicUtils
{
    public static class FileSystemUtils
    {
        /// <summary>
        /// True when the directory exists on this machine.
        /// </summary>
        public static bool checkDirectory(string path)
        {
            return !string.IsNullOrWhiteSpace(path) && Directory.Exists(path);
        }

        /// <summary>
        /// The name with every character that a file name may not hold left out.
        /// </summary>
        public static string cleanupFileName(string name)
        {
            var invalid = Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).ToArray();
            return new string((name ?? string.Empty).Where(c => !invalid.Contains(c)).ToArray());
        }
    }
}
