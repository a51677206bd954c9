/*
 * Holds a row of int keys, a byte array, a required DateTime and a string; parentID is the only
 * nullable value-type member.
 */
using System;

namespace SolviTec
{
   public class SELVARO_REP_DPD_Cekeri_SUM_Izdavanje_Result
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
