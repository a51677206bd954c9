/*
 * Tracks the baskets of the orders in pIDs. loadListe groups those orders' basket lines per kpID
 * into MojeKorpe and records the line count and highest PKversion as a snapshot. checkKorpeChanged
 * sends the ids to SELVARO_P_GetKorpeVersion as a table and compares the returned count and
 * version with that snapshot; conditionalDataUpdate reloads only on a difference. When pIDs is
 * null or empty, no method here opens a connection.
 */
using System;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data;
using SolviTec.DataFactories;
using System.Linq;


namespace SolviTec.KorpeTreking
{
    public partial class PorudzbineKorpeTreking : KorpeTreking
    {
        #region Properties
        /// <summary>
        /// This snapshot is set by loadListe, or by checkKorpeChanged(true), and is what later
        /// checks compare against. A null version with a count of 0 means nothing was recorded.
        /// </summary>
        private SQLRowVersion _PKversion = null;
        private int _PKLineCount = 0;
        private bool _linechanged = false;
        private bool _samoaktivne = false;

        /// <summary>
        /// This is set on each checkKorpeChanged that queries the database; the empty-pIDs branch
        /// leaves it as it was.
        /// </summary>
        public bool LineCountChanged { get { return _linechanged; } }
        /// <summary>
        /// Only getMyCount reads this flag; loadListe and checkKorpeChanged ignore it.
        /// </summary>
        public bool SamoAktivne
        {
            get { return _samoaktivne; }
            set { _samoaktivne = value; }
        }
        #endregion
        #region Public Methods
        public override void conditionalDataUpdate()
        {
            if (checkKorpeChanged())
                loadListe();
        }

        public override bool checkKorpeChanged()
        {
            // Passing false keeps the snapshot, so repeated checks keep reporting a change until
            // loadListe refreshes it.
            return checkKorpeChanged(false);
        }

        /// <summary>
        /// The line count is compared first and the version only when the counts are equal. For
        /// example, stored 5 and database 6 gives true with LineCountChanged true; stored 5 and
        /// database 5 with a new version gives true with LineCountChanged false. With resetChanges
        /// true the database values become the snapshot.
        /// </summary>
        public bool checkKorpeChanged(bool resetChanges)
        {
            bool res = false;

            SQLRowVersion Pversion = null;
            int PLCount = 0;
            if (_pIDs != null && _pIDs.Length > 0)
            {
                // The ids go to the procedure as a table-valued input parameter, one row per id.
                DataTable pIDsTable = createIntegerTable(_pIDs);

                using (MSWSQLConnectionFactory connFactory = new MSWSQLConnectionFactory())
                {
                    using (SqlConnection selvaroConn = connFactory.createConnection())
                    {
                        selvaroConn.Open();

                        using (SqlCommand cmd = new SqlCommand())
                        {
                            cmd.Connection = selvaroConn;
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.CommandText = "SELVARO_P_GetKorpeVersion";
                            SqlParameter PIDs = new SqlParameter("pIDs", pIDsTable);
                            SqlParameter PLineCount = new SqlParameter("PLineCount", SqlDbType.Int);
                            SqlParameter PKversion = new SqlParameter("PKversion", SqlDbType.Timestamp);

                            PIDs.Direction = ParameterDirection.Input;
                            PLineCount.Direction = ParameterDirection.Output;
                            PKversion.Direction = ParameterDirection.Output;

                            cmd.Parameters.Add(PIDs);
                            cmd.Parameters.Add(PLineCount);
                            cmd.Parameters.Add(PKversion);

                            cmd.ExecuteNonQuery();

                            // DBNull maps to 0 and null, the same values an empty snapshot holds.
                            PLCount = (PLineCount.Value != DBNull.Value) ? (int)(PLineCount.Value) : 0;
                            Pversion = (PKversion.Value != DBNull.Value) ? (SQLRowVersion)(byte[])(PKversion.Value) : null;

                            res = _PKLineCount != PLCount;
                            _linechanged = res;
                            if (!res)
                                res = _PKversion != Pversion;

                            if (resetChanges)
                            {
                                _PKversion = Pversion;
                                _PKLineCount = PLCount;
                            }
                        }
                    }
                }
            }
            else
            {
                // With no ids, the result is a change only if a version was recorded earlier.
                res = _PKversion != null;
                if (resetChanges)
                {
                    _PKversion = null;
                    _PKLineCount = 0;
                }
            }
            return res;
        }

        public override void loadListe()
        {
            if (_pIDs != null && _pIDs.Length > 0)
            {
                using (SELVAROEntities db = ModelFactory.getSELVAROModel())
                {
                    #region Definitions
                    var grpKorpe = from vw in db.SELVARO_VW_PorudzbineKorpeLinijeView
                                   where _pIDs.Contains(vw.pID)
                                   group vw by vw.kpID into grp
                                   select new KorpaListData()
                                   {
                                       kpID = (int)grp.Key,
                                       inKol = grp.Sum(i => i.uKorpi),
                                       inArt = grp.Where(i => i.uKorpi > 0).Select(i => i.artID).Distinct().Count(),
                                       PKversion = grp.Max(i => i.PKversion)
                                   };
                    var porucenoKorpe = from vw in db.SELVARO_VW_PorudzbineKorpeLinijeView
                                        where _pIDs.Contains(vw.pID)
                                        select vw;
                    #endregion
                    // When the grouping returns no rows the list is not cleared and keeps its
                    // previous baskets.
                    if (grpKorpe.Any())
                    {
                        _mojeKorpe.Clear();
                        foreach (var k in grpKorpe)
                        {
                            _mojeKorpe.Add(k);
                        }
                    }
                    // The count and the Max run as separate queries over the same lines; zero
                    // lines gives a null version.
                    _PKLineCount = porucenoKorpe.Count();
                    if (_PKLineCount > 0)
                        _PKversion = (SQLRowVersion)porucenoKorpe.Max(i => i.PKversion);
                    else
                        _PKversion = null;
                    OnNoviPodaci();
                }
            }
            else
            {
                // With no ids, the event is raised first and then the snapshot is reset; MojeKorpe
                // is not cleared.
                OnNoviPodaci();
                _PKLineCount = 0;
                _PKversion = null;
            }
            return;
        }

        /// <summary>
        /// Counts distinct kpID values among the tracked orders' lines, and returns 0 when there
        /// are no ids or no rows.
        /// </summary>
        public override int getMyCount()
        {
            int count = 0;

            if (_pIDs != null && _pIDs.Length > 0)
            {
                using (SELVAROEntities db = ModelFactory.getSELVAROModel())
                {
                    db.Configuration.AutoDetectChangesEnabled = false;
                    db.Configuration.LazyLoadingEnabled = false;
                    db.Configuration.ProxyCreationEnabled = false;
                    // Counts the distinct baskets of the tracked orders. With SamoAktivne, only
                    // orders whose stID is 1, 2 or 3 count.
                    var jlist = (from vw in db.SELVARO_VW_PorudzbineKorpeLinijeView
                                 where _pIDs.Contains(vw.pID)
                                     && (!_samoaktivne || (vw.stID < (byte)StatusiEnum.ESTATPOR.Zatvoren && vw.stID > (byte)StatusiEnum.ESTATPOR.Nepoznat))
                                 select vw.kpID).Distinct();

                    if (jlist.Any())
                        count = jlist.Count();
                }
            }

            return count;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Builds the table of ids for the procedure. The column is created without a type, so it
        /// defaults to string and each id is stored as its text. Duplicate ids give duplicate rows.
        /// </summary>
        private DataTable createIntegerTable(int[] pIDs)
        {
            DataTable integerTable = new DataTable("items");
            DataColumn ColumnSID = new DataColumn("n");

            integerTable.Columns.Add(ColumnSID);

            foreach (int id in pIDs)
                integerTable.Rows.Add(id);

            return integerTable;
        }
        #endregion
    }
}
