/*
 * Checks DataBaseMaint against a local SQL Server. A correct login connects and leaves the out
 * exception null. A wrong password returns false and puts the server's SqlException in the out
 * parameter. The database list includes SELVARO.
 */
using System;
using System.Data.SqlClient;
using SolviTec.Utils;
using Xunit;

namespace SolviTec.Tests
{
    // The server check through the SQL Server stand-in (stubs/sqlserver.sh, started by build.sh).
    public class DataBaseMaintTests
    {
        /// <summary>
        /// Each setting is read from the environment variable of that name and falls back to the
        /// default when the variable is unset. Addr joins host and port with a comma, the form SQL
        /// Server connection strings use for a port.
        /// </summary>
        private static string Setting(string name, string dflt) => Environment.GetEnvironmentVariable(name) ?? dflt;
        private static readonly string Addr = "127.0.0.1," + Setting("SQLSERVER_PORT", "1433");
        private static readonly string User = Setting("SQLSERVER_USER", "MSWapp");
        private static readonly string Pass = Setting("SQLSERVER_PASSWORD", "Selvaro.1");

        [Fact]
        public void RightLoginConnects()
        {
            Exception ex;
            Assert.True(new DataBaseMaint().CheckDatabaseConnection(Addr, User, Pass, "SELVARO", out ex));
            Assert.Null(ex);
        }

        [Fact]
        public void WrongPasswordIsRefusedWithTheException()
        {
            Exception ex;
            Assert.False(new DataBaseMaint().CheckDatabaseConnection(Addr, User, Pass + "x", "SELVARO", out ex));
            // One appended character spoils the password; 18456 is the number SQL Server reports
            // for a failed login.
            Assert.Equal(18456, Assert.IsType<SqlException>(ex).Number);
        }

        [Fact]
        public void DatabaseListHasSelvaro()
        {
            Assert.Contains("SELVARO", new DataBaseMaint().GetDatabaseList(Addr, User, Pass));
        }
    }
}
