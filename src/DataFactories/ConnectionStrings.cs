/*
 * Builds SQL Server and Entity Framework connection strings and hands out unopened SqlConnection
 * objects for ADO.NET code. composeSQLconSTR produces the provider string, and composeConSTR wraps
 * it with the SELVAROEntities model metadata for an EF context. MSWSQLConnectionFactory creates
 * connections either from Preferences.SqlConnectionString or from explicit server, login and
 * database values passed through composeSQLconSTR.
 */
using System;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;

namespace SolviTec.DataFactories
{
    /// <summary>
    /// klasa koja grupiše metode za generisanje učitavanje i operisanje connection stringovima
    /// za SQL i Entity Framework
    /// </summary>
    public class ConnectionStrings
    {
        #region entity framework specifična podešavanja
        private const string _EntityProvider = "System.Data.SqlClient";
        /// <summary>
        /// Points at the conceptual, storage and mapping models embedded as resources in any loaded
        /// assembly, so the model must be compiled with these resource names.
        /// </summary>
        private const string _EntityMetadata = "res://*/SELVAROEntities.csdl|res://*/SELVAROEntities.ssdl|res://*/SELVAROEntities.msl";
        #endregion


        /// <summary>
        /// metoda koja konstruiše connection string za sql server
        /// </summary>
        public static string composeSQLconSTR(string dbaddr, string dbname, string dbuser, string dbpass, int connectionTimeout, string appName)
        {
            string sqlConnectionString = null;
            SqlConnectionStringBuilder SQLcsb = new SqlConnectionStringBuilder();

            try
            {
                SQLcsb.DataSource = dbaddr;
                SQLcsb.ApplicationName = appName;
                SQLcsb.UserID = dbuser;
                SQLcsb.Password = dbpass;
                
                // Encrypt is off and asynchronous processing is enabled for every connection built
                // here.
                SQLcsb.Encrypt = false;
                SQLcsb.AsynchronousProcessing = true;
                SQLcsb.ConnectTimeout = connectionTimeout;
                // A null dbname gives an empty Initial Catalog, so the login's default database is
                // used.
                SQLcsb.InitialCatalog = dbname == null ? string.Empty : dbname;

                // With pooling off, each Open makes a new physical connection; PersistSecurityInfo
                // true keeps the password in the connection's ConnectionString after opening.
                SQLcsb.Pooling = false;
                SQLcsb.PersistSecurityInfo = true;

                sqlConnectionString = SQLcsb.ToString();
            }
            catch(Exception ex)
            {
                sqlConnectionString = null;
                throw ex;
            }
            finally
            {
                // The builder is cleared only after ToString has produced the result, so the
                // returned string is unaffected.
                SQLcsb.Clear();
                SQLcsb = null;
            }
            
            return sqlConnectionString;
        }

        /// <summary>
        /// metoda koja konstruiše connection string za entity framework
        /// </summary>
        public static string composeConSTR(string SQLConstr)
        {
            string entityConstring = null;
            EntityConnectionStringBuilder ECsb = new EntityConnectionStringBuilder();

            try
            {
                // A null SQL string gives a null result rather than an exception.
                if (SQLConstr != null)
                {
                    ECsb.Provider = _EntityProvider;
                    ECsb.ProviderConnectionString = SQLConstr;
                    ECsb.Metadata = _EntityMetadata;

                    entityConstring = ECsb.ToString();
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }
            finally
            {
                ECsb.Clear();
                ECsb = null;
            }

            return entityConstring;
        }
    }

    /// <summary>
    /// Dispose does nothing; it lets the factory sit in a using block, as callers use it.
    /// </summary>
    public class MSWSQLConnectionFactory : IDisposable
    {
        public MSWSQLConnectionFactory()
        {
        }

        /// <summary>
        /// Returns an unopened connection built from Preferences.SqlConnectionString, or null when
        /// that string is null; the caller opens and disposes it.
        /// </summary>
        public SqlConnection createConnection()
        {
            string sqlConstring = null;
            SqlConnection sqlCon = null;

            try
            {
                sqlConstring = Preferences.SqlConnectionString;
                if (sqlConstring != null)
                {
                    sqlCon = new SqlConnection(sqlConstring);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return sqlCon;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// No database name is given, so the login's default database is used, with the timeout
        /// from Preferences.
        /// </summary>
        internal SqlConnection createConnection(string dbaddr, string user, string pass)
        {
            string sqlConstring = null;
            SqlConnection sqlCon = null;

            try
            {
                sqlConstring = ConnectionStrings.composeSQLconSTR(dbaddr, null, user, pass, Preferences.ConnectionTimeout, Preferences._appName);
                if (sqlConstring != null)
                {
                    sqlCon = new SqlConnection(sqlConstring);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return sqlCon;
        }

        internal SqlConnection createConnection(string dbaddr, string user, string pass, string dbname)
        {
            string sqlConstring = null;
            SqlConnection sqlCon = null;

            try
            {
                sqlConstring = ConnectionStrings.composeSQLconSTR(dbaddr, dbname, user, pass, Preferences.ConnectionTimeout, Preferences._appName);
                if (sqlConstring != null)
                {
                    sqlCon = new SqlConnection(sqlConstring);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return sqlCon;
        }

        /// <summary>
        /// Like the other overloads, but with an explicit connect timeout in seconds.
        /// </summary>
        internal SqlConnection createConnection(string dbaddr, string user, string pass, string dbname, int timeout)
        {
            string sqlConstring = null;
            SqlConnection sqlCon = null;

            try
            {
                sqlConstring = ConnectionStrings.composeSQLconSTR(dbaddr, dbname, user, pass, timeout, Preferences._appName);
                if (sqlConstring != null)
                {
                    sqlCon = new SqlConnection(sqlConstring);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return sqlCon;
        }
    }
}
