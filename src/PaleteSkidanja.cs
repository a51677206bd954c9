/*
 * Data holder for a PaleteSkidanja row, with a 64-bit plOdvID and the plArtID field that
 * PaleteArtikli also carries.
 */
namespace SolviTec
{
    using System;

    public class PaleteSkidanja
    {
        public long plOdvID { get; set; }
        public int plArtID { get; set; }
        public decimal skinuto { get; set; }
        public System.DateTime vremeSkidanja { get; set; }
        public byte[] version { get; set; }
    
        public virtual PaleteArtikli PaleteArtikli { get; set; }
    }
}
