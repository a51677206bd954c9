/*
 * Partial data class of four Nullable decimals, so any of them may be empty and needs a HasValue
 * check before use.
 */
using System;
using System.Data.Entity;
namespace SolviTec
{
    public partial class SELVARO_REP_DML_Cekeri_TOTAL_Prijem_Result
    {
        public Nullable<decimal> dml_primljeno { get; set; }
        public Nullable<decimal> potrebno { get; set; }
        public Nullable<decimal> primljeno { get; set; }
        public Nullable<decimal> maxpr { get; set; }
    }
}
