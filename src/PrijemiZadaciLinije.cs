/*
 * Holds a PrijemiZadaciLinije row. stnID is nullable, so a task line may have no station, and
 * kolicina is a decimal quantity.
 */
namespace SolviTec
{
    using System;
    
    public partial class PrijemiZadaciLinije
    {
        public int przaID { get; set; }
        public int praID { get; set; }
        public Nullable<short> stnID { get; set; }
        public decimal kolicina { get; set; }
        public string adrpolice { get; set; }
        public System.DateTime vreme { get; set; }
        public byte[] version { get; set; }
    
        public virtual PrijemiRazmena PrijemiRazmena { get; set; }
        public virtual Stanice Stanice { get; set; }
    }
}
