/*
 * Partial data class of auto-properties with no behavior, holding one row with three separate byte
 * arrays: Hversion, PSTversion and Pversion.
 */
using System;
using System.Data.Entity;
namespace SolviTec
{
    public partial class MSWW_P_ZP_GetUlaganjaBystnID_BAK_Result
    {
        public string brojDobavljaca { get; set; }
        public string brojIsporukeDob { get; set; }
        public Nullable<System.DateTime> datumknj { get; set; }
        public string grupaknj { get; set; }
        public string imeDobavljaca { get; set; }
        public byte[] Hversion { get; set; }
        public short stnID { get; set; }
        public System.DateTime vreme { get; set; }
        public byte[] PSTversion { get; set; }
        public int prID { get; set; }
        public string brojPrijema { get; set; }
        public Nullable<System.DateTime> tpreuzeto { get; set; }
        public System.DateTime tzapoceto { get; set; }
        public byte[] Pversion { get; set; }
        /// <summary>
        /// stID is a plain byte while zstID is Nullable&lt;byte&gt;, so only zstID can be empty;
        /// tzapoceto and tpreuzeto split the same way.
        /// </summary>
        public byte stID { get; set; }
        public Nullable<byte> zstID { get; set; }
    }
}
