/*
 * Holds data for one order line and per-station totals. LinijaPorudzbineKomplet raises
 * PropertyChanged when pikirano is replaced. SignalKorpeChange announces the basket list and the
 * two values derived from it. Those derived getters recompute from PZKorpe on every read and
 * cannot raise notifications themselves, so callers must signal after changing the baskets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;


namespace SolviTec.Porudzbine
{
    public class PikiranoStanje
    {
        public int paID { get; set; }
        public decimal kolicina { get; set; }
        public Byte[] verzija { get; set; }
    }
    public class LinijaPorudzbineKomplet : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private PikiranoStanje _pikirano = null;
        public PikiranoStanje pikirano
        {
            get { return _pikirano; }
            // The notification is raised on every assignment, even when the same object is
            // assigned again.
            set { _pikirano = value;  OnPropertyChanged("pikirano");  }
        }
        public short[] korpeIDs
        {
            // Returns null when PZKorpe is null; otherwise it builds a new array of kpID values on
            // each read.
            get { if (this.PZKorpe != null) { return (this.PZKorpe.Select(i => i.kpID).ToArray()); } else { return null; }; }
        }
        public string korpeIDstring
        {
            get
            {
                if (this.PZKorpe != null)
                {
                    string ret = "";
                    short[] ids = this.korpeIDs;
                    // Each ID is padded to three digits and followed by a space, so IDs 3 and 12
                    // give "K003 K012 " with a trailing space, and an empty list gives "".
                    if (ids != null) { foreach (short k in ids) { ret += "K" + k.ToString("000") + " "; } }
                    return ret;
                }
                else { return null; }
            }
        }
        public Decimal? odvojenoDelta { get; set; }
        public PorudzbineSignalling porudzbinaSig { get; set; }
        public PorudzbineRazmena porudzbinaRed { get; set; }
        public Artikli artikal { get; set; }
        public JediniceMere jedm { get; set; }
        public List<PorudzbineZadaciLinijeKorpe> PZKorpe { get; set; }
        /// <summary>
        /// Call this after replacing PZKorpe or changing its contents, because the auto-property
        /// setter raises no notification.
        /// </summary>
        public void SignalKorpeChange()
        {
            OnPropertyChanged("PZKorpe");
            OnPropertyChanged("korpeIDstring");
            OnPropertyChanged("korpeIDs");
        }
        /// <summary>
        /// The null-conditional call skips raising the event when nothing is subscribed.
        /// </summary>
        public void OnPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }
    public class ZadaciStanice
    {
        private Stanice _stanica = null;
        public int? artikala { get; set; }
        public Decimal? pikova { get; set; }
        public Decimal? netoMasa { get; set; }
        public Stanice stanica 
        { 
            get      { return _stanica; }       
            set { _stanica = value; }
        }
        public object Parent { get; set; }
        public object Tag { get; set; }
    }
}
