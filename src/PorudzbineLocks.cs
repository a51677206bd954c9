/*
 * Data holder that ties a pID to a uID and a stnID at a given time, with references to
 * PorudzbineSignalling, Korisnici and Stanice.
 */
namespace SolviTec
{
    using System;

    public class PorudzbineLocks
    {
        public int pID { get; set; }
        public short uID { get; set; }
        public short stnID { get; set; }
        public System.DateTime time { get; set; }
        public byte[] version { get; set; }
    
        public virtual Korisnici Korisnici { get; set; }
        public virtual PorudzbineSignalling PorudzbineSignalling { get; set; }
        public virtual Stanice Stanice { get; set; }
    }
}
