/*
 * Carries one nullable decimal amount, a nullable pair of times, a byte array and a nullable int
 * count as plain settable properties.
 */
namespace SolviTec
{
   public class SELVARO_REP_DML_Pikeri_SUM_Popis_Result
   {
      public System.Nullable<decimal> popisano { get; set; }
      public System.Nullable<System.DateTime> minvreme { get; set; }
      public System.Nullable<System.DateTime> maxvreme { get; set; }
      public byte[] verzija { get; set; }
      public System.Nullable<int> broj { get; set; }
   }
}
