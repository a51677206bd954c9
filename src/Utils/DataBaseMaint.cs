using System;
using System.Data;
using System.Data.SqlClient;

using SolviTec.DataFactories;

namespace SolviTec.Utils
    {
    public class DataBaseMaint : IDisposable
        {
        public DataBaseMaint()
            { }


        /// <summary>
        /// check if we can open connection to database for the app using stored preferences
        /// </summary>
        /// <returns></returns>
        public bool CheckDatabaseConnection()
            {
            Exception exs;
            return CheckDatabaseConnection(Preferences.dBaddr, Preferences.dBuser, Preferences.dBpass, Preferences.dBname, out exs);
            }

        /// <summary>
        /// tries to open and optionally set db catalog and say if fails 
        /// if dbname is empty string or null or not exist just open server connection
        /// return true if stablish connection for all parameters
        /// </summary>
        /// <param name="dbaddr"></param>
        /// <param name="user"></param>
        /// <param name="pass"></param>
        /// <param name="dbname"></param>
        /// <returns></returns>
        public bool CheckDatabaseConnection(string dbaddr, string user, string pass, string dbname)
            {
            Exception exs;
            return CheckDatabaseConnection(dbaddr, user, pass, dbname, out exs);
            }

        /// <summary>
        /// tries to open and optionally set db catalog and say if fails 
        /// if dbname is empty string or null or not exist just open server connection
        /// return true if stablish connection for all parameters
        /// </summary>
        /// <param name="dbaddr"></param>
        /// <param name="user"></param>
        /// <param name="pass"></param>
        /// <param name="dbname"></param>
        /// <returns></returns>
        public bool CheckDatabaseConnection(string dbaddr, string user, string pass, string dbname, out Exception exs)
            {
            bool retOK = false;
            exs = null;
            // A null address, user or password returns false without trying to connect, and exs
            // stays null.
            if (dbaddr != null && user != null && pass != null)
                {
                try
                    {
                    // Uses a 10-second timeout, so an unreachable server fails in about that time
                    // instead of hanging.
                    using (MSWSQLConnectionFactory cf = new MSWSQLConnectionFactory())
                        {
                        // A null dbname becomes empty, which per the summary opens only the server
                        // without a catalog.
                        using (SqlConnection conn = cf.createConnection(dbaddr, user, pass, dbname == null ? string.Empty : dbname, 10))
                            {

                            // Success means only that Open worked; no query is run against the
                            // database.
                            conn.Open();
                            conn.Close();
                            retOK = true;
                            }
                        }
                    }
                catch (Exception ex)
                    {
                    exs = ex;
                    }

                }
            return retOK;
            }


        /// <summary>
        /// get list of database names
        /// </summary>
        /// <param name="dbaddr"></param>
        /// <param name="user"></param>
        /// <param name="pass"></param>
        /// <returns></returns>
        public string[] GetDatabaseList(string dbaddr, string user, string pass)
            {
            // Returns null, not an empty array, when the server reports no databases.
            string[] ret = null;
            try
                {
                using (MSWSQLConnectionFactory cf = new MSWSQLConnectionFactory())
                    {
                    using (SqlConnection conn = cf.createConnection(dbaddr, user, pass, string.Empty, 10))
                        {

                        conn.Open();
                        DataTable schema = conn.GetSchema("Databases");
                        int indx = 0;
                        if (schema != null && schema.Rows.Count > 0)
                            {
                            ret = new string[schema.Rows.Count];
                            foreach (DataRow srow in schema.Rows)
                                {
                                // Column 0 of the "Databases" schema table holds the database
                                // name.
                                ret[indx++] = srow[0].ToString();
                                }
                            }
                        conn.Close();

                        }
                    }
                }
            catch (Exception ex)
                {
                // Rethrowing with throw ex resets the stack trace to this method.
                throw ex;
                }
            return ret;
            }

        #region IDisposable Members

        /// <summary>
        /// Holds no resources; it exists so callers can use the class in using blocks.
        /// </summary>
        public void Dispose()
            {
            }

        #endregion
        }
    }
