/*
 * Partial data class of auto-properties with no behavior; artID is the only value-type field that
 * always holds a value, as faktorp, bjmID, dobavljacID, ppodID, netoMasa and kolPoJd are Nullable
 * and need a HasValue check before use.
 */
using System;
using System.Data.Entity;
namespace SolviTec
{
    public partial class MSWW_P_ZP_PribaviArtikle_Result
    {
        public int artID { get; set; }
        public string artikal { get; set; }
        public string opis { get; set; }
        public Nullable<decimal> faktorp { get; set; }
        public Nullable<short> bjmID { get; set; }
        public Nullable<int> dobavljacID { get; set; }
        public string adrpolice { get; set; }
        public string adrpolice2 { get; set; }
        public Nullable<int> ppodID { get; set; }
        public Nullable<decimal> netoMasa { get; set; }
        public Nullable<decimal> kolPoJd { get; set; }
        public string sifraBJM { get; set; }
        public byte[] version { get; set; }
    }
}
