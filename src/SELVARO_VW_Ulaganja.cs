/*
 * Flat row with no constructor or navigation references. Most of its fields reuse names from
 * SELVARO_VW_PrijemiKomplet, and three pzl_-prefixed fields are added at the end.
 */
namespace SolviTec
{
    using System;
    
    public class SELVARO_VW_Ulaganja
    {
        public int praID { get; set; }
        public int brReda { get; set; }
        public decimal potrebno { get; set; }
        public decimal primljeno { get; set; }
        public decimal odstampano { get; set; }
        public Nullable<System.DateTime> tlastchange { get; set; }
        public int prID { get; set; }
        public string brojPrijema { get; set; }
        public byte stID { get; set; }
        /// <summary>
        /// zstID is nullable here while stID is not, so a row can have a stID value and no zstID.
        /// </summary>
        public Nullable<byte> zstID { get; set; }
        public string brojDobavljaca { get; set; }
        public Nullable<System.DateTime> datumknj { get; set; }
        public string grupaknj { get; set; }
        public string imeDobavljaca { get; set; }
        public int priDobID { get; set; }
        public string brojIsporukeDob { get; set; }
        public int artID { get; set; }
        public string artikal { get; set; }
        public string opis { get; set; }
        public Nullable<decimal> faktorp { get; set; }
        public Nullable<decimal> kolPoJd { get; set; }
        /// <summary>
        /// jmID is nullable here, unlike in SELVARO_VW_PrijemiKomplet, and it comes after the
        /// article fields rather than after brReda.
        /// </summary>
        public Nullable<short> jmID { get; set; }
        public string sifraJM { get; set; }
        public Nullable<int> pzl_przaID { get; set; }
        public Nullable<decimal> pzl_kolicina { get; set; }
        public string pzl_adresa { get; set; }
    }
}
