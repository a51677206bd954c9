/*
 * Entity of a user session entry that links a user, an optional privilege and a station activation
 * (stnACTlogID). It also records the activity, the time and an optional parent; module entries
 * point back to it by stkLogID.
 */
namespace SolviTec
{
    using System;

    /// <summary>
    /// User session log, under a station activation.
    /// </summary>
    public partial class DnevnikPristupaSistemu
    {
        public int stkLogID { get; set; }
        public short uID { get; set; }
        public Nullable<byte> privID { get; set; }
        public int stnACTlogID { get; set; }
        public short logActID { get; set; }
        public System.DateTime vreme { get; set; }
        public byte[] version { get; set; }
        public Nullable<int> parentID { get; set; }

        public virtual Korisnici Korisnici { get; set; }
    }
}
