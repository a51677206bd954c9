/*
 * Drives the receiving module against the fixture database. The constructor opens a PRIJEM module
 * session. Each fact then loads a delivery into an AktivniPrijemi, books scans and edits against a
 * loaded pallet, and closes or finishes the receipts. Primljeno and Dodirni each use their own
 * context, so Primljeno reads committed rows and Dodirni advances a row's version behind the
 * test's back. Within a fact the calls keep an order: loadOrders before scanning, ucitajPaletu
 * before any booking, and zatvoriPaletu before a pallet is reopened. The last fact checks the
 * barcode lookups of PrijemiACR and PorudzbineACR with and without their cache, and the two stored
 * procedures behind them.
 */
using System;
using System.Data.Entity.Core.Objects;
using System.Linq;
using SolviTec.AAA;
using SolviTec.CrossReference;
using SolviTec.DataFactories;
using SolviTec.Prijem;
using Xunit;
using static SolviTec.Retdata.Rezultat;

namespace SolviTec.Tests
{
    // The receipts of a supplier delivery of the fixture scanned by article number and barcode, and the barcode lookup.
    [Collection("Settings")]
    public class ReceiptsTests
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so each fact gets a fresh station, login and
        /// module session; its stmodLogID is what the document-log rows are filtered by at the end
        /// of the first fact.
        /// </summary>
        public ReceiptsTests() { Sesija.Otvori(DnevnikTipoviModula.TIPOVIMODULA.PRIJEM); }

        // "receipt/article: received" of the lines of these receipts, and the statuses of the receipts, as the database holds them.
        private static string[] Primljeno(params string[] brojevi)
        {
            // Rows are sorted by receipt number, then by brReda, so the expected arrays follow
            // line order, not article name. ToList comes before Select because ToString with a
            // format runs in memory, not in SQL. "0.##" drops trailing zeros: primljeno 10.00 on a
            // receipt with stID 3 reads "I12-PR-1/I12-X: 10 st3".
            using (var ctx = ModelFactory.getSELVAROModel())
                return ctx.PrijemiRazmena.Where(r => brojevi.Contains(r.PrijemiSignalling.brojPrijema)).OrderBy(r => r.PrijemiSignalling.brojPrijema).ThenBy(r => r.brReda).ToList()
                    .Select(r => r.PrijemiSignalling.brojPrijema + "/" + r.Artikli.artikal + ": " + r.primljeno.ToString("0.##") + " st" + r.PrijemiSignalling.stID).ToArray();
        }

        // Another station saves the row unchanged, so its version moves on.
        private static void Dodirni<T>(int id) where T : class
        {
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                // Marking the found entity Modified makes SaveChanges write its unchanged values
                // back. The UPDATE still moves the row's version, so an object that loaded the row
                // earlier now holds a stale version.
                ctx.Entry(ctx.Set<T>().Find(id)).State = System.Data.Entity.EntityState.Modified;
                ctx.SaveChanges();
            }
        }

        /// <summary>
        /// Books scans by article number and barcode, edits a line under a forced conflict, then
        /// closes and finishes both receipts. It checks the quantities, the statuses, the pallet
        /// debits and the document log.
        /// </summary>
        [Fact]
        public void DeliveryIsScannedOntoItsReceiptsAndPalletLeftAndFinished()
        {
            var ap = new AktivniPrijemi();
            var acr = new PrijemiACR();
            Assert.Equal(new[] { "I12-PR-1", "I12-PR-2" }, ap.loadOrders("I12-ISP-A").OrderBy(b => b).ToArray());
            Assert.True(ap.postojePalete);
            Assert.Equal(4, ap.Linije.Count);
            // getArtikalID answers only from this cache, as the last fact shows by getting null
            // after clearBarcodeCache, so the cache must be loaded before a barcode scan.
            acr.loadBarcodeCache(ap.getAktivneIDovePrijema().ToArray());

            // A pallet must be loaded before anything can be booked; plID is kept so the same
            // pallet can be reopened by ID after it is closed.
            ap.ucitajPaletu("I12-L1", "I12-P1");
            int plID = ap.Paleta.plID;
            Assert.Equal(statusiRezultata.sveOK, ap.ubaciArtikalByArtNo("I12-X").status);
            var rez = ap.ubaciArtikal(acr.getArtikalID("8600012000028").Value, 8);
            Assert.Equal(new object[] { statusiRezultata.sveOK, 8m, true }, new object[] { rez.status, rez.kolicina, rez.overrideFaktoraPorudzbine });
            // The first two debits, 2 and then 8, bring I12-PR-1's I12-X line to 10, where it no
            // longer shows a shortfall, so this scan goes to the I12-X line of I12-PR-2.
            rez = ap.ubaciArtikalByArtNo("I12-X");
            Assert.Equal("I12-PR-2", ((PrijemKomplet)rez.entity).prisig.brojPrijema);
            var y = ap.getLinesFormArtNo("I12-Y").Single();
            // Another station touched the line: the save conflicts once, is retried, and the pallet is debited once.
            Dodirni<PrijemiRazmena>(y.prijemRed.praID);
            // The second argument works as a change: 3 and then -1 leave the line at 2, and the
            // pallet records debits of 3 and -1.
            Assert.Equal(statusiRezultata.sveOK, ap.azurirajArtikal(y, 3).status);
            ap.zatvoriPaletu();
            ap.ucitajPaletu(plID);
            Assert.Equal(statusiRezultata.sveOK, ap.azurirajArtikal(y, -1).status);
            ap.zatvoriPaletu();
            // The line is reread, so the 2 checked next is the saved value, not only the in-memory
            // one.
            ap.osveziPodatkeLinije(y);
            Assert.Equal(2m, y.prijemRed.primljeno);

            // Only lines still short are listed: I12-PR-2's I12-X line shows 4 missing, and
            // I12-PR-1's I12-X line, at 10, is absent.
            Assert.Equal(new[] { "I12-PR-1/I12-Y: 2", "I12-PR-2/I12-X: 4", "I12-PR-2/I12-Z: 3" },
                ap.listaNedostajucih().Select(n => n.brojPrijema + "/" + n.artikal + ": " + n.nedostaje.Value.ToString("0.##")).OrderBy(s => s).ToArray());
            // A receipt touched elsewhere makes the first save conflict; the retry still leaves both receipts.
            Dodirni<PrijemiSignalling>(ap.Prijemi.Values.Single(p => p.brojPrijema == "I12-PR-1").prID);
            ap.closeOrders();
            // Both receipts now carry status 3. Within I12-PR-2, Z precedes X because Primljeno
            // orders by brReda.
            Assert.Equal(new[] { "I12-PR-1/I12-X: 10 st3", "I12-PR-1/I12-Y: 2 st3", "I12-PR-2/I12-Z: 0 st3", "I12-PR-2/I12-X: 2 st3" }, Primljeno("I12-PR-1", "I12-PR-2"));

            // The delivery still loads both receipts after closeOrders, so closed receipts can be
            // reloaded to be finished.
            Assert.Equal(2, ap.loadOrders("I12-ISP-A").Length);
            // An unsaved edit of a line (a grid cell) is discarded when the receipts are finished.
            ap.Linije.Single(l => l.art.artikal == "I12-Y").prijemRed.primljeno = 4;
            // Finishing moves both receipts to status 4 and keeps the saved 2 for I12-Y, not the
            // grid edit of 4.
            ap.zakljuciListe();
            ap.Dispose();
            Assert.Equal(new[] { "I12-PR-1/I12-X: 10 st4", "I12-PR-1/I12-Y: 2 st4", "I12-PR-2/I12-Z: 0 st4", "I12-PR-2/I12-X: 2 st4" }, Primljeno("I12-PR-1", "I12-PR-2"));
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                // The debits in plOdvID order are 2, 8 and 2 for I12-X and 3 and -1 for I12-Y. The
                // retried save of the touched line left a single debit of 3, not two.
                Assert.Equal(new[] { 2m, 8m, 2m, 3m, -1m }, ctx.PaleteSkidanja.Where(s => s.PaleteArtikli.plID == plID).OrderBy(s => s.plOdvID).Select(s => s.skinuto).ToArray());
                int stmodLogID = Authorization.credentials.stmodLogID.Value;
                // The sorted action IDs fix what this module session logged: four rows of action 4
                // and two each of actions 8 and 9, which is two, one and one per receipt.
                Assert.Equal(new short[] { 4, 4, 4, 4, 8, 8, 9, 9 }, ctx.DnevnikPristupaDokumentima.Where(d => d.stmodLogID == stmodLogID).Select(d => d.logActID).OrderBy(a => a).ToArray());
            }
        }

        /// <summary>
        /// Checks each refusal of the pallet and line rules and that nothing gets booked or
        /// debited.
        /// </summary>
        [Fact]
        public void ScansThePalletOrTheLineCannotTakeAreRefusedAndNothingIsBooked()
        {
            var ap = new AktivniPrijemi();
            ap.loadOrders("I12-ISP-B");
            var x = ap.getLinesFormArtNo("I12-X").Single();
            // Without a loaded pallet, both scanning and updating return potrebnaPaleta instead of
            // throwing.
            Assert.Equal(statusiRezultata.potrebnaPaleta, ap.ubaciArtikalByArtNo("I12-X", 1).status);
            Assert.Equal(statusiRezultata.potrebnaPaleta, ap.azurirajArtikal(x, 1).status);
            Assert.Contains("Ni jedna", Assert.Throws<Exception>(() => ap.zatvoriPaletu()).Message);
            // ucitajPaletu throws for a null plID, an unknown ID and an unknown reference; the
            // last message names the pallet as location:reference.
            Assert.Contains("plID", Assert.Throws<Exception>(() => ap.ucitajPaletu(null)).Message);
            Assert.Contains("nije pronađena", Assert.Throws<Exception>(() => ap.ucitajPaletu(-1)).Message);
            Assert.Contains("I12-L2:NEMA", Assert.Throws<Exception>(() => ap.ucitajPaletu("I12-L2", "NEMA")).Message);
            ap.ucitajPaletu("I12-L2", "I12-P2");
            // Loading the pallet that is already active throws rather than reloading it.
            Assert.Contains("već aktivna", Assert.Throws<Exception>(() => ap.ucitajPaletu("I12-L2", "I12-P2")).Message);

            Assert.Equal(statusiRezultata.nemaArtikla, ap.ubaciArtikalByArtNo("NEMA-I12").status);
            // The line needs 2 and the pallet holds 1 of I12-X. A scan of 3 is refused as too many
            // for the line; a scan of 2 passes that check and fails on the pallet's stock.
            Assert.Equal(statusiRezultata.previšeSkenirano, ap.ubaciArtikalByArtNo("I12-X", 3).status);
            Assert.Contains("stanja na paleti: 1", ap.ubaciArtikalByArtNo("I12-X", 2).poruka);
            var w = ap.ubaciArtikalByArtNo("I12-W");
            // Scanning I12-W with no quantity fails because no quantity could be determined; with
            // a quantity, it fails because the article is not on the pallet.
            Assert.Equal(new object[] { statusiRezultata.faliledAtomicity, "Količina nije mogla biti utvrđena." }, new object[] { w.status, w.poruka });
            w = ap.ubaciArtikalByArtNo("I12-W", 1);
            Assert.Equal(statusiRezultata.nemaStanjaPaleta, w.status);
            Assert.Contains("nije pronađen na paleti I12-L2:I12-P2", w.poruka);
            Assert.Contains("stanja na paleti: 1", ap.azurirajArtikal(x, 2).poruka);
            // The line is still at 0, so a change of -1 would take it below zero; 3 exceeds the 2
            // the line needs.
            Assert.Contains("manja od nule", ap.azurirajArtikal(x, -1).poruka);
            Assert.Contains("veća od potrebne", ap.azurirajArtikal(x, 3).poruka);
            ap.closeOrders();
            // After every refusal, both lines stay at 0, yet closeOrders still moves the receipt
            // to status 3.
            Assert.Equal(new[] { "I12-PR-3/I12-X: 0 st3", "I12-PR-3/I12-W: 0 st3" }, Primljeno("I12-PR-3"));
            using (var ctx = ModelFactory.getSELVAROModel())
                Assert.False(ctx.PaleteSkidanja.Any(s => s.PaleteArtikli.Palete.palletReference == "I12-P2"));
        }

        /// <summary>
        /// Checks barcode lookups through the receipt and order caches, the database fallback, and
        /// the two procedures called directly.
        /// </summary>
        [Fact]
        public void BarcodesAreFoundInTheCacheAndInTheDatabase()
        {
            // The IDs are read from the database first, so the assertions do not depend on
            // generated key values.
            int x, w, pID; short kom, kut; int[] prIDs;
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                x = ctx.Artikli.Single(a => a.artikal == "I12-X").artID;
                w = ctx.Artikli.Single(a => a.artikal == "I12-W").artID;
                kom = ctx.JediniceMere.Single(j => j.sifraJM == "KOM-I12").jmID;
                kut = ctx.JediniceMere.Single(j => j.sifraJM == "KUT-I12").jmID;
                pID = ctx.PorudzbineSignalling.Single(p => p.brojPorudzbine == "I12-POR-1").pID;
                prIDs = ctx.PrijemiSignalling.Where(s => s.brojPrijema == "I12-PR-1" || s.brojPrijema == "I12-PR-2").Select(s => s.prID).ToArray();
            }
            var acr = new PrijemiACR();
            acr.loadBarcodeCache(prIDs);
            Assert.Equal(4, acr.BarkodCache.Count);
            Assert.Equal(x, acr.getArtikalID("8600012000028"));
            Assert.Equal(kut, acr.getBarcodeRef("8600012000028").jmID);
            // I12-W's barcode is not among the four cached for these receipts, so getArtikalID
            // returns null. getBarcodeRef still finds it in the database, with unit KOM-I12.
            Assert.Null(acr.getArtikalID("8600012000059"));
            var bref = acr.getBarcodeRef("8600012000059");
            Assert.Equal(new object[] { true, w, kom }, new object[] { bref.gotBarkod, bref.artID, bref.jmID });
            bref = acr.getBarcodeRef("0000000000000");
            // For a barcode found nowhere, getBarcodeRef returns a reference with gotBarkod false
            // and artID 0 and echoes the input, rather than returning null.
            Assert.Equal(new object[] { false, 0, "0000000000000" }, new object[] { bref.gotBarkod, bref.artID, bref.barkod });
            // An article's barcodes come in unit order, KOM-I12 then KUT-I12; an unknown article
            // gives null, not an empty sequence.
            Assert.Equal(new[] { "8600012000011:" + kom, "8600012000028:" + kut }, acr.findBarcodeForArtID(x).Select(b => b.barkod + ":" + b.jmID).ToArray());
            Assert.Null(acr.findBarcodeForArtID(-1));
            acr.clearBarcodeCache();
            Assert.Null(acr.getArtikalID("8600012000028"));
            // After clearBarcodeCache, the cached lookup misses, while getBarcodeRef still
            // resolves the same barcode through the database.
            Assert.Equal(x, acr.getBarcodeRef("8600012000028").artID);

            var pacr = new PorudzbineACR();
            // The order cache is keyed by order IDs; I12-POR-1 brings exactly one barcode,
            // I12-W's.
            pacr.loadBarcodeCache(new[] { pID });
            Assert.Equal(w, pacr.getArtikalID("8600012000059"));
            Assert.Single(pacr.BarkodCache);

            // The same two procedures through the model's imports.
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                var artID = new ObjectParameter("artID", typeof(int));
                // The procedure fills its output parameters during the call; only artID is read
                // here.
                ctx.SELVARO_P_FindBarcode("8600012000059", new ObjectParameter("barkodID", typeof(int)), new ObjectParameter("jmID", typeof(short)), artID);
                Assert.Equal(w, artID.Value);
                Assert.Equal(new[] { kom, kut }, ctx.SELVARO_P_FindBarcodesByArtID(x).Select(b => b.jmID).ToArray());
            }
        }
    }
}
