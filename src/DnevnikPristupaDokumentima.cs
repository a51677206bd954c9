/*
 * Records one document access within a module session, with the activity kind, time, row version
 * and an optional parent entry.
 */
namespace SolviTec
{
    using System;

    /// <summary>
    /// Document access log, under a module session.
    /// </summary>
    public partial class DnevnikPristupaDokumentima
    {
        public int dokLogID { get; set; }
        public int dokID { get; set; }
        public int stmodLogID { get; set; }
        /// <summary>
        /// The checker reports query open documents with OTVOREN, which is 4.
        /// </summary>
        public short logActID { get; set; }
        public System.DateTime vreme { get; set; }
        public byte[] version { get; set; }
        public Nullable<int> parentID { get; set; }
    }
}
