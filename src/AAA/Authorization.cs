/*
 * Coordinates the session lifecycle of a workstation and its user against the SELVARO database.
 * Each step calls one stored procedure through a new SELVAROEntities context. State passes between
 * calls through static members: station authorization fills AppCredentials.stationID and
 * stnACTlogID, and user login needs stnACTlogID and fills AppCredentials.stkLogId and the static
 * credentials field. Module authorization then needs both credentials and stkLogId. The expected
 * order is: register the station once, authorize it, log in, open and close modules, log out, then
 * deauthorize the station, each closing step clearing what its opening step set.
 */
using System;
using System.Data.Entity.Core.Objects;

namespace SolviTec.AAA
{
    /// <summary>
    /// metoda koja koordiniše aktivnostima vezanim za autorizovanje stanice
    /// </summary>
    public class Authorization
    {
        /// <summary>
        /// Logged-in user for the whole process; set only by TryLogin, cleared by a successful
        /// TryLogout, and the module methods throw while it is null.
        /// </summary>
        public static AppCredentials credentials = null;

        public Authorization()
        {
        }

        /// <summary>
        /// metoda koja vrši pokušaj autorizacije stanice
        /// </summary>
        public static bool TryAuthorizeStation(byte sttpID)
        {
            bool stnOK = false;
            using (SELVAROEntities selvaroEntities = SolviTec.DataFactories.ModelFactory.getSELVAROModel())
            {
                // Without a stored GUID nothing is sent and false is returned; a stored string not
                // in GUID format makes the Guid constructor throw FormatException.
                if (Preferences.stationGUID != null)
                {
                    var stnParamStanicaID = new ObjectParameter("stnID", typeof(short));
                    var stnParamComputerName = new ObjectParameter("computerName", typeof(string));
                    var stnParamNazivStanice = new ObjectParameter("nazivStanice", typeof(string));
                    var stnParamActLogID = new ObjectParameter("stnACTlogID", typeof(int));
                    var stnGUID = new Guid(Preferences.stationGUID);
                    selvaroEntities.AuthStanicu(stnGUID, sttpID, stnParamStanicaID, stnParamComputerName, stnParamNazivStanice, stnParamActLogID);

                    // All four outputs must be present; if any one is DBNull, no static station
                    // value is changed and false is returned.
                    if (stnParamStanicaID.Value != DBNull.Value && stnParamActLogID.Value != DBNull.Value &&
                        stnParamNazivStanice.Value!=DBNull.Value && stnParamComputerName.Value !=DBNull.Value)
                    {
                        stnOK = true;
                        // These statics are process-wide and are later read by TryLogin,
                        // CheckCredentials, TryLogout and TryDeauthorizeStation.
                        AppCredentials.stationID = (short)stnParamStanicaID.Value; 
                        AppCredentials.stationName = (string)stnParamNazivStanice.Value; 
                        AppCredentials.stationCompName = (string)stnParamComputerName.Value; 
                        AppCredentials.stnACTlogID = (int)stnParamActLogID.Value;
                        // When the station was recorded under another computer name, the server
                        // record is renamed to this machine's name; AppCredentials.stationCompName
                        // keeps the name read before the rename.
                        if (AppCredentials.stationCompName != Environment.MachineName)
                        {
                            selvaroEntities.StationNameChange(AppCredentials.stationID, Environment.MachineName, AppCredentials.stationName);
                        }
                    }
                }
            }
            return stnOK;
        }

        /// <summary>
        /// Closes the station session from TryAuthorizeStation and on success clears stationID and
        /// stnACTlogID. It throws if either is already null, and returns false, leaving both set,
        /// when the procedure answers false or DBNull.
        /// </summary>
        public static bool TryDeauthorizeStation()
        {
            bool stnOK = false;
            using (SELVAROEntities selvaroEntities = SolviTec.DataFactories.ModelFactory.getSELVAROModel())
            {
                var stnParamOdjavljen = new ObjectParameter("logoutOK", typeof(bool));

                if (AppCredentials.stationID != null && AppCredentials.stnACTlogID != null)
                {
                    selvaroEntities.DeauthStanicu(AppCredentials.stationID, AppCredentials.stnACTlogID, stnParamOdjavljen);

                    if (stnParamOdjavljen.Value != DBNull.Value)
                    {
                        stnOK = (bool)stnParamOdjavljen.Value;
                        if (stnOK)
                        {
                            AppCredentials.stnACTlogID = null;
                            AppCredentials.stationID = null;
                        }
                    }
                }
                else
                {
                    throw new Exception("Stanica nije odjavljena sa sistema zbog toga što podaci o sesiji nisu ispravni ili ne postoje.");
                }
            }

            return stnOK;
        }

        /// <summary>
        /// Creates a GUID through Preferences when none is stored, then registers this machine
        /// under stationName and type sttpID; true means a station ID came back. That ID is not
        /// kept, so TryAuthorizeStation must still run to fill the station statics.
        /// </summary>
        public static bool TryRegisterStation(string stationName, byte sttpID)
        {
            bool stOK = false;
            using (SELVAROEntities selvaroEntities = SolviTec.DataFactories.ModelFactory.getSELVAROModel())
            {
                if (Preferences.stationGUID == null)
                {
                    Preferences.generateAndSaveNewGUID();
                }

                if (Preferences.stationGUID != null)
                {
                    Guid guID = new Guid(Preferences.stationGUID);
                    var stnParamID = new ObjectParameter("stnID", typeof(short));
                    int rowsAffected = selvaroEntities.ZavediNovuStanicu(guID, Environment.MachineName, stationName, sttpID, stnParamID);
                    stOK = stnParamID.Value!=DBNull.Value;
                }
                else
                {
                    throw new Exception("Pojavio se problem prilkom");
                }
            }
            return stOK;
        }

        /// <summary>
        /// metoda koja proverava da li se podaci o korisniku
        /// poklapaju sa podacima koje je dao korisnik (vraća true ako se poklapaju)
        /// </summary>
        public static bool CheckCredentials(string User, string Pass, byte privID)
        {
            bool cOk = false;
            using (SELVAROEntities selvaroEntities = SolviTec.DataFactories.ModelFactory.getSELVAROModel())
            {
                // The current station activity log ID is passed as an input value; it is null
                // until TryAuthorizeStation succeeds.
                var stnParamActLogID = AppCredentials.stnACTlogID;
                var stnParamUserID = new ObjectParameter("uID", typeof(Int16));
                var stnParamUserName = new ObjectParameter("ime", typeof(string));
                var stnParamLogID = new ObjectParameter("stkLogID", typeof(int));
                var user = new AppCredentials(User, Pass, privID);

                selvaroEntities.AuthUser(user.login, user.phash, privID, stnParamActLogID, stnParamUserID, stnParamUserName, stnParamLogID);

                // Valid when a user ID comes back and either no user log ID is returned or it
                // equals the one saved by TryLogin. For example, saved 42 and returned 42 gives
                // true, returned 43 gives false, and any returned ID while nothing is saved gives
                // false. No static state is changed.
                cOk = stnParamUserID.Value != DBNull.Value && (stnParamLogID.Value == DBNull.Value || (int)stnParamLogID.Value == AppCredentials.stkLogId);
            }
            return cOk;
        }

        /// <summary>
        /// Same server check as CheckCredentials, but on success it stores the user log ID in
        /// AppCredentials.stkLogId and the filled AppCredentials object in credentials. On a failed
        /// login the earlier session values stay as they were.
        /// </summary>
        public static bool TryLogin( string User, string Pass, byte privID )
        {
            bool lOK = false;

            using (SELVAROEntities selvaroEntities = SolviTec.DataFactories.ModelFactory.getSELVAROModel())
            {
                var stnParamActLogID = AppCredentials.stnACTlogID;
                var stnParamUserID = new ObjectParameter("uID", typeof(Int16));
                var stnParamUserName = new ObjectParameter("ime", typeof(string));
                var stnParamLogID = new ObjectParameter("stkLogID", typeof(Int32));
                var user = new AppCredentials(User, Pass, privID);

                selvaroEntities.AuthUser(user.login, user.phash, privID, stnParamActLogID, stnParamUserID, stnParamUserName, stnParamLogID);

                // User ID, user log ID and name must all be present; a partial answer counts as a
                // failed login.
                if (stnParamUserID.Value != null && stnParamUserID.Value != DBNull.Value && 
                    stnParamLogID.Value != null && stnParamLogID.Value != DBNull.Value &&
                    stnParamUserName.Value != null && stnParamUserName.Value != DBNull.Value &&
                    stnParamLogID.Value != null && stnParamLogID.Value != DBNull.Value )
                    {
                    user.uID = (short)stnParamUserID.Value;
                    user.username = (string)stnParamUserName.Value;
                    user.privID = privID;
                    
                    AppCredentials.stkLogId = (int)stnParamLogID.Value;
                    credentials = user;
                    lOK = true;
                }
                selvaroEntities.Dispose();
            }
            return lOK;
        }

        /// <summary>
        /// Returns false without calling the server when no user is logged in, and throws when a
        /// user is set but the station or user log ID is missing. Only a true answer from
        /// DeauthUser clears stkLogId and credentials.
        /// </summary>
        public static bool TryLogout()
        {
            bool lOK = false;
            if (credentials != null)
            {
                AppCredentials user;
                if (AppCredentials.stnACTlogID != null && AppCredentials.stkLogId != null)
                {
                    using (SELVAROEntities selvaroEntities = SolviTec.DataFactories.ModelFactory.getSELVAROModel())
                    {
                        var stnParamLogOffOK = new ObjectParameter("logoutOK", typeof(bool));
                        user = credentials;
                        selvaroEntities.DeauthUser(user.uID, AppCredentials.stkLogId, AppCredentials.stnACTlogID, stnParamLogOffOK);

                        if (stnParamLogOffOK.Value != DBNull.Value)
                        {
                            lOK = (bool)stnParamLogOffOK.Value;
                            if (lOK)
                            {
                                AppCredentials.stkLogId = null;
                                credentials = null;
                            }
                        }
                        selvaroEntities.Dispose();
                    }
                }
                else
                {
                    throw new Exception("Odjava korisnika sa sistema nije uspela zbog toga što su podaci o sesiji neispravni ili ne postoje.");
                }
            }
            else
            {
                lOK = false;
            }

            return lOK;
        }

        /// <summary>
        /// Opens a module session of the given type for the logged-in user and records its log ID
        /// and type on credentials for TryDeAuthModule. It either returns true or throws: a missing
        /// user throws Exception, while server errors and empty answers surface as
        /// InvalidOperationException.
        /// </summary>
        public static bool TryAuthModule(DnevnikTipoviModula.TIPOVIMODULA tipModula)
        {
            bool lOK = false;


            if (credentials != null)
            {
                using (SELVAROEntities selvaroEntities = SolviTec.DataFactories.ModelFactory.getSELVAROModel())
                {

                    // Casting a null stkLogId throws InvalidOperationException here, outside the
                    // try, so that error is not rewrapped.
                    int userLogID = (int)AppCredentials.stkLogId;
                    short tmID = (short)tipModula;
                    var p_stmodLogID = new ObjectParameter("stmodLogID", typeof(int));
                    try
                    {
                        selvaroEntities.AuthModul(userLogID, tmID, p_stmodLogID);
                        if (p_stmodLogID.Value != null && p_stmodLogID.Value != DBNull.Value)
                        {
                            credentials.stmodLogID = (int)p_stmodLogID.Value;
                            credentials.logApModID = tmID;
                            lOK = true;
                        }
                        else
                        {
                            // Thrown inside the try, so the catch below wraps it again and the
                            // caller sees both messages joined.
                            throw new InvalidOperationException("Autorizacija modula nije uspela zato što nisu dostavljeni ispravni podaci.");
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new InvalidOperationException("Autorizacija modula nije uspela na serveru. \n\r" + ex.Message);
                    }

                    selvaroEntities.Dispose();
                }
            }
            else
            {
                throw new Exception("Autorizacija modula nije uspela zbog toga što su podaci o sesiji neispravni ili ne postoje.");
            }

            return lOK;
        }

        /// <summary>
        /// Returns true at once when no module is open. Otherwise it asks the server to close the
        /// module session and clears stmodLogID and logApModID only after a true answer, returning
        /// true or throwing like TryAuthModule.
        /// </summary>
        public static bool TryDeAuthModule()
        {
            bool lOK = false;

            if (credentials != null)
            {
                if (credentials.stmodLogID == null)
                {
                    lOK = true;
                }
                else
                {
                    int? stModLogID = credentials.stmodLogID;
                    short? stTipModulaId = credentials.logApModID;
                    int? stLogID = AppCredentials.stkLogId;

                    using (SELVAROEntities selvaroEntities = SolviTec.DataFactories.ModelFactory.getSELVAROModel())
                    {
                        var p_logoutOK = new ObjectParameter("logoutOK", typeof(bool));
                        try
                        {
                            selvaroEntities.DeauthModul(stModLogID, stLogID, stTipModulaId, p_logoutOK);
                            if (p_logoutOK.Value != null && p_logoutOK.Value != DBNull.Value && (bool)p_logoutOK.Value == true)
                            {
                                credentials.stmodLogID = null;
                                credentials.logApModID = null;
                                lOK = true;
                            }
                            else
                            {
                                throw new InvalidOperationException("DeAutorizacija modula nije uspela zato što nisu dostavljeni ispravni podaci.");
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new InvalidOperationException("DeAutorizacija modula nije uspela na serveru. \n\r" + ex.Message);
                        }
                        selvaroEntities.Dispose();
                    }
                }
            }
            else
            {
                throw new Exception("DeAutorizacija modula nije uspela zbog toga što su podaci o sesiji neispravni ili ne postoje.");
            }

            return lOK;
        }
    }

    /// <summary>
    /// Instance members describe one user and the module they have open; static members hold the
    /// single station and user session of the process, shared by every instance.
    /// </summary>
    public class AppCredentials
    {
        public short uID { get; set; }
        public string login { get; set; }
        public string phash { get; set; }
        public string username { get; set; }
        public byte privID { get; set; }
        public int? stmodLogID { get; set; }
        public short? logApModID { get; set; }
        /// <summary>
        /// Set by TryLogin and cleared by TryLogout; null means no user session.
        /// </summary>
        public static int? stkLogId { get; set; }
        /// <summary>
        /// Station activity log ID from TryAuthorizeStation, sent with user login and logout.
        /// </summary>
        public static int? stnACTlogID { get; set; }
        public static short? stationID { get; set; }
        public static string stationName { get; set; }
        public static string stationCompName { get; set; }



        public AppCredentials()
        {
        }

        /// <summary>
        /// Keeps only the MD5 hex hash of Password, not the password; a null Password makes Hash
        /// throw, because UTF8 GetBytes rejects null.
        /// </summary>
        public AppCredentials(string Login, string Password, byte PrivilegeID)
        {
            login = Login;
            phash = CryptoUtils.Hash(Password);
            privID = PrivilegeID;
        }
    }
}
