/*
 * Data holder for a PorudzbineGrupe record whose PorudzbineHederi collection the constructor
 * creates empty; PorudzbineHederi has a nullable pgrupaID field with the same name as the one
 * here.
 */
namespace SolviTec
{
    using System;

    public class PorudzbineGrupe
    {
        public PorudzbineGrupe()
        {
            this.PorudzbineHederi = new System.Collections.ObjectModel.ObservableCollection<PorudzbineHederi>();
        }
    
        public int pgrupaID { get; set; }
        public string naziv { get; set; }
        public Nullable<System.DateTime> vreme { get; set; }
        public byte[] version { get; set; }
    
        public virtual System.Collections.ObjectModel.ObservableCollection<PorudzbineHederi> PorudzbineHederi { get; set; }
    }
}
