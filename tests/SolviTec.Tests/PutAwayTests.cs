using System;
using System.Data.Entity.Core.Objects;
using System.Linq;
using SolviTec.AAA;
using SolviTec.DataFactories;
using SolviTec.Ulaganje;
using Xunit;

namespace SolviTec.Tests
{
    // Jobs 17 and 18: put-away batches per supplier delivery (fixture section of issue 11) and their change watching.
    [Collection("Settings")]
    public class PutAwayTests
    {
        public PutAwayTests() { Sesija.Otvori(DnevnikTipoviModula.TIPOVIMODULA.ULAGANJE); }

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
                Assert.Equal(new object[] { 2, 2 }, new object[] { u2.Count, u2.brojLinija });
                var u1 = Isporuka(au, "ISP-U1");
                Assert.Equal(new object[] { 2, 3 }, new object[] { u1.Count, u1.brojLinija });
                Assert.Equal(3, au.pribaviListuLinijaZaStanice().Count);

                var t = au.pribaviStanice().Where(s => s.nazivStanice.StartsWith("Terminal U")).OrderBy(s => s.nazivStanice).ToArray();
                Assert.Equal(new[] { true, false }, t.Select(s => s.dodeljena));
                var naT1 = au.pribaviListuLinijaZaStanicu(t[0].stnID);
                Assert.Equal(new[] { "A-01-01:1", "C-09-09:N" }, naT1.Select(l => l.adrpoliceUl + ":" + l.ulAdresaStatus));

                au.actDeactStanicu(true, t[1]);
                var t2 = au.trenutnoUlaganje.stanice.Single(s => s.stnID == t[1].stnID);
                Assert.Equal(new object[] { true, 1 }, new object[] { t2.dodeljena, t2.dokumenata });
                Assert.Equal(new byte?[] { 1, 1 }, au.trenutnoUlaganje.Select(p => p.prijem.zstID));
                au.actDeactStanicu(false, t2);
                Assert.False(au.trenutnoUlaganje.stanice.Single(s => s.stnID == t[1].stnID).dodeljena);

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
                Assert.Null(au.prelgedUlaganja());
                Isporuka(au, "ISP-U1");
                var ocekivano = new[] { "PR-U1/1:A-01-01", "PR-U1/1:C-09-09", "PR-U1/2:B-02-01", "PR-U2/1:" };
                Assert.Equal(ocekivano, au.prelgedUlaganja().Select(r => r.brojPrijema + "/" + r.brReda + ":" + r.pzl_adresa).OrderBy(x => x));

                int przaID;
                using (var ctx = ModelFactory.getSELVAROModel())
                {
                    przaID = ctx.PrijemiZadaciLinije.Single(z => z.adrpolice == "C-09-09").przaID;
                    var dokLogID = new ObjectParameter("dokLogID", typeof(int));
                    ctx.SELVARO_P_ZavediPristupDokumentuAktivaciju(Authorization.credentials.stmodLogID, au.trenutnoUlaganje.PriDobID, dokLogID);
                    ctx.SELVARO_P_ZavediPromenuVrednostiLinije((int)dokLogID.Value, 10, przaID, 4m, 4m, null, null, null, new ObjectParameter("redmodLogID", typeof(int)));
                }
                var dml = au.prelgedKompletDML();
                Assert.Equal(ocekivano, dml.Select(r => r.brojPrijema + "/" + r.brReda + ":" + r.pzl_adresa).OrderBy(x => x));
                Assert.Equal("magacioner", dml.Single(r => r.pzl_przaID == przaID).login);
                Assert.Null(dml.Single(r => r.pzl_adresa == "A-01-01").login);
            }
        }
    }
}
