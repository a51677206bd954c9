/*
 * Polls the database on the base class's interval for changes to four entity kinds: popisi, popisi
 * stanice, popisi linije and stanice. It raises gotChanges with the IDs of changed rows. For each
 * polled kind it keeps a row-version maximum and a line count. A poll reads the new maxima first,
 * then asks a stored procedure for IDs against the previous threshold, and also flags the kind
 * when its line count differs. The new thresholds stay only when handlers accept the changes or
 * nobody listens; otherwise the old ones are restored and the same changes come up again.
 * startPolling loads the first thresholds before the base polling starts.
 */
using SolviTec.DataFactories;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace SolviTec.Popis
{
    /// <summary>
    /// Passes the change flags, changed IDs and this poll's line counts to handlers.
    /// ChangesProcessed starts as true. A handler that sets it to false makes runPolls keep the old
    /// thresholds, so the next poll reports these changes again.
    /// </summary>
    public class PopisChangeArgs : EventArgs
    {
        private bool changesOk = true;

        public PopisChangePoller.CHANGED_ENTITY changeFlags { get; set; }
        public Int32[] popIDs { get; set; }
        public Int32[] stnIDs { get; set; }
        public Int32[] popaIDs { get; set; }
        public PopisChangePoller.PopStanID[] popstIDs { get; set; }
        /// <summary>
        /// Line counts read in this poll. For any entity not polled they are 0, because runPolls
        /// passes its initial locals.
        /// </summary>
        public int? Plinecount { get; set; }
        public int? PSlinecount { get; set; }
        public int? PLlinecount { get; set; }
        public int? STlinecount { get; set; }
        public bool ChangesProcessed
        {
            get { return changesOk; }
            set { changesOk = value; }
        }
    }

    public class PopisChangePoller : DataChangePoller
    {
        public event EventHandler<PopisChangeArgs> gotChanges;

        /// <summary>
        /// Bit flags combined with |= in runPolls, so one poll can report several kinds at once.
        /// For example, popisi | stanice = 0x09. A value above 0 means at least one kind changed.
        /// </summary>
        [Flags]
        public enum CHANGED_ENTITY : byte
        {
            none = 0x00,
            popisi = 0x01,
            popisistanice = 0x02,
            popisilinije = 0x04,
            stanice = 0x08
        }

        /// <summary>
        /// Cleared at the start of every runPolls and again when a poll fails, so it describes only
        /// the latest poll.
        /// </summary>
        public CHANGED_ENTITY changeFlags = CHANGED_ENTITY.none;

        /// <summary>
        /// One factory shared by every query here. It is created lazily and replaced by
        /// reloadKonfak, and disposed in Dispose.
        /// </summary>
        private MSWSQLConnectionFactory konfak;

        /// <summary>
        /// Only kinds whose switch is true are read in updateMaxVersions, queried in runPolls and
        /// compared against stored counts.
        /// </summary>
        public bool pollPopisi { get; set; }
        public bool pollPopisiStanice { get; set; }
        public bool pollLinijePopisa { get; set; }
        public bool pollStanice { get; set; }

        /// <summary>
        /// Results of the last poll. A kind that was not polled keeps whatever array it held
        /// before, possibly null.
        /// </summary>
        public Int32[] popIDs { get; set; }
        public Int32[] stnIDs { get; set; }
        public Int32[] popaIDs { get; set; }
        public PopStanID[] popstIDs { get; set; }

        /// <summary>
        /// Row-version maxima stored by updateMaxVersions. runPolls passes them to the change
        /// procedures as vthreshold.
        /// </summary>
        byte[] Pversion { get; set; }
        byte[] PSversion { get; set; }
        byte[] PLversion { get; set; }
        byte[] STversion { get; set; }

        /// <summary>
        /// Line counts kept alongside the versions. In a poll, a count that differs from the stored
        /// one sets the kind's flag even when no IDs come back.
        /// </summary>
        int? Plinecount { get; set; }
        int? PSlinecount { get; set; }
        int? PLlinecount { get; set; }
        int? STlinecount { get; set; }

        public PopisChangePoller(Boolean pollpopisi, Boolean pollpopisistanice, Boolean polllinijepopisa, Boolean pollstanice, int interval) : base(interval)
        {
            pollPopisi = pollpopisi;
            pollPopisiStanice = pollpopisistanice;
            pollLinijePopisa = polllinijepopisa;
            pollStanice = pollstanice;
            Interval = interval;
        }

        /// <summary>
        /// Creates the factory on first use. Afterwards it replaces the factory, and resets
        /// cycle_count, only once cycle_count (kept by the base class) exceeds maxcycles. It is
        /// called before every connection is created.
        /// </summary>
        private void reloadKonfak()
        {
            if (konfak == null)
            {
                konfak = new MSWSQLConnectionFactory();
            }
            else
            {
                if (cycle_count > maxcycles)
                {
                    cycle_count = 0;
                    konfak.Dispose();
                    konfak = new MSWSQLConnectionFactory();
                }
            }
        }

        /// <summary>
        /// Reads the thresholds before the base polling begins, so the first poll compares against
        /// the state at start rather than against null thresholds. A database error here throws,
        /// and base.startPolling is then not reached.
        /// </summary>
        public override void startPolling()
        {
            updateMaxVersions();
            base.startPolling();
        }

        /// <summary>
        /// A single call of SELVARO_P_S_PopPopsPoplStn_getMaxV returns each kind's current maximum
        /// version and line count through output parameters. Only polled kinds overwrite their
        /// stored values. Any failure is rethrown wrapped with a Serbian message, with the cause as
        /// the inner exception.
        /// </summary>
        public void updateMaxVersions()
        {
            try
            {
                reloadKonfak();
                using (SqlConnection cn = konfak.createConnection())
                {
                    cn.Open();
                    using (SqlCommand cmdisi = new SqlCommand())
                    {
                        cmdisi.CommandText = "SELVARO_P_S_PopPopsPoplStn_getMaxV";
                        cmdisi.CommandType = CommandType.StoredProcedure;
                        cmdisi.Connection = cn;
                        cmdisi.CommandTimeout = Preferences.SQLCommandTimeout;

                        // Parameters are matched by name: the four poll switches go in, and four
                        // timestamp versions and four int line counts come back out.
                        SqlParameter prpopi = new SqlParameter("pollPopisi", pollPopisi);
                        SqlParameter prpopsti = new SqlParameter("pollPopisiStanice", pollPopisiStanice);
                        SqlParameter prpolipop = new SqlParameter("pollLinijePopisa", pollLinijePopisa);
                        SqlParameter prstn = new SqlParameter("pollStanice", pollStanice);

                        SqlParameter prout_vpopi = new SqlParameter("vPopisi", SqlDbType.Timestamp);
                        SqlParameter prout_vpopsti = new SqlParameter("vPopisiStanice", SqlDbType.Timestamp);
                        SqlParameter prout_vpolipop = new SqlParameter("vLinijePopisa", SqlDbType.Timestamp);
                        SqlParameter prout_vstn = new SqlParameter("vStanice", SqlDbType.Timestamp);

                        SqlParameter prout_lcpopi = new SqlParameter("lcPopisi", SqlDbType.Int);
                        SqlParameter prout_lcpopsti = new SqlParameter("lcPopisiStanice", SqlDbType.Int);
                        SqlParameter prout_lcpolip = new SqlParameter("lcLinijePopisa", SqlDbType.Int);
                        SqlParameter prout_lcstn = new SqlParameter("lcStanice", SqlDbType.Int);

                        prout_vpopi.Direction = ParameterDirection.Output;
                        prout_vpopsti.Direction = ParameterDirection.Output;
                        prout_vpolipop.Direction = ParameterDirection.Output;
                        prout_vstn.Direction = ParameterDirection.Output;

                        prout_lcpopi.Direction = ParameterDirection.Output;
                        prout_lcpopsti.Direction = ParameterDirection.Output;
                        prout_lcpolip.Direction = ParameterDirection.Output;
                        prout_lcstn.Direction = ParameterDirection.Output;

                        cmdisi.Parameters.AddRange(new SqlParameter[] { prpopi, prpopsti, prpolipop, prstn, prout_vpopi, prout_vpopsti, prout_vpolipop, prout_vstn, prout_lcpopi, prout_lcpopsti, prout_lcpolip, prout_lcstn});
                        cmdisi.ExecuteNonQuery();
                        // For a polled kind the outputs are cast directly. A DBNull output makes
                        // the cast throw, which ends in the wrapped exception below.
                        if (pollPopisi)
                        {
                            Pversion = (byte[])prout_vpopi.Value;
                            Plinecount = (int)prout_lcpopi.Value;
                        }
                        if (pollPopisiStanice)
                        {
                            PSversion = (byte[])prout_vpopsti.Value;
                            PSlinecount = (int)prout_lcpopsti.Value;
                        }
                        if (pollLinijePopisa)
                        {
                            PLversion = (byte[])prout_vpolipop.Value;
                            PLlinecount = (int)prout_lcpolip.Value;
                        }
                        if (pollStanice)
                        {
                            STversion = (byte[])prout_vstn.Value;
                            STlinecount = (int)prout_lcstn.Value;
                        }
                    }
                    cn.Close();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Došlo je do greške prilikom provere max verzija dokumenata. \n\r" + ex.Message, ex);
            }
        }

        /// <summary>
        /// Runs the named procedure with vthreshold and reads two result sets. The first column of
        /// each row in the first set becomes an Int32 ID, and one value from the second set becomes
        /// linecount. Returns null, not an empty array, when the first set has no rows; runPolls
        /// treats that as no changed IDs.
        /// </summary>
        protected Int32[] ucitajIDoveIzmenjenih(string procedura, byte[] pragVerzije, out int linecount)
        {
            Int32[] retVal = null;
            linecount = 0;
            try
            {
                reloadKonfak();
                using (SqlConnection cn = konfak.createConnection())
                {
                    cn.Open();
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.CommandText = procedura;
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Connection = cn;
                        cmd.CommandTimeout = Preferences.SQLCommandTimeout;
                        SqlParameter prin_vthreshold = new SqlParameter("vthreshold", pragVerzije);
                        cmd.Parameters.Add(prin_vthreshold);

                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                List<Int32> tmpIDs = new List<int>();
                                while (reader.Read())
                                {
                                    // Convert.ToInt32 accepts any numeric column type that fits in
                                    // an Int32.
                                    tmpIDs.Add(Convert.ToInt32(reader.GetValue(0)));
                                }
                                retVal = tmpIDs.ToArray();
                                tmpIDs.Clear();
                            }
                            // If there is no second result set, linecount stays 0. A NULL value in
                            // that set also gives 0.
                            if (reader.NextResult())
                            {
                                reader.Read();
                                linecount = reader.IsDBNull(0) ? 0 : reader.GetInt32(0);
                            }
                            reader.Close();
                        }
                    }
                    cn.Close();
                }
            }
            catch (Exception ex)
            {
                retVal = null;
                // The message names the procedure, and the original exception is kept as the inner
                // one. The out linecount stays at 0.
                throw new Exception("Došlo je do greške prilikom izvršavanja procedure '" +  procedura + "' u cilju pribavljanja ID-ova izmenjenih redova. \n\r" + ex.Message, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Same two-result-set pattern as ucitajIDoveIzmenjenih, but for popis-station pairs from
        /// SELVARO_P_S_GetChanged_PopisiStanice. Each row yields a popis ID and a station ID.
        /// Returns null when no rows come back.
        /// </summary>
        protected PopStanID[] ucitajIDoveIzmenjPS(byte[] pragVerzije, out int linecount)
        {
            PopStanID[] retVal = null;
            linecount = 0;
            try
            {
                reloadKonfak();
                using (SqlConnection cn = konfak.createConnection())
                {
                    cn.Open();
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.CommandText = "SELVARO_P_S_GetChanged_PopisiStanice";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Connection = cn;
                        cmd.CommandTimeout = Preferences.SQLCommandTimeout;
                        SqlParameter prin_vthreshold = new SqlParameter("vthreshold", pragVerzije);
                        cmd.Parameters.Add(prin_vthreshold);

                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                List<PopStanID> tmpIDs = new List<PopStanID>();
                                while (reader.Read())
                                {
                                    // GetInt32 and GetInt16 need column 0 to be int and column 1
                                    // to be smallint; other column types make the read throw.
                                    tmpIDs.Add(new PopStanID() { popID = reader.GetInt32(0), stnID = reader.GetInt16(1) });
                                }
                                retVal = tmpIDs.ToArray();
                                tmpIDs.Clear();
                            }
                            if (reader.NextResult())
                            {
                                reader.Read();
                                linecount = reader.IsDBNull(0) ? 0 : reader.GetInt32(0);
                            }
                            reader.Close();
                        }
                    }
                    cn.Close();
                }
            }
            catch (Exception ex)
            {
                retVal = null;
                throw new Exception("Došlo je do greške prilikom izvršavanja procedure 'SELVARO_P_S_GetChanged_PopisiStanice' u cilju pribavljanja ID-ova izmenjenih redova. \n\r" + ex.Message, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Each poll saves the current thresholds, refreshes the maxima, queries every polled kind
        /// against the saved thresholds and raises the event when any flag is set. The finally
        /// block then decides whether the refreshed thresholds stay.
        /// </summary>
        protected override void runPolls()
        {
            changeFlags = CHANGED_ENTITY.none ;
            // These stay 0 for kinds that are not polled, and that 0 is what the event args carry
            // for them.
            int lcPopisi = 0, lcPopisiStanice = 0, lcLinijePopisa = 0, lcStanice = 0;
            // The queries take the thresholds of the last poll; the new ones are read before the queries, so a row
            // changed while the poll runs is reported next poll. The old ones return unless the changes are accepted.
            byte[] pv = Pversion, psv = PSversion, plv = PLversion, stv = STversion;
            // Line counts are saved and restored together with the versions, so a rejected poll
            // also re-raises a count difference.
            int? plc = Plinecount, pslc = PSlinecount, pllc = PLlinecount, stlc = STlinecount;
            bool prihvaceno = false;
            base.runPolls();
            try
            {
                // With no kind polled, nothing is queried and no event is raised.
                if (pollPopisi || pollPopisiStanice || pollLinijePopisa || pollStanice)
                {
                    updateMaxVersions();
                    reloadKonfak();
                    using (SqlConnection cn = konfak.createConnection())
                    {
                        if (pollPopisi)
                        {
                            popIDs = ucitajIDoveIzmenjenih("SELVARO_P_S_GetChanged_Popisi", pv, out lcPopisi);
                            // A count change alone is enough. For example, no IDs with a count of
                            // 120 against a stored 121 still sets popisi. When the stored count is
                            // null, the comparison is always unequal, so the flag is set.
                            if (popIDs != null || lcPopisi != plc) changeFlags |= CHANGED_ENTITY.popisi;
                        }
                        if (pollPopisiStanice)
                        {
                            popstIDs = ucitajIDoveIzmenjPS(psv, out lcPopisiStanice);
                            if (popstIDs != null || lcPopisiStanice != pslc) changeFlags |= CHANGED_ENTITY.popisistanice;
                        }
                        if (pollLinijePopisa)
                        {
                            popaIDs = ucitajIDoveIzmenjenih("SELVARO_P_S_GetChanged_PopisiLinijeZadaci", plv, out lcLinijePopisa);
                            if (popaIDs != null || pllc != lcLinijePopisa) changeFlags |= CHANGED_ENTITY.popisilinije;
                        }
                        if (pollStanice)
                        {
                            stnIDs = ucitajIDoveIzmenjenih("SELVARO_P_S_GetChanged_Stanice", stv, out lcStanice);
                            if (stnIDs != null || stlc != lcStanice) changeFlags |= CHANGED_ENTITY.stanice;
                        }
                    }
                    // When no flag is set, no event is raised and prihvaceno stays false. The
                    // finally block then puts the previous thresholds and counts back.
                    if (changeFlags > 0)
                    {
                        // The arrays come from the properties. For a kind not polled this time,
                        // they hold values left over from an earlier poll. The line counts are the
                        // ones read in this poll.
                        prihvaceno = OnGotChanges(new PopisChangeArgs() { changeFlags = changeFlags, popIDs = popIDs, popaIDs = popaIDs, stnIDs = stnIDs, popstIDs = popstIDs, Plinecount = lcPopisi, PLlinecount = lcLinijePopisa, PSlinecount = lcPopisiStanice, STlinecount = lcStanice });
                    }
                }
            }
            catch(Exception ex)
            {
                // The flags are cleared before rethrowing. Since prihvaceno is still false, the
                // finally block restores the old thresholds, and the next poll retries from them.
                changeFlags = CHANGED_ENTITY.none;
                throw ex;
            }
            finally
            {
                // This also runs on the error path, so a failed poll never advances the
                // thresholds.
                if (!prihvaceno)
                {
                    Pversion = pv; PSversion = psv; PLversion = plv; STversion = stv;
                    Plinecount = plc; PSlinecount = pslc; PLlinecount = pllc; STlinecount = stlc;
                }
            }
        }

        /// <summary>
        /// Thresholds advance only after handlers accept the changes, or at once when nobody
        /// listens: true keeps the maxima that runPolls read before its queries.
        /// </summary>
        private bool OnGotChanges(PopisChangeArgs eargs)
        {
            // Copied to a local so a handler removed on another thread between the null check and
            // the call cannot cause a call on null.
            EventHandler<PopisChangeArgs> handler = gotChanges;
            if (handler != null)
            {
                handler(this, eargs);
                // All handlers share one args object, so the ChangesProcessed value left after the
                // last handler has run decides the result.
                return eargs.ChangesProcessed;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// One changed popis-station row. Both fields are nullable, but ucitajIDoveIzmenjPS fills
        /// both of them.
        /// </summary>
        public struct PopStanID
        {
            public int? popID;
            public short? stnID;
        }

        /// <summary>
        /// The base is disposed first, then the connection factory, if one was ever created.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (konfak != null) konfak.Dispose();
        }
    }
}
