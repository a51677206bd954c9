/*
 * Keeps the orders that are active at this station in memory, with their lines in a bindable list,
 * and records scanned amounts against those lines through an Entity Framework context and logging
 * stored procedures. syncOrders and loadOrders activate orders by number and build the lines.
 * skiniArtikal and skiniArtikalByArtNo add a scanned amount to a line's odvojeno and, when a
 * basket is given, to that basket's outkol. detachOrder, zakljuciListu and closeOrders suspend or
 * close orders and drop them, and azurirajStanjePikova reads pick amounts newer than
 * previousVersion over plain SQL connections and refreshes each line's baskets. Many methods take
 * the AutoResetEvent aer as a lock with one holder around the shared context and collections, and
 * save conflicts are met by reloading entries and then retrying a fixed number of times or
 * throwing.
 */
using SolviTec.DataFactories;
using SolviTec.Retdata;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;

namespace SolviTec.Porudzbine
{
    public partial class AktivnePorudzbine : IDisposable
    {
        // =================================================================
        // ATRIBUTI
        // =================================================================
        private AutoResetEvent aer;
        /// <summary>
        /// Context for every read and save; closeOrders disposes it and creates a new one, so
        /// entities loaded earlier are no longer tracked by the context that saves afterwards.
        /// </summary>
        private SELVAROEntities model;
        /// <summary>
        /// Loaded orders keyed by pID; syncOrders adds to it, detachOrder removes from it, and the
        /// line collections are built from its values.
        /// </summary>
        private Dictionary<Int32, PorudzbineSignalling> porudzbine;
        /// <summary>
        /// Lines of all loaded orders, kept as a BindingList so bound views see Add and Clear;
        /// syncOrders refills it and clearLines empties it.
        /// </summary>
        private BindingList<LinijaPorudzbineKomplet> allLines;
        /// <summary>
        /// The same lines keyed by paID, so the pick poll finds the line for each returned row
        /// without scanning; syncOrders replaces it, and its Add throws if two lines share a paID.
        /// </summary>
        private Dictionary<int, LinijaPorudzbineKomplet> allLinesDict;

        private Int16? _kodJid = null;
        private Int16? _deklTipId = null;

        /// <summary>
        /// In the shown code the only write to this value is the reset to null in closeOrders.
        /// </summary>
        public Int16? kodJID
        {
            get { return _kodJid; }
            set { _kodJid = value; }
        }

        /// <summary>
        /// Reset to null together with kodJID by closeOrders.
        /// </summary>
        public Int16? deklTipID
        {
            get { return _deklTipId; }
            set { _deklTipId = value; }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so callers see orders that are added or removed
        /// later.
        /// </summary>
        public Dictionary<Int32, PorudzbineSignalling> Porudzbine { get { return porudzbine; } }
        /// <summary>
        /// The same BindingList that syncOrders refills and clearLines empties, so a view bound to
        /// it once stays current.
        /// </summary>
        public BindingList<LinijaPorudzbineKomplet> Linije { get { return allLines; } }
        /// <summary>
        /// Highest eight-byte row version read by azurirajStanjePikova, passed to the next poll as
        /// its minimum version; detachOrder resets it to null.
        /// </summary>
        public byte[] previousVersion = null;
        /// <summary>
        /// Set by the first Dispose so that a second call does nothing.
        /// </summary>
        private Boolean disposing = false;

        // =================================================================
        // BINARNA LOGIKA
        // =================================================================
        public AktivnePorudzbine()
        {
            // Takes a fresh context from the factory.
            model = ModelFactory.getSELVAROModel();
            porudzbine = new Dictionary<Int32, PorudzbineSignalling>();
            // Created signalled, so the first WaitOne passes at once; after that the event acts as
            // a lock with one holder, released by Set on every exit path. It is not reentrant: a
            // thread that holds it and calls another waiting method blocks itself, which is why
            // zakljuciListu calls Set before detachOrder.
            aer = new AutoResetEvent(true);
            allLines = new BindingList<LinijaPorudzbineKomplet>();
            allLinesDict = new Dictionary<Int32, LinijaPorudzbineKomplet>();
        }

        // =================================================================
        // BINARNA LOGIKA: SCANNING ARTIKLA
        // =================================================================
        public Rezultat skiniArtikalByArtNo(String artNo, Decimal? kolicina, Int16? korpaID)
        {
            // Resolves an article number through the loaded lines and passes the artID of the
            // first match to skiniArtikal. getLinesFormArtNo takes and releases the lock before
            // skiniArtikal takes it again, so lookup and scan are two separately locked steps.
            Rezultat r;

            try
            {
                if (porudzbine != null && allLines != null)
                {
                    List<LinijaPorudzbineKomplet> lineFound = getLinesFormArtNo(artNo);

                    // getLinesFormArtNo returns null rather than an empty list when nothing
                    // matches, so both checks are needed.
                    if (lineFound != null && lineFound.Count > 0)
                    {
                        // Only the artID is passed on; skiniArtikal searches all loaded lines
                        // again rather than only the ones found here.
                        r = skiniArtikal(lineFound.FirstOrDefault().artikal.artID, kolicina, korpaID);
                    }
                    else
                    {
                        // No loaded line carries this article number; the number is returned in
                        // the result.
                        r = new Rezultat(Rezultat.statusiRezultata.artikalNePripadaAktivnojPorudzbini, "Ne postoji artikal.", artNo);
                    }
                }
                else
                {
                    r = new Rezultat(Rezultat.statusiRezultata.sistemskaGreska, "Ne postoji porudžbina.");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return r;
        }
        /// <summary>
        /// Reloads each of the line's four entities from the database, which discards unsaved
        /// changes to them; any part that is null is skipped.
        /// </summary>
        public void reloadLine(LinijaPorudzbineKomplet pr)
        {
            if (pr != null && model != null)
            {
                if (pr.artikal != null) { model.Entry(pr.artikal).Reload(); }
                if (pr.jedm != null) { model.Entry(pr.jedm).Reload(); }
                if (pr.porudzbinaSig != null) { model.Entry(pr.porudzbinaSig).Reload(); }
                if (pr.porudzbinaRed != null) { model.Entry(pr.porudzbinaRed).Reload(); }
            }
        }
        /// <summary>
        /// Adds a scanned amount of one article to the first line of that article that can still
        /// take it, optionally drawing it from one basket, saves, and writes the line log and, with
        /// a basket, the basket log.
        /// </summary>
        public Rezultat skiniArtikal(Int32 artID, Decimal? kolicina, Int16? korpaID)
        {
            Rezultat r = null;
            // True when the caller gave an amount; set back to false below when the article's
            // default amount is used instead.
            Boolean overrideFaktoraPorudzbine = kolicina != null;
            // Taken before the try, so the finally that calls Set runs only once the lock is held;
            // the early return for a missing basket also passes through that finally.
            aer.WaitOne();
            Decimal? kol;
            PorudzbineZadaciLinijeKorpe pzlk;
            List<LinijaPorudzbineKomplet> allRelevant;
            Boolean savechanges = false;
            // Retry budget for save conflicts; it is reset for each line tried.
            Int32 retryChangesCount = 5;

            try
            {
                if (porudzbine != null && allLines != null)
                {
                    // Candidate lines from all loaded orders in brReda order, so the
                    // lowest-numbered line with room is filled first.
                    IOrderedEnumerable<LinijaPorudzbineKomplet> byArt = allLines.Where(pr => pr.porudzbinaRed.artID == artID).OrderBy(pr => pr.porudzbinaRed.brReda);
                    allRelevant = byArt.ToList();

                    if (allRelevant.Count > 0)
                    {
                        r = null;
                        if (korpaID != null)
                        {
                            // With a basket given, only lines whose korpeIDs include it remain; a
                            // line of the article that is not linked to this basket is never
                            // touched.
                            allRelevant = allRelevant.Where(i => i.korpeIDs.Contains(korpaID.Value)).ToList();
                            if (allRelevant.Count == 0)
                            {
                                r = new Rezultat(Rezultat.statusiRezultata.artikalNePripadaKorpi, "Artikal se ne nalazi u aktivnoj korpi.");
                                return r;
                            }
                        }

                        // Lines are tried in turn until one save succeeds; a full line or a short
                        // basket leaves a failure result and the next line is tried, so the
                        // returned result is the success or the outcome of the last line tried.
                        foreach (LinijaPorudzbineKomplet pr in allRelevant)
                        {
                            retryChangesCount = 5;

                            // Repeats the same line while a concurrency conflict has reloaded the
                            // entries and retries remain.
                            do
                            {
                                savechanges = false;
                                // kolicina is assigned only the first time it is null, so the
                                // article's faktorp is taken from the first relevant line and
                                // reused for every later line and retry; the override flag tells
                                // only whether the caller gave the amount.
                                if (kolicina == null)
                                {
                                    kolicina = pr.artikal.faktorp;
                                    overrideFaktoraPorudzbine = false;
                                }
                                // kol is the new separated total. Example: odvojeno 4 with
                                // kolicina 2 gives kol 6.
                                kol = kolicina + pr.porudzbinaRed.odvojeno;
                                // The new total may reach trazeno but not pass it: trazeno 6
                                // accepts kol 6, while trazeno 5 sends it to the overrun branch.
                                if (pr.porudzbinaRed.trazeno >= kol)
                                {
                                    if (korpaID != null)
                                    {
                                        // The task-basket row of this line for the given basket.
                                        pzlk = pr.PZKorpe.Where(i => i.kpID == korpaID.Value).FirstOrDefault();
                                        // The basket's free amount is inkol minus outkol. Example:
                                        // inkol 10 and outkol 9 leave 1, so a scan of 2 is
                                        // refused, nothing is saved for this line and the next
                                        // line is tried.
                                        if ((pzlk.inkol - pzlk.outkol) < kolicina)
                                        {
                                            r = new Rezultat(Rezultat.statusiRezultata.neDovoljnoArtikalaUKorpi, "U korpi se ne nalazi dovoljno artikala.", pr);
                                        }
                                        else
                                        {
                                            // The line total and the basket outflow change
                                            // together and go out in one SaveChanges, which runs
                                            // as one transaction, so both are stored or neither
                                            // is.
                                            pr.porudzbinaRed.odvojeno = kol.Value;
                                            pr.porudzbinaRed.tlastchange = DateTime.Now;

                                            pzlk.outkol += kolicina.Value;

                                            try
                                            {
                                                model.SaveChanges();
                                                // Logging runs only after the save has succeeded;
                                                // the returned line log ID is passed to the basket
                                                // log written next, linking the two entries.
                                                Int32? dnevnikID = ZavediPromenuVrednostiLinije(pr.porudzbinaSig.dokLogID, DnevnikTipoviAktivnosti.TIPAKTIVNOSTI.PROMENAVREDNOSTI,
                                                            pr.porudzbinaRed.paID, kol.Value, kolicina, DnevnikTipoviGresaka.TIPGRESKE.NEMAGRESKE);

                                                ZavediPromenuStanjaKorpe(dnevnikID, korpaID, DnevnikTipoviAktivnosti.TIPAKTIVNOSTI.PROMENAVREDNOSTI,
                                                            pr.porudzbinaRed.paID, kol.Value, kolicina);


                                                // The result reports the amount applied and whether
                                                // the caller supplied it.
                                                r = new Rezultat(Rezultat.statusiRezultata.sveOK, "Operacija OK.", pr);
                                                r.kolicina = kolicina;
                                                r.overrideFaktoraPorudzbine = overrideFaktoraPorudzbine;
                                            }
                                            catch (DbUpdateConcurrencyException)
                                            {
                                                // The line and the basket are both read anew, not only the row in
                                                // conflict, so the retry adds the scan to each once.
                                                model.Entry(pr.porudzbinaRed).Reload();
                                                model.Entry(pzlk).Reload();

                                                // This failure result stands only if no retry
                                                // follows; a successful retry overwrites it.
                                                r = new Rezultat(Rezultat.statusiRezultata.sistemskaGreska, "Linija porudžbine je nepredviđeno izmenjena na drugom mestu.", pr);

                                                // Post-decrement: starting from 5, the checks see 5,
                                                // 4, 3, 2 and 1 and allow a retry, and the sixth
                                                // conflict sees 0 and throws, so one line gets at
                                                // most six save attempts.
                                                if (retryChangesCount-- > 0)
                                                {
                                                    savechanges = true;
                                                }
                                                else
                                                    throw new Exception("Linija porudžbine je nepredviđeno izmenjena na drugom mestu.");
                                            }
                                        }


                                    }
                                    else
                                    {
                                        // Without a basket only the line total changes.
                                        pr.porudzbinaRed.odvojeno = kol.Value;
                                        pr.porudzbinaRed.tlastchange = DateTime.Now;

                                        try
                                        {
                                            model.SaveChanges();

                                            // The line log gets the new total and the scanned
                                            // amount as its delta.
                                            ZavediPromenuVrednostiLinije(pr.porudzbinaSig.dokLogID, DnevnikTipoviAktivnosti.TIPAKTIVNOSTI.PROMENAVREDNOSTI,
                                                    pr.porudzbinaRed.paID, kol.Value, kolicina, DnevnikTipoviGresaka.TIPGRESKE.NEMAGRESKE);

                                            r = new Rezultat(Rezultat.statusiRezultata.sveOK, "Operacija OK.", pr);
                                            r.kolicina = kolicina;
                                            r.overrideFaktoraPorudzbine = overrideFaktoraPorudzbine;
                                        }
                                        catch (DbUpdateConcurrencyException dbEntriesException)
                                        {
                                            // Only the entries named in the conflict are reloaded;
                                            // on the retry kol is computed again from the reloaded
                                            // odvojeno.
                                            foreach (var entry in dbEntriesException.Entries)
                                            {
                                                entry.Reload();
                                            }

                                            r = new Rezultat(Rezultat.statusiRezultata.sistemskaGreska, "Linija porudžbine je nepredviđeno izmenjena na drugom mestu.", pr);

                                            if (retryChangesCount-- > 0)
                                            {
                                                savechanges = true;
                                            }
                                            else
                                                throw new Exception("Linija porudžbine je nepredviđeno izmenjena na drugom mestu.");
                                        }
                                    }
                                }
                                else
                                {
                                    // The refused scan is still logged, marked as an overrun, with
                                    // the total it would have reached; nothing is saved to the
                                    // line.
                                    ZavediPromenuVrednostiLinije(pr.porudzbinaSig.dokLogID, DnevnikTipoviAktivnosti.TIPAKTIVNOSTI.PROMENAVREDNOSTI,
                                                    pr.porudzbinaRed.paID, kol.Value, kolicina, DnevnikTipoviGresaka.TIPGRESKE.PREKORACENJE);

                                    r = new Rezultat(Rezultat.statusiRezultata.prekoracenaKolicina, "Previše skenirano.", pr);
                                }
                            } while (savechanges);

                            // Stops at the first line that took the scan, so one scan never lands
                            // on two lines.
                            if (r != null && r.status == Rezultat.statusiRezultata.sveOK)
                            {
                                break;
                            }
                        }

                    }
                    else
                    {
                        // No loaded line has this article; the artID is returned in the result.
                        r = new Rezultat(Rezultat.statusiRezultata.artikalNePripadaAktivnojPorudzbini, "Ne postoji artikal.", artID);
                    }
                }
                else
                {
                    r = new Rezultat(Rezultat.statusiRezultata.sistemskaGreska, "Ne postoji porudžbina.");
                }
            }
            catch (Exception ex)
            {
                r = null;
                throw ex;
            }
            finally
            {
                // Releases the lock on every exit, including the early return and rethrown errors.
                aer.Set();
            }

            return r;
        }

        /// <summary>
        /// Writes a basket log entry through the context's stored-procedure function, passing the
        /// line log ID as the first argument so the basket entry refers to the line entry.
        /// </summary>
        public Int32? ZavediPromenuStanjaKorpe(Int32? redmodLogID, Int16? korpaID, DnevnikTipoviAktivnosti.TIPAKTIVNOSTI tipAktivnosti,
                                            Int32? paID, Decimal? vrednost, Decimal? deltavrednost)
        {
            ObjectParameter korpaLogID = new ObjectParameter("korpaLogID", typeof(int));
            model.SELVARO_P_ZavediPromenuKorpeKolicine(redmodLogID, paID, korpaID, (Int16)tipAktivnosti,
                               null, vrednost, deltavrednost, korpaLogID);

            return null;
        }
        /// <summary>
        /// Writes a line log entry through a stored procedure and returns the ID the procedure
        /// places in its redmodLogID output.
        /// </summary>
        public Int32? ZavediPromenuVrednostiLinije(Int32? dokLogID, DnevnikTipoviAktivnosti.TIPAKTIVNOSTI tipAktivnosti, Int32? paID, Decimal? vrednost,
                                                     Decimal? deltavrednost, DnevnikTipoviGresaka.TIPGRESKE tipgreske)
        {
            ObjectParameter redmodLogID = new ObjectParameter("redmodLogID", typeof(int));
            Int16? logFaultID = null;

            // The fault value is sent only for a real fault; NEMAGRESKE goes out as null.
            if (tipgreske != DnevnikTipoviGresaka.TIPGRESKE.NEMAGRESKE)
            {
                logFaultID = (Int16)tipgreske;
            }

            model.SELVARO_P_ZavediPromenuVrednostiLinije(dokLogID, (Int16)tipAktivnosti, paID, vrednost, deltavrednost, null, null, logFaultID, redmodLogID);

            // The output is DBNull when the procedure sets no ID, and that becomes null.
            return redmodLogID.Value == DBNull.Value ? null : (Int32?)redmodLogID.Value;
        }
        /// <summary>
        /// Sets odstampano and odvojeno to zero on every loaded line, saves once, then logs each
        /// line with value zero and its negated saved amount as the delta.
        /// </summary>
        public void resetKolicina()
        {
            aer.WaitOne();
            Boolean retryR = false;
            Int32 retryCount;

            try
            {
                if (porudzbine != null && allLines != null)
                {
                    // Up to three retries after the first attempt: the checks see 3, 2 and 1, and
                    // the next conflict sees 0 and throws.
                    retryCount = 3;

                    do
                    {
                        retryR = false;

                        foreach (LinijaPorudzbineKomplet lp in allLines)
                        {
                            // The delta is stored per line before zeroing so each line's log entry
                            // can record how much was taken off. Example: odvojeno 7 gives a delta
                            // of -7. It is taken from the saved value, which a retry after a
                            // conflict still holds for lines already zeroed in memory.
                            lp.odvojenoDelta = Decimal.Zero - model.Entry(lp.porudzbinaRed).Property(p => p.odvojeno).OriginalValue;
                            lp.porudzbinaRed.odstampano = Decimal.Zero;
                            lp.porudzbinaRed.odvojeno = Decimal.Zero;
                        }

                        try
                        {
                            // Logging starts only after the whole save has succeeded, so an
                            // attempt that ends in a conflict writes no log entries.
                            model.SaveChanges();

                            foreach (LinijaPorudzbineKomplet lp in allLines)
                            {
                                ZavediPromenuVrednostiLinije(lp.porudzbinaSig.dokLogID, DnevnikTipoviAktivnosti.TIPAKTIVNOSTI.PROMENAVREDNOSTI,
                                                    lp.porudzbinaRed.paID, decimal.Zero, lp.odvojenoDelta, DnevnikTipoviGresaka.TIPGRESKE.NEMAGRESKE);
                            }
                        }
                        catch (DbUpdateConcurrencyException dbEntriesException)
                        {
                            foreach (var entry in dbEntriesException.Entries)
                            {
                                // Reload puts the entries back to database values, so the next
                                // pass zeroes them again from fresh data.
                                entry.Reload();
                            }

                            if (retryCount-- > 0)
                            {
                                retryR = true;
                            }
                            else
                                throw new Exception("Prilikom pokušaja reseta količina je utvrđeno da su redovi menjani na drugom mestu.");
                        }
                    }
                    while (retryR == true);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                aer.Set();
            }
        }
        /// <summary>
        /// Returns a copy of the keys, so changing the list does not change the loaded orders; the
        /// list is empty, not null, when nothing is loaded.
        /// </summary>
        public List<Int32> getAktivneIDovePorudzbina()
        {
            List<Int32> currentPorudzbine = new List<Int32>();

            if (porudzbine != null)
            {
                currentPorudzbine = porudzbine.Keys.ToList();
            }

            return currentPorudzbine;
        }
        /// <summary>
        /// Order numbers in the dictionary's enumeration order.
        /// </summary>
        public List<String> getAktivneBrojevePorudzbina()
        {
            List<String> currentPorudzbine = new List<String>();

            if (porudzbine != null)
            {
                foreach (PorudzbineSignalling ps in porudzbine.Values)
                {
                    currentPorudzbine.Add(ps.brojPorudzbine);
                }
            }

            return currentPorudzbine;
        }
        /// <summary>
        /// Linear search of the loaded orders by number; gives the first match's pID, or null when
        /// the number is not loaded.
        /// </summary>
        public Int32? listNameToListID(String brojPorudzbine)
        {
            Int32? listID = null;

            if (porudzbine != null)
            {
                IEnumerable<PorudzbineSignalling> val = porudzbine.Values.Where(i => i.brojPorudzbine == brojPorudzbine);
                if (val.Any())
                {
                    listID = val.FirstOrDefault().pID;
                }
            }

            return listID;
        }
        /// <summary>
        /// Does nothing when the number is not among the loaded orders.
        /// </summary>
        public void zakljuciListu(String brojPorudzbine)
        {
            Int32? listID = null;
            try
            {
                if (porudzbine != null)
                {
                    listID = listNameToListID(brojPorudzbine);

                    if (listID != null)
                    {
                        zakljuciListu(listID.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Marks a loaded order closed, saves, logs the confirmation, then detaches it.
        /// </summary>
        public Int32? zakljuciListu(Int32 listID)
        {
            // There is no finally here: each path below calls Set itself, because the success path
            // must release the lock before detachOrder waits on it again.
            aer.WaitOne();
            Int32? logID = null;
            try
            {
                if (porudzbine != null && allLines != null)
                {
                    if (porudzbine.ContainsKey(listID))
                    {
                        ObjectParameter logoutOK = new ObjectParameter("logoutOK", typeof(bool));
                        ObjectParameter dokID = new ObjectParameter("dokID", typeof(int));

                        PorudzbineSignalling ps = porudzbine[listID];
                        // The status is written to the tracked entity and goes out with the save
                        // below, before the confirmation is logged.
                        ps.stID = (byte)StatusiEnum.ESTATPOR.Zatvoren;

                        try
                        {
                            model.SaveChanges();

                            model.SELVARO_P_ZavediPristupDokumentuPotvrdu(ps.dokLogID, logoutOK, dokID);

                            // Released before detachOrder so this thread can take the lock again
                            // there; the call would otherwise wait forever on the non-reentrant
                            // event.
                            aer.Set();
                            // detachOrder reloads the order, finds it no longer active and so
                            // skips suspension, then removes it from porudzbine, saves and clears
                            // all lines.
                            detachOrder(ps);
                        }
                        catch (DbUpdateConcurrencyException dbEntriesException)
                        {
                            foreach (var entry in dbEntriesException.Entries)
                            {
                                entry.Reload();
                            }

                            aer.Set();
                            // The reloaded entries lose the closed status set above, and the
                            // caller gets this error instead.
                            throw new Exception("Prilikom zaključenja liste je došlo do nepredviđene promene podataka.");
                        }
                    }
                    else
                    {
                        aer.Set();
                    }
                }
                else
                {
                    aer.Set();
                }
            }
            catch (Exception ex)
            {
                aer.Set();
                throw ex;
            }

            return logID;
        }
        /// <summary>
        /// Saves whatever the context has pending, under the lock; on a conflict the entries are
        /// reloaded, discarding their pending edits, and an error is thrown.
        /// </summary>
        public void saveChanges()
        {
            aer.WaitOne();

            try
            {
                try
                {
                    model.SaveChanges();
                }
                catch (DbUpdateConcurrencyException dbEntriesException)
                {
                    foreach (var entry in dbEntriesException.Entries)
                    {
                        entry.Reload();
                    }

                    throw new Exception("Redovi su promenjeni na drugoj stanici. Proverite gde se još radi sa ovom porudžbinom.");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                aer.Set();
            }
        }
        /// <summary>
        /// Reads straight from the context without the lock: orders with at least one line asking
        /// for a positive trazeno and a status from Nov up to but not including Zatvoren.
        /// </summary>
        public List<PorudzbineSignalling> pribaviListuAktivnihPorudzbina()
        {
            List<PorudzbineSignalling> porudzbineData = null;

            try
            {
                IQueryable<PorudzbineSignalling> qry = model.PorudzbineSignalling.Where(pr => pr.PorudzbineRazmena.Any(i => i.trazeno > 0)).Where(pr => pr.stID >= (byte)StatusiEnum.ESTATPOR.Nov && pr.stID < (byte)StatusiEnum.ESTATPOR.Zatvoren).Select(pr => pr);

                porudzbineData = qry.ToList();
            }
            catch (Exception ex)
            {
                throw new Exception("Došlo je do greške prilikom pribavljanja liste aktivnih porudzbina.", ex);
            }

            return porudzbineData;
        }
        /// <summary>
        /// Empties the bound list and the lookup; its only caller, detachOrder, holds the lock.
        /// </summary>
        private void clearLines()
        {
            allLines.Clear();
            if (allLinesDict != null)
            {
                allLinesDict.Clear();
            }
        }
        /// <summary>
        /// Replaces the loaded set: closeOrders detaches every order and renews the context first,
        /// so syncOrders then loads the given numbers into a fresh context.
        /// </summary>
        public String[] loadOrders(String[] keys)
        {
            try
            {
                closeOrders();
                return syncOrders(keys);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Adds orders to the loaded set by number and rebuilds the lines of all loaded orders.
        /// Only numbers not loaded before are returned; numbers already loaded are activated and
        /// logged again but not returned, and numbers not found or in another state are left out.
        /// </summary>
        public String[] syncOrders(String[] keys)
        {
            aer.WaitOne();
            List<String> ret = new List<String>();
            try
            {
                // Null or empty keys leave the loaded set and the lines unchanged.
                if (keys != null && keys.Length > 0)
                {
                    // The orders with these numbers in states 1 to 3 are set to 2 and their
                    // activation is logged; a save conflict reloads them and tries again.
                    List<PorudzbineSignalling> qry = model.PorudzbineSignalling.Where(ord => keys.Contains(ord.brojPorudzbine) && ord.stID >= (byte)StatusiEnum.ESTATPOR.Nov && ord.stID < (byte)StatusiEnum.ESTATPOR.Zatvoren).ToList();
                    Boolean retry = false;
                    Int32 tries = 3;
                    do
                    {
                        retry = false;
                        foreach (PorudzbineSignalling ps in qry)
                        {
                            ObjectParameter dokLogID = new ObjectParameter("dokLogID", typeof(int));
                            ps.stID = (byte)StatusiEnum.ESTATPOR.Aktivan;
                            // The activation log returns the document log ID that later close and
                            // suspend calls use; a DBNull output keeps the earlier dokLogID.
                            model.SELVARO_P_ZavediPristupDokumentuAktivaciju(SolviTec.AAA.Authorization.credentials.stmodLogID, ps.pID, dokLogID);
                            if (dokLogID.Value != DBNull.Value)
                            {
                                ps.dokLogID = (Int32)dokLogID.Value;
                            }
                            // A retry runs this loop again, so the ContainsKey check keeps one
                            // entry per order and one returned number.
                            if (!porudzbine.ContainsKey(ps.pID))
                            {
                                porudzbine.Add(ps.pID, ps);
                                ret.Add(ps.brojPorudzbine);
                            }
                        }
                        try
                        {
                            model.SaveChanges();
                        }
                        catch (DbUpdateConcurrencyException dbEntriesException)
                        {
                            foreach (var entry in dbEntriesException.Entries)
                            {
                                entry.Reload();
                            }
                            // Up to three retries; once they are used up the loop simply ends and
                            // the lines below are still built.
                            if (tries-- > 0) retry = true;
                        }
                    } while (retry);

                    // The lines of all loaded orders are built again, each with its article, unit
                    // and the baskets of its task.
                    allLines.Clear();
                    // A new dictionary is created rather than the old one being cleared.
                    allLinesDict = new Dictionary<Int32, LinijaPorudzbineKomplet>();
                    foreach (PorudzbineSignalling ps in porudzbine.Values)
                    {
                        // Each order's lines go in brReda order; the order of orders follows the
                        // dictionary.
                        foreach (PorudzbineRazmena pr in ps.PorudzbineRazmena.OrderBy(i => i.brReda))
                        {
                            // PZKorpe gets the basket rows of the line's task, or an empty list
                            // when the line has no task row; ToList makes a separate list, which
                            // later changes only through proveriKorpe and deaktivirajkorpu.
                            LinijaPorudzbineKomplet lpk = new LinijaPorudzbineKomplet
                            {
                                porudzbinaSig = ps,
                                porudzbinaRed = pr,
                                artikal = pr.Artikli,
                                jedm = pr.JediniceMere,
                                PZKorpe = pr.PorudzbineZadaciLinije != null ? pr.PorudzbineZadaciLinije.PorudzbineZadaciLinijeKorpe.ToList() : new List<PorudzbineZadaciLinijeKorpe>()
                            };
                            allLines.Add(lpk);
                            // Keyed by paID; a paID seen twice throws, and the finally still
                            // releases the lock.
                            allLinesDict.Add(pr.paID, lpk);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                aer.Set();
            }

            return ret.ToArray();
        }
        /// <summary>
        /// Reloads the order so its current database status decides: only an order still active is
        /// suspended and logged, and any other is just dropped.
        /// </summary>
        public void detachOrder(PorudzbineSignalling ps)
        {
            aer.WaitOne();
            try
            {
                model.Entry(ps).Reload();
                if (ps.stID == (byte)StatusiEnum.ESTATPOR.Aktivan)
                {
                    ObjectParameter logoutOK = new ObjectParameter("logoutOK", typeof(bool));
                    ObjectParameter dokID = new ObjectParameter("dokID", typeof(int));

                    ps.stID = (byte)StatusiEnum.ESTATPOR.Suspendovan;

                    model.SELVARO_P_ZavediPristupDokumentuSuspenziju(ps.dokLogID, logoutOK, dokID);
                }

                // Removed from the dictionary before the save, so the order leaves the loaded set
                // even if the save then throws.
                porudzbine.Remove(ps.pID);


                model.SaveChanges();
                // With all lines cleared, the next poll starts from a null version.
                previousVersion = null;
                // Clears the lines of every loaded order, not only this one; they come back only
                // when syncOrders runs.
                clearLines();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                aer.Set();
            }
        }
        /// <summary>
        /// Each detachOrder removes the first entry, so the loop shrinks the dictionary until it is
        /// empty; an error stops it with the remaining orders still loaded.
        /// </summary>
        public void closeOrders()
        {
            kodJID = null;
            deklTipID = null;

            while (porudzbine.Any())
            {
                detachOrder(porudzbine.First().Value);
            }

            // detachOrder took and released the lock for each order; the context is renewed under
            // a separate hold.
            aer.WaitOne();
            try
            {
                // Disposing and replacing the context drops all tracked entities and any pending
                // edits.
                model.Dispose();
                model = ModelFactory.getSELVAROModel();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                aer.Set();
            }
        }
        /// <summary>
        /// Uses all loaded orders.
        /// </summary>
        public List<List<SELVARO_VW_PorudzbineKomplet>> listaNedostajucihPoListama()
        {
            return this.listaNedostajucihPoListama(null);
        }
        /// <summary>
        /// Groups the view's rows with a positive nedostaje by pID, one list per order; returns
        /// null, not an empty list, when there are none.
        /// </summary>
        public List<List<SELVARO_VW_PorudzbineKomplet>> listaNedostajucihPoListama(Int32[] listeIDs)
        {
            aer.WaitOne();

            List<List<SELVARO_VW_PorudzbineKomplet>> lstToPrint = null;

            try
            {
                if (listeIDs == null)
                {
                    // Null means all loaded orders.
                    listeIDs = porudzbine.Keys.ToArray();
                }

                // The join with the ID array keeps only rows of those orders.
                var val = model
                .SELVARO_VW_PorudzbineKomplet
                    .Join(listeIDs,
                        pk => pk.pID,
                        pd => pd,
                        (pk, pd) => new { pk })
                    .Where(grp => grp.pk.nedostaje > 0).GroupBy(grp => grp.pk.pID, grp => grp.pk);

                // Any runs the query once, and the loop below runs it again to read the groups.
                if (val.Any())
                {
                    lstToPrint = new List<List<SELVARO_VW_PorudzbineKomplet>>();

                    foreach (var grp in val)
                    {
                        if (grp.Count() > 0)
                        {
                            List<SELVARO_VW_PorudzbineKomplet> newList = grp.ToList();
                            if (newList != null)
                            {
                                lstToPrint.Add(newList);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                aer.Set();
            }

            return lstToPrint;
        }
        /// <summary>
        /// Flat list of the view's rows with a positive nedostaje for all loaded orders, sorted by
        /// adrpolice; null when there are none.
        /// </summary>
        public List<SELVARO_VW_PorudzbineKomplet> listaNedostajucih()
        {
            aer.WaitOne();

            List<SELVARO_VW_PorudzbineKomplet> lstToPrint = null;

            try
            {
                var val = model
                .SELVARO_VW_PorudzbineKomplet
                    .Join(porudzbine.Keys,
                        pk => pk.pID,
                        pd => pd,
                        (pk, pd) => new { pk })
                    .Where(grp => grp.pk.nedostaje > 0)
                    .OrderBy(k => k.pk.adrpolice)
                    .Select(v => v.pk);

                if (val.Any())
                {
                    lstToPrint = val.ToList();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                aer.Set();
            }

            return lstToPrint;
        }
        /// <summary>
        /// Uses all loaded orders.
        /// </summary>
        public List<List<SELVARO_VW_PorudzbineKomplet>> listaZaPakovanjePoListama(Boolean stampajSve)
        {
            return listaZaPakovanjePoListama(stampajSve, null);
        }
        /// <summary>
        /// With stampajSve true every row of the orders is taken; with false only rows whose
        /// odvojeno and neodstampano are both above zero. The result is one list per pID, or null
        /// when no row qualifies.
        /// </summary>
        public List<List<SELVARO_VW_PorudzbineKomplet>> listaZaPakovanjePoListama(Boolean stampajSve, Int32[] listeIDs)
        {
            aer.WaitOne();

            IQueryable<SELVARO_VW_PorudzbineKomplet> val;
            List<List<SELVARO_VW_PorudzbineKomplet>> lstToPrint = null;

            try
            {
                if (listeIDs == null)
                {
                    listeIDs = porudzbine.Keys.ToArray();
                }
                val = model.SELVARO_VW_PorudzbineKomplet.Join(listeIDs,
                        pk => pk.pID,
                        pd => pd,
                        (pk, pd) => pk);

                if (!stampajSve)
                {
                    val = val.Where(i => i.odvojeno > 0 && i.neodstampano > 0);
                }

                if (val.Any())
                {
                    lstToPrint = new List<List<SELVARO_VW_PorudzbineKomplet>>();

                    // Grouping by pID gives one list per order.
                    var grps = val.GroupBy(i => i.pID);

                    foreach (var i in grps)
                    {
                        lstToPrint.Add(i.ToList());
                    }
                }
                else
                {
                    lstToPrint = null;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                aer.Set();
            }

            return lstToPrint;
        }
        /// <summary>
        /// For each order named in the list, copies odvojeno into odstampano on every
        /// PorudzbineRazmena row of that order, not only the rows passed in, and saves once; a null
        /// list does nothing.
        /// </summary>
        public void potvrdiOstampano(List<SELVARO_VW_PorudzbineKomplet> lista)
        {
            aer.WaitOne();
            try
            {
                Int32[] idArr = new Int32[0];

                if (lista != null)
                {
                    // Distinct so each order is joined once.
                    idArr = lista.Select(pk => pk.pID).Distinct().ToArray();

                    var val = model.PorudzbineRazmena.Join(idArr,
                        pr => pr.pID,
                        pk => pk,
                        (pr, pk) => pr);

                    foreach (var pres in val)
                    {
                        pres.odstampano = pres.odvojeno;
                    }

                    model.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                aer.Set();
            }
        }
        /// <summary>
        /// Lines whose article number equals artNO; null when none match or when no lines are
        /// loaded.
        /// </summary>
        public List<LinijaPorudzbineKomplet> getLinesFormArtNo(String artNO)
        {
            List<LinijaPorudzbineKomplet> currentLinePorudzbina = null;

            aer.WaitOne();
            try
            {
                if (allLines != null && allLines.Count > 0)
                {
                    IEnumerable<LinijaPorudzbineKomplet> val = allLines.Where(i => i.artikal != null && i.artikal.artikal == artNO);
                    val = val.OrderBy(i => i.porudzbinaRed.pID);
                    // The second OrderBy becomes the main key, and because LINQ to Objects sorts
                    // stably the pID order survives only among equal brReda. Example: (pID 2,
                    // brReda 1), (pID 1, brReda 3), (pID 1, brReda 1) comes out as pID 1 row 1,
                    // pID 2 row 1, pID 1 row 3.
                    val = val.OrderBy(i => i.porudzbinaRed.brReda);

                    if (val.Any())
                    {
                        currentLinePorudzbina = val.ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Nije moguće pribaviti artikal iz broja artikla.", ex);
            }
            finally
            {
                aer.Set();
            }

            return currentLinePorudzbina;
        }
        /// <summary>
        /// Sum of pikirano over the task rows of one line, read without the lock.
        /// </summary>
        public Decimal? pribaviPikirano(Int32 paID)
        {
            Decimal? sPik = null;
            try
            {
                if (model != null)
                {
                    var q = model.PorudzbineZadaciLinije.Where(pk => pk.paID == paID).GroupBy(pk => pk.paID).Select(grp => grp.Sum(i => i.pikirano));
                    sPik = q.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Došlo je do problema prilikom pribavljanja stanja pikova. \n\r" + ex.Message, ex);
            }

            return sPik;
        }
        /// <summary>
        /// Polls with the stored version and the IDs of all loaded orders; with none loaded pIDs
        /// stays null and the overload returns false at once.
        /// </summary>
        public Boolean azurirajStanjePikova()
        {
            Int32[] pIDs = null;

            if (porudzbine != null && porudzbine.Count > 0)
            {
                pIDs = porudzbine.Keys.ToArray();
            }

            return azurirajStanjePikova(previousVersion, pIDs);
        }
        /// <summary>
        /// Reads pick amounts for the given orders from a stored procedure, stores them on the
        /// matching lines, raises previousVersion to the highest row version seen and rechecks each
        /// line's baskets. Returns true when the procedure returned rows, even if none of them
        /// matched a loaded line.
        /// </summary>
        public Boolean azurirajStanjePikova(Byte[] maxVersion, Int32[] pIDs)
        {
            // The wait is capped at 100 ms, so a poll that finds the lock held returns false
            // instead of blocking the caller; the finally calls Set only when the wait got the lock.
            Boolean lockTaken = aer.WaitOne(100);

            Boolean ret = false;

            try
            {
                if (lockTaken)
                {
                    if (model != null && pIDs != null)
                    {
                        // The order IDs go in as a table-valued parameter with one int column
                        // named n.
                        DataTable pIDsDT = new DataTable();
                        pIDsDT.Columns.Add(new DataColumn("n", typeof(Int32)));
                        foreach (Int32 pID in pIDs)
                        {
                            DataRow nR = pIDsDT.NewRow();
                            nR["n"] = pID;
                            pIDsDT.Rows.Add(nR);
                        }

                        using (MSWSQLConnectionFactory mkcf = new MSWSQLConnectionFactory())
                        {
                            using (SqlConnection kon = mkcf.createConnection())
                            {
                                // A second connection for proveriKorpe, because kon stays busy
                                // with the open reader while rows are read, and a connection with
                                // an open reader cannot run another command unless multiple active
                                // result sets are enabled.
                                using (SqlConnection kon2 = mkcf.createConnection())
                                {
                                    kon.Open();
                                    kon2.Open();
                                    // Initialize the command. 
                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.CommandText = "SELVARO_P_GetPikiraneVrednosti";
                                        cmd.Connection = kon;
                                        cmd.CommandType = CommandType.StoredProcedure;

                                        SqlParameter verParam = new SqlParameter("minV", maxVersion);
                                        SqlParameter pIDsParam = new SqlParameter("pIDs", SqlDbType.Structured);

                                        pIDsParam.Value = pIDsDT;

                                        cmd.Parameters.Add(verParam);
                                        cmd.Parameters.Add(pIDsParam);

                                        if (maxVersion != null)
                                        {
                                            verParam.Value = maxVersion;
                                        }

                                        using (SqlDataReader reader = cmd.ExecuteReader())
                                        {
                                            if (reader != null && reader.HasRows)
                                            {
                                                ret = true;

                                                Int32 paIDC = reader.GetOrdinal("paID");
                                                Int32 pikiranoC = reader.GetOrdinal("pikirano");
                                                Int32 verzijaC = reader.GetOrdinal("verzija");

                                                Int32 paID = 0;
                                                Decimal pikirano = 0;
                                                System.Data.SqlTypes.SqlBytes verzija = null;

                                                LinijaPorudzbineKomplet pk = null;
                                                PikiranoStanje stanje = null;
                                                while (reader.Read())
                                                {
                                                    paID = reader.GetInt32(paIDC);

                                                    // Rows for paIDs that are not in allLinesDict are
                                                    // skipped.
                                                    if (allLinesDict.TryGetValue(paID, out pk))
                                                    {
                                                        pikirano = reader.GetDecimal(pikiranoC);
                                                        verzija = reader.GetSqlBytes(verzijaC);

                                                        stanje = new PikiranoStanje { paID = paID, kolicina = pikirano, verzija = new Byte[8] };

                                                        // The row version is copied as its eight bytes.
                                                        verzija.Read(0L, stanje.verzija, 0, 8);

                                                        // SQL Server row versions are big-endian, so the
                                                        // bytes are reversed before BitConverter reads them
                                                        // on a little-endian machine. Example: 00 00 00 00
                                                        // 00 00 01 02 reversed reads as 0x0102, which is
                                                        // 258, and replaces a stored 257.
                                                        if (previousVersion == null || BitConverter.ToUInt64(previousVersion.Reverse().ToArray(), 0) < BitConverter.ToUInt64(stanje.verzija.Reverse().ToArray(), 0))
                                                        {
                                                            previousVersion = stanje.verzija;
                                                        }

                                                        // Each row gives the line a new PikiranoStanje
                                                        // object rather than editing the existing one.
                                                        pk.pikirano = stanje;

                                                        // Runs on kon2 while the reader keeps kon.
                                                        proveriKorpe(pk, kon2);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    kon.Close();
                                    kon2.Close();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Došlo je do problema prilikom pribavljanja stanja pikova. \n\r" + ex.Message, ex);
            }
            finally
            {
                if (lockTaken) aer.Set();
            }

            return ret;
        }

        /// <summary>
        /// Compares the basket rows held for one line with what the database reports and reloads
        /// them when the count or the version differs.
        /// </summary>
        private void proveriKorpe(LinijaPorudzbineKomplet pkom, SqlConnection kon)
        {
            SQLRowVersion vers = null;
            SQLRowVersion parVers = null;
            Int32 origKr = 0;
            Int32 parKr = 0;

            List<SQLRowVersion> vv;

            try
            {
                if (pkom.PZKorpe != null && pkom.PZKorpe.Count > 0)
                {
                    // Lowest version among the local basket rows, taken through SQLRowVersion's
                    // conversions; with no local rows vers stays null and origKr stays 0.
                    vv = pkom.PZKorpe.Select(i => (SQLRowVersion)i.version).ToList();
                    vers = (SQLRowVersion)vv.Min().bytevalue;
                    origKr = pkom.PZKorpe.Count;
                }

                using (SqlCommand pcom = new SqlCommand())
                {
                    pcom.Connection = kon;
                    pcom.CommandType = CommandType.StoredProcedure;
                    pcom.CommandText = "SELVARO_P_GetKorpeVersionByPaID";

                    SqlParameter paIDParam = new SqlParameter("paID", pkom.porudzbinaRed.paID);
                    // Outputs: the basket version and the number of basket rows the procedure
                    // reports for this paID.
                    SqlParameter kver = new SqlParameter("PKversion", SqlDbType.Timestamp);
                    SqlParameter kcount = new SqlParameter("PLineCount", SqlDbType.Int);

                    kver.Direction = ParameterDirection.Output;
                    kcount.Direction = ParameterDirection.Output;

                    pcom.Parameters.Add(paIDParam);
                    pcom.Parameters.Add(kver);
                    pcom.Parameters.Add(kcount);

                    pcom.ExecuteNonQuery();

                    // A DBNull version is turned into a null array before the conversion.
                    parVers = (SQLRowVersion)(kver.Value == DBNull.Value ? null : (Byte[])kver.Value);
                    parKr = kcount.Value != null ? (Int32)kcount.Value : 0;
                }

                // Any difference in count or version triggers a full reload of this line's basket
                // rows.
                if (parKr != origKr || parVers != vers)
                {
                    using (SqlCommand pcom = new SqlCommand())
                    {
                        pcom.Connection = kon;
                        pcom.CommandType = CommandType.StoredProcedure;
                        pcom.CommandText = "SELVARO_P_GetPorudzbineZadatkeLinijeKorpeByPaID";

                        SqlParameter paIDParam = new SqlParameter("paID", pkom.porudzbinaRed.paID);

                        pcom.Parameters.Add(paIDParam);

                        using (SqlDataReader reader = pcom.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                // The list is cleared only when rows came back, then refilled from
                                // the context.
                                pkom.PZKorpe.Clear();

                                Int32 kpIDC = reader.GetOrdinal("kpID");
                                Int32 paIDC = reader.GetOrdinal("paID");

                                while (reader.Read())
                                {
                                    // The context's own row, read anew, so that a scan or a basket change saves into it.
                                    PorudzbineZadaciLinijeKorpe pzk = model.PorudzbineZadaciLinijeKorpe.Find(reader.GetInt16(kpIDC), reader.GetInt32(paIDC));
                                    model.Entry(pzk).Reload();
                                    // The context's tracked row is added, so later edits to it go
                                    // out with the context's next save.
                                    pkom.PZKorpe.Add(pzk);

                                    // The signal is raised once for each row added.
                                    pkom.SignalKorpeChange();
                                }
                            }
                            else
                            {
                                // No rows on the server while baskets were held locally: the local
                                // list is emptied and one signal is sent.
                                if (vers != null || origKr > 0)
                                {
                                    pkom.PZKorpe.Clear();
                                    pkom.SignalKorpeChange();
                                }
                            }
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Moves a basket's outkol by razlika, positive or negative, keeping it between 0 and
        /// inkol, and saves. Example with outkol 3 and inkol 5: +2 gives 5 and is saved, while +3
        /// gives 6 and -4 gives -1, and both are refused with nothing changed.
        /// </summary>
        public Rezultat azurirajKorpu(Int32 paID, Decimal razlika, Int16? _korpaID) {
            Rezultat r;
            aer.WaitOne();
            try {
                if (allLines != null) {
                    var allRel = allLines.Where(pk => pk.porudzbinaRed.paID == paID);
                    if (allRel.Any()) {
                        // Only the first line with this paID is used.
                        LinijaPorudzbineKomplet pk = allRel.FirstOrDefault();
                        // A null _korpaID matches no basket row, so it ends in the not-found
                        // result.
                        PorudzbineZadaciLinijeKorpe pzkorpa = pk.PZKorpe.Where(i => i.kpID == _korpaID).FirstOrDefault();
                        if (pzkorpa != null) {
                            Decimal outkol = pzkorpa.outkol + razlika;
                            if (outkol < 0) {
                                r = new Rezultat(Rezultat.statusiRezultata.neDovoljnoArtikalaUKorpi, "Neispravna količina artikala.", pzkorpa);
                            }
                            else if (outkol > pzkorpa.inkol) {
                                r = new Rezultat(Rezultat.statusiRezultata.neDovoljnoArtikalaUKorpi, "U korpi nema dovoljno artikala.", pzkorpa);
                            }
                            else {
                                r = new Rezultat(Rezultat.statusiRezultata.sveOK, "Korpa OK", pzkorpa);

                                pzkorpa.outkol = outkol;
                                // A save failure, a conflict included, is wrapped with its message
                                // by the catch below.
                                model.SaveChanges();
                            }
                        }
                        else {
                            r = new Rezultat(Rezultat.statusiRezultata.artikalNePripadaKorpi, "Traženi artikal nije pronađen u korpi.", pzkorpa);
                        }

                    }
                    else {
                        r = new Rezultat(Rezultat.statusiRezultata.artikalNePripadaKorpi, "Tražena linija nije pronađena.");
                    }
                }
                else {
                    r = new Rezultat(Rezultat.statusiRezultata.artikalNePripadaKorpi, "Tražena linija nije pronađena.");
                }
            }
            catch (Exception ex) {
                throw new Exception("Došlo je do problema prilikom ažuriranja količina u korpi. \n\r" + ex.Message, ex);
            }
            finally {
                aer.Set();
            }

            return r;
        }
        /// <summary>
        /// Removes this basket's row from every loaded line and deletes it in the context, then
        /// saves all deletions at once; lines without that basket are left alone.
        /// </summary>
        public void deaktivirajkorpu(Int16 korpaID) {
            aer.WaitOne();
            try {
                if (allLines != null) {
                    Int32[] pids = porudzbine.Keys.ToArray();
                    // Restricted to lines of the currently loaded orders.
                    IEnumerable<LinijaPorudzbineKomplet> allRel = allLines.Where(pk => pids.Contains(pk.porudzbinaSig.pID));
                    if (allRel.Any()) {
                        foreach (LinijaPorudzbineKomplet pk in allRel) {
                            PorudzbineZadaciLinijeKorpe pzkorpa = pk.PZKorpe.Where(i => i.kpID == korpaID).FirstOrDefault();

                            if (pzkorpa != null) {
                                // Removed from both the line's list and the context, so the bound
                                // line and the database agree after the save.
                                pk.PZKorpe.Remove(pzkorpa);
                                model.PorudzbineZadaciLinijeKorpe.Remove(pzkorpa);
                            }
                        }

                        // Saves only when at least one loaded line was checked.
                        model.SaveChanges();
                    }
                }
            }
            catch (Exception ex) {
                throw new Exception("Došlo je do problema prilikom ažuriranja količina u korpi. \n\r" + ex.Message, ex);
            }
            finally {
                aer.Set();
            }
        }

        /// <summary>
        /// Asks a stored procedure to unlink all baskets of the order with this number, without the
        /// lock and without changing local lists; a number that is not loaded passes a null ID.
        /// </summary>
        public void deaktivirajSvekorpe(String brojPorudzbine) {
            try {
                if (allLines != null) {
                    Int32? listID = listNameToListID(brojPorudzbine);

                    model.SELVARO_P_RazveziKorpeBypID(listID, SolviTec.AAA.Authorization.credentials.stmodLogID);
                }
            }
            catch (Exception ex) {
                throw new Exception("Došlo je do problema prilikom deaktivacije korpi za listu " + brojPorudzbine + ". \n\r" + ex.Message, ex);
            }
        }
        #region IDisposable Support

        /// <summary>
        /// Runs once: closeOrders detaches the orders and renews the context, and that renewed
        /// context and the event are then disposed.
        /// </summary>
        public void Dispose() {
            if (!disposing) {
                this.disposing = true;
                if (porudzbine != null) {
                    this.closeOrders();
                }

                model.Dispose();
                aer.Dispose();
            }
        }
        #endregion
    }
}
