/*
 * Plain data holder for a Palete record: scalar fields, one PrijemiIsporukeDob reference and a
 * PaleteArtikli collection that the constructor creates empty, so a new instance never starts with
 * a null collection.
 */
namespace SolviTec
{
    using System;

    public class Palete
    {
        public Palete()
        {
            this.PaleteArtikli = new System.Collections.ObjectModel.ObservableCollection<PaleteArtikli>();
        }
    
        public int plID { get; set; }
        public int priDobID { get; set; }
        public string loadNumber { get; set; }
        public string palletReference { get; set; }
        public System.DateTime vreme { get; set; }
        public byte[] version { get; set; }
    
        public virtual PrijemiIsporukeDob PrijemiIsporukeDob { get; set; }
        public virtual System.Collections.ObjectModel.ObservableCollection<PaleteArtikli> PaleteArtikli { get; set; }
    }
}
