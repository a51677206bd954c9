/*
 * Partial data class of three auto-properties with no behavior: two non-nullable ids and a string
 * that may be null.
 */
using System.Data.Entity;
namespace SolviTec
{
    public partial class MSWW_P_ZP_GetUlaganjaprIDsByPriDobID_Result
    {
        public int prID { get; set; }
        public string brojIsporukeDob { get; set; }
        public int priDobID { get; set; }
    }
}
