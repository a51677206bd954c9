/*
 * Keeps a set of active goods-receipt documents (PrijemiSignalling) for one supplier delivery
 * number in one Entity Framework context, with their lines flattened into a bindable list, and
 * records received quantities against those lines. syncOrders or loadOrders claims the open
 * documents, logs their activation and builds the line list. ubaciArtikal, ubaciArtikalByArtNo and
 * azurirajArtikal then raise or change received quantities. When the delivery has pallets, a
 * pallet must first be activated with ucitajPaletu, and each change is also booked as a withdrawal
 * from that pallet. zakljuciListe marks the documents finished, while closeOrders suspends them,
 * clears the state and replaces the context. Several methods serialise through one AutoResetEvent,
 * and saves that hit an optimistic concurrency conflict are reloaded and retried up to three more
 * times.
 */
using SolviTec.AAA;
using SolviTec.DataFactories;
using SolviTec.Retdata;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Transactions;
using static SolviTec.Retdata.Rezultat;

namespace SolviTec
{
    namespace Prijem
    {
        public class AktivniPrijemi
        {
            /// <summary>
            /// Used as a lock: it starts signalled, and each guarded method takes it with WaitOne
            /// and releases it with Set in a finally block. An AutoResetEvent is not reentrant, so
            /// a guarded method that called another guarded method while holding it would block for
            /// good. ubaciArtikalByArtNo and loadOrders call guarded methods one after another, not
            /// nested inside each other.
            /// </summary>
            private AutoResetEvent aer;
            /// <summary>
            /// Context shared by every query and save here. closeOrders disposes it and creates a
            /// new one, so entities loaded before that belong to a disposed context.
            /// </summary>
            private SELVAROEntities model;
            /// <summary>
            /// Active documents keyed by prID. syncOrders adds to it and closeOrders empties it. It
            /// is created in the constructor and never set to null in this class, so the null
            /// checks on it always pass.
            /// </summary>
            private Dictionary<int, PrijemiSignalling> prijemi;
            /// <summary>
            /// One entry per line of every active document, bundled with its document, article and
            /// unit. It is rebuilt after a successful save in syncOrders and cleared in
            /// closeOrders.
            /// </summary>
            private BindingList<PrijemKomplet> allLines;
            /// <summary>
            /// Set by syncOrders when any pallet row exists for the supplier delivery id of the
            /// active documents. While it is true and no pallet is active, quantity changes are
            /// refused with potrebnaPaleta.
            /// </summary>
            public bool postojePalete { get; set; }
            public Palete Paleta { get; set; }
            /// <summary>
            /// Items of the active pallet keyed by artID. It is built with ToDictionary, so a
            /// pallet holding two items with the same artID makes ucitajPaletu throw.
            /// </summary>
            public Dictionary<int, PaleteArtikli> PaleteArtikli { get; set; }
            public Dictionary<int, PrijemiSignalling> Prijemi
            {
                get
                {
                    return prijemi;
                }
            }
            public BindingList<PrijemKomplet> Linije
            {
                get
                {
                    return allLines;
                }
            }

            /// <summary>
            /// Supplier delivery id of whichever document the dictionary enumerates first. It is
            /// null when no document is active or its header is null.
            /// </summary>
            public int? priDobID
            {
                get
                {
                    return prijemi?.Values.FirstOrDefault()?.PrijemiHederi?.priDobID;
                }
            }

            /// <summary>
            /// Lets Dispose run its body only once.
            /// </summary>
            private bool disposing = false;

            /// <summary>
            /// The event starts signalled, so the first guarded call goes through without waiting.
            /// </summary>
            public AktivniPrijemi()
            {
                model = ModelFactory.getSELVAROModel();
                prijemi = new Dictionary<int, PrijemiSignalling>();
                aer = new AutoResetEvent(true);
                allLines = new BindingList<PrijemKomplet>();
            }
            /// <summary>
            /// Activates a pallet by its id. Only one pallet may be active, so the current one must
            /// be released with zatvoriPaletu first. Throws when plID is null or no row has it.
            /// </summary>
            public void ucitajPaletu(int? plID)
            {
                if (this.Paleta != null)
                {
                    throw new Exception("Paleta je već aktivna. " + this.Paleta.loadNumber + ":" + this.Paleta.palletReference);
                }

                if (plID != null)
                {
                    var pal = model.Palete.FirstOrDefault(i => i.plID == plID);
                    if (pal == null)
                    {
                        throw new Exception("Paleta nije pronađena u bazi podataka.");
                    }
                    this.Paleta = pal;
                    // Snapshot of the pallet's items for the per-article lookups in UpdatePaleta.
                    this.PaleteArtikli = Paleta.PaleteArtikli.ToDictionary(i => i.artID, p => p);
                }
                else
                {
                    throw new Exception("Paleta nije pronađena jer nije dostavljen plID.");
                }
            }

            /// <summary>
            /// Looks up a pallet by load number and pallet reference together. The pair must match
            /// exactly one row; zero or several matches throw, naming both values.
            /// </summary>
            public void ucitajPaletu(string LoadRefNo, string PalletRefNo)
            {
                if (Paleta != null)
                {
                    throw new Exception("Paleta je već aktivna. " + this.Paleta.loadNumber + ":" + this.Paleta.palletReference);
                }

                var pls = model.Palete.Where(i => i.palletReference == PalletRefNo && i.loadNumber == LoadRefNo).ToArray();
                if (pls.Length > 1)
                {
                    throw new Exception("Zadati podaci o paleti (" + LoadRefNo + ":" + PalletRefNo + ") su pronađeni za više od jedne palete.");
                }
                if (pls.Length == 0)
                {
                    throw new Exception("Paleta sa podacima: " + LoadRefNo + ":" + PalletRefNo + " nije pronađena u bazi podataka.");
                }

                Paleta = pls.FirstOrDefault();
                this.PaleteArtikli = Paleta.PaleteArtikli.ToDictionary(i => i.artID, p => p);
            }

            /// <summary>
            /// Clears PaleteArtikli and Paleta, and throws when no pallet is active. closeOrders
            /// calls it only when a pallet is set.
            /// </summary>
            public void zatvoriPaletu()
            {
                if (Paleta == null)
                {
                    throw new Exception("Ni jedna Paleta nije aktivna.");
                }
                this.PaleteArtikli.Clear();
                Paleta = null;
            }

            /// <summary>
            /// Adds one order unit (the article's faktorp) of the article with this article number.
            /// </summary>
            public Rezultat ubaciArtikalByArtNo(string artNo)
            {
                return ubaciArtikalByArtNo(artNo, null);
            }

            /// <summary>
            /// Resolves the article number through getLinesFormArtNo and hands the artID of the
            /// first matching line to ubaciArtikal, which then chooses among all lines of that
            /// article. getLinesFormArtNo and ubaciArtikal each take and release the lock
            /// themselves, so it is not held between the two calls.
            /// </summary>
            public Rezultat ubaciArtikalByArtNo(string artNo, decimal? kolicina)
            {
                Rezultat rez;
                try
                {
                    if (prijemi != null && allLines != null)
                    {
                        // When pallets exist for the delivery, nothing is looked up until a pallet
                        // is active.
                        if (Paleta == null && postojePalete)
                        {
                            rez = new Rezultat(statusiRezultata.potrebnaPaleta, "Potrebno je aktivirati paletu.", null);
                        }
                        else
                        {
                            var lns = getLinesFormArtNo(artNo);
                            if (lns != null && lns.Count > 0)
                            {
                                rez = ubaciArtikal(lns.FirstOrDefault().art.artID, kolicina);
                            }
                            else
                            {
                                // getLinesFormArtNo returns null, not an empty list, when nothing
                                // matches, so both cases end here.
                                rez = new Rezultat(statusiRezultata.nemaArtikla, "Ne postoji artikal.", artNo);
                            }
                        }
                    }
                    else
                    {
                        rez = new Rezultat(statusiRezultata.nemaDokumenta, "Ne postoji prijemnica.", null);
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
                return rez;
            }

            /// <summary>
            /// Reloads the line's row, article and unit from the database, which drops any unsaved
            /// edits to them. Parts that are null are skipped.
            /// </summary>
            public void osveziPodatkeLinije(PrijemKomplet prk)
            {
                if (model != null)
                {
                    if (prk.prijemRed != null)
                        model.Entry(prk.prijemRed).Reload();
                    if (prk.art != null)
                        model.Entry(prk.art).Reload();
                    if (prk.jed != null)
                        model.Entry(prk.jed).Reload();
                }
            }

            /// <summary>
            /// Adds kolicina, which may be negative, to the line's received quantity and saves it,
            /// also booking it against the active pallet. Example with primljeno 4 and potrebno 10:
            /// kolicina 2 gives 6 and is saved, kolicina -5 gives -1 and is refused, and kolicina 7
            /// gives 11 and is refused as more than needed. Unlike ubaciArtikal, it does not wait
            /// on the lock.
            /// </summary>
            public Rezultat azurirajArtikal(PrijemKomplet prk, decimal kolicina)
            {
                Rezultat result = null;
                int tries = 3;
                // Received quantity before this call. After a concurrency conflict it shows
                // whether another station changed the line.
                decimal pristignuto = prk.prijemRed.primljeno;
                bool doRetry = false;
                // The target is computed once, before the loop, and a retry reuses it. That holds
                // only because a retry happens just when the reloaded value still equals
                // pristignuto.
                decimal provkol = prk.prijemRed.primljeno + kolicina;
                if (provkol >= 0)
                {
                    do
                    {
                        if (Paleta == null && postojePalete)
                        {
                            result = new Rezultat(statusiRezultata.potrebnaPaleta, "Potrebno je aktivirati paletu.", null);
                            return result;
                        }

                        doRetry = false;
                        if (prk.prijemRed.potrebno >= provkol)
                        {
                            prk.prijemRed.primljeno = provkol;
                            prk.prijemRed.tlastchange = DateTime.Now;
                            // UpdatePaleta reads the change from primljenoDelta, so it must be set
                            // before that call.
                            prk.primljenoDelta = kolicina;
                            if (Paleta != null)
                            {
                                try
                                {
                                    // A zero change writes no pallet withdrawal. A negative change
                                    // is not greater than a remaining stock of zero or more, so it
                                    // is written as a negative withdrawal.
                                    if (kolicina != 0) UpdatePaleta(prk);
                                }
                                catch (Exception ex)
                                {
                                    // Undoes the in-memory change to the line, so a later
                                    // SaveChanges does not store the refused quantity.
                                    model.Entry(prk.prijemRed).Reload();
                                    result = new Rezultat(statusiRezultata.nemaStanjaPaleta, BasicUtils.ExceptionProcessing.ExtractMessage(ex), null);
                                    return result;
                                }
                            }
                            try
                            {
                                // Saves the line and any pallet withdrawal in one call. The
                                // change-log entry is written only after the save succeeds.
                                model.SaveChanges();
                                ZavediPromenuVrednostiLinije(prk.prisig.dokLogID, DnevnikTipoviAktivnosti.TIPAKTIVNOSTI.ažuriranjeKoličineLinije, prk.prijemRed.praID, provkol, kolicina, DnevnikTipoviGresaka.TIPGRESKE.bezGreske, this.Paleta?.plID);
                                result = new Rezultat(statusiRezultata.sveOK, "Operacija OK.", prk);
                                result.kolicina = kolicina;
                                // True on every success here, since the quantity always comes from
                                // the caller.
                                result.overrideFaktoraPorudzbine = true;
                            }
                            catch (DbUpdateConcurrencyException dbuex)
                            {
                                // Reload takes the values the other station saved, so the check
                                // below sees the current quantity.
                                dbuex.Entries.Single().Reload();
                                // The withdrawal of the failed attempt was not saved; it is dropped so
                                // that a retry adds only its own.
                                foreach (var ps in model.ChangeTracker.Entries<PaleteSkidanja>().Where(i => i.State == EntityState.Added).ToList()) ps.State = EntityState.Detached;
                                // The post-decrement from 3 allows three retries, four attempts in
                                // all. A retry happens only while the reloaded quantity still
                                // equals the starting value; otherwise the caller is asked to
                                // check the new value.
                                if (tries-- > 0 && prk.prijemRed.primljeno == pristignuto)
                                {
                                    doRetry = true;
                                }
                                else
                                {
                                    result = new Rezultat(statusiRezultata.faliledAtomicity, "Količina je ažurirana na drugoj stanici. Proverite novu vrednost, pa pokušajte ponovo.", prk);
                                }

                            }
                        }
                        else
                        {
                            result = new Rezultat(statusiRezultata.faliledAtomicity, "Nova količina je veća od potrebne količine.", prk);
                        }
                    } while (doRetry);
                }
                else
                {
                    result = new Rezultat(statusiRezultata.faliledAtomicity, "Ažurirana količina ne može biti manja od nule.", prk);
                }

                return result;
            }

            /// <summary>
            /// Books prk.primljenoDelta as a withdrawal from the active pallet's item for the
            /// line's article, after checking it against what is left. What is left is
            /// pritm.potrebno minus the sum of saved withdrawals for that item; the query sees only
            /// saved rows. Example: potrebno 10, saved withdrawals 7, delta 4; since 4 &gt; 3, it
            /// throws. The new row is only added to the context, and the caller's SaveChanges
            /// writes it.
            /// </summary>
            private void UpdatePaleta(PrijemKomplet prk)
            {
                try
                {
                    if (this.PaleteArtikli.ContainsKey(prk.art.artID))
                    {
                        var pritm = this.PaleteArtikli[prk.art.artID];
                        // The cast to decimal? makes Sum over no rows yield null instead of
                        // throwing.
                        var skinuto = model.PaleteSkidanja.Where(i => i.plArtID == pritm.plArtID).Sum(i => (decimal?)i.skinuto);
                        // With no earlier withdrawals the whole item quantity is available. The
                        // two branches differ only in their messages.
                        if (skinuto == null || skinuto == 0)
                        {
                            if (prk.primljenoDelta > pritm.potrebno)
                            {
                                throw new Exception(String.Format("Uložena količina od: {0:0.##}, je veća od stanja na paleti: {1:0.##}.", prk.primljenoDelta, pritm.potrebno));
                            }
                            else
                            {
                                model.PaleteSkidanja.Add(new PaleteSkidanja()
                                {
                                    plArtID = pritm.plArtID,
                                    skinuto = prk.primljenoDelta ?? 0,
                                    vremeSkidanja = DateTime.Now
                                });
                            }
                        }
                        else
                        {
                            if (prk.primljenoDelta > (pritm.potrebno - skinuto))
                            {
                                throw new Exception(String.Format("Uložena količina od: {0:0.##}, je veća od preostalog stanja na paleti: {1:0.##}.", prk.primljenoDelta, pritm.potrebno - skinuto));
                            }
                            else
                            {
                                model.PaleteSkidanja.Add(new PaleteSkidanja()
                                {
                                    plArtID = pritm.plArtID,
                                    skinuto = prk.primljenoDelta ?? 0,
                                    vremeSkidanja = DateTime.Now
                                });
                            }
                        }
                    }
                    else
                    {
                        // An article that is not on the active pallet is refused as well.
                        throw new Exception("Artikal " + prk?.art?.artikal + " nije pronađen na paleti " + Paleta?.loadNumber + ":" + Paleta?.palletReference + ".");
                    }
                }
                catch (Exception ex)
                {
                    // Every failure, including the ones thrown above, reaches the caller as one
                    // exception whose inner exception holds the cause.
                    throw new Exception(" Došlo je do problema prilikom ažuriranja količine na paleti.", ex);
                }
            }

            /// <summary>
            /// Adds one order unit (faktorp) of the article.
            /// </summary>
            public Rezultat ubaciArtikal(int artID)
            {
                return ubaciArtikal(artID, null);
            }

            /// <summary>
            /// Adds kolicina, or the article's faktorp when it is null, to the first line of the
            /// article that can take it, in brReda order. A line that would go over potrebno gives
            /// previšeSkenirano, and the next line is tried. The loop stops at the first success;
            /// otherwise the last line's result is returned. Example: two lines with potrebno 5,
            /// primljeno 5 and 2, and faktorp 1. The first would reach 6 and is skipped; the second
            /// goes to 3 and is saved.
            /// </summary>
            public Rezultat ubaciArtikal(int artID, decimal? kolicina)
            {
                Rezultat result;
                // Ends up in overrideFaktoraPorudzbine on success.
                bool increment = kolicina != null;
                aer.WaitOne();
                try
                {
                    if (prijemi != null && allLines != null)
                    {
                        // Lines come from allLines, so only documents loaded by syncOrders are
                        // searched.
                        var reslst = allLines.Where(pr => pr.art.artID == artID).OrderBy(pr => pr.prijemRed.brReda).ToList();
                        if (reslst.Count > 0)
                        {
                            result = null;
                            foreach (var res in reslst)
                            {
                                // The line is reloaded first, so the check against potrebno uses
                                // the saved quantity.
                                model.Entry(res.prijemRed).Reload();
                                // The retry budget is counted per line.
                                int tries = 3;
                                // faktorp is taken once and reused for later lines; increment tells
                                // only whether the caller gave the quantity.
                                if (kolicina == null)
                                {
                                    kolicina = res.art.faktorp;
                                    increment = false;
                                }

                                if (kolicina != null)
                                {
                                    // This result does not stop the loop, so every line of the
                                    // article gets the same answer.
                                    if (Paleta == null && postojePalete)
                                    {
                                        result = new Rezultat(statusiRezultata.potrebnaPaleta, "Potrebno je aktivirati paletu.", null);
                                    }
                                    else
                                    {
                                        bool retry = false;
                                        do
                                        {
                                            retry = false;
                                            // Recomputed on every pass, so after a conflict the
                                            // quantity is added on top of the value another
                                            // station saved.
                                            decimal? provkol = kolicina + res.prijemRed.primljeno;
                                            if (res.prijemRed.potrebno >= provkol)
                                            {
                                                res.prijemRed.primljeno = provkol.Value;
                                                res.prijemRed.tlastchange = DateTime.Now;
                                                res.primljenoDelta = kolicina;
                                                try
                                                {
                                                    if (Paleta != null)
                                                    {
                                                        try
                                                        {
                                                            UpdatePaleta(res);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            model.Entry(res.prijemRed).Reload();
                                                            // Returning inside the try still runs the finally
                                                            // block, which releases the lock.
                                                            return new Rezultat(statusiRezultata.nemaStanjaPaleta, BasicUtils.ExceptionProcessing.ExtractMessage(ex), res);
                                                        }
                                                    }

                                                    model.SaveChanges();
                                                    ZavediPromenuVrednostiLinije(res.prisig.dokLogID, DnevnikTipoviAktivnosti.TIPAKTIVNOSTI.ažuriranjeKoli4inePoJedinici, res.prijemRed.praID, provkol, kolicina, DnevnikTipoviGresaka.TIPGRESKE.bezGreske, this.Paleta?.plID);
                                                    result = new Rezultat(statusiRezultata.sveOK, "Operacija OK.", res);
                                                    result.kolicina = kolicina;
                                                    result.overrideFaktoraPorudzbine = increment;
                                                }
                                                catch (DbUpdateConcurrencyException dbuex)
                                                {
                                                    // Set before the retry decision. When the retries
                                                    // run out, it stays as this line's result and the
                                                    // outer loop goes on to the next line.
                                                    result = new Rezultat(statusiRezultata.nemaDokumenta, "Podaci su menjani u međuvremenu.", res);
                                                    dbuex.Entries.Single().Reload();
                                                    // The withdrawal of the failed attempt was not saved; it
                                                    // is dropped so that a retry adds only its own.
                                                    foreach (var ps in model.ChangeTracker.Entries<PaleteSkidanja>().Where(i => i.State == EntityState.Added).ToList()) ps.State = EntityState.Detached;
                                                    // Starting from 3, the post-decrement allows three
                                                    // retries per line.
                                                    if (tries-- > 0)
                                                        retry = true;
                                                }
                                            }
                                            else
                                            {
                                                result = new Rezultat(statusiRezultata.previšeSkenirano, "Previše skenirano.", res);
                                            }
                                        } while (retry);
                                    }
                                }
                                else
                                {
                                    result = new Rezultat(statusiRezultata.faliledAtomicity, "Količina nije mogla biti utvrđena.", res);
                                }

                                // Any other result, including potrebnaPaleta and a failed save,
                                // lets the next line be tried.
                                if (result != null && result.status == statusiRezultata.sveOK)
                                    break;
                            }
                        }
                        else
                        {
                            result = new Rezultat(statusiRezultata.nemaArtikla, "Ne postoji artikal.", artID);
                        }
                    }
                    else
                    {
                        result = new Rezultat(statusiRezultata.nemaDokumenta, "Ne postoji prijemnica.", null);
                    }
                }
                catch (Exception ex)
                {
                    result = null;
                    throw ex;
                }
                finally
                {
                    // Released on every exit, including the early return and a thrown exception.
                    aer.Set();
                }
                return result;
            }

            /// <summary>
            /// Calls the stored procedure that logs a change of a line value, and returns the new
            /// log id from its output parameter, or null when it comes back as DBNull. The error
            /// type is passed as null for bezGreske and as its short value otherwise.
            /// </summary>
            private int? ZavediPromenuVrednostiLinije(int? dokLogID, DnevnikTipoviAktivnosti.TIPAKTIVNOSTI tipAktivnosti, int? praID, decimal? vrednost, decimal? deltavrednost, DnevnikTipoviGresaka.TIPGRESKE tipgreske, int? plID)
            {
                var redmodLogID = new System.Data.Entity.Core.Objects.ObjectParameter("redmodLogID", typeof(Int32));
                short? tgr = null;
                if (tipgreske != DnevnikTipoviGresaka.TIPGRESKE.bezGreske)
                {
                    tgr = (short)tipgreske;
                }
                model.SELVARO_P_ZavediPromenuVrednostiLinije(dokLogID, (short)tipAktivnosti, praID, vrednost, deltavrednost, null, null, tgr, redmodLogID);
                return (int?)(redmodLogID.Value == DBNull.Value ? null : redmodLogID.Value);
            }

            /// <summary>
            /// Returns a new list, so callers can change it without touching the dictionary.
            /// </summary>
            public List<int> getAktivneIDovePrijema()
            {
                List<int> ret = new List<int>();
                if (prijemi != null)
                {
                    ret = prijemi.Keys.ToList();
                }

                return ret;
            }

            /// <summary>
            /// Document numbers in dictionary enumeration order, one per active document.
            /// </summary>
            public List<string> getAktivneBrojevePrijema()
            {
                List<string> ret = new List<string>();
                if (prijemi != null)
                {
                    foreach (var item in prijemi.Values)
                    {
                        ret.Add(item.brojPrijema);
                    }
                }
                return ret;
            }

            /// <summary>
            /// Distinct delivery numbers of the active documents, taking one value per group.
            /// </summary>
            public List<string> getAktivneBrojeveIsporukeDob()
            {
                List<string> ret = new List<string>();
                if (prijemi != null)
                {
                    var distincts = prijemi.Values.GroupBy(pt => pt.PrijemiHederi.brojIsporukeDob).Select(gpt => gpt.FirstOrDefault().PrijemiHederi.brojIsporukeDob);
                    if (distincts.Any())
                    {
                        ret = distincts.ToList();
                    }
                }
                return ret;
            }

            /// <summary>
            /// prID of the first active document with this number, or null when none has it.
            /// </summary>
            private int? listNameToListID(string brojPrijema)
            {
                int? ret = null;
                if (prijemi != null)
                {
                    var ret0 = (from i in prijemi.Values
                                where i.brojPrijema == brojPrijema
                                select i);
                    if (ret0.Any())
                    {
                        ret = ret0.FirstOrDefault().prID;
                    }
                }
                return ret;
            }

            /// <summary>
            /// Lists lines still short (nedostaje &gt; 0) on documents whose status runs from Nov
            /// up to, but not including, završeno and that share a delivery number with an active
            /// document. This can include documents that are not loaded here. Returns null, not an
            /// empty list, when nothing is missing or no document is active.
            /// </summary>
            public List<SELVARO_VW_PrijemiKomplet> listaNedostajucih()
            {
                aer.WaitOne();
                List<SELVARO_VW_PrijemiKomplet> ret = null;
                try
                {
                    var brispdob = getAktivneBrojeveIsporukeDob();

                    if (brispdob != null && brispdob.Count > 0)
                    {
                        var nedostajuci = model.SELVARO_VW_PrijemiKomplet.Where(prik
                                        => prik.stID >= (int)StatusiEnum.ESTATPRI.Nov && prik.stID < (int)PrijemiSignalling.statuses.završeno
                                        && brispdob.Contains(prik.brojIsporukeDob)
                                        && prik.nedostaje > 0);

                        if (nedostajuci.Any())
                        {
                            ret = nedostajuci.ToList();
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
                return ret;
            }

            /// <summary>
            /// Marks every active document finished and logs a confirmation for each. Pending edits
            /// to documents and lines are reverted first, so only status changes are saved, and a
            /// status already at or above završeno is kept. After a conflict, the conflicting
            /// entries are reloaded and the whole pass repeats up to three more times; after that
            /// the exception is rethrown. The documents stay in prijemi afterwards.
            /// </summary>
            public void zakljuciListe()
            {
                aer.WaitOne();
                try
                {
                    bool retry = false;
                    int tries = 3;
                    ObjectParameter logoutOK = new ObjectParameter("logoutOK", typeof(bool));
                    ObjectParameter dokID = new ObjectParameter("dokID", typeof(int));
                    if (prijemi != null && allLines != null)
                    {
                        do
                        {
                            retry = false;
                            cancelChanges();
                            foreach (var item in prijemi.Values)
                            {
                                if (item.stID < (int)PrijemiSignalling.statuses.završeno) item.stID = (int)PrijemiSignalling.statuses.završeno;
                            }
                            try
                            {
                                model.SaveChanges();
                                // Confirmations are logged only after the status save has
                                // succeeded.
                                foreach (var item in prijemi.Values)
                                {
                                    model.SELVARO_P_ZavediPristupDokumentuPotvrdu(item.dokLogID, logoutOK, dokID);
                                }
                            }
                            catch (DbUpdateConcurrencyException dbuex)
                            {
                                foreach (var item in dbuex.Entries)
                                {
                                    item.Reload();
                                }
                                if (tries-- > 0) retry = true;
                                else throw;
                            }
                        } while (retry);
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
            /// Returns prIDs of documents with this delivery number in status range, ordered by
            /// tzapoceto, or null when there are none. It reads the database, not prijemi.
            /// </summary>
            public int[] getIDsByBrojIsporukeDob(string brojIsporukeDob)
            {
                int[] ret = null;
                aer.WaitOne();
                try
                {
                    var x = (from
                             hdr in model.PrijemiHederi
                             where
                             hdr.brojIsporukeDob == brojIsporukeDob
                             &&
                             hdr.PrijemiSignalling.stID >= (int)StatusiEnum.ESTATPRI.Nov
                             &&
                             hdr.PrijemiSignalling.stID < (int)PrijemiSignalling.statuses.završeno
                             orderby hdr.PrijemiSignalling.tzapoceto
                             select hdr.prID);
                    if (x.Any())
                    {
                        ret = x.ToArray();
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
                return ret;
            }

            /// <summary>
            /// Loads the open documents of a supplier delivery number into prijemi and returns
            /// their document numbers. Each document with a status from Nov up to, but not
            /// including, završeno is set to obrada, its activation is logged, and its dokLogID is
            /// kept. It is added to prijemi unless already there, so calling again without
            /// closeOrders adds to the current set. A null, empty or blank delivery number changes
            /// nothing and returns an empty array.
            /// </summary>
            public string[] syncOrders(string brojIsporukeDobavljaca)
            {
                aer.WaitOne();
                BindingList<string> ret = new BindingList<string>();
                try
                {
                    if (brojIsporukeDobavljaca != null && brojIsporukeDobavljaca.Trim() != "")
                    {
                        int pridobId = 0;
                        // The duplicate check counts every unfinished status, with no lower bound,
                        // unlike q1.
                        var res = from
                                    pr in model.PrijemiSignalling
                                  join
                                    ph in model.PrijemiHederi on pr.prID equals ph.prID
                                  where
                                  pr.stID < (int)PrijemiSignalling.statuses.završeno
                                  && ph.brojIsporukeDob == brojIsporukeDobavljaca
                                  group pr by pr.brojPrijema into grp
                                  where grp.Count() > 1
                                  select new { broj = grp.FirstOrDefault().brojPrijema, cnt = grp.Count() };

                        if (res.Any())
                        {
                            string res2 = "";
                            foreach (var item in res)
                            {
                                res2 += string.Format("{0}: ({1})\n\r", item.broj, item.cnt);
                            }
                            // Refuses to load anything when two unfinished documents share a
                            // document number, listing each number with its count.
                            throw new Exception("Postoje duplikati prijema za listu '" + brojIsporukeDobavljaca + "'\n\r Lista spornih dokumenata:\n\r" + res2);
                        }
                        var q1 = model.PrijemiSignalling.Where(ord => ord.PrijemiHederi.brojIsporukeDob == brojIsporukeDobavljaca
                                && ord.stID >= (int)StatusiEnum.ESTATPRI.Nov
                                && ord.stID < (int)PrijemiSignalling.statuses.završeno
                                );

                        var q2 = model.PrijemiLocks;
                        // Left join of documents with lock rows that keeps only the document, so
                        // documents without a lock row are included. A document with several lock
                        // rows comes out once per row, and ContainsKey keeps one dictionary entry
                        // for it.
                        var q12 = q1.GroupJoin(q2, ord => ord.prID, stat => stat.prID, (ord, sts) => new { ord, sts })
                                    .SelectMany(g => g.sts.DefaultIfEmpty(), (h, stat) => h.ord);

                        // pridobId is captured by the closure, so each q3.Any() sends the value it
                        // holds at that moment, set just before the call.
                        var q3 = model.Palete.Where(pl => pl.priDobID == pridobId);

                        bool retry = false;
                        int tries = 3;
                        do
                        {
                            retry = false;
                            ret.Clear();
                            foreach (var it in q12.ToList())
                            {
                                ObjectParameter dokLogID = new ObjectParameter("dokLogID", typeof(int));
                                it.stID = (int)PrijemiSignalling.statuses.obrada;
                                // Logs the activation under the current user's session log id;
                                // dokLogID is later used for the suspension and confirmation logs.
                                model.SELVARO_P_ZavediPristupDokumentuAktivaciju(Authorization.credentials.stmodLogID, it.prID, dokLogID);
                                if (dokLogID.Value != DBNull.Value)
                                {
                                    it.dokLogID = (int)dokLogID.Value;
                                }
                                if (!prijemi.ContainsKey(it.prID))
                                {
                                    prijemi.Add(it.prID, it);
                                }
                                // Runs on every pass, including retries; each pass starts with an
                                // empty list, so a retried pass doesn't add the numbers twice.
                                ret.Add(it.brojPrijema);
                                try
                                {
                                    if (prijemi.Count > 0)
                                    {
                                        pridobId = prijemi.Values.FirstOrDefault()?.PrijemiHederi.priDobID ?? 0;
                                        // Asked again for each document; pridobId comes from the
                                        // first document the dictionary enumerates.
                                        postojePalete = q3.Any();
                                    }
                                    else
                                    {
                                        postojePalete = false;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    throw new Exception("Nije moguće proveriti da li su za isporuku vezane palete.\n\r" + BasicUtils.ExceptionProcessing.ExtractMessage(ex));
                                }

                            }
                            try
                            {
                                model.SaveChanges();
                                // Rebuilt only after the save succeeds: lines in brReda order
                                // within each document, documents in dictionary order.
                                allLines.Clear();
                                foreach (var prs in prijemi.Values)
                                    foreach (var pr in prs.PrijemiRazmena.OrderBy(i => i.brReda))
                                        allLines.Add(new PrijemKomplet { prisig = prs, prijemRed = pr, art = pr.Artikli, jed = pr.JediniceMere });
                            }
                            catch (DbUpdateConcurrencyException dbuex)
                            {
                                foreach (var item in dbuex.Entries)
                                {
                                    // Reloading drops this pass's status changes; the next pass
                                    // sets them again.
                                    item.Reload();
                                }
                                if (tries-- > 0) retry = true;
                                else throw;
                            }
                        } while (retry);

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
            /// Suspends whatever is active, then loads the given delivery number. Each of the two
            /// calls takes the lock on its own.
            /// </summary>
            public string[] loadOrders(string brojIsporukeDobavljaca)
            {
                try
                {
                    closeOrders();
                    return syncOrders(brojIsporukeDobavljaca);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            /// <summary>
            /// Suspends every active document still in obrada by setting it to ostavljeno and
            /// logging it, empties prijemi and allLines, and releases the active pallet. Then it
            /// disposes the context and creates a new one. Documents in other statuses are only
            /// dropped from the dictionary. After a conflict, the conflicting entries are reloaded,
            /// the snapshot is put back into prijemi, and the pass repeats up to three more times.
            /// </summary>
            public void closeOrders()
            {
                aer.WaitOne();
                bool retry = false;
                int tries = 3;
                ObjectParameter logoutOK = new ObjectParameter("logoutOK", typeof(bool));
                ObjectParameter dokID = new ObjectParameter("dokID", typeof(int));
                try
                {
                    if (prijemi != null)
                    {
                        // Snapshot taken before removal, so a failed save can put the entries
                        // back.
                        var dokumenti = prijemi.Values.ToList();
                        do
                        {
                            retry = false;
                            cancelChanges();
                            // Entries are removed one by one; a failed save puts them back, so a
                            // retry suspends them again.
                            while (prijemi.Values.Count > 0)
                            {
                                int id = prijemi.Keys.FirstOrDefault();
                                var o = prijemi[id];
                                if (o.stID == (int)PrijemiSignalling.statuses.obrada)
                                {
                                    o.stID = (int)PrijemiSignalling.statuses.ostavljeno;
                                    model.SELVARO_P_ZavediPristupDokumentuSuspenziju(o.dokLogID, logoutOK, dokID);
                                }
                                prijemi.Remove(id);
                            }
                            allLines.Clear();
                            try
                            {
                                model.SaveChanges();
                            }
                            catch (DbUpdateConcurrencyException dbuex)
                            {
                                foreach (var item in dbuex.Entries)
                                {
                                    item.Reload();
                                }
                                foreach (var o in dokumenti) prijemi[o.prID] = o;
                                if (tries-- > 0) retry = true;
                                else throw;
                            }
                        } while (retry);
                    }
                    if (Paleta != null) zatvoriPaletu();
                    // The context is replaced even when nothing was active, so later queries start
                    // with nothing tracked.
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
            /// Returns active lines whose article number equals artNO, or null when there are none.
            /// OrderBy is stable for in-memory sequences, so sorting by prID and then by brReda
            /// gives brReda order with prID breaking ties. Errors reach the caller wrapped in one
            /// exception with the cause inside.
            /// </summary>
            public List<PrijemKomplet> getLinesFormArtNo(string artNO)
            {
                List<PrijemKomplet> ret = null;
                aer.WaitOne();
                IEnumerable<PrijemKomplet> lns;
                try
                {
                    if (allLines != null && allLines.Count > 0)
                    {
                        lns = allLines.Where(i => i.art != null && i.art.artikal == artNO);
                        lns = lns.OrderBy(i => i.prijemRed.prID);
                        lns = lns.OrderBy(i => i.prijemRed.brReda);
                        if (lns.Any())
                        {
                            ret = lns.ToList();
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
                return ret;
            }

            /// <summary>
            /// Reverts unsaved edits by reloading modified documents and lines from the database.
            /// Errors are only traced, so callers go on to their save. Added entries and other
            /// entity types are left as they are.
            /// </summary>
            private void cancelChanges()
            {
                if (model.ChangeTracker.HasChanges())
                {
                    try
                    {
                        foreach (var e in model.ChangeTracker.Entries<PrijemiSignalling>().Where(i => i.State == EntityState.Modified).ToList()) e.Reload();
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError(ex.Message);
                    }

                    try
                    {
                        foreach (var e in model.ChangeTracker.Entries<PrijemiRazmena>().Where(i => i.State == EntityState.Modified).ToList()) e.Reload();
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError(ex.Message);
                    }
                }
            }

            /// <summary>
            /// Runs once: it releases active documents through closeOrders, which also replaces the
            /// context, then disposes that context and the lock.
            /// </summary>
            public void Dispose()
            {
                if (!disposing)
                {
                    disposing = true;
                    if (prijemi != null)
                    {
                        closeOrders();
                    }
                    model.Dispose();
                    aer.Dispose();
                }
            }
        }

    }
}
