/*
 * Partial data class of auto-properties with no behavior; tlastchange and priDobID are Nullable
 * and may be empty, while the other numeric fields always hold a value, zero when unfilled.
 */
using System;
using System.Data.Entity;
namespace SolviTec
{
    public partial class MSWW_P_ZP_GetLinijeUlaganjaByPriDobID_Result
    {
        public int praID { get; set; }
        public int prID { get; set; }
        public int brReda { get; set; }
        public int artID { get; set; }
        public short jmID { get; set; }
        public decimal potrebno { get; set; }
        public Nullable<System.DateTime> tlastchange { get; set; }
        public byte[] version { get; set; }
        public Nullable<int> priDobID { get; set; }
    }
}
