/*
 * Flat row whose first 26 fields match SELVARO_VW_Ulaganja in name, type and order. They are
 * followed by dml_-prefixed fields, dpd_dokID, uID, login, ime, stnID and nazivStanice, all of
 * them nullable or reference types.
 */
namespace SolviTec
{
    using System;
    
    /// <summary>
    /// Same rows as SELVARO_VW_Ulaganja plus a change-log entry, the user and the station behind it, so
    /// a line repeats once per logged change.
    /// </summary>
    public class SELVARO_VW_Ulaganja_DML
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
        public Nullable<short> jmID { get; set; }
        public string sifraJM { get; set; }
        public Nullable<int> pzl_przaID { get; set; }
        public Nullable<decimal> pzl_kolicina { get; set; }
        public string pzl_adresa { get; set; }
        /// <summary>
        /// Every field from here on is nullable or a string, so a row with no dml_ values reads
        /// null in all of them.
        /// </summary>
        public Nullable<int> dml_redmodLogID { get; set; }
        public Nullable<decimal> dml_vrednost { get; set; }
        /// <summary>
        /// dml_deltavrednost sits beside dml_vrednost. Both are nullable decimals, so arithmetic on
        /// them must handle null: C# lifted operators return null, so for example 5 + null is null.
        /// </summary>
        public Nullable<decimal> dml_deltavrednost { get; set; }
        public Nullable<System.DateTime> dml_vreme { get; set; }
        public Nullable<int> dml_redID { get; set; }
        public Nullable<int> dpd_dokID { get; set; }
        /// <summary>
        /// uID is a nullable short here, while PorudzbineLocks stores uID as a plain short, so
        /// copying this value there needs a null check.
        /// </summary>
        public Nullable<short> uID { get; set; }
        public string login { get; set; }
        public string ime { get; set; }
        public Nullable<short> stnID { get; set; }
        public string nazivStanice { get; set; }
    }
}
