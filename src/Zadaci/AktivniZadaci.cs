/*
 * Manages the task lines for orders through one Entity Framework context, keeping a current order,
 * a cache of slots keyed by name and a bindable list of per-order aggregate rows. Slots made by
 * AddSlot get callbacks into this class for the current order's lines, every slot's address prefix
 * and the terminal stations, so ucitajPorudzbinu must run before slot refreshes have data to read.
 * procesuirajRaspodelu deletes and rebuilds the task lines of storage slots, spreading them over
 * stations by pick count, and dodeliNaIzvrsenje then moves them all to the ZaObradu status. The
 * sync methods take IDs of changed rows, reload them in the context, report unmatched IDs through
 * a SyncConfirmation callback and keep currentList up to date.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity.Core;
using System.Collections.Generic;
using System.Diagnostics;
using SolviTec.Porudzbine;
using SolviTec.DataFactories;
using System.Data.Entity.Migrations.Sql;
using BasicUtils;

namespace SolviTec.Zadaci
{
    public partial class AktivniZadaci : IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Callback the sync methods use to show a message: the entity is a pID, or null when the
        /// message lists unmatched IDs. Every call in this class passes true for messageOnly and
        /// ignores the Boolean result.
        /// </summary>
        public delegate Boolean SyncConfirmation(Object entity, String message, Boolean messageOnly);

        /// <summary>
        /// Sluzi kao cache za linije porudzbine prilikom deljenja na police
        /// </summary>
        private Dictionary<String, MSlot> _slotovi;

        /// <summary>
        /// The order the task methods work on, set by ucitajPorudzbinu. Most methods do nothing
        /// while it is null, but resetujStanjaZadataka and pregledKomplet require it to be set.
        /// </summary>
        public PorudzbineSignalling currentP;

        /// <summary>
        /// Single context for every query, delete and save here; the bulk loops switch its change
        /// detection and validation off and back on.
        /// </summary>
        private SELVAROEntities model = null;
        /// <summary>
        /// Terminal stations filled by loadStanice and handed as the same instance to every slot
        /// through sveStaniceZaSlot; null until the first ucitajPorudzbinu.
        /// </summary>
        public List<Stanice> _svestanice;

        /// <summary>
        /// Aggregate rows of open orders; pribaviListuPorudzbina and the sync methods refill or
        /// edit this one instance instead of replacing it, so a control bound to it sees the
        /// changes.
        /// </summary>
        private BindingList<PorudzbineZadaciAgregat> currentList;

        /// <summary>
        /// Set by the first Dispose so that later calls do nothing.
        /// </summary>
        private Boolean disposing = false;

        public event PropertyChangedEventHandler PropertyChanged;

        public AktivniZadaci()
        {
            // No stations are loaded and no order is current until ucitajPorudzbinu runs.
            currentList = new BindingList<PorudzbineZadaciAgregat>();
            model = ModelFactory.getSELVAROModel();

            _slotovi = new Dictionary<string, MSlot>();
        }

        /// <summary>
        /// Reports the highest task status among the current order's lines with trazeno above zero:
        /// null when no order is current or no line asks for anything, 0 when none of those lines
        /// has a task line yet, otherwise the largest zstID. For example, task statuses 1 and 3
        /// plus one line without a task give 3.
        /// </summary>
        public Nullable<Int32> dobaviMaxStatus()
        {
            Nullable<Int32> nRet = null;
            if (currentP != null)
            {
                // The order's own values are refreshed from the database before its lines are
                // read.
                model.Entry(currentP).Reload();
                List<PorudzbineRazmena> nonzeroPR = currentP.PorudzbineRazmena.Where(i => i.trazeno > 0).ToList();
                if (nonzeroPR != null && nonzeroPR.Count > 0)
                {
                    List<PorudzbineRazmena> allocatedPR = nonzeroPR.Where(i => i.PorudzbineZadaciLinije != null).ToList();
                    if (allocatedPR != null && allocatedPR.Count > 0)
                        nRet = allocatedPR.Max(i => i.PorudzbineZadaciLinije.zstID);
                    else
                        nRet = 0;
                }
            }

            return nRet;
        }

        public MSlot AddSlot(String naziv, String prefiksadrese, MSlot.MSLOTTIP tip, MSlot.MPODELA alokacija, Nullable<Decimal> granicnatezina)
        {
            // The three lookups are wired back to this instance, so the slot reads the current
            // order's lines, every cached slot's prefix and the loaded stations.
            MSlot tr = new MSlot(  naziv, prefiksadrese, tip, alokacija, granicnatezina);
            tr.lookupSveLinije = new MSlot.lookupSveLinijeDelg(lookupLinijeZaSlot);
            tr.lookupSvePrefikse = new MSlot.lookupSvePrefikseDELG(lookupPrefikseZaSlot);
            tr.lookupSveStanice = new MSlot.lookupSveStaniceDELG(sveStaniceZaSlot);

            // A slot whose name is already cached is returned to the caller but not stored; the
            // first slot under that name stays in the cache and is the one GetSlot and RemoveSlot
            // reach.
            if (!_slotovi.ContainsKey(tr.Naziv))
            {
                _slotovi.Add(tr.Naziv, tr);
            }

            return tr;
        }

        /// <summary>
        /// Same as the other overload but also passes a description, which pregledKomplet writes
        /// into each view row as the slot label.
        /// </summary>
        public MSlot AddSlot(String naziv, String opis, String prefiksadrese, MSlot.MSLOTTIP tip, MSlot.MPODELA alokacija, Nullable<Decimal> granicnatezina)
        {
            MSlot tr = new MSlot(naziv, opis, prefiksadrese, tip, alokacija, granicnatezina);
            tr.lookupSveLinije = new MSlot.lookupSveLinijeDelg(lookupLinijeZaSlot);
            tr.lookupSvePrefikse = new MSlot.lookupSvePrefikseDELG(lookupPrefikseZaSlot);
            tr.lookupSveStanice = new MSlot.lookupSveStaniceDELG(sveStaniceZaSlot);

            if (!_slotovi.ContainsKey(tr.Naziv))
            {
                _slotovi.Add(tr.Naziv, tr);
            }

            return tr;
        }



        public void RemoveSlot(MSlot slot)
        {
            // Removes whatever slot is cached under this slot's name, even another instance with
            // the same name; an unknown name is ignored. The removed slot is not disposed here.
            if (_slotovi.ContainsKey(slot.Naziv))
            {
                _slotovi.Remove(slot.Naziv);
            }
        }

        public MSlot GetSlot(String slotname)
        {
            MSlot tr = null;
            // Returns null rather than throwing for a name that is not cached.
            if (_slotovi.ContainsKey(slotname))
            {
                tr = _slotovi[slotname];
            }

            return tr;
        }

        public MSlot[] GetSlots( MSlot.MSLOTTIP tip, MSlot.MPODELA alokacija)
        {
            return GetSlots(tip, alokacija, false);
        }

        /// <summary>
        /// samoPuni keeps only slots whose Artikala is above zero. For example, tip magacin with
        /// alokacija nedefinisan and samoPuni true gives every storage slot holding at least one
        /// article.
        /// </summary>
        public MSlot[] GetSlots(MSlot.MSLOTTIP tip, MSlot.MPODELA alokacija, Boolean samoPuni)
        {
            MSlot[] tr = null;
            if( _slotovi!=null && _slotovi.Count>0)
            {
                // nedefinisan in either filter means no filtering on that property. With no slots the
                // result is null rather than an empty array.
                IEnumerable < MSlot> ie = _slotovi.Values;
                if (tip != MSlot.MSLOTTIP.nedefinisan)
                {
                    ie = ie.Where(i => i.Tip == tip);
                }
                if (alokacija != MSlot.MPODELA.nedefinisan)
                {
                    ie = ie.Where(i => i.Alokacija == alokacija);
                }
                if(samoPuni)
                {
                    ie = ie.Where(i => i.Artikala > 0);
                }
                tr = ie.ToArray();
            }

            return tr;
        }

        public void ClearSlots()
        {
            _slotovi.Clear();
        }

        public void ucitajPorudzbinu(PorudzbineSignalling porudzbina)
        {
            // Stations are loaded first so the list the slots look up is fresh before each slot's
            // Refresh. With a null argument the previous current order is kept and the slots are
            // still refreshed.
            loadStanice();

            if (porudzbina != null)
            {
                model.Entry(porudzbina).Reload();
                // currentP is taken from this context's query by pID, so later changes and saves
                // go through the instance this context tracks.
                currentP = model.PorudzbineSignalling.Where(i => i.pID == porudzbina.pID).FirstOrDefault();
            }
            foreach (MSlot ms in _slotovi.Values)
            {
                ms.Refresh();
            }
        }

        /// <summary>
        /// Resetuje status linija porudzbine na 'novo stanje', za sada ovde
        /// predvidjeni status linije je 'izvrseno' kada se saobraca sa tehnologijom
        /// koja sama potvrdjuje izvrsene
        /// </summary>
        public void resetujStanjaZadataka(Byte novoStanje)
        {
            // Sets every task line of the current order to the given status and saves once; lines
            // without a task line are skipped. currentP must be set.
            foreach (PorudzbineRazmena pr in currentP.PorudzbineRazmena.Where(i => i.PorudzbineZadaciLinije!=null))
            {
                pr.PorudzbineZadaciLinije.zstID = novoStanje;
            }

            model.SaveChanges();
        }

        /// <summary>
        /// Uklanja zadatke za stanicu iz slota
        /// </summary>
        public void ukloniZadatke(MSlot slot, ZadaciStanice stanica)
        {
            // Collects every station entry of the slot except the given one and hands that reduced
            // list to procesuirajRaspodelu for this slot alone, which deletes and recreates the
            // slot's task lines. The stanica argument itself must not be null.
            if (slot != null)
            {
                List<ZadaciStanice> tstanice = new List<ZadaciStanice>();
                List<MSlot> tslot = new List<MSlot>();
                foreach (ZadaciStanice ztmp in slot.zadaciStanice)
                {
                    // An entry is kept when it has a station different from the removed one, or
                    // when it is the manual entry (no station) and the removed one is a real
                    // station. For example, with entries A, B and manual, removing A keeps B and
                    // manual; removing manual keeps A and B.
                    if (ztmp.stanica!=null && (stanica.stanica == null || !(stanica.stanica.stnID == ztmp.stanica.stnID)))
                    {
                        tstanice.Add(ztmp);
                    }
                    else if( ztmp.stanica == null && stanica.stanica != null)
                    { // ako je null trazena stanica a ne ova - mozda je na drugom slotu
                        tstanice.Add(ztmp);
                    }
                }
                // If no entries remain, the slot's task lines are still deleted and none are
                // created.
                tslot.Add(slot);
                procesuirajRaspodelu(tslot, tstanice);
            }
        }

        /// <summary>
        /// Procesuira raspodelu slotova na stanice, polazi se od pretpostavke da je
        /// prethodno uradjeno pribavljanje i cuvanje na bazi liste zadataka za stanicu
        /// za svaki slot
        /// </summary>
        public void procesuirajRaspodelu(List<ZadaciStanice> stanice)
        {
            // Runs the distribution over every cached slot with the given stations; nothing
            // happens without a current order, a non-empty station list or at least one slot.
            if (this.currentP != null && 
                stanice != null && stanice.Count > 0)
            {
                // provera validnosti je vec uradjena
                if (_slotovi.Count > 0)
                    procesuirajRaspodelu(_slotovi.Values.ToList(), stanice);
            }
        }

        /// <summary>
        /// izvrsava raspodelu artikala na polici svih slotova na stanice prema
        /// prosledjenoj listi stanica, ali tako sto se raspodela izvrsava samo
        /// za prosledjenu listu slotova
        /// </summary>
        public void procesuirajRaspodelu(List<MSlot> slots, List<ZadaciStanice> stanice)
        {
            // For each storage (magacin) slot, deletes its task lines and saves, then creates one
            // task line per line from formirajListu, giving lines in order to the first station
            // until it reaches its share of picks and then moving on. Other slot types are skipped
            // but refreshed at the end. The caller's station list is left unchanged.
            if (currentP != null && slots!=null && stanice!=null )
            {
                List<ZadaciStanice> ktostanice;
                Decimal brojPikova = 0;
                Decimal artikliPike = 0;
                Int32 artiklaZaStanicu = 0;
                Int32 ostalaStanica = stanice.Count;

                foreach(MSlot slot in slots)
                {
                    if (slot.Tip == MSlot.MSLOTTIP.magacin)
                    {
                        // Prvo se brise ceo sadrzaj slota
                        List<PorudzbineZadaciLinije> plineZaBrisanje = slot.Zadaci;

                        // Removal runs with automatic change detection and validation off; both
                        // are on again before SaveChanges, so the save picks up every removal.
                        if (plineZaBrisanje != null)
                        {
                            try
                            {
                                model.Configuration.AutoDetectChangesEnabled = false;
                                model.Configuration.ValidateOnSaveEnabled = false;

                                foreach (PorudzbineZadaciLinije pl in plineZaBrisanje)
                                {
                                    model.PorudzbineZadaciLinije.Remove(pl);
                                }
                                model.Configuration.AutoDetectChangesEnabled = true;
                                model.Configuration.ValidateOnSaveEnabled = true;
                                model.SaveChanges();
                            }
                            catch (Exception e)
                            {
                                // On failure the settings are restored and the error is passed on,
                                // so no new tasks are made beside the old ones.
                                model.Configuration.AutoDetectChangesEnabled = true;
                                model.Configuration.ValidateOnSaveEnabled = true;
                                throw;
                            }
                        } // kraj brisanja plinija
                        
                        /* nakon brisanja slota se formira lista linija porudzbine, ovde mora
                         * biti sve naknadno uradjeno sa azuriranjem objekata (trazeno <-> dodeljena) */
                        List<PorudzbineRazmena> izvorneLinije = slot.formirajListu();
                        // Nothing is distributed when the slot has no lines or no stations are
                        // given, which leaves the slot empty after the deletion above.
                        if (izvorneLinije != null && izvorneLinije.Count > 0 && stanice.Count > 0)
                        {
                            // formiraj kopiju servisnog reda uz pomoc kopija objekata (samo za stanice potrebne za ovu raspodelu)
                            // ovo mora zbog toga da bi se omogucio proracun tezine i pikova unapred tj. pre cuvanja u bazu
                            try
                            {
                                ktostanice = new List<ZadaciStanice>();
                                model.Configuration.AutoDetectChangesEnabled = false;
                                model.Configuration.ValidateOnSaveEnabled = false;

                                foreach (ZadaciStanice zs in stanice)
                                {
                                    // Copies start with zero counters so only this run is counted;
                                    // they are dropped from the front as stations fill up, which
                                    // leaves the caller's list intact.
                                    ktostanice.Add(new ZadaciStanice() { stanica = zs.stanica, pikova = 0, artikala = 0, netoMasa = 0 });
                                }
                                ostalaStanica = ktostanice.Count;

                                // A slot reporting no picks gets no new task lines, although its
                                // old ones were deleted above.
                                brojPikova = slot.Pikova != null ? (Decimal)slot.Pikova : 0;
                                if (brojPikova > 0)
                                {
                                    // Share per station, rounded up: for example 10 picks over 3
                                    // stations gives ceil(10/3) = 4.
                                    artiklaZaStanicu = (Int32)Math.Ceiling(brojPikova / ostalaStanica);
                                    foreach (PorudzbineRazmena pr in izvorneLinije)
                                    {
                                        // Each new task line starts as Nov, is stamped with the
                                        // current time and goes to the station at the head of the
                                        // copy list; an entry without a station gives a null
                                        // stnID, printed as RUCNO in the debug output.
                                        PorudzbineZadaciLinije newpl = new PorudzbineZadaciLinije() { paID = pr.paID, pikirano = 0, stnID = ktostanice[0].stanica == null ? null : (Int16?)ktostanice[0].stanica.stnID, tlpromenjena = null, tlzapoceta = DateTime.Now, zstID = (byte)StatusiEnum.ESTATZAD.Nov };
                                        model.PorudzbineZadaciLinije.Add(newpl);
                                        Debug.WriteLine(slot.Naziv + " || " +  (newpl.stnID.HasValue ? newpl.stnID.ToString() : "RUCNO") + " : " + newpl.PorudzbineRazmena.Artikli.adrpolice);
                                        // Picks for one line are trazeno divided by the article's
                                        // faktorp, rounded up, e.g. 7 / 3 gives 3; faktorp must
                                        // have a value.
                                        artikliPike = Math.Ceiling(pr.trazeno / pr.Artikli.faktorp.Value);
                                        brojPikova = brojPikova - artikliPike;
                                        ktostanice[0].pikova += (int)artikliPike;
                                        // The line that crosses the share stays with the current
                                        // station and the next line goes to the next one. Tracing
                                        // 10 picks over 3 stations with share 4: lines of 3 and 3
                                        // picks both go to the first station (6 >= 4), leaving 4
                                        // picks for 2 stations with share ceil(4/2) = 2. The last
                                        // station is never removed, so it takes whatever remains.
                                        if (ktostanice[0].pikova >= artiklaZaStanicu && ostalaStanica > 1)
                                        {
                                            ktostanice.RemoveAt(0);
                                            ostalaStanica--;
                                            artiklaZaStanicu = (Int32)Math.Ceiling(brojPikova / ostalaStanica);
                                        }
                                    }
                                }

                                // Detection is back on before saving, so all added task lines are
                                // found and written in one SaveChanges.
                                model.Configuration.AutoDetectChangesEnabled = true;
                                model.Configuration.ValidateOnSaveEnabled = true;
                                model.SaveChanges();
                            }
                            catch(Exception e)
                            {                                
                                model.Configuration.AutoDetectChangesEnabled = true;
                                model.Configuration.ValidateOnSaveEnabled = true;
                                // Nesacuvani novi zadaci se izbacuju iz konteksta, da ih ne bi upisalo sledece cuvanje.
                                foreach (var nesacuvan in model.ChangeTracker.Entries<PorudzbineZadaciLinije>().Where(i => i.State == EntityState.Added).ToList())
                                    nesacuvan.State = EntityState.Detached;
                                throw;
                            }
                        }
                    }
                }
                // nakon procesuiranja raspodele azuriraj podatke objekata koji su ucestvovali
                foreach (MSlot ms in slots)
                {
                    // Every slot passed in is refreshed, storage or not, so each rereads its data
                    // after the change.
                    ms.Refresh();
                }
                
            }
        }

        public void ukloniSveZadatke()
        {
            // Deletes every task line of the current order in one save and refreshes all cached
            // slots; without a current order nothing happens.
            if (currentP != null)
            {
                model.Configuration.AutoDetectChangesEnabled = false;
                model.Configuration.ValidateOnSaveEnabled = false;

                // The filter is copied to a list before any removal, so the loop walks a fixed set
                // of lines.
                foreach (PorudzbineRazmena pr in currentP.PorudzbineRazmena.Where(i => i.PorudzbineZadaciLinije != null).ToList())
                {
                    model.PorudzbineZadaciLinije.Remove(pr.PorudzbineZadaciLinije);
                }
                model.Configuration.AutoDetectChangesEnabled = true;
                model.Configuration.ValidateOnSaveEnabled = true;
                model.SaveChanges();

                foreach (MSlot ms in _slotovi.Values)
                {
                    ms.Refresh();
                }
            }
        }

        public PorudzbineZadaciAgregat pribaviPorudzbinu(Int32 pID)
        {
            // Builds one aggregate row for an order, computed in the database over its lines with
            // trazeno above zero; the result is null when the order's stID is at or above Zatvoren
            // or it has no such lines. Any failure is rethrown with a fixed message and the
            // original as inner exception.
            PorudzbineZadaciAgregat tr = null;
            try
            {
                IQueryable<PorudzbineZadaciAgregat> pquery =
                    from pr in model.PorudzbineRazmena
                    where
                        pr.trazeno > 0
                        && (pr.PorudzbineSignalling.stID < (byte)StatusiEnum.ESTATPOR.Zatvoren)
                        && pr.PorudzbineSignalling.pID == pID
                    group pr by pr.pID into grpp
                    select new PorudzbineZadaciAgregat()
                    {
                        // Lines without a task line give null in the status columns, and the Byte?
                        // cast lets Min and Max return null when no line has a task.
                        // imaNedodeljenih is true only when every counted line has a task line.
                        // pikova sums rounded-up picks, e.g. trazeno 10 at faktorp 4 gives 3 and
                        // trazeno 6 at faktorp 6 gives 1, total 4; ukMasa sums netoMasa times
                        // trazeno.
                        porudzbina = grpp.FirstOrDefault().PorudzbineSignalling,
                        minStatus = grpp.Min(i => (Byte?)i.PorudzbineZadaciLinije.zstID),
                        maxStatus = grpp.Max(i => (Byte?)i.PorudzbineZadaciLinije.zstID),
                        minZversion = grpp.Min(i => i.PorudzbineZadaciLinije.version),
                        maxZversion = grpp.Max(i => i.PorudzbineZadaciLinije.version),
                        imaZadataka = grpp.Any(i => i.PorudzbineZadaciLinije != null),
                        imaNedodeljenih = grpp.All(i => i.PorudzbineZadaciLinije != null),
                        linija = grpp.Count(),
                        pikova = grpp.Sum(i => Math.Ceiling(i.trazeno / (decimal)i.Artikli.faktorp)),
                        ukMasa = grpp.Sum(i => i.Artikli.netoMasa * i.trazeno)
                    };
                // Any and FirstOrDefault run as separate queries, so the database is read twice
                // when a row exists.
                if (pquery.Any())
                {
                    tr = pquery.FirstOrDefault();
                }
            }
            catch (Exception e)
            {
                throw new Exception("Došlo je do greške prilikom pribavljanja liste aktivnih porudzbina.", e);
            }
            return tr;
        }

        /// <summary>
        /// Puni i vraca listu svih aktivnih porudzbina sa agregatima i grupom, po pID-u
        /// </summary>
        public BindingList<PorudzbineZadaciAgregat> pribaviListuPorudzbina()
        {
            // Computes the same aggregates as pribaviPorudzbinu for all open orders at once,
            // ordered by pID, and adds each order's group id and group name from its header. The
            // rows replace the contents of currentList and that same instance is returned.
            try
            {
                IQueryable<PorudzbineZadaciAgregat> pquery =
                    from pr in model.PorudzbineRazmena
                    where
                        pr.trazeno > 0
                        && (pr.PorudzbineSignalling.stID < (byte)StatusiEnum.ESTATPOR.Zatvoren)
                    group pr by pr.pID into grpp
                    orderby grpp.Key
                    select new PorudzbineZadaciAgregat()
                    {
                        porudzbina = grpp.FirstOrDefault().PorudzbineSignalling,
                        minStatus = grpp.Min(i => (Byte?)i.PorudzbineZadaciLinije.zstID),
                        maxStatus = grpp.Max(i => (Byte?)i.PorudzbineZadaciLinije.zstID),
                        minZversion = grpp.Min(i => i.PorudzbineZadaciLinije.version),
                        maxZversion = grpp.Max(i => i.PorudzbineZadaciLinije.version),
                        imaZadataka = grpp.Any(i => i.PorudzbineZadaciLinije != null),
                        imaNedodeljenih = grpp.All(i => i.PorudzbineZadaciLinije != null),
                        linija = grpp.Count(),
                        pikova = grpp.Sum(i => Math.Ceiling(i.trazeno / (decimal)i.Artikli.faktorp)),
                        ukMasa = grpp.Sum(i => i.Artikli.netoMasa * i.trazeno),
                        pgrupaID = grpp.FirstOrDefault().PorudzbineSignalling.PorudzbineHederi.pgrupaID,
                        grupa = grpp.FirstOrDefault().PorudzbineSignalling.PorudzbineHederi.PorudzbineGrupe.naziv
                    };
                // Clearing happens after the query is built; the rows are read from the database
                // only as the foreach enumerates it.
                currentList.Clear();
                foreach (PorudzbineZadaciAgregat pza in pquery)
                {
                    currentList.Add(pza);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Došlo je do greške prilikom pribavljanja liste aktivnih porudzbina.", e);
            }
            return currentList;
        }

        public void dodeliNaIzvrsenje()
        {
            // Moves the whole current order to ZaObradu in one save. It refuses when any line with
            // trazeno above zero has no task line, or when any task line is already past ZaObradu;
            // lines already at ZaObradu pass, so a second call succeeds. Throws when no order is
            // current.
            if (this.currentP != null)
            {
                if (this.currentP.PorudzbineRazmena.Any(i => i.PorudzbineZadaciLinije == null && i.trazeno > 0))
                {
                    throw new Exception("Nisu raspodeljene sve linije.");
                }
                if (this.currentP.PorudzbineRazmena.Any(i => i.PorudzbineZadaciLinije!=null && i.PorudzbineZadaciLinije.zstID > (byte)StatusiEnum.ESTATZAD.ZaObradu))
                {
                    throw new Exception("Neke ili sve linije porudžbine su već na izvršenju.");
                }

                List<PorudzbineRazmena> allZadaciLinije = this.currentP.PorudzbineRazmena.Where(i => i.PorudzbineZadaciLinije != null).ToList();
                foreach (PorudzbineRazmena pr in allZadaciLinije)
                {
                    pr.PorudzbineZadaciLinije.zstID = (byte)StatusiEnum.ESTATZAD.ZaObradu;
                }
                model.SaveChanges();
            }
            else
            {
                throw new Exception("Nije odabrana aktivna porudžbina.");
            }
        }

        public List<SELVARO_VW_ZadaciKomplet> pregledKomplet(bool samoRucno)
        {
            // Returns the current order's rows from the SELVARO_VW_ZadaciKomplet view, optionally
            // only those without a station, ordered by adrpolice, and fills each row's slot fields
            // from the storage slot whose task lines match it by paID.
            List<SELVARO_VW_ZadaciKomplet> plKomp = null;

            // currentP must be set, because its pID is read when the query is built. The rows are
            // not tracked: the slot fields set below must not reach a later SaveChanges on the view.
            IQueryable<SELVARO_VW_ZadaciKomplet> tquery =
            model.
                SELVARO_VW_ZadaciKomplet.AsNoTracking().
                    Where(zk => zk.pID == currentP.pID);

            if( samoRucno )
            {
                tquery = tquery.Where(i => i.stnID == null);
            }

            tquery = tquery.OrderBy(i => i.adrpolice);

            plKomp = tquery.ToList();

            foreach (MSlot ms in _slotovi.Values)
            {
                // Rows matched by no storage slot keep their slot fields as loaded; a paID held by
                // two slots ends up with the values of the slot enumerated last.
                if (ms.Tip == MSlot.MSLOTTIP.magacin)
                {
                    var x =
                    (from sl in ms.Zadaci
                     join rzp in plKomp on sl.paID equals rzp.paID
                     orderby rzp.adrpolice
                     select new { rzp, sl }).Select(i => new { vw = i.rzp, pi = i.sl });

                    foreach (var v in x)
                    {
                        v.vw.slot = ms.Opis;
                        v.vw.prefiksAdrese = ms.PrefiksAdrese;
                        v.vw.granicnaTezina = ms.GranicnaTezina;
                        // Mass and picks per row: for example trazeno 7, netoMasa 0.5 and faktorp
                        // 2 give ukMasa 3.5 and pikova ceil(3.5) = 4.
                        v.vw.ukMasa = v.vw.trazeno * v.vw.netoMasa;
                        v.vw.pikova = (Int32)Math.Ceiling((Decimal)(v.vw.trazeno / v.vw.faktorp));
                    }
                }
            }

            return plKomp;
        }

        /// <summary>
        /// odgovor na delegat poziv kojim se trazi lista svih linija porudzbine
        /// </summary>
        private List<PorudzbineRazmena> lookupLinijeZaSlot()
        {
            // Slot callback giving the current order's lines with trazeno above zero, taken from
            // its loaded navigation collection, or null when no order is current.
            List<PorudzbineRazmena> linijelist = null;
            if (currentP != null)
            {
                IEnumerable<PorudzbineRazmena> linije = 
                    currentP.
                        PorudzbineRazmena.
                            Where(pr => pr.trazeno > 0);

                linijelist = linije.ToList();
            }
            return linijelist;
        }

        private String[] lookupPrefikseZaSlot()
        {
            // Collects the address prefix of every cached slot, skipping null ones; returns null
            // rather than an empty array when none is set.
            List<String> prefiksi = new List<String>();
            foreach (MSlot s in _slotovi.Values )
            {
                if (s.PrefiksAdrese != null)
                {
                    prefiksi.Add(s.PrefiksAdrese);
                }
            }
            return prefiksi.Count > 0 ? prefiksi.ToArray() : null;
        }

        private List<Stanice> sveStaniceZaSlot()
        {
            // Returns the shared list itself, so every slot sees the same instance; null before
            // loadStanice has run.
            return _svestanice;
        }

        private void loadStanice()
        {
            // Only stations of type MTERMINAL, sorted by name; with no context the list becomes
            // null.
            List<Stanice> tstanice = null;
            if (model != null)
            {
                IOrderedQueryable<Stanice> query = model.Stanice.Where(st => st.sttpID == (int)StaniceData.TIPOVISTANICA.MTERMINAL).OrderBy(st => st.nazivStanice);
                tstanice = query.ToList();
            }
            _svestanice = tstanice;
        }

        private void cleanupData()
        {
            // Replaces the context with a new one; entities loaded earlier, including currentP,
            // are not tracked by the new model.
            if (model != null)
            {
                model.Dispose();
                model = null;
            }
            model = ModelFactory.getSELVAROModel();
        }

        protected void OnPropertyChanged(String name)
        {
            // The handler is copied to a local first, so a subscriber leaving between the null
            // check and the call cannot make it null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        public void Dispose()
        {
            // After the first call model, currentList and _slotovi are null, so the other members
            // must not be used. Each cached slot is disposed before the cache is dropped.
            if (!disposing)
            {
                disposing = true;
                if (currentList != null)
                {
                    currentList.Clear();
                    currentList = null;
                }
                if (model != null)
                {
                    model.Dispose();
                    model = null;
                }
                if (_slotovi != null)
                {
                    foreach (MSlot ms in _slotovi.Values)
                    {
                        ms.Dispose();
                    }
                    _slotovi.Clear();
                    _slotovi = null;
                }
            }
        }


        /// <summary>
        /// Ukoliko je broj porudzbina na listi veci od broja poslatih id-jeva, onda
        /// se radi rekonstrukcija cele liste, pri cemu se svakako desava reload stanja
        /// porudzbine prilikom provere dinamike retka u gridu
        /// </summary>
        public void syncPorudzbine(Int32[] pIDs, Nullable<Int32> linecount, SyncConfirmation conf)
        {
            // With more rows in currentList than linecount the whole list is reloaded; otherwise
            // each given pID is reloaded, closed orders are removed from the list and open ones
            // missing from it are appended at the end. A null linecount makes the comparison
            // false, so the per-ID path runs. Rows already listed that stay open are not
            // recomputed here.
            try
            {
                model.Configuration.AutoDetectChangesEnabled = false;
                // For example, 12 rows in the list and linecount 10 cause a full reload. IDs not
                // found in the database leave the list as it is.
                if (currentList.Count() > linecount)
                {
                    // pribavi celu aktivnu listu, jer dalje nema potrebe porediti jedan
                    // po jedan element.
                    pribaviListuPorudzbina();
                }
                else if (pIDs != null)
                {
                    foreach (Int32 vn in pIDs)
                    {
                        // Find can return an instance the context already tracks, so Reload is
                        // still needed to pick up database changes.
                        PorudzbineSignalling qrp = model.PorudzbineSignalling.Find(vn);
                        if (qrp != null)
                        {
                            // daj message za currentP
                            if (currentP != null && currentP.pID == vn)
                            {
                                // The user is warned before the current order is reloaded.
                                conf(vn, "Porudžbina sa kojom trenutno radite će biti osvežena. Proverite njene osnovne podatke.",  true);
                            }
                            model.Entry(qrp).Reload();

                            PorudzbineZadaciAgregat postoji = currentList.Where(i => i.porudzbina.pID == vn).FirstOrDefault();
                            if (postoji != null && postoji.porudzbina.stID >= (byte)StatusiEnum.ESTATPOR.Zatvoren)
                            {
                                currentList.Remove(postoji);
                            }
                            else if (postoji == null)
                            {
                                // za sada sve na kraj liste, ne brinem o bilo kakvo (sub)sortiranju,
                                // perfomanse su bitnije
                                postoji = pribaviPorudzbinu(vn);
                                // pribaviPorudzbinu gives null for an order that is closed or has
                                // no requested lines, and then nothing is added.
                                if (postoji != null)
                                    currentList.Add(postoji);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                this.model.Configuration.AutoDetectChangesEnabled = true;
            }
        }

        public void syncHedere(Int32[] pIDs, Nullable<Int32> linecount, SyncConfirmation conf)
        {
            // Uses the same full-reload rule on currentList as syncPorudzbine. Each ID is first
            // tried as a header key and reloaded; when no header has it but an order has that pID,
            // the order is reloaded and the user is told it has no header. List rows are not
            // edited on this path.
            try
            {
                model.Configuration.AutoDetectChangesEnabled = false;
                if (currentList.Count() > linecount)
                {
                    // pribavi celu aktivnu listu, jer dalje nema potrebe porediti jedan
                    // po jedan element.
                    pribaviListuPorudzbina();
                }
                else if (pIDs != null)
                {
                    foreach (Int32 vn in pIDs)
                    {
                        PorudzbineHederi qrp = model.PorudzbineHederi.Find(vn);
                        if (qrp != null)
                        {
                            model.Entry(qrp).Reload();
                        }
                        else
                        {
                            PorudzbineSignalling pssig = model.PorudzbineSignalling.Find(vn);
                            if (pssig != null)
                            {
                                model.Entry(pssig).Reload();
                                conf(vn,  "Porudzbina sa pID-om: '" + vn.ToString() + "' je ostala bez hedera. Zapišite pID i javite administratoru.", true);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                this.model.Configuration.AutoDetectChangesEnabled = true;
            }
        }

        public Int32[] syncLinije(Int32[] paIDs, Nullable<Int32> linecount, SyncConfirmation conf)
        {
            // Reloads each given order line and returns the pID of every line found, once per
            // line, so an order can appear more than once. Unknown IDs are gathered and reported
            // in one message with a null entity.
            List<Int32> tret = new List<Int32>();
            List<Int32> orphans = new List<Int32>();
            try
            {
                model.Configuration.AutoDetectChangesEnabled = false;
                if (paIDs != null)
                {
                    foreach (Int32 vn in paIDs)
                    {
                        PorudzbineRazmena linija = model.PorudzbineRazmena.Find(vn);
                        if (linija != null)
                        {
                            model.Entry(linija).Reload();
                            tret.Add(linija.pID);
                        }
                        else
                        {
                            orphans.Add(vn);
                        }
                    }
                    if (orphans!=null && orphans.Count>0)
                    {
                        // The unknown IDs are joined with commas, e.g. 17,42.
                        conf(null, String.Format("Linije porudžbine: \n\r {0} \n\r ne pripadaju ni jednoj porudžbini. Obratite pažnju!", String.Join(",", orphans.ToArray())), true);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                this.model.Configuration.AutoDetectChangesEnabled = true;
            }
            return tret.ToArray();
        }

        /// <summary>
        /// vraca distinct listu poNarID (pID u porudzbini) koje imaju reloadovane podatke
        /// dalja logika se ponasa u zavisnosti da li je for row porudzbine, koja je u listi odabranih
        /// reloadovana ili ne. Ako se desila promena i za currentP, ona se odmah osvezava
        /// </summary>
        public Int32[] syncZadatke(Int32[] zpaIDs, Nullable<Int32> linecount, SyncConfirmation conf)
        {
            // Reloads each given task line, returns the distinct pIDs of their orders and
            // recomputes those orders' rows in currentList. For example, task IDs 5 and 6 of order
            // 40 plus an unknown 9 return {40}, and 9 is reported.
            List<Int32> tret = new List<Int32>();
            List<Int32> orphans = new List<Int32>();
            try
            {
                model.Configuration.AutoDetectChangesEnabled = false;
                if (zpaIDs != null)
                {
                    foreach (Int32 vn in zpaIDs)
                    {
                        Int32 narID = 0;
                        
                        PorudzbineZadaciLinije zadatak = model.PorudzbineZadaciLinije.Find(vn);
                        if (zadatak != null)
                        {
                            // The pID is read through the task line's order line before the
                            // reload.
                            narID = zadatak.PorudzbineRazmena.pID;
                            model.Entry(zadatak).Reload();
                            if( !tret.Contains(narID) )
                                tret.Add(narID);
                        }
                        else
                        {
                            orphans.Add(vn);
                        }
                    }
                    if (orphans != null && orphans.Count > 0)
                    {
                        conf(null, String.Format("Linije zadataka: \n\r {0} \n\r ne pripadaju ni jednoj porudžbini. Obratite pažnju!", String.Join(",", orphans.ToArray())), true);
                    }
                    if (tret != null && tret.Count > 0)
                    {
                        foreach (Int32 narid in tret)
                        {
                            // Only orders that already have a row in currentList get updated; none
                            // are added.
                            tryRecalcAgregate(narid);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                this.model.Configuration.AutoDetectChangesEnabled = true;
            }
            return tret.ToArray();
        }

        /// <summary>
        /// Ukoliko postoji unos u currentList ponovo se puni za celu porudzbinu ne
        /// parcijalno 
        /// </summary>
        private void tryRecalcAgregate(Int32 pID)
        {
            // Recomputes the aggregates of one order already listed in currentList and copies them
            // into that row in place; its order, group id and group name stay as they were. When
            // the order is now closed or has no requested lines the query is empty and the row is
            // left unchanged.
            try
            {
                // When called from syncZadatke, the finally below turns detection back on before
                // the caller's own finally does.
                model.Configuration.AutoDetectChangesEnabled = false;

                if (currentList != null)
                {
                    PorudzbineZadaciAgregat current = currentList.Where(i => i.porudzbina.pID == pID).FirstOrDefault();
                    if (current != null)
                    {

                        IQueryable<PorudzbineZadaciAgregat> postoji =
                        from pr in model.PorudzbineRazmena
                        where
                            pr.trazeno > 0
                            && (pr.PorudzbineSignalling.stID < (byte)StatusiEnum.ESTATPOR.Zatvoren)
                            && pr.pID == pID
                        group pr by pr.pID into grpp
                        select new PorudzbineZadaciAgregat()
                        {
                            minStatus = grpp.Min(i => (Byte?)i.PorudzbineZadaciLinije.zstID),
                            maxStatus = grpp.Max(i => (Byte?)i.PorudzbineZadaciLinije.zstID),
                            minZversion = grpp.Min(i => i.PorudzbineZadaciLinije.version),
                            maxZversion = grpp.Max(i => i.PorudzbineZadaciLinije.version),
                            imaZadataka = grpp.Any(i => i.PorudzbineZadaciLinije != null),
                            imaNedodeljenih = grpp.All(i => i.PorudzbineZadaciLinije != null),
                            linija = grpp.Count(),
                            pikova = grpp.Sum(i => Math.Ceiling(i.trazeno / (decimal)i.Artikli.faktorp)),
                            ukMasa = grpp.Sum(i => i.Artikli.netoMasa * i.trazeno)
                        };
                        if (postoji.Any())
                        {
                            PorudzbineZadaciAgregat nova = postoji.FirstOrDefault();
                            current.imaNedodeljenih = nova.imaNedodeljenih;
                            current.imaZadataka = nova.imaZadataka;
                            current.maxStatus = nova.maxStatus;
                            current.maxZversion = nova.maxZversion;
                            current.minStatus = nova.minStatus;
                            current.minZversion = nova.minZversion;
                            current.linija = nova.linija;
                            current.pikova = nova.pikova;
                            current.ukMasa = nova.ukMasa;
                        }
                    }
                }
            }
            catch (Exception e)
            {

            }
            finally
            {
                this.model.Configuration.AutoDetectChangesEnabled = true;
            }
        }
    }
}
