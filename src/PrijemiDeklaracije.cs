/*
 * Holds a PrijemiDeklaracije row with optional barkodID and required praID, plus virtual
 * navigation properties to BarKodovi and PrijemiRazmena.
 */
namespace SolviTec
{
    using System;
    
    public partial class PrijemiDeklaracije
    {
        public int dkID { get; set; }
        public Nullable<int> barkodID { get; set; }
        public int praID { get; set; }
        public short kopija { get; set; }
        public System.DateTime timestamp { get; set; }
        public bool printed { get; set; }
        /// <summary>
        /// An eight-byte value here can be converted implicitly to SQLRowVersion for ordering
        /// comparisons.
        /// </summary>
        public byte[] version { get; set; }
    
        public virtual BarKodovi BarKodovi { get; set; }
        public virtual PrijemiRazmena PrijemiRazmena { get; set; }
    }
}
