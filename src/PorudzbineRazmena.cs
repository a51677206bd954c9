/*
 * Data holder for a PorudzbineRazmena line with four decimal quantities and references to Artikli,
 * JediniceMere, PorudzbineSignalling and a single PorudzbineZadaciLinije, whose class has the same
 * paID field.
 */
namespace SolviTec
{
    using System;

    public class PorudzbineRazmena
    {
        public int paID { get; set; }
        public int pID { get; set; }
        public int brReda { get; set; }
        public int artID { get; set; }
        public short jmID { get; set; }
        /// <summary>
        /// decimal keeps these quantities exact in base 10, so summing fractions gives exact
        /// results: for example, 0.1 + 0.2 is exactly 0.3.
        /// </summary>
        public decimal trazeno { get; set; }
        public decimal odvojeno { get; set; }
        public decimal barkodStanje { get; set; }
        public decimal odstampano { get; set; }
        public Nullable<System.DateTime> tlastchange { get; set; }
        public Nullable<System.DateTime> tlastprint { get; set; }
        public byte[] version { get; set; }
    
        public virtual Artikli Artikli { get; set; }
        public virtual JediniceMere JediniceMere { get; set; }
        public virtual PorudzbineSignalling PorudzbineSignalling { get; set; }
        public virtual PorudzbineZadaciLinije PorudzbineZadaciLinije { get; set; }
    }
}
