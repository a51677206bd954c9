/*
 * Partial data class of auto-properties with no behavior; barkodID, jmID and artID always hold a
 * value, while bjmID, faktorp, netoMasa and kolPoJd are Nullable and each string may be null.
 */
using System;
using System.Data.Entity;
namespace SolviTec
{
    public partial class SELVARO_P_FindBarcodesByAddress_Result
    {
        public int barkodID { get; set; }
        public string barkod { get; set; }
        public short jmID { get; set; }
        public int artID { get; set; }
        public string artikal { get; set; }
        public string opis { get; set; }
        public Nullable<short> bjmID { get; set; }
        public Nullable<decimal> faktorp { get; set; }
        public string adrpolice { get; set; }
        public string adrpolice2 { get; set; }
        public Nullable<decimal> netoMasa { get; set; }
        public Nullable<decimal> kolPoJd { get; set; }
        /// <summary>
        /// sifraBJM starts with a lower-case s here, matching MSWW_P_ZP_PribaviArtikle_Result but
        /// not SELVARO_VW_ZadaciKomplet.SifraBJM.
        /// </summary>
        public string sifraBJM { get; set; }
    }
}
