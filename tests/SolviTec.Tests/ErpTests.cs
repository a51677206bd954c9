/*
 * Drives the ERP link's stored procedures through the SELVARO entity context. Source rows are read
 * with raw SQL from the ERP tables, passed to the imported procedures and checked through entity
 * sets, views and output parameters. Refused calls are checked by the innermost error message, of
 * which only a fragment is matched. Orders and receipts are built as signal, header, lines, start.
 * The warehouse classes then close them after Sesija.Otvori, and only after that does the FINISHED
 * call succeed. Tests share one database, so each reads back only rows it created or filters past
 * what existed.
 */
using System;
using System.Data.Entity.Core.Objects;
using System.Linq;
using SolviTec.DataFactories;
using SolviTec.Porudzbine;
using SolviTec.Prijem;
using Xunit;
using static SolviTec.Tests.SelvaroDbTests;

namespace SolviTec.Tests
{
    // The ERP link's calls of the context, with the ERP's tables of stubs/erp.sql (dbo.NAV_*) as its source.
    [Collection("Settings")]
    public class ErpTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so the session is reset before each one; the
        /// Settings collection keeps these tests from running in parallel with others in it.
        /// </summary>
        public ErpTests() { Sesija.Reset(); }

        // A document line as the ERP holds it.
        private class NavRed
        {
            /// <summary>
            /// Property names match the ERP column names because SqlQuery maps columns to
            /// properties by name; Qty is filled from whichever quantity column the query aliases
            /// to it.
            /// </summary>
            public int Line_No_ { get; set; }
            public string No_ { get; set; }
            public decimal Qty { get; set; }
            public string Unit_of_Measure_Code { get; set; }
        }

        /// <summary>
        /// Inherits the header result's columns so a raw read of the ERP header fills them, and
        /// adds Language_Code for the language sync.
        /// </summary>
        private class NavPorudzbina : PorudzbinaHeder_SELECT_Result
        {
            public string Language_Code { get; set; }
        }

        // The message of the SQL error a call ends in.
        private static string Greska(Action poziv)
        {
            // ThrowsAny accepts any exception type; the context wraps the database error in outer
            // exceptions, so the loop walks down to the innermost one, which carries the server's
            // text.
            Exception ex = Assert.ThrowsAny<Exception>(poziv);
            while (ex.InnerException != null) ex = ex.InnerException;
            return ex.Message;
        }

        // The ERP signals its items and SELVARO syncs them (any order of the tests may come first).
        private static void UveziArtikle(SELVAROEntities ctx)
        {
            // Both items are signalled before one sync processes the pending signals, so every
            // test that calls this has ERP-1 and ERP-2 as articles.
            ctx.MaticniPodaciSignal_INSERT("ERP-1");
            ctx.MaticniPodaciSignal_INSERT("ERP-2");
            ctx.SELVARO_UTIL_MANUAL_ART_SYNC();
        }

        private static NavRed[] Redovi(SELVAROEntities ctx, string tabela, string kolicina, string broj)
        {
            // Table and column names are spliced into the text since they can't be parameters;
            // only the document number goes in as @p0. Ordering by Line_No_ keeps the ERP's line
            // order.
            return ctx.Database.SqlQuery<NavRed>("SELECT [Line_No_], [No_], [" + kolicina + "] AS [Qty], [Unit_of_Measure_Code] FROM [" + tabela +
                "] WHERE [Document_No_] = @p0 ORDER BY [Line_No_]", broj).ToArray();
        }

        // The ERP link brings a sales order in: signal, header, customer, lines, then hands it to the warehouse.
        private static int Porudzbina(SELVAROEntities ctx, string broj)
        {
            // The constant pID column gives the result type's pID property a column to map from;
            // Single fails unless exactly one header has this number.
            var h = ctx.Database.SqlQuery<NavPorudzbina>("SELECT 0 AS [pID], * FROM [NAV_Sales_Header] WHERE [No_] = @p0", broj).Single();
            // The signal insert writes the new order ID into this output parameter, so it is read
            // only after the call.
            var pID = Izlaz<int>("pID");
            ctx.PorudzbinaSignal_INSERT(broj, pID);
            int id = (int)pID.Value;
            // Language and customer are synced before the header that names them.
            ctx.SELVARO_SyncP_Jezici(h.Language_Code);
            ctx.SELVARO_SyncP_Kupci(h.Sell_to_Customer_No_);
            // Each insert is expected to touch exactly one row.
            Assert.Equal(1, ctx.PorudzbinaHeder_INSERT(id, h.Sell_to_Name, h.Sell_to_Customer_No_, h.Ship_to_Name, h.Ship_to_Name_2, h.Ship_to_Address,
                h.Ship_to_Address_2, h.Ship_to_City, h.Ship_to_Post_Code, h.Posting_Date, h.Customer_Posting_Group, h.T_Delivery_Period, h.Language_Code));
            // Qty_to_Ship is the quantity for an order line; the output parameters are fresh for
            // every line, and their values are not used.
            foreach (var r in Redovi(ctx, "NAV_Sales_Line", "Qty_to_Ship", broj))
                ctx.PorudzbinaLinija_INSERT(id, r.Line_No_, r.No_, r.Qty, r.Unit_of_Measure_Code, Izlaz<int>("paID"), Izlaz<int>("artID"), Izlaz<short>("jmID"));
            // START hands the order to the warehouse and must come after all lines are in.
            Assert.Equal(1, ctx.PorudzbinaSignal_START(id));
            return id;
        }

        [Fact]
        public void ItemsVendorsAndManufacturersComeFromTheErpByTheirKeys()
        {
            // Vendor and manufacturer are inserted first so the item insert can link them; the
            // item's fields, unit, barcode and vendor name are then read back.
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                ctx.pNAV_mp_Vendor_INSERT("V-100");
                ctx.pNAV_mp_ManufacturerDescription_INSERT("MAKITA");
                ctx.pNAV_mp_ARTIKAL_INSERT("ERP-3");
                var a = ctx.Artikli.Single(x => x.artikal == "ERP-3");
                Assert.Equal(new object[] { "Brusilica ugaona", "C-03-01", 2.1m, 2m, "KOM", "Makita Corp." },
                    new object[] { a.opis, a.adrpolice, a.netoMasa, a.kolPoJd, a.JediniceMere.sifraJM, a.ProizvodjackiPodaci.ProizvOpis });
                Assert.Equal("Alati d.o.o.", ctx.Dobavljaci.Single(d => d.dobavljacID == a.dobavljacID).naziv);
                Assert.Equal("8600000000042", ctx.BarKodovi.Single(b => b.artID == a.artID).barkod);

                // The ERP changes the item (shelf, base unit), adds a barcode, renames the manufacturer and the vendor.
                ctx.Database.ExecuteSqlCommand("UPDATE [NAV_Item] SET [Shelf_No_] = 'C-09-09', [Base_Unit_of_Measure] = 'PAK' WHERE [No_] = 'ERP-3'");
                ctx.Database.ExecuteSqlCommand("UPDATE [NAV_Manufacturer] SET [Description] = 'Makita Werkzeug' WHERE [Code] = 'MAKITA'");
                ctx.Database.ExecuteSqlCommand("UPDATE [NAV_Vendor] SET [Name] = 'Alati i mašine d.o.o.' WHERE [No_] = 'V-100'");
                ctx.Database.ExecuteSqlCommand("INSERT INTO [NAV_Item_Cross_Reference] VALUES ('ERP-3', 'PAK', '8600000000059')");
                // The ERP rows are changed first, then each change is pushed by its update
                // procedure: unit, item, the new barcode, then the barcode's renumbering from the
                // old value to the new.
                Assert.Equal(1, ctx.pNAV_mp_UnitOfMeasure_UPDATE("ERP-3", "PAK"));
                ctx.pNAV_mp_ARTIKAL_UPDATE("ERP-3");
                ctx.pNAV_mp_CrossReference_INSERT("ERP-3", "PAK", "8600000000059");
                ctx.Database.ExecuteSqlCommand("UPDATE [NAV_Item_Cross_Reference] SET [Cross_Reference_No_] = '8600000000066' WHERE [Item_No_] = 'ERP-3' AND [Unit_of_Measure] = 'PAK'");
                ctx.pNAV_mp_CrossReference_UPDATE("ERP-3", "PAK", "8600000000059", "8600000000066");
                ctx.pNAV_mp_ManufacturerDescription_UPDATE("MAKITA");
                ctx.pNAV_mp_Vendor_UPDATE("V-100");
            }
            // A second context queries the database afresh instead of returning entities the first
            // context already tracks.
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                var a = ctx.Artikli.Single(x => x.artikal == "ERP-3");
                // The factor 6 arrives with the PAK unit; the shelf and the manufacturer text
                // follow the ERP's edits.
                Assert.Equal(new object[] { "C-09-09", "PAK", 6m, "Makita Werkzeug" },
                    new object[] { a.adrpolice, a.JediniceMere.sifraJM, a.faktorp, a.ProizvodjackiPodaci.ProizvOpis });
                // The old shelf is kept in the address history when the item moves.
                Assert.Equal("C-03-01", ctx.ArtikliIstorijaAdresa.Single(h => h.artID == a.artID).adrpolice);
                // The original barcode stays, and the one added as 059 now reads 066.
                Assert.Equal(new[] { "8600000000042", "8600000000066" }, ctx.BarKodovi.Where(b => b.artID == a.artID).Select(b => b.barkod).OrderBy(b => b).ToArray());
                Assert.Equal(2, ctx.SELVARO_SyncP_FindBarcodesByArtID(a.artID));
                Assert.Equal("Alati i mašine d.o.o.", ctx.Dobavljaci.Single(d => d.kod == "V-100").naziv);

                // A duplicate item, an item absent from the ERP, an unknown item or vendor, and a
                // unit the ERP lacks each end in an SQL error.
                Assert.Contains("već postoji", Greska(() => ctx.pNAV_mp_ARTIKAL_INSERT("ERP-3")));
                Assert.Contains("ne postoji u ERP-u", Greska(() => ctx.pNAV_mp_ARTIKAL_INSERT("NEMA-9")));
                Assert.Contains("ne postoji", Greska(() => ctx.pNAV_mp_ARTIKAL_UPDATE("ERP-9")));
                Assert.Contains("ne postoji", Greska(() => ctx.pNAV_mp_CrossReference_INSERT("NEMA-9", "KOM", "1")));
                Assert.Contains("ne postoji", Greska(() => ctx.pNAV_mp_Vendor_UPDATE("V-999")));
                Assert.Contains("ne postoji u ERP-u", Greska(() => ctx.pNAV_mp_UnitOfMeasure_UPDATE("ERP-3", "XXL")));
            }
        }

        [Fact]
        public void SignalledItemsAreSyncedRetriedAndReadBackThroughTheSelvaroSide()
        {
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                // Counting only signals above the highest existing artSIG isolates this test's
                // three; an empty table gives null, taken as 0.
                int od = ctx.MaticniPodaciSignalling.Max(m => (int?)m.artSIG) ?? 0;
                UveziArtikle(ctx);
                ctx.MaticniPodaciSignal_INSERT("ERP-7");
                ctx.SELVARO_UTIL_MANUAL_ART_SYNC();
                // The first sync processed both items; the second gets the ERP-7 signal, which
                // fails yet still gets a processing time and message, and the item is listed as
                // missing.
                var signali = ctx.MaticniPodaciSignalling.Where(m => m.artSIG > od).OrderBy(m => m.artSIG).ToList();
                Assert.Equal(new[] { true, true, false }, signali.Select(m => m.processedOK).ToArray());
                Assert.All(signali, m => Assert.NotNull(m.tprocessed));
                Assert.Contains("ne postoji u ERP-u", signali[2].procmsg);
                Assert.Contains(ctx.vNedostajuciArtikli.ToList(), n => n.art == "ERP-7");

                // The ERP gets the item later: reset and sync brings it in.
                ctx.Database.ExecuteSqlCommand("INSERT INTO [NAV_Item] ([No_], [Description], [Base_Unit_of_Measure]) VALUES ('ERP-7', 'Kofer', 'KOM')");
                // Once the ERP has the item, the reset and sync imports it and drops it from the
                // missing list.
                ctx.MPodaciResetAndSync();
                Assert.Equal("Kofer", ctx.Artikli.Single(a => a.artikal == "ERP-7").opis);
                Assert.DoesNotContain(ctx.vNedostajuciArtikli.ToList(), n => n.art == "ERP-7");

                // There are 22 output names but only 13 types; names from index 13 on get string,
                // so p[13] (navBaseUOM) is a string while p[3] (faktorp) is decimal.
                string[] imena = { "artID", "opis", "bjmID", "faktorp", "dobavljacID", "adrpolice", "adrpolice2", "ppodID", "barkodID", "barkodJMID",
                    "netoMasa", "kolPoJd", "drzavaID", "navBaseUOM", "navBarCodeUOM", "navCrossReference", "navVendorNo", "navVendorName",
                    "navCountryCode", "navCountryName", "navManufCode", "navManufDescr" };
                Type[] tipovi = { typeof(int), typeof(string), typeof(short), typeof(decimal), typeof(int), typeof(string), typeof(string), typeof(int),
                    typeof(int), typeof(short), typeof(decimal), typeof(decimal), typeof(int) };
                var p = imena.Select((n, i) => new ObjectParameter(n, i < tipovi.Length ? tipovi[i] : typeof(string))).ToArray();
                ctx.SELVARO_SyncP_Get_Artikal_NewData("ERP-1", p[0], p[1], p[2], p[3], p[4], p[5], p[6], p[7], p[8], p[9], p[10], p[11], p[12], p[13],
                    p[14], p[15], p[16], p[17], p[18], p[19], p[20], p[21]);
                var art = ctx.Artikli.Single(a => a.artikal == "ERP-1");
                // Picks artID, description, base unit, cross-reference, vendor name, country name,
                // manufacturer code and factor out of the filled parameters.
                Assert.Equal(new object[] { art.artID, "Bušilica 500W", "KOM", "8600000000011", "Werkzeug GmbH", "Nemačka", "BOSCH", 1m },
                    new[] { p[0], p[1], p[13], p[15], p[17], p[19], p[20], p[3] }.Select(x => x.Value).ToArray());
                Assert.Equal(ctx.BarKodovi.Single(b => b.barkod == "8600000000011").barkodID, p[8].Value);
                // The same parameters are reused for an item the ERP lacks, and the call fails.
                Assert.Contains("ne postoji u ERP-u", Greska(() => ctx.SELVARO_SyncP_Get_Artikal_NewData("NEMA-9", p[0], p[1], p[2], p[3], p[4], p[5],
                    p[6], p[7], p[8], p[9], p[10], p[11], p[12], p[13], p[14], p[15], p[16], p[17], p[18], p[19], p[20], p[21])));

                // An article made by hand on SELVARO's side, as the link writes it through SELVARO_SyncP_*.
                ObjectParameter jm = Izlaz<short>("jmID"), jm2 = Izlaz<short>("jmID"), pp = Izlaz<int>("ppodID"), dob = Izlaz<int>("dobavljacID"),
                    artID = Izlaz<int>("artID"), bk = Izlaz<int>("barkodID");
                // Inserting the same unit code twice returns the same jmID rather than a second
                // row.
                ctx.SELVARO_SyncP_JediniceMereINSERT(jm, "PAL");
                ctx.SELVARO_SyncP_JediniceMereINSERT(jm2, "PAL");
                Assert.Equal(jm.Value, jm2.Value);
                ctx.SELVARO_SyncP_ProizvodjackiPodaciINSERT(pp, "HILTI", "Hilti AG");
                // The country ID comes from p[12], filled for ERP-1 above.
                ctx.SELVARO_SyncP_DobavljaciINSERT(dob, "V-300", "Hilti d.o.o.", (int)p[12].Value);
                ctx.SELVARO_SyncP_ArtikliINSERT(artID, "RUCNI-1", "Paleta vijaka", (short)jm.Value, 1m, (int)dob.Value, "D-01-01", null, (int)pp.Value, 500m, 1m);
                ctx.SELVARO_SyncP_BarkodoviINSERT(bk, "8600000000073", (int)artID.Value, (short)jm.Value);
                // The update returns one row, moves the shelf from D-01-01 to D-02-01 and records
                // the old shelf in the history.
                Assert.Equal(1, ctx.SELVARO_SyncP_ArtikalUPDATE((int)artID.Value, "RUCNI-1", "Paleta vijaka M8", (short)jm.Value, 1m, (int)dob.Value,
                    "D-02-01", null, (int)pp.Value, 500m, 1m));
                Assert.Equal("8600000000073", ctx.BarKodovi.Find((int)bk.Value).barkod);
                Assert.Equal("D-01-01", ctx.ArtikliIstorijaAdresa.Single(h => h.artID == (int)artID.Value).adrpolice);
                Assert.True(ctx.SELVARO_SyncP_BarKodovi() >= 3);
                // A second article with the same code, and an update of ID -1, are refused.
                Assert.Contains("već postoji", Greska(() => ctx.SELVARO_SyncP_ArtikliINSERT(Izlaz<int>("artID"), "RUCNI-1", null, null, null, null, null, null, null, null, null)));
                Assert.Contains("ne postoji", Greska(() => ctx.SELVARO_SyncP_ArtikalUPDATE(-1, "X", null, null, null, null, null, null, null, null, null)));
            }
        }

        [Fact]
        public void TwoOrdersAreBroughtInOpenedBySeparationAndTakenOverByTheErp()
        {
            int p1, p2;
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                // Both orders are brought in within one context before the warehouse side loads
                // them.
                UveziArtikle(ctx);
                p1 = Porudzbina(ctx, "SO-ERP-1");
                p2 = Porudzbina(ctx, "SO-ERP-2");
                var h = ctx.PorudzbinaHeder_SELECT(p2).Single();
                Assert.Equal(new[] { "SO-ERP-2", "Baumarkt Nord", "Lager 3", "Hamburg" }, new[] { h.No_, h.Sell_to_Name, h.Ship_to_Name_2, h.Ship_to_City });
                Assert.Equal("DEU", ctx.KodoviJezika.Find(ctx.Kupci.Single(k => k.brojKupca == "K-2").kodJID).kodJezika);

                // Duplicate signal, duplicate line number, unknown item, unknown order on header
                // or start, and finishing an order not yet closed all fail.
                Assert.Contains("već postoji", Greska(() => ctx.PorudzbinaSignal_INSERT("SO-ERP-1", Izlaz<int>("pID"))));
                Assert.Contains("već postoji", Greska(() => ctx.PorudzbinaLinija_INSERT(p1, 10000, "ERP-1", 1, "KOM", Izlaz<int>("paID"), Izlaz<int>("artID"), Izlaz<short>("jmID"))));
                Assert.Contains("ne postoji", Greska(() => ctx.PorudzbinaLinija_INSERT(p1, 30000, "NEMA-9", 1, "KOM", Izlaz<int>("paID"), Izlaz<int>("artID"), Izlaz<short>("jmID"))));
                Assert.Contains("ne postoji", Greska(() => ctx.PorudzbinaHeder_INSERT(-1, "X", null, null, null, null, null, null, null, null, null, null, null)));
                Assert.Contains("ne postoji", Greska(() => ctx.PorudzbinaSignal_START(-1)));
                Assert.Contains("nije zatvorena", Greska(() => ctx.PorudzbinaSignal_FINISHED(p1)));
            }

            // The warehouse classes need an open session for the dispatch module.
            Sesija.Otvori(DnevnikTipoviModula.TIPOVIMODULA.IZDAVANJE);
            using (var ap = new AktivnePorudzbine())
            {
                Assert.Equal(new[] { "SO-ERP-1", "SO-ERP-2" }, ap.loadOrders(new[] { "SO-ERP-1", "SO-ERP-2" }).OrderBy(b => b).ToArray());
                // OrderBy is stable, so lines keep their loaded order within each order: two lines
                // belong to SO-ERP-1 and one to SO-ERP-2.
                Assert.Equal(new[] { "ERP-1/KOM/2", "ERP-2/KOM/5", "ERP-1/KUT/1" },
                    ap.Linije.OrderBy(l => l.porudzbinaSig.brojPorudzbine).Select(l => l.artikal.artikal + "/" + l.jedm.sifraJM + "/" + (int)l.porudzbinaRed.trazeno).ToArray());
                // Only p1's list is closed; p2 stays open, which is what lets it be taken back
                // below.
                ap.zakljuciListu(p1);
                ap.closeOrders();
            }

            using (var ctx = ModelFactory.getSELVAROModel())
            {
                // FINISHED succeeds now that the warehouse closed p1, and the ERP status view
                // shows status 5 with a completion time.
                Assert.Equal(1, ctx.PorudzbinaSignal_FINISHED(p1));
                var s = ctx.vNAV_PorudzbineStatusi.Single(v => v.pID == p1);
                Assert.Equal(5, s.Status_ID);
                Assert.NotNull(s.Time_Complete);

                // The ERP changes the second order, takes a line back and then the whole order.
                ctx.PorudzbinaHeder_UPDATE(p2, "Baumarkt Nord", "K-2", "Baumarkt Nord", null, "Weserstr. 1", null, "Bremen", "28195", null, "INO", null, "DEU");
                Assert.Equal("Bremen", ctx.PorudzbinaHeder_SELECT(p2).Single().Ship_to_City);
                // p2 has one line; it is removed line first, then header, then signal, the reverse
                // of how it was built.
                Assert.Equal(1, ctx.PorudzbinaLinija_DELETE(ctx.PorudzbineRazmena.Single(r => r.pID == p2).paID));
                Assert.Equal(1, ctx.PorudzbinaHeder_DELETE(p2));
                Assert.Equal(1, ctx.PorudzbinaSignal_DELETE(p2));
                Assert.False(ctx.PorudzbineSignalling.Any(x => x.pID == p2));
                // Updating the deleted order fails.
                Assert.Contains("ne postoji", Greska(() => ctx.PorudzbinaHeder_UPDATE(p2, null, null, null, null, null, null, null, null, null, null, null, null)));
            }
        }

        [Fact]
        public void ReceiptIsBroughtInOpenedByItsDeliveryAndTakenOverByTheErp()
        {
            int prID;
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                UveziArtikle(ctx);
                // Same pattern as orders: a constant prID column, the signal's output ID, header,
                // lines with Qty_to_Receive, then START.
                var h = ctx.Database.SqlQuery<PrijemHeder_SELECT_Result>("SELECT 0 AS [prID], * FROM [NAV_Purchase_Header] WHERE [No_] = 'PR-ERP-1'").Single();
                var id = Izlaz<int>("prID");
                ctx.PrijemSignal_INSERT(h.No_, id);
                prID = (int)id.Value;
                ctx.PrijemHeder_INSERT(prID, h.Buy_from_Vendor_Name, h.Buy_from_Vendor_No_, h.Vendor_Shipment_No_, h.Posting_Date, h.Vendor_Posting_Group);
                foreach (var r in Redovi(ctx, "NAV_Purchase_Line", "Qty_to_Receive", h.No_))
                    ctx.PrijemLinija_INSERT(prID, r.Line_No_, r.No_, r.Qty, r.Unit_of_Measure_Code, Izlaz<int>("praID"), Izlaz<int>("artID"), Izlaz<short>("jmID"));
                ctx.PrijemSignal_START(prID);

                int praID = ctx.PrijemiRazmena.Single(r => r.prID == prID && r.brReda == 20000).praID;
                ctx.PrijemLinija_UPDATE(praID, prID, 20000, "ERP-2", 25, "KOM", Izlaz<int>("artID"), Izlaz<short>("jmID"));
                Assert.Equal(25, ctx.vNAV_PrijemiLinije.Single(l => l.praID == praID).Qty__to_Receive);
                Assert.Equal("LS-4711", ctx.PrijemHeder_SELECT(prID).Single().Vendor_Shipment_No_);
                // Status is 1 before the warehouse works the receipt.
                Assert.Equal(1, ctx.PrijemSignal_SELECTbyNo("PR-ERP-1").Single().Status_ID);
                Assert.Contains("već postoji", Greska(() => ctx.PrijemSignal_INSERT("PR-ERP-1", Izlaz<int>("prID"))));
                Assert.Contains("ne postoji", Greska(() => ctx.PrijemHeder_INSERT(-1, null, null, null, null, null)));
                Assert.Contains("ne postoji", Greska(() => ctx.PrijemSignal_UPDATE(-1, "X", 1)));
                // Duplicate signal, unknown receipt on header or signal update, and finishing an
                // open receipt all fail.
                Assert.Contains("nije zatvoren", Greska(() => ctx.PrijemSignal_FINISHED(prID)));
            }

            // The receipt session loads receipts by the supplier's delivery number, not by the
            // receipt number.
            Sesija.Otvori(DnevnikTipoviModula.TIPOVIMODULA.PRIJEM);
            var ak = new AktivniPrijemi();
            Assert.Equal(new[] { "PR-ERP-1" }, ak.loadOrders("LS-4711"));
            // The lists are closed before the receipts, and only then can FINISHED succeed.
            ak.zakljuciListe();
            ak.closeOrders();

            using (var ctx = ModelFactory.getSELVAROModel())
            {
                // The status comes back as a byte 5 along with the vendor name and a completion
                // time.
                Assert.Equal(1, ctx.PrijemSignal_FINISHED(prID));
                var s = ctx.PrijemSignal_SELECT(prID).Single();
                Assert.Equal(new object[] { (byte)5, "Werkzeug GmbH" }, new object[] { s.Status_ID, s.Buy_from_Vendor_Name });
                Assert.NotNull(s.Time_Complete);

                // A receipt the ERP takes back: its line, header and signal go, and with them its supplier's delivery.
                var id = Izlaz<int>("prID");
                // The taken-back receipt goes through two delivery numbers: LS-9998, then LS-9999
                // after the header update; its signal is renamed from X to Y on the way.
                ctx.PrijemSignal_INSERT("PR-ERP-X", id);
                int x = (int)id.Value;
                ctx.PrijemHeder_INSERT(x, "Alati d.o.o.", "V-100", "LS-9998", null, "DOM");
                var pra = Izlaz<int>("praID");
                ctx.PrijemLinija_INSERT(x, 10000, "ERP-2", 3, null, pra, Izlaz<int>("artID"), Izlaz<short>("jmID"));
                ctx.PrijemSignal_UPDATE(x, "PR-ERP-Y", 1);
                Assert.Equal("PR-ERP-Y", ctx.PrijemSignal_SELECT(x).Single().No_);
                ctx.PrijemHeder_UPDATE(x, "Alati d.o.o.", "V-100", "LS-9999", null, "DOM");
                // Once line, header and signal are gone, the cleanup removes at least the two
                // orphaned deliveries, leaving LS-4711 as the only delivery starting with LS-.
                Assert.Equal(1, ctx.PrijemLinija_DELETE((int)pra.Value));
                Assert.Equal(1, ctx.PrijemHeder_DELETE(x));
                Assert.Equal(1, ctx.PrijemSignal_DELETE(x));
                Assert.True(ctx.CleanupPrijemiIsporukeDob() >= 2);
                Assert.Equal(new[] { "LS-4711" }, ctx.PrijemiIsporukeDob.Where(d => d.brojIsporukeDob.StartsWith("LS-")).Select(d => d.brojIsporukeDob).ToArray());
            }
        }

        [Fact]
        public void CountIsBroughtInWithItsLines()
        {
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                UveziArtikle(ctx);
                // NavRed is reused through aliases: Item_No_ fills No_, Qty_Expected fills Qty,
                // and the shelf travels in Unit_of_Measure_Code into the line's address argument.
                var linije = ctx.Database.SqlQuery<NavRed>("SELECT [Line_No_], [Item_No_] AS [No_], [Qty_Expected] AS [Qty], [Shelf_No_] AS [Unit_of_Measure_Code] " +
                    "FROM [NAV_Phys_Invt_Order_Line] WHERE [Document_No_] = 'POP-ERP-1' ORDER BY [Line_No_]").ToArray();
                // The header must exist before its lines, which name it by its number and
                // warehouse.
                ctx.SELVARO_P_S_UbaciPopisHeder_NAV("POP-ERP-1", "MAG1");
                foreach (var r in linije) ctx.SELVARO_P_S_UbaciPopisLiniju_NAV("POP-ERP-1", "MAG1", r.No_, r.Unit_of_Measure_Code, r.Qty);

                var pop = ctx.Popisi.Single(p => p.naziv == "POP-ERP-1");
                Assert.Equal(1, pop.stID);
                // ToList reads the rows first, so the string formatting runs in memory.
                Assert.Equal(new[] { "ERP-1/A-01-01/6", "ERP-2/B-02-01/40" }, ctx.PopisiLinijeZadaci.Where(l => l.popID == pop.popID).OrderBy(l => l.popaID)
                    .ToList().Select(l => l.Artikli.artikal + "/" + l.adrpolice + "/" + (int)l.kolicina).ToArray());
                // A repeated header, a line for an unknown count, and a line for an unknown item
                // fail.
                Assert.Contains("već postoji", Greska(() => ctx.SELVARO_P_S_UbaciPopisHeder_NAV("POP-ERP-1", "MAG1")));
                Assert.Contains("ne postoji", Greska(() => ctx.SELVARO_P_S_UbaciPopisLiniju_NAV("POP-NEMA", "MAG1", "ERP-1", null, 1)));
                Assert.Contains("ne postoji", Greska(() => ctx.SELVARO_P_S_UbaciPopisLiniju_NAV("POP-ERP-1", "MAG1", "NEMA-9", null, 1)));
            }
        }
    }
}
