/*
 * Holds one row of vNAV_PorudzbineLinije. pID and oNo_ tie the line to a header, and the two
 * quantities are decimal.
 */
namespace SolviTec
{
    using System;
    
    public partial class vNAV_PorudzbineLinije
    {
        public int paID { get; set; }
        public int pID { get; set; }
        public string oNo_ { get; set; }
        public int Line_No_ { get; set; }
        public string No_ { get; set; }
        public string sifraJM { get; set; }
        public decimal Qty__to_Ship { get; set; }
        public decimal Shipped_Qty { get; set; }
        public System.DateTime Time_Started { get; set; }
        public Nullable<System.DateTime> Time_Complete { get; set; }
        public byte StatusID { get; set; }
        public string status { get; set; }
    }
}
