/*
 * Works AktivnaUlaganja through the batches of deliveries ISP-U1 and ISP-U2: listing them,
 * assigning terminals, reviewing put-away entries and closing a batch. Results are checked in the
 * database with separate contexts. UlaganjeChangePoller is tested apart. Changes saved through
 * Izmeni on another context must arrive as gotChanges events, which are collected across threads
 * in a BlockingCollection and awaited with timeouts.
 */
using System;
using System.Collections.Concurrent;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Threading;
using SolviTec.AAA;
using SolviTec.DataFactories;
using SolviTec.Ulaganje;
using Xunit;

namespace SolviTec.Tests
{
    // Put-away batches per supplier delivery (the fixture's put-away section) and their change watching.
    [Collection("Settings")]
    public class PutAwayTests
    {
        /// <summary>
        /// A new instance for each fact opens a session for the ULAGANJE module before every test.
        /// </summary>
        public PutAwayTests() { Sesija.Otvori(DnevnikTipoviModula.TIPOVIMODULA.ULAGANJE); }

        /// <summary>
        /// Refreshes the batch list and makes the batch with the given delivery number current.
        /// SingleOrDefault gives null when the batch is gone, as after closing, and throws on
        /// duplicates. Later calls on au act on this current batch.
        /// </summary>
        private static UlaganjeAgregat Isporuka(AktivnaUlaganja au, string broj)
        {
            au.osveziListuUlaganja();
            return au.trenutnoUlaganje = au.ListaUlaganja.SingleOrDefault(u => u.brojIsporukeDobavljaca == broj);
        }

        [Fact]
        public void BatchesShowLinesAndStationsAStationIsSwitchedAndABatchIsClosed()
        {
            using (var au = new AktivnaUlaganja())
            {
                var u2 = Isporuka(au, "ISP-U2");
                // ISP-U2 has two receipts with two lines and ISP-U1 two receipts with three lines;
                // ISP-U1 stays current for the station calls below.
                Assert.Equal(new object[] { 2, 2 }, new object[] { u2.Count, u2.brojLinija });
                var u1 = Isporuka(au, "ISP-U1");
                Assert.Equal(new object[] { 2, 3 }, new object[] { u1.Count, u1.brojLinija });
                Assert.Equal(3, au.pribaviListuLinijaZaStanice().Count);

                var t = au.pribaviStanice().Where(s => s.nazivStanice.StartsWith("Terminal U")).OrderBy(s => s.nazivStanice).ToArray();
                // Of the two terminals, sorted by name, the first is already assigned to the batch
                // and the second is not.
                Assert.Equal(new[] { true, false }, t.Select(s => s.dodeljena));
                var naT1 = au.pribaviListuLinijaZaStanicu(t[0].stnID);
                // Each line on Terminal U1 shows its address and its put-away status.
                Assert.Equal(new[] { "A-01-01:1", "C-09-09:N" }, naT1.Select(l => l.adrpoliceUl + ":" + l.ulAdresaStatus));

                // Activating the second terminal assigns it and sets both receipts' zstID to 1;
                // deactivating it clears the assignment again.
                au.actDeactStanicu(true, t[1]);
                var t2 = au.trenutnoUlaganje.stanice.Single(s => s.stnID == t[1].stnID);
                Assert.Equal(new object[] { true, 1 }, new object[] { t2.dodeljena, t2.dokumenata });
                Assert.Equal(new byte?[] { 1, 1 }, au.trenutnoUlaganje.Select(p => p.prijem.zstID));
                au.actDeactStanicu(false, t2);
                Assert.False(au.trenutnoUlaganje.stanice.Single(s => s.stnID == t[1].stnID).dodeljena);

                // Closing ISP-U2 drops it from the list, keeps ISP-U1 and puts its receipts PR-U3
                // and PR-U4 in state 4.
                au.zakljuciUlaganje(Isporuka(au, "ISP-U2"));
                Assert.Null(Isporuka(au, "ISP-U2"));
                Assert.NotNull(Isporuka(au, "ISP-U1"));
                using (var ctx = ModelFactory.getSELVAROModel())
                    Assert.Equal(new byte?[] { 4, 4 }, ctx.PrijemiSignalling.Where(p => p.brojPrijema == "PR-U3" || p.brojPrijema == "PR-U4").Select(p => p.zstID));
            }
        }

        // Activating a station that already has one receipt of the batch is refused, and no receipt gets it.
        [Fact]
        public void ActivatingAnAssignedStationAgainIsRefusedWhole()
        {
            using (var au = new AktivnaUlaganja())
            {
                Isporuka(au, "ISP-U1");
                var t1 = au.pribaviStanice().Single(s => s.nazivStanice == "Terminal U1");
                // Assert.Throws requires exactly Exception, not a derived type.
                var ex = Assert.Throws<Exception>(() => au.actDeactStanicu(true, t1));
                Assert.Contains("aktivacije/deaktivacije stanice", ex.Message);
                using (var ctx = ModelFactory.getSELVAROModel())
                    Assert.Equal(new[] { "PR-U1" }, ctx.PrijemiStanice.Where(p => p.stnID == t1.stnID).Select(p => p.PrijemiSignalling.brojPrijema));
            }
        }

        // A line put away in two places shows both entries, a line not yet put away shows once without one; the
        // complete review adds who logged a change of an entry.
        [Fact]
        public void ReviewShowsEveryPutAwayEntryOfALine()
        {
            using (var au = new AktivnaUlaganja())
            {
                // With no current batch, the review is null.
                Assert.Null(au.prelgedUlaganja());
                Isporuka(au, "ISP-U1");
                var ocekivano = new[] { "PR-U1/1:A-01-01", "PR-U1/1:C-09-09", "PR-U1/2:B-02-01", "PR-U2/1:" };
                Assert.Equal(ocekivano, au.prelgedUlaganja().Select(r => r.brojPrijema + "/" + r.brReda + ":" + r.pzl_adresa).OrderBy(x => x));

                int przaID;
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    przaID = ctx.PrijemiZadaciLinije.Single(z => z.adrpolice == "C-09-09").przaID;
                    // An activation is logged on the batch to get a document-log id, and a value
                    // change on the C-09-09 entry is logged under that id.
                    var dokLogID = new ObjectParameter("dokLogID", typeof(int));
                    ctx.SELVARO_P_ZavediPristupDokumentuAktivaciju(Authorization.credentials.stmodLogID, au.trenutnoUlaganje.PriDobID, dokLogID);
                    ctx.SELVARO_P_ZavediPromenuVrednostiLinije((int)dokLogID.Value, 10, przaID, 4m, 4m, null, null, null, new ObjectParameter("redmodLogID", typeof(int)));
                }
                var dml = au.prelgedKompletDML();
                // The complete review has the same rows; only the entry with the logged change
                // carries a login.
                Assert.Equal(ocekivano, dml.Select(r => r.brojPrijema + "/" + r.brReda + ":" + r.pzl_adresa).OrderBy(x => x));
                Assert.Equal("magacioner", dml.Single(r => r.pzl_przaID == przaID).login);
                Assert.Null(dml.Single(r => r.pzl_adresa == "A-01-01").login);
            }
        }

        /// <summary>
        /// Runs a change on its own context, saves it and returns the change's result, so ids can
        /// be read from entities found during the change.
        /// </summary>
        private static T Izmeni<T>(Func<SELVAROEntities, T> izmena)
        {
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                T ret = izmena(ctx);
                ctx.SaveChanges();
                return ret;
            }
        }

        // Another connection changes a receipt, a header, a station link and a put-away entry one after the other;
        // each is reported alone with its ids, also after the watching is stopped and started again, and a header left
        // without its supplier delivery number. A header changed before the watching began is not reported.
        [Fact]
        public void ChangesMadeElsewhereAreReportedWithTheirIds()
        {
            // This header is changed before the poller starts, so it must not be reported.
            Izmeni(ctx => ctx.PrijemiHederi.Single(h => h.PrijemiSignalling.brojPrijema == "PR-U4").grupaknj = Guid.NewGuid().ToString("N").Substring(0, 8));
            var izmene = new BlockingCollection<UlaganjeChangeArgs>();
            using (var poller = new UlaganjeChangePoller(true, true, true, true, 1))
            {
                // Events arrive on another thread, so they go into the BlockingCollection, and
                // TryTake waits for each one up to its timeout.
                poller.gotChanges += (s, e) => izmene.Add(e);
                poller.startPolling();
                UlaganjeChangeArgs a;
                // 2.5 s without an event shows that the earlier header change is not reported.
                Assert.False(izmene.TryTake(out a, 2500));

                int pr2 = Izmeni(ctx => { var p = ctx.PrijemiSignalling.Single(x => x.brojPrijema == "PR-U2"); p.tpreuzeto = DateTime.Now; return p.prID; });
                Assert.True(izmene.TryTake(out a, 5000));
                // A receipt change arrives alone, with its id and the delivery number of its
                // batch.
                Assert.Equal(new object[] { UlaganjeChangePoller.CHANGED_ENTITY.prijemi, pr2, "ISP-U1" }, new object[] { a.changeFlags, a.prIDs.Single(), a.brojeviIspDob.Single() });
                // Watching survives a stop and a restart, and the next change is still reported.
                poller.stopPolling();
                poller.startPolling();

                int pr3 = Izmeni(ctx => { var h = ctx.PrijemiHederi.Single(x => x.PrijemiSignalling.brojPrijema == "PR-U3"); h.grupaknj = Guid.NewGuid().ToString("N").Substring(0, 8); return h.prID; });
                Assert.True(izmene.TryTake(out a, 5000));
                Assert.Equal(new object[] { UlaganjeChangePoller.CHANGED_ENTITY.prijemihederi, pr3, "ISP-U2" }, new object[] { a.changeFlags, a.prIDs.Single(), a.brojeviIspDob.Single() });

                var veza = Izmeni(ctx => { var ps = ctx.PrijemiStanice.Single(x => x.PrijemiSignalling.brojPrijema == "PR-U1"); ps.vreme = DateTime.Now; return ps; });
                Assert.True(izmene.TryTake(out a, 5000));
                // A station-link change reports the pair of receipt and station ids.
                Assert.Equal(new object[] { UlaganjeChangePoller.CHANGED_ENTITY.prijemistanice, veza.prID, veza.stnID }, new object[] { a.changeFlags, a.prstIDs.Single().prID, a.prstIDs.Single().stnID });

                int praID = Izmeni(ctx => { var z = ctx.PrijemiZadaciLinije.Single(x => x.PrijemiRazmena.PrijemiSignalling.brojPrijema == "PR-U3"); z.vreme = DateTime.Now; return z.praID; });
                Assert.True(izmene.TryTake(out a, 5000));
                Assert.Equal(new object[] { UlaganjeChangePoller.CHANGED_ENTITY.prijemilinije, praID }, new object[] { a.changeFlags, a.praIDs.Single() });

                int pr4 = Izmeni(ctx => { var h = ctx.PrijemiHederi.Single(x => x.PrijemiSignalling.brojPrijema == "PR-U4"); h.brojIsporukeDob = null; return h.prID; });
                Assert.True(izmene.TryTake(out a, 5000));
                // A header without a delivery number is reported with an empty list of numbers.
                Assert.Equal(new object[] { pr4, 0 }, new object[] { a.prIDs.Single(), a.brojeviIspDob.Length });
                // The delivery number is put back so that later tests still find PR-U4 in ISP-U2.
                Izmeni(ctx => ctx.PrijemiHederi.Single(x => x.prID == pr4).brojIsporukeDob = "ISP-U2");
            }
        }

        // A listener still working when the poller is disposed (Dispose waits at most 5 s for it) and failing only then
        // does not take the process down.
        [Fact]
        public void AListenerFailingAfterDisposeIsNoCrash()
        {
            var poceo = new ManualResetEventSlim();
            var pao = new ManualResetEventSlim();
            var poller = new UlaganjeChangePoller(true, false, false, false, 1);
            // The listener sleeps 6 s, past the 5 s that Dispose waits, and throws only after
            // Dispose has returned.
            poller.gotChanges += (s, e) => { poceo.Set(); Thread.Sleep(6000); pao.Set(); throw new InvalidOperationException("obrada nije uspela"); };
            poller.startPolling();
            // A receipt change starts the listener.
            Izmeni(ctx => ctx.PrijemiSignalling.Single(x => x.brojPrijema == "PR-U1").tpreuzeto = DateTime.Now);
            Assert.True(poceo.Wait(5000));
            poller.Dispose();
            Assert.True(pao.Wait(10000));
            // The short sleep gives the late exception time to be raised before the test ends; the
            // test passes if the process is still running.
            Thread.Sleep(500);
        }
    }
}
