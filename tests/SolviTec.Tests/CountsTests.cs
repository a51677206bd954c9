/*
 * Tests AktivniPopisi's stock counts through a full life: creating, renaming, assigning stations,
 * booking lines, closing into the ERP journal table, deleting, and refusing actions a count's
 * state forbids. Lines are booked straight into PopisiLinijeZadaci through a separate context by
 * Izbroji, as a terminal would, and reach AktivniPopisi through getLinijePopisa or the sync
 * methods. PopisChangePoller is tested as the bridge from changes saved on other connections into
 * those sync methods, with its events passed to the test thread through a BlockingCollection. A
 * POPIS session is opened before each test.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using SolviTec.AAA;
using SolviTec.DataFactories;
using SolviTec.Popis;
using Xunit;

namespace SolviTec.Tests
{
    // Stock counts through AktivniPopisi, and changes made elsewhere fed to it by PopisChangePoller.
    [Collection("Settings")]
    public class CountsTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with its own POPIS
        /// session, and AppCredentials.stationID names this station.
        /// </summary>
        public CountsTests() { Sesija.Otvori(DnevnikTipoviModula.TIPOVIMODULA.POPIS); }

        /// <summary>
        /// Single throws if a rename or a close left no count with that name in the list.
        /// </summary>
        private static PopisiAgregat Popis(AktivniPopisi ap, string naziv) { return ap.ListaPopisa.Single(p => p.popis.naziv == naziv); }

        // A terminal books a counted line of the article at an address.
        private static int Izbroji(int popID, string artikal, string adresa, decimal kolicina, short stnID)
        {
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                // The article id is looked up by article code. Single throws if the code is
                // missing.
                int artID = ctx.Artikli.Single(a => a.artikal == artikal).artID;
                var linija = ctx.PopisiLinijeZadaci.Add(new PopisiLinijeZadaci { popID = popID, artID = artID, adrpolice = adresa, kolicina = kolicina, zstID = 2, tzapoceto = DateTime.Now, stnID = stnID });
                ctx.SaveChanges();
                // The popaID is filled in by SaveChanges. The tests hand it to syncPopisLinije.
                return linija.popaID;
            }
        }

        [Fact]
        public void TwoCountsGoFromNewToClosedWithTheirLinesAndStations()
        {
            using (var ap = new AktivniPopisi())
            {
                ap.dodajNoviPopis("Godišnji popis", "Magacin 1");
                ap.dodajNoviPopis("Popis rampe", "Magacin 2");
                ap.izmeniPopis(Popis(ap, "Godišnji popis").popis.popID, "Godišnji popis A", "Magacin 1");
                var a = Popis(ap, "Godišnji popis A");
                // A new count has stID 1, no lines and no line status yet.
                Assert.Equal(new object[] { (byte)1, 0, null }, new object[] { a.popis.stID, a.brojLinijaPopisa, a.maxZstatus });

                // The station calls below work on trenutniPopis, so it is set first.
                ap.trenutniPopis = a;
                var terminal = ap.getStanice().Single(s => s.nazivStanice == "Terminal popis 1");
                Assert.False(terminal.dodeljena);
                ap.actDeactStanicu(true, terminal);
                // The entry is passed from trenutniPopis.stanice, not from the list getStanice
                // returns.
                ap.postaviNepoznateAdrese(true, ap.trenutniPopis.stanice.Single(s => s.stnID == terminal.stnID));
                // Read again from trenutniPopis, where the entry is expected to carry the
                // assignment, the unknown-address flag and one document.
                terminal = ap.trenutniPopis.stanice.Single(s => s.stnID == terminal.stnID);
                Assert.Equal(new object[] { true, true, 1 }, new object[] { terminal.dodeljena, terminal.nepoznateAdrese, terminal.dokumenata });

                short stnID = terminal.stnID.Value;
                // Three lines on one terminal: two for POP-100 at A-01-01 and B-02-01, and one for
                // POP-200 at X-99, expected as primary, secondary and unknown addresses.
                Izbroji(a.popis.popID, "POP-100", "A-01-01", 12m, stnID);
                Izbroji(a.popis.popID, "POP-100", "B-02-01", 3m, stnID);
                Izbroji(a.popis.popID, "POP-200", "X-99", 7.5m, stnID);
                // Sorted by popaID, so the list follows the booking order.
                var linije = ap.getLinijePopisa().OrderBy(l => l.popaID).ToList();
                Assert.Equal(new[] { "Primarna", "Sekundarna", "Nepoznata" }, linije.Select(l => l.adrStatusString));
                Assert.Equal(new object[] { "Matica M6", "KOM", "Terminal popis 1", 7.5m }, new object[] { linije[2].opis, linije[2].sifraJM, linije[2].stanica, linije[2].kolicina });

                ap.zakljuciPopis(a);
                var b = Popis(ap, "Popis rampe");
                ap.trenutniPopis = b;
                // Assigns count b to the terminal, then to this station, then unassigns the
                // terminal, which leaves only this station assigned.
                ap.actDeactStanicu(true, ap.getStanice().Single(s => s.stnID == stnID));
                ap.actDeactStanicu(true, ap.trenutniPopis.stanice.Single(s => s.stnID == AppCredentials.stationID));
                ap.actDeactStanicu(false, ap.trenutniPopis.stanice.Single(s => s.stnID == stnID));
                Assert.Equal(new short?[] { AppCredentials.stationID }, ap.trenutniPopis.stanice.Where(s => s.dodeljena).Select(s => s.stnID));
                Izbroji(b.popis.popID, "POP-200", "A-01-02", 40m, AppCredentials.stationID.Value);
                ap.zakljuciPopis(b);

                // After the refresh, both closed counts have left the list.
                ap.osveziListuPopisa();
                Assert.DoesNotContain(ap.ListaPopisa, p => p.popis.popID == a.popis.popID || p.popis.popID == b.popis.popID);
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    foreach (var p in new[] { a, b })
                    {
                        var zatvoren = ctx.Popisi.Find(p.popis.popID);
                        Assert.Equal((byte)StatusiEnum.ESTAPOP.Zatvoren, zatvoren.stID);
                        Assert.NotNull(zatvoren.tzavrseno);
                    }
                    // Count a's journal lines, ordered by Line_No_, carry the quantities in
                    // booking order: 12, 3 and 7.5.
                    var erp = ctx.Database.SqlQuery<decimal>("SELECT [Qty__Phys__Inventory_] FROM [dbo].[NAV_PhysInventoryJournalLine] WHERE [popID] = @p0 ORDER BY [Line_No_]", a.popis.popID).ToArray();
                    Assert.Equal(new[] { 12m, 3m, 7.5m }, erp);
                    // Count b's one journal line, with its batch, location, item, bin and unit
                    // joined by '|'.
                    Assert.Equal("Popis rampe|Magacin 2|POP-200|A-01-02|KOM", ctx.Database.SqlQuery<string>(
                        "SELECT CONCAT([Journal_Batch_Name], '|', [Location_Code], '|', [Item_No_], '|', [Bin_Code], '|', [Unit_of_Measure_Code]) FROM [dbo].[NAV_PhysInventoryJournalLine] WHERE [popID] = @p0", b.popis.popID).Single());
                }
            }
        }

        [Fact]
        public void ChangesMadeElsewhereReachTheListsThroughThePoller()
        {
            using (var ap = new AktivniPopisi())
            using (var poller = new PopisChangePoller(true, true, true, true, 1))
            {
                ap.dodajNoviPopis("Popis hale", "Magacin 4");
                ap.trenutniPopis = Popis(ap, "Popis hale");
                int popID = ap.trenutniPopis.popis.popID;
                short stnID = ap.getStanice().Single(s => s.nazivStanice == "Terminal popis 1").stnID.Value;
                Izbroji(popID, "POP-100", "A-01-01", 1m, stnID);
                Izbroji(popID, "POP-200", "A-01-02", 2m, stnID);
                // Loads the current count's lines, so the later recount of A-01-02 updates an
                // entry already held.
                ap.getLinijePopisa();

                // The program's handler: each changed entity synced into the lists.
                var promene = new BlockingCollection<PopisChangeArgs>();
                Exception greska = null;
                Action usred = null;
                // The handler runs on the poller's side. An exception there is kept in greska for
                // the test thread to assert on. Each event is queued only after its sync, so a
                // taken event means the lists are already updated.
                poller.gotChanges += (s, e) =>
                {
                    try
                    {
                        if (e.changeFlags.HasFlag(PopisChangePoller.CHANGED_ENTITY.popisi)) ap.syncPopise(e.popIDs, e.Plinecount);
                        if (e.changeFlags.HasFlag(PopisChangePoller.CHANGED_ENTITY.popisilinije)) ap.syncPopisLinije(e.popaIDs, e.PLlinecount);
                        // Changes to assignments and changes to stations both go to
                        // syncPopiseStanice.
                        if ((e.changeFlags & (PopisChangePoller.CHANGED_ENTITY.popisistanice | PopisChangePoller.CHANGED_ENTITY.stanice)) != 0) ap.syncPopiseStanice(e.popstIDs, e.PSlinecount);
                        // The one-off action runs once, inside a handler, after that event's sync,
                        // and is then cleared.
                        usred?.Invoke(); usred = null;
                    }
                    catch (Exception ex) { greska = ex; }
                    promene.Add(e);
                };
                poller.startPolling();
                // With nothing changed yet, no event arrives within 2.5 s.
                Assert.False(promene.TryTake(out PopisChangeArgs nista, 2500));

                // Another connection adds a count and a station, assigns this count to the station and recounts a line.
                int novi; short novaStanica;
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    var p = ctx.Popisi.Add(new Popisi { naziv = "Popis dvorišta", lokacija = "Magacin 4", stID = 1, tzapoceto = DateTime.Now });
                    var stn = ctx.Stanice.Add(new Stanice { computerName = "TERMINAL-P2", nazivStanice = "Terminal popis 2", IDSTN = Guid.NewGuid(), sttpID = 2, aktivna = true });
                    // Saved first so that stn.stnID is known before the assignment row that refers
                    // to it.
                    ctx.SaveChanges();
                    ctx.PopisiStanice.Add(new PopisiStanice { popID = popID, stnID = stn.stnID, dodeljen = DateTime.Now });
                    ctx.PopisiLinijeZadaci.Single(z => z.popID == popID && z.adrpolice == "A-01-02").kolicina = 20m;
                    ctx.SaveChanges();
                    novi = p.popID; novaStanica = stn.stnID;
                }
                var promena = new PopisChangeArgs();
                // The changes may arrive over several polls, so the flags are ORed until all four
                // are seen. Each id array is kept from the latest event that had one.
                for (var sve = PopisChangePoller.CHANGED_ENTITY.popisi | PopisChangePoller.CHANGED_ENTITY.popisistanice | PopisChangePoller.CHANGED_ENTITY.popisilinije | PopisChangePoller.CHANGED_ENTITY.stanice;
                     (promena.changeFlags & sve) != sve;)
                {
                    // Each poll is given up to 10 s. greska is checked after every event.
                    Assert.True(promene.TryTake(out PopisChangeArgs e, 10000));
                    Assert.Null(greska);
                    promena.changeFlags |= e.changeFlags;
                    promena.popIDs = e.popIDs ?? promena.popIDs; promena.stnIDs = e.stnIDs ?? promena.stnIDs; promena.popstIDs = e.popstIDs ?? promena.popstIDs;
                }
                Assert.Contains(novi, promena.popIDs);
                Assert.Contains(novaStanica, promena.stnIDs);
                Assert.Contains(promena.popstIDs, ps => ps.popID == popID && ps.stnID == novaStanica);
                // The count added elsewhere has joined the list with no lines.
                Assert.Contains(ap.ListaPopisa, p => p.popis.popID == novi && p.brojLinijaPopisa == 0);
                Assert.Equal(20m, ap.trenutniPopis.linije.Single(l => l.adresa == "A-01-02").kolicina);
                Assert.True(ap.trenutniPopis.stanice.Single(s => s.stnID == novaStanica).dodeljena);

                // The new count closed elsewhere leaves the list; this count, renamed elsewhere while that is handled, is
                // reported by a later poll.
                usred = () => { using (var ctx = ModelFactory.getSELVAROModel()) { ctx.Popisi.Find(popID).naziv = "Popis hale 2"; ctx.SaveChanges(); } };
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    ctx.Popisi.Find(novi).stID = (byte)StatusiEnum.ESTAPOP.Zatvoren;
                    ctx.SaveChanges();
                }
                Assert.True(promene.TryTake(out promena, 10000));
                Assert.Null(greska);
                Assert.DoesNotContain(ap.ListaPopisa, p => p.popis.popID == novi);
                while (!(promena.popIDs ?? new int[0]).Contains(popID)) Assert.True(promene.TryTake(out promena, 10000));
                Assert.Null(greska);
                poller.stopPolling();
            }
        }

        [Fact]
        public void CountsAreRefusedWhatTheirStateForbids()
        {
            using (var ap = new AktivniPopisi())
            {
                // A blank name is refused with an ArgumentException.
                Assert.Throws<ArgumentException>(() => ap.dodajNoviPopis(" ", "Magacin 1"));
                ap.dodajNoviPopis("Popis police", "Magacin 3");
                ap.dodajNoviPopis("Prazan popis", "Magacin 3");
                ap.dodajNoviPopis("Izbrojan popis", "Magacin 3");
                var c = Popis(ap, "Popis police");
                int popID = c.popis.popID;
                // A rename to an empty name throws a plain Exception with its own message.
                var ex = Assert.Throws<Exception>(() => ap.izmeniPopis(popID, "", "Magacin 3"));
                Assert.Contains("Obavezno je navesti naziv", ex.Message);

                ap.trenutniPopis = c;
                var stanica = ap.getStanice().Single(s => s.stnID == AppCredentials.stationID);
                // The unknown-address flag needs the station to be assigned to the count.
                Assert.Contains("Popis nije aktivan na datoj stanici.", Assert.Throws<Exception>(() => ap.postaviNepoznateAdrese(true, stanica)).Message);
                // Unassigning a station that is not assigned is refused, and so is assigning it
                // twice.
                Assert.Contains("ne postoji na listi stanica", Assert.Throws<Exception>(() => ap.actDeactStanicu(false, stanica)).Message);
                ap.actDeactStanicu(true, stanica);
                Assert.Contains("već dodeljen", Assert.Throws<Exception>(() => ap.actDeactStanicu(true, stanica)).Message);

                // An open count is deleted, assigned to a station or counted: its lines go with it, and the next save works.
                ap.trenutniPopis = Popis(ap, "Prazan popis");
                // The count is deleted while a station is still assigned to it.
                ap.actDeactStanicu(true, ap.getStanice().Single(s => s.stnID == AppCredentials.stationID));
                ap.brisiPopis(ap.trenutniPopis.popis.popID);
                Assert.DoesNotContain(ap.ListaPopisa, p => p.popis.naziv == "Prazan popis");
                ap.trenutniPopis = Popis(ap, "Izbrojan popis");
                int izbrojanID = ap.trenutniPopis.popis.popID;
                Izbroji(izbrojanID, "POP-100", "A-01-02", 2m, AppCredentials.stationID.Value);
                Assert.Single(ap.getLinijePopisa());
                // A line the poller hands on is held by the list's context.
                ap.syncPopisLinije(new[] { Izbroji(izbrojanID, "POP-100", "A-01-03", 1m, AppCredentials.stationID.Value) }, null);
                ap.brisiPopis(izbrojanID);
                // A save right after the delete shows the context still works.
                ap.izmeniPopis(popID, "Popis police", "Magacin 4");
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    Assert.Null(ctx.Popisi.Find(izbrojanID));
                    Assert.False(ctx.PopisiLinijeZadaci.Any(l => l.popID == izbrojanID));
                    Assert.Equal("Magacin 4", ctx.Popisi.Find(popID).lokacija);
                }
                // One line on count c, so closing it writes one journal line.
                Izbroji(popID, "POP-100", "A-01-01", 5m, AppCredentials.stationID.Value);

                // Closed once: handed to the ERP once, then neither closed again, renamed nor deleted.
                c = Popis(ap, "Popis police");
                ap.zakljuciPopis(c);
                // The second close fails inside the handover to NAV, and the message says the
                // count is already closed.
                ex = Assert.Throws<Exception>(() => ap.zakljuciPopis(c));
                Assert.StartsWith("Pojavio se problem prilikom predaje dokumenata u NAV bazu.", ex.Message);
                Assert.Contains("je već zaključen", ex.Message);
                // After the close, a rename and a delete are both refused.
                Assert.Contains("je već poslat u NAVision", Assert.Throws<Exception>(() => ap.izmeniPopis(popID, "Novi naziv", "Magacin 3")).Message);
                Assert.Contains("je već poslat u NAVision", Assert.Throws<Exception>(() => ap.brisiPopis(popID)).Message);
                using (var ctx = ModelFactory.getSELVAROModel())
                    Assert.Equal(1, ctx.Database.SqlQuery<int>("SELECT COUNT(*) FROM [dbo].[NAV_PhysInventoryJournalLine] WHERE [popID] = @p0", popID).Single());
            }
        }

        // A count added elsewhere joins the list through syncPopise, a line counted in it stays out of the current count's
        // lines, and the current count is still assigned to a station after it.
        [Fact]
        public void ACountAddedElsewhereJoinsTheListAndTheCurrentOneKeepsItsLinesAndStillWorks()
        {
            using (var ap = new AktivniPopisi())
            {
                ap.dodajNoviPopis("Popis magacina 5", "Magacin 5");
                ap.trenutniPopis = Popis(ap, "Popis magacina 5");
                int novi;
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    var p = ctx.Popisi.Add(new Popisi { naziv = "Popis ulaza 5", lokacija = "Magacin 5", stID = 1, tzapoceto = DateTime.Now });
                    ctx.SaveChanges();
                    novi = p.popID;
                }
                // The count saved on another connection is brought in by id.
                ap.syncPopise(new[] { novi }, null);
                Assert.Contains(ap.ListaPopisa, p => p.popis.popID == novi);
                Assert.Empty(ap.getLinijePopisa());
                // The line belongs to the other count, so syncing it leaves the current count's
                // lines empty.
                ap.syncPopisLinije(new[] { Izbroji(novi, "POP-100", "A-01-01", 1m, AppCredentials.stationID.Value) }, null);
                Assert.Empty(ap.trenutniPopis.linije);

                // Assigning and unassigning still work on the current count after the sync.
                ap.actDeactStanicu(true, ap.getStanice().Single(s => s.stnID == AppCredentials.stationID));
                Assert.True(ap.trenutniPopis.stanice.Single(s => s.stnID == AppCredentials.stationID).dodeljena);
                ap.actDeactStanicu(false, ap.trenutniPopis.stanice.Single(s => s.stnID == AppCredentials.stationID));
                // Both counts are deleted, so the database is left without them.
                ap.brisiPopis(novi);
                ap.brisiPopis(ap.trenutniPopis.popis.popID);
            }
        }
    }
}
