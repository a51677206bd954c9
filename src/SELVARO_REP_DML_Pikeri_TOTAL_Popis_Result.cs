/*
 * Holds two nullable decimal amounts and a nullable int count, and any of the three may be unset.
 */
namespace SolviTec
{
   public class SELVARO_REP_DML_Pikeri_TOTAL_Popis_Result
   {
      public System.Nullable<decimal> popisano { get; set; }
      public System.Nullable<decimal> maxpopisano { get; set; }
      public System.Nullable<int> broj { get; set; }
   }
}
