/*
 * Partial data class of four auto-properties: three non-nullable ids and a barkod string that may
 * be null.
 */
using System.Data.Entity;
namespace SolviTec
{
    public partial class SELVARO_P_FindBarcodesByArtID_Result
    {
        public int barkodID { get; set; }
        public string barkod { get; set; }
        public int artID { get; set; }
        public short jmID { get; set; }
    }
}
