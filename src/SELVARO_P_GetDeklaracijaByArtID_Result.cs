/*
 * Row type that SELVAROEntities.SELVARO_P_GetDeklaracijaByArtID materializes through
 * ExecuteFunction, with one instance per result row; artID is the only value-type field that is
 * never null, while ppodID, artprID and kodJID may be empty.
 */
using System;
using System.Data.Entity;
namespace SolviTec
{
    public partial class SELVARO_P_GetDeklaracijaByArtID_Result
    {
        public int artID { get; set; }
        public string artikal { get; set; }
        public string opis { get; set; }
        public string opis2 { get; set; }
        public string adrpolice { get; set; }
        public string adrpolice2 { get; set; }
        public Nullable<int> ppodID { get; set; }
        public string ProizvOpis { get; set; }
        public string dobavljac { get; set; }
        public string drzava { get; set; }
        public Nullable<int> artprID { get; set; }
        public Nullable<short> kodJID { get; set; }
    }
}
