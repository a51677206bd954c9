/*
 * Calls the model's lookup procedures through the context and checks what they give for the
 * fixture's known keys and for unknown ones. Scalar results come back through output parameters
 * made by Izlaz, whose Value is read after the call. Procedures with a result type give rows. The
 * two procedures here that are imported without a result type give only -1 through the context, so
 * Redovi reads their rows again over a plain SqlClient connection after the context is closed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.Linq;
using SolviTec.DataFactories;
using Xunit;
using static SolviTec.Tests.SelvaroDbTests;

namespace SolviTec.Tests
{
    // The context's lookups as other programs call them, on the fixture's articles, order and receipt (lookups section).
    [Collection("Settings")]
    public class LookupsTests
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so this setup runs before every test of the
        /// class.
        /// </summary>
        public LookupsTests() { SelvaroDbTests.UseStandIn(); }

        // The rows of a procedure that the model imports without a result type, read as SqlClient reads them.
        private static List<string> Redovi(string procedura, string kolona)
        {
            // Opens its own connection from the factory, not the context's, runs the procedure by
            // name and collects one string per row from column kolona. Convert.ToString turns a
            // DBNull cell into an empty string. The usings close reader, command and connection in
            // reverse order even when a read throws.
            var ret = new List<string>();
            using (var f = new MSWSQLConnectionFactory())
            using (SqlConnection cn = f.createConnection())
            using (var cmd = new SqlCommand(procedura, cn) { CommandType = CommandType.StoredProcedure })
            {
                cn.Open();
                using (var r = cmd.ExecuteReader())
                    while (r.Read()) ret.Add(Convert.ToString(r[kolona]));
            }
            return ret;
        }

        [Fact]
        public void LookupsGiveTheRowsAndValuesOfKnownKeys()
        {
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                // Only the outputs whose values are checked are kept in variables; the others are
                // made inline because the import takes all twelve arguments.
                var artID = Izlaz<int>("artID"); var opis = Izlaz<string>("opis"); var sifraBJM = Izlaz<string>("sifraBJM"); var aversion = Izlaz<byte[]>("aversion");
                ctx.SELVARO_P_getArtikalByArtno("L-100", artID, Izlaz<string>("artikal"), opis, Izlaz<string>("adrpolice"), Izlaz<string>("adrpolice2"),
                    Izlaz<short>("bjmID"), sifraBJM, Izlaz<decimal>("faktorp"), Izlaz<decimal>("kolPoJd"), Izlaz<decimal>("netoMasa"), aversion);
                var artikal = ctx.Artikli.Single(a => a.artikal == "L-100");
                // The values are compared as object arrays, so the artID output must come back as
                // a boxed int; the expected id is read from Artikli instead of written down.
                Assert.Equal(new object[] { artikal.artID, "Šraf L", "L-KOM" }, new[] { artID.Value, opis.Value, sifraBJM.Value });
                // The version output equals the entity's row-version bytes, which Assert.Equal
                // compares element by element.
                Assert.Equal(artikal.version, aversion.Value);
                var kolicina = Izlaz<decimal>("kolicina");
                ctx.SELVARO_P_KolicinaNaStanjuByArtno("L-100", kolicina);
                Assert.Equal(7m, kolicina.Value);

                short engleski = ctx.KodoviJezika.Single(k => k.kodJezika == "L-EN").kodJID;
                var dekl = ctx.SELVARO_P_GetDeklaracijaByArtID(artikal.artID, engleski).Single();
                Assert.Equal(new[] { "Screw L", "Steel", "Dobavljač L", "Nemačka", "Proizvođač L" }, new[] { dekl.opis, dekl.opis2, dekl.dobavljac, dekl.drzava, dekl.ProizvOpis });
                // Asking for a language id one above English, which has no translation for this
                // article, falls back to the base description and leaves artprID null.
                var bezPrevoda = ctx.SELVARO_P_GetDeklaracijaByArtID(artikal.artID, (short)(engleski + 1)).Single();
                Assert.Equal("Šraf L", bezPrevoda.opis);
                Assert.Null(bezPrevoda.artprID);

                // Assert.Equal compares sequences in order, so the procedure must give the
                // barcodes of L-01-01 in exactly this order.
                Assert.Equal(new[] { "860L1001", "860L1002", "860L2001" }, ctx.SELVARO_P_FindBarcodesByAddress("L-01-01").Select(b => b.barkod));
                // L-02-02 gives two rows that both name L-100, so the result has one row per
                // barcode, not one per article.
                Assert.Equal(new[] { "L-100", "L-100" }, ctx.SELVARO_P_FindBarcodesByAddress("L-02-02").Select(b => b.artikal));

                var linija = ctx.PorudzbineRazmena.Single(r => r.PorudzbineSignalling.brojPorudzbine == "L-P1" && r.brReda == 1);
                var pID = Izlaz<int>("pID"); var trazeno = Izlaz<decimal>("trazeno"); var odvojeno = Izlaz<decimal>("odvojeno"); var stID = Izlaz<byte>("stID");
                ctx.SELVARO_P_CheckStatusPorudzbineBypaID(linija.paID, pID, trazeno, odvojeno, Izlaz<DateTime>("tlastchange"), Izlaz<byte[]>("version"), stID);
                Assert.Equal(new object[] { linija.pID, 10m, 3m, (byte)1 }, new[] { pID.Value, trazeno.Value, odvojeno.Value, stID.Value });

                var qty = Izlaz<decimal>("qty");
                ctx.PribaviPikiraneKolicine(linija.paID, qty);
                // This line has 4 picked; a line without a picking task gives DBNull instead, as
                // the unknown-keys test shows.
                Assert.Equal(4m, qty.Value);

                var prijem = ctx.PrijemiRazmena.Single(r => r.PrijemiSignalling.brojPrijema == "L-R1");
                var dkID = Izlaz<int>("dkID");
                // Registers a declaration of 2 pieces of barcode 860L1001 on the receipt line of
                // L-R1, then reads the new row back by the returned dkID to check that it belongs
                // to that line.
                ctx.SELVARO_P_RegistrujDeklaracijuPrijema(ctx.BarKodovi.First(b => b.barkod == "860L1001").barkodID, prijem.praID, 2, new DateTime(2026, 12, 1), true, dkID);
                Assert.Equal(prijem.praID, ctx.PrijemiDeklaracije.Find((int)dkID.Value).praID);

                // Through the context, these two imports return only -1, the count ADO.NET reports
                // when no row count is available, so their rows are checked below over SqlClient.
                Assert.Equal(-1, ctx.SELVARO_P_GetKorpe());
                Assert.Equal(-1, ctx.SELVARO_P_PribaviDeklZaSveArt());
            }
            Assert.Contains("KORPA-L1", Redovi("SELVARO_P_GetKorpe", "barkod"));
            // Only article codes starting with L- are counted, so rows from other sections of the
            // fixture do not change the expected 2.
            Assert.Equal(2, Redovi("SELVARO_P_PribaviDeklZaSveArt", "artikal").Count(a => a.StartsWith("L-")));
        }

        [Fact]
        public void UnknownKeysGiveNoRowOrNull()
        {
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                var artID = Izlaz<int>("artID");
                ctx.SELVARO_P_getArtikalByArtno("NEMA", artID, Izlaz<string>("artikal"), Izlaz<string>("opis"), Izlaz<string>("adrpolice"), Izlaz<string>("adrpolice2"),
                    Izlaz<short>("bjmID"), Izlaz<string>("sifraBJM"), Izlaz<decimal>("faktorp"), Izlaz<decimal>("kolPoJd"), Izlaz<decimal>("netoMasa"), Izlaz<byte[]>("aversion"));
                // An unknown article number leaves the outputs unset: Value is DBNull, not 0, so a
                // caller must test for DBNull before unboxing.
                Assert.Equal(DBNull.Value, artID.Value);
                var kolicina = Izlaz<decimal>("kolicina");
                ctx.SELVARO_P_KolicinaNaStanjuByArtno("NEMA", kolicina);
                Assert.Equal(DBNull.Value, kolicina.Value);
                // Procedures with a result type give an empty sequence for an unknown key, not a
                // row of nulls.
                Assert.Empty(ctx.SELVARO_P_GetDeklaracijaByArtID(-1, 1));
                Assert.Empty(ctx.SELVARO_P_FindBarcodesByAddress("NEMA-ADRESE"));

                var pID = Izlaz<int>("pID");
                ctx.SELVARO_P_CheckStatusPorudzbineBypaID(-1, pID, Izlaz<decimal>("trazeno"), Izlaz<decimal>("odvojeno"), Izlaz<DateTime>("tlastchange"), Izlaz<byte[]>("version"), Izlaz<byte>("stID"));
                Assert.Equal(DBNull.Value, pID.Value);

                var bezZadatka = ctx.PorudzbineRazmena.Single(r => r.PorudzbineSignalling.brojPorudzbine == "L-P1" && r.brReda == 2);
                var qty = Izlaz<decimal>("qty");
                ctx.PribaviPikiraneKolicine(bezZadatka.paID, qty);
                Assert.Equal(DBNull.Value, qty.Value);
            }
        }
    }
}
