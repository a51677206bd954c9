/*
 * Entity of a station activation log entry: the station, its optional type, the activity kind, the
 * time and an optional parent entry.
 */
namespace SolviTec
{
    using System;

    /// <summary>
    /// Station activation log.
    /// </summary>
    public partial class DnevnikAktivacijeStanica
    {
        /// <summary>
        /// User session entries refer to this id through their stnACTlogID.
        /// </summary>
        public int stnACTlogID { get; set; }
        public short stnID { get; set; }
        public Nullable<byte> sttpID { get; set; }
        public short logActID { get; set; }
        public System.DateTime vreme { get; set; }
        public byte[] version { get; set; }
        public Nullable<int> parentID { get; set; }

        public virtual Stanice Stanice { get; set; }
    }
}
