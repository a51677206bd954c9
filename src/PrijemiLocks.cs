/*
 * Holds a PrijemiLocks row keyed by prID, with user, station and time, and navigation properties
 * to the related objects.
 */
namespace SolviTec
{
    using System;
    
    public partial class PrijemiLocks
    {
        public int prID { get; set; }
        public short uID { get; set; }
        public short stnID { get; set; }
        public System.DateTime time { get; set; }
        public byte[] version { get; set; }
    
        public virtual Korisnici Korisnici { get; set; }
        public virtual PrijemiSignalling PrijemiSignalling { get; set; }
        public virtual Stanice Stanice { get; set; }
    }
}
