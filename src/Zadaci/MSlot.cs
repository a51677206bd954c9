namespace SolviTec.Zadaci
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using SolviTec.Porudzbine;

    /// <summary>
    /// Korisnički definisana grupa artikala na koje se stavlja prazna paleta (slotiranje-  razmeštaj artikla na paletu)
    /// </summary>
    public class MSlot : INotifyPropertyChanged, IDisposable
    {
        #region permanent props
        // Promena magacina/profila grupe, / promena filtera
        public delegate List<PorudzbineRazmena> lookupSveLinijeDelg();
        /// <summary>
        /// Supplies every order line the slot filters. It must be assigned before any count, Zadaci
        /// or Refresh is read, because formirajListu calls it without a null check. If it returns
        /// null, the counts are null.
        /// </summary>
        public lookupSveLinijeDelg lookupSveLinije;

        /// <summary>
        /// These prefixes belong to dedicated slots. A slot without its own prefix drops lines
        /// whose shelf address starts with any of them. A null result drops nothing.
        /// </summary>
        public delegate string[] lookupSvePrefikseDELG();
        public lookupSvePrefikseDELG lookupSvePrefikse;

        /// <summary>
        /// Only total slots use this, so that every station is listed even when it has no tasks. A
        /// null result leaves the total's station list empty.
        /// </summary>
        public delegate List<Stanice> lookupSveStaniceDELG();
        public lookupSveStaniceDELG lookupSveStanice;
        /// <summary>
        /// Tip slota, definiše njegovu ulogu
        /// </summary>
        public enum MSLOTTIP:int
        {
            /// <summary>
            /// Nije definisan
            /// </summary>
            nedefinisan,
            /// <summary>
            /// Artikli koji se nalaze u određenom delu magacina
            /// </summary>
            magacin,
            /// <summary>
            /// Sve porudžbine sa nedodeljenom količinom
            /// </summary>
            total,
            /// <summary>
            /// Nedodeljene količine koje se nisu realizovale preko odabranih slotova
            /// </summary>
            preostalo
        }
        private MSLOTTIP _tip;
        public MSLOTTIP Tip { get { return _tip; } }

        public enum MPODELA : int
        {
            /// <summary>
            /// Nije definisan.
            /// </summary>
            nedefinisan,
            /// <summary>
            /// Svi artikli iz kategorije.
            /// </summary>
            komplet,
            /// <summary>
            /// Artikli koji su lakši od zadate granice.
            /// </summary>
            donji,
            /// <summary>
            /// Artikli koji su teži od zadate granice.
            /// </summary>
            gornji
        }
        private MPODELA _alokacija;
        public MPODELA Alokacija { get { return _alokacija; } }


        private string _prefiks;
        public string PrefiksAdrese { get { return _prefiks; } }

        private decimal? _granicnaTezina = null; // razdelna masa za gornji/donji podskup
        /// <summary>
        /// Prag podele za paletizaciju na različite podgrupe.
        /// </summary>
        public decimal? GranicnaTezina
        {
            get { return _granicnaTezina; }

            set
            {
                // A new threshold moves lines between the lower and upper halves. This slot
                // recounts, and if it is a magacin slot, every total and preostalo slot recounts
                // too.
                _granicnaTezina = value;
                signalChange(); signalTotalUpdate();
            }
        }

        private string _naziv;
        public string Naziv { get { return _naziv; } }


        private string _opis;
        public string Opis
        {
            get
            {
                return _opis;
            }
            set
            {
                _opis = value;
                OnPropertyChanged("Opis");
            }
        }

        #endregion

        #region trenutno stanje"
        private BindingList<ZadaciStanice> _zsta;
        #endregion

        #region gettori

        private bool disposing = false;
        /// <summary>
        /// Konstruktor slota.
        /// </summary>
        /// <param name="naziv"></param>
        /// <param name="prefiksadrese"></param>
        /// <param name="tip"></param>
        /// <param name="alokacija"></param>
        /// <param name="granicnatezina"></param>
        public MSlot(string naziv, string prefiksadrese, MSLOTTIP tip,
            MPODELA alokacija, decimal? granicnatezina)
        {
            // With this overload Opis stays null.
            _naziv = naziv;
            _prefiks = prefiksadrese;
            _tip = tip;
            _alokacija = alokacija;
            _granicnaTezina = granicnatezina;
            // update svih magacinskih slotova preko totalnog
            // update totalnog dole
            if (_tip == MSLOTTIP.total || _tip == MSLOTTIP.preostalo)
            {
                // The event is static, so each total or preostalo slot hears changes from every
                // magacin slot in the process. The subscription keeps this instance alive until
                // Dispose removes it.
                totalUpdate += MSlot_totalUpdate;
            }
            _zsta = new BindingList<ZadaciStanice>();
        }

        /// <summary>
        /// Konstruktor slota.
        /// </summary>
        /// <param name="naziv"></param>
        /// <param name="prefiksadrese"></param>
        /// <param name="tip"></param>
        /// <param name="alokacija"></param>
        /// <param name="granicnatezina"></param>
        /// <param name="opis"></param>
        public MSlot(string naziv, string opis, string prefiksadrese, MSLOTTIP tip,
            MPODELA alokacija, decimal? granicnatezina)
        {
            _naziv = naziv;
            _prefiks = prefiksadrese;
            _tip = tip;
            _alokacija = alokacija;
            _granicnaTezina = granicnatezina;
            // update svih magacinskih slotova preko totalnog
            // update totalnog dole
            if (_tip == MSLOTTIP.total || _tip == MSLOTTIP.preostalo)
            {
                totalUpdate += MSlot_totalUpdate;
            }
            _zsta = new BindingList<ZadaciStanice>();
            _opis = opis;
        }

        /// <summary>
        /// Called for total and preostalo slots when a magacin slot changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MSlot_totalUpdate(object sender, PropertyChangedEventArgs e)
        {
            // This recounts only this slot and does not raise totalUpdate again, so no
            // notification cycle forms between slots.
            signalChange();
        }

        /// <summary>
        /// Ispaljuje signal okidača ažuriranja za sve slotove
        /// </summary>
        public void Refresh()
        {
            // Recounts this slot and, for a magacin slot, every total and preostalo slot as well.
            signalChange();
            signalTotalUpdate();
        }

        /// <summary>
        /// Odgovarajuće akcije pri promeni parametara slota - ažuriranje prikaza količina itd.
        /// </summary>
        private void signalChange()
        {
            // The station list is rebuilt before the notifications, so a handler reading
            // zadaciStanice already sees the new grouping.
            refreshZSTA();
            OnPropertyChanged("Artikala");
            OnPropertyChanged("Pikova");
            OnPropertyChanged("NetoMasa");
            OnPropertyChanged("granicnatezina");
        }

        /// <summary>
        /// Pali događaj ažuriranja totalnog slota kao reakciju na promenu parametara svih magacinskih slotova.
        /// </summary>
        private void signalTotalUpdate()
        {
            // update total - za sve magacinske slotove
            if (Tip == MSLOTTIP.magacin)
                if (totalUpdate != null)
                    totalUpdate(this, new PropertyChangedEventArgs("granicnatezina"));
        }

        /// <summary>
        /// Parametri slota definišu kriterijume za filtriranje artikala iz kojih se formira
        /// lista porudžbina koje pripadaju slotu.
        /// </summary>
        /// <returns></returns>
        public List<PorudzbineRazmena> formirajListu()
        {
            // Stays null when the line lookup gives null or the type is nedefinisan. The counts
            // then report null, not zero.
            List<PorudzbineRazmena> retval = null;

            List<PorudzbineRazmena> linije = lookupSveLinije();
            if (linije != null)
            {
                if (Tip == MSLOTTIP.magacin)
                {
                    var ulistu = from pr in linije select pr;
                    // filter1 - prefiks aktivne adrese, ako je definisano da se gleda samo deo magacina
                    if (PrefiksAdrese != null)
                    {
                        ulistu = ulistu.Where(pr => pr.Artikli.adrpolice.StartsWith(PrefiksAdrese));
                    }
                    else // exclude all aktive with special prefixes
                    {
                        string[] prefiksi = lookupSvePrefikse();
                        if (prefiksi != null)
                        {
                            foreach (string prefiks in prefiksi)
                            {
                                // Each Where runs lazily at ToList, after the loop ends. Since C#
                                // 5 every foreach iteration has its own prefiks, so each filter
                                // keeps its own prefix rather than the last one.
                                ulistu = ulistu.Where(pr => !pr.Artikli.adrpolice.StartsWith(prefiks));
                            }
                        }
                    }
                    // filter2 - celi/dole/gore sa granicnom tezinom
                    if (Alokacija != MPODELA.komplet) // sve sem default
                    {
                        // donji and gornji need a threshold. A nedefinisan split, or a split
                        // without a threshold, throws, so a half-configured slot fails on every
                        // count read.
                        if (GranicnaTezina != null && Alokacija != MPODELA.nedefinisan)
                        {
                            if (Alokacija == MPODELA.donji)
                            {
                                // Strictly below the threshold: with 10 kg, a 9.99 kg article
                                // lands here and a 10 kg one in gornji. Articles with no mass are
                                // in neither half.
                                ulistu = ulistu.Where(i => (i.Artikli.netoMasa < GranicnaTezina) && (i.Artikli.netoMasa != null));
                            }
                            else if (Alokacija == MPODELA.gornji)
                            {
                                // At or above the threshold, so the two halves together hold each
                                // article with a known mass exactly once.
                                ulistu = ulistu.Where(i => (i.Artikli.netoMasa >= GranicnaTezina) && (i.Artikli.netoMasa != null));
                            }
                        }
                        else
                        {
                            throw new Exception("Slot nije ispravno konfigurisan.");
                        }
                    }

                    // order
                    IOrderedEnumerable<PorudzbineRazmena> x = from i in ulistu orderby i.Artikli.adrpolice select i;
                    retval = x.ToList<PorudzbineRazmena>();
                }
                else if (Tip == MSLOTTIP.preostalo)
                {
                    // Only lines not yet assigned to a task, whatever their shelf or weight.
                    var ulistu = from pr in linije where pr.PorudzbineZadaciLinije == null select pr;
                    retval = ulistu.ToList<PorudzbineRazmena>();
                }
                else if (Tip == MSLOTTIP.total)
                {
                    // Every line; prefixes and weight thresholds do not apply to the total slot.
                    var ulistu = from pr in linije select pr;
                    retval = ulistu.ToList<PorudzbineRazmena>();
                }
            }
            return retval;
        }

        /// <summary>
        /// Broj artikala
        /// </summary>
        public int? Artikala
        {
            get
            {
                int? retval = null;
                // Each read rebuilds the whole filtered list, so reading Artikala, Pikova and
                // NetoMasa costs three full passes.
                List<PorudzbineRazmena> y = formirajListu();
                if (y != null)
                {
                    // This counts lines, so an article ordered on two lines counts twice, unlike
                    // the distinct-article count per station.
                    retval = y.Count();
                }
                return retval;
            }
        }
        /// <summary>
        /// Broj pikova
        /// </summary>
        public decimal? Pikova
        {
            get
            {
                decimal? retval = null;
                List<PorudzbineRazmena> y = formirajListu();
                if (y != null)
                {
                    // Picks round up per line: trazeno 25 with faktorp 10 gives 3. faktorp must be
                    // set and non-zero on every line, or the read throws.
                    retval = y.Sum(i => Math.Ceiling((i.trazeno) / i.Artikli.faktorp.Value));
                }
                return retval;
            }
        }

        /// <summary>
        /// Neto masa
        /// </summary>
        public decimal? NetoMasa
        {
            get
            {
                decimal? retval = null;
                List<PorudzbineRazmena> y = formirajListu();
                if (y != null)
                {
                    var x = from i in y
                            group i by i.artID into aGR  // grupa po artiklu (nema potrebe za sl, moze prva liunija grupe)
							// Note: tezina se pise za komad tj. za bojnu igru npr  10.8 kg x 1
                            select new
                            {
                                // Mass is per piece: 3 pieces at 10.8 kg give 32.4 kg. Lines whose
                                // article has no mass add nothing, since the nullable sum skips
                                // nulls.
                                tr = aGR.Sum(i => i.trazeno * i.Artikli.netoMasa)
                            };
                    retval = x.Sum(i => i.tr);
                }
                return retval;
            }
        }

        /// <summary>
        /// Lista naloga slotova.
        /// </summary>
        public List<PorudzbineZadaciLinije> Zadaci
        {
            get
            {
                List<PorudzbineZadaciLinije> retval = null;
                List<PorudzbineRazmena> pr = formirajListu();
                if (pr != null)
                {
                    // Only lines already assigned to a task, within this slot's filters.
                    var x = from i in pr where (i.PorudzbineZadaciLinije != null) select i.PorudzbineZadaciLinije;
                    retval = x.ToList();
                }
                return retval;
            }
        }


        /// <summary>
        /// Ažurira interanu listu stanica za svaku stavku naloga slota
        /// Zove se refresh
        /// </summary>
        private void refreshZSTA()
        {
            // The same BindingList is cleared and refilled, so bound controls keep their binding.
            // preostalo and nedefinisan slots end up with an empty list.
            _zsta.Clear();
            if (Tip == MSLOTTIP.magacin)
            {
                List<PorudzbineZadaciLinije> zl = this.Zadaci;
                if (zl != null)
                {
                    // Tasks without a station form one group whose key is null.
                    var x = from pzl in zl
                            group pzl by pzl.Stanice into grp
                            select new ZadaciStanice()
                            {
                                // Only magacin rows get a Parent; total rows leave it unset.
                                Parent=this,
                                stanica = grp.Key,
                                artikala = grp.Select(i => i.PorudzbineRazmena.artID)
                                        .Distinct()
                                        .Count(),
                                pikova = grp.Sum(i => Math.Ceiling(i.PorudzbineRazmena.trazeno / i.PorudzbineRazmena.Artikli.faktorp.Value)),
                                netoMasa = grp.Sum(i => i.PorudzbineRazmena.Artikli.netoMasa * i.PorudzbineRazmena.trazeno)
                            };

                    foreach (var i in x)
                    {
                        // Stations whose tasks sum to zero picks get no row here.
                        if (i.pikova > 0)
                        {
                            this._zsta.Add(i);
                        }
                    }
                }

            }
            else if (Tip == MSLOTTIP.total)
            {
                List<Stanice> svestanice = lookupSveStanice();
                List<PorudzbineZadaciLinije> zl = this.Zadaci;

                // Without the station list nothing is added, and the total's list stays empty
                // after the clear.
                if (svestanice != null)
                {
                    List<ZadaciStanice> zslist = new List<ZadaciStanice>();

                    // Holds stations that already got a row with picks. Every other listed station
                    // gets an empty row below, so each listed station appears once.
                    HashSet<int> zsids = new HashSet<int>();
                    bool imaStavkuBezStanice = false; // dodatna stavka za zadatke u proizvodnji i neraspodeljene 

                    if (zl != null)
                    {
                        var x = from pzl in zl
                                group pzl by pzl.Stanice into grp
                                select new ZadaciStanice()
                                {
                                    stanica = grp.Key,
                                    artikala = grp.Select(i => i.PorudzbineRazmena.artID).Distinct().Count(),
                                    pikova = grp.Sum(i => Math.Ceiling(i.PorudzbineRazmena.trazeno / i.PorudzbineRazmena.Artikli.faktorp.Value)),
                                    netoMasa = grp.Sum(i => i.PorudzbineRazmena.Artikli.netoMasa * i.PorudzbineRazmena.trazeno)
                                };

                        foreach (var i in x)
                        {
                            if (i.pikova > 0)
                            {
                                if (i.stanica == null)
                                {
                                    imaStavkuBezStanice = true;
                                }
                                else
                                {
                                    zsids.Add(i.stanica.stnID);
                                }
                                this._zsta.Add(i);
                            }
                        }

                    }
                    // dodati sve stanice other same =null
                    foreach (var j in svestanice)
                    {
                        if (!zsids.Contains(j.stnID))
                        {
                            _zsta.Add
                                (
                                    new ZadaciStanice()
                                    {
                                        stanica = j
                                    }
                                );
                        }
                    }

                    // Ensures exactly one row without a station, for unassigned or remaining work,
                    // even when no such tasks exist.
                    if (!imaStavkuBezStanice) _zsta.Add(new ZadaciStanice()); // za Nerasporedjeno / Preostalo uvek
                }
            }
        }
        /// <summary>
        /// Redukovana verzija zadataka za binding na GUI
        /// </summary>
        public BindingList<ZadaciStanice> zadaciStanice
        {
            get
            {
                return _zsta;
            }
        }
        #endregion

        #region event

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }


        /// <summary>
        /// Shared by all instances: magacin slots raise it, and total and preostalo slots handle
        /// it.
        /// </summary>
        private static event PropertyChangedEventHandler totalUpdate;
        #endregion

        #region disposable
        public void Dispose()
        {
            if (!disposing)
            {
                // The flag makes a second Dispose do nothing. Disposal only detaches this slot
                // from totalUpdate.
                disposing = true;
                totalUpdate -= MSlot_totalUpdate;
            }
        }


        #endregion

    }

}
