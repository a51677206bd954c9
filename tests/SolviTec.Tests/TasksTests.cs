/*
 * Drives AktivniZadaci, the desktop side of task distribution, against the orders I9-001 and
 * I9-002. The tests load an order, define slots by shelf prefix, weight limit and split,
 * distribute lines over terminal stations, release the tasks, remove them and reset their
 * statuses. The last tests check ZadaciChangePoller, which reports changes saved through another
 * context, and the sync methods that bring those changes into the loaded list. Calls must come in
 * order: load an order, add slots, call procesuirajRaspodelu, then dodeliNaIzvrsenje, which
 * refuses while any line is undistributed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using SolviTec.DataFactories;
using SolviTec.Porudzbine;
using SolviTec.Zadaci;
using Xunit;

namespace SolviTec.Tests
{
    // Task distribution and order change watching: the fixture's orders I9-001 / I9-002 split into tasks for the terminals 'I9 Terminal A' / 'B'.
    [Collection("Settings")]
    public class TasksTests
    {
        /// <summary>
        /// Opens the ODVAJANJE module session before any test builds its AktivniZadaci.
        /// </summary>
        public TasksTests() { Sesija.Otvori(DnevnikTipoviModula.TIPOVIMODULA.ODVAJANJE); }

        // The order from the list, loaded into az without tasks, as a program starts on it; its row anew.
        private static PorudzbineZadaciAgregat Ucitaj(AktivniZadaci az, string broj)
        {
            // Single throws if the number is missing from the list or appears twice. After this,
            // pID identifies the order.
            var p = az.pribaviListuPorudzbina().Single(a => a.porudzbina.brojPorudzbine == broj);
            az.ucitajPorudzbinu(p.porudzbina);
            // Clears tasks left by an earlier test, so every test starts from an undistributed
            // order.
            az.ukloniSveZadatke();
            // Fetched again after the removal, so the row shows the state without tasks: in the
            // first test, status Nov and imaZadataka false.
            return az.pribaviPorudzbinu(p.porudzbina.pID);
        }

        private static List<ZadaciStanice> Terminali(AktivniZadaci az, params string[] nazivi)
        {
            // Builds one ZadaciStanice per name and keeps the order of the names, which matters:
            // one test passes B before A. An unknown or duplicated station name makes Single
            // throw.
            return nazivi.Select(n => new ZadaciStanice { stanica = az._svestanice.Single(s => s.nazivStanice == n) }).ToList();
        }

        // Article number -> station name of the order's tasks ("RUCNO": manual picking).
        private static string Raspored(AktivniZadaci az)
        {
            // Lists the tasks of the loaded order, with a null station printed as RUCNO, for
            // example "I9-ART1:I9 Terminal A I9-ART2:RUCNO".
            return string.Join(" ", az.pregledKomplet(false).Select(z => z.artikal + ":" + (z.nazivStanice ?? "RUCNO")));
        }

        [Fact]
        public void TwoOrdersAreSplitOverTwoStationsReleasedAndReviewed()
        {
            using (var az = new AktivniZadaci())
            {
                var p1 = Ucitaj(az, "I9-001");
                // Before distribution: 4 lines, 11 picks, total mass 356.4, no tasks, status Nov.
                Assert.Equal(new object[] { 4, 11m, 356.4m, false, "Nov" }, new object[] { p1.linija, p1.pikova, p1.ukMasa, p1.imaZadataka, p1.status });
                // This overload also takes a display name, Polica A or Polica B, which later shows
                // as the task's slot.
                az.AddSlot("A", "Polica A", "A-", MSlot.MSLOTTIP.magacin, MSlot.MPODELA.komplet, null);
                az.AddSlot("B", "Polica B", "B-", MSlot.MSLOTTIP.magacin, MSlot.MPODELA.komplet, null);
                var terminali = Terminali(az, "I9 Terminal A", "I9 Terminal B");

                // With the stations given as A then B, three articles go to A and only I9-ART3
                // goes to B.
                az.procesuirajRaspodelu(terminali);
                Assert.Equal("I9-ART1:I9 Terminal A I9-ART2:I9 Terminal A I9-ART3:I9 Terminal B I9-ART4:I9 Terminal A", Raspored(az));
                // The highest task status is 0 while the tasks are unreleased and 1 once
                // dodeliNaIzvrsenje has run.
                Assert.Equal(0, az.dobaviMaxStatus());
                az.dodeliNaIzvrsenje();
                Assert.Equal(1, az.dobaviMaxStatus());

                // The second order gets its stations in reverse order. Per the pregled asserts
                // below, all three of its task lines land on Terminal B.
                Ucitaj(az, "I9-002");
                az.procesuirajRaspodelu(Terminali(az, "I9 Terminal B", "I9 Terminal A"));
                az.dodeliNaIzvrsenje();

                var lista = az.pribaviListuPorudzbina().Where(a => a.porudzbina.brojPorudzbine.StartsWith("I9-")).ToList();
                // I9-001 has no group and I9-002 belongs to Tura 9.
                Assert.Equal(new[] { null, "Tura 9" }, lista.Select(a => a.grupa));
                Assert.All(lista, a => Assert.Equal("ZaObradu", a.status));
                // Both released orders still report imaNedodeljenih alongside imaZadataka.
                Assert.All(lista, a => Assert.True(a.imaZadataka && a.imaNedodeljenih));
                // pregledKomplet now reads the last loaded order, I9-002: addresses A-01-01,
                // B-01-01 and B-02-01, slot names as given to AddSlot, and 2, 1 and 5 picks.
                var pregled = az.pregledKomplet(false);
                Assert.Equal(new[] { "A-01-01", "B-01-01", "B-02-01" }, pregled.Select(z => z.adrpolice));
                Assert.Equal(new[] { "Polica A", "Polica B", "Polica B" }, pregled.Select(z => z.slot));
                Assert.Equal(new[] { "I9 Terminal B", "I9 Terminal B", "I9 Terminal B" }, pregled.Select(z => z.nazivStanice));
                Assert.Equal(new int?[] { 2, 1, 5 }, pregled.Select(z => z.pikova));
                Assert.All(pregled, z => Assert.Equal("ZaObradu", z.statusZadatka));
            }
        }
        [Fact]
        public void SlotsTakeLinesByShelfPrefixAndWeightLimit()
        {
            using (var az = new AktivniZadaci())
            {
                Ucitaj(az, "I9-001");
                // Five-argument overload: name, shelf prefix, type, split and weight limit. With a
                // limit of 10, lako holds 2 articles, 7 picks and 12.4 mass; tesko holds 1, 2 and
                // 144; b holds the B- line with 1, 2 and 200. That sums to 4 lines, 11 picks and
                // 356.4.
                var lako = az.AddSlot("Lako", null, MSlot.MSLOTTIP.magacin, MSlot.MPODELA.donji, 10m);
                var tesko = az.AddSlot("Tesko", null, MSlot.MSLOTTIP.magacin, MSlot.MPODELA.gornji, 10m);
                var b = az.AddSlot("B", "B-", MSlot.MSLOTTIP.magacin, MSlot.MPODELA.komplet, null);
                // Slots of type preostalo and total are left out of GetSlots(magacin, ...) below.
                var preostalo = az.AddSlot("Preostalo", null, MSlot.MSLOTTIP.preostalo, MSlot.MPODELA.nedefinisan, null);
                var ukupno = az.AddSlot("Ukupno", null, MSlot.MSLOTTIP.total, MSlot.MPODELA.nedefinisan, null);
                Func<MSlot, object[]> stanje = s => new object[] { s.Artikala, s.Pikova, s.NetoMasa };
                Assert.Equal(new object[] { 2, 7m, 12.4m }, stanje(lako));
                Assert.Equal(new object[] { 1, 2m, 144m }, stanje(tesko));
                Assert.Equal(new object[] { 1, 2m, 200m }, stanje(b));
                // With split nedefinisan, GetSlots returns all three magacin slots whatever their
                // split, in the order they were added.
                Assert.Equal(new[] { lako, tesko, b }, az.GetSlots(MSlot.MSLOTTIP.magacin, MSlot.MPODELA.nedefinisan));

                // Raising lako's limit to 20 moves tesko's line into it: 2 + 1 articles, 7 + 2
                // picks, 12.4 + 144 mass.
                lako.GranicnaTezina = 20m;
                Assert.Equal(new object[] { 3, 9m, 156.4m }, stanje(lako));
                // A donji slot without a weight limit is accepted when it is added and only fails
                // when its counts are read. It is removed so the distribution below does not use
                // it.
                var neispravan = az.AddSlot("Bez granice", "A-", MSlot.MSLOTTIP.magacin, MSlot.MPODELA.donji, null);
                Assert.Equal("Slot nije ispravno konfigurisan.", Assert.Throws<Exception>(() => neispravan.Artikala).Message);
                az.RemoveSlot(neispravan);

                // Only lako is distributed, all of it to Terminal B. The one line lako does not
                // hold stays counted in preostalo.
                az.procesuirajRaspodelu(new List<MSlot> { lako }, Terminali(az, "I9 Terminal B"));
                Assert.Equal("I9-ART1:I9 Terminal B I9-ART2:I9 Terminal B I9-ART3:I9 Terminal B", Raspored(az));
                Assert.Equal(1, preostalo.Artikala);
                // The total slot keeps one entry per station plus exactly one with a null station.
                // B has the 9 picks, and A has an entry with null picks.
                Assert.Equal(9m, ukupno.zadaciStanice.Single(z => z.stanica?.nazivStanice == "I9 Terminal B").pikova);
                Assert.Contains(ukupno.zadaciStanice, z => z.stanica?.nazivStanice == "I9 Terminal A" && z.pikova == null);
                Assert.Single(ukupno.zadaciStanice, z => z.stanica == null);
            }
        }

        [Fact]
        public void TasksAreRemovedPerStationOrAllAndReleaseIsGuarded()
        {
            using (var az = new AktivniZadaci())
            {
                Ucitaj(az, "I9-001");
                var a = az.AddSlot("A", "A-", MSlot.MSLOTTIP.magacin, MSlot.MPODELA.komplet, null);
                var b = az.AddSlot("B", "B-", MSlot.MSLOTTIP.magacin, MSlot.MPODELA.komplet, null);
                // Only slot a is distributed, over both terminals, so the B- line gets no task and
                // release is refused.
                az.procesuirajRaspodelu(new List<MSlot> { a }, Terminali(az, "I9 Terminal A", "I9 Terminal B"));
                Assert.Equal("Nisu raspodeljene sve linije.", Assert.Throws<Exception>(() => az.dodeliNaIzvrsenje()).Message);

                // After a's tasks on Terminal B are removed, its three lines show on A. I9-ART4 is
                // absent from the listing because it has no task.
                az.ukloniZadatke(a, a.zadaciStanice.Single(z => z.stanica.nazivStanice == "I9 Terminal B"));
                Assert.Equal("I9-ART1:I9 Terminal A I9-ART2:I9 Terminal A I9-ART3:I9 Terminal A", Raspored(az));

                // A ZadaciStanice with neither station nor slot list replaces the distribution:
                // every one of the four lines gets a task with no station and prints as RUCNO.
                az.procesuirajRaspodelu(new List<ZadaciStanice> { new ZadaciStanice() });
                Assert.Equal(4, az.pregledKomplet(true).Count);
                Assert.Equal("I9-ART1:RUCNO I9-ART2:RUCNO I9-ART3:RUCNO I9-ART4:RUCNO", Raspored(az));

                // Forcing every task to UObradi raises the highest status to 2. Release is then
                // refused because lines are already in progress.
                az.resetujStanjaZadataka((byte)StatusiEnum.ESTATZAD.UObradi);
                Assert.Equal(2, az.dobaviMaxStatus());
                Assert.Equal("Neke ili sve linije porudžbine su već na izvršenju.", Assert.Throws<Exception>(() => az.dodeliNaIzvrsenje()).Message);

                // ukloniSveZadatke brings the highest status back to 0 and leaves the slot with no
                // tasks.
                az.ukloniSveZadatke();
                Assert.Equal(0, az.dobaviMaxStatus());
                Assert.Null(a.Zadaci.FirstOrDefault());
            }
        }
        [Fact]
        public void ChangesMadeElsewhereAreReportedAndReachTheList()
        {
            using (var az = new AktivniZadaci())
            using (var poller = new ZadaciChangePoller(true, true, true, 1))
            {
                // Distributes and releases the order to one terminal before polling starts, so
                // these changes are part of the starting state.
                int pID = Ucitaj(az, "I9-002").porudzbina.pID;
                az.AddSlot("Sve", null, MSlot.MSLOTTIP.magacin, MSlot.MPODELA.komplet, null);
                az.procesuirajRaspodelu(Terminali(az, "I9 Terminal A"));
                az.dodeliNaIzvrsenje();
                var red = az.pribaviListuPorudzbina().Single(a => a.porudzbina.pID == pID);
                Assert.Equal("ZaObradu", red.status);

                var stigle = new BlockingCollection<ZadaciChangeArgs>();
                Action usred = null;
                // Each report is queued. The first time the handler runs it also runs usred once
                // and then clears it, so a rename happens while the first report is being handled.
                poller.gotChanges += (o, e) => { stigle.Add(e); usred?.Invoke(); usred = null; };
                poller.startPolling();
                ZadaciChangeArgs prva;
                // Nothing has changed since polling started, so no report arrives within 2.5 s:
                // the state at start serves as the baseline.
                Assert.False(stigle.TryTake(out prva, 2500));

                // Another program: the order taken over, its customer renamed, a line picked in part, a terminal starts a task.
                int[] paIDs;
                // Ticks make the name differ from the value of any earlier run, so the rename is a
                // real change.
                string kupac = "Kupac " + DateTime.Now.Ticks;
                decimal odvojeno;
                // The customer renamed once more while the first report is handled: a later poll reports it.
                usred = () => { using (var treci = ModelFactory.getSELVAROModel()) { treci.PorudzbineHederi.Find(pID).imeKupca = kupac += " 2"; treci.SaveChanges(); } };
                using (var drugi = ModelFactory.getSELVAROModel())
                {
                    var linije = drugi.PorudzbineRazmena.Where(r => r.pID == pID).OrderBy(r => r.brReda).ToList();
                    paIDs = linije.Select(r => r.paID).ToArray();
                    drugi.PorudzbineSignalling.Find(pID).tpreuzeto = DateTime.Now;
                    drugi.PorudzbineHederi.Find(pID).imeKupca = kupac;
                    // The second line's separated quantity goes up by one, and odvojeno keeps the
                    // new value for the final check.
                    odvojeno = ++linije[1].odvojeno;
                    // The first line's task is set to UObradi, which later turns the list row's
                    // status to UObradi.
                    linije[0].PorudzbineZadaciLinije.zstID = (byte)StatusiEnum.ESTATZAD.UObradi;
                    drugi.SaveChanges();
                }
                // A poll may fall between the tables of one save: the reports of the next seconds together.
                var sve = new List<ZadaciChangeArgs>();
                // Waits up to 10 s for the first report, then keeps collecting until 2.5 s pass
                // without another.
                for (ZadaciChangeArgs e; stigle.TryTake(out e, sve.Count == 0 ? 10000 : 2500);) sve.Add(e);
                poller.stopPolling();
                // Merges one kind of id array over all reports, treating null arrays as empty and
                // dropping duplicates.
                Func<Func<ZadaciChangeArgs, int[]>, int[]> ids = f => sve.SelectMany(e => f(e) ?? new int[0]).Distinct().ToArray();
                // The last report supplies the line counts passed to the sync calls.
                var zadnja = sve.Last();
                Assert.Equal(ZadaciChangePoller.CHANGED_ENTITY.porudzbine | ZadaciChangePoller.CHANGED_ENTITY.hederi
                    | ZadaciChangePoller.CHANGED_ENTITY.linije | ZadaciChangePoller.CHANGED_ENTITY.zadaci,
                    sve.Aggregate(ZadaciChangePoller.CHANGED_ENTITY.none, (f, e) => f | e.changeFlags));
                Assert.Equal(new[] { pID }, ids(e => e.pIDs));
                Assert.Equal(new[] { pID }, ids(e => e.hpIDs));
                // A header change appears again in a report after the first one: the rename made
                // inside the handler.
                Assert.Contains(sve.Skip(1), e => (e.hpIDs ?? new int[0]).Contains(pID));
                // paIDs names the line whose quantity changed, and zpaIDs names the line whose
                // task changed.
                Assert.Equal(new[] { paIDs[1] }, ids(e => e.paIDs));
                Assert.Equal(new[] { paIDs[0] }, ids(e => e.zpaIDs));

                var poruke = new List<string>();
                // Records each message and always confirms.
                AktivniZadaci.SyncConfirmation conf = (o, m, samoPoruka) => { poruke.Add(m); return true; };
                // Synced in the order orders, headers, lines, tasks. syncLinije and syncZadatke
                // return the pIDs they updated.
                az.syncPorudzbine(ids(e => e.pIDs), zadnja.Plinecount, conf);
                az.syncHedere(ids(e => e.hpIDs), zadnja.PHlinecount, conf);
                Assert.Equal(new[] { pID }, az.syncLinije(ids(e => e.paIDs), zadnja.PLlinecount, conf));
                Assert.Equal(new[] { pID }, az.syncZadatke(ids(e => e.zpaIDs), zadnja.PZlinecount, conf));
                // Exactly one message is raised, about the order currently open.
                Assert.StartsWith("Porudžbina sa kojom trenutno radite", Assert.Single(poruke));
                Assert.NotNull(red.porudzbina.tpreuzeto);
                Assert.Equal(kupac, red.porudzbina.PorudzbineHederi.imeKupca);
                Assert.Equal(odvojeno, az.currentP.PorudzbineRazmena.Single(r => r.paID == paIDs[1]).odvojeno);
                Assert.Equal("UObradi", red.status);
            }
        }

        // A distribution whose save fails (its station removed elsewhere) is reported, and its unsaved tasks are not left for the next save.
        [Fact]
        public void ADistributionThatCannotBeSavedIsReportedAndLeavesNoTasks()
        {
            using (var az = new AktivniZadaci())
            {
                // A station made only for this test, so deleting it touches no shared test data.
                short stnID;
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    var s = ctx.Stanice.Add(new Stanice { computerName = "TERM-I9X", nazivStanice = "I9 Terminal X", IDSTN = Guid.NewGuid(), sttpID = 2, aktivna = true });
                    ctx.SaveChanges();
                    stnID = s.stnID;
                }
                Ucitaj(az, "I9-001");
                az.AddSlot("Sve", null, MSlot.MSLOTTIP.magacin, MSlot.MPODELA.komplet, null);
                // The station is captured while it still exists and is deleted right after.
                var terminal = Terminali(az, "I9 Terminal X");
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    ctx.Stanice.Remove(ctx.Stanice.Find(stnID));
                    ctx.SaveChanges();
                }
                // Saving tasks for the deleted station throws DbUpdateException. Since the unsaved
                // tasks are discarded, release still finds lines without tasks.
                Assert.Throws<System.Data.Entity.Infrastructure.DbUpdateException>(() => az.procesuirajRaspodelu(terminal));
                Assert.Equal("Nisu raspodeljene sve linije.", Assert.Throws<Exception>(() => az.dodeliNaIzvrsenje()).Message);
            }
        }
    }
}
