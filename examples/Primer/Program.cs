/*
 * Runs the whole access chain once against the configured database and prints what each step
 * records. It first points Preferences at the server. It then creates a user and grants it
 * privilege 1. Next it registers and authorises this machine as a computer station, logs the user
 * in with that privilege, and opens the issuing module. Finally it closes the module, the login
 * and the station. A failed station authorisation or login ends the run with 1; otherwise it
 * returns 0.
 */
using System;
using SolviTec;
using SolviTec.AAA;
using SolviTec.DataFactories;
using SolviTec.StaniceData;

namespace Primer
{
    // The library's one short example: a user added, this machine registered and authorised as a station, the user
    // logged in and a module opened, then all of it closed again. Run it with ./build.sh example.
    static class Program
    {
        static int Main()
        {
            // Defaults are loaded before the four database settings are assigned, so those
            // assignments are the values in effect.
            Preferences.loadDefaults();
            Preferences.dBaddr = "127.0.0.1," + (Environment.GetEnvironmentVariable("SQLSERVER_PORT") ?? "1433");
            Preferences.dBname = "SELVARO";
            Preferences.dBuser = Environment.GetEnvironmentVariable("SQLSERVER_USER") ?? "MSWapp";
            Preferences.dBpass = Environment.GetEnvironmentVariable("SQLSERVER_PASSWORD") ?? "Selvaro.1";

            // Only the CryptoUtils.Hash digest is stored, while TryLogin below is given the plain
            // password.
            var korisnik = new Korisnici { login = "primer", pass = CryptoUtils.Hash("lozinka1"), ime = "Pera Primer" };
            using (var kd = new KorisniciData())
            {
                // korisnik.uID is read after this block for the grant, so the grant relies on the
                // save having assigned the id.
                kd.DodajKorisnika(korisnik);
                kd.SaveData();
            }
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                // privID 1 is the same privilege passed to TryLogin below.
                ctx.KorisniciOvlascenja.Add(new KorisniciOvlascenja { uID = korisnik.uID, privID = 1 });
                ctx.SaveChanges();
            }

            // Because of short-circuit evaluation, authorisation is tried only after registration
            // succeeds.
            if (!Authorization.TryRegisterStation("Primer", (byte)TIPOVISTANICA.RACUNAR) || !Authorization.TryAuthorizeStation((byte)TIPOVISTANICA.RACUNAR))
            {
                Console.WriteLine("Stanica nije autorizovana.");
                return 1;
            }
            Console.WriteLine($"Stanica: {AppCredentials.stationID} \"{AppCredentials.stationName}\" ({AppCredentials.stationCompName}), aktivacija {AppCredentials.stnACTlogID}");

            if (!Authorization.TryLogin("primer", "lozinka1", 1))
            {
                Console.WriteLine("Prijava nije uspela.");
                return 1;
            }
            Console.WriteLine($"Korisnik: {Authorization.credentials.uID} {Authorization.credentials.username}, sesija {AppCredentials.stkLogId}");

            // The result is not checked; the next line prints whatever module id and log id
            // credentials then hold.
            Authorization.TryAuthModule(DnevnikTipoviModula.TIPOVIMODULA.IZDAVANJE);
            Console.WriteLine($"Modul: {(DnevnikTipoviModula.TIPOVIMODULA)Authorization.credentials.logApModID}, dnevnik {Authorization.credentials.stmodLogID}");

            // Interpolation evaluates left to right, so the module, the user and the station are
            // closed in that order, the reverse of opening.
            Console.WriteLine($"Odjava modula: {Authorization.TryDeAuthModule()}, korisnika: {Authorization.TryLogout()}, stanice: {Authorization.TryDeauthorizeStation()}");
            return 0;
        }
    }
}
