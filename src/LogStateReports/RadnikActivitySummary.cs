/*
 * Holds worker activity rows as an observable collection, together with totals and filter values.
 * Derived classes implement LoadData and hand the loaded rows to Napuni, which replaces the
 * contents and recomputes the totals. The total setters raise PropertyChanged so bound views
 * refresh, while the filter properties store values without notification. OdaberiviModuli builds
 * the module choices from the loaded rows, with SVI first.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace SolviTec.LogStateReports
{
    public abstract class RadnikActivitySummary : ObservableCollection<RadnikActivitySummaryData>, INotifyPropertyChanged
    {
        #region FIELDS
        protected string[] _korisnici = null;

        protected decimal _brojDokumenata = 0;

        protected decimal _ukupnaKolicina = 0;

        protected decimal _ukupnaMasa = 0;

        protected TimeSpan _ukupnoTrajanje = TimeSpan.Zero;

        protected Int16? _filter_uID = null;

        protected Int16? _logApModID = null;

        protected DateTime? _filter_startDate = null;

        protected DateTime? _filter_endDate = null;
        #endregion

        #region P_CLASS
        public Int16? Filter_UID { get { return _filter_uID; } set { _filter_uID = value; } }

        public DateTime? Filter_StartDate { get { return _filter_startDate; } set { _filter_startDate = value; } }

        public DateTime? Filter_EndDate { get { return _filter_endDate; } set { _filter_endDate = value; } }

        /// <summary>
        /// SVI and null are both stored as null, meaning no module filter, so the getter never
        /// returns SVI. Any other value is stored as its Int16.
        /// </summary>
        public DnevnikTipoviModula.TIPOVIMODULA? Filter_VrstaModula { get { return _logApModID != null ? (DnevnikTipoviModula.TIPOVIMODULA)_logApModID : (DnevnikTipoviModula.TIPOVIMODULA?)null; } set { _logApModID = (value != null && (DnevnikTipoviModula.TIPOVIMODULA)value != DnevnikTipoviModula.TIPOVIMODULA.SVI) ? (Int16)value : (Int16?)null; } }

        /// <summary>
        /// A new list is built on each read from the distinct modules of the current rows, with SVI
        /// inserted first. For example, rows in modules A, A and B give SVI, A, B.
        /// </summary>
        public BindingList<DnevnikTipoviModula.TIPOVIMODULA?> OdaberiviModuli { get { var odaberiviModuli = new BindingList<DnevnikTipoviModula.TIPOVIMODULA?>(this.Select(i => (DnevnikTipoviModula.TIPOVIMODULA?)i.LogApModID).Distinct().ToList()); odaberiviModuli.Insert(0, DnevnikTipoviModula.TIPOVIMODULA.SVI); return odaberiviModuli; } }

        public string KorisniciSTR { get { return String.Join(",", _korisnici); } }

        /// <summary>
        /// The setter also raises the notification for KorisniciSTR, because that property is
        /// derived from this array.
        /// </summary>
        public String[] Korisnici { get { return _korisnici; }
            set {
                _korisnici = value;
                OnPropertyChanged("Korisnici");
                OnPropertyChanged("KorisniciSTR");
            }
        }

        public decimal BrojDokumenata { get { return _brojDokumenata; }
            set {
                _brojDokumenata = value;
                OnPropertyChanged("BrojDokumenata");
            }
        }

        public decimal UkupnaKolicina { get { return _ukupnaKolicina; }
            set {
                _ukupnaKolicina = value;
                OnPropertyChanged("UkupnaKolicina");
            }
        }

        public decimal UkupnaMasa { get { return _ukupnaMasa; } 
            set {
                _ukupnaMasa = value;
                OnPropertyChanged("UkupnaMasa");
            }
        }

        public TimeSpan UkupnoTrajanje { get { return _ukupnoTrajanje; }
            set {
                _ukupnoTrajanje = value;
                OnPropertyChanged("UkupnoTrajanje");
            }
        }
        #endregion

        #region METHODS
        public abstract void LoadData();

        /// <summary>
        /// Replaces the rows with the loaded ones and computes their totals: distinct documents
        /// per module, quantity, mass, summed durations and users.
        /// </summary>
        protected void Napuni(System.Collections.Generic.IEnumerable<RadnikActivitySummaryData> redovi)
        {
            Clear();
            // Each Add raises its own collection change notification.
            foreach (var r in redovi) Add(r);
            // Counts distinct pairs of module and document, skipping rows without a DokID. The
            // same document under two modules counts twice, and twice under one module counts
            // once.
            BrojDokumenata = this.Where(i => i.DokID != null).Select(i => new { i.LogApModID, i.DokID }).Distinct().Count();
            UkupnaKolicina = this.Sum(i => i.Vrednost ?? 0);
            UkupnaMasa = this.Sum(i => i.UkupnaMasa ?? 0);
            // Ticks are summed because LINQ Sum has no TimeSpan overload; a null duration counts
            // as zero.
            UkupnoTrajanje = new TimeSpan(this.Sum(i => (i.Trajanje ?? TimeSpan.Zero).Ticks));
            Korisnici = this.Select(i => i.UName).Distinct().ToArray();
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // Wraps the name for ObservableCollection's protected overload, which raises
            // PropertyChanged.
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
