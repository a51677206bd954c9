/*
 * Flat row of an int artID, descriptive strings, nullable dobavljacID, ppodID and barkodID ids,
 * and the barkod text, with no logic.
 */
using System;

namespace SolviTec
{
   public class SELVARO_VW_DeklZaSveArt
   {
      public int artID { get; set; }
      public string artikal { get; set; }
      public string opis { get; set; }
      public string adrpolice { get; set; }
      public string adrpolice2 { get; set; }
      /// <summary>
      /// artID is the only non-nullable value type in this class, so every other id may be null.
      /// </summary>
      public Nullable<int> dobavljacID { get; set; }
      public Nullable<int> ppodID { get; set; }
      public string ProizvOpis { get; set; }
      public string nazivDobavljaca { get; set; }
      public string nazivDrzave { get; set; }
      public Nullable<int> barkodID { get; set; }
      public string barkod { get; set; }
   }
}
