/*
 * Data holder for a PorudzbineHederi record: mostly strings and nullable dates, a nullable
 * pgrupaID beside a PorudzbineGrupe reference, and a PorudzbineSignalling reference. It has no
 * constructor and owns no collections.
 */
namespace SolviTec
{
    using System;

    public class PorudzbineHederi
    {
        public int pID { get; set; }
        public string imeKupca { get; set; }
        public string brojKupca { get; set; }
        public string imepr { get; set; }
        public string imepr2 { get; set; }
        public string adresapr { get; set; }
        public string adresapr2 { get; set; }
        public string gradpr { get; set; }
        public string pbrojpr { get; set; }
        public Nullable<System.DateTime> datumknj { get; set; }
        public string grupaknj { get; set; }
        public Nullable<System.DateTime> trok { get; set; }
        public string kodJezika { get; set; }
        public byte[] version { get; set; }
        /// <summary>
        /// This is a nullable int, so a record can leave pgrupaID unset.
        /// </summary>
        public Nullable<int> pgrupaID { get; set; }
    
        public virtual PorudzbineGrupe PorudzbineGrupe { get; set; }
        public virtual PorudzbineSignalling PorudzbineSignalling { get; set; }
    }
}
