/*
 * Data holder that pairs a kpID with a paID, an optional stnID, inkol and outkol decimal
 * quantities and a vreme time, with references to Korpe and PorudzbineZadaciLinije.
 */
namespace SolviTec
{
    using System;

    public class PorudzbineZadaciLinijeKorpe
    {
        public short kpID { get; set; }
        public int paID { get; set; }
        public Nullable<short> stnID { get; set; }
        public decimal inkol { get; set; }
        public decimal outkol { get; set; }
        public System.DateTime vreme { get; set; }
        public byte[] version { get; set; }
    
        public virtual Korpe Korpe { get; set; }
        public virtual PorudzbineZadaciLinije PorudzbineZadaciLinije { get; set; }
    }
}
