/*
 * Entity of an article row, with a nullable base unit, pack factor, supplier, manufacturer data,
 * mass and quantity per unit. It also navigates to the article's order and receipt lines, pallet
 * entries, count tasks and basket entries.
 */
namespace SolviTec
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Article: number, description, base unit, pack factor, supplier, shelf addresses and net mass.
    /// </summary>
    public partial class Artikli
    {
        /// <summary>
        /// Every collection starts empty rather than null, so a new article can be filled or
        /// enumerated before it is saved or loaded.
        /// </summary>
        public Artikli()
        {
            this.PorudzbineRazmena = new ObservableCollection<PorudzbineRazmena>();
            this.PrijemiRazmena = new ObservableCollection<PrijemiRazmena>();
            this.PaleteArtikli = new ObservableCollection<PaleteArtikli>();
            this.PopisiLinijeZadaci = new ObservableCollection<PopisiLinijeZadaci>();
            this.KorpeArtikli = new ObservableCollection<KorpeArtikli>();
        }

        public int artID { get; set; }
        public string artikal { get; set; }
        public string opis { get; set; }
        public Nullable<short> bjmID { get; set; }
        /// <summary>
        /// Nullable; the put-away lines copy it unchanged, so a missing factor reaches them as
        /// null.
        /// </summary>
        public Nullable<decimal> faktorp { get; set; }
        public Nullable<int> dobavljacID { get; set; }
        /// <summary>
        /// Two shelf addresses; the put-away line list shows both, as adrpolice1 and adrpolice2.
        /// </summary>
        public string adrpolice { get; set; }
        public string adrpolice2 { get; set; }
        public Nullable<int> ppodID { get; set; }
        public Nullable<decimal> netoMasa { get; set; }
        public Nullable<decimal> kolPoJd { get; set; }
        public byte[] version { get; set; }

        /// <summary>
        /// Navigation properties are virtual so that EF can override them in proxies for lazy
        /// loading.
        /// </summary>
        public virtual JediniceMere JediniceMere { get; set; }
        public virtual ProizvodjackiPodaci ProizvodjackiPodaci { get; set; }
        public virtual ObservableCollection<PorudzbineRazmena> PorudzbineRazmena { get; set; }
        public virtual ObservableCollection<PrijemiRazmena> PrijemiRazmena { get; set; }
        public virtual ObservableCollection<PaleteArtikli> PaleteArtikli { get; set; }
        public virtual ObservableCollection<PopisiLinijeZadaci> PopisiLinijeZadaci { get; set; }
        public virtual ObservableCollection<KorpeArtikli> KorpeArtikli { get; set; }
    }
}
