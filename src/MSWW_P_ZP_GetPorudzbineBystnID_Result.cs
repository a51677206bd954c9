/*
 * Partial data class of auto-properties with no behavior, holding one row that mixes a count,
 * paired min and max fields and plain per-row fields, with two separate byte arrays, Pversion and
 * Hversion.
 */
using System;
using System.Data.Entity;
namespace SolviTec
{
    public partial class MSWW_P_ZP_GetPorudzbineBystnID_Result
    {
        /// <summary>
        /// Zadataka and all six min and max fields are Nullable, so a row can carry none of them;
        /// read them through HasValue, since Value throws InvalidOperationException when empty.
        /// </summary>
        public Nullable<int> Zadataka { get; set; }
        public Nullable<byte> minStanje { get; set; }
        public Nullable<byte> maxStanje { get; set; }
        public Nullable<System.DateTime> minTlzapoceta { get; set; }
        public Nullable<System.DateTime> maxTlzapoceta { get; set; }
        public Nullable<System.DateTime> minTlpromenjena { get; set; }
        public Nullable<System.DateTime> maxTlpromenjena { get; set; }
        /// <summary>
        /// pID and pID1 are independent properties; nothing here keeps them equal.
        /// </summary>
        public int pID { get; set; }
        public byte stID { get; set; }
        public string brojPorudzbine { get; set; }
        public Nullable<System.DateTime> tpreuzeto { get; set; }
        public System.DateTime tzapoceto { get; set; }
        public byte[] Pversion { get; set; }
        public string adresapr { get; set; }
        public string adresapr2 { get; set; }
        public string brojKupca { get; set; }
        public Nullable<System.DateTime> datumknj { get; set; }
        public string gradpr { get; set; }
        public string grupaknj { get; set; }
        public string imeKupca { get; set; }
        public string imepr { get; set; }
        public string imepr2 { get; set; }
        public int pID1 { get; set; }
        public string pbrojpr { get; set; }
        public Nullable<System.DateTime> trok { get; set; }
        public byte[] Hversion { get; set; }
    }
}
