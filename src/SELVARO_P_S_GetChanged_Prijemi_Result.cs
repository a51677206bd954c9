/*
 * Same two properties as SELVARO_P_S_GetChanged_PrijemiHederi_Result, but a distinct type that
 * cannot be assigned to it.
 */
using System.Data.Entity;
namespace SolviTec
{
    public partial class SELVARO_P_S_GetChanged_Prijemi_Result
    {
        public int prID { get; set; }
        public string brojIsporukeDob { get; set; }
    }
}
