/*
 * Records one basket quantity change on an order line, with activity and optional fault kinds,
 * quantities, time and a row version.
 */
namespace SolviTec
{
    using System;

    /// <summary>
    /// Log of a basket quantity change on an order line.
    /// </summary>
    public partial class DnevnikKorpi
    {
        public int korpaLogID { get; set; }
        public Nullable<int> redmodLogID { get; set; }
        public int paID { get; set; }
        public short kpID { get; set; }
        /// <summary>
        /// Takes TIPAKTIVNOSTI ids, such as 10 and 11 for line quantity updates.
        /// </summary>
        public short logActID { get; set; }
        public Nullable<short> logFaultID { get; set; }
        public Nullable<decimal> kolicina { get; set; }
        public Nullable<decimal> deltakolicina { get; set; }
        public System.DateTime vreme { get; set; }
        public byte[] version { get; set; }
    }
}
