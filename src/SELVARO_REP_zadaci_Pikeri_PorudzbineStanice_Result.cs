/*
 * Flat row of nullable amounts and counts for one pID, followed by a second group with pID1, a
 * string, two times, a byte stID and a byte array.
 */
using System;

namespace SolviTec
{
   public class SELVARO_REP_zadaci_Pikeri_PorudzbineStanice_Result
   {
      public int pID { get; set; }
      public Nullable<short> stnID { get; set; }
      /// <summary>
      /// TZapoceto is nullable while tzapoceto1 is not, and the two are separate members despite
      /// their similar names.
      /// </summary>
      public Nullable<System.DateTime> TZapoceto { get; set; }
      public Nullable<decimal> odvojeno { get; set; }
      public Nullable<decimal> trazeno { get; set; }
      public Nullable<decimal> masa { get; set; }
      public Nullable<int> brojArtikala { get; set; }
      public Nullable<int> linija { get; set; }
      public int pID1 { get; set; }
      public string brojPorudzbine { get; set; }
      public System.DateTime tzapoceto1 { get; set; }
      public Nullable<System.DateTime> tpreuzeto { get; set; }
      public byte stID { get; set; }
      public byte[] version { get; set; }
   }
}
