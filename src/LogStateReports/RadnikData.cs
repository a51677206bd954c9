/*
 * Holds the displayed state of one worker: user, station, module, the current document title with
 * its list of accesses, two remaining amounts, the first and last line-change times, and several
 * row-version, ID and count values. Setters of the displayed texts, amounts, times and the
 * document list raise PropertyChanged by name, while the ID, row-version and count setters do not.
 * Vreme and Neaktivan are recomputed from DateTime.Now on each read. A view therefore sees them
 * advance only when ReloadVreme, or a setter of one of the two times, announces them.
 */
using System;
using System.ComponentModel;

namespace SolviTec.LogStateReports
{
    public class RadnikData : INotifyPropertyChanged
    {
        private SQLRowVersion _dasV = null;
        private SQLRowVersion _dpsV = null;
        private SQLRowVersion _dpmV = null;
        private int? _stnACTlogID = null;
        private int? _stkLogID = null;
        private int? _stmodLogID = null;
        private short? _uID = null;
        private string _korisnik = null;
        /// <summary>
        /// stnID, nazivModula, preostalo, subpreostalo and the two change times are protected
        /// fields, so a derived type can write them without raising any notification.
        /// </summary>
        protected short? _stnID = null;
        private string _nazivStanice = null;
        private short? _logApModID = null;
        protected string _nazivModula = null;
        private BindingList<PikerPristupDokumentu> _dokumenti;
        private string _nazivDokumenta = null;
        protected decimal? _preostalo = null;
        protected decimal? _subpreostalo = null;
        protected DateTime? _poslednjaPromenaLinija = null;
        protected DateTime? _prvaPromenaLinija = null;
        private SQLRowVersion _linijeV = null;
        private int? _linijeCount = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public SQLRowVersion DasV
        {
            get => _dasV;
            set => _dasV = value;
        }

        public SQLRowVersion DpsV
        {
            get => _dpsV;
            set => _dpsV = value;
        }

        public SQLRowVersion DpmV
        {
            get => _dpmV;
            set => _dpmV = value;
        }

        public int? stnACTlogID

        {
            get => _stnACTlogID;
            set => _stnACTlogID = value;
        }

        public int? stkLogID
        {
            get => _stkLogID;
            set =>_stkLogID = value;
        }

        public int? stmodLogID
        {
            get => _stmodLogID;
            set => _stmodLogID = value;
        }


        public short? UID
        {
            get => _uID;
            set => _uID = value;
        }

        public string Korisnik
        {
            get => _korisnik;
            set
            {
                _korisnik = value;
                OnPropertyChanged("Korisnik");
            }
        }

        public short? stnID {
            get => _stnID;
            set => _stnID = value;
        }

        public string NazivStanice
        {
            get => _nazivStanice;
            set
            {
                _nazivStanice = value;
                OnPropertyChanged("NazivStanice");
            }
        }

        public short? logApModID {
            get => _logApModID;
            set => _logApModID = value;
        }

        public string NazivModula
        {
            get => _nazivModula;
            set
            {
                _nazivModula = value;
                OnPropertyChanged("NazivModula");
            }
        }

        public BindingList<PikerPristupDokumentu> Dokumenti
        {
            get => _dokumenti;
            set
            {
                // Only replacing the whole list raises Dokumenti; items added to or removed from
                // the BindingList are reported by the list's own ListChanged event.
                _dokumenti = value;
                OnPropertyChanged("Dokumenti");
            }
        }

        public string DokTitle
        {
            get => _nazivDokumenta;
            set
            {  
                _nazivDokumenta = value;
                OnPropertyChanged("DokTitle");
            }
        }

        public decimal? Preostalo
        {
            get
            {
                return _preostalo;
            }
            set
            {
                _preostalo = value;
                OnPropertyChanged("Preostalo");
                // ShowPreostalo is derived from the same field, so it is announced together with
                // it; setting null turns it false.
                OnPropertyChanged("ShowPreostalo");
            }
        }

        public bool ShowPreostalo
        {
            get => _preostalo != null;
        }

        public decimal? SubPreostalo
        {
            get
            {
                return _subpreostalo;
            }
            set
            {
                _subpreostalo = value;
                OnPropertyChanged("SubPreostalo");
                // ShowSubPreostalo follows this field in the same way.
                OnPropertyChanged("ShowSubPreostalo");
            }
        }

        public bool ShowSubPreostalo
        {
            get => _subpreostalo != null;
        }

        public DateTime? PoslednjaPromenaLinija
        {
            get => _poslednjaPromenaLinija;
            set
            {
                _poslednjaPromenaLinija = value;
                // Raises both computed durations, although only Neaktivan reads this field.
                OnPropertyChanged("Vreme");
                OnPropertyChanged("Neaktivan");
            }
        }

        public DateTime? PrvaPromenaLinija
        {
            get => _prvaPromenaLinija;
            set
            {
                _prvaPromenaLinija = value;
                // Also raises both durations; of the two, only Vreme reads this field.
                OnPropertyChanged("Vreme");
                OnPropertyChanged("Neaktivan");
            }
        }

        public TimeSpan? Vreme
        {
            get
            {
                // Time since the first line change: a first change at 10:00:00 read at 10:05:30
                // gives 00:05:30. With no change recorded the result is zero, not null.
                if (_prvaPromenaLinija != null)
                    return (DateTime.Now - _prvaPromenaLinija);
                else
                    return TimeSpan.Zero;
            }
        }

        public TimeSpan? Neaktivan
        {
            get
            {
                // Time since the last line change, measured the same way and zero when unset.
                if (_poslednjaPromenaLinija != null)
                    return (DateTime.Now - _poslednjaPromenaLinija);
                else
                    return TimeSpan.Zero;
            }

        }

        public SQLRowVersion LinijeV
        {
            get => _linijeV;
            set => _linijeV = value;
        }

        public int? LinijeCount
        {
            get { return _linijeCount; }
            set { _linijeCount = value; }
        }

        /// <summary>
        /// The handler is copied to a local so an unsubscribe on another thread cannot make the
        /// call hit null.
        /// </summary>
        protected void OnPropertyChanged(string propertyname)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyname));
        }

        /// <summary>
        /// The manager calls this once per tick when nothing changed, so a view bound to Vreme and
        /// Neaktivan keeps counting up each second.
        /// </summary>
        internal void ReloadVreme()
        {
            OnPropertyChanged("Vreme");
            OnPropertyChanged("Neaktivan");
        }
    }
}
