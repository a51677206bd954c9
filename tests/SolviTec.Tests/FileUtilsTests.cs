/*
 * Checks FileUtils.incrementFileName in a fresh temporary folder. The function builds a name from
 * the given name, the station ID and a timestamp, and adds a counter once that name exists on
 * disk.
 */
using System;
using System.IO;
using SolviTec.AAA;
using SolviTec.FileIO;
using Xunit;

namespace SolviTec.Tests
{
    // The next free numbered file name.
    public class FileUtilsTests
    {
        [Fact]
        public void NextFreeNameGetsACounter()
        {
            string dir = Path.Combine(Path.GetTempPath(), "solvitec-fu-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The station ID is static, shared state and appears in every generated name.
            AppCredentials.stationID = 7;
            var date = new DateTime(2026, 3, 4, 5, 6, 7);

            // The colon is dropped, and the station ID and the timestamp, as yyyyMMdd HHmmss, go
            // between the name and its extension.
            string first = FileUtils.incrementFileName(dir, "lista:1.pdf", date);
            Assert.Equal(dir + "\\lista1 7 20260304 050607.pdf", first);

            File.WriteAllText(first, "");
            // Once the plain name exists, the counter starts at (0); when that is taken too, it
            // moves to (1).
            string second = FileUtils.incrementFileName(dir, "lista:1.pdf", date);
            Assert.Equal(dir + "\\lista1 7 20260304 050607(0).pdf", second);
            File.WriteAllText(second, "");
            Assert.EndsWith("(1).pdf", FileUtils.incrementFileName(dir, "lista:1.pdf", date));

            // A name starting with a dot is kept whole with no extension split off, and braces
            // pass through unchanged.
            Assert.Equal(dir + "\\.cfg 7 20260304 050607", FileUtils.incrementFileName(dir, ".cfg", date));
            Assert.Equal(dir + "\\{x} 7 20260304 050607.pdf", FileUtils.incrementFileName(dir, "{x}.pdf", date));
        }
    }
}
