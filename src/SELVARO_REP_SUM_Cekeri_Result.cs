/*
 * Holds one row of two short ids, a nullable dokID, nullable decimal amounts, a nullable time
 * range, a byte array and two strings, with no logic.
 */
using System;

namespace SolviTec
{
   public class SELVARO_REP_SUM_Cekeri_Result
   {
      public short uID { get; set; }
      public short logApModID { get; set; }
      public Nullable<int> dokID { get; set; }
      public Nullable<decimal> vrednost { get; set; }
      public Nullable<System.DateTime> minvreme { get; set; }
      public Nullable<System.DateTime> maxvreme { get; set; }
      public byte[] maxversion { get; set; }
      public Nullable<decimal> ukupnaMasa { get; set; }
      public string dokument { get; set; }
      public string uName { get; set; }
   }
}
