/*
 * Polls the database at a fixed interval for changes in receipts, receipt headers, receipt-station
 * pairs, receipt task lines and stations, each enabled by its own flag. Each cycle first reads the
 * current maximum row version and line count per entity through updateMaxVersions. It then runs
 * one stored procedure per entity, with the previous cycle's version as threshold, to get the IDs
 * of changed rows and a current line count. Returned rows, or a count that differs from the stored
 * one, set a bit in changeFlags, and the IDs and counts are raised in gotChanges. The stored
 * baseline moves forward only when the listener accepts; otherwise runPolls puts the earlier
 * values back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using SolviTec.DataFactories;



namespace SolviTec.Ulaganje
{
    public class UlaganjeChangePoller : DataChangePoller
    {
        /// <summary>
        /// Connection factory shared by all queries. reloadKonfak creates it on first use and
        /// replaces it once cycle_count exceeds maxcycles, and Dispose disposes it.
        /// </summary>
        MSWSQLConnectionFactory konfak;
        /// <summary>
        /// pollPrijemi covers both receipts and their headers.
        /// </summary>
        public bool pollPrijemi { get; set; }
        public bool pollPrijemiStanice { get; set; }
        public bool pollLinijePrijema { get; set; }
        public bool pollStanice { get; set; }

        /// <summary>
        /// Results of the latest cycle, written by runPolls only for enabled entities. A disabled
        /// entity keeps whatever value it had, and that value is still copied into the event
        /// arguments.
        /// </summary>
        public string[] brojeviIspDob { get; set; }
        public int[] prIDs { get; set; }
        public int[] stnIDs { get; set; }
        public int[] praIDs { get; set; }
        public UlgStanID[] prstIDs { get; set; }
        
        /// <summary>
        /// Baseline per entity: the highest row version and line count read by updateMaxVersions. A
        /// version is null when the database returns DBNull, and runPolls restores the pre-cycle
        /// values when its changes are not accepted.
        /// </summary>
        private byte[] Pversion { get; set; }
        private byte[] PHversion { get; set; }
        private byte[] PSversion { get; set; }
        private byte[] PLversion { get; set; }
        private byte[] STversion { get; set; }
        private int? Plinecount { get; set; }
        private int? PHlinecount { get; set; }
        private int? PSlinecount { get; set; }
        private int? PLlinecount { get; set; }
        private int? STlinecount { get; set; }

        /// <summary>
        /// Distinct bits, so entities combine with |; e.g. changed receipts and task lines give
        /// 0x01 | 0x08 = 0x09. runPolls raises the event only when the result is above none.
        /// </summary>
        [Flags()]
        public enum CHANGED_ENTITY : byte
        {
            none = 0x0,
            prijemi = 0x1,
            prijemihederi = 0x2,
            prijemistanice = 0x04,
            prijemilinije = 0x08,
            stanice = 0x40,
        }
        public event EventHandler<UlaganjeChangeArgs> gotChanges;


        public CHANGED_ENTITY changeFlags = UlaganjeChangePoller.CHANGED_ENTITY.none;


        /// <summary>
        /// interval goes to the base constructor and is also assigned to Interval; no database work
        /// happens until startPolling.
        /// </summary>
        public UlaganjeChangePoller(bool pollprijemi, bool pollprijemistanice, bool polllinijeprijema, bool pollstanice, int interval)
            : base(interval)
        {
            pollPrijemi = pollprijemi;
            pollPrijemiStanice = pollprijemistanice;
            pollLinijePrijema = polllinijeprijema;
            pollStanice = pollstanice;

            Interval = interval;
        }

        /// <summary>
        /// Creates the factory on the first call. Once cycle_count exceeds maxcycles, it zeroes the
        /// counter, disposes the old factory and creates a new one. Every query method calls this
        /// before taking a connection.
        /// </summary>
        private void reloadKonfak()
        {
            if (konfak == null) konfak = new MSWSQLConnectionFactory();
            else if (cycle_count > maxcycles)
            {
                cycle_count = 0;
                konfak.Dispose();
                konfak = new MSWSQLConnectionFactory();
            }
        }


        /// <summary>
        /// Reads the baseline before the base class starts polling, so the first cycle compares
        /// against the state at start rather than against an empty baseline.
        /// </summary>
        public override void startPolling()
        {
            updateMaxVersions();
            base.startPolling();
        }

        /// <summary>
        /// One call to the procedure returns all five maxima and line counts as output parameters.
        /// Only those of enabled entities are stored, so a disabled entity keeps its old baseline.
        /// Any failure is rethrown as a new Exception whose message appends the inner message, with
        /// the original kept as InnerException.
        /// </summary>
        public void updateMaxVersions()
        {
            try
            {
                reloadKonfak();

                using (SqlConnection con = konfak.createConnection())
                {
                    con.Open();

                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.CommandText = "SELVARO_P_S_PriPriSPrilStn_getMaxV";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Connection = con;

                        cmd.CommandTimeout = Preferences.SQLCommandTimeout;

                        SqlParameter pollPr = new SqlParameter("pollPrijemi", pollPrijemi);
                        SqlParameter pollPrSt = new SqlParameter("pollPrijemiStanice", pollPrijemiStanice);
                        SqlParameter pollPrLn = new SqlParameter("pollLinijePrijema", pollLinijePrijema);
                        SqlParameter pollStn = new SqlParameter("pollStanice", pollStanice);

                        SqlParameter P_version_out = new SqlParameter("vPrijemi", SqlDbType.VarBinary, 8);
                        SqlParameter PH_version_out = new SqlParameter("vPrijemiHederi", SqlDbType.VarBinary, 8);
                        SqlParameter PS_version_out = new SqlParameter("vPrijemiStanice", SqlDbType.VarBinary, 8);
                        SqlParameter PL_version_out = new SqlParameter("vLinijePrijema", SqlDbType.VarBinary, 8);
                        SqlParameter ST_version_out = new SqlParameter("vStanice", SqlDbType.VarBinary, 8);

                        SqlParameter P_linecount = new SqlParameter("lcPrijemi", SqlDbType.Int);
                        SqlParameter PH_linecount = new SqlParameter("lcPrijemiHederi", SqlDbType.Int);
                        SqlParameter PS_linecount = new SqlParameter("lcPrijemiStanice", SqlDbType.Int);
                        SqlParameter PL_linecount = new SqlParameter("lcLinijePrijema", SqlDbType.Int);
                        SqlParameter ST_linecount = new SqlParameter("lcStanice", SqlDbType.Int);

                        P_version_out.Direction = ParameterDirection.Output;
                        PH_version_out.Direction = ParameterDirection.Output;
                        PS_version_out.Direction = ParameterDirection.Output;
                        PL_version_out.Direction = ParameterDirection.Output;
                        ST_version_out.Direction = ParameterDirection.Output;

                        P_linecount.Direction = ParameterDirection.Output;
                        PH_linecount.Direction = ParameterDirection.Output;
                        PS_linecount.Direction = ParameterDirection.Output;
                        PL_linecount.Direction = ParameterDirection.Output;
                        ST_linecount.Direction = ParameterDirection.Output;

                        cmd.Parameters.AddRange(new SqlParameter[]{ pollPr, pollPrSt, pollPrLn, pollStn,
                        P_version_out, PH_version_out, PS_version_out, PL_version_out, ST_version_out,
                        P_linecount, PH_linecount, PS_linecount, PL_linecount, ST_linecount});


                        cmd.ExecuteNonQuery();

                        // Header maxima are stored under pollPrijemi because runPolls queries
                        // headers together with receipts.
                        if (pollPrijemi)
                        {
                            Pversion = P_version_out.Value != DBNull.Value ? (byte[])P_version_out.Value : null;
                            Plinecount = (int)P_linecount.Value;
                            
                            PHversion = PH_version_out.Value != DBNull.Value ? (byte[])PH_version_out.Value : null;
                            PHlinecount = (int)PH_linecount.Value;
                        }
                        if (pollPrijemiStanice)
                        {
                            PSversion = PS_version_out.Value != DBNull.Value ? (byte[])PS_version_out.Value : null;
                            PSlinecount = (int)PS_linecount.Value;
                        }
                        if (pollLinijePrijema)
                        {
                            PLversion = PL_version_out.Value != DBNull.Value ? (byte[])PL_version_out.Value : null;
                            PLlinecount = (int)PL_linecount.Value;
                        }
                        if (pollStanice)
                        {
                            STversion = ST_version_out.Value != DBNull.Value ? (byte[])ST_version_out.Value : null;
                            STlinecount = (int)ST_linecount.Value;
                        }
                    }
                    con.Close();
                }

            }
            catch(Exception ex){
                throw new Exception("Došlo je do greške prilikom provere max verzija ulaganja. \n\r" + ex.Message, ex);
            }
        }

        /// <summary>
        /// Runs the given procedure with the version threshold and reads column 0 of the first
        /// result set as IDs. It then reads one row of the second result set as the line count,
        /// which is 0 when that value is DBNull or the set is absent. Returns null, not an empty
        /// array, when the first set has no rows.
        /// </summary>
        protected int[] ucitajIDoveIzmenjenih(string procedura, Byte[] pragVerzije, out int linecount)
        {
            int[] output = null;
            linecount = 0;

            try
            {
                reloadKonfak();

                using (SqlConnection con = konfak.createConnection())
                {
                    con.Open();

                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.CommandText = procedura;
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Connection = con;

                        cmd.CommandTimeout = Preferences.SQLCommandTimeout;

                        SqlParameter threshold = new SqlParameter("vthreshold", pragVerzije);
                        cmd.Parameters.Add(threshold);

                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                List<int> eff = new List<int>();

                                while (reader.Read())
                                {
                                    // Convert.ToInt32 accepts any numeric column type, unlike the
                                    // GetInt32 calls in the other readers.
                                    eff.Add(Convert.ToInt32(reader.GetValue(0)));
                                }
                                output = eff.ToArray();
                                eff.Clear();
                            }
                            // runPolls compares this count with the stored baseline, so a changed
                            // count flags the entity even when no rows come back.
                            if (reader.NextResult())
                            {
                                reader.Read();
                                linecount = reader.IsDBNull(0) ? 0 : reader.GetInt32(0);
                            }

                            reader.Close();
                        }
                    }
                    con.Close();
                }
            }
            catch(Exception ex)
            {
                output = null;
                throw new Exception("Došlo je do greške prilikom izvršavanja procedure '" + procedura + "' u cilju pribavljanja ID-ova izmenjenih redova. \n\r" + ex.Message, ex);
            }
            return output;
        }

        /// <summary>
        /// Result of a receipt query: IDs in row order, and delivery numbers without duplicates.
        /// After runPolls merges header results into it, prIDs may hold the same ID twice.
        /// </summary>
        public class PrIdBr
        {
            public List<int> prIDs { get; set; }
            public HashSet<string> BrIspDob { get; set; }
            public PrIdBr()
            {
                BrIspDob = new HashSet<string>();
                prIDs = new List<int>();
            }
        }


        /// <summary>
        /// Same contract as ucitajIDoveIzmenjenih, but each row also carries a supplier delivery
        /// number in column 1. The numbers are collected without duplicates; a receipt without one
        /// adds none. Returns null when there are no rows.
        /// </summary>
        protected PrIdBr ucitajIDoveIzmenjenihPrijema(string procedura, Byte[] pragVerzije, out int linecount)
        {
            PrIdBr output = null;

            linecount = 0;

            try
            {
                reloadKonfak();

                using (SqlConnection con = konfak.createConnection())
                {
                    con.Open();

                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.CommandText = procedura;
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Connection = con;

                        cmd.CommandTimeout = Preferences.SQLCommandTimeout;

                        SqlParameter threshold = new SqlParameter("vthreshold", pragVerzije);
                        cmd.Parameters.Add(threshold);

                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                output = new PrIdBr();

                                while (reader.Read())
                                {
                                    output.prIDs.Add(reader.GetInt32(0));
                                    
                                    string bij = reader.IsDBNull(1) ? null : reader.GetString(1);
                                    if (bij != null && !output.BrIspDob.Contains(bij)) output.BrIspDob.Add(bij);
                                }
                            }
                            if (reader.NextResult())
                            {
                                reader.Read();
                                linecount = reader.IsDBNull(0) ? 0 : reader.GetInt32(0);
                            }

                            reader.Close();
                        }
                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                output = null;
                throw new Exception("Došlo je do greške prilikom izvršavanja procedure '" + procedura + "' u cilju pribavljanja ID-ova izmenjenih redova. \n\r" + ex.Message, ex);
            }
            return output;
        }



        /// <summary>
        /// Key of one receipt-station row; ucitajIDoveIzmenjPS fills both fields from non-null
        /// columns.
        /// </summary>
        public struct UlgStanID
        {
            public int? prID;
            public short? stnID;
        }
        
        /// <summary>
        /// Follows the ucitajIDoveIzmenjenih pattern with a fixed procedure, but each row yields a
        /// pair: column 0 as int and column 1 as short. GetInt32 and GetInt16 throw if a column
        /// holds DBNull or another type.
        /// </summary>
        protected UlgStanID[] ucitajIDoveIzmenjPS(Byte[] pragVerzije, out int linecount)
        {
            UlgStanID[] output = null;

            linecount = 0;

            try
            {
                reloadKonfak();

                using (SqlConnection con = konfak.createConnection())
                {
                    con.Open();

                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.CommandText = "SELVARO_P_S_GetChanged_PrijemiStanice";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Connection = con;

                        cmd.CommandTimeout = Preferences.SQLCommandTimeout;

                        SqlParameter threshold = new SqlParameter("vthreshold", pragVerzije);
                        cmd.Parameters.Add(threshold);

                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                List<UlgStanID> eff = new List<UlgStanID>();

                                while (reader.Read())
                                {
                                    eff.Add(new UlgStanID() { prID = reader.GetInt32(0), stnID = reader.GetInt16(1) });
                                }
                                output = eff.ToArray();
                                eff.Clear();
                            }
                            if (reader.NextResult())
                            {
                                reader.Read();
                                linecount = reader.IsDBNull(0) ? 0 : reader.GetInt32(0);
                            }

                            reader.Close();
                        }
                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                output = null;
                throw new Exception("Došlo je do greške prilikom izvršavanja procedure 'SELVARO_P_S_GetChanged_PrijemiStanice' u cilju pribavljanja ID-ova izmenjenih redova. \n\r" + ex.Message, ex);
            }
            return output;
        }


        /// <summary>
        /// Resets changeFlags and snapshots the baseline, then reads new maxima and queries each
        /// enabled entity against the snapshot. An entity is flagged when its query returns rows or
        /// its line count differs from the snapshot.
        /// </summary>
        protected override void runPolls()
        {
            changeFlags = UlaganjeChangePoller.CHANGED_ENTITY.none;
            int lcPrijemi = 0;
            int lcPrijemiHederi = 0;
            int lcPrijemiStanice = 0;
            int lcLinijePrijema = 0;
            int lcStanice = 0;
            // The queries take the thresholds of the last cycle; the new ones are read before the queries, so a
            // row changed while the cycle runs is reported next cycle. The old ones return unless the changes are
            // accepted.
            byte[] pv = Pversion, phv = PHversion, psv = PSversion, plv = PLversion, stv = STversion;
            int? plc = Plinecount, phlc = PHlinecount, pslc = PSlinecount, pllc = PLlinecount, stlc = STlinecount;
            bool prihvaceno = false;

            base.runPolls();

            try
            {
                // With no entity enabled, nothing is queried and no event is raised.
                if (pollPrijemi || pollPrijemiStanice || pollLinijePrijema || pollStanice)
                {
                    updateMaxVersions();
                    reloadKonfak();

                    using (SqlConnection con = konfak.createConnection())
                    {
                        PrIdBr chPri = null;
                        PrIdBr chPriHd = null;

                        if (pollPrijemi)
                        {
                            chPri = ucitajIDoveIzmenjenihPrijema("SELVARO_P_S_GetChanged_Prijemi", pv, out lcPrijemi);
                            // Example: stored count 120, this cycle 119 and no rows, so 119 != 120
                            // sets prijemi. A null stored count never equals the int read, so it
                            // also sets the flag.
                            if ((chPri != null && chPri.prIDs.Count > 0) || (lcPrijemi != plc)) changeFlags |= UlaganjeChangePoller.CHANGED_ENTITY.prijemi;

                            chPriHd = ucitajIDoveIzmenjenihPrijema("SELVARO_P_S_GetChanged_PrijemiHederi", phv, out lcPrijemiHederi);
                            if ((chPriHd != null && chPriHd.prIDs.Count > 0) || (lcPrijemiHederi != phlc))
                            {
                                changeFlags |= UlaganjeChangePoller.CHANGED_ENTITY.prijemihederi;

                                // When headers are flagged and there is no receipt result, the
                                // header result is used as is. Otherwise header IDs are appended,
                                // possibly repeating receipt IDs, and new delivery numbers are
                                // added. When headers are not flagged, chPriHd is not merged.
                                if (chPri == null) chPri = chPriHd;
                                else if (chPriHd != null)
                                {
                                    chPri.prIDs.AddRange(chPriHd.prIDs);

                                    foreach (string bij in chPriHd.BrIspDob)
                                        if (!chPri.BrIspDob.Contains(bij)) chPri.BrIspDob.Add(bij);
                                }
                            }

                            // When neither query returned rows, prIDs and brojeviIspDob are null, as
                            // the other entities' IDs are then.
                            prIDs = chPri?.prIDs.ToArray();
                            brojeviIspDob = chPri?.BrIspDob.ToArray();
                        }
                        if (pollPrijemiStanice)
                        {
                            // prstIDs is null when no pair changed, so a count difference alone
                            // flags the entity with null IDs.
                            prstIDs = ucitajIDoveIzmenjPS(psv, out lcPrijemiStanice);
                            if (prstIDs != null || lcPrijemiStanice != pslc) changeFlags |= UlaganjeChangePoller.CHANGED_ENTITY.prijemistanice;
                        }
                        if (pollLinijePrijema)
                        {
                            praIDs = ucitajIDoveIzmenjenih("SELVARO_P_S_GetChanged_PrijemiZadaciLinije", plv, out lcLinijePrijema);
                            if (praIDs != null || lcLinijePrijema != pllc) changeFlags |= UlaganjeChangePoller.CHANGED_ENTITY.prijemilinije;
                        }
                        if (pollStanice)
                        {
                            stnIDs = ucitajIDoveIzmenjenih("SELVARO_P_S_GetChanged_Stanice", stv, out lcStanice);
                            if (stnIDs != null || lcStanice != stlc) changeFlags |= UlaganjeChangePoller.CHANGED_ENTITY.stanice;
                        }
                    }

                    // The event carries this cycle's counts, not the stored baseline; prihvaceno
                    // changes only through the listener's answer.
                    if (changeFlags > 0) prihvaceno = OnGotChanges(new UlaganjeChangeArgs()
                    {
                        changeFlags = changeFlags,
                        prIDs = prIDs,
                        praIDs = praIDs,
                        stnIDs = stnIDs,
                        prstIDs = prstIDs,
                        brojeviIspDob = brojeviIspDob,

                        Plinecount = lcPrijemi,
                        PHlinecount = lcPrijemiHederi,
                        PLlinecount = lcLinijePrijema,
                        PSlinecount = lcPrijemiStanice,
                        STlinecount = lcStanice,
                    });
                }
            }
            catch (Exception ex)
            {
                // A failure clears the flags and rethrows. prihvaceno stays false, so finally
                // restores the snapshot and the next cycle uses the same thresholds.
                changeFlags = CHANGED_ENTITY.none;
                throw ex;
            }
            finally
            {
                // With no flag set, the event is not raised and the snapshot comes back as well,
                // so thresholds stay where they were until a cycle is accepted.
                if (!prihvaceno)
                {
                    Pversion = pv; PHversion = phv; PSversion = psv; PLversion = plv; STversion = stv;
                    Plinecount = plc; PHlinecount = phlc; PSlinecount = pslc; PLlinecount = pllc; STlinecount = stlc;
                }
            }
        }

        /// <summary>
        /// The baseline advances only when a listener sets ChangesProcessed, or always when there
        /// are no listeners: true keeps the maxima that runPolls read before its queries. If a
        /// listener leaves it false, the next cycle compares against the same baseline and reports
        /// the same changes again.
        /// </summary>
        bool OnGotChanges(UlaganjeChangeArgs eargs)
        {
            EventHandler<UlaganjeChangeArgs> handler = gotChanges;
            if (handler != null)
            {
                handler(this, eargs);
                return eargs.ChangesProcessed;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Disposes the base first, then the factory if one was created.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (konfak != null) konfak.Dispose();
        }

    }
}
