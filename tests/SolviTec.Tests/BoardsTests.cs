/*
 * Tests the checkers' and pickers' live boards, the activity summaries and the pickers'
 * task-report procedures against the fixture's data for the day Dan. Each board is filled by
 * LoadData, and then either refreshed by hand with refreshData or left to refresh itself after
 * startRefresh, with its noviPodaci event signalled through an AutoResetEvent. Between refreshes
 * the tests change the database through the same stored procedures the programs use, and then
 * check what the boards show. The tests in the "Settings" collection share it, so xUnit does not
 * run them alongside one another.
 */
using System;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Threading;
using SolviTec.AAA;
using SolviTec.DataFactories;
using SolviTec.LogStateReports;
using Xunit;

namespace SolviTec.Tests
{
    // The live worker boards and the activity summaries (and the pickers' task reports), on the
    // sessions of the fixture's boards section (checker at I13-K, pickers' terminals I13-T1..3 on 2026-03-10) and on
    // sessions opened here.
    [Collection("Settings")]
    public class BoardsTests
    {
        /// <summary>
        /// The fixture day. The summary filters and the task-report procedures are limited to it.
        /// </summary>
        private static readonly DateTime Dan = new DateTime(2026, 3, 10);

        /// <summary>
        /// xUnit builds a new instance for each test, so the session is reset before every test.
        /// </summary>
        public BoardsTests() { Sesija.Reset(); }

        /// <summary>
        /// Single throws if the station name is missing from the board or appears twice, so a
        /// changed fixture fails at once.
        /// </summary>
        private static RadnikData Stanica(RadniciStanjeManager tabla, string naziv) => tabla.ListaRadnika.Single(r => r.NazivStanice == naziv);

        /// <summary>
        /// Waits up to 20 s for a signal. The AutoResetEvent keeps at most one signal, so several
        /// noviPodaci events raised before the wait count as one, which is why some waits below
        /// loop until the state settles.
        /// </summary>
        private static void Cekaj(AutoResetEvent novo) => Assert.True(novo.WaitOne(20000), "noviPodaci did not come");

        // A line change as the orders' code makes it: the line saved, then the change logged on the open document.
        private static void Promeni(int? dokLogID, string brojPorudzbine, int brReda, decimal delta, bool pikirano)
        {
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                // Finds the order line by order number and row number. Single throws on none or on
                // a duplicate.
                var red = ctx.PorudzbineRazmena.Single(r => r.PorudzbineSignalling.brojPorudzbine == brojPorudzbine && r.brReda == brReda);
                decimal vrednost;
                // The picked quantity is kept on the task line, found by the exchange line's paID.
                // The separated quantity is kept on the exchange line itself.
                if (pikirano)
                {
                    var z = ctx.PorudzbineZadaciLinije.Find(red.paID);
                    // The compound assignment yields the new total, which is then logged. For
                    // example, picked 9 plus delta 2 logs the value 11 with delta 2.
                    vrednost = z.pikirano += delta;
                }
                else
                    vrednost = red.odvojeno += delta;
                // The new value is stored before the change is logged, so the saved quantity and
                // the logged value agree when a refresh reads them.
                ctx.SaveChanges();
                ctx.SELVARO_P_ZavediPromenuVrednostiLinije(dokLogID, 10, red.paID, vrednost, delta, null, null, null, new ObjectParameter("redmodLogID", typeof(int)));
            }
        }

        [Fact]
        public void CheckersBoardListsStationsAndFollowsLinesDocumentsAndLogoutOnRefresh()
        {
            // Opens an IZDAVANJE session on this machine's station, which the board is expected to
            // show in its own row.
            Sesija.Otvori(DnevnikTipoviModula.TIPOVIMODULA.IZDAVANJE);
            int pID;
            // Receives the log id of the document access. Promeni and the confirm procedure below
            // need it.
            var dokLogID = new ObjectParameter("dokLogID", typeof(int));
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                pID = ctx.PorudzbineSignalling.Single(p => p.brojPorudzbine == "I13-P1").pID;
                ctx.SELVARO_P_ZavediPristupDokumentuAktivaciju(Authorization.credentials.stmodLogID, pID, dokLogID);
            }

            using (var tabla = new CekerStanjeManager())
            using (var novo = new AutoResetEvent(false))
            {
                // Fills ListaRadnika once. The rows found here are the same objects the refreshes
                // update later, so the asserts keep reading them.
                tabla.LoadData();
                var moja = tabla.ListaRadnika.Single(r => r.stnID == AppCredentials.stationID);
                // Right after the access is activated, before any line change, the own row has no
                // progress.
                Assert.Equal(new object[] { "Marko Magacioner", "IZDAVANJE", "I13-P1", null },
                    new object[] { moja.Korisnik, moja.NazivModula, moja.DokTitle, moja.Preostalo });
                var prijem = Stanica(tabla, "I13-K");
                // The progress is rounded to two places because the stored value is not exact.
                // SubPreostalo is compared as it is.
                Assert.Equal(new object[] { "Marko Magacioner", "PRIJEM", "I13-ISP1", 33.33m, 100m },
                    new object[] { prijem.Korisnik, prijem.NazivModula, prijem.DokTitle, Math.Round(prijem.Preostalo.Value, 2), prijem.SubPreostalo });

                // The handler is attached before startRefresh, and the first wait consumes the
                // first refresh's signal, so each later wait follows a change made here.
                tabla.noviPodaci += (s, e) => novo.Set();
                tabla.startRefresh();
                Cekaj(novo);

                Promeni((int)dokLogID.Value, "I13-P1", 1, 5m, false);
                Cekaj(novo);
                Assert.Equal(25m, moja.Preostalo);
                Assert.Equal(2, moja.LinijeCount);

                // Confirming the document access ends it, so the next refresh clears the title,
                // the documents and the progress.
                using (var ctx = ModelFactory.getSELVAROModel())
                    ctx.SELVARO_P_ZavediPristupDokumentuPotvrdu((int)dokLogID.Value, new ObjectParameter("logoutOK", typeof(bool)), new ObjectParameter("dokID", typeof(int)));
                Cekaj(novo);
                Assert.Equal(new object[] { null, null, null }, new object[] { moja.DokTitle, moja.Dokumenti, moja.Preostalo });

                // Read before logout, because the station's activity log id is expected to stay on
                // the row while the user fields clear.
                int stnACTlogID = AppCredentials.stnACTlogID.Value;
                Assert.True(Authorization.TryLogout());
                Cekaj(novo);
                Assert.Equal(new object[] { null, null, null, null, stnACTlogID },
                    new object[] { moja.Korisnik, moja.stkLogID, moja.UID, moja.NazivModula, moja.stnACTlogID });
                // The other station's row is untouched by this station's logout.
                Assert.Equal("Marko Magacioner", prijem.Korisnik);

                // A receiving checker on the same station: a received line shows its progress, which goes with the logout.
                Assert.True(Authorization.TryLogin("magacioner", "lozinka1", 1));
                Assert.True(Authorization.TryAuthModule(DnevnikTipoviModula.TIPOVIMODULA.PRIJEM));
                var prijemLogID = new ObjectParameter("dokLogID", typeof(int));
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    var red = ctx.PrijemiRazmena.Single(r => r.PrijemiSignalling.brojPrijema == "I13-R1" && r.brReda == 2);
                    ctx.SELVARO_P_ZavediPristupDokumentuAktivaciju(Authorization.credentials.stmodLogID, red.prID, prijemLogID);
                    ctx.SELVARO_P_ZavediPromenuVrednostiLinije((int)prijemLogID.Value, 10, red.praID, red.primljeno + 1m, 1m, null, null, null, new ObjectParameter("redmodLogID", typeof(int)));
                }
                while (moja.Preostalo == null) Cekaj(novo);
                using (var ctx = ModelFactory.getSELVAROModel())
                    ctx.SELVARO_P_ZavediPristupDokumentuSuspenziju((int)prijemLogID.Value, new ObjectParameter("logoutOK", typeof(bool)), new ObjectParameter("dokID", typeof(int)));
                Assert.True(Authorization.TryDeAuthModule());
                Assert.True(Authorization.TryLogout());
                while (moja.Korisnik != null || moja.Preostalo != null) Cekaj(novo);
                // Refreshing stops before the final asserts, so no refresh changes the values
                // while they are read.
                tabla.stopRefresh();
                Assert.Equal(new object[] { null, null, null }, new object[] { moja.NazivModula, moja.SubPreostalo, moja.PrvaPromenaLinija });
            }
        }

        [Fact]
        public void PickersBoardShowsEachModulesProgressAndALineChangeOnRefresh()
        {
            using (var tabla = new PikerStanjeManager())
            {
                tabla.LoadData();
                RadnikData t1 = Stanica(tabla, "I13-T1"), t2 = Stanica(tabla, "I13-T2"), t3 = Stanica(tabla, "I13-T3");
                // I13-P2 asks for 8 + 4 = 12 units, and 9 picked gives 75.
                Assert.Equal(new object[] { "Petra Pikerka", "ODVAJANJE", "I13-P2", 75m, 2 },
                    new object[] { t1.Korisnik, t1.NazivModula, t1.DokTitle, t1.Preostalo, t1.LinijeCount });
                Assert.Equal(new object[] { "ULAGANJE", "I13-ISP1", 100m, 100m, new DateTime(2026, 3, 10, 9, 0, 0) },
                    new object[] { t2.NazivModula, t2.DokTitle, t2.Preostalo, t2.SubPreostalo, t2.PoslednjaPromenaLinija });
                Assert.Equal(new object[] { "POPIS", "I13 popis", 100m, null, 1 },
                    new object[] { t3.NazivModula, t3.DokTitle, t3.Preostalo, t3.SubPreostalo, t3.LinijeCount });

                int dogadjaji = 0;
                tabla.noviPodaci += (s, e) => dogadjaji++;
                // With no data change in between, only the first of the two refreshes raises
                // noviPodaci.
                tabla.refreshData();
                tabla.refreshData();
                Assert.Equal(1, dogadjaji);

                Promeni(t1.Dokumenti.Single().DokLogID, "I13-P2", 1, 2m, true);
                tabla.refreshData();
                Assert.Equal(2, dogadjaji);
                // 11 of the 12 requested units gives about 91.67.
                Assert.Equal(11m / 12m * 100, t1.Preostalo);
                // The change was logged just now, so the last line change falls on today.
                Assert.Equal(DateTime.Today, t1.PoslednjaPromenaLinija.Value.Date);
            }
        }

        /// <summary>
        /// Sets each line's requested quantity from the argument at position brReda - 1. The rows
        /// must be numbered from 1 and covered by the array, or the indexing throws.
        /// </summary>
        private static void Trazi(string brojPorudzbine, params decimal[] trazeno)
        {
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                foreach (var red in ctx.PorudzbineRazmena.Where(r => r.PorudzbineSignalling.brojPorudzbine == brojPorudzbine).ToList())
                    red.trazeno = trazeno[red.brReda - 1];
                ctx.SaveChanges();
            }
        }

        // An order whose lines request nothing, picked at I13-T1 and checked here: both boards load it with 0 % progress.
        [Fact]
        public void BoardsShowNoProgressOnAnOrderThatRequestsNothing()
        {
            Sesija.Otvori(DnevnikTipoviModula.TIPOVIMODULA.IZDAVANJE);
            var dokLogID = new ObjectParameter("dokLogID", typeof(int));
            // Zeroes the requested quantity on both lines of I13-P2, so any progress figure would
            // divide by zero.
            Trazi("I13-P2", 0m, 0m);
            try
            {
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    var red = ctx.PorudzbineRazmena.Single(r => r.PorudzbineSignalling.brojPorudzbine == "I13-P2" && r.brReda == 1);
                    ctx.SELVARO_P_ZavediPristupDokumentuAktivaciju(Authorization.credentials.stmodLogID, red.pID, dokLogID);
                    ctx.SELVARO_P_ZavediPromenuVrednostiLinije((int)dokLogID.Value, 10, red.paID, 0m, 0m, null, null, null, new ObjectParameter("redmodLogID", typeof(int)));
                }
                using (var cekeri = new CekerStanjeManager())
                using (var pikeri = new PikerStanjeManager())
                {
                    cekeri.LoadData();
                    pikeri.LoadData();
                    // Both boards are expected to report 0 rather than fail on the zero total.
                    Assert.Equal(new decimal?[] { 0m, 0m },
                        new[] { cekeri.ListaRadnika.Single(r => r.stnID == AppCredentials.stationID).Preostalo, Stanica(pikeri, "I13-T1").Preostalo });
                }
            }
            finally
            {
                // The finally block restores the fixture's 8 and 4 and suspends the access, so the
                // later tests see the fixture as before.
                Trazi("I13-P2", 8m, 4m);
                using (var ctx = ModelFactory.getSELVAROModel())
                    ctx.SELVARO_P_ZavediPristupDokumentuSuspenziju((int)dokLogID.Value, new ObjectParameter("logoutOK", typeof(bool)), new ObjectParameter("dokID", typeof(int)));
                // The logout result is not checked here, because this is cleanup.
                Authorization.TryLogout();
            }
        }

        [Fact]
        public void SummariesGiveEachWorkersTotalsWithinTheFilters()
        {
            // Both date filters are set to Dan, so only that day's activity is summed.
            var pikeri = new PikerActivitySummary { Filter_StartDate = Dan, Filter_EndDate = Dan };
            pikeri.LoadData();
            // The rows come in this order: order, receipt, count.
            Assert.Equal(new[] { "I13-P2", "I13-R1", "I13 popis" }, pikeri.Select(r => r.Dokument).ToArray());
            Assert.Equal(new object[] { 3m, 20m, 14.5m, TimeSpan.FromMinutes(10), "Petra Pikerka" },
                new object[] { pikeri.BrojDokumenata, pikeri.UkupnaKolicina, pikeri.UkupnaMasa, pikeri.UkupnoTrajanje, pikeri.KorisniciSTR });

            // The POPIS filter keeps only the count, with its quantity and mass.
            pikeri.Filter_VrstaModula = DnevnikTipoviModula.TIPOVIMODULA.POPIS;
            pikeri.LoadData();
            Assert.Equal(new object[] { 1m, 7m, 3.5m }, new object[] { pikeri.BrojDokumenata, pikeri.UkupnaKolicina, pikeri.UkupnaMasa });

            pikeri.Filter_VrstaModula = DnevnikTipoviModula.TIPOVIMODULA.SVI;
            // A start date a day after Dan with no end date leaves out the count dated Dan.
            pikeri.Filter_StartDate = Dan.AddDays(1);
            pikeri.Filter_EndDate = null;
            pikeri.LoadData();
            Assert.DoesNotContain(pikeri, r => r.Dokument == "I13 popis");

            short magacioner;
            using (var ctx = ModelFactory.getSELVAROModel())
                magacioner = ctx.Korisnici.Single(k => k.login == "magacioner").uID;
            // The checker summary is filtered by user id as well as by day.
            var cekeri = new CekerActivitySummary { Filter_UID = magacioner, Filter_StartDate = Dan, Filter_EndDate = Dan };
            cekeri.LoadData();
            var red = cekeri.Single();
            Assert.Equal(new object[] { (short)DnevnikTipoviModula.TIPOVIMODULA.PRIJEM, "I13-R1", 10m, 8m, TimeSpan.FromMinutes(20) },
                new object[] { red.LogApModID, red.Dokument, red.Vrednost, red.UkupnaMasa, red.Trajanje });
            cekeri.Filter_VrstaModula = DnevnikTipoviModula.TIPOVIMODULA.IZDAVANJE;
            cekeri.LoadData();
            Assert.Empty(cekeri);
            // With no rows, the total is 0, not null.
            Assert.Equal(0m, cekeri.UkupnaKolicina);
        }

        [Fact]
        public void PickersTaskReportsListTheStationsCountsAndOrders()
        {
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                // Station ids are looked up by computer name, so the asserts do not depend on the
                // generated keys.
                short t1 = ctx.Stanice.Single(s => s.computerName == "I13-T1").stnID, t2 = ctx.Stanice.Single(s => s.computerName == "I13-T2").stnID;
                var popis = ctx.SELVARO_REP_zadaci_Pikeri_PopisiStanice(true, Dan, Dan).Single(p => p.naziv == "I13 popis");
                Assert.Equal("I13-T3", popis.nazivStanice);

                // T1 has one order, I13-P2, with 12 units requested (8 + 4) over 2 lines and 2
                // articles.
                var porudzbina = ctx.SELVARO_REP_zadaci_Pikeri_PorudzbineStanice(true, t1, null, null).Single();
                Assert.Equal(new object[] { "I13-P2", t1, 12m, 2, 2 },
                    new object[] { porudzbina.brojPorudzbine, porudzbina.stnID, porudzbina.trazeno, porudzbina.linija, porudzbina.brojArtikala });
                // T2 has no orders in this report.
                Assert.Empty(ctx.SELVARO_REP_zadaci_Pikeri_PorudzbineStanice(true, t2, null, null));
            }
        }
    }
}
