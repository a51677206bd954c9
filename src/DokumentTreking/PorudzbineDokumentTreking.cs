/*
 * Tracks which orders are locked and by which station. loadListe first reads four version stamps
 * through SELVARO_P_GetPorudzbineLockVersion and stores them. It then fills SviDokumenti and
 * MojiDokumenti from the lock view joined with Statusi and raises noviPodaci. checkDocDataChanged
 * reads the same four stamps again and compares them with the stored ones, and
 * conditionalDataUpdate reloads only when one differs. Each method opens its own context with
 * change detection, lazy loading and proxies turned off, because it only reads projected rows.
 */
using SolviTec.DataFactories;
using SolviTec.KorpeTreking;
using System;
using System.Linq;
using System.Data.Entity.Core.Objects;

namespace SolviTec.DokumentTreking
{
    public partial class PorudzbineDokumentTreking : DokumentTreking
    {
        /// <summary>
        /// Only the queries read this flag. checkDocDataChanged does not look at it, so a change to
        /// it reaches the lists only on the next loadListe.
        /// </summary>
        public bool SamoAktivne 
        {
            get { return _samoaktivne; }
            set { _samoaktivne = value; }
        }

        /// <summary>
        /// These stamps are snapshots taken by the last loadListe; null means never loaded or
        /// DBNull from the procedure. Before the first load all four are null, so any non-null
        /// stamp in the database makes checkDocDataChanged return true.
        /// </summary>
        private SQLRowVersion PLversion = null;
        private SQLRowVersion PSversion = null;
        private SQLRowVersion Kversion = null;
        private SQLRowVersion Sversion = null;
        private bool _samoaktivne = false;

        /// <summary>
        /// The stamp check costs one procedure call, while the full query runs only when something
        /// differs.
        /// </summary>
        public override void conditionalDataUpdate()
        {
            if (checkDocDataChanged())
                loadListe();
        }

        public override void loadListe()
        {
            using (SELVAROEntities db = ModelFactory.getSELVAROModel())
            {
                db.Configuration.AutoDetectChangesEnabled = false;
                db.Configuration.LazyLoadingEnabled = false;
                db.Configuration.ProxyCreationEnabled = false;

                // The stamps are taken before the rows, so a change made in between is seen by the
                // next checkDocDataChanged.
                ObjectParameter P_PSversion = new ObjectParameter("PSversion", typeof(byte[]));
                ObjectParameter P_PLversion = new ObjectParameter("PLversion", typeof(byte[]));
                ObjectParameter P_Kversion = new ObjectParameter("Kversion", typeof(byte[]));
                ObjectParameter P_Sversion = new ObjectParameter("Sversion", typeof(byte[]));
                // The procedure fills the four ObjectParameters as output values; they are read
                // only after the call returns.
                db.SELVARO_P_GetPorudzbineLockVersion(P_PLversion, P_PSversion, P_Kversion, P_Sversion);
                // DBNull becomes a null stamp, which matches the null an empty table would give on
                // the next comparison.
                PLversion = (P_PLversion.Value != DBNull.Value) ? (SQLRowVersion)(byte[])P_PLversion.Value : null;
                PSversion = (P_PSversion.Value != DBNull.Value) ? (SQLRowVersion)(byte[])P_PSversion.Value : null;
                Kversion = (P_Kversion.Value != DBNull.Value) ? (SQLRowVersion)(byte[])P_Kversion.Value : null;
                Sversion = (P_Sversion.Value != DBNull.Value) ? (SQLRowVersion)(byte[])P_Sversion.Value : null;

                // All locked orders go to SviDokumenti, those locked at this station also to
                // MojiDokumenti. With SamoAktivne, only orders whose stID is 1, 2 or 3.
                var jlist = from vw in db.SELVARO_VW_PorudzbineLocks
                            join st in db.Statusi
                                on vw.stID equals st.stID
                            where !_samoaktivne || (vw.stID < (byte)StatusiEnum.ESTATPOR.Zatvoren && vw.stID > (byte)StatusiEnum.ESTATPOR.Nepoznat)
                            orderby vw.brojPorudzbine
                            select new DokumentListData()
                            {
                                // The projection runs inside the database query. Because the join
                                // with Statusi is an inner join, a lock whose stID has no Statusi
                                // row does not appear in either list.
                                IDDokumenta = vw.pID,
                                brojDokumenta = vw.brojPorudzbine,
                                uID = vw.uID,
                                imeKorisnika = vw.imeKorisnika,
                                stnID = vw.stnID,
                                imeStanice = vw.nazivStanice,
                                stID = vw.stID,
                                status = st.status,
                                PLversion = vw.PLversion,
                                PSversion = vw.PSversion,
                                Kversion = vw.Kversion,
                                Sversion = vw.Sversion
                            };

                // Both lists are cleared before filling, so an empty result leaves them empty.
                // Each BindingList raises ListChanged for every Clear and Add.
                _mojiDokumenti.Clear();
                _sviDokumenti.Clear();
                foreach (var d in jlist)
                {
                    _sviDokumenti.Add(d);
                    // This comparison runs on the loaded object with C# lifted equality, so when
                    // stnID is null, locks whose stnID is also null are counted as "mine". For
                    // example, null and null give true, while null and 4 give false.
                    if (d.stnID == stnID)
                        _mojiDokumenti.Add(d);
                }
                // The event is raised once, after both lists are complete.
                OnNoviPodaci();
            }
        }

        /// <summary>
        /// Counts the lock rows held by this station, filtering on the status in
        /// PorudzbineSignalling rather than in the view. Because of the inner join, a pID with two
        /// signalling rows is counted twice and a pID with none is not counted. Any is checked
        /// before Count, so no rows gives 0.
        /// </summary>
        public override int getMyCount()
        {
            int count = 0;

            using (SELVAROEntities db = ModelFactory.getSELVAROModel())
            {
                db.Configuration.AutoDetectChangesEnabled = false;
                db.Configuration.LazyLoadingEnabled = false;
                db.Configuration.ProxyCreationEnabled = false;
                var jlist = from pl in db.PorudzbineLocks
                            join pr in db.PorudzbineSignalling
                                on pl.pID equals pr.pID
                            where pl.stnID == stnID
                                    && (!_samoaktivne || (pr.stID < (byte)StatusiEnum.ESTATPOR.Zatvoren && pr.stID > (byte)StatusiEnum.ESTATPOR.Nepoznat))
                            select pl;

                if (jlist.Any())
                    count = jlist.Count();
            }

            return count;
        }

        /// <summary>
        /// Compares only the highest version in PorudzbineLocks with the stored PLversion. If rows
        /// exist but PLversion is null, the result is false. If the table is empty, the result is
        /// true only when a PLversion was stored.
        /// </summary>
        public override bool checkLocksChanged()
        {
            bool res = false;

            using (SELVAROEntities db = ModelFactory.getSELVAROModel())
            {
                db.Configuration.AutoDetectChangesEnabled = false;
                db.Configuration.LazyLoadingEnabled = false;
                db.Configuration.ProxyCreationEnabled = false;
                var jlist = from pl in db.PorudzbineLocks select pl.version;
                if (jlist.Any())
                {
                    if (PLversion != null)
                    {
                        res = (SQLRowVersion)(jlist.Max()) != PLversion;
                    }
                }
                else
                    res = PLversion != null;
            }

            return res;
        }

        /// <summary>
        /// Compares the stamps in the order PL, PS, K, S and stops at the first one that differs.
        /// It never updates the stored stamps, so it keeps returning true until loadListe runs
        /// again.
        /// </summary>
        public override bool checkDocDataChanged()
        {
            bool res = false;

            using (SELVAROEntities db = ModelFactory.getSELVAROModel())
            {
                db.Configuration.AutoDetectChangesEnabled = false;
                db.Configuration.LazyLoadingEnabled = false;
                db.Configuration.ProxyCreationEnabled = false;

                ObjectParameter P_PSversion = new ObjectParameter("PSversion", typeof(byte[]));
                ObjectParameter P_PLversion = new ObjectParameter("PLversion", typeof(byte[]));
                ObjectParameter P_Kversion = new ObjectParameter("Kversion", typeof(byte[]));
                ObjectParameter P_Sversion = new ObjectParameter("Sversion", typeof(byte[]));
                db.SELVARO_P_GetPorudzbineLockVersion(P_PLversion, P_PSversion, P_Kversion, P_Sversion);

                res = ((P_PLversion.Value != DBNull.Value) ? (SQLRowVersion)(byte[])P_PLversion.Value : null) != PLversion;
                if (!res)
                    res = ((P_PSversion.Value != DBNull.Value) ? (SQLRowVersion)(byte[])P_PSversion.Value : null) != PSversion;
                if (!res)
                    res = ((P_Kversion.Value != DBNull.Value) ? (SQLRowVersion)(byte[])P_Kversion.Value : null) != Kversion;
                if (!res)
                    res = ((P_Sversion.Value != DBNull.Value) ? (SQLRowVersion)(byte[])P_Sversion.Value : null) != Sversion;
            }

            return res;
        }
    }
}
