/*
 * Partial data class pairing two non-nullable ids, prID and stnID.
 */
using System.Data.Entity;
namespace SolviTec
{
    public partial class SELVARO_P_S_GetChanged_PrijemiStanice_Result
    {
        public int prID { get; set; }
        public short stnID { get; set; }
    }
}
