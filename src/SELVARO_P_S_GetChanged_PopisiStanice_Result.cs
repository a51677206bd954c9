/*
 * Partial data class pairing two non-nullable ids, popID and stnID.
 */
using System.Data.Entity;
namespace SolviTec
{
    public partial class SELVARO_P_S_GetChanged_PopisiStanice_Result
    {
        public int popID { get; set; }
        public short stnID { get; set; }
    }
}
