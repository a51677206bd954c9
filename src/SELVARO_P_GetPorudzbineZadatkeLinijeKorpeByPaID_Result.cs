/*
 * Partial data class of auto-properties with no behavior; among its value types only stnID may be
 * null, and kpID is a short while paID is an int.
 */
using System;
using System.Data.Entity;
namespace SolviTec
{
    public partial class SELVARO_P_GetPorudzbineZadatkeLinijeKorpeByPaID_Result
    {
        public short kpID { get; set; }
        public int paID { get; set; }
        public Nullable<short> stnID { get; set; }
        public decimal inkol { get; set; }
        public decimal outkol { get; set; }
        public System.DateTime vreme { get; set; }
        public byte[] version { get; set; }
    }
}
