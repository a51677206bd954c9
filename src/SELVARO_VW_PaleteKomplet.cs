/*
 * Flat row with the ids, strings, potrebno and vreme of the Palete row, plus a nullable skinuto
 * amount, a nullable minVremeODV and maxVremeODV pair, and three byte arrays.
 */
using System;

namespace SolviTec
{
   public class SELVARO_VW_PaleteKomplet
   {
      public int plID { get; set; }
      public int priDobID { get; set; }
      public string loadNumber { get; set; }
      public string palletReference { get; set; }
      public int plArtID { get; set; }
      public int artID { get; set; }
      public decimal potrebno { get; set; }
      public DateTime vreme { get; set; }
      public Nullable<decimal> skinuto { get; set; }
      /// <summary>
      /// Either bound of the pair can be null on its own, and nothing here keeps minVremeODV at or
      /// before maxVremeODV.
      /// </summary>
      public Nullable<DateTime> minVremeODV { get; set; }
      public Nullable<DateTime> maxVremeODV { get; set; }
      public byte[] PT_version { get; set; }
      public byte[] PA_version { get; set; }
      public byte[] PS_version { get; set; }
   }
}
