/*
 * Plain row of an int artID with a nullable barkodID, a barkod string and a nullable short jmID.
 */
using System;

namespace SolviTec
{
   public class SELVARO_VW_GrupisaniBarkodovi
   {
      public int artID { get; set; }
      public Nullable<int> barkodID { get; set; }
      public string barkod { get; set; }
      public Nullable<short> jmID { get; set; }
   }
}
