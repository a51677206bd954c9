/*
 * Partial data class in which every value-type field is Nullable, so a row may carry none of them;
 * verzija is a byte array that may also be null.
 */
using System;
using System.Data.Entity;
namespace SolviTec
{
    public partial class SELVARO_REP_DML_Cekeri_SUM_Izdavanje_Result
    {
        public Nullable<decimal> trazeno { get; set; }
        public Nullable<decimal> odvojeno { get; set; }
        public Nullable<System.DateTime> minvr { get; set; }
        public Nullable<System.DateTime> maxvr { get; set; }
        public byte[] verzija { get; set; }
        public Nullable<int> broj { get; set; }
        public Nullable<int> artikala { get; set; }
    }
}
