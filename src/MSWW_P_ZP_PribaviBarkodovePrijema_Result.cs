/*
 * Partial data class of auto-properties with no behavior; artID and artID1 are separate properties
 * that nothing here keeps equal.
 */
using System.Data.Entity;
namespace SolviTec
{
    public partial class MSWW_P_ZP_PribaviBarkodovePrijema_Result
    {
        public int artID { get; set; }
        public int barkodID { get; set; }
        public int artID1 { get; set; }
        public short jmID { get; set; }
        public string barkod { get; set; }
        public byte[] version { get; set; }
    }
}
