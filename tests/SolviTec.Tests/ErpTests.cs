using System;
using System.Data.Entity.Core.Objects;
using System.Linq;
using SolviTec.DataFactories;
using Xunit;

namespace SolviTec.Tests
{
    // Job 25: the ERP link's calls of the context, with the ERP's tables of stubs/erp.sql (dbo.NAV_*) as its source.
    [Collection("Settings")]
    public class ErpTests
    {
        public ErpTests() { Sesija.Reset(); }

        // The message of the SQL error a call ends in.
        private static string Greska(Action poziv)
        {
            Exception ex = Assert.ThrowsAny<Exception>(poziv);
            while (ex.InnerException != null) ex = ex.InnerException;
            return ex.Message;
        }

        private static ObjectParameter Izlaz<T>(string naziv) { return new ObjectParameter(naziv, typeof(T)); }

        // The ERP signals its items and SELVARO syncs them (any order of the tests may come first).
        private static void UveziArtikle(SELVAROEntities ctx)
        {
            ctx.MaticniPodaciSignal_INSERT("ERP-1");
            ctx.MaticniPodaciSignal_INSERT("ERP-2");
            ctx.SELVARO_UTIL_MANUAL_ART_SYNC();
        }

        [Fact]
        public void ItemsVendorsAndManufacturersComeFromTheErpByTheirKeys()
        {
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
                Assert.Equal(1, ctx.pNAV_mp_UnitOfMeasure_UPDATE("ERP-3", "PAK"));
                ctx.pNAV_mp_ARTIKAL_UPDATE("ERP-3");
                ctx.pNAV_mp_CrossReference_INSERT("ERP-3", "PAK", "8600000000059");
                ctx.Database.ExecuteSqlCommand("UPDATE [NAV_Item_Cross_Reference] SET [Cross_Reference_No_] = '8600000000066' WHERE [Item_No_] = 'ERP-3' AND [Unit_of_Measure] = 'PAK'");
                ctx.pNAV_mp_CrossReference_UPDATE("ERP-3", "PAK", "8600000000059", "8600000000066");
                ctx.pNAV_mp_ManufacturerDescription_UPDATE("MAKITA");
                ctx.pNAV_mp_Vendor_UPDATE("V-100");
            }
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                var a = ctx.Artikli.Single(x => x.artikal == "ERP-3");
                Assert.Equal(new object[] { "C-09-09", "PAK", 6m, "Makita Werkzeug" },
                    new object[] { a.adrpolice, a.JediniceMere.sifraJM, a.faktorp, a.ProizvodjackiPodaci.ProizvOpis });
                Assert.Equal("C-03-01", ctx.ArtikliIstorijaAdresa.Single(h => h.artID == a.artID).adrpolice);
                Assert.Equal(new[] { "8600000000042", "8600000000066" }, ctx.BarKodovi.Where(b => b.artID == a.artID).Select(b => b.barkod).OrderBy(b => b).ToArray());
                Assert.Equal(2, ctx.SELVARO_SyncP_FindBarcodesByArtID(a.artID));
                Assert.Equal("Alati i mašine d.o.o.", ctx.Dobavljaci.Single(d => d.kod == "V-100").naziv);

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
                int od = ctx.MaticniPodaciSignalling.Max(m => (int?)m.artSIG) ?? 0;
                UveziArtikle(ctx);
                ctx.MaticniPodaciSignal_INSERT("ERP-7");
                ctx.SELVARO_UTIL_MANUAL_ART_SYNC();
                var signali = ctx.MaticniPodaciSignalling.Where(m => m.artSIG > od).OrderBy(m => m.artSIG).ToList();
                Assert.Equal(new[] { true, true, false }, signali.Select(m => m.processedOK).ToArray());
                Assert.All(signali, m => Assert.NotNull(m.tprocessed));
                Assert.Contains("ne postoji u ERP-u", signali[2].procmsg);
                Assert.Contains(ctx.vNedostajuciArtikli.ToList(), n => n.art == "ERP-7");

                // The ERP gets the item later: reset and sync brings it in.
                ctx.Database.ExecuteSqlCommand("INSERT INTO [NAV_Item] ([No_], [Description], [Base_Unit_of_Measure]) VALUES ('ERP-7', 'Kofer', 'KOM')");
                ctx.MPodaciResetAndSync();
                Assert.Equal("Kofer", ctx.Artikli.Single(a => a.artikal == "ERP-7").opis);
                Assert.DoesNotContain(ctx.vNedostajuciArtikli.ToList(), n => n.art == "ERP-7");

                string[] imena = { "artID", "opis", "bjmID", "faktorp", "dobavljacID", "adrpolice", "adrpolice2", "ppodID", "barkodID", "barkodJMID",
                    "netoMasa", "kolPoJd", "drzavaID", "navBaseUOM", "navBarCodeUOM", "navCrossReference", "navVendorNo", "navVendorName",
                    "navCountryCode", "navCountryName", "navManufCode", "navManufDescr" };
                Type[] tipovi = { typeof(int), typeof(string), typeof(short), typeof(decimal), typeof(int), typeof(string), typeof(string), typeof(int),
                    typeof(int), typeof(short), typeof(decimal), typeof(decimal), typeof(int) };
                var p = imena.Select((n, i) => new ObjectParameter(n, i < tipovi.Length ? tipovi[i] : typeof(string))).ToArray();
                ctx.SELVARO_SyncP_Get_Artikal_NewData("ERP-1", p[0], p[1], p[2], p[3], p[4], p[5], p[6], p[7], p[8], p[9], p[10], p[11], p[12], p[13],
                    p[14], p[15], p[16], p[17], p[18], p[19], p[20], p[21]);
                var art = ctx.Artikli.Single(a => a.artikal == "ERP-1");
                Assert.Equal(new object[] { art.artID, "Bušilica 500W", "KOM", "8600000000011", "Werkzeug GmbH", "Nemačka", "BOSCH", 1m },
                    new[] { p[0], p[1], p[13], p[15], p[17], p[19], p[20], p[3] }.Select(x => x.Value).ToArray());
                Assert.Equal(ctx.BarKodovi.Single(b => b.barkod == "8600000000011").barkodID, p[8].Value);
                Assert.Contains("ne postoji u ERP-u", Greska(() => ctx.SELVARO_SyncP_Get_Artikal_NewData("NEMA-9", p[0], p[1], p[2], p[3], p[4], p[5],
                    p[6], p[7], p[8], p[9], p[10], p[11], p[12], p[13], p[14], p[15], p[16], p[17], p[18], p[19], p[20], p[21])));

                // An article made by hand on SELVARO's side, as the link writes it through SELVARO_SyncP_*.
                ObjectParameter jm = Izlaz<short>("jmID"), jm2 = Izlaz<short>("jmID"), pp = Izlaz<int>("ppodID"), dob = Izlaz<int>("dobavljacID"),
                    artID = Izlaz<int>("artID"), bk = Izlaz<int>("barkodID");
                ctx.SELVARO_SyncP_JediniceMereINSERT(jm, "PAL");
                ctx.SELVARO_SyncP_JediniceMereINSERT(jm2, "PAL");
                Assert.Equal(jm.Value, jm2.Value);
                ctx.SELVARO_SyncP_ProizvodjackiPodaciINSERT(pp, "HILTI", "Hilti AG");
                ctx.SELVARO_SyncP_DobavljaciINSERT(dob, "V-300", "Hilti d.o.o.", (int)p[12].Value);
                ctx.SELVARO_SyncP_ArtikliINSERT(artID, "RUCNI-1", "Paleta vijaka", (short)jm.Value, 1m, (int)dob.Value, "D-01-01", null, (int)pp.Value, 500m, 1m);
                ctx.SELVARO_SyncP_BarkodoviINSERT(bk, "8600000000073", (int)artID.Value, (short)jm.Value);
                Assert.Equal(1, ctx.SELVARO_SyncP_ArtikalUPDATE((int)artID.Value, "RUCNI-1", "Paleta vijaka M8", (short)jm.Value, 1m, (int)dob.Value,
                    "D-02-01", null, (int)pp.Value, 500m, 1m));
                Assert.Equal("8600000000073", ctx.BarKodovi.Find((int)bk.Value).barkod);
                Assert.Equal("D-01-01", ctx.ArtikliIstorijaAdresa.Single(h => h.artID == (int)artID.Value).adrpolice);
                Assert.True(ctx.SELVARO_SyncP_BarKodovi() >= 3);
                Assert.Contains("već postoji", Greska(() => ctx.SELVARO_SyncP_ArtikliINSERT(Izlaz<int>("artID"), "RUCNI-1", null, null, null, null, null, null, null, null, null)));
                Assert.Contains("ne postoji", Greska(() => ctx.SELVARO_SyncP_ArtikalUPDATE(-1, "X", null, null, null, null, null, null, null, null, null)));
            }
        }
    }
}
