/*
 * Flat row with the same twelve members as the DeklZaSveArt row, plus dkID, praID, a short kopija,
 * timestamps, a printed flag and faktorp.
 */
using System;

namespace SolviTec
{
   public class SELVARO_VW_PrijemiDeklaracije
   {
      public int artID { get; set; }
      public string artikal { get; set; }
      public string opis { get; set; }
      public string adrpolice { get; set; }
      public string adrpolice2 { get; set; }
      public Nullable<int> dobavljacID { get; set; }
      public Nullable<int> ppodID { get; set; }
      public string ProizvOpis { get; set; }
      public string nazivDobavljaca { get; set; }
      public string nazivDrzave { get; set; }
      public string barkod { get; set; }
      public int dkID { get; set; }
      public Nullable<int> barkodID { get; set; }
      public int praID { get; set; }
      public short kopija { get; set; }
      public DateTime timestamp { get; set; }
      /// <summary>
      /// printed is a plain bool that reads as false when unset, while tlastchange and tlastprint
      /// are nullable.
      /// </summary>
      public bool printed { get; set; }
      public Nullable<DateTime> tlastchange { get; set; }
      public Nullable<DateTime> tlastprint { get; set; }
      public Nullable<decimal> faktorp { get; set; }
   }
}
