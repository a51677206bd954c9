/*
 * Holds a PrijemiStanice row pairing prID with a station ID and time.
 */
namespace SolviTec
{
    using System;
    
    public partial class PrijemiStanice
    {
        public int prID { get; set; }
        public short stnID { get; set; }
        public System.DateTime vreme { get; set; }
        public byte[] version { get; set; }
    
        public virtual PrijemiSignalling PrijemiSignalling { get; set; }
        public virtual Stanice Stanice { get; set; }
    }
}
