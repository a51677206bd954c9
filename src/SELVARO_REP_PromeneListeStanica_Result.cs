/*
 * Holds a nullable int and three byte arrays, and each array stays null until it is assigned.
 */
using System;

namespace SolviTec
{
   public class SELVARO_REP_PromeneListeStanica_Result
   {
      public Nullable<int> Column1 { get; set; }
      public byte[] dasV { get; set; }
      public byte[] dpsV { get; set; }
      public byte[] dpmV { get; set; }
   }
}
