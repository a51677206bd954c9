/*
 * Declares the same ten members, with the same types, as the SUM Cekeri result, so a row of either
 * can be mapped to the other by copying each property.
 */
using System;

namespace SolviTec
{
   public class SELVARO_REP_SUM_Pikeri_Result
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
