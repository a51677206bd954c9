/*
 * Maintains the stations stored in the database: it loads them into an observable list and merges,
 * activates, deactivates, removes or renames them. Each method opens its own context from
 * ModelFactory and stages its changes. A method that changes data commits them in one SaveChanges
 * call at the end, so nothing is written if an exception is thrown before then. Stations are
 * matched by stnID across the two lock tables, PopisiStanice, PrijemiStanice, the activation log
 * and three task-line tables. Only LoadStanice touches lista, so callers reload it to see the
 * other methods' effects.
 */
using SolviTec.DataFactories;
using SolviTec.SolviTecHandlers.detaljiNaPopisu;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

namespace SolviTec.StaniceData
{
    public class StaniceData
    {
        /// <summary>
        /// Assigned only by the constructor. LoadStanice clears and refills it in place, so
        /// subscribers keep the same collection and get a Reset event followed by one Add event per
        /// station.
        /// </summary>
        public ObservableCollection<StanicaModel> lista { get; set; }

        public StaniceData()
        {
            lista = new ObservableCollection<StanicaModel>();
        }

        public void LoadStanice()
        {
            lista.Clear();
            using (SELVAROEntities context = ModelFactory.getSELVAROModel())
            {
                // Reads the whole Stanice table and turns each entity into a StanicaModel through
                // the cast. An empty table leaves lista empty.
                var sl = context.Stanice.ToList();
                if (sl != null && sl.Any())
                {
                    sl.ForEach(el => lista.Add((StanicaModel)el));
                }
            }
        }

        /// <summary>
        /// Repoints every row that references fromStanica to toStanica. It then gives the target
        /// the source's IDSTN and computerName and deletes the source station, all within one
        /// SaveChanges. Most tables just have stnID rewritten, while PopisiStanice and
        /// PrijemiStanice rows are rebuilt instead.
        /// </summary>
        public void MergeStations(StanicaModel fromStanica, StanicaModel toStanica)
        {
            using (SELVAROEntities context = ModelFactory.getSELVAROModel())
            {
                // Changes to tracked entities like this one are only recorded by the context;
                // nothing is written until SaveChanges.
                var prijLockList = context.PrijemiLocks.Where(i => i.stnID == fromStanica.stnID).ToList();
                if (prijLockList != null && prijLockList.Any())
                {
                    prijLockList.ForEach(el => el.stnID = toStanica.stnID);
                }

                var porLockList = context.PorudzbineLocks.Where(i => i.stnID == fromStanica.stnID).ToList();
                if (porLockList != null && porLockList.Any())
                {
                    porLockList.ForEach(el => el.stnID = toStanica.stnID);
                }

                var dnAktList = context.DnevnikAktivacijeStanica.Where(i => i.stnID == fromStanica.stnID).ToList();
                if (dnAktList != null && dnAktList.Any())
                {
                    dnAktList.ForEach(el => el.stnID = toStanica.stnID);
                }

                var popStanList = context.PopisiStanice.Where(i => i.stnID == fromStanica.stnID).ToList();
                // Example: station 1 has popID 7, and station 2 already has popID 7. The row for
                // station 1 is removed and no copy is added, so the target keeps its own dodeljen
                // and nepAdrese.
                if (popStanList != null && popStanList.Any())
                {
                    // stnID is part of the key: the row goes to the target station unless it already has one
                    popStanList.ForEach(el => { context.PopisiStanice.Remove(el); if (!context.PopisiStanice.Any(i => i.popID == el.popID && i.stnID == toStanica.stnID)) context.PopisiStanice.Add(new PopisiStanice { popID = el.popID, stnID = toStanica.stnID, dodeljen = el.dodeljen, nepAdrese = el.nepAdrese }); });
                }

                var prijStanList = context.PrijemiStanice.Where(i => i.stnID == fromStanica.stnID).ToList();
                if (prijStanList != null && prijStanList.Any())
                {
                    // Same rebuild for PrijemiStanice: when the target already has the prID it
                    // keeps its own vreme, otherwise the copy carries the source's vreme.
                    prijStanList.ForEach(el => { context.PrijemiStanice.Remove(el); if (!context.PrijemiStanice.Any(i => i.prID == el.prID && i.stnID == toStanica.stnID)) context.PrijemiStanice.Add(new PrijemiStanice { prID = el.prID, stnID = toStanica.stnID, vreme = el.vreme }); });
                }

                var popLinZadList = context.PopisiLinijeZadaci.Where(i => i.stnID == fromStanica.stnID).ToList();
                if (popLinZadList != null && popLinZadList.Any())
                {
                    popLinZadList.ForEach(el => el.stnID = toStanica.stnID);
                }

                var porZadLinList = context.PorudzbineZadaciLinije.Where(i => i.stnID == fromStanica.stnID).ToList();
                if (porZadLinList != null && porZadLinList.Any())
                {
                    porZadLinList.ForEach(el => el.stnID = toStanica.stnID);
                }

                var prijZadLinList = context.PrijemiZadaciLinije.Where(i => i.stnID == fromStanica.stnID).ToList();
                if (prijZadLinList != null && prijZadLinList.Any())
                {
                    prijZadLinList.ForEach(el => el.stnID = toStanica.stnID);
                }
                // First throws InvalidOperationException when no station matches, and then none of
                // the staged changes are saved.
                var dbToStanica = context.Stanice.First(i => i.stnID == toStanica.stnID);
                if(dbToStanica!=null)
                {
                    // The target takes the source's IDSTN and computerName, overwriting its own
                    // values.
                    dbToStanica.IDSTN = fromStanica.IDSTN;
                    dbToStanica.computerName = fromStanica.computerName;
                }
                var dbFromStanica = context.Stanice.First(i => i.stnID == fromStanica.stnID);
                if (dbFromStanica != null)
                {
                    // The source is deleted in the same SaveChanges as the repointed rows, so the
                    // moves and the deletion are committed together.
                    context.Stanice.Remove(dbFromStanica);
                }
                
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Returns true when the station has rows in any of four tables: the activation log and
        /// the three task-line tables. Only when none of them has rows is the result false.
        /// </summary>
        public bool CheckStationHasRecords(StanicaModel stanicaModel)
        {
            var rez = false;
            using (SELVAROEntities context = ModelFactory.getSELVAROModel())
            {
                rez = context.DnevnikAktivacijeStanica.Any(i => i.stnID == stanicaModel.stnID);
                // Each || skips the remaining queries once a match is found. Locks, PopisiStanice
                // and PrijemiStanice are not checked because DeactivateStation and RemoveStation
                // delete those rows themselves.
                rez = rez || context.PopisiLinijeZadaci.Any(i => i.stnID == stanicaModel.stnID);
                rez = rez || context.PorudzbineZadaciLinije.Any(i => i.stnID == stanicaModel.stnID);
                rez = rez || context.PrijemiZadaciLinije.Any(i => i.stnID == stanicaModel.stnID);                
            }
            return rez;
        }

        /// <summary>
        /// Marks the station inactive and deletes its rows in both lock tables, PopisiStanice and
        /// PrijemiStanice. It keeps the activation log and the task lines. An unknown stnID changes
        /// nothing, and the final SaveChanges then has nothing to write.
        /// </summary>
        public void DeactivateStation(StanicaModel stanicaModel)
        {
            using (SELVAROEntities context = ModelFactory.getSELVAROModel())
            {
                var stanica = context.Stanice.FirstOrDefault(i => i.stnID == stanicaModel.stnID);
                if (stanica != null)
                {
                    stanica.aktivna = false;
                    // Each Any query runs first, and the matching rows are queried again by Where
                    // only when some exist.
                    if (context.PrijemiLocks.Any(i => i.stnID == stanicaModel.stnID))
                        context.PrijemiLocks.RemoveRange(context.PrijemiLocks.Where(i => i.stnID == stanicaModel.stnID).ToList());
                    if (context.PorudzbineLocks.Any(i => i.stnID == stanicaModel.stnID))
                        context.PorudzbineLocks.RemoveRange(context.PorudzbineLocks.Where(i => i.stnID == stanicaModel.stnID).ToList());
                    if (context.PopisiStanice.Any(i => i.stnID == stanicaModel.stnID))
                        context.PopisiStanice.RemoveRange(context.PopisiStanice.Where(i => i.stnID == stanicaModel.stnID).ToList());
                    if (context.PrijemiStanice.Any(i => i.stnID == stanicaModel.stnID))
                        context.PrijemiStanice.RemoveRange(context.PrijemiStanice.Where(i => i.stnID == stanicaModel.stnID).ToList());
                }
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Only sets aktivna; rows that DeactivateStation deleted are not restored.
        /// </summary>
        public void ActivateStation(StanicaModel stanicaModel)
        {
            using (SELVAROEntities context = ModelFactory.getSELVAROModel())
            {
                var stanica = context.Stanice.FirstOrDefault(i => i.stnID == stanicaModel.stnID);
                if (stanica != null)
                {
                    stanica.aktivna = true;
                }
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Clears the same four tables as DeactivateStation, sets stnID to null in the three
        /// task-line tables and then deletes the station. DnevnikAktivacijeStanica rows are not
        /// changed here.
        /// </summary>
        public void RemoveStation(StanicaModel stanicaModel)
        {
            using (SELVAROEntities context = ModelFactory.getSELVAROModel())
            {
                var stanica = context.Stanice.FirstOrDefault(i => i.stnID == stanicaModel.stnID);
                if (stanica != null)
                {
                    if (context.PrijemiLocks.Any(i => i.stnID == stanicaModel.stnID))
                        context.PrijemiLocks.RemoveRange(context.PrijemiLocks.Where(i => i.stnID == stanicaModel.stnID).ToList());
                    if (context.PorudzbineLocks.Any(i => i.stnID == stanicaModel.stnID))
                        context.PorudzbineLocks.RemoveRange(context.PorudzbineLocks.Where(i => i.stnID == stanicaModel.stnID).ToList());
                    if (context.PopisiStanice.Any(i => i.stnID == stanicaModel.stnID))
                        context.PopisiStanice.RemoveRange(context.PopisiStanice.Where(i => i.stnID == stanicaModel.stnID).ToList());
                    if (context.PrijemiStanice.Any(i => i.stnID == stanicaModel.stnID))
                        context.PrijemiStanice.RemoveRange(context.PrijemiStanice.Where(i => i.stnID == stanicaModel.stnID).ToList());

                    var popLinZlist = context.PopisiLinijeZadaci.Where(i => i.stnID == stanicaModel.stnID).ToList();
                    if (popLinZlist != null && popLinZlist.Any())
                    {
                        // Setting stnID to null keeps the task line but detaches it from the
                        // station being deleted.
                        popLinZlist.ForEach(el => el.stnID = null);
                    };
                    var porLinZlist = context.PorudzbineZadaciLinije.Where(i => i.stnID == stanicaModel.stnID).ToList();
                    if (porLinZlist != null && porLinZlist.Any())
                    {
                        porLinZlist.ForEach(el => el.stnID = null);
                    };
                    var prijLinZlist = context.PrijemiZadaciLinije.Where(i => i.stnID == stanicaModel.stnID).ToList();
                    if (prijLinZlist != null && prijLinZlist.Any())
                    {
                        prijLinZlist.ForEach(el => el.stnID = null);
                    };
                    context.Stanice.Remove(stanica);
                }
                context.SaveChanges();
            }
        }

        /// <summary>
        /// stariNaziv appears only in the error message; the stored name is replaced whatever it
        /// currently is.
        /// </summary>
        public void ChangeStationsName(short stnID, string stariNaziv, string noviNaziv)
        {
            using (SELVAROEntities context = ModelFactory.getSELVAROModel())
            {
                var stanica = context.Stanice.FirstOrDefault(i => i.stnID == stnID);
                if (stanica != null)
                {
                    stanica.nazivStanice = noviNaziv;
                    context.SaveChanges();
                }
                else
                {
                    // Unlike the other methods, which skip an unknown station, this one throws a
                    // plain Exception.
                    throw new Exception($"Stanica {stnID}:\"{stariNaziv}\" nije pronađena u bazi podataka.");
                }
            }
        }
    }
}
