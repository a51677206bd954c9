/*
 * Flat row with a non-nullable barkodID and jmID, a barkod string, and artID beside article fields
 * that match SELVARO_VW_PrijemiPrikaz in name and type. artID is nullable here but a plain int in
 * that class, so copying it there needs a null check.
 */
namespace SolviTec
{
    using System;
    
    public class SELVARO_VW_SviBarkodoviArtikli
    {
        public int barkodID { get; set; }
        public short jmID { get; set; }
        public string barkod { get; set; }
        public Nullable<int> artID { get; set; }
        public string artikal { get; set; }
        public string opis { get; set; }
        public Nullable<short> bjmID { get; set; }
        public Nullable<decimal> faktorp { get; set; }
        public Nullable<int> dobavljacID { get; set; }
        public string adrpolice { get; set; }
        public string adrpolice2 { get; set; }
        public Nullable<int> ppodID { get; set; }
        public Nullable<decimal> netoMasa { get; set; }
        public Nullable<decimal> kolPoJd { get; set; }
    }
}
