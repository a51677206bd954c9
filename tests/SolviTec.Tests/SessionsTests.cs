/*
 * Exercises the session chain of Authorization. A station is registered and authorized, a user
 * logs in and a module opens, then each step is undone, and the log rows each step writes are
 * checked. Sesija.Otvori runs the chain in that order for other test classes after Reset has
 * cleared the static session state. NovaStanica stands in for a new machine by saving a fresh
 * station GUID, so a test gets its own station row. Later facts cover station administration
 * through StaniceData, the document-log procedures, AddUser and UserEdit, and change polling on
 * Stanice.
 */
using System;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using SolviTec.AAA;
using SolviTec.DataFactories;
using SolviTec.SolviTecHandlers.detaljiNaPopisu;
using Xunit;

namespace SolviTec.Tests
{
    // What a program does before document work: a station, the fixture's user and a module opened through Authorization.
    internal static class Sesija
    {
        internal static void Otvori(DnevnikTipoviModula.TIPOVIMODULA modul, byte privID = 1)
        {
            // The session state lives in the static Authorization.credentials and AppCredentials
            // fields, so it is cleared before a new chain starts.
            Reset();
            Assert.True(Authorization.TryRegisterStation("Test", 1));
            Assert.True(Authorization.TryAuthorizeStation(1));
            Assert.True(Authorization.TryLogin("magacioner", "lozinka1", privID));
            // Each step needs the one before it, as SessionsAreRefusedWithoutTheirPrerequisites
            // shows. privID defaults to 1, a privilege the fixture user holds.
            Assert.True(Authorization.TryAuthModule(modul));
        }

        // A test left behind by another starts with no session.
        internal static void Reset()
        {
            // UseStandIn calls loadDefaults, which rereads the station GUID, before the static
            // fields are cleared.
            SelvaroDbTests.UseStandIn();
            Authorization.credentials = null;
            AppCredentials.stationID = null;
            AppCredentials.stnACTlogID = null;
            AppCredentials.stkLogId = null;
        }
    }

    // Station, user and module sessions, workstation admin; the document logs and AddUser/UserEdit.
    [Collection("Settings")]
    public class SessionsTests
    {
        public SessionsTests() { Sesija.Reset(); }

        // Another machine: a new station GUID in the registry, read anew after loadDefaults().
        private static short NovaStanica(string naziv)
        {
            // The GUID is saved first; UseStandIn then reloads the defaults, picking up the new
            // GUID, and sets the connection fields again.
            Preferences.generateAndSaveNewGUID();
            SelvaroDbTests.UseStandIn();
            Assert.True(Authorization.TryRegisterStation(naziv, 1));
            var guid = new Guid(Preferences.stationGUID);
            using (var ctx = ModelFactory.getSELVAROModel())
                return ctx.Stanice.Single(s => s.IDSTN == guid).stnID;
        }

        [Fact]
        public void StationIsRegisteredOnceAuthorizedRenamedAndDeauthorized()
        {
            short stnID = NovaStanica("Prijem 1");
            // Registering the same GUID again succeeds without adding a second row.
            Assert.True(Authorization.TryRegisterStation("Prijem 1", 1));
            var guid = new Guid(Preferences.stationGUID);
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                Assert.Equal(1, ctx.Stanice.Count(s => s.IDSTN == guid));
                // The stored computer name is changed so the test can show that authorizing
                // reports the stored name and deauthorizing writes the machine name back.
                ctx.Stanice.Find(stnID).computerName = "STARI-RACUNAR";
                ctx.SaveChanges();
            }

            Assert.True(Authorization.TryAuthorizeStation(1));
            Assert.Equal(stnID, AppCredentials.stationID);
            Assert.Equal("Prijem 1", AppCredentials.stationName);
            Assert.Equal("STARI-RACUNAR", AppCredentials.stationCompName);
            int actID = AppCredentials.stnACTlogID.Value;

            Assert.True(Authorization.TryDeauthorizeStation());
            Assert.Null(AppCredentials.stationID);
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                Assert.Equal(Environment.MachineName, ctx.Stanice.Find(stnID).computerName);
                // The activation row has action 1, and deauthorizing adds a child row, linked by
                // parentID, with action 5.
                Assert.Equal(1, ctx.DnevnikAktivacijeStanica.Find(actID).logActID);
                Assert.Equal(5, ctx.DnevnikAktivacijeStanica.Single(d => d.parentID == actID).logActID);
            }
        }

        [Fact]
        public void UserLogsInIsCheckedAgainstTheOpenSessionAndLogsOut()
        {
            NovaStanica("Kontrola");
            Assert.True(Authorization.TryAuthorizeStation(1));
            Assert.True(Authorization.TryLogin("magacioner", "lozinka1", 1));
            Assert.Equal("Marko Magacioner", Authorization.credentials.username);
            int stkLogID = AppCredentials.stkLogId.Value, actID = AppCredentials.stnACTlogID.Value;

            // CheckCredentials matches the login regardless of case and rejects a wrong password.
            // It opens no new user session, since stkLogId is unchanged.
            Assert.True(Authorization.CheckCredentials("MAGACIONER", "lozinka1", 1));
            Assert.False(Authorization.CheckCredentials("magacioner", "pogresna", 1));
            Assert.Equal(stkLogID, AppCredentials.stkLogId);

            Assert.True(Authorization.TryLogout());
            Assert.Null(Authorization.credentials);
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                // The login writes one row of action 2 under the station activation; logout adds a
                // child row with action 6.
                Assert.Equal(1, ctx.DnevnikPristupaSistemu.Count(p => p.stnACTlogID == actID && p.logActID == 2));
                Assert.Equal(6, ctx.DnevnikPristupaSistemu.Single(p => p.parentID == stkLogID).logActID);
            }
            Assert.True(Authorization.TryDeauthorizeStation());
        }

        [Fact]
        public void ModuleSessionIsOpenedAndClosed()
        {
            Sesija.Otvori(DnevnikTipoviModula.TIPOVIMODULA.PRIJEM);
            int stmodLogID = Authorization.credentials.stmodLogID.Value;
            // Opening PRIJEM records module ID 2 in the credentials.
            Assert.Equal((short)2, Authorization.credentials.logApModID);

            Assert.True(Authorization.TryDeAuthModule());
            // Closing the module clears only stmodLogID; the credentials object stays, so the user
            // is still logged in.
            Assert.Null(Authorization.credentials.stmodLogID);
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                var otvoren = ctx.DnevnikPristupaModulima.Find(stmodLogID);
                // The opening row has action 3 and points to the user session; closing adds a
                // child row with action 7.
                Assert.Equal((short)3, otvoren.logActID);
                Assert.Equal(2, otvoren.logApModID);
                Assert.Equal(AppCredentials.stkLogId, otvoren.stkLogID);
                Assert.Equal((short)7, ctx.DnevnikPristupaModulima.Single(m => m.parentID == stmodLogID).logActID);
            }
            Assert.True(Authorization.TryLogout());
            Assert.True(Authorization.TryDeauthorizeStation());
        }

        [Fact]
        public void SessionsAreRefusedWithoutTheirPrerequisites()
        {
            // With no session, logout returns false, while module authorization and station
            // deauthorization throw.
            Assert.False(Authorization.TryLogout());
            Assert.Throws<Exception>(() => Authorization.TryAuthModule(DnevnikTipoviModula.TIPOVIMODULA.PRIJEM));
            Assert.Throws<Exception>(() => Authorization.TryDeauthorizeStation());

            Preferences.generateAndSaveNewGUID();
            SelvaroDbTests.UseStandIn();
            // A GUID that has never been registered cannot be authorized.
            Assert.False(Authorization.TryAuthorizeStation(1));

            NovaStanica("Odbijanja");
            Assert.True(Authorization.TryAuthorizeStation(1));
            Assert.False(Authorization.TryLogin("magacioner", "pogresna", 1));
            Assert.False(Authorization.TryLogin("nepoznat", "lozinka1", 1));
            // A wrong password, an unknown login and a user lacking privilege 1 are all refused,
            // and the credentials stay null.
            Assert.False(Authorization.TryLogin("pikerka", "lozinka2", 1));
            Assert.Null(Authorization.credentials);

            Assert.True(Authorization.TryLogin("pikerka", "lozinka2", 2));
            // The station can be deauthorized while a user is still logged in; the later logout
            // then throws.
            Assert.True(Authorization.TryDeauthorizeStation());
            var ex = Assert.Throws<Exception>(() => Authorization.TryLogout());
            Assert.Contains("Odjava korisnika", ex.Message);
        }

        [Fact]
        public void WorkstationsAreListedRenamedSwitchedMergedAndRemoved()
        {
            short a = NovaStanica("Stanica A");
            Assert.True(Authorization.TryAuthorizeStation(1));
            // Station A is authorized once and released, which gives it activation log rows but no
            // documents.
            Assert.True(Authorization.TryDeauthorizeStation());
            short b = NovaStanica("Stanica B");
            short c = NovaStanica("Stanica C");
            var sd = new StaniceData.StaniceData();
            sd.LoadStanice();
            StanicaModel ma = sd.lista.Single(s => s.stnID == a), mb = sd.lista.Single(s => s.stnID == b), mc = sd.lista.Single(s => s.stnID == c);

            // Renaming takes the station ID with its old and new names; an unknown ID throws.
            sd.ChangeStationsName(b, "Stanica B", "Otprema");
            Assert.Throws<Exception>(() => sd.ChangeStationsName(-1, "Nema", "Nista"));
            sd.DeactivateStation(mc);
            // Station C holds the current GUID, so deactivating it makes authorization fail until
            // it is activated again.
            Assert.False(Authorization.TryAuthorizeStation(1));
            sd.ActivateStation(mc);
            // A has only its activation log, B nothing at all.
            Assert.True(sd.CheckStationHasRecords(ma));
            Assert.False(sd.CheckStationHasRecords(mb));

            int popID, prID;
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                // A closed count assigned to A, a closed receipt assigned to A and to B.
                var pop = ctx.Popisi.Add(new Popisi { naziv = "Spajanje", lokacija = "Regal S", stID = (byte)StatusiEnum.ESTAPOP.Zatvoren, tzapoceto = DateTime.Now });
                var pr = ctx.PrijemiSignalling.Add(new PrijemiSignalling { brojPrijema = "SPAJANJE", tzapoceto = DateTime.Now, stID = (byte)StatusiEnum.ESTATPRI.Zatvoren });
                pop.PopisiStanice.Add(new PopisiStanice { stnID = a, dodeljen = DateTime.Now, nepAdrese = true });
                pr.PrijemiStanice.Add(new PrijemiStanice { stnID = a, vreme = DateTime.Now });
                pr.PrijemiStanice.Add(new PrijemiStanice { stnID = b, vreme = DateTime.Now });
                ctx.SaveChanges();
                popID = pop.popID; prID = pr.prID;
            }
            // A's document references make its deletion fail at save with DbUpdateException.
            var ex = Assert.Throws<DbUpdateException>(() => sd.RemoveStation(ma));
            // The merge removes A. B keeps its new name but takes A's GUID and both of A's
            // activation rows. The count row moves to B with nepAdrese kept, and the receipt's
            // rows for A and B become one row for B.
            sd.MergeStations(ma, mb);
            // C has no records, so it is removed outright.
            sd.RemoveStation(mc);
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                Assert.Null(ctx.Stanice.Find(a));
                Assert.Null(ctx.Stanice.Find(c));
                var sb = ctx.Stanice.Find(b);
                Assert.Equal("Otprema", sb.nazivStanice);
                Assert.Equal(ma.IDSTN, sb.IDSTN);
                Assert.Equal(2, ctx.DnevnikAktivacijeStanica.Count(d => d.stnID == b));
                var popStanica = ctx.PopisiStanice.Single(p => p.popID == popID);
                Assert.Equal(new object[] { b, true }, new object[] { popStanica.stnID, popStanica.nepAdrese });
                Assert.Equal(new[] { b }, ctx.PrijemiStanice.Where(p => p.prID == prID).Select(p => p.stnID).ToArray());
            }
        }

        [Fact]
        public void DocumentAccessAndLineChangesAreLogged()
        {
            Sesija.Otvori(DnevnikTipoviModula.TIPOVIMODULA.IZDAVANJE);
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                var dokLogID = new ObjectParameter("dokLogID", typeof(int));
                // Opening access to document 77 under the current module session returns the new
                // dokLogID through the output parameter.
                ctx.SELVARO_P_ZavediPristupDokumentuAktivaciju(Authorization.credentials.stmodLogID, 77, dokLogID);
                var redmodLogID = new ObjectParameter("redmodLogID", typeof(int));
                // The change row keeps the given line, value, delta and fault ID.
                ctx.SELVARO_P_ZavediPromenuVrednostiLinije((int)dokLogID.Value, 10, 501, 3m, 1m, null, null, 1, redmodLogID);
                var promena = ctx.DnevnikModifikacijeLinija.Find((int)redmodLogID.Value);
                Assert.Equal(new object[] { 501, 3m, 1m, (short)1 }, new object[] { promena.redID, promena.vrednost, promena.deltavrednost, promena.logFaultID });

                var logoutOK = new ObjectParameter("logoutOK", typeof(bool));
                var dokID = new ObjectParameter("dokID", typeof(int));
                ctx.SELVARO_P_ZavediPristupDokumentuSuspenziju((int)dokLogID.Value, logoutOK, dokID);
                // Suspending reports logoutOK true and gives back document 77; confirming
                // afterwards reports false.
                Assert.Equal(new object[] { true, 77 }, new[] { logoutOK.Value, dokID.Value });
                ctx.SELVARO_P_ZavediPristupDokumentuPotvrdu((int)dokLogID.Value, logoutOK, dokID);
                Assert.False((bool)logoutOK.Value);

                // An unknown module session gives DBNull in dokLogID instead of an exception.
                ctx.SELVARO_P_ZavediPristupDokumentuAktivaciju(-1, 77, dokLogID);
                Assert.Equal(DBNull.Value, dokLogID.Value);
            }
        }

        [Fact]
        public void AddedAndEditedUserLogsInWithTheNewPassword()
        {
            Sesija.Otvori(DnevnikTipoviModula.TIPOVIMODULA.POPIS);
            Assert.True(Authorization.TryLogout());
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                var uID = new ObjectParameter("uID", typeof(short));
                // A random suffix keeps the login unique, so repeated runs on one database don't
                // collide. The password is stored hashed.
                ctx.AddUser("novi" + Guid.NewGuid().ToString("N").Substring(0, 6), CryptoUtils.Hash("prva-lozinka"), "Novi Radnik", uID);
                // The new user gets privilege 2, which the login calls below ask for.
                ctx.KorisniciOvlascenja.Add(new KorisniciOvlascenja { uID = (short)uID.Value, privID = 2 });
                ctx.SaveChanges();
                // Nulls leave the name as it was, as the next assertion shows; only the password
                // hash changes.
                ctx.UserEdit(null, CryptoUtils.Hash("druga-lozinka"), null, (short)uID.Value);
                var k = ctx.Korisnici.Find((short)uID.Value);
                Assert.Equal("Novi Radnik", k.ime);
                Assert.False(Authorization.TryLogin(k.login, "prva-lozinka", 2));
                Assert.True(Authorization.TryLogin(k.login, "druga-lozinka", 2));
            }
        }

        [Fact]
        public void ChangedStationsAreReportedAboveTheThreshold()
        {
            byte[] prag;
            using (var ctx = ModelFactory.getSELVAROModel())
                prag = ctx.Stanice.Select(s => s.version).ToList().OrderBy(v => BitConverter.ToString(v)).LastOrDefault() ?? new byte[8];
            short stnID = NovaStanica("Nova");
            using (var ctx = ModelFactory.getSELVAROModel())
                Assert.Equal(new short?[] { stnID }, ctx.SELVARO_P_S_GetChanged_Stanice(prag).ToArray());
        }
    }
}
