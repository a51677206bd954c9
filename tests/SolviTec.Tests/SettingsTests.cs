/*
 * Exercises the static Preferences settings: saving and reloading them, falling back to the backup
 * copy, the station GUID kept in the registry, and the connection strings built from the current
 * values. Preferences is static state shared across tests, so every test starts from loadDefaults,
 * and the Settings collection keeps xUnit from running these classes in parallel.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using SolviTec;
using SolviTec.DataFactories;
using Xunit;

namespace SolviTec.Tests
{
    // The settings file preference.bin (SOAP) in Documents\SELVARO1, its .bak, the station
    // GUID in the registry, and the connection strings built from the settings.
    [Collection("Settings")]
    public class SettingsTests
    {
        /// <summary>
        /// Folder that Save writes to; the tests look for preference.bin and preference.bak in it.
        /// </summary>
        private static string Folder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Preferences._appName);

        [Fact]
        public void SaveThenLoadRestoresTheSettingsAndKeepsABackup()
        {
            Preferences.loadDefaults();
            Preferences.dBaddr = "127.0.0.1,1499";
            Preferences.dBuser = "prvi";
            Preferences.dataPath = "/tmp/podaci";
            Preferences.SQLCommandTimeout = 17;
            // Saved twice: the second save, with dBuser "drugi", is the one Load must return, and
            // after it a .bak exists beside the .bin.
            Preferences.Save();
            Preferences.dBuser = "drugi";
            Preferences.Save();

            // loadDefaults wipes the values in memory, so the asserts below can only pass if Load
            // read them back from disk.
            Preferences.loadDefaults();
            Assert.True(Preferences.Load());

            Assert.Equal("127.0.0.1,1499", Preferences.dBaddr);
            Assert.Equal("drugi", Preferences.dBuser);
            Assert.Equal("/tmp/podaci", Preferences.dataPath);
            Assert.Equal(17, Preferences.SQLCommandTimeout);
            Assert.True(File.Exists(Path.Combine(Folder, "preference.bin")));
            Assert.True(File.Exists(Path.Combine(Folder, "preference.bak")));
        }

        [Fact]
        public void LoadFallsBackToTheBackupWhenTheFileIsGone()
        {
            Preferences.loadDefaults();
            Preferences.dBname = "IZ_KOPIJE";
            Preferences.Save();
            // A second save, so that a .bak exists before the .bin is deleted below.
            Preferences.Save();
            File.Delete(Path.Combine(Folder, "preference.bin"));

            Preferences.loadDefaults();
            Assert.True(Preferences.Load());
            Assert.Equal("IZ_KOPIJE", Preferences.dBname);
        }

        [Fact]
        public void StationGuidComesFromTheRegistry()
        {
            // generateAndSaveNewGUID returns the GUID it stored. loadDefaults then reads
            // stationGUID back, and a second call must produce a different value.
            string guid = Preferences.generateAndSaveNewGUID();
            Preferences.loadDefaults();
            Assert.True(Guid.TryParse(guid, out _));
            Assert.Equal(guid, Preferences.stationGUID);
            Assert.NotEqual(guid, Preferences.generateAndSaveNewGUID());
        }

        [Fact]
        public void ConnectionStringsFollowTheSettings()
        {
            Preferences.loadDefaults();
            Preferences.dBaddr = "127.0.0.1,1499";
            Preferences.dBname = "SELVARO";
            Preferences.dBuser = "korisnik";
            Preferences.dBpass = "lozinka";

            var sql = new SqlConnectionStringBuilder(Preferences.SqlConnectionString);
            Assert.Equal("127.0.0.1,1499", sql.DataSource);
            Assert.Equal("SELVARO", sql.InitialCatalog);
            Assert.Equal("korisnik", sql.UserID);
            Assert.Equal("lozinka", sql.Password);
            Assert.Contains("res://*/SELVAROEntities.csdl", Preferences.connectionString);
            Assert.Contains("provider=System.Data.SqlClient", Preferences.connectionString);
            // composeConSTR gives null for a null argument instead of throwing.
            Assert.Null(ConnectionStrings.composeConSTR(null));
        }
    }
}
