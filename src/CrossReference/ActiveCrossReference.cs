/*
 * Keeps an in-memory map from barcode string to BarcodeCrossRef, so scanned codes resolve to
 * article, barcode and unit IDs without a database round trip. Subclasses fill the map in
 * loadBarcodeCache from an Entity Framework query joining document rows with their articles'
 * barcodes. Readers look codes up, and getBarcodeRef falls back to the SELVARO_P_FindBarcode
 * stored procedure for codes not cached. Methods that read or change the map, apart from Dispose
 * and the BarkodCache property, wait on the shared AutoResetEvent aer and set it again in a
 * finally block, so they run one at a time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading;

namespace SolviTec.CrossReference
{
    public abstract class ActiveCrossReference: IDisposable
    {
        /// <summary>
        /// Keyed by the exact barcode string, so codes differing in spaces or case are separate
        /// entries; null after Dispose.
        /// </summary>
        protected ConcurrentDictionary<string, BarcodeCrossRef> barkodovi = null;
        protected bool disposing = false;

        /// <summary>
        /// Used as a mutex: created signaled so the first WaitOne passes, and each WaitOne resets
        /// it until the matching Set.
        /// </summary>
        protected AutoResetEvent aer;

        /// <summary>
        /// Hands out the live dictionary without waiting on aer; it returns null after Dispose.
        /// </summary>
        public ConcurrentDictionary<string, BarcodeCrossRef> BarkodCache
        {
            get { return barkodovi; }
        }

        protected ActiveCrossReference()
        {
            aer = new AutoResetEvent(true);
            barkodovi = new ConcurrentDictionary<string, BarcodeCrossRef>();
        }

        /// <summary>
        /// Empties the map while holding aer; failures are wrapped, and aer is set again in every
        /// case.
        /// </summary>
        public void  clearBarcodeCache()
        {
 	        try
            {
                aer.WaitOne();
                if (barkodovi != null) 
                    barkodovi.Clear();
            }
            catch (Exception ex)
            {
                throw new Exception("Lista barkodova nije ispražnjena.", ex);
            }
            finally
            {
                aer.Set();
            }
        }

        /// <summary>
        /// metoda vraća idArt traženog idBarKoda ako iga pronađe u lokalnom
        /// keširu aktivne reference ili null ako ga ne nađe
        /// </summary>
        public int? getArtikalID(string barkod)
        {
            // Looks only in the cache and never queries the database, so before loadBarcodeCache
            // every code yields null. Null or blank codes return null without waiting on aer.
            int? artID = null;
            BarcodeCrossRef bref = null;

            if (barkod != null && barkod.Trim() != "")
            {
                aer.WaitOne();
                try
                {
                    if (barkodovi != null && barkodovi.Count > 0)
                    {
                        if (barkodovi.ContainsKey(barkod))
                        {
                            // ContainsKey and TryGetValue both run while aer is held, and
                            // clearBarcodeCache and loadBarcodeCache wait on the same event, so
                            // neither can remove the key between the two calls.
                            while (!barkodovi.TryGetValue(barkod, out bref))
                            {
                                Thread.SpinWait(100);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Barkod nije očitan iz lokalnog skladišta podataka.", ex);
                }
                finally
                {
                    aer.Set();
                }

                if (bref != null)
                    artID = bref.artID;
            }

            return artID;
        }

        /// <summary>
        /// Returns the cached entry, or else the stored-procedure result, which is not added to the
        /// cache. For a null or blank code it returns a BarcodeCrossRef holding that code with
        /// gotBarkod false instead of null, so callers test gotBarkod.
        /// </summary>
        public BarcodeCrossRef getBarcodeRef(string barkod)
        {
            BarcodeCrossRef bref;

            if (barkod != null && barkod.Trim() != "")
            {
                aer.WaitOne();
                try
                {
                    if (barkodovi != null && barkodovi.Count > 0)
                    {
                        if (barkodovi.ContainsKey(barkod))
                        {
                            while (!barkodovi.TryGetValue(barkod, out bref))
                            {
                                Thread.SpinWait(100);
                            }
                        }
                        else
                        {
                            // The database call runs while aer is held, so cache loads and clears
                            // wait until it finishes.
                            bref = getBarcodeFromDB(barkod);
                        }
                    }
                    else
                    {
                        bref = getBarcodeFromDB(barkod);
                    }
                }
                catch (Exception ex)
                {
                    bref = null;
                    throw new Exception("Barkod nije očitan iz lokalnog skladišta podataka.", ex);
                }
                finally
                {
                    aer.Set();
                }
            }
            else
            {
                bref = new BarcodeCrossRef(barkod);
            }

            return bref;
        }

        /// <summary>
        /// Runs SELVARO_P_FindBarcode on a new connection and reads its three output parameters.
        /// When artID comes back DBNull the code is unknown, and a BarcodeCrossRef holding only the
        /// code, with gotBarkod false, is returned.
        /// </summary>
        protected BarcodeCrossRef getBarcodeFromDB(string barkod)
        {
            BarcodeCrossRef bcref;

            using (DataFactories.MSWSQLConnectionFactory fabrika = new DataFactories.MSWSQLConnectionFactory())
            {
                using (SqlConnection conn = fabrika.createConnection())
                {
                    conn.Open();

                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.CommandText = "SELVARO_P_FindBarcode";
                        cmd.Connection = conn;
                        cmd.CommandType = CommandType.StoredProcedure;

                        SqlParameter pBarkod = new System.Data.SqlClient.SqlParameter("barkod", barkod);
                        SqlParameter pArtBarID = new SqlParameter("barkodID", SqlDbType.Int);
                        SqlParameter pArtID = new SqlParameter("artID", SqlDbType.Int);
                        SqlParameter pJmID = new SqlParameter("jmID", SqlDbType.SmallInt);

                        pArtBarID.Direction = ParameterDirection.Output;
                        pArtID.Direction = ParameterDirection.Output;
                        pJmID.Direction = ParameterDirection.Output;

                        cmd.Parameters.Add(pBarkod);
                        cmd.Parameters.Add(pArtBarID);
                        cmd.Parameters.Add(pArtID);
                        cmd.Parameters.Add(pJmID);

                        cmd.ExecuteNonQuery();

                        if (pArtID.Value != DBNull.Value)
                        {
                            // barkodID and jmID are cast without DBNull checks, so the procedure
                            // must set them whenever it finds an article.
                            bcref = new BarcodeCrossRef() { artID = (int)pArtID.Value, barkodID = (int)pArtBarID.Value, jmID = (short)pJmID.Value };
                            bcref.barkod = barkod;
                            bcref.gotBarkod = true;
                        }
                        else
                        {
                            bcref = new BarcodeCrossRef(barkod);
                        }
                    }

                    conn.Close();
                }
            }

            return bcref;
        }


        /// <summary>
        /// Lists every barcode of one article straight from SELVARO_P_FindBarcodesByArtID, neither
        /// reading nor updating the cache. Returns null, not an empty list, when no rows come back.
        /// </summary>
        public List<BarcodeCrossRef> findBarcodeForArtID(int artID)
        {
            List<BarcodeCrossRef> listBarkodova = null;
            
            try
            {
                aer.WaitOne();

                using (DataFactories.MSWSQLConnectionFactory fabrika = new DataFactories.MSWSQLConnectionFactory())
                {
                    using (SqlConnection conn = fabrika.createConnection())
                    {
                        conn.Open();

                        using (SqlCommand cmd = new SqlCommand())
                        {
                            cmd.CommandText = "SELVARO_P_FindBarcodesByArtID";
                            cmd.Connection = conn;
                            cmd.CommandType = CommandType.StoredProcedure;

                            SqlParameter pArtID = new System.Data.SqlClient.SqlParameter("artID", artID);

                            cmd.Parameters.Add(pArtID);

                            using (SqlDataReader sdr = cmd.ExecuteReader())
                            {
                                if (sdr != null && sdr.HasRows)
                                {
                                    listBarkodova = new List<BarcodeCrossRef>();

                                    // Ordinals are looked up once by column name, so the result
                                    // must have barkod, barkodID, artID and jmID columns; the
                                    // typed getters throw on a NULL value or a mismatched type.
                                    int barKodIndex = sdr.GetOrdinal("barkod");
                                    int barKodIDIndex = sdr.GetOrdinal("barkodID");
                                    int artIDIndex = sdr.GetOrdinal("artID");
                                    int jedmIndex = sdr.GetOrdinal("jmID");

                                    while (sdr.Read())
                                    {
                                        BarcodeCrossRef bref = new BarcodeCrossRef();

                                        bref.artID = sdr.GetInt32(artIDIndex);
                                        bref.barkod = sdr.GetString(barKodIndex);
                                        bref.barkodID = sdr.GetInt32(barKodIDIndex);
                                        bref.jmID = sdr.GetInt16(jedmIndex);

                                        listBarkodova.Add(bref);
                                    }
                                }
                            }
                        }

                        conn.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Barkod nije očitan iz lokalnog skladišta podataka.", ex);
            }
            finally
            {
                aer.Set();
            }

            return listBarkodova;
        }


        /// <summary>
        /// Each shown override clears the map and refills it for the given IDs while holding aer.
        /// </summary>
        public abstract void loadBarcodeCache(int[] prIDs);
        
        /// <summary>
        /// The disposing flag makes repeat calls do nothing. It empties and drops the map and
        /// disposes aer without waiting on it; later calls that wait on aer throw
        /// ObjectDisposedException.
        /// </summary>
        public void Dispose()
        {
            if (!disposing)
            {
                disposing = true;
                if (barkodovi != null)
                {
                    barkodovi.Clear();
                    barkodovi = null;
                }
                aer.Dispose();
            }
        }
    }

    /// <summary>
    /// Fills the cache with barcodes of the articles in PrijemiRazmena rows whose prID is in prIDs.
    /// </summary>
    public class PrijemiACR : ActiveCrossReference
    {
        public PrijemiACR()
        {
        }

        public override void loadBarcodeCache(int[] prIDs)
        {
            try
            {
                aer.WaitOne();
                // Cleared first, so entries from an earlier load never mix with the new set; the
                // catch clears again, so a half-filled map is not left behind.
                barkodovi.Clear();
                using (SELVAROEntities model = SolviTec.DataFactories.ModelFactory.getSELVAROModel())
                {
                    // Change detection is off; the entities are only copied into BarcodeCrossRef
                    // objects and never saved here.
                    model.Configuration.AutoDetectChangesEnabled = false;
                    model.Configuration.LazyLoadingEnabled = true;

                    // prIDs.Contains becomes an IN filter on prID, so an empty array yields an
                    // empty cache. An article on several rows returns its barcodes several times,
                    // and the ContainsKey check below skips the repeats.
                    var query = (from pra in model.PrijemiRazmena where prIDs.Contains(pra.prID)
                                 join bkod in model.BarKodovi on pra.artID equals bkod.artID
                                 select bkod);
                    foreach (var bkod in query)
                    {
                        // The first entry for a code wins; later duplicates are ignored.
                        if (!barkodovi.ContainsKey(bkod.barkod))
                        {
                            while (!barkodovi.TryAdd(bkod.barkod, new BarcodeCrossRef(bkod)))
                            {
                                Thread.SpinWait(100);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (barkodovi != null)
                    barkodovi.Clear();
                throw new Exception("Lista barkodova nije pribavljena.", ex);
            }
            finally
            {
                aer.Set();
            }
        }

    }

    /// <summary>
    /// Works like PrijemiACR but selects PorudzbineRazmena rows whose pID appears in pIDs, joining
    /// against the in-memory array.
    /// </summary>
    public class PorudzbineACR : ActiveCrossReference
    {
        public PorudzbineACR()
        {
        }

        public override void loadBarcodeCache(int[] pIDs)
        {
            try
            {
                aer.WaitOne();
                barkodovi.Clear();
                using (SELVAROEntities model = SolviTec.DataFactories.ModelFactory.getSELVAROModel())
                {
                    model.Configuration.AutoDetectChangesEnabled = false;
                    model.Configuration.LazyLoadingEnabled = true;

                    var query = (from por in model.PorudzbineRazmena 
                                 join prid in pIDs on por.pID equals prid
                                 join bkod in model.BarKodovi on por.artID equals bkod.artID
                                 select bkod);
                    foreach (var bkod in query)
                    {
                        if (!barkodovi.ContainsKey(bkod.barkod))
                        {
                            while (!barkodovi.TryAdd(bkod.barkod, new BarcodeCrossRef(bkod)))
                            {
                                Thread.SpinWait(100);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (barkodovi != null)
                    barkodovi.Clear();
                throw new Exception("Lista barkodova nije pribavljena.", ex);
            }
            finally
            {
                aer.Set();
            }
        }
    }
}
