/*
 * Entity that logs one change to a document line under a document access entry (dokLogID). It
 * holds the new value as a number, text or bytes, together with the change as a delta and an
 * optional fault kind.
 */
namespace SolviTec
{
    using System;

    /// <summary>
    /// Log of a line value change, under a document access.
    /// </summary>
    public partial class DnevnikModifikacijeLinija
    {
        public int redmodLogID { get; set; }
        public int dokLogID { get; set; }
        public short logActID { get; set; }
        public int redID { get; set; }
        public Nullable<decimal> vrednost { get; set; }
        public Nullable<decimal> deltavrednost { get; set; }
        public string vrednostTxt { get; set; }
        public byte[] vrednostOBJ { get; set; }
        /// <summary>
        /// Null when there is no fault.
        /// </summary>
        public Nullable<short> logFaultID { get; set; }
        public System.DateTime vreme { get; set; }
        public byte[] version { get; set; }
    }
}
