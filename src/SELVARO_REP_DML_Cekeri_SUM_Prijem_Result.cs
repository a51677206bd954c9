/*
 * Partial data class in which stnID always holds a value, while primljeno, maxvreme and minvreme
 * are Nullable; version is a byte array.
 */
using System;
using System.Data.Entity;
namespace SolviTec
{
    public partial class SELVARO_REP_DML_Cekeri_SUM_Prijem_Result
    {
        public short stnID { get; set; }
        public Nullable<decimal> primljeno { get; set; }
        public byte[] version { get; set; }
        public Nullable<System.DateTime> maxvreme { get; set; }
        public Nullable<System.DateTime> minvreme { get; set; }
    }
}
