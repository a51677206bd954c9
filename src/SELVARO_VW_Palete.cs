/*
 * Flat row for one plID with two strings, an int P_version beside two byte-array versions, a
 * required decimal potrebno and a required DateTime.
 */
using System;

namespace SolviTec
{
   public class SELVARO_VW_Palete
   {
      public int plID { get; set; }
      public int priDobID { get; set; }
      public string loadNumber { get; set; }
      public string palletReference { get; set; }
      public byte[] version { get; set; }
      public int plArtID { get; set; }
      public int P_version { get; set; }
      public int artID { get; set; }
      public decimal potrebno { get; set; }
      public System.DateTime vreme { get; set; }
      public byte[] PA_version { get; set; }
   }
}
