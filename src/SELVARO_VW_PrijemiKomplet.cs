/*
 * Flat row with no constructor or navigation references. Every field of SELVARO_VW_PrijemiPrikaz
 * also appears here with the same type, including praID, prID, brReda, artID and the three decimal
 * quantities. It adds fields such as brojPrijema, status, the supplier-named strings, the
 * country-named strings and nedostaje.
 */
namespace SolviTec
{
    using System;
    
    public class SELVARO_VW_PrijemiKomplet
    {
        public int prID { get; set; }
        public string brojPrijema { get; set; }
        public System.DateTime tzapoceto { get; set; }
        public Nullable<System.DateTime> tpreuzeto { get; set; }
        public string imeDobavljaca { get; set; }
        public string brojDobavljaca { get; set; }
        public string brojIsporukeDob { get; set; }
        public Nullable<System.DateTime> datumknj { get; set; }
        public string grupaknj { get; set; }
        /// <summary>
        /// stID is a byte, limited to 0–255, and status is a separate string, so each row carries
        /// both a number and a text value.
        /// </summary>
        public byte stID { get; set; }
        public string status { get; set; }
        public int praID { get; set; }
        public int brReda { get; set; }
        public int artID { get; set; }
        /// <summary>
        /// jmID is a plain short here but nullable in SELVARO_VW_Ulaganja, so copying a value from
        /// that class needs a null check or a default.
        /// </summary>
        public short jmID { get; set; }
        public decimal potrebno { get; set; }
        public decimal primljeno { get; set; }
        public decimal odstampano { get; set; }
        public Nullable<System.DateTime> tlastchange { get; set; }
        public Nullable<System.DateTime> tlastprint { get; set; }
        public string sifraJM { get; set; }
        public string artikal { get; set; }
        public string opis { get; set; }
        public Nullable<short> bjmID { get; set; }
        public Nullable<decimal> faktorp { get; set; }
        public Nullable<int> dobavljacID { get; set; }
        public string adrpolice { get; set; }
        public string adrpolice2 { get; set; }
        public Nullable<decimal> netoMasa { get; set; }
        public Nullable<decimal> kolPoJd { get; set; }
        public string sifraBJM { get; set; }
        public string ProizvKod { get; set; }
        public string ProizvOpis { get; set; }
        public string kodDobavljaca { get; set; }
        public string nazivDobavljaca { get; set; }
        public string kodDrzave { get; set; }
        public string nazivDrzave { get; set; }
        public Nullable<int> drzavaID { get; set; }
        public Nullable<int> ppodID { get; set; }
        /// <summary>
        /// nedostaje is nullable, unlike potrebno and primljeno, so it can be absent while those
        /// two still hold values.
        /// </summary>
        public Nullable<decimal> nedostaje { get; set; }
        /// <summary>
        /// priDobID is nullable here but a plain int in SELVARO_VW_Ulaganja, so moving values
        /// between the two classes must handle null.
        /// </summary>
        public Nullable<int> priDobID { get; set; }
        public string pdbrojIsporukeDob { get; set; }
    }
}
