using System;
using Microsoft.Win32;

using System.Data;
namespace SolviTec.Utils
    {
    /// <summary>
    /// Regitry is helper class for using windows registry in programe. It can set value of one registry key and get
    /// another value from same key.
    /// </summary>


    internal class SELVAROWreg
        {

        #region "registry konstante"
        internal const string _reg_keyName = "djfg";
        internal const string _reg_appkeyname = "SELVARO1";
        internal const string _reg_guidKeyName = "SELVAROStationGUID";
        #endregion

        /// <summary>
        /// get guid of current station
        /// </summary>
        /// <returns></returns>
        internal static string getStationID()
            {
            // The station ID is stored at the shared level, not under the app subkey.
            object v = getValueFromRegistry(_reg_guidKeyName, true);
            // Null means no station ID has been set yet; callers can then call setNewStationID.
            return v != null ? v.ToString() : null;
            }


        /// <summary>
        /// create new station ID
        /// </summary>
        internal static void setNewStationID()
            {
            // Every call makes a new GUID and overwrites the one stored before, so the station's
            // identity changes.
            Guid id = Guid.NewGuid();
            string idstr = id.ToString();
            setValueInRegistry(_reg_guidKeyName, idstr, true);
            }



        /// <summary>
        /// core registry get function
        /// </summary>
        /// <param name="key"></param>
        /// <param name="globalLevel">if true we are retrieving from global key, not individual for the appllication</param>
        /// <returns></returns>
        private static object getValueFromRegistry(string key, bool globalLevel)
            {
            object ret = null;
            try
                {
                // Read-only opens are used here, so reading needs no write access to HKLM.
                RegistryKey softkey = Registry.LocalMachine.OpenSubKey("SOFTWARE");
                RegistryKey HPkey = softkey.OpenSubKey(_reg_keyName);
                // A missing key gives null instead of an error.
                if (HPkey != null)  //postoji globalni kljuc
                    {
                    if (globalLevel == false)  //dont read global one, pick the app one
                        {
                        RegistryKey SELVAROKey = HPkey.OpenSubKey(_reg_appkeyname);
                        if (SELVAROKey != null)
                            {
                            ret = SELVAROKey.GetValue(key);
                            SELVAROKey.Close();
                            }
                        }
                    else
                        {
                        ret = HPkey.GetValue(key);
                        }
                    HPkey.Close();
                    }
                softkey.Close();
                }
            catch (System.Security.SecurityException ex)
                {
                // A denied access is reported separately so the message can say it is a
                // permissions problem; the original exception is kept as the inner one.
                throw new Exception("Aplikacija nema pravo pristupa registru podešavanja operativnog sistema.", ex);
                }
            catch (Exception ex)
                {
                throw new Exception("Pribavljanje vrednosti iz registra podešavanja operativnog sistema nije uspelo.", ex);
                }
            return ret;
            }

        /// <summary>
        /// core function for setting regitry key value
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="globalDomain">set to true if we wanto to read/store attributes GLOBALY for all applications, false to set only for the current one</param>
        private static void setValueInRegistry(string key, object value, bool globalDomain)
            {
            // Opening HKLM\SOFTWARE for writing usually needs administrator rights; this line is
            // outside the try, so a SecurityException here is not wrapped in the messages below.
            RegistryKey softkey = Registry.LocalMachine.OpenSubKey("SOFTWARE", true);

            RegistryKey HPkey = softkey.OpenSubKey(_reg_keyName, true);
            try
                {
                if (HPkey == null)
                    {
                    // The parent key is created when it is missing, so the first write on a new
                    // machine succeeds.
                    HPkey = softkey.CreateSubKey(_reg_keyName);
                    }
                if (HPkey != null)
                    {
                    if (globalDomain == false)  //dont read global one, pick the app one
                        {
                        RegistryKey SELVAROKey = HPkey.OpenSubKey(_reg_appkeyname, true);
                        if (SELVAROKey == null)
                            {//kreiraj pod ovaj app kljuc
                            // CreateSubKey opens the key for writing, so SetValue can follow
                            // straight away.
                            SELVAROKey = HPkey.CreateSubKey(_reg_appkeyname);
                            }
                        if (SELVAROKey != null)
                            {
                            SELVAROKey.SetValue(key, value);
                            SELVAROKey.Close();
                            }
                        }
                    else
                        {
                        // Writes at the shared level, the same level getStationID reads from with
                        // globalLevel true.
                        HPkey.SetValue(key, value);
                        }
                    HPkey.Close();
                    }
                softkey.Close();
                }
            catch (System.Security.SecurityException ex)
                {
                throw new Exception("Aplikacija nema pravo pristupa registru podešavanja operativnog sistema.", ex);
                }
            catch (Exception ex)
                {
                throw new Exception("Upisivanje vrednosti u registar podešavanja operativnog sistema nije uspelo.", ex);
                }
            }
        }
    }
