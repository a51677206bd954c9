/*
 * Plain row that pairs an int plID with two nullable decimal quantities.
 */
using System;

namespace SolviTec
{
   public class SELVARO_VW_PaleteKolicine
   {
      public int plID { get; set; }
      public Nullable<decimal> primljeno { get; set; }
      public Nullable<decimal> skinuto { get; set; }
   }
}
