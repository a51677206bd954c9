using SolviTec.DataFactories;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace SolviTec.Zadaci
{
    /// <summary>
    /// verzija za proveru izmena u zadim verzijama
    /// </summary>
    public class ZadaciChangePoller : DataChangePoller
    {
        /// <summary>
        /// moguće oznake za stavke koje su izmenjene od poslednje proverebr
        /// </summary>
        [Flags]
        public enum CHANGED_ENTITY : byte
        {
            none = 0,
            porudzbine = 1,
            hederi = 2,
            linije = 4,
            zadaci = 8
        }

        public ZadaciChangePoller.CHANGED_ENTITY changeFlags = ZadaciChangePoller.CHANGED_ENTITY.none;

        public bool pollPorudzbine { get; set; }
        public bool pollLinijePorudzbina { get; set; }
        public bool pollLinijeZadataka { get; set; }

        private MSWSQLConnectionFactory konfak = null;

        /// <summary>
        /// lista porudžbina koje su promenjene od kada su razmenjeni
        /// korisnici je smeju promeniti samo kada postoji više korisnika koji je vide u isto vreme
        /// </summary>
        public int[] pIDs { get; set; }
        public int[] hpIDs { get; set; }
        /// <summary>
        /// lista razmena koje su se promenile, korisnici je mogu i menjati
        /// </summary>
        public int[] paIDs { get; set; }
        /// <summary>
        /// lista porudžbina sa zadacima, korisnici je ne mogu menjati
        /// </summary>
        public int[] zpaIDs { get; set; }

        /// <summary>
        /// maksimalna verzija tabele porudzbine
        /// </summary>
        private byte[] Pversion { get; set; }

        /// <summary>
        /// maksimalna verzija tabele porudzbine hederi
        /// </summary>
        private byte[] PHversion { get; set; }

        /// <summary>
        /// maksimalna verzija razmene
        /// </summary>
        private byte[] PZversion { get; set; }

        /// <summary>
        /// maksimalna verzija porudžbina pravh linija, tj zadataka u okviru datih porudžbina
        /// </summary>
        private byte[] PLversion { get; set; }

        /// <summary>
        /// broj stavki sa maksimalnom verzijom tabele porudzbine
        /// </summary>
        private int? Plinecount { get; set; }

        /// <summary>
        /// broj stavki sa maksimalnom verzijom tabele porudzbine hederi
        /// </summary>
        private int? PHlinecount { get; set; }

        /// <summary>
        /// broj stavki sa maksimalnom verzijom tabele razmene
        /// </summary>
        private int? PZlinecount { get; set; }

        /// <summary>
        /// broj stavki sa maksimalnom verzijom tabele zadataka
        /// </summary>
        private int? PLlinecount { get; set; }

        /// <summary>
        /// konstruiše objektat za regularnu proveru promene stavki i eventualno preuzimanje ID-ova.
        /// </summary>
        /// <param name="pollporudzbine">da li da se radi provera promene porudžbina</param>
        /// <param name="polllinijeporudzbina">da li da se radi provera promene porudžbinskih linija</param>
        /// <param name="polllinijezadataka">da li da se radi provera promene porudžbinskih linija koje sadrže zadatke</param>
        /// <param name="interval">period u milisekundama u kojem se radi provera</param>
        public ZadaciChangePoller(bool pollporudzbine, bool polllinijeporudzbina, bool polllinijezadataka, int interval) : base(interval)
        {
            pollLinijePorudzbina = polllinijeporudzbina;
            pollPorudzbine = pollporudzbine;
            pollLinijeZadataka = polllinijezadataka;
            this.Interval = interval;
        }

        private void reloadKonfak()
        {
            if (konfak == null)
            {
                konfak = new MSWSQLConnectionFactory();
            }
            else
            {
                // After more than 100 cycles the connection factory is disposed and rebuilt, and
                // the counter restarts at 0.
                if (this.cycle_count > maxcycles)
                {
                    cycle_count = 0;
                    konfak.Dispose();
                    konfak = new MSWSQLConnectionFactory();
                }
            }
        }

        /// <summary>
        /// pokretanje provere promena u bazi podataka
        /// </summary>
        public override void startPolling()
        {
            // Baselines are read before polling starts, so the first cycle compares against the
            // state at start. If this throws, base polling is never started.
            updateMaxVersions();
            base.startPolling();
        }

        /// <summary>
        /// pribavlja informacije o broju stavki i maksimalnim verzijama tabele zadataka i svih relevantnih tabela ulaganja
        /// </summary>
        public void updateMaxVersions()
        {

            try
            {
                reloadKonfak();
                using (SqlConnection konekcija = konfak.createConnection())
                {
                    konekcija.Open();

                    using (SqlCommand komanda = new SqlCommand())
                    {
                        komanda.CommandText = "SELVARO_P_S_PorHedLinZad_getMaxV";
                        komanda.CommandType = CommandType.StoredProcedure;
                        komanda.Connection = konekcija;
                        komanda.CommandTimeout = Preferences.SQLCommandTimeout;

                        SqlParameter inparamPollPorudzbine = new SqlParameter("pollPorudzbine", pollPorudzbine);
                        // Headers have no switch of their own and are polled whenever orders are.
                        SqlParameter inparamPollHederi = new SqlParameter("pollHederi", pollPorudzbine);
                        SqlParameter inparamPollRazmena = new SqlParameter("pollRazmena", pollLinijePorudzbina);
                        SqlParameter inparamPollZadaciLinije = new SqlParameter("pollZadaciLinije", pollLinijeZadataka);

                        SqlParameter outparamPorudzbine = new SqlParameter("vPorudzbine", SqlDbType.Timestamp); outparamPorudzbine.Direction = ParameterDirection.Output;
                        SqlParameter outparamHederi = new SqlParameter("vHederi", SqlDbType.Timestamp); outparamHederi.Direction = ParameterDirection.Output;
                        SqlParameter outparamRazmena = new SqlParameter("vRazmena", SqlDbType.Timestamp); outparamRazmena.Direction = ParameterDirection.Output;
                        SqlParameter outparamZadaciLinije = new SqlParameter("vZadaciLinije", SqlDbType.Timestamp); outparamZadaciLinije.Direction = ParameterDirection.Output;
                        SqlParameter outparamCountPorudzbine = new SqlParameter("lcPorudzbine", SqlDbType.Int); outparamCountPorudzbine.Direction = ParameterDirection.Output;
                        SqlParameter outparamCountHederi = new SqlParameter("lcHederi", SqlDbType.Int); outparamCountHederi.Direction = ParameterDirection.Output;
                        SqlParameter outparamCountRazmena = new SqlParameter("lcRazmena", SqlDbType.Int); outparamCountRazmena.Direction = ParameterDirection.Output;
                        SqlParameter outparamCountZadaciLinije = new SqlParameter("lcZadaciLinije", SqlDbType.Int); outparamCountZadaciLinije.Direction = ParameterDirection.Output;

                        komanda.Parameters.AddRange(new SqlParameter[]{ inparamPollPorudzbine, inparamPollHederi, inparamPollRazmena, inparamPollZadaciLinije,
                                                                        outparamPorudzbine, outparamHederi, outparamRazmena, outparamZadaciLinije, 
                                                                        outparamCountPorudzbine, outparamCountHederi,outparamCountRazmena, outparamCountZadaciLinije});

                        // Output parameters hold values only after the procedure has run.
                        komanda.ExecuteNonQuery();

                        // Only enabled tables get new baselines. Disabled ones keep their previous
                        // values, which are null until first loaded.
                        if (pollPorudzbine)
                        {
                            PHversion = (byte[])outparamHederi.Value;
                            Pversion = (byte[])outparamPorudzbine.Value;
                            PHlinecount = (Int32)outparamCountHederi.Value;
                            Plinecount = (Int32)outparamCountPorudzbine.Value;
                        }
                        // PLversion holds the exchange baseline and PZversion the task-line
                        // baseline. runPolls reads them the same way, so the pairs must stay
                        // matched.
                        if (pollLinijePorudzbina)
                        {
                            PLversion = (byte[])outparamRazmena.Value;
                            PLlinecount = (Int32)outparamCountRazmena.Value;
                        }
                        if (pollLinijeZadataka)
                        {
                            PZversion = (byte[])outparamZadaciLinije.Value;
                            PZlinecount = (Int32)outparamCountZadaciLinije.Value;
                        }
                    }
                    konekcija.Close();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Došlo je do greške prilikom provere max verzija porudžbina. \n\r" + ex.Message, ex);
            }
        }

        /// <summary>
        /// pribavlja listu identifikatora stavki čije su verzije različite od prosleđene informacije o verziji
        /// </summary>
        /// <param name="procedura">procedura koja prelgeda potrebne redove tabele čiji ID-ovi se pribavljaju</param>
        /// <param name="pragVerzije">minimalna verzija koja se propušta kao argument u pomenutu proceduru</param>
        /// <param name="linecount">broj redova koji je prosledila procedura i koji ih je identifikovao kao promenjene</param>
        /// <returns>lista ID-ova stavki koje odgovaraju datom kriterijumu, null ako nema promena</returns>
        protected int[] ucitajIDoveIzmenjenih(String procedura, byte[] pragVerzije, out int linecount)
        {
            int[] novi_ids = null;
            linecount = 0;

            try
            {
                reloadKonfak();
                using (SqlConnection konekcija = konfak.createConnection())
                {
                    konekcija.Open();

                    using (SqlCommand komanda = new SqlCommand())
                    {
                        komanda.CommandText = procedura;
                        komanda.CommandType = CommandType.StoredProcedure;
                        komanda.Connection = konekcija;
                        komanda.CommandTimeout = Preferences.SQLCommandTimeout;

                        SqlParameter inparamThreshold = new SqlParameter("vthreshold", pragVerzije);
                        komanda.Parameters.Add(inparamThreshold);

                        using (SqlDataReader rdr = komanda.ExecuteReader())
                        {

                            // An empty first result set leaves the return value null, not an empty
                            // array. Callers test for null.
                            if (rdr.HasRows)
                            {
                                List<int> tmpIDs = new List<int>();

                                while (rdr.Read())
                                {
                                    tmpIDs.Add(rdr.GetInt32(0));
                                }

                                novi_ids = tmpIDs.ToArray();
                                tmpIDs.Clear();
                            }
                            // The second result set holds a single count. NULL becomes 0, and if
                            // the set is missing the count stays 0.
                            if (rdr.NextResult())
                            {
                                rdr.Read();
                                linecount = rdr.IsDBNull(0) ? 0 : rdr.GetInt32(0);
                            }

                            rdr.Close();
                        }
                    }

                    konekcija.Close();
                }
            }
            catch (Exception ex)
            {
                novi_ids = null;
                // The procedure name goes into the message so the failing query can be identified.
                throw new Exception("Došlo je do greške prilikom izvršavanja procedure '" + procedura + "' u cilju pribavljanja ID-ova izmenjenih redova. \n\r" + ex.Message, ex);
            }
            return novi_ids;
        }

        protected override void runPolls()
        {
            // Cleared each cycle so listeners see only what changed since the previous one.
            this.changeFlags = CHANGED_ENTITY.none;

            int porcount = 0;
            int herCount = 0;
            int linRazCount = 0;
            int linZadCount = 0;
            // The queries take the thresholds of the last poll; the new ones are read before the queries, so a row
            // changed while the poll runs is reported next poll. The old ones return unless the changes are accepted.
            byte[] pv = Pversion, phv = PHversion, plv = PLversion, pzv = PZversion;
            int? plc = Plinecount, phlc = PHlinecount, pllc = PLlinecount, pzlc = PZlinecount;
            bool prihvaceno = false;

            base.runPolls();

            try
            {
                if (pollLinijePorudzbina || pollLinijeZadataka || pollPorudzbine)
                {
                    updateMaxVersions();
                    reloadKonfak();
                    using (SqlConnection konekcija = konfak.createConnection())
                    {
                        if (pollPorudzbine)
                        {
                            pIDs = ucitajIDoveIzmenjenih("SELVARO_P_S_GetChanged_Porudzbine", pv, out porcount);
                            hpIDs = ucitajIDoveIzmenjenih("SELVARO_P_S_GetChanged_PorudzbineHederi", phv, out herCount);

                            // A table is flagged when IDs came back or when its row count differs
                            // from the stored one. The count check catches changes that return no
                            // newer rows. An int compared with a null int? is always unequal, so a
                            // table with no loaded baseline is flagged on every cycle.
                            if (pIDs != null || porcount != plc) changeFlags |= CHANGED_ENTITY.porudzbine;
                            if (hpIDs != null || herCount != phlc) changeFlags |= CHANGED_ENTITY.hederi;
                        }

                        if (pollLinijePorudzbina)
                        {
                            paIDs = ucitajIDoveIzmenjenih("SELVARO_P_S_GetChanged_PorudzbineRazmena", plv, out linRazCount);
                            if (paIDs != null || linRazCount != pllc) changeFlags |= CHANGED_ENTITY.linije;
                        }

                        if (pollLinijeZadataka)
                        {
                            zpaIDs = ucitajIDoveIzmenjenih("SELVARO_P_S_GetChanged_PorudzbineZadaci", pzv, out linZadCount);
                            if (zpaIDs != null || linZadCount != pzlc) changeFlags |= CHANGED_ENTITY.zadaci;
                        }
                    }
                    // Any set bit makes the byte value above zero. Disabled tables report a count
                    // of 0 in the args.
                    if (changeFlags > 0)
                    {
                        prihvaceno = OnGotChanges(new ZadaciChangeArgs()
                        {
                            changeFlags = this.changeFlags,
                            hpIDs = this.hpIDs,
                            paIDs = this.paIDs,
                            pIDs = this.pIDs,
                            zpaIDs = this.zpaIDs,

                            PHlinecount = herCount,
                            PLlinecount = linRazCount,
                            PZlinecount = linZadCount,
                            Plinecount = porcount
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed cycle reports no changes.
                this.changeFlags = CHANGED_ENTITY.none;
                throw ex;
            }
            finally
            {
                if (!prihvaceno)
                {
                    Pversion = pv; PHversion = phv; PLversion = plv; PZversion = pzv;
                    Plinecount = plc; PHlinecount = phlc; PLlinecount = pllc; PZlinecount = pzlc;
                }
            }

        }

        public event EventHandler<ZadaciChangeArgs> gotChanges;

        private bool OnGotChanges(ZadaciChangeArgs eargs)
        {
            // Copied to a local so an unsubscribe between the null test and the call cannot leave
            // a null delegate to invoke.
            EventHandler<ZadaciChangeArgs> eh = gotChanges;
            if (eh != null)
            {
                eh(this, eargs);
                // Baselines move forward, to the maxima runPolls read before its queries, only when
                // a listener leaves ChangesProcessed set. If it clears the flag, the old versions
                // stay and the same changes are reported again on the next cycle.
                return eargs.ChangesProcessed;
            }
            else
            {
                return true;
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            if (konfak != null) konfak.Dispose();
        }
    }
}
