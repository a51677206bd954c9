/*
 * Partial data class pairing a non-nullable pID with a stnID that may be null.
 */
using System;
using System.Data.Entity;
namespace SolviTec
{
    public partial class MSWW_P_ZP_PribaviPripadnostKorpe_Result
    {
        public int pID { get; set; }
        public Nullable<short> stnID { get; set; }
    }
}
