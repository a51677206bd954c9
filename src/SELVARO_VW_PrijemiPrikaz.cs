/*
 * Flat row with no constructor or navigation references. Every field here also appears in
 * SELVARO_VW_PrijemiKomplet with the same name and type, so a PrijemiKomplet row can fill one of
 * these field by field.
 */
namespace SolviTec
{
    using System;
    
    public class SELVARO_VW_PrijemiPrikaz
    {
        public int praID { get; set; }
        public int prID { get; set; }
        public int brReda { get; set; }
        public int artID { get; set; }
        public short jmID { get; set; }
        /// <summary>
        /// potrebno, primljeno and odstampano are non-nullable decimals, so they read 0 on a new
        /// instance rather than null.
        /// </summary>
        public decimal potrebno { get; set; }
        public decimal primljeno { get; set; }
        public decimal odstampano { get; set; }
        public Nullable<System.DateTime> tlastchange { get; set; }
        public Nullable<System.DateTime> tlastprint { get; set; }
        public string artikal { get; set; }
        public string opis { get; set; }
        public Nullable<short> bjmID { get; set; }
        public Nullable<decimal> faktorp { get; set; }
        public Nullable<int> dobavljacID { get; set; }
        public string adrpolice { get; set; }
        public string adrpolice2 { get; set; }
        public Nullable<int> ppodID { get; set; }
        public Nullable<decimal> netoMasa { get; set; }
        public Nullable<decimal> kolPoJd { get; set; }
        public string sifraJM { get; set; }
        public string ProizvKod { get; set; }
        public string ProizvOpis { get; set; }
    }
}
