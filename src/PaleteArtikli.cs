/*
 * Data holder for a PaleteArtikli row that sits between Palete and PaleteSkidanja. It carries the
 * plID field that Palete also has, an artID beside its Artikli reference, and its own
 * PaleteSkidanja collection, which the constructor creates empty.
 */
namespace SolviTec
{
    using System;

    public class PaleteArtikli
    {
        public PaleteArtikli()
        {
            this.PaleteSkidanja = new System.Collections.ObjectModel.ObservableCollection<PaleteSkidanja>();
        }
    
        public int plArtID { get; set; }
        public int plID { get; set; }
        public int artID { get; set; }
        public decimal potrebno { get; set; }
        public System.DateTime vreme { get; set; }
        public byte[] version { get; set; }
    
        public virtual Artikli Artikli { get; set; }
        public virtual Palete Palete { get; set; }
        public virtual System.Collections.ObjectModel.ObservableCollection<PaleteSkidanja> PaleteSkidanja { get; set; }
    }
}
