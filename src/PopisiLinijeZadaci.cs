/*
 * Data holder for one PopisiLinijeZadaci row, with references to Popisi, Artikli, StatusiZadataka
 * and Stanice beside its popID, artID, zstID and stnID fields.
 */
namespace SolviTec
{
    using System;

    public class PopisiLinijeZadaci
    {
        public int popaID { get; set; }
        public int popID { get; set; }
        public int artID { get; set; }
        public string adrpolice { get; set; }
        public decimal kolicina { get; set; }
        public byte[] version { get; set; }
        public byte zstID { get; set; }
        public System.DateTime tzapoceto { get; set; }
        public Nullable<System.DateTime> tlastchange { get; set; }
        /// <summary>
        /// Nullable here, unlike stnID in PopisiStanice, so a line can have no stnID at all.
        /// </summary>
        public Nullable<short> stnID { get; set; }
    
        public virtual Artikli Artikli { get; set; }
        public virtual Popisi Popisi { get; set; }
        public virtual Stanice Stanice { get; set; }
        public virtual StatusiZadataka StatusiZadataka { get; set; }
    }
}
