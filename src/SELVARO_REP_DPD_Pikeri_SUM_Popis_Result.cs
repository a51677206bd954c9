/*
 * Declares the same seven members as the Pikeri Odvajanje result; vreme is a non-nullable
 * DateTime, so it reads as DateTime.MinValue when it is never set.
 */
using System;

namespace SolviTec
{
   public class SELVARO_REP_DPD_Pikeri_SUM_Popis_Result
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
