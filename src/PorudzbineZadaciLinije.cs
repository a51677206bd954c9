/*
 * Data holder for a PorudzbineZadaciLinije record that shares the paID field name with
 * PorudzbineRazmena. It holds one PorudzbineRazmena reference and a PorudzbineZadaciLinijeKorpe
 * collection that the constructor creates empty.
 */
namespace SolviTec
{
    using System;

    public class PorudzbineZadaciLinije
    {
        public PorudzbineZadaciLinije()
        {
            this.PorudzbineZadaciLinijeKorpe = new System.Collections.ObjectModel.ObservableCollection<PorudzbineZadaciLinijeKorpe>();
        }
    
        public int paID { get; set; }
        /// <summary>
        /// Nullable, so the record can exist before any stnID is set; tlpromenjena likewise stays
        /// null until it is assigned.
        /// </summary>
        public Nullable<short> stnID { get; set; }
        public decimal pikirano { get; set; }
        public System.DateTime tlzapoceta { get; set; }
        public Nullable<System.DateTime> tlpromenjena { get; set; }
        public byte zstID { get; set; }
        public byte[] version { get; set; }
    
        public virtual PorudzbineRazmena PorudzbineRazmena { get; set; }
        public virtual Stanice Stanice { get; set; }
        public virtual System.Collections.ObjectModel.ObservableCollection<PorudzbineZadaciLinijeKorpe> PorudzbineZadaciLinijeKorpe { get; set; }
    }
}
