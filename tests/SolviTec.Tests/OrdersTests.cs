/*
 * Drives AktivnePorudzbine, which separates order lines into baskets, and the two watchers
 * PorudzbineKorpeTreking and PorudzbineDokumentTreking against the fixture's orders. State is
 * shared only through the database. Work of other stations and terminals is simulated by saving
 * through a second context, and checks read the results back with fresh contexts. Each test that
 * loads orders ends with closeOrders. The Settings collection keeps these tests from running in
 * parallel with the other tests of that collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SolviTec.AAA;
using SolviTec.DataFactories;
using SolviTec.DokumentTreking;
using SolviTec.KorpeTreking;
using SolviTec.Porudzbine;
using SolviTec.Retdata;
using Xunit;
using S = SolviTec.Retdata.Rezultat.statusiRezultata;

namespace SolviTec.Tests
{
    // Order separation, picking progress, baskets and order locks on the fixture's orders 'I8-P1' (closed by the separation) and 'I8-P2' (left in state 3 by every test).
    [Collection("Settings")]
    public class OrdersTests
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so every test starts with a session opened
        /// for the IZDAVANJE module.
        /// </summary>
        public OrdersTests() { Sesija.Otvori(DnevnikTipoviModula.TIPOVIMODULA.IZDAVANJE); }

        /// <summary>
        /// Fetches a basket's id by its barcode in a short-lived context; Single throws if the
        /// barcode is missing or duplicated.
        /// </summary>
        private static short Korpa(string barkod)
        {
            using (var ctx = ModelFactory.getSELVAROModel())
                return ctx.Korpe.Single(k => k.barkod == barkod).kpID;
        }

        private static PorudzbineRazmena Red(SELVAROEntities ctx, string broj, int brReda)
        {
            return ctx.PorudzbineRazmena.Single(r => r.PorudzbineSignalling.brojPorudzbine == broj && r.brReda == brReda);
        }

        /// <summary>
        /// Returns the order's status and, through zadnjiLog, the action of its newest document-log
        /// row: the highest dokLogID whose dokID equals the order id. First throws if the order was
        /// never logged.
        /// </summary>
        private static byte Stanje(SELVAROEntities ctx, int pID, out short zadnjiLog)
        {
            zadnjiLog = ctx.DnevnikPristupaDokumentima.Where(d => d.dokID == pID).OrderByDescending(d => d.dokLogID).First().logActID;
            return ctx.PorudzbineSignalling.Find(pID).stID;
        }

        [Fact]
        public void OrdersAreOpenedScannedPrintedAndClosed()
        {
            short k1 = Korpa("I8-K1");
            using (var ap = new AktivnePorudzbine())
            {
                var aktivne = ap.pribaviListuAktivnihPorudzbina().Select(p => p.brojPorudzbine).ToList();
                Assert.Contains("I8-P1", aktivne);
                Assert.Contains("I8-P2", aktivne);

                // loadOrders gives back only the numbers it loaded, so the unknown NEMA is
                // dropped; the result is sorted because its order is not what is checked.
                Assert.Equal(new[] { "I8-P1", "I8-P2" }, ap.loadOrders(new[] { "I8-P1", "I8-P2", "NEMA" }).OrderBy(b => b));
                Assert.Equal(5, ap.Linije.Count);
                Assert.Equal(new short[] { k1 }, ap.Linije.Single(l => l.porudzbinaSig.brojPorudzbine == "I8-P1" && l.porudzbinaRed.brReda == 1).korpeIDs);
                // listNameToListID gives a nullable id, and .Value throws for a list that was not
                // loaded.
                int p1 = ap.listNameToListID("I8-P1").Value, p2 = ap.listNameToListID("I8-P2").Value;
                short log;
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    // Loading put I8-P1 in status 2, with 4 as the newest document-log action.
                    Assert.Equal(2, Stanje(ctx, p1, out log));
                    Assert.Equal(4, log);
                }

                // Into a basket without an amount: the article's faktorp (2) to the basket's line; without a basket the given amount.
                Rezultat r = ap.skiniArtikalByArtNo("I8-A1", null, k1);
                Assert.Equal(S.sveOK, r.status);
                Assert.Equal(new object[] { 2m, 1, false }, new object[] { r.kolicina, ((LinijaPorudzbineKomplet)r.entity).porudzbinaRed.brReda, r.overrideFaktoraPorudzbine });
                int paID1 = ((LinijaPorudzbineKomplet)r.entity).porudzbinaRed.paID;
                // An explicit amount of 3 without a basket sets overrideFaktoraPorudzbine.
                Assert.True(ap.skiniArtikalByArtNo("I8-A2", 3, null).overrideFaktoraPorudzbine);
                // Adds 1 more to basket I8-K1 on that line, so its outkol goes from 2 to 3.
                Assert.Equal(S.sveOK, ap.azurirajKorpu(paID1, 1, k1).status);
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    Assert.Equal(3m, Red(ctx, "I8-P1", 2).odvojeno);
                    Assert.Equal(3m, ctx.PorudzbineZadaciLinijeKorpe.Find(k1, paID1).outkol);
                    // Single proves that the basket log has one row for this line and basket, the
                    // scan's row with amount 2 and delta 2; the basket change by 1 added none.
                    var korpaLog = ctx.DnevnikKorpi.Single(d => d.paID == paID1 && d.kpID == k1);
                    Assert.Equal(new decimal?[] { 2m, 2m }, new[] { korpaLog.kolicina, korpaLog.deltakolicina });
                    // That basket-log row points to a line-modification log row of the same line.
                    Assert.Equal(paID1, ctx.DnevnikModifikacijeLinija.Find(korpaLog.redmodLogID).redID);
                }

                // Missing amounts are sorted by order, then by line number, so the sequence has a
                // fixed order.
                Assert.Equal(new decimal?[] { 8m, 1m, 6m, 5m, 3m }, ap.listaNedostajucih().OrderBy(l => l.pID).ThenBy(l => l.brReda).Select(l => l.nedostaje));
                Assert.Equal(2, ap.listaNedostajucihPoListama().Count);
                var zaPakovanje = ap.listaZaPakovanjePoListama(false);
                Assert.Equal(new[] { 1, 2 }, zaPakovanje.Single().Select(l => l.brReda).OrderBy(b => b));
                ap.potvrdiOstampano(zaPakovanje.Single());
                Assert.Null(ap.listaZaPakovanjePoListama(false));
                Assert.Equal(2, ap.listaZaPakovanjePoListama(true).Count);

                // After the reset and the basket deactivations, separated plus printed is 0 on
                // every line of both orders, and I8-P1 has no basket links left.
                ap.resetKolicina();
                ap.deaktivirajkorpu(k1);
                ap.deaktivirajSvekorpe("I8-P1");
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    Assert.All(ctx.PorudzbineRazmena.Where(pr => pr.pID == p1 || pr.pID == p2).ToList(), pr => Assert.Equal(0m, pr.odvojeno + pr.odstampano));
                    Assert.False(ctx.PorudzbineZadaciLinijeKorpe.Any(k => k.PorudzbineZadaciLinije.PorudzbineRazmena.pID == p1));
                }

                // Closing one list clears the lines; the picking poll of the list left open still runs.
                ap.zakljuciListu("I8-P1");
                Assert.True(ap.azurirajStanjePikova());
                // closeOrders releases the list still open and empties Porudzbine.
                ap.closeOrders();
                Assert.Empty(ap.Porudzbine);
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    // I8-P1 ends in status 4 with log action 8; I8-P2 returns to status 3 with log
                    // action 9.
                    Assert.Equal(4, Stanje(ctx, p1, out log));
                    Assert.Equal(8, log);
                    Assert.Equal(3, Stanje(ctx, p2, out log));
                    Assert.Equal(9, log);
                }
            }
        }

        [Fact]
        public void WrongScansAndBasketChangesAreRefused()
        {
            short k1 = Korpa("I8-K1"), k3 = Korpa("I8-K3");
            using (var ap = new AktivnePorudzbine())
            {
                // Only I8-P2 is loaded, so I8-A2, scanned onto I8-P1 in the first test, is refused
                // as not belonging to an active order.
                ap.loadOrders(new[] { "I8-P2" });
                // The line's separated amount is kept to prove afterwards that none of the refused
                // scans changed it.
                decimal odvojeno;
                using (var ctx = ModelFactory.getSELVAROModel())
                    odvojeno = Red(ctx, "I8-P2", 1).odvojeno;

                Assert.Equal(S.artikalNePripadaAktivnojPorudzbini, ap.skiniArtikalByArtNo("I8-A2", null, null).status);
                // 100 exceeds the line, I8-K1 is not a basket of its lines, and 3 is more than
                // basket I8-K3 holds.
                Assert.Equal(S.prekoracenaKolicina, ap.skiniArtikalByArtNo("I8-A1", 100, null).status);
                Assert.Equal(S.artikalNePripadaKorpi, ap.skiniArtikalByArtNo("I8-A1", 1, k1).status);
                Assert.Equal(S.neDovoljnoArtikalaUKorpi, ap.skiniArtikalByArtNo("I8-A1", 3, k3).status);
                int paID = ap.Linije.First().porudzbinaRed.paID;
                // azurirajKorpu refuses both -100 and +100 as not enough in the basket, a basket
                // the line is not in, and the unknown line id -1.
                Assert.Equal(S.neDovoljnoArtikalaUKorpi, ap.azurirajKorpu(paID, -100, k3).status);
                Assert.Equal(S.neDovoljnoArtikalaUKorpi, ap.azurirajKorpu(paID, 100, k3).status);
                Assert.Equal(S.artikalNePripadaKorpi, ap.azurirajKorpu(paID, 1, k1).status);
                Assert.Equal(S.artikalNePripadaKorpi, ap.azurirajKorpu(-1, 1, k3).status);
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    var red = Red(ctx, "I8-P2", 1);
                    Assert.Equal(odvojeno, red.odvojeno);
                    // The refusals are still logged: the newest line-modification row carries the
                    // overflow fault code.
                    Assert.Equal((short)DnevnikTipoviGresaka.TIPGRESKE.PREKORACENJE,
                        ctx.DnevnikModifikacijeLinija.Where(d => d.redID == red.paID).OrderByDescending(d => d.redmodLogID).First().logFaultID);
                }
                ap.closeOrders();
            }
        }

        [Fact]
        public void ScanIsRetriedOnLinesAndBasketsChangedElsewhere()
        {
            short k3 = Korpa("I8-K3");
            using (var ap = new AktivnePorudzbine())
            {
                ap.loadOrders(new[] { "I8-P2" });
                int paID = ap.Linije.Single(l => l.porudzbinaRed.brReda == 2).porudzbinaRed.paID;
                decimal odvojeno, outkol;
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    // Another station separates a piece of the line, a terminal puts one more in its basket.
                    odvojeno = ++Red(ctx, "I8-P2", 2).odvojeno;
                    var korpa = ctx.PorudzbineZadaciLinijeKorpe.Find(k3, paID);
                    korpa.inkol += 1;
                    outkol = korpa.outkol;
                    // ap still holds the older values of this line and basket, so the two scans
                    // below start from stale copies.
                    ctx.SaveChanges();
                }
                // Both scans succeed despite the stale copies, one without a basket and one into
                // basket I8-K3.
                Assert.Equal(S.sveOK, ap.skiniArtikalByArtNo("I8-A3", 1, null).status);
                Assert.Equal(S.sveOK, ap.skiniArtikalByArtNo("I8-A3", 1, k3).status);
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    // odvojeno grows by 2 on top of the outside change, so neither the outside
                    // piece nor a scan was lost; outkol grows by 1, because only the basket scan
                    // counts there.
                    Assert.Equal(odvojeno + 2, Red(ctx, "I8-P2", 2).odvojeno);
                    Assert.Equal(outkol + 1, ctx.PorudzbineZadaciLinijeKorpe.Find(k3, paID).outkol);
                }
                ap.resetKolicina();
                ap.closeOrders();
            }
        }

        [Fact]
        public void PollAndBasketChangeWaitForARunningScan()
        {
            short k3 = Korpa("I8-K3");
            using (var ap = new AktivnePorudzbine())
            {
                ap.loadOrders(new[] { "I8-P2" });
                int paID1 = ap.Linije.Single(l => l.porudzbinaRed.brReda == 1).porudzbinaRed.paID;
                using (var ctx = ModelFactory.getSELVAROModel())
                using (var tx = ctx.Database.BeginTransaction())
                {
                    // Another station holds line 2 in its transaction, so a scan of it waits in its save.
                    Red(ctx, "I8-P2", 2).tlastchange = System.DateTime.Now;
                    ctx.SaveChanges();
                    // The scan runs on the thread pool and blocks on that lock; each 500 ms sleep
                    // is the time the test lets the tasks reach their wait.
                    var sken = Task.Run(() => ap.skiniArtikalByArtNo("I8-A3", 1, null));
                    Thread.Sleep(500);
                    // The poll finds the scan running and gives up; what comes after it, and a basket change, wait for the scan.
                    Assert.False(ap.azurirajStanjePikova());
                    var linije = Task.Run(() => ap.getLinesFormArtNo("I8-A1"));
                    var korpa = Task.Run(() => ap.azurirajKorpu(paID1, -100, k3));
                    Thread.Sleep(500);
                    // Completion is read before the rollback, while the scan still waits, and both
                    // tasks must still be pending.
                    var zavrseni = new[] { linije.IsCompleted, korpa.IsCompleted };
                    tx.Rollback();
                    Assert.Equal(S.sveOK, sken.Result.status);
                    Assert.Equal(new[] { false, false }, zavrseni);
                    // Once released, the line lookup finds one line for I8-A1, and the basket
                    // change of -100 is refused.
                    Assert.Single(linije.Result);
                    Assert.Equal(S.neDovoljnoArtikalaUKorpi, korpa.Result.status);
                }
                ap.resetKolicina();
                ap.closeOrders();
            }
        }

        [Fact]
        public void ProcedureResetsTheOrdersQuantitiesAndLogsThem()
        {
            using (var ap = new AktivnePorudzbine())
            {
                ap.loadOrders(new[] { "I8-P2" });
                Assert.Equal(S.sveOK, ap.skiniArtikalByArtNo("I8-A3", 1, null).status);
                var ps = ap.Porudzbine.Values.Single();
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    // The procedure returns 2 for this order, sets the line's odvojeno back to 0
                    // and logs the reset as a delta of -1, undoing the scanned piece.
                    Assert.Equal(2, ctx.SELVARO_P_Porudzbine_ResetKolicina(ps.pID, ps.dokLogID));
                    var red = Red(ctx, "I8-P2", 2);
                    Assert.Equal(0m, red.odvojeno);
                    Assert.Equal(-1m, ctx.DnevnikModifikacijeLinija.Where(d => d.redID == red.paID).OrderByDescending(d => d.redmodLogID).First().deltavrednost);
                }
                ap.closeOrders();
            }
        }

        [Fact]
        public void TerminalPicksReachTheLinesAndTheirBaskets()
        {
            short k3 = Korpa("I8-K3");
            using (var ap = new AktivnePorudzbine())
            {
                // Loaded twice, as a program reloads: the second load makes the lines anew.
                ap.loadOrders(new[] { "I8-P2" });
                ap.loadOrders(new[] { "I8-P2" });
                // The first poll after loading reports a change; an immediate second poll reports
                // none.
                Assert.True(ap.azurirajStanjePikova());
                Assert.False(ap.azurirajStanjePikova());
                var linija = ap.Linije.Single(l => l.porudzbinaRed.brReda == 2);
                // Values from before the terminal's pick, to compare with after the next poll.
                decimal pikirano = linija.pikirano.kolicina, inkol = linija.PZKorpe.Single().inkol, outkol = linija.PZKorpe.Single().outkol;
                var promene = new List<string>();
                // Collects the property names the line raises, to check which notifications the
                // poll sends.
                linija.PropertyChanged += (o, e) => promene.Add(e.PropertyName);

                // A terminal picks one more piece into the line's basket.
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    ctx.PorudzbineZadaciLinije.Find(linija.porudzbinaRed.paID).pikirano += 1;
                    ctx.PorudzbineZadaciLinijeKorpe.Find(k3, linija.porudzbinaRed.paID).inkol += 1;
                    ctx.SaveChanges();
                }
                // The poll picks up the terminal's +1 on pikirano and on the basket's inkol.
                Assert.True(ap.azurirajStanjePikova());
                Assert.Equal(pikirano + 1, linija.pikirano.kolicina);
                Assert.Equal(pikirano + 1, ap.pribaviPikirano(linija.porudzbinaRed.paID));
                Assert.Equal(inkol + 1, linija.PZKorpe.Single().inkol);
                // The first two distinct notifications are pikirano, then PZKorpe, in that order.
                Assert.Equal(new[] { "pikirano", "PZKorpe" }, promene.Distinct().Take(2));

                // What the terminal put in is taken out by the next scan.
                Assert.Equal(S.sveOK, ap.skiniArtikalByArtNo("I8-A3", 1, k3).status);
                using (var ctx = ModelFactory.getSELVAROModel())
                    Assert.Equal(outkol + 1, ctx.PorudzbineZadaciLinijeKorpe.Find(k3, linija.porudzbinaRed.paID).outkol);
                ap.resetKolicina();
                ap.closeOrders();
            }
        }

        [Fact]
        public void BasketOverviewIsRefilledWhenBasketsChange()
        {
            short k2 = Korpa("I8-K2"), k3 = Korpa("I8-K3");
            int p2, paID1, paID2;
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                p2 = ctx.PorudzbineSignalling.Single(p => p.brojPorudzbine == "I8-P2").pID;
                paID1 = Red(ctx, "I8-P2", 1).paID;
                paID2 = Red(ctx, "I8-P2", 2).paID;
            }
            // pIDs limits the watcher to order I8-P2.
            using (var kt = new PorudzbineKorpeTreking { pIDs = new[] { p2 } })
            {
                int novi = 0;
                // Counts noviPodaci events. The total of 4 at the end comes from the first fill,
                // the +2, the added basket link and its removal.
                kt.noviPodaci += (o, e) => novi++;
                // The first check sees a change because nothing was read yet; after an update the
                // check is false, and a second update raises no event.
                Assert.True(kt.checkKorpeChanged());
                kt.conditionalDataUpdate();
                Assert.False(kt.checkKorpeChanged());
                kt.conditionalDataUpdate();
                Assert.Equal(1, novi);
                var korpa = kt.MojeKorpe.Single();
                // kpID is compared as int, so k3 is cast: a boxed short never equals a boxed int.
                // Basket I8-K3 holds 2 articles.
                Assert.Equal(new object[] { (int)k3, 2m }, new object[] { korpa.kpID, korpa.inArt });
                decimal? uKorpi = korpa.inKol;

                // A terminal puts two more pieces in the basket, then a piece of line 1 in another one, which is then emptied.
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    ctx.PorudzbineZadaciLinijeKorpe.Find(k3, paID2).inkol += 2;
                    ctx.SaveChanges();
                    Assert.True(kt.checkKorpeChanged());
                    // Only an amount changed, so LineCountChanged stays false while inKol grows by
                    // 2.
                    Assert.False(kt.LineCountChanged);
                    kt.conditionalDataUpdate();
                    Assert.Equal(uKorpi + 2, kt.MojeKorpe.Single().inKol);

                    var nova = ctx.PorudzbineZadaciLinijeKorpe.Add(new PorudzbineZadaciLinijeKorpe { kpID = k2, paID = paID1, inkol = 1, vreme = System.DateTime.Now });
                    ctx.SaveChanges();
                    // conditionalDataUpdate finds the new link without a separate check first; the
                    // overview now has two baskets.
                    kt.conditionalDataUpdate();
                    Assert.True(kt.LineCountChanged);
                    Assert.Equal(new[] { (int)k2, k3 }, kt.MojeKorpe.Select(k => k.kpID.Value).OrderBy(k => k));
                    Assert.Equal(2, kt.getMyCount());

                    ctx.PorudzbineZadaciLinijeKorpe.Remove(nova);
                    ctx.SaveChanges();
                    // Removing the link also counts as a change, and the count drops back to 1.
                    Assert.True(kt.checkKorpeChanged());
                    kt.conditionalDataUpdate();
                    Assert.Equal(1, kt.getMyCount());
                    Assert.Equal(4, novi);
                }
            }
        }

        [Fact]
        public void LockListIsRefilledWhenLocksOrOrdersChange()
        {
            // The watcher works for this program's station.
            using (var dt = new PorudzbineDokumentTreking { stnID = AppCredentials.stationID })
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                var ps = ctx.PorudzbineSignalling.Single(p => p.brojPorudzbine == "I8-P2");
                int novi = 0;
                dt.noviPodaci += (o, e) => novi++;
                dt.loadListe();
                // Right after loadListe nothing has changed, and I8-P2 is not listed while it is
                // unlocked.
                Assert.False(dt.checkDocDataChanged());
                Assert.DoesNotContain(dt.SviDokumenti, d => d.brojDokumenta == "I8-P2");
                int moji = dt.getMyCount();

                // Another program locks the order at this station, the order is opened, and the lock is released.
                var zakljucavanje = ctx.PorudzbineLocks.Add(new PorudzbineLocks { pID = ps.pID, uID = Authorization.credentials.uID, stnID = AppCredentials.stationID.Value, time = System.DateTime.Now });
                ctx.SaveChanges();
                Assert.True(dt.checkDocDataChanged());
                dt.conditionalDataUpdate();
                var dok = dt.MojiDokumenti.Single(d => d.brojDokumenta == "I8-P2");
                // The status text is read from Statusi by the order's stID.
                Assert.Equal(new object[] { "Marko Magacioner", ps.stID, ctx.Statusi.Find(ps.stID).status }, new object[] { dok.imeKorisnika, dok.stID, dok.status });
                Assert.Contains(dok, dt.SviDokumenti);
                Assert.Equal(moji + 1, dt.getMyCount());

                using (var ap = new AktivnePorudzbine())
                {
                    ap.loadOrders(new[] { "I8-P2" });
                    // Opening the order changes its status but not the locks, yet
                    // conditionalDataUpdate still brings in the new status 2.
                    Assert.False(dt.checkLocksChanged());
                    dt.conditionalDataUpdate();
                    Assert.Equal((byte)2, dt.MojiDokumenti.Single(d => d.brojDokumenta == "I8-P2").stID);
                    ap.closeOrders();
                }

                ctx.PorudzbineLocks.Remove(zakljucavanje);
                ctx.SaveChanges();
                // Removing the lock counts as a lock change; the order leaves the list and the
                // count returns to its first value.
                Assert.True(dt.checkLocksChanged());
                dt.conditionalDataUpdate();
                Assert.DoesNotContain(dt.SviDokumenti, d => d.brojDokumenta == "I8-P2");
                Assert.Equal(moji, dt.getMyCount());
                Assert.Equal(4, novi);
            }
        }
    }
}
