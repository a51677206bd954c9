/*
 * Declares the same seven members, with the same names and types, as the Cekeri Izdavanje result;
 * among the value types only parentID may be null.
 */
using System;

namespace SolviTec
{
   public class SELVARO_REP_DPD_Pikeri_SUM_Odvajanje_Result
   {
      public int dokLogID { get; set; }
      public int dokID { get; set; }
      public byte[] version { get; set; }
      public DateTime vreme { get; set; }
      public int stmodLogID { get; set; }
      public Nullable<int> parentID { get; set; }
      public string brojDokumenta { get; set; }
   }
}
