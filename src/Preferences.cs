/*
 * Keeps the application's settings in static properties and persists them between runs as a
 * SOAP-serialized two-column array of property names and values in a folder under the user's
 * Personal folder. Save snapshots every public static property not marked Preskoci through
 * cloneMe, and Load copies the snapshot back through fillMe. The database fields feed two cached
 * connection strings, which loadOrCreateConstr rebuilds after any database setter clears the
 * cache. Validate checks a candidate set of values against the live database, printers, folder,
 * network share and report server without storing them, and returns its messages through an out
 * string.
 */
using BasicUtils;
using SolviTec.Attributes;
using SolviTec.DataFactories;
using SolviTec.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Soap;
using System.Threading;

namespace SolviTec
{
    [Serializable()]
    public class Preferences
    {
        /// <summary>
        /// Created in the signaled state by the static constructor.
        /// </summary>
        private static ManualResetEvent dbcChangeMarshal;
        static Preferences()
        {
            dbcChangeMarshal = new ManualResetEvent(true);
        }

        /// <summary>
        /// Built on every read as the Personal folder, a backslash and _appName. Both preference
        /// files live directly in it.
        /// </summary>
        private static string _docFolder
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\" + _appName;
            }
        }

        /// <summary>
        /// Keeps one earlier copy: the old backup is deleted, the current file becomes the new
        /// backup, then a fresh file is written. Errors from any step are rethrown to the caller.
        /// </summary>
        public static void Save()
        {
            try
            {
                if (!Directory.Exists(_docFolder))
                {
                    Directory.CreateDirectory(_docFolder);
                }

                String backupPath = _docFolder + @"\" + _backupFileName;
                String path = _docFolder + @"\" + _fileName;

                // The backup must be deleted first because File.Copy without an overwrite flag
                // fails when the target already exists.
                if (File.Exists(backupPath))
                {
                    File.Delete(backupPath);
                }
                if (File.Exists(path))
                {
                    File.Copy(path, backupPath);
                    File.Delete(path);
                }
                // The written object is the name/value array from cloneMe, so Load must read it
                // back as object[,].
                using (Stream stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
                {
                    SoapFormatter formatter = new SoapFormatter();
                    formatter.Serialize(stream, cloneMe());
                    stream.Close();
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member 'Preferences.validationErrors'
        /// <summary>
        /// Checks run in a fixed order, and a later check runs only when the ones it depends on
        /// pass. The database name must be non-null, the connection must succeed, and both printer
        /// names must verify. The data path must pass checkDirectory, and network share values must
        /// be all set or all null. SSRS values follow the same all-or-none rule. Messages
        /// accumulate in validationErrors, and nothing is written to the static fields.
        /// </summary>
        public static bool Validate(string indBaddr, string indBname, string indBuser, string indBpass, string indocumentPrinter, string inlabelPrinter, string indataPath, string inSURL, string inSuser, string inSpass, string inNethost, string inNetpath, string inNetuser, string inNetpass, out string validationErrors)
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member 'Preferences.validationErrors'
        {
            string greske = "";
            // rslt becomes true only through the database check, the printer check or verifyLogin.
            // Every later step can only set it to false, so an earlier failure survives to the
            // return value.
            bool rslt = false;

            // Only the name is tested for null here. A null address, user or password is passed on
            // to CheckDatabaseConnection as is.
            if (indBname != null)
            {
                using (DataBaseMaint dbMaint = new DataBaseMaint())
                {
                    rslt = dbMaint.CheckDatabaseConnection(indBaddr, indBuser, indBpass, indBname);
                }
                if (!rslt)
                {
                    greske += "Povezivanje na bazu podataka nije moguće, verovatno zbog neispravnosti parametara.\n\r";
                }
                else
                {
                    // A null printer name fails before verifyPrinterName is called. The &= keeps a
                    // single false from any of the three tests.
                    rslt = (indocumentPrinter != null) && (inlabelPrinter != null);
                    rslt &= PrinterUtils.verifyPrinterName(indocumentPrinter);
                    rslt &= PrinterUtils.verifyPrinterName(inlabelPrinter);
                    if (!rslt)
                    {
                        greske += "Nazivi štampača nisu validni ili nisu postavljeni.\n\r";
                    }
                    else
                    {
                        // The share credentials are checked only when the data path is valid.
                        // Passing all four share values as null skips the share check and leaves
                        // rslt true.
                        if ((indataPath == null) || !FileSystemUtils.checkDirectory(indataPath))
                        {
                            greske += "Putanja za skladištenje podataka nije validna ili nije postavljena.\n\r";
                            rslt = false;
                        }
                        else if (inNethost != null || inNetpass != null || inNetpath != null || inNetuser != null)
                        {
                            // A partial set, for example a host and user without a password, fails
                            // without contacting the share.
                            if (inNethost != null && inNetpass != null && inNetpath != null && inNetuser != null)
                            {
                                string msg = null;
                                try
                                {
                                    // verifyLogin fills msg with its own text on failure. That
                                    // text is appended without an added separator.
                                    rslt = NetShareTools.verifyLogin(inNetuser, inNetpass, inNethost, inNetpath, ref msg);
                                    if (!rslt)
                                    {
                                        greske += msg;
                                    }
                                }
                                catch (Exception exc)
                                {
                                    greske += "Nije uspela provera pristupnih podataka.\n\r" + exc.Message;
                                    rslt = false;
                                }
                            }
                            else
                            {
                                greske += "Pristupni podaci za mrežno čuvanje kopija podataka nisu potpuni.\n\r";
                                rslt = false;
                            }
                        }
                    }
                    // Runs whenever the database connection succeeded, even if the printer or path
                    // checks failed. It can add more messages but never turns rslt back to true.
                    try
                    {
                        if (inSURL != null || inSuser != null || inSpass != null)
                        {
                           if (inSURL != null && inSuser != null && inSpass != null)
                            {
                                // A URL ending in a slash is rejected before any request is made.
                                if (inSURL.EndsWith("/"))
                                {
                                    rslt = false;
                                    greske += "SSRS URL ne sme da se završava sa \"/\".";
                                }
                                else
                                {
                                    // A malformed URL makes the Uri constructor throw. Any failure
                                    // of the GET, including an error status reported by
                                    // GetResponse as an exception, lands in the catch below.
                                    // Success only closes the response.
                                    var url = new Uri(inSURL);
                                    var req = System.Net.WebRequest.CreateHttp(url);
                                    req.Credentials = new System.Net.NetworkCredential(inSuser, inSpass);
                                    req.PreAuthenticate = true;
                                    req.Method = "GET";
                                    var resp = req.GetResponse();
                                    resp.Close();
                                }
                            }
                            else
                            {
                                rslt = false;
                                greske += "Nisu uneti potpuni podaci za pristup SSRS.";
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        rslt = false;
                        greske += "Nije uspela provera SSRS pristupa.\n\r" + exc.Message;
                    }
                }
            }
            else
            {
                greske += "Nije naveden naziv baze podataka.\n\r";
                rslt = false;
            }

            validationErrors = greske;
            return rslt;
        }

        /// <summary>
        /// Returns true only when a preference file existed and deserialized to a non-null value. A
        /// missing file returns false and leaves the current static values untouched. Exceptions,
        /// including a cast failure when the file does not hold an object[,], are rethrown.
        /// </summary>
        public static bool Load()
        {
            bool rslt = false;
            try
            {
                String backupPath = _docFolder + @"\" + _backupFileName;
                String path = _docFolder + @"\" + _fileName;
                // The station ID is resolved before any file access, so it is cached even when no
                // preference file exists.
                loadGUID();
                // The backup is used only when the main file is missing. It is copied into place
                // and then read through the same path as a normal load.
                if (!File.Exists(path) && File.Exists(backupPath))
                {
                    if (!Directory.Exists(_docFolder))
                    {
                        Directory.CreateDirectory(_docFolder);
                    }

                    File.Copy(backupPath, path);
                }
                if (File.Exists(path))
                {
                    object loadedValue = null;
                    using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        SoapFormatter formatter = new SoapFormatter();
                        loadedValue = formatter.Deserialize(stream);
                        stream.Close();
                    }
                    if (loadedValue != null)
                    {
                        object[,] ldV = (object[,])loadedValue;
                        fillMe(ldV);
                        rslt = true;
                    }
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return rslt;
        }

        /// <summary>
        /// Resets the database, printer, timeout and data path values and clears the station ID.
        /// The network share, SSRS, spool and SBPL settings keep their current values. It ends by
        /// rebuilding both connection strings from the new database values.
        /// </summary>
        public static void loadDefaults()
        {
            _connectionTimeout = 60;
            _documentPrinter = "Adobe PDF";
            _labelPrinter = "Adobe PDF";
            _cachedConstr = "metadata=res://*/SELVAROEntities.csdl|res://*/SELVAROEntities.ssdl|res://*/SELVAROEntities.msl;provider=System.Data.SqlClient;provider connection string=\"data source=sqlhost.example\\;initial catalog=SELVARO;persist security info=True;user id=MSWapp;password=<db-password>;MultipleActiveResultSets=True;App=EntityFramework\"";
            _dataPath = @"c:\temp\SolviTec\";
            _dbaddr = "sqlhost.example";
            _dbname = "SELVARO";
            _dbuser = "MSWapp";
            _dbpass = "<db-password>";
            _stationGUID = null;
            // Clearing the cache here makes the following loadOrCreateConstr recompose both
            // strings rather than return the literal set above.
            _cachedConstr = null;
            loadOrCreateConstr();
        }

        /// <summary>
        /// Caches the first non-null ID from getGUID. If that call returns null, the next call asks
        /// again.
        /// </summary>
        protected static string loadGUID()
        {
            if (_stationGUID == null)
            {
                _stationGUID = getGUID();
            }
            return _stationGUID;
        }

        /// <summary>
        /// Rebuilds both strings when either is null. The SQL string is composed from address,
        /// name, user, password, timeout and _appName, and the other string is then derived from
        /// it. The setters for those inputs clear only _cachedSQLConstr, which is enough to trigger
        /// a full rebuild here.
        /// </summary>
        protected static string loadOrCreateConstr()
        {
            if (_cachedConstr == null || _cachedSQLConstr == null)
            {
                _cachedSQLConstr = ConnectionStrings.composeSQLconSTR(_dbaddr, _dbname, _dbuser, _dbpass, _connectionTimeout, _appName);
                _cachedConstr = ConnectionStrings.composeConSTR(_cachedSQLConstr);
            }

            return _cachedConstr;
        }

        protected static string getGUID()
        {
            return SELVAROWreg.getStationID();
        }

        /// <summary>
        /// Returns the new ID read back through SELVAROWreg but does not update _stationGUID.
        /// stationGUID keeps returning the cached value until loadDefaults clears it.
        /// </summary>
        public static string generateAndSaveNewGUID()
        {
            SELVAROWreg.setNewStationID();

            return SELVAROWreg.getStationID();
        }

        /// <summary>
        /// Also used as the folder name under the Personal folder and passed into the SQL
        /// connection string.
        /// </summary>
        public const String _appName = "SELVARO1";

        private const string _fileName = "preference.bin";
        private const string _backupFileName = "preference.bak";

        /// <summary>
        /// The array has one row per public static property, including those marked Preskoci. Rows
        /// are filled from the top, so skipped properties leave rows with null names at the end.
        /// For example, 22 properties with 4 skipped give 18 filled rows followed by 4 null rows.
        /// </summary>
        private static object[,] cloneMe()
        {
            object[,] retVal;

            PropertyInfo[] props = typeof(Preferences).GetProperties(BindingFlags.Static | BindingFlags.Public);

            retVal = new object[props.Count(), 2];
            int i = 0;
            foreach (PropertyInfo pi in props)
            {
                if (pi.GetCustomAttribute<Preskoci>() == null)
                {
                    retVal[i, 0] = pi.Name;
                    retVal[i++, 1] = pi.GetValue(null);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Properties are matched by name, so a renamed property ignores its old saved value. A
        /// property absent from the file keeps its current value. Two rows with the same name make
        /// Dictionary.Add throw.
        /// </summary>
        private static void fillMe(object[,] loaded)
        {
            Dictionary<string, object> loadedDict = new Dictionary<string, object>();
            PropertyInfo[] props = typeof(Preferences).GetProperties(BindingFlags.Static | BindingFlags.Public);

            int i = 0;
            // For the [n,2] array from cloneMe, Length is 2n and Rank is 2, giving n rows. For
            // example, a 10-row array has Length 20, and 20 / 2 = 10.
            int len = loaded.Length / loaded.Rank; ;
            while (i < len)
            {
                object propname = loaded[i, 0];
                // Skips the trailing null rows that cloneMe leaves for excluded properties.
                if (propname != null)
                {
                    object value = loaded[i, 1];
                    loadedDict.Add(propname.ToString(), value);
                }
                i++;
            }

            foreach (PropertyInfo pi in props)
            {
                if (loadedDict.ContainsKey(pi.Name))
                {
                    // Preskoci is checked again on load, so a skipped property is never set, even
                    // if a file contains its name.
                    if (pi.GetCustomAttribute<Preskoci>() == null)
                    {
                        object value = loadedDict[pi.Name];
                        if (value != null)
                        {
                            pi.SetValue(null, value);
                        }
                        else
                        {
                            pi.SetValue(null, null);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Backing fields for the saved properties. The initializers are the values in effect
        /// before Load or loadDefaults runs.
        /// </summary>
        private static bool _lblSBPLPrinting = false;
        private static bool _LblSpoolRegulation = true;
        private static bool _DocSpoolRegulation = false;
        private static string _documentPrinter;
        private static string _labelPrinter;

        /// <summary>
        /// Connection string caches filled lazily by loadOrCreateConstr. Null means the cache must
        /// be rebuilt.
        /// </summary>
        private static string _cachedSQLConstr = null;
        private static string _cachedConstr = null;
        private static string _dataPath;
        private static string _dbuser;
        private static string _dbpass;
        private static string _dbname;
        private static string _dbaddr;
        private static string _netUser = null;
        private static string _netPass = null;
        private static string _netHost = null;
        private static string _netPath = null;
        private static string _stationGUID = null;
        /// <summary>
        /// Starts at 0 until loadDefaults sets 60 or Load restores a saved value.
        /// </summary>
        private static int _connectionTimeout = 0;
        private static int _sqlCommandTimeout = 60;

        /// <summary>
        /// Preskoci keeps this derived flag out of the saved file. It is true only when all four
        /// share values are non-null.
        /// </summary>
        [Preskoci]
        public static bool SaljiNaShare
        {
            get
            {
                return _netHost != null && _netPass != null && _netUser != null && _netPath != null;
            }
        }

        /// <summary>
        /// Not part of the connection string, so changing it leaves the cache intact.
        /// </summary>
        public static int SQLCommandTimeout
        {
            get
            {
                return _sqlCommandTimeout;
            }
            set
            {
                _sqlCommandTimeout = value;
            }
        }


        /// <summary>
        /// Part of the composed SQL string, so setting it clears the cache.
        /// </summary>
        public static int ConnectionTimeout
        {
            get
            {
                return _connectionTimeout;
            }
            set
            {
                _connectionTimeout = value;
                _cachedSQLConstr = null;
            }
        }

        public static string dataPath
        {
            get
            {
                return _dataPath;
            }
            set
            {
                _dataPath = value;
            }
        }

        public static bool lblSBPLPrinting
        {
            get
            {
                return _lblSBPLPrinting;
            }
            set
            {
                _lblSBPLPrinting = value;
            }
        }

        public static bool LblSpoolRegulation
        {
            get
            {
                return _LblSpoolRegulation;
            }
            set
            {
                _LblSpoolRegulation = value;
            }
        }

        public static bool DocSpoolRegulation
        {
            get
            {
                return _DocSpoolRegulation;
            }
            set
            {
                _DocSpoolRegulation = value;
            }
        }

        public static string labelPrinter
        {
            get
            {
                return _labelPrinter;
            }
            set
            {
                _labelPrinter = value;
            }
        }

        public static string documentPrinter
        {
            get
            {
                return _documentPrinter;
            }
            set
            {
                _documentPrinter = value;
            }
        }

        /// <summary>
        /// Get-only, and marked Preskoci so it is never saved. Each read goes through
        /// loadOrCreateConstr first, so it reflects the latest database fields.
        /// </summary>
        [Preskoci]
        public static string connectionString
        {
            get
            {
                loadOrCreateConstr();

                return _cachedConstr;
            }
        }

        [Preskoci]
        public static string SqlConnectionString
        {
            get
            {
                loadOrCreateConstr();

                return _cachedSQLConstr;
            }
        }

        /// <summary>
        /// Excluded from saving. The ID comes through loadGUID and its cache, not from the
        /// preference file.
        /// </summary>
        [Preskoci]
        public static string stationGUID
        {
            get
            {
                return loadGUID();
            }
        }

        /// <summary>
        /// This setter and the three below clear _cachedSQLConstr, so the next connection string
        /// read recomposes both strings.
        /// </summary>
        public static string dBuser
        {
            get
            {
                return _dbuser;
            }
            set
            {
                _dbuser = value;
                _cachedSQLConstr = null;
            }
        }

        public static string dBpass
        {
            get
            {
                return _dbpass;
            }
            set
            {
                _dbpass = value;
                _cachedSQLConstr = null;
            }
        }

        public static string dBaddr
        {
            get
            {
                return _dbaddr;
            }
            set
            {
                _dbaddr = value;
                _cachedSQLConstr = null;
            }
        }

        public static string dBname
        {
            get
            {
                return _dbname;
            }
            set
            {
                _dbname = value;
                _cachedSQLConstr = null;
            }
        }

        public static string NetUser
        {
            get
            {
                return _netUser;
            }
            set
            {
                _netUser = value;
            }
        }

        public static string NetPass
        {
            get
            {
                return _netPass;
            }
            set
            {
                _netPass = value;
            }
        }

        public static string NetHost
        {
            get
            {
                return _netHost;
            }
            set
            {
                _netHost = value;
            }
        }

        public static string NetPath
        {
            get
            {
                return _netPath;
            }
            set
            {
                _netPath = value;
            }
        }

        /// <summary>
        /// Not marked Preskoci, so the SSRS URL, user and password are saved and loaded like the
        /// other settings.
        /// </summary>
        private static string ssrs_url = null;
        private static string ssrs_user = null;
        private static string ssrs_pass = null;
        public static string SSRS_URL { get => ssrs_url; set => ssrs_url = value; }
        public static string SSRSUser { get => ssrs_user; set => ssrs_user = value; }
        public static string SSRSPassword { get => ssrs_pass; set => ssrs_pass = value; }
    }
}
