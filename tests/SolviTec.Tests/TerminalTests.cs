/*
 * Calls the database procedures a handheld terminal uses, for the station terminal-15, and checks
 * what the desktop classes AktivnePorudzbine and AktivnaUlaganja then see. Calls go through the
 * entity context's function imports, or through SqlClient where the model cannot pass an int table
 * parameter or map the result. Writes need a document log id, so OtvoriDokument replays the
 * terminal's login chain and passes the resulting id to the pick, basket, put-away and count
 * procedures. Odbijeno checks refusals by finding a given text in the innermost exception's
 * message. The constructor resets the session and resolves the station id, and each test opens its
 * own context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.Linq;
using SolviTec.AAA;
using SolviTec.DataFactories;
using SolviTec.Porudzbine;
using SolviTec.Ulaganje;
using Xunit;

namespace SolviTec.Tests
{
    // A handheld terminal's round through the context's MSWW_P_* calls on the fixture's TERMINAL-15 (terminal service
    // calls section), and what the desktop classes then see of it.
    [Collection("Settings")]
    public class TerminalTests
    {
        /// <summary>
        /// Station id of terminal-15, resolved by the constructor for each test instance.
        /// </summary>
        private readonly short stn;

        public TerminalTests()
        {
            // Clears the static session before each test.
            Sesija.Reset();
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                var stnID = new ObjectParameter("stnID", typeof(short));
                ctx.MSWW_P_ZP_AuthStanicu("terminal-15", stnID);
                // The cast throws if the name is unknown, since the output is then DBNull, as the
                // first test shows.
                stn = (short)stnID.Value;
            }
        }

        // The terminal's own session through the context: station activation, the picker's login, the module, the document opened.
        private static int OtvoriDokument(SELVAROEntities ctx, DnevnikTipoviModula.TIPOVIMODULA modul, int dokID)
        {
            var act = new ObjectParameter("stnACTlogID", typeof(int));
            // Each step's output id feeds the next: stnACTlogID goes to AuthUser, stkLogID to
            // AuthModul, and stmodLogID to the document access. The other output parameters are
            // discarded.
            ctx.AuthStanicu(new Guid("15151515-1515-1515-1515-151515151515"), 2, new ObjectParameter("stnID", typeof(short)),
                new ObjectParameter("computerName", typeof(string)), new ObjectParameter("nazivStanice", typeof(string)), act);
            var stk = new ObjectParameter("stkLogID", typeof(int));
            // The password is hashed with CryptoUtils.Hash before AuthUser compares it.
            ctx.AuthUser("pikerka", CryptoUtils.Hash("lozinka2"), 2, (int)act.Value, new ObjectParameter("uID", typeof(short)), new ObjectParameter("ime", typeof(string)), stk);
            var stmod = new ObjectParameter("stmodLogID", typeof(int));
            ctx.AuthModul((int)stk.Value, (short)modul, stmod);
            var dok = new ObjectParameter("dokLogID", typeof(int));
            ctx.SELVARO_P_ZavediPristupDokumentuAktivaciju((int)stmod.Value, dokID, dok);
            // The pick, put-away and count procedures take this dokLogID to accept a write.
            return (int)dok.Value;
        }

        // A call the model cannot make (a table-valued parameter of one int column n, as AktivnePorudzbine sends pIDs, or rows
        // of an import without a result type), with SqlClient: its rows (Citaj) or its row count (Izvrsi).
        private static T Poziv<T>(Func<SqlCommand, T> izvrsi, string proc, string tvp, int[] ids, SqlParameter[] ostali)
        {
            using (var kon = new MSWSQLConnectionFactory().createConnection())
            using (var cmd = new SqlCommand(proc, kon) { CommandType = CommandType.StoredProcedure })
            {
                // With a null tvp name no table parameter is added and ids is never read.
                if (tvp != null)
                {
                    var t = new DataTable();
                    // One int column named n, the shape the procedures' table parameter has.
                    t.Columns.Add("n", typeof(int));
                    foreach (int id in ids) t.Rows.Add(id);
                    cmd.Parameters.Add(new SqlParameter(tvp, SqlDbType.Structured) { Value = t });
                }
                // params always supplies an array, empty when no extra parameters are passed.
                cmd.Parameters.AddRange(ostali);
                kon.Open();
                return izvrsi(cmd);
            }
        }

        private static DataTable Citaj(string proc, string tvp, int[] ids, params SqlParameter[] ostali)
        {
            // Loads every row into a DataTable before the reader and connection are disposed.
            return Poziv(cmd => { var rez = new DataTable(); using (var r = cmd.ExecuteReader()) rez.Load(r); return rez; }, proc, tvp, ids, ostali);
        }

        private static int Izvrsi(string proc, string tvp, int[] ids, params SqlParameter[] ostali)
        {
            // Returns the affected-row count, which the tests compare with the number of task
            // lines changed.
            return Poziv(cmd => cmd.ExecuteNonQuery(), proc, tvp, ids, ostali);
        }

        /// <summary>
        /// Casts each cell directly, so a DBNull or a value not of type T throws.
        /// </summary>
        private static List<T> Kolona<T>(DataTable t, string kolona) { return t.Rows.Cast<DataRow>().Select(r => (T)r[kolona]).ToList(); }

        private static void Odbijeno(string poruka, Action poziv)
        {
            // Record.Exception captures the failure instead of failing the test. GetBaseException
            // reaches the SQL error that the entity layer wraps.
            var ex = Record.Exception(poziv);
            Assert.NotNull(ex);
            Assert.Contains(poruka, ex.GetBaseException().Message);
        }

        [Fact]
        public void TerminalReadsItsTasksStartsThemAndBooksAPick()
        {
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                var stnID = new ObjectParameter("stnID", typeof(short));
                ctx.MSWW_P_ZP_AuthStanicu("NEPOZNAT-15", stnID);
                // An unknown computer name gives DBNull instead of an error.
                Assert.Equal(DBNull.Value, stnID.Value);

                int p1 = ctx.PorudzbineSignalling.Single(p => p.brojPorudzbine == "T15-1").pID;
                Assert.Contains(p1, ctx.MSWW_P_ZP_GetpIDsBystnID(stn, true).ToList());
                var por = ctx.MSWW_P_ZP_GetPorudzbineBystnID(stn, false).Single(p => p.pID == p1);
                // Order T15-1 has 2 tasks with states from 0 to 1 and customer "Kupac T15".
                Assert.Equal(new object[] { 2, (byte)0, (byte)1, "Kupac T15", p1 }, new object[] { por.Zadataka, por.minStanje, por.maxStanje, por.imeKupca, por.pID1 });
                // One version row per active order id.
                Assert.Equal(ctx.MSWW_P_ZP_GetpIDsBystnID(stn, true).Count(), ctx.MSWW_P_ZP_GetPorudzbineVersionsBystnID(stn, true).Count());
                Assert.Contains(ctx.MSWW_P_PribaviPorudzbine().ToList(), p => p.pID == p1 && p.pID2 == p1 && p.status == "Nov");
                Assert.Equal(2, Citaj("MSWW_P_PribaviListuArtBypID", "pIDs", new[] { p1 }).Rows.Count);

                // The line not yet released is no active task.
                var linija = ctx.MSWW_P_ZP_GetLinijeZadatakaBystnID(stn, true).Single(l => l.pID == p1);
                Assert.Equal(new object[] { 10000, 10m, "KOM-T15" }, new object[] { linija.brReda, linija.trazeno, linija.sifraJM });
                var verzije = ctx.MSWW_P_ZP_GetLinijeZadatakaVersionsBystnID(stn, true).ToList();
                // The highest task and line versions the terminal holds. SQLRowVersion makes the
                // byte[] rowversions comparable for Max, and only rows above these come back
                // later.
                byte[] maxZ = verzije.Select(v => (SQLRowVersion)v.Zversion).Max(), maxP = verzije.Select(v => (SQLRowVersion)v.Pversion).Max();

                // Through the model the list of orders is left out: an empty table, nothing changes.
                Assert.Equal(0, ctx.MSWW_P_ZP_UpdateStatusLinijeZadatakaBypIDs(stn, 2));
                // With p1 in the table, the one released line goes to status 2. The next assert
                // reads it with AsNoTracking so the context's cached entity is bypassed.
                Assert.Equal(1, Izvrsi("MSWW_P_ZP_UpdateStatusLinijeZadatakaBypIDs", "pIDs", new[] { p1 }, new SqlParameter("stnID", stn), new SqlParameter("zstID", (byte)2)));
                Assert.Equal((byte)2, ctx.PorudzbineZadaciLinije.AsNoTracking().Single(z => z.paID == linija.paID).zstID);

                // Opened after the status change; its dokLogID authorises the pick.
                int dokLogID = OtvoriDokument(ctx, DnevnikTipoviModula.TIPOVIMODULA.ODVAJANJE, p1);
                var redmod = new ObjectParameter("redmodLogID", typeof(int));
                // Picking 7 of the 10 asked on a line at 0 writes a log entry with value 7 and
                // delta 7.
                ctx.MSWW_P_ZP_UpdatePikirano(linija.paID, 7m, dokLogID, 10, redmod);
                var promena = ctx.DnevnikModifikacijeLinija.Find((int)redmod.Value);
                Assert.Equal(new object[] { linija.paID, 7m, 7m, dokLogID }, new object[] { promena.redID, promena.vrednost, promena.deltavrednost, promena.dokLogID });
                using (var ap = new AktivnePorudzbine())
                    Assert.Equal(7m, ap.pribaviPikirano(linija.paID));

                // Only the changed line comes back above the versions the terminal holds.
                var izmenjene = Citaj("MSWW_P_ZP_GetLinijeZadatakaBypIDsAndstnID", "pIDs", ctx.MSWW_P_ZP_GetpIDsBystnID(stn, true).Select(p => p.Value).ToArray(),
                    new SqlParameter("stnID", stn), new SqlParameter("minZversion", maxZ), new SqlParameter("minPversion", maxP), new SqlParameter("samoAktivne", true));
                // Only the picked line has versions above maxZ and maxP.
                Assert.Equal(new[] { linija.paID }, Kolona<int>(izmenjene, "paID"));
                // samoAktivne false also returns the second, unreleased line with 0 picked.
                Assert.Equal(new[] { 7m, 0m }, Kolona<decimal>(Citaj("MSWW_P_ZP_GetLinijeZadatakaBypIDs", "pIDs", new[] { p1 }, new SqlParameter("samoAktivne", false)), "pikirano"));
                // Two version rows for p1 overall, but one when limited to this station's active
                // tasks.
                Assert.Equal(2, Citaj("MSWW_P_ZP_GetLinijeZadatakaVersionsBypIDs", "pIDs", new[] { p1 }, new SqlParameter("samoAktivne", false)).Rows.Count);
                Assert.Equal(1, Citaj("MSWW_P_ZP_GetLinijeZadatakaVersionsBypIDsAndstnID", "pIDs", new[] { p1 }, new SqlParameter("stnID", stn), new SqlParameter("samoAktivne", true)).Rows.Count);

                // Over what is asked, on a task not released, or without an opened document, the pick is refused.
                int drugi = ctx.MSWW_P_ZP_GetLinijeZadatakaBystnID(stn, false).Single(l => l.pID == p1 && l.brReda == 20000).paID;
                Odbijeno("nije dozvoljena", () => ctx.MSWW_P_ZP_UpdatePikirano(linija.paID, 11m, dokLogID, 10, redmod));
                Odbijeno("nije aktivan", () => ctx.MSWW_P_ZP_UpdatePikirano(drugi, 1m, dokLogID, 10, redmod));
                Odbijeno("nije zaveden", () => ctx.MSWW_P_ZP_UpdatePikirano(linija.paID, 8m, null, 10, redmod));
                Odbijeno("Nepoznat status", () => Izvrsi("MSWW_P_ZP_UpdateStatusLinijeZadatakaBypIDs", "pIDs", new[] { p1 }, new SqlParameter("stnID", stn), new SqlParameter("zstID", (byte)9)));
                // None of the refused calls changed the pick of 7.
                Assert.Equal(7m, ctx.PorudzbineZadaciLinije.AsNoTracking().Single(z => z.paID == linija.paID).pikirano);
            }
        }

        [Fact]
        public void PickedQuantityGoesIntoBasketsOfOneOrder()
        {
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                var linije = ctx.MSWW_P_ZP_GetLinijeZadatakaBystnID(stn, true).ToList();
                int p2 = ctx.PorudzbineSignalling.Single(p => p.brojPorudzbine == "T15-2").pID, p3 = ctx.PorudzbineSignalling.Single(p => p.brojPorudzbine == "T15-3").pID;
                // Each station line is looked up per order; Single throws if an order has more
                // than one.
                int pa2 = linije.Single(l => l.pID == p2).paID, pa3 = linije.Single(l => l.pID == p3).paID;
                short k1 = ctx.Korpe.Single(k => k.barkod == "K15-1").kpID, k2 = ctx.Korpe.Single(k => k.barkod == "K15-2").kpID;

                var redmod = new ObjectParameter("redmodLogID", typeof(int));
                ctx.MSWW_P_ZP_UpdatePikirano(pa2, 8m, OtvoriDokument(ctx, DnevnikTipoviModula.TIPOVIMODULA.ODVAJANJE, p2), 10, redmod);
                var korpaLogID = new ObjectParameter("korpaLogID", typeof(int));
                // Increments of 3 and 2 leave 5 in basket k1. The log holds the total 5, the last
                // delta 2 and the pick's modification id.
                ctx.MSWW_P_ZP_IncrementKorpuKolicinu(pa2, k1, stn, 3m, 10, (int)redmod.Value, korpaLogID);
                ctx.MSWW_P_ZP_IncrementKorpuKolicinu(pa2, k1, stn, 2m, 10, (int)redmod.Value, korpaLogID);
                var log = ctx.DnevnikKorpi.Find((int)korpaLogID.Value);
                Assert.Equal(new object[] { 5m, 2m, (int?)redmod.Value }, new object[] { log.kolicina, log.deltakolicina, log.redmodLogID });
                // Setting the amount to 4 logs a delta of -1, from 5 down to 4.
                ctx.MSWW_P_ZP_UpdateKorpuKolicinu(pa2, k1, stn, 4m, 10, null, korpaLogID);
                Assert.Equal(-1m, ctx.DnevnikKorpi.Find((int)korpaLogID.Value).deltakolicina);

                // k1 now belongs to order T15-2 at this station, and k2 to T15-3.
                Assert.Equal(new object[] { p2, stn }, ctx.MSWW_P_ZP_PribaviPripadnostKorpe(k1).Select(k => new object[] { k.pID, k.stnID }).Single());
                Assert.Equal(p3, ctx.MSWW_P_ZP_PribaviPripadnostKorpe(k2).Single().pID);
                // Reads basket, line and inkol for every basket of this station.
                var korpe = Citaj("MSWW_P_ZP_GetPorudzbineZadatkeLinijeKorpe", null, null, new SqlParameter("stnID", stn)).Rows.Cast<DataRow>()
                    .Select(r => new object[] { r["kpID"], r["paID"], r["inkol"] }).ToList();
                Assert.Contains(new object[] { k1, pa2, 4m }, korpe);
                Assert.Contains(new object[] { k2, pa3, 2m }, korpe);

                // A basket of another order, more in baskets than picked, or less picked than the baskets hold: refused.
                Odbijeno("pripada drugoj porudžbini", () => ctx.MSWW_P_ZP_IncrementKorpuKolicinu(pa2, k2, stn, 1m, 10, null, korpaLogID));
                // k1 holds 4 of pa2's 8 picked, so adding 5 would reach 9, above the pick.
                Odbijeno("nije dozvoljena", () => ctx.MSWW_P_ZP_IncrementKorpuKolicinu(pa2, k1, stn, 5m, 10, null, korpaLogID));
                // Lowering the pick to 3 would leave less picked than the 4 already in k1.
                Odbijeno("nije dozvoljena", () => ctx.MSWW_P_ZP_UpdatePikirano(pa2, 3m, log.redmodLogID, 10, redmod));
                Assert.Equal(4m, ctx.PorudzbineZadaciLinijeKorpe.AsNoTracking().Single(k => k.kpID == k1 && k.paID == pa2).inkol);
            }
        }

        [Fact]
        public void PutAwayIsBookedOnTheDeliveryAndSeenByTheDesktop()
        {
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                int pd = ctx.PrijemiIsporukeDob.Single(d => d.brojIsporukeDob == "ISP-T15").priDobID;
                int a3 = ctx.Artikli.Single(a => a.artikal == "T15-A3").artID;
                var ul = ctx.MSWW_P_ZP_GetUlaganjaBystnID(stn, true).Single(u => u.priDobID == pd);
                // The delivery's put-away tasks all have status 1. The _BAK variant lists it in
                // two rows.
                Assert.Equal(new object[] { "ISP-T15", (byte?)1, (byte?)1 }, new object[] { ul.brojIsporukeDob, ul.minzstID, ul.maxzstID });
                Assert.Equal(2, ctx.MSWW_P_ZP_GetUlaganjaBystnID_BAK(stn, true).Count(u => u.brojIsporukeDob == "ISP-T15"));
                int[] prIDs = ctx.MSWW_P_ZP_GetUlaganjaprIDsByPriDobID(pd).Select(p => p.prID).ToArray();
                var linije = ctx.MSWW_P_ZP_GetLinijeUlaganjaByPriDobID(pd).ToList();
                // Line ids read by receipt ids through SqlClient match those read by delivery id,
                // in the same order.
                Assert.Equal(linije.Select(l => l.praID), Kolona<int>(Citaj("MSWW_P_ZP_GetLinijeUlaganjaByPrIDs", "prIDs", prIDs), "praID"));

                // The document opened is the first receipt; its id authorises the put-away writes.
                int dok = OtvoriDokument(ctx, DnevnikTipoviModula.TIPOVIMODULA.ULAGANJE, prIDs[0]);
                var przaID = new ObjectParameter("przaID", typeof(int));
                var ulozeno = new ObjectParameter("ulozenaKolicina", typeof(decimal));
                var redmod = new ObjectParameter("redmodLogID", typeof(int));
                // Called with a null quantity and true, the line's put-away comes back as 4.
                ctx.MSWW_P_ZP_PrijemiZadaciLinijeINSERT(linije.Single(l => l.brReda == 20000).praID, stn, "P-01", null, true, 10, przaID, ulozeno, redmod);
                Assert.Equal(4m, ulozeno.Value);
                // After that, a further 1 on the same line is refused.
                Odbijeno("nije dozvoljena", () => ctx.MSWW_P_ZP_PrijemiZadaciLinijeINSERT(linije.Single(l => l.brReda == 20000).praID, stn, "P-01", 1m, false, 10, przaID, ulozeno, redmod));

                // 16 of T15-A3 needed in the two receipts: 17 is refused without uloziVisak, the surplus told; with it, spread.
                var ok = new ObjectParameter("ulozenoOK", typeof(bool));
                var visak = new ObjectParameter("ulozenVisak", typeof(decimal));
                ctx.MSWW_P_ZP_PrijemiZadaciLinijeINSERTBypriDobID(pd, a3, stn, "P-02", 17m, false, 10, ok, przaID, ulozeno, visak);
                // Without the flag, ulozenoOK is false and the surplus of 1 (17 - 16) is reported.
                Assert.Equal(new object[] { false, 1m }, new[] { ok.Value, visak.Value });
                // Through the delivery number with the flag set, all 17 are put away and the
                // surplus is still reported as 1.
                ctx.MSWW_P_ZP_PrijemiZadaciLinijeINSERTByBrIspDob("ISP-T15", a3, stn, "P-02", 17m, true, 10, ok, przaID, ulozeno, visak);
                Assert.Equal(new object[] { true, 17m, 1m }, new[] { ok.Value, ulozeno.Value, visak.Value });

                // Line count and highest versions before the desktop closes the put-away, kept for
                // the comparison after it.
                var versionsBefore = new[] { new ObjectParameter("lineCount", typeof(int)), new ObjectParameter("maxHVersion", typeof(byte[])),
                    new ObjectParameter("maxPSTVersion", typeof(byte[])), new ObjectParameter("maxPVersion", typeof(byte[])) };
                ctx.MSWW_P_ZP_GetUlaganjaVersionsBystnID(stn, true, versionsBefore[0], versionsBefore[1], versionsBefore[2], versionsBefore[3]);
                using (var au = new AktivnaUlaganja())
                {
                    au.osveziListuUlaganja();
                    au.trenutnoUlaganje = au.ListaUlaganja.Single(u => u.PriDobID == pd);
                    Assert.Equal(new decimal?[] { 10m, 4m, 7m }, au.pribaviListuLinijaZaStanicu(stn).Select(l => l.ulozeno));
                    // The last modification entry is found with the user's name and this station.
                    Assert.Contains(au.prelgedKompletDML(), d => d.dml_redmodLogID == (int)redmod.Value && d.ime == "Petra Pikerka" && d.stnID == stn);
                    // Closing here takes the delivery off the terminal's active list.
                    au.zakljuciUlaganje(au.trenutnoUlaganje);
                }

                // Closed on the desktop: off the terminal's active list, the versions tell it, and no more put-away.
                var versionsAfter = versionsBefore.Select(v => new ObjectParameter(v.Name, v.ParameterType)).ToArray();
                ctx.MSWW_P_ZP_GetUlaganjaVersionsBystnID(stn, true, versionsAfter[0], versionsAfter[1], versionsAfter[2], versionsAfter[3]);
                // The active line count drops by 2, so a terminal that compares counts notices the
                // change.
                Assert.Equal((int)versionsBefore[0].Value - 2, versionsAfter[0].Value);
                Assert.DoesNotContain(ctx.MSWW_P_ZP_GetUlaganjaBystnID(stn, true).ToList(), u => u.priDobID == pd);
                // With inactive ones included, the delivery is still listed, its highest task
                // status now 4.
                Assert.Equal((byte?)4, ctx.MSWW_P_ZP_GetUlaganjaBystnID(stn, false).Single(u => u.priDobID == pd).maxzstID);
                Odbijeno("nije na ulaganju", () => ctx.MSWW_P_ZP_PrijemiZadaciLinijeINSERT(linije[0].praID, stn, "P-01", 1m, false, 10, przaID, ulozeno, redmod));
            }
        }

        [Fact]
        public void CountedLineGoesOnAnOpenAssignedCountAtAKnownAddress()
        {
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                // Counts named "Popis T15..." keyed by name: the open assigned one, a closed one
                // and one not assigned to the station.
                var popisi = ctx.Popisi.Where(p => p.naziv.StartsWith("Popis T15")).ToDictionary(p => p.naziv, p => p.popID);
                int pop = popisi["Popis T15"], a2 = ctx.Artikli.Single(a => a.artikal == "T15-A2").artID;
                // Only the open count is active for the station, and two of the three are listed
                // once inactive ones are included.
                Assert.Equal(new[] { pop }, ctx.MSWW_P_ZP_GetPopiseBystnID(stn, true).Select(p => p.popID).Where(popisi.ContainsValue));
                Assert.Equal(2, ctx.MSWW_P_ZP_GetPopiseBystnID(stn, false).Count(p => popisi.ContainsValue(p.popID)));
                var lineCount = new ObjectParameter("lineCount", typeof(int));
                var maxVersion = new ObjectParameter("maxVersion", typeof(byte[]));
                ctx.MSWW_P_ZP_GetPopiseVersionsBystnID(stn, true, lineCount, maxVersion);
                // Highest count version before the writes, compared at the end.
                SQLRowVersion pre = (byte[])maxVersion.Value;

                int dok = OtvoriDokument(ctx, DnevnikTipoviModula.TIPOVIMODULA.POPIS, pop);
                var popaID = new ObjectParameter("popaID", typeof(int));
                // 12 counted at the known address B-01-02, logged with the document id and value
                // 12.
                ctx.MSWW_P_ZP_PopisLinijeZadaciINSERT(pop, a2, "B-01-02", 12m, stn, dok, 10, popaID);
                Assert.True(ctx.DnevnikModifikacijeLinija.Any(d => d.dokLogID == dok && d.redID == (int)popaID.Value && d.vrednost == 12m));

                // An unknown address until the desktop allows it at the station, a closed count, a count not assigned: refused.
                Odbijeno("nije adresa artikla", () => ctx.MSWW_P_ZP_PopisLinijeZadaciINSERT(pop, a2, "Z-99", 3m, stn, null, 10, popaID));
                Odbijeno("nije otvoren", () => ctx.MSWW_P_ZP_PopisLinijeZadaciINSERT(popisi["Popis T15 zatvoren"], a2, "B-01-02", 3m, stn, null, 10, popaID));
                Odbijeno("nije dodeljen", () => ctx.MSWW_P_ZP_PopisLinijeZadaciINSERT(popisi["Popis T15 slobodan"], a2, "B-01-02", 3m, stn, null, 10, popaID));
                // Allowed as AktivniPopisi.postaviNepoznateAdrese saves it.
                ctx.PopisiStanice.Single(ps => ps.popID == pop && ps.stnID == stn).nepAdrese = true;
                ctx.SaveChanges();
                // With nepAdrese set, Z-99 is accepted, here without a document id.
                ctx.MSWW_P_ZP_PopisLinijeZadaciINSERT(pop, a2, "Z-99", 3m, stn, null, 10, popaID);
                // The count's lines as AktivniPopisi.getLinijePopisa reads them (the class itself does not yet run on the stand-in).
                var linije = ctx.PopisiLinijeZadaci.AsNoTracking().Where(l => l.popID == pop && l.stnID == stn).OrderBy(l => l.popaID)
                    .Select(l => new { l.adrpolice, l.kolicina, l.zstID, l.Stanice.nazivStanice }).ToList().Select(l => new object[] { l.adrpolice, l.kolicina, l.zstID, l.nazivStanice });
                // Both lines are on station "Terminal 15" with status 4, in insertion order.
                Assert.Equal(new[] { new object[] { "B-01-02", 12m, (byte)4, "Terminal 15" }, new object[] { "Z-99", 3m, (byte)4, "Terminal 15" } }, linije);
                ctx.MSWW_P_ZP_GetPopiseVersionsBystnID(stn, true, lineCount, maxVersion);
                // The new lines raise the highest version above the earlier one.
                Assert.True((SQLRowVersion)(byte[])maxVersion.Value > pre);
            }
        }

        [Fact]
        public void ArticlesAndBarcodesFollowTheStationsWork()
        {
            using (var ctx = ModelFactory.getSELVAROModel())
            {
                // T15-A articles keyed by code to their ids.
                var art = ctx.Artikli.Where(a => a.artikal.StartsWith("T15-A")).ToDictionary(a => a.artikal, a => a.artID);
                int pd = ctx.PrijemiIsporukeDob.Single(d => d.brojIsporukeDob == "ISP-T15").priDobID;
                // The station counts, so it gets every article; its tasks and put-aways name theirs.
                Assert.Equal(ctx.Artikli.Count(), ctx.MSWW_P_ZP_PribaviArtikle(stn, true).Count());
                Assert.Equal("KOM-T15", ctx.MSWW_P_ZP_PribaviArtikle(stn, true).Single(a => a.artID == art["T15-A1"]).sifraBJM);
                // The station's order tasks name A1 and A2, and the delivery's put-away names A1
                // and A3.
                Assert.Equal(new[] { art["T15-A1"], art["T15-A2"] }, Kolona<int>(Citaj("MSWW_P_ZP_PribaviArtikleZaPorudzbine", null, null, new SqlParameter("stnID", stn)), "artID").Where(art.ContainsValue));
                Assert.Equal(new[] { art["T15-A1"], art["T15-A3"] }, ctx.MSWW_P_ZP_PribaviArtikleZaUlaganja(stn, pd, false).Select(a => a.artID1).Where(art.ContainsValue));
                // The order barcodes cover the same articles as the order tasks, A1 and A2.
                Assert.Equal(new[] { art["T15-A1"], art["T15-A2"] }, Kolona<int>(Citaj("MSWW_P_ZP_PribaviBarkodovePorudzbina", null, null, new SqlParameter("stnID", stn)), "artID").Where(art.ContainsValue));
                // A2's barcode row names the article in both id columns.
                Assert.Contains(ctx.MSWW_P_ZP_PribaviBarkodove(stn, true).ToList(), b => b.barkod == "860015T15-A2" && b.artID == art["T15-A2"] && b.artID1 == b.artID);
                // Starting versions for articles and barcodes, compared after the change below.
                SQLRowVersion artV = ctx.MSWW_P_ZP_PribaviArtikleVerziju(stn, true).Single(), barV = ctx.MSWW_P_ZP_PribaviBarkodoveVerziju(stn, true).Single();

                // A changed article and a new barcode raise the versions the terminal compares.
                ctx.Artikli.Find(art["T15-A3"]).opis = "Podloška T15 nova";
                // The unit comes from the article's base unit; .Value throws if it has none.
                ctx.BarKodovi.Add(new BarKodovi { barkod = "860015T15-A3-2", artID = art["T15-A3"], jmID = ctx.Artikli.Find(art["T15-A3"]).bjmID.Value });
                ctx.SaveChanges();
                Assert.True((SQLRowVersion)ctx.MSWW_P_ZP_PribaviArtikleVerziju(stn, true).Single() > artV);
                Assert.True((SQLRowVersion)ctx.MSWW_P_ZP_PribaviBarkodoveVerziju(stn, true).Single() > barV);
                // The delivery's barcodes now include the new A3 barcode.
                Assert.Equal(new[] { "860015T15-A1", "860015T15-A3", "860015T15-A3-2" }, ctx.MSWW_P_ZP_PribaviBarkodovePrijema(pd).Select(b => b.barkod));
            }
        }
    }
}
